/*
 * Builds single ALTER or DELETE statements for an existing table named by a DbTabellen value.
 * SpalteHinzufuegen turns the column type and suffix enums into SQL fragments through two private
 * lookups and pastes them into a format string. SpalteEntfernen and KomplettLeeren need only the
 * table and column names.
 */
namespace WelleNex.DbModel.DBUpdate
{
	internal class TabellenBearbeitungsHelfer
	{
		#region Private Functions
		/// <summary>
		/// Any type without a case here, such as Nichts, gives an empty string, so the statement
		/// ends up with no type word.
		/// </summary>
		private static string ErhalteSpaltentyp(DbSpaltenTyp spaltentyp)
		{
			switch (spaltentyp)
			{
				case DbSpaltenTyp.DatumZeit: 
					return "DATETIME";
				case DbSpaltenTyp.Decimal246:
					return "DECIMAL(24,6)";
				case DbSpaltenTyp.Integer:
					return "INTEGER";
				case DbSpaltenTyp.JaNein: 
					return "YESNO";
				case DbSpaltenTyp.Text25: 
					return "TEXT(25)";
				case DbSpaltenTyp.Text255: 
					return "TEXT(255)";
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Each fragment starts with a space so it can follow the type directly. Keiner and any
		/// value without a case give an empty string.
		/// </summary>
		private static string ErhalteSpaltenzusatz(DbSpaltenZusatz spaltenzusatz)
		{
			switch (spaltenzusatz)
			{
				case DbSpaltenZusatz.Autoincrement: 
					return " AUTOINCREMENT";
				case DbSpaltenZusatz.DefaultNow:
					return " DEFAULT NOW()";
				case DbSpaltenZusatz.Null:
					return " NULL";
				case DbSpaltenZusatz.NotNull:
					return " NOT NULL";
				case DbSpaltenZusatz.PrimaryKey:
					return " PRIMARY KEY";
				
			}
			return string.Empty;
		}
		#endregion
		#region Public Functions
		/// <summary>
		/// Takes only one suffix per call, so a column that needs both NOT NULL and DEFAULT NOW()
		/// cannot be expressed here.
		/// </summary>
		public static string SpalteHinzufuegen(DbTabellen tabelle, string spaltename, DbSpaltenTyp spaltentyp, DbSpaltenZusatz spaltenzusatz = DbSpaltenZusatz.Keiner)
		{
			// string.Format writes the DbTabellen value as its member name. For a member X, column
			// Rabatt, Integer and NotNull, the result is ALTER TABLE X ADD Rabatt INTEGER NOT
			// NULL.
			return string.Format("ALTER TABLE {0} ADD {1} {2}{3}", tabelle, spaltename, ErhalteSpaltentyp(spaltentyp), ErhalteSpaltenzusatz(spaltenzusatz));
		}
		
		public static string SpalteEntfernen(DbTabellen tabelle, string spaltename)
		{
			return string.Format("ALTER TABLE {0} DROP COLUMN {1}", tabelle, spaltename);
		}
		
		/// <summary>
		/// There is no WHERE clause, so every row of the table is deleted.
		/// </summary>
		public static string KomplettLeeren(DbTabellen tabelle)
		{
			return string.Format("DELETE FROM {0}", tabelle);
		}
		
		#endregion
	}
}
