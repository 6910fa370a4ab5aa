/*
 * Creates RegKassenbuchungGutschrift and adjusts Product, RegKassenkassa, RegKassenbuchung and
 * RegKassenbewegung. The private builder fills a TabellenErstellungsHelfer, and getSQLStatement
 * turns it into the first list entry with ErhalteAnweisung, followed by raw ALTER TABLE
 * statements. Every RegKassen table altered or referenced here is one that
 * SQLStatementListRegistrierkasseV27 creates.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListGutschriftenUndSonstigesV33
    {
        /// <summary>
        /// Apart from IdGutschrift and IdKassenbuchungPosition, the columns repeat the nine from
        /// Name to Rabatt in SQLStatementListRegistrierkasseV27's RegKassenbuchungPosition, with
        /// the same names, types and order. IdGutschrift points at RegKassenbuchung(ID), not at a
        /// table of its own.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbuchungGutschrift()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbuchungGutschrift");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdGutschrift", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdKassenbuchungPosition", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Name", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Nummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Gruppe", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Position", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Mwst", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Preis", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Menge", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Summe", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Rabatt", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenReferenz("IdGutschrift", "RegKassenbuchung", "ID");
            differenz.AddSpaltenReferenz("IdKassenbuchungPosition", "RegKassenbuchungPosition", "ID");
            return differenz;
        }

        public static List<string> getSQLStatement(string targetPath)
        {
            // The two DROP COLUMN statements remove the DatumZeit columns created next to
            // NaechsteBuchungNummer and NaechsteBelegNummer. Those two text columns stay, and
            // NaechsteGutschriftNummer is added beside them as TEXT(255).
            return new List<string>()
            {

                RegKassenbuchungGutschrift().ErhalteAnweisung(),
                "ALTER TABLE Product ADD IstFavorit YESNO",
                "ALTER TABLE Product ADD PositionFavorit INTEGER",
                "ALTER TABLE RegKassenkassa ADD NaechsteGutschriftNummer TEXT(255)",
                "ALTER TABLE RegKassenkassa DROP COLUMN NaechsteBuchungNummerDatum",
                "ALTER TABLE RegKassenkassa DROP COLUMN NaechsteBelegNummerDatum",
                "ALTER TABLE RegKassenbuchung ADD BuchungsTyp TEXT(255)",
                "ALTER TABLE RegKassenbuchung ADD BuchungsStatus TEXT(255)",
                "ALTER TABLE RegKassenbewegung ADD Art TEXT(255)"
            };
        }
    }
}
