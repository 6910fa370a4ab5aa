/*
 * Data access for products. Reads go through a DalTable or a plain SELECT, and UpdateInsertDelete
 * saves a product with, on request, its stock movements and its prices. Before saving, the stored
 * product is read back so that child rows missing from the in-memory lists are flagged and
 * deleted. Afterwards the remaining children receive the product's ID and are saved. A new product
 * first has its CodeNr compared with the article number sequence in the settings, possibly asking
 * the user.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.Dokumente;

using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.DAL
{
    public static class Product
    {

        #region Zugriff auf die Datenbank

        static readonly DalTable<WelleNex.DbModel.TableDescription.Product> table = new DalTable<WelleNex.DbModel.TableDescription.Product>("Product");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Product> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        #region Get
        /// <summary>
        /// -1 means no ID condition, so every row is returned; any other value restricts the query
        /// to that ID.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.Product> Get(int id = -1)
        {
            string sql = "SELECT * FROM " + table.TableName;
            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }
            var items = DalBase.SQL_select<WelleNex.DbModel.TableDescription.Product>(sql);
            return new ObservableCollection<WelleNex.DbModel.TableDescription.Product>(items);
        }

        public static WelleNex.DbModel.TableDescription.Product First(int id)
        {
            // Returns the first row of Get(id), or null when there is none, instead of the throw
            // that GetOne's SingleOrDefault gives on duplicates.
            var l = Get(id);
            WelleNex.DbModel.TableDescription.Product toReturn = null;
            if (l.Count > 0) toReturn = l[0];
            return toReturn;
        }

        public static WelleNex.DbModel.TableDescription.Product GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
        #endregion Get

        #region Löschen
        /// <summary>
        /// Löscht das Produkt samt seinen Preisen (Kunden- und Lieferantenpreise des Produkts).
        /// Die Lagerbewegungen bleiben als Verlauf erhalten.
        /// </summary>
        public static void Delete(WelleNex.DbModel.TableDescription.Product product)
        {
            product._DELETE = true;
            // false for movements and true for prices: the product's prices are deleted with it,
            // while its movements stay.
            UpdateInsertDelete(product, false, true);
        }
        #endregion Löschen

        #endregion


        #region Add, Update & Delete

        private static void ProductNumberCheck(WelleNex.DbModel.TableDescription.Product product)
        {
            // RefreshNummern runs before ArtikelnummerNn is read, so the proposal is built from
            // the refreshed setting.
            Settings.Instance.RefreshNummern();
            Hochzaehlen rl = new Hochzaehlen(Settings.Instance.ArtikelnummerNn);
            string s = rl.Increment();
            // A product without a number gets the proposal, which then also passes the equality
            // check below.
            if (product.CodeNr == null)
            {
                product.CodeNr = new NumberString(s);
            }
            // A number that differs from the proposal only changes the setting if the user answers
            // Yes; the product keeps its own number either way.
            if (product.CodeNr.Value != s)
            {
                if (NummernsystemUebernehmen(Hochzaehlen.GetMessageBoxTextWithExamples(product.CodeNr.Value, s)))
                {
                    Hochzaehlen r2 = new Hochzaehlen(product.CodeNr.Value);
                    Settings.Instance.ArtikelnummerNn = r2.SourceString;
                }
            }
            else
            {
                Hochzaehlen r = new Hochzaehlen(product.CodeNr.Value);
                Settings.Instance.ArtikelnummerNn = r.SourceString;
            }
        }

        private static bool NummernsystemUebernehmen(string meldung)
        {
            return System.Windows.MessageBox.Show(meldung, Strings.NUMMERNSYSTEM_HAT_SICH_GEAENDERT, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes;
        }

        /// <summary>
        /// Speichert (oder löscht) ein Produkt. Ein neues Produkt bekommt seine Artikelnummer wie Kunden und Lieferanten
        /// über das Nummernsystem (Settings.ArtikelnummerNn).
        /// 
        /// Die Abhängigkeiten werden nur auf Wunsch mitgespeichert: Die Kasse ändert beim Verkauf nur den Lagerstand und speichert
        /// die Lagerbewegung selbst, die Produktverwaltung speichert die Preise mit.
        /// Mitgespeichert heißt wie beim Kunden: Was es im Speicher nicht mehr gibt, wird in der Datenbank gelöscht,
        /// der Rest bekommt die ID des Produkts. Beim Löschen des Produkts werden die mitgespeicherten Abhängigkeiten mitgelöscht.
        /// </summary>
        /// <param name="product">Das Produkt.</param>
        /// <param name="mitProduktbewegungen">Die Lagerbewegungen (ProductMovements) mitspeichern.</param>
        /// <param name="mitProduktpreisen">Die Kunden- und Lieferantenpreise (Productprices) mitspeichern.</param>
        /// <returns>Die ID des Produkts.</returns>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Product product, bool mitProduktbewegungen, bool mitProduktpreisen)
        {
            if (product == null) return 0;
            bool isNewRecord = product.ID == 0;
            // Only new records that are being saved take part in numbering; deleting an unsaved
            // product skips the check.
            if (isNewRecord && !product._DELETE)
            {
                ProductNumberCheck(product);
            }

            // The stored version is needed to find child rows removed in memory; a new product has
            // nothing to compare against.
            WelleNex.DbModel.TableDescription.Product oldProduct = isNewRecord ? null : First(product.ID);
            if (oldProduct != null)
            {
                if (mitProduktbewegungen)
                {
                    // An old movement is deleted when the product is being deleted or when its ID
                    // matches none of the in-memory movements; null entries are ignored.
                    foreach (WelleNex.DbModel.TableDescription.ProductMovement altePosition in oldProduct.ProductMovements.Where(altePosition => product._DELETE || product.ProductMovements.All(neuePosition => neuePosition == null || neuePosition.ID != altePosition.ID)))
                    {
                        altePosition._DELETE = true;
                        ProductMovement.UpdateInsertDelete(altePosition);
                    }
                }
                if (mitProduktpreisen)
                {
                    // For example, stored prices have IDs 5, 6 and 7, and the list holds 5, 7 and
                    // a new price with ID 0. Only 6 is flagged and deleted here; 5, 7 and the new
                    // price are saved below.
                    foreach (WelleNex.DbModel.TableDescription.ProductPrice altePosition in oldProduct.Productprices.Where(altePosition => product._DELETE || product.Productprices.All(neuePosition => neuePosition == null || neuePosition.ID != altePosition.ID)))
                    {
                        altePosition._DELETE = true;
                        ProductPrice.UpdateInsertDelete(altePosition);
                    }
                }
            }

            // A deleted product is written with its flag, 0 is returned and no children are saved.
            if (product._DELETE)
            {
                table.UpdateInsertDelete(product);
                return 0;
            }

            // The value returned by the save becomes product.ID, so a new product has its ID
            // before the children are linked to it.
            product.ID = table.UpdateInsertDelete(product);

            if (mitProduktbewegungen)
            {
                foreach (WelleNex.DbModel.TableDescription.ProductMovement position in product.ProductMovements.Where(position => position != null))
                {
                    // Setting ID_Product here also links children created while the product had no
                    // ID yet.
                    position.ID_Product = product.ID;
                    ProductMovement.UpdateInsertDelete(position);
                }
            }

            if (mitProduktpreisen)
            {
                foreach (WelleNex.DbModel.TableDescription.ProductPrice position in product.Productprices.Where(position => position != null))
                {
                    position.ID_Product = product.ID;
                    ProductPrice.UpdateInsertDelete(position);
                }
            }

            return product.ID;
        }

        #endregion
    }
}
