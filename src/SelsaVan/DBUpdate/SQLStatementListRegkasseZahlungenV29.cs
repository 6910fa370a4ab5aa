/*
 * Returns two statements: a CREATE TABLE for RegKassenbuchungZahlung, assembled through
 * TabellenErstellungsHelfer, and an ALTER that adds ErloesKonto to Customer.
 */
using System.Collections.Generic;
using WelleNex;
using WelleNex.DbModel.DBUpdate;
namespace SelsaVan.DBUpdate
{
	public class SQLStatementListRegkasseZahlungenV29
	{
		/// <summary>
		/// Column order is ID, Hash and Datum from StandardSicherheitSpalten, then IdKassenbuchung,
		/// Art, Betrag and Erhalten.
		/// </summary>
		static TabellenErstellungsHelfer RegKassenbuchungZahlung()
		{
			var taber = new TabellenErstellungsHelfer("RegKassenbuchungZahlung");
			TabellenErstellungsHelfer.StandardSicherheitSpalten(taber);
			taber.AddSpaltenInformation("IdKassenbuchung", DbSpaltenTyp.Integer);
			taber.AddSpaltenInformation("Art", DbSpaltenTyp.Text255);
			taber.AddSpaltenInformation("Betrag", DbSpaltenTyp.Decimal246);
			taber.AddSpaltenInformation("Erhalten", DbSpaltenTyp.Decimal246);
			return taber;
		}
		
		public static List<string> getSQLStatement(string targetPath)
		{
			// ErhalteAnweisung ends its text with a semicolon, unlike the plain ALTER string below
			// it.
			return new List<string>(){
				RegKassenbuchungZahlung().ErhalteAnweisung(),
				"ALTER TABLE Customer ADD Column ErloesKonto TEXT(255)",
			};
		}
	}
}
