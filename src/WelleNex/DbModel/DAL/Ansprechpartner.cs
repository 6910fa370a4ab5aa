/*
 * Data access for the Ansprechpartner table through one shared DalTable: reads pass ID filters or
 * an empty filter, and deletion is a flag set on the object before it is saved. Unlike the
 * ActionLog wrapper, saving forwards every object to the table with no null or ID check.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class Ansprechpartner
    {
        private readonly static DalTable<Db.Ansprechpartner> table = new DalTable<WelleNex.DbModel.TableDescription.Ansprechpartner>("Ansprechpartner");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Ansprechpartner> GetHigherIdThen(int x)
        {
            // GetHigherIdThen(7) sends the filter "ID > 7"; the int parameter keeps the clause
            // numeric.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Ansprechpartner> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="ansprechpartner"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Ansprechpartner ansprechpartner)
        {
            ansprechpartner._DELETE = true;
            // The flag has to be set before this call, because the save is what writes it. A null
            // argument already throws at the assignment above.
            UpdateInsertDelete(ansprechpartner);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Ansprechpartner ansprechpartner)
        {
            return table.UpdateInsertDelete(ansprechpartner);
        }


        public static WelleNex.DbModel.TableDescription.Ansprechpartner GetOne(int id)
        {
            // Returns null when no row has that ID; SingleOrDefault throws if more than one does.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
