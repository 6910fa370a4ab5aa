using System.Collections.ObjectModel;
using System.Data;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// DAL-Basis-Klasse für die nicht sicheren Tabellen
    /// </summary>
    /// <typeparam name="T">Die Tabellenbeschreibung die als Datentyp verwendet werden soll.</typeparam>
    public class DalTable<T> where T : DbModelBase, new()
    {
        /// <param name="tableName">Der Name der Tabelle, mit der gearbeitet werden kann.</param>
        public DalTable(string tableName)
        {
            TableName = tableName;
        }

        /// <summary>
        /// Der Name der Datenbank-Tabelle
        /// </summary>
        public string TableName { get; private set; }

        public long Checksum()
        {
            return DalBase.Checksum(TableName);
        }

        public ObservableCollection<T> Get(string addWhere = "")
        {
            var where = string.IsNullOrEmpty(addWhere) ? "" : " WHERE " + addWhere;
            var items = DalBase.SQL_select<T>("SELECT * FROM " + TableName + where);
            return new ObservableCollection<T>(items);
        }

        public int UpdateInsertDelete(T element)
        {
            if (element == null)
            {
                return 0;
            }

            return DalBase.UpdateInsertDelete<T>(TableName, element);
        }

        public System.Collections.Generic.List<T> GetIdHigherThan(int x)
        {
            return DalBase.SQL_select<T>("SELECT * FROM " + TableName + " WHERE ID > " + x);
        }

        public void ClearTable()
        {
            DalBase.ClearTable(TableName);
        }
        /// <summary>
        /// Gibt alle Datensätze der Tabelle als DataTable zurück
        /// </summary>
        /// <returns>Alle Datensätze der Tabelle als DataTable</returns>
        public DataTable GetDataTable(string addWhere = "")
        {
            string where = string.IsNullOrEmpty(addWhere) ? "" : " WHERE " + addWhere;
            DataTable dataTable = DalBase.SQL_select_DataTable("SELECT " + DalBase.GetTopSql() + " * FROM " + this.TableName + where);
            return dataTable;
        }
    }



    public class DalTableSicher<T> where T : DbModelBasis, new()
    {
        /// <summary>
        /// Datenbankzugriff auf eine bestimmte Tabelle erstellen.
        /// </summary>
        /// <param name="tabname">Der Tabellenname.</param>
        public DalTableSicher(string tabname)
        {
            TabelleName = tabname;
        }

        /// <summary>
        /// Der Tabellenname der SQL Tabelle.
        /// </summary>
        public string TabelleName
        {
            get;
            private set;
        }


        public long Checksum()
        {
            return DalBase.Checksum(TabelleName);
        }
        public ObservableCollection<T> Get(string anweisung = null)
        {
            var where = string.IsNullOrEmpty(anweisung) ? string.Empty : string.Format(" WHERE {0}", anweisung);
            var daten = DalBase.SicherheitsSelect<T>(string.Format("SELECT * FROM {0}{1}", TabelleName, where));
            return new ObservableCollection<T>(daten);
        }

        public ObservableCollection<T> GetId(int id)
        {
            return Get(string.Format("ID = {0}", id));
        }

        public ObservableCollection<T> GetIdHigherThan(int id)
        {
            return Get(string.Format("ID > {0}", id));
        }

        public int UpdateInsertDelete(T element)
        {
            if (element == null)
            {
                return 0;
            }

            return DalBase.SicherheitsUpdateInsert<T>(TabelleName, element);
        }

        /// <summary>
        /// Gibt alle Datensätze der Spalten, die von der Abfrage betroffen sind, zurück.
        /// </summary>
        /// <param name="anweisung">Die Anweisung, die an die "WHERE"-Anweisung angefügt wird. ("WHERE " wird auch abgedeckt)</param>
        /// <returns>Alle Datensätze der Tabelle als DataTable.</returns>
        public DataTable GetDataTable(string anweisung = null)
        {
            var where = string.IsNullOrEmpty(anweisung) ? string.Empty : string.Format(" WHERE {0}", anweisung);
            var dataTable = DalBase.SQL_select_DataTable(string.Format("SELECT {0}* FROM {1}{2}", DalBase.GetTopSql(), TabelleName, where));
            return dataTable;
        }
    }
}
