/*
 * Returns eleven ALTER statements, each adding one column to the Employee table: four TEXT(255)
 * columns, five YESNO flags and two DATETIME columns. The statements are returned in list order,
 * one column per statement, so a failure partway leaves the earlier columns added and the later
 * ones missing.
 */
using System.Collections.Generic;
using WelleNex;

namespace SelsaVan.DBUpdate
{
	public class SQLStatementListEmployeeLoginV26
	{
		public static List<string> getSQLStatement(string targetPath)
		{
			return new List<string>() {
				"ALTER TABLE Employee ADD Column Passwort TEXT(255)",
				"ALTER TABLE Employee ADD Column Token TEXT(255)",
				"ALTER TABLE Employee ADD Column EmailBestaetigt TEXT(255)",
				"ALTER TABLE Employee ADD Column Maschine TEXT(255)",
				"ALTER TABLE Employee ADD Column IstSetzePasswort YESNO",
				"ALTER TABLE Employee ADD Column IstGeloescht YESNO",
				"ALTER TABLE Employee ADD Column IstMerkePasswort YESNO",
				"ALTER TABLE Employee ADD Column IstAdmin YESNO",
				"ALTER TABLE Employee ADD Column LetzteLoginErfolg YESNO",
				"ALTER TABLE Employee ADD Column LetzteLogin DATETIME",
				"ALTER TABLE Employee ADD Column LetzteLogout DATETIME",
			};
		}
	}
}
