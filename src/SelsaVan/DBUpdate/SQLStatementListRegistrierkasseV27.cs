/*
 * Produces the statements that create eight RegKassen tables and add IdKassenbuchKassa to
 * Employee. Each private builder starts a new TabellenErstellungsHelfer for one table name,
 * applies StandardSicherheitSpalten, declares its own columns and any AddSpaltenReferenz links,
 * and returns the helper. getSQLStatement calls every builder once and turns each helper into a
 * statement with ErhalteAnweisung. No helper is shared between builders, so tables are coupled
 * only through the names their references give. A referenced table must exist before a statement
 * pointing at it runs, and the list order respects this.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListRegistrierkasseV27
    {
        /// <summary>
        /// RegKassenkassa declares no references, so it can be created first. RegKassentag,
        /// RegKassenbewegung and RegKassenbuchung each point at its ID through IdKassenkassa.
        /// SQLStatementListGutschriftenUndSonstigesV33 drops the two DatumZeit columns that sit
        /// beside NaechsteBuchungNummer and NaechsteBelegNummer.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenkassa()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenkassa");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("Bezeichnung", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Name", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Ziffer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Waehrung", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("NaechsteBuchungNummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("NaechsteBuchungNummerDatum", WelleNex.DbSpaltenTyp.DatumZeit);
            differenz.AddSpaltenInformation("NaechsteBelegNummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("NaechsteBelegNummerDatum", WelleNex.DbSpaltenTyp.DatumZeit);
            differenz.AddSpaltenInformation("IstGeloescht", WelleNex.DbSpaltenTyp.JaNein);
            return differenz;
        }

        /// <summary>
        /// RegKassentag references RegKassenkassa, and RegKassenbewegung and RegKassenbuchung
        /// reference it through IdKassentag, so its statement has to sit between theirs.
        /// Anfangsbestand, Endbestand and Differenz are all Decimal246, and nothing here derives
        /// one from the others.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassentag()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassentag");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenkassa", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Anfangsbestand", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Endbestand", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Differenz", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("IstAbgeschlossen", WelleNex.DbSpaltenTyp.JaNein);
            differenz.AddSpaltenReferenz("IdKassenkassa", "RegKassenkassa", "ID");
            return differenz;
        }

        /// <summary>
        /// Of the three references, the one to Employee names a table this list does not create, so
        /// Employee must already exist when this statement runs. MitarbeiterVorname and
        /// MitarbeiterNachname are stored as text next to IdMitarbeiter. Later statement lists add
        /// Typ and Art beside the Integer Bewegungsart.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbewegung()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbewegung");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenkassa", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdKassentag", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdMitarbeiter", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("MitarbeiterVorname", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("MitarbeiterNachname", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Belegnummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Bewegungsart", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Betrag", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Text", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenReferenz("IdKassenkassa", "RegKassenkassa", "ID");
            differenz.AddSpaltenReferenz("IdKassentag", "RegKassentag", "ID");
            differenz.AddSpaltenReferenz("IdMitarbeiter", "Employee", "ID");
            return differenz;
        }

        /// <summary>
        /// Only IdKassenkassa and IdKassentag get references. IdMitarbeiter and IdKunde are plain
        /// Integer columns, with the Mitarbeiter and Kunde text columns beside them.
        /// RegKassenbuchungStorno, RegKassenbuchungMwst, RegKassenbuchungPosition and, in
        /// SQLStatementListGutschriftenUndSonstigesV33, RegKassenbuchungGutschrift all reference
        /// this table, so its statement must come before theirs.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbuchung()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbuchung");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenkassa", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdKassentag", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdMitarbeiter", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("MitarbeiterVorname", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("MitarbeiterNachname", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Typ", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Buchungnummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Status", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("SummeNetto", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("SummeBrutto", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Rabatt", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("ZahlungsArt", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("GeldErhalten", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Text", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("IdKunde", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("KundeName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("KundeNummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("KundePlzOrt", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenReferenz("IdKassenkassa", "RegKassenkassa", "ID");
            differenz.AddSpaltenReferenz("IdKassentag", "RegKassentag", "ID");
            return differenz;
        }

        /// <summary>
        /// Besides the standard columns, a RegKassenbuchungStorno row holds only IdKassenbuchung,
        /// which references RegKassenbuchung(ID); it declares no amounts of its own.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbuchungStorno()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbuchungStorno");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenbuchung", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenReferenz("IdKassenbuchung", "RegKassenbuchung", "ID");
            return differenz;
        }

        /// <summary>
        /// Each row ties Mwst, Betrag, Netto and Brutto, all Decimal246, to a RegKassenbuchung row
        /// through IdKassenbuchung. Nothing here declares IdKassenbuchung unique, so several rows
        /// may share one value.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbuchungMwst()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbuchungMwst");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenbuchung", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Mwst", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Betrag", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Netto", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Brutto", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenReferenz("IdKassenbuchung", "RegKassenbuchung", "ID");
            return differenz;
        }

        /// <summary>
        /// IdProdukt is a plain Integer column with no reference, unlike IdKassenbuchung.
        /// RegKassenbuchungGutschrift reuses the columns from Name to Rabatt and points back here
        /// by ID, and SQLStatementListRegKassenAnpassungenV34 adds nine more columns to this table.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenbuchungPosition()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenbuchungPosition");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("IdKassenbuchung", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("IdProdukt", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Name", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Nummer", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Gruppe", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Position", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("Mwst", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Preis", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Menge", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Summe", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenInformation("Rabatt", WelleNex.DbSpaltenTyp.Decimal246);
            differenz.AddSpaltenReferenz("IdKassenbuchung", "RegKassenbuchung", "ID");
            return differenz;
        }

        /// <summary>
        /// RegKassenjournal declares no references, so its place in the list carries no dependency.
        /// SQLStatementListRegistrierkasseUpdateV28 adds TagId and TagDatum to it.
        /// SQLStatementListRegKasseJournalAnpassungenV35 empties the table and removes each of the
        /// eleven columns declared here.
        /// </summary>
        private static TabellenErstellungsHelfer RegKassenjournal()
        {
            TabellenErstellungsHelfer differenz = new TabellenErstellungsHelfer("RegKassenjournal");
            TabellenErstellungsHelfer.StandardSicherheitSpalten(differenz);
            differenz.AddSpaltenInformation("BuchungId", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("BuchungName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("BelegId", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("BelegName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("MitarbeiterId", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("MitarbeiterName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("ArtikelId", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("ArtikelName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("KundeId", WelleNex.DbSpaltenTyp.Integer);
            differenz.AddSpaltenInformation("KundeName", WelleNex.DbSpaltenTyp.Text255);
            differenz.AddSpaltenInformation("Aktion", WelleNex.DbSpaltenTyp.Text255);
            return differenz;
        }

        /// <summary>
        /// Each builder runs once and returns its own helper. If the statements run in list order,
        /// moving a table ahead of one it references would make that reference name a table not yet
        /// created. The Employee change is raw SQL and declares no reference for IdKassenbuchKassa.
        /// </summary>
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {

                RegKassenkassa().ErhalteAnweisung(),
                RegKassentag().ErhalteAnweisung(),
                RegKassenbewegung().ErhalteAnweisung(),
                RegKassenbuchung().ErhalteAnweisung(),
                RegKassenbuchungStorno().ErhalteAnweisung(),
                RegKassenbuchungMwst().ErhalteAnweisung(),
                RegKassenbuchungPosition().ErhalteAnweisung(),
                RegKassenjournal().ErhalteAnweisung(),
                "ALTER TABLE Employee ADD Column IdKassenbuchKassa INTEGER"
            };
        }
    }
}
