/*
 * Gives static access to the KassenbuchEintrag table through one shared DalTable instance, with
 * the same read, filter and delete-by-flag pattern. Saving a new entry tied to a KassenbuchKasse
 * also advances that register's next number. The cash-book view model's one-shot flag can instead
 * keep the old numbering for a single save.
 */
#region Usings

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

#endregion

namespace WelleNex.DbModel.DAL
{
    public static class KassenbuchEintrag
    {
        #region Fields

        private static readonly DalTable<WelleNex.DbModel.TableDescription.KassenbuchEintrag> table = new DalTable<WelleNex.DbModel.TableDescription.KassenbuchEintrag>("KassenbuchEintrag");

        #endregion

        #region Public Methods

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchEintrag> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchEintrag> Get()
        {
            var ret = DalBase.SQL_select<WelleNex.DbModel.TableDescription.KassenbuchEintrag>("SELECT * FROM " + table.TableName);
            return new ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchEintrag>(ret);
        }

        public static void Delete(WelleNex.DbModel.TableDescription.KassenbuchEintrag kassenbuchEintrag)
        {
            kassenbuchEintrag._DELETE = true;
            UpdateInsertDelete(kassenbuchEintrag);
        }

        public static void UpdateInsertDelete(WelleNex.DbModel.TableDescription.KassenbuchEintrag kassenbuchEintrag)
        {
            if (kassenbuchEintrag == null)
            {
                return;
            }
            // Numbering only applies to new entries (ID 0) that reference a register, so saving an
            // existing entry skips it.
            if ((kassenbuchEintrag.ID == 0) && (kassenbuchEintrag.ID_KassenbuchKasse != 0))
            {
                // Both a date and the loaded KassenbuchKasse object are required; otherwise the
                // number is left unchanged.
                if (kassenbuchEintrag.Datum.HasValue && (kassenbuchEintrag.KassenbuchKasse != null))
                {
                    // The flag is cleared here, so it affects only this one entry.
                    if (Apps.CashBook.CashBookViewModel.Instance.NextNumberAltesSystemBeibehalten)
                    {
                        // Argument altes System beibehalten gilt nur für 1 Eintrag
                        Apps.CashBook.CashBookViewModel.Instance.NextNumberAltesSystemBeibehalten = false;
                    }
                    else
                    {
                        // An entry numbered 41 sets the register's next number to 42.
                        kassenbuchEintrag.KassenbuchKasse.SetNextNumber(kassenbuchEintrag.Nummer + 1);
                    }
                }
            }
            // The value DalBase returns replaces the entry's ID, so once it is nonzero a later
            // save of this object skips the numbering block above.
            kassenbuchEintrag.ID = DalBase.UpdateInsertDelete(table.TableName, kassenbuchEintrag);
        }

        public static WelleNex.DbModel.TableDescription.KassenbuchEintrag GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }

        #endregion
    }
}
