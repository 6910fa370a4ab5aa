/*
 * Returns one fixed statement that adds the INTEGER column Zahlungsziel to Customer.
 */
namespace SelsaVan.DBUpdate
{
	public class SQLStatementCustomerV19
	{
		public static string getSQLStatement(string targetPath)
		{
			return "ALTER TABLE Customer ADD Column Zahlungsziel INTEGER";
		}
	}
}
