/*
 * Builds two ALTER statements for the Customers table and returns them in order.
 */
namespace SelsaVan.DBUpdate
{
	using System.Collections.Generic;
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementListCustomerV12
	{
		public static List<string> getSQLStatement(string targetPath)
		{
			List<string> result = new List<string>();
			
			
			// A single statement adds two columns, FreeDelivery and CarrierID, separated by a
			// comma.
			result.Add("ALTER TABLE Customers ADD COLUMN [FreeDelivery] yesno, [CarrierID] integer");
			result.Add("ALTER TABLE Customers ADD COLUMN [Lieferantennummer] text(255)");

			return result;
		}
	}
}
