/*
 * Produces eighteen DROP COLUMN statements, three for each of the six document tables. They remove
 * ZahlungsBedingungen, Schlusstext and Vortext. Run them only after the fill list for the same
 * level, otherwise the text is dropped before it has been copied into DokumentText.
 */
namespace SelsaVan.DBUpdate
{
	using System.Collections.Generic;
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementListDokumentTextRemoveV18
	{
		public static List<string> getSQLStatement(string targetPath)
		{
			List<string> result = new List<string>();
			for (int part = 0; part <= 5; part++){
				
				List<string> spaltenList = new List<string>();
				spaltenList.Add("ZahlungsBedingungen");
				spaltenList.Add("Schlusstext");
				spaltenList.Add("Vortext");
				foreach (var spalte in spaltenList) {
					// Part 0 gives ALTER TABLE DokumentRechnung DROP COLUMN ZahlungsBedingungen,
					// then the same for Schlusstext, then Vortext.
					result.Add("ALTER TABLE Dokument" + getTyp(part) + " DROP COLUMN " + spalte);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Uses the same 0 to 5 mapping as the fill list; the two must stay in step so the drops
		/// hit exactly the tables that were copied.
		/// </summary>
		private static string getTyp(int i){
			switch (i) {
				case 0: return "Rechnung"; 
				case 1: return "Angebot"; 
				case 2: return "Auftrag"; 
				case 3: return "Gutschrift"; 
				case 4: return "Lieferschein"; 
				case 5: return "Bestellung"; 
				default: return "ERROR";
			}
		}
	}
}
