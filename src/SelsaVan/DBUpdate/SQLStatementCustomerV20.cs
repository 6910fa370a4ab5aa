/*
 * Returns one fixed UPDATE with no WHERE clause, so Zahlungsziel becomes -1 on every Customer row.
 */
namespace SelsaVan.DBUpdate
{
	public class SQLStatementCustomerV20
	{
		public static string getSQLStatement(string targetPath)
		{
			return "UPDATE Customer SET Customer.Zahlungsziel = -1";
		}
	}
}
