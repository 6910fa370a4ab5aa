/*
 * Returns one fixed CREATE TABLE statement for DokumentText. The table holds ZahlungsBedingungen,
 * Schlusstext and Vortext, plus six link columns, one per document table. Each ID_Dokument column
 * is a foreign key to that table's ID, so all six document tables must already exist. The fill
 * list for the same level inserts into this table, so this statement has to run before it.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementDokumentTextV18
	{
		public static string getSQLStatement(string targetPath)
		{
			return "CREATE TABLE DokumentText ([ID] AUTOINCREMENT, [ID_DokumentAngebot] INTEGER, [ID_DokumentAuftrag] INTEGER, [ID_DokumentBestellung] INTEGER, [ID_DokumentGutschrift] INTEGER, [ID_DokumentLieferschein] INTEGER, [ID_DokumentRechnung] INTEGER, [ZahlungsBedingungen] LONGTEXT, [Schlusstext] LONGTEXT, [Vortext] LONGTEXT,PRIMARY KEY (ID),FOREIGN KEY (ID_DokumentAngebot) REFERENCES DokumentAngebot(ID),FOREIGN KEY (ID_DokumentAuftrag) REFERENCES DokumentAuftrag(ID),FOREIGN KEY (ID_DokumentBestellung) REFERENCES DokumentBestellung(ID),FOREIGN KEY (ID_DokumentGutschrift) REFERENCES DokumentGutschrift(ID),FOREIGN KEY (ID_DokumentLieferschein) REFERENCES DokumentLieferschein(ID),FOREIGN KEY (ID_DokumentRechnung) REFERENCES DokumentRechnung(ID))";
		}
	}
}
