/*
 * Adds missing columns to Customers, deciding from a single column snapshot taken at the start.
 * Each missing group is added in its own transaction, and the connection is closed at the end.
 */
using System.Data;
using SelsaVan.DBUpdate.UpdateTables;

namespace WelleNex.DbModel.DBUpdate.UpdateTables
{
    public static class Customer
    {
        const string TableName = "Customers";
        public static void UpdateFreeDeliveryAndCarrierIdAndLieferantennummer(string fullConnectionString)
        {
            var da = new OleDbDataAccess(fullConnectionString);

            da.OpenConnection();

            DataTable dt = da.GetDataTable("SELECT * FROM Customers;");
            if (dt.Columns.Contains("FreeDelivery") == false)
            {
                try
                {
                    da.BeginTrans();

                    // CarrierID is added together with FreeDelivery; its presence is not checked
                    // separately.
                    da.ExecuteTransactionNonQuery("ALTER TABLE Customers ADD COLUMN [FreeDelivery] yesno, [CarrierID] integer");

                    da.CommitTrans();
                }
                catch
                {
                    // The failure is rolled back but not rethrown, so the Lieferantennummer check
                    // and the final close still run.
                    da.Rollback();
                }
            }

            if (dt.Columns.Contains("Lieferantennummer") == false)
            {
                try
                {
                    da.BeginTrans();

                    da.ExecuteTransactionNonQuery("ALTER TABLE Customers ADD COLUMN [Lieferantennummer] text(255)");

                    da.CommitTrans();
                }
                catch
                {
                    da.Rollback();
                }
            }
    

            da.CloseConnection();
        }
    }
}
