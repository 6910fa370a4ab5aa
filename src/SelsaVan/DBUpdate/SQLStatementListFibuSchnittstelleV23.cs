/*
 * Returns six statements in order. The first five add a TEXT column Buchhaltungskonto to Customer,
 * Product, List, KassenbuchKasse and KassenbuchEintrag. The last creates the FibuUebertragung
 * table.
 */
namespace SelsaVan.DBUpdate
{
	using System.Collections.Generic;
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
		
	public class SQLStatementListFibuSchnittstelleV23
	{
		public static List<string> getSQLStatement(string targetPath)
		{
			// FibuUebertragung declares no foreign keys. Its five link columns default to -1 and
			// IstUebertragen defaults to NO, while Datum defaults to the current time and is NOT
			// NULL.
			return new List<string>(){
				@"ALTER TABLE Customer ADD Column Buchhaltungskonto TEXT",
				@"ALTER TABLE Product ADD Column Buchhaltungskonto TEXT",
				@"ALTER TABLE List ADD Column Buchhaltungskonto TEXT",
				@"ALTER TABLE KassenbuchKasse ADD Column Buchhaltungskonto TEXT",
				@"ALTER TABLE KassenbuchEintrag ADD Column Buchhaltungskonto TEXT",
				@"CREATE TABLE FibuUebertragung ([ID] AUTOINCREMENT, [ID_Transfer] TEXT, [IstUebertragen] YESNO DEFAULT NO, [Datum] DATETIME DEFAULT NOW() NOT NULL, [ID_DokumentRechnung] INTEGER DEFAULT -1, [ID_DokumentGutschrift] INTEGER DEFAULT -1, [ID_Eingangsrechnung] INTEGER DEFAULT -1, [ID_Payment] INTEGER DEFAULT -1, [ID_KassenbuchEintrag] INTEGER DEFAULT -1, PRIMARY KEY (ID))",
			};
		}
	}
}
