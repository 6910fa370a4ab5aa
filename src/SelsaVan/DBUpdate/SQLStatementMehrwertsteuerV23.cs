/*
 * Returns one fixed CREATE TABLE statement for Mehrwertsteuer: an autoincrement primary key ID, a
 * DECIMAL(24,6) Prozent, two YESNO flags and three TEXT columns.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
		
	public class SQLStatementMehrwertsteuerV23
	{
		public static string getSQLStatement(string targetPath)
		{
			return "CREATE TABLE Mehrwertsteuer ([ID] AUTOINCREMENT, [Prozent] DECIMAL (24,6), [IstStandardMwst] YESNO, [Vorsteuerkonto] TEXT, [Umsatzsteuerkonto] TEXT, [UmsatzsteuerID] TEXT, [IstAktiv] YESNO, PRIMARY KEY (ID))";
		}
	}
}
