/*
 * Same access pattern for the EingangsrechnungSkonto table: one shared DalTable names the table
 * and serves filtered reads and checksums. The full read uses DalBase.SQL_select, saves and
 * deletes share DalBase.UpdateInsertDelete, and the bound table name is also exposed to callers.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
 public static class EingangsrechnungSkonto
 {
      #region Fields

    private static readonly DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto> table = new DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto>("EingangsrechnungSkonto");

      #endregion
      #region Public Methods

    public static long Checksum()
    {
        return table.Checksum();
    }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto> GetHigherIdThen(int x)
    {
        // Builds the filter text from the number, e.g. x = 5 gives "ID > 5".
        return table.Get("ID > " + x);
    }

    public static DataTable GetDataTable(string addWhere = "")
    {
        return table.GetDataTable(addWhere);
    }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto> Get()
    {
        var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto>("SELECT * FROM " + table.TableName);
        return new ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungSkonto>(ret);
    }

    public static void Delete(WelleNex.DbModel.TableDescription.EingangsrechnungSkonto eingangsrechnungSkonto)
    {
        // Deletion reuses the save path; only the flag set here distinguishes it.
        eingangsrechnungSkonto._DELETE = true;
        UpdateInsertDelete(eingangsrechnungSkonto);
    }

    public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.EingangsrechnungSkonto eingangsrechnungSkonto)
    {
        if (eingangsrechnungSkonto == null)
        {
            // Null input is ignored and reported as 0.
            return 0;
        }
        DalBase.UpdateInsertDelete(table.TableName, eingangsrechnungSkonto);
        return eingangsrechnungSkonto.ID;
    }

    public static string TableName()
    {
        // Returns the same name the shared table was constructed with.
        return table.TableName;
    }

    public static WelleNex.DbModel.TableDescription.EingangsrechnungSkonto GetOne(int id)
    {
        // Null when no row has this ID; more than one match throws.
        return table.Get("ID = " + id).SingleOrDefault();
    }

      #endregion
   }
}
