/*
 * Returns one fixed CREATE TABLE statement for SkontoZuweisung. Only ID_Skonto carries a foreign
 * key, to Skonto(ID), so Skonto must already exist. ID_DokumentRechnung and ID_Customer are plain
 * integers.
 */
namespace SelsaVan.DBUpdate
{
	using System;
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementSkontoZuweisungV21
	{
		public static string getSQLStatement(string targetPath)
		{
			return "CREATE TABLE SkontoZuweisung ([ID] AUTOINCREMENT, [ID_Skonto] Integer, [ID_DokumentRechnung] Integer, [ID_Customer] Integer, [Index] Integer, [Aktiv] BIT, PRIMARY KEY (ID),FOREIGN KEY (ID_Skonto) REFERENCES Skonto(ID))";
		}
	}
}
