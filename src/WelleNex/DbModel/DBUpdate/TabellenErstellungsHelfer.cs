/*
 * Builds the text of a CREATE TABLE statement by collecting column definitions and foreign-key
 * clauses in two separate lists. ErhalteAnweisung joins them when it is called. Columns always
 * come before foreign keys in the output, whatever order the Add calls were made in.
 */
using System.Collections.Generic;

namespace WelleNex.DbModel.DBUpdate
{
	internal class TabellenErstellungsHelfer
	{
		private const string Erstellen = "CREATE TABLE";
		private const string Trenner = ",";
		
		private List<string> SpaltenListe { get; set; }
		private List<string> ReferenzListe { get; set; }
		
		
		private string TabellenName { get; set; }
		
		public TabellenErstellungsHelfer(string tabname)
		{
			TabellenName = tabname;
			SpaltenListe = new List<string>();
			ReferenzListe = new List<string>();
		}
		
		/// <summary>
		/// A type the switch does not map, such as Nichts, leaves the type text empty. Extras are
		/// space-joined in the order given, and duplicates are repeated. For example, "Hash" with
		/// Text255 and no extras yields "[Hash] TEXT(255) " with a trailing space.
		/// </summary>
		public void AddSpaltenInformation(string name, DbSpaltenTyp typ, IEnumerable<DbSpaltenZusatz> zusatz = null)
		{
			var istTyp = string.Empty;
			switch (typ)
			{
				case DbSpaltenTyp.DatumZeit: 
					istTyp = "DATETIME"; break;
				case DbSpaltenTyp.Decimal246:
					istTyp = "DECIMAL(24,6)"; break;
				case DbSpaltenTyp.Integer:
					istTyp = "INTEGER"; break;
				case DbSpaltenTyp.JaNein: 
					istTyp = "YESNO"; break;
				case DbSpaltenTyp.Text25: 
					istTyp = "TEXT(25)"; break;
				case DbSpaltenTyp.Text255: 
					istTyp = "TEXT(255)"; break;
			}
				
			var istZusatz = string.Empty;
			if (zusatz != null)
			{
				foreach (var part in zusatz)
				{
					switch (part)
					{
						case DbSpaltenZusatz.Autoincrement: 
							if (!string.IsNullOrEmpty(istZusatz)) { istZusatz += " "; }
							istZusatz += "AUTOINCREMENT"; 
							break;
						case DbSpaltenZusatz.DefaultNow:
							if (!string.IsNullOrEmpty(istZusatz)) { istZusatz += " "; }
							istZusatz += "DEFAULT NOW()";
							break;
						case DbSpaltenZusatz.NotNull:
							if (!string.IsNullOrEmpty(istZusatz)) { istZusatz += " "; }
							istZusatz += "NOT NULL";
							break;
						case DbSpaltenZusatz.PrimaryKey: 
							if (!string.IsNullOrEmpty(istZusatz)) { istZusatz += " "; }
							istZusatz += "PRIMARY KEY";
							break;
					}
				}
			}
			
			{
				var req = string.Format("[{0}] {1} {2}", name, istTyp, istZusatz);
				SpaltenListe.Add(req);
			}
		}
		
		public void AddSpaltenReferenz(string spalte, string tabelle, string referenz)
		{
			// Unlike column definitions, the column and table names here are inserted without
			// brackets.
			var req = string.Format("FOREIGN KEY ({0}) REFERENCES {1}({2})", spalte, tabelle, referenz);
			ReferenzListe.Add(req);
		}
		
		public string ErhalteAnweisung()
		{
			var list = new List<string>();
			list.AddRange(SpaltenListe);
			list.AddRange(ReferenzListe);
			// Parts are joined by a bare comma. One column plus one reference gives "CREATE TABLE
			// T ([ID] INTEGER ,FOREIGN KEY (A) REFERENCES B(C));", and an empty helper gives
			// "CREATE TABLE T ();".
			return string.Format("{0} {1} ({2});", Erstellen, TabellenName, string.Join(Trenner, list));
		}
		
		public static void StandardSicherheitSpalten(TabellenErstellungsHelfer taber)
		{
			// Nichts maps to no type text, so this column becomes "[ID]  AUTOINCREMENT NOT NULL
			// PRIMARY KEY".
			taber.AddSpaltenInformation("ID", DbSpaltenTyp.Nichts, new[] {DbSpaltenZusatz.Autoincrement, DbSpaltenZusatz.NotNull, DbSpaltenZusatz.PrimaryKey});
			taber.AddSpaltenInformation("Hash", DbSpaltenTyp.Text255);
			taber.AddSpaltenInformation("Datum", DbSpaltenTyp.DatumZeit,new[] {DbSpaltenZusatz.NotNull });
		}
	}
}
