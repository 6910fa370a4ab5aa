/*
 * Data access for the KassenbuchKasse table: a shared DalTable answers filtered and checksum
 * queries, and DalBase.SQL_select loads every row. DalBase.UpdateInsertDelete handles saving as
 * well as deleting; a delete first sets the record's _DELETE flag.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
 public static class KassenbuchKasse
   {
      #region Fields

    private static readonly DalTable<WelleNex.DbModel.TableDescription.KassenbuchKasse> table = new DalTable<WelleNex.DbModel.TableDescription.KassenbuchKasse>("KassenbuchKasse");

      #endregion
      #region Public Methods

    public static long Checksum()
       {
           return table.Checksum();
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchKasse> GetHigherIdThen(int x)
       {
           // x = 0 yields the filter "ID > 0".
           return table.Get("ID > " + x);
       }

    public static DataTable GetDataTable(string addWhere = "")
       {
           return table.GetDataTable(addWhere);
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchKasse> Get()
       {
           var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.KassenbuchKasse>("SELECT * FROM " + table.TableName);
           // The selected rows are copied into a fresh ObservableCollection on each call.
           return new ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchKasse>(ret);
       }

    public static void Delete(WelleNex.DbModel.TableDescription.KassenbuchKasse kasse)
       {
           // With _DELETE set, the same write path removes the row instead of storing it.
           kasse._DELETE = true;
           UpdateInsertDelete(kasse);
       }

    public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.KassenbuchKasse kasse)
    {
        if (kasse == null)
        {
            // No database call for a null record; the result is 0.
            return 0;
        }
        DalBase.UpdateInsertDelete(table.TableName, kasse);
        return kasse.ID;
    }

    public static WelleNex.DbModel.TableDescription.KassenbuchKasse GetOne(int id)
       {
           // Null if the ID is unknown; throws if more than one row has it.
           return table.Get("ID = " + id).SingleOrDefault();
       }

      #endregion
   }
}
