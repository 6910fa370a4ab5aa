/*
 * Reads and writes rows of the DokumentRechnungWiederholung table through a shared DalTable and
 * DalBase. Reads come as filtered collections, a full-table collection or a DataTable, and all
 * writes go through UpdateInsertDelete, which Delete calls after setting the _DELETE flag.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentRechnungWiederholung
    {
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Appends x to "ID &gt; ", so GetHigherIdThen(7) requests rows with IDs 8 and up.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnungWiederholung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Takes no ID and always selects every row of the table.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnungWiederholung> Get()
        {
            var dataTableCollection = DalBase.SQL_select<DbModel.TableDescription.DokumentRechnungWiederholung>(
                    "SELECT * FROM " + table.TableName);
            return new ObservableCollection<DbModel.TableDescription.DokumentRechnungWiederholung>(dataTableCollection);
        }

        public static void Delete(DbModel.TableDescription.DokumentRechnungWiederholung dokumentRechnungWiederholung)
        {
            dokumentRechnungWiederholung._DELETE = true;
            UpdateInsertDelete(dokumentRechnungWiederholung);
        }

        /// <summary>
        /// A null argument returns 0 and writes nothing; Delete only sets _DELETE before calling
        /// here, so that flag is what separates a delete from a save.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentRechnungWiederholung dokumentRechnungWiederholung)
        {
            if (dokumentRechnungWiederholung == null) return 0;

            DalBase.UpdateInsertDelete(table.TableName, dokumentRechnungWiederholung);
            return dokumentRechnungWiederholung.ID;
        }

        public static DbModel.TableDescription.DokumentRechnungWiederholung GetOne(int id)
        {
            var myAccessType = table.Get("ID = " + id);
            // Null when no row matches; SingleOrDefault throws if more than one row has the ID.
            return myAccessType.SingleOrDefault();
        }

        #region private variable
        private static readonly DalTable<DbModel.TableDescription.DokumentRechnungWiederholung> table = new DalTable<DbModel.TableDescription.DokumentRechnungWiederholung>("DokumentRechnungWiederholung");
        #endregion
    }
}
