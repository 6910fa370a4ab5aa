/*
 * Gives static access to the Employee table through one shared DalTable instance that every method
 * reuses. Reads build SQL filters from integer ids or pass a caller's where clause through. Writes
 * run Check on the entity and then hand it to DalBase.UpdateInsertDelete, and Delete first sets
 * the entity's _DELETE flag.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
 public static class Employee
   {
      #region Fields

    private static readonly DalTable<WelleNex.DbModel.TableDescription.Employee> table = new DalTable<WelleNex.DbModel.TableDescription.Employee>("Employee");

      #endregion
      #region Public Methods

    public static long Checksum()
       {
           return table.Checksum();
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.Employee> GetHigherIdThen(int x)
       {
           // For x = 5 the filter becomes "ID > 5".
           return table.Get("ID > " + x);
       }

    public static DataTable GetDataTable(string addWhere = "")
       {
           return table.GetDataTable(addWhere);
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.Employee> Get()
       {
           var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.Employee>("SELECT * FROM " + table.TableName);
           return new ObservableCollection<WelleNex.DbModel.TableDescription.Employee>(ret);
       }

    public static void Delete(WelleNex.DbModel.TableDescription.Employee oEmployee)
       {
           oEmployee._DELETE = true;
           UpdateInsertDelete(oEmployee);
       }

    public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Employee oEmployee)
       {
           if (oEmployee == null)
           {
               return 0;
           }
           // Check runs before every write, so whatever it enforces applies to inserts, updates
           // and deletes alike.
           oEmployee.Check();
           DalBase.UpdateInsertDelete(table.TableName, oEmployee);
           return oEmployee.ID;
       }

    public static WelleNex.DbModel.TableDescription.Employee GetOne(int id)
       {
           // SingleOrDefault yields null when no row has the id and throws if more than one does.
           return table.Get("ID = " + id).SingleOrDefault();
       }

      #endregion
   }
}
