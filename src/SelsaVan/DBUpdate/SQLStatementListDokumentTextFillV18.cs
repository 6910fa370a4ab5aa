/*
 * Produces six INSERT ... SELECT statements, one per document table. Each copies
 * ZahlungsBedingungen, Schlusstext and Vortext into DokumentText and stores the source row ID in
 * the matching ID_Dokument column.
 */
namespace SelsaVan.DBUpdate
{
	using System.Collections.Generic;
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementListDokumentTextFillV18
	{
		public static List<string> getSQLStatement(string targetPath)
		{
			List<string> result = new List<string>();
			// Parts 0 to 5 cover every case of getTyp. For example, part 1 yields INSERT INTO
			// DokumentText(ID_DokumentAngebot, ...) ... FROM DokumentAngebot.
			for (int part = 0; part <= 5; part++){
				result.Add("INSERT INTO DokumentText(ID_Dokument" + getTyp(part) + ", ZahlungsBedingungen, Schlusstext, Vortext)SELECT ID, ZahlungsBedingungen, Schlusstext, Vortext FROM Dokument" + getTyp(part));
			}
			return result;
		}
		
		/// <summary>
		/// Maps 0 to 5 to a table suffix; any other value gives ERROR, which the loop never passes
		/// in.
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
