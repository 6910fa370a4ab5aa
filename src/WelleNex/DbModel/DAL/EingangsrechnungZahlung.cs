/*
 * Data access for the EingangsrechnungZahlung table, built like the other invoice tables. One
 * static DalTable provides filtered reads, checksums and a DataTable view. Full reads go through
 * DalBase.SQL_select, and saving or deleting a record goes through DalBase.UpdateInsertDelete.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
 public static class EingangsrechnungZahlung
  {
      #region Fields

    /// <summary>
    /// Static and readonly, so every caller in the process shares this one binding to the table
    /// name.
    /// </summary>
    private static readonly DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung> table = new DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung>("EingangsrechnungZahlung");

      #endregion
      #region Public Methods

    public static long Checksum()
    {
        return table.Checksum();
    }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung> GetHigherIdThen(int x)
    {
        return table.Get("ID > " + x);
    }

    public static DataTable GetDataTable(string addWhere = "")
    {
        // addWhere is passed through unchanged to the DalTable.
        return table.GetDataTable(addWhere);
    }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung> Get()
    {
        var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung>("SELECT * FROM " + table.TableName);
        return new ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungZahlung>(ret);
    }

    public static void Delete(WelleNex.DbModel.TableDescription.EingangsrechnungZahlung eingangsrechnungZahlung)
    {
        // Marks the record for removal before handing it to the shared write method, whose return
        // value is ignored here.
        eingangsrechnungZahlung._DELETE = true;
        UpdateInsertDelete(eingangsrechnungZahlung);
    }

    public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.EingangsrechnungZahlung eingangsrechnungZahlung)
    {
        if (eingangsrechnungZahlung == null)
        {
            return 0;
        }
        DalBase.UpdateInsertDelete(table.TableName, eingangsrechnungZahlung);
        // The ID is read after the DalBase call, so callers get whatever ID the record carries at
        // that point.
        return eingangsrechnungZahlung.ID;
    }

    public static string TableName()
    {
        return table.TableName;
    }

    public static WelleNex.DbModel.TableDescription.EingangsrechnungZahlung GetOne(int id)
    {
        return table.Get("ID = " + id).SingleOrDefault();
    }

      #endregion
   }
}
