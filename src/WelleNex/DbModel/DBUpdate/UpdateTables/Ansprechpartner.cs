/*
 * Brings the Ansprechpartner columns up to date in one call, choosing a branch from the columns
 * the table had when it was read. If FremdID is missing, one transaction adds six columns, copies
 * ID_Distributor into FremdID, marks those rows with FremdIdTyp 1, and drops ID_Distributor. If
 * only Firma is missing, it adds that column alone; otherwise nothing changes. Once both columns
 * exist, a call only reads and closes.
 */
using System.Data;
using SelsaVan.DBUpdate.UpdateTables;

namespace WelleNex.DbModel.DBUpdate.UpdateTables
{
    public static class Ansprechpartner
    {
        const string TableName = "Ansprechpartner";

        public static void UpdateDataFieds(string fullConnectionString)
        {
            var da = new OleDbDataAccess(fullConnectionString);

            da.OpenConnection();

            // Reads every row only to get the column list used in the checks below.
            DataTable Dt = da.GetDataTable("select * from Ansprechpartner");

            if (Dt.Columns.Contains("FremdID") == false)
            {
                try
                {
                    da.BeginTrans();

                    string strQuery = "ALTER TABLE Ansprechpartner ADD COLUMN [FremdID] integer, [FremdIdTyp] integer, [Adresse] text(255), [PLZ] integer, [Ort] text(255), [Firma] text(255)";
                    da.ExecuteTransactionNonQuery(strQuery);

                    strQuery = "update Ansprechpartner set [FremdID]=[ID_Distributor]";
                    da.ExecuteTransactionNonQuery(strQuery);

                    // For example, a row with ID_Distributor 7 ends with FremdID 7 and FremdIdTyp
                    // 1. A row whose ID_Distributor was NULL keeps both new fields NULL.
                    strQuery = "update Ansprechpartner set [FremdIdTyp]=1 where [FremdID] IS NOT NULL";
                    da.ExecuteTransactionNonQuery(strQuery);

                    // The drop must come after the copy; reversing the order would lose the
                    // values.
                    strQuery = "ALTER TABLE Ansprechpartner DROP COLUMN [ID_Distributor]";
                    da.ExecuteTransactionNonQuery(strQuery);

                    da.CommitTrans();
                }
                catch
                {
                    // Undoes every statement of this branch, then rethrows so the caller sees the
                    // failure. The finally block still closes the connection.
                    da.Rollback();
                    throw;
                }
                finally
                {
                    da.CloseConnection();
                }
            }
            else if (Dt.Columns.Contains("Firma") == false)
            {
                try
                {
                    da.BeginTrans();

                    string strQuery = "ALTER TABLE Ansprechpartner ADD COLUMN  [Firma] text(255)";
                    da.ExecuteTransactionNonQuery(strQuery);

                    da.CommitTrans();
                }
                catch
                {
                    da.Rollback();
                    throw;
                }
                finally
                {
                    da.CloseConnection();
                }
            }
            else
            {
                da.CloseConnection();
            }
        }
    }
}
