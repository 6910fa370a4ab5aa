/*
 * Reads and saves customers for the Customer table, either through one shared DalTable or through
 * raw SQL built here. A single save path also writes each customer's Ansprechpartner and
 * ProductPrice child rows. Deleting only sets the _DELETE flag and routes through that same save
 * path, so no separate delete statement is issued here. Before a new customer (ID 0) is saved, its
 * number is compared with the next number from the stored scheme in
 * Settings.Instance.KundennummerNn, which may prompt the user. Child rows are written after the
 * parent because they need the ID the table returns.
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
	public static class Customer
	{

		#region Zugriff auf die Datenbank


        /// <summary>
        /// The one table handle every method here shares; Get builds its SELECT from its TableName.
        /// </summary>
        static readonly DalTable<WelleNex.DbModel.TableDescription.Customer> table = new DalTable<WelleNex.DbModel.TableDescription.Customer>("Customer");
        public static long Checksum()
        {
            return table.Checksum();
        }
        public static ObservableCollection<WelleNex.DbModel.TableDescription.Customer> GetHigherIdThen(int x)
        {
            // x is concatenated straight into the filter, so x = 5 gives the condition "ID > 5".
            return table.Get("ID > " + x);
        }
        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        #region Get
        /// <summary>
        /// -1 is the sentinel for all rows; any other value, including 0, adds a WHERE ID filter.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.Customer> Get(int id = -1)
        {
            string sql = "SELECT * FROM " + table.TableName;
            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }
            var items = DalBase.SQL_select<WelleNex.DbModel.TableDescription.Customer>(sql);
            return new ObservableCollection<WelleNex.DbModel.TableDescription.Customer>(items);
        }
        #endregion Get

        #region Löschen
        public static void Delete(WelleNex.DbModel.TableDescription.Customer customer)
        {
            customer._DELETE = true;
            UpdateInsertDelete(customer);
        }
        #endregion Löschen

        #endregion


        #region Get


        /// <summary>
        /// Returns null when no row matches; UpdateInsertDelete uses that null to mean there is no
        /// stored version to compare against.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.Customer First(int id)
        {
            var l = Get(id);
            WelleNex.DbModel.TableDescription.Customer toRetun = null;
            if (l.Count > 0) toRetun = l[0];
            return toRetun;
        }
        #endregion


        #region Add, Update & Delete

        public static void ClearTable()
        {
            table.ClearTable();
        }

        private static void CustomerNumberCheck(WelleNex.DbModel.TableDescription.Customer customer)
        {
            // The numbers are refreshed first so the expected value below comes from the current
            // stored scheme.
            Settings.Instance.RefreshNummern();
            Hochzaehlen rl = new Hochzaehlen(Settings.Instance.KundennummerNn);
            string s = rl.Increment();
            // If the customer's number differs from the expected next one, the user decides
            // whether the customer's number becomes the new scheme; on No the setting stays
            // unchanged.
            if (customer.Nummer.Value != s)
            {
                string msg = Hochzaehlen.GetMessageBoxTextWithExamples(customer.Nummer.Value, s);
                System.Windows.MessageBoxResult res = System.Windows.MessageBox.Show(msg, Strings.NUMMERNSYSTEM_HAT_SICH_GEAENDERT, System.Windows.MessageBoxButton.YesNo);
                if (res == System.Windows.MessageBoxResult.Yes)
                {
                    Hochzaehlen r2 = new Hochzaehlen(customer.Nummer.Value);
                    Settings.Instance.KundennummerNn = r2.SourceString;
                }
            }
            else
            {
                // When the numbers match, the stored scheme is set from the customer's number, so
                // the following increment continues from it.
                Hochzaehlen r = new Hochzaehlen(customer.Nummer.Value);
                Settings.Instance.KundennummerNn = r.SourceString;
            }      
        }

        /// <summary>
        /// Saves only the customer row, with no number check and no child rows, and writes the
        /// returned ID back into the object.
        /// </summary>
        public static int UpdateInsertDeleteWithoutDependencies(WelleNex.DbModel.TableDescription.Customer customer)
        {
            customer.ID = table.UpdateInsertDelete(customer);
            return customer.ID;
        }

        /// <summary>
        /// Diese Methode gehört zur UpdateInsert-Processing-Chain, übergibt die Verarbeitung an die Klasse, pflegt die ID zurück in den Datensatz.
        /// 
        /// Die physikalische Löschung von DatenSätzen ist ein Art Sonderproblem, das hier (entgegen der .NET-Konvention) in den Datensätzen behandelt wird,
        /// nicht etwa durch Löschung. Der Grund ist, dass eine Löschung von Datensätzen bei weitverzweigten Abhängigkeiten extreme Probleme beim Datenverlust darstellt,
        /// da meistens nicht klar ist, ob dieser Datensatz nicht doch irgendwo in einem Dokument noch verwendet wird.
        /// 
        /// Außerdem bleibt immer ein gewisser Restzweifel, ob die Löschung denn auch wirklich gewünscht ist, bzw. ob noch eine Galgenfrist besteht.
        /// 
        /// Die Rekonstruktion von "gelöschten" Datensätzen erspart also im kommerziellen Bereich häufig schweren Ärger.
        /// 
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Customer customer)
        {
            // Returns 0 without touching the database.
            if (customer == null) return 0;
            bool isNewRecord = customer.ID == 0;
            if (isNewRecord)
            {
                CustomerNumberCheck(customer);
            }

            // The stored version is loaded to find child rows that have been removed from the
            // in-memory lists since the customer was read.
            WelleNex.DbModel.TableDescription.Customer oldCustomer2 = First(customer.ID);
            if (oldCustomer2 != null)
            {
                // A stored contact whose ID matches no current contact is flagged and saved as
                // deleted. For example, stored IDs {3, 4} against current IDs {3, 0} flags only 4,
                // because a new contact with ID 0 matches nothing.
                foreach (WelleNex.DbModel.TableDescription.Ansprechpartner altePosition in oldCustomer2.Ansprechpartner.Where(altePosition => customer.Ansprechpartner.All(neuePosition => (neuePosition.ID != altePosition.ID))))
                {
                    altePosition._DELETE = true;
                    Ansprechpartner.UpdateInsertDelete(altePosition);
                }
                foreach (WelleNex.DbModel.TableDescription.ProductPrice altePosition in oldCustomer2.Productprice.Where(altePosition => customer.Productprice.All(neuePosition => (neuePosition.ID != altePosition.ID))))
                {
                    altePosition._DELETE = true;
                    ProductPrice.UpdateInsertDelete(altePosition);
                }
            }
            // For a new record this is the freshly assigned ID, which the child loops below need.
            customer.ID = table.UpdateInsertDelete(customer);

            // Null entries are skipped; each child receives the parent ID before saving, so new
            // children are linked and stored ones stay attached.
            foreach (WelleNex.DbModel.TableDescription.Ansprechpartner position in customer.Ansprechpartner.Where(position => position != null))
            {
                position.ID_Customer = customer.ID;
                Ansprechpartner.UpdateInsertDelete(position);
            }

            foreach (var position in customer.Productprice.Where(position => position != null))
            {
                position.ID_Customer = customer.ID;
                ProductPrice.UpdateInsertDelete(position);
            }

            return customer.ID;
        }
        public static WelleNex.DbModel.TableDescription.Customer GetOne(int id)
        {
            // SingleOrDefault returns null for no match and throws if more than one row has this
            // ID.
            return table.Get("ID = " + id).SingleOrDefault();
        }

        #endregion
    }
}
