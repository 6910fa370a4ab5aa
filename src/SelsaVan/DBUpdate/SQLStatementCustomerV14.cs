/*
 * Returns a fixed statement that adds an integer Status column to the Customer table.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementCustomerV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE Customer ADD COLUMN Status INTEGER";
        }
    }
}
