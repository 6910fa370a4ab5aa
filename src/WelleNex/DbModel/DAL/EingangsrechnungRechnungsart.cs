/*
 * Data access for the EingangsrechnungRechnungsart table through one shared DalTable bound to that
 * name. Filtered reads go through the DalTable, and the full list is loaded with
 * DalBase.SQL_select. Saving and deleting both pass the record to DalBase.UpdateInsertDelete; a
 * delete first sets the record's _DELETE flag.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
 public static class EingangsrechnungRechnungsart
    {
      #region Fields

    private static readonly DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart> table = new DalTable<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart>("EingangsrechnungRechnungsart");

      #endregion
      #region Public Methods

    public static long Checksum()
       {
           return table.Checksum();
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart> GetHigherIdThen(int x)
       {
           // The filter is "ID > " plus the number, so x = 40 reads the rows with ID 41 and up.
           return table.Get("ID > " + x);
       }

    public static DataTable GetDataTable(string addWhere = "")
       {
           return table.GetDataTable(addWhere);
       }

    public static ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart> Get()
       {
           var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart>("SELECT * FROM " + table.TableName);
           return new ObservableCollection<WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart>(ret);
       }

    public static void Delete(WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart eingangsrechnungRechnungsart)
       {
           // The _DELETE flag is what tells the shared write path to remove the row instead of
           // storing it; the returned ID is dropped here.
           eingangsrechnungRechnungsart._DELETE = true;
           UpdateInsertDelete(eingangsrechnungRechnungsart);
       }

    public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart eingangsrechnungRechnungsart)
       {
           if (eingangsrechnungRechnungsart == null)
           {
               // A null record never reaches DalBase and yields 0.
               return 0;
           }
           DalBase.UpdateInsertDelete(table.TableName, eingangsrechnungRechnungsart);
           return eingangsrechnungRechnungsart.ID;
       }

    public static WelleNex.DbModel.TableDescription.EingangsrechnungRechnungsart GetOne(int id)
       {
           // SingleOrDefault yields null when no row has the ID and throws if more than one does.
           return table.Get("ID = " + id).SingleOrDefault();
       }

      #endregion
   }
}
