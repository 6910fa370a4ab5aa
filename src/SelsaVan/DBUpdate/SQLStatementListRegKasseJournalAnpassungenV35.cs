/*
 * Rebuilds the RegKassenjournal layout. It empties the table, removes the eleven columns that
 * SQLStatementListRegistrierkasseV27 declared for it along with TagId and TagDatum from
 * SQLStatementListRegistrierkasseUpdateV28, and then adds eleven new columns. Every statement
 * comes from a static TabellenBearbeitungsHelfer call against DbTabellen.RegKassenjournal rather
 * than raw SQL.
 */
using WelleNex;
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListRegKasseJournalAnpassungenV35
    {
        /// <summary>
        /// Among the added columns, SubElementId is the only one given DbSpaltenZusatz.Null; every
        /// other addition uses Keiner.
        /// </summary>
        public static List<string> getSQLStatement(string targetPath)
        {
            // If the statements run in list order, KomplettLeeren leaves the table without rows
            // before any column is dropped or added. MitarbeiterId and MitarbeiterName must be
            // removed before they are added again with their old types, Integer and Text255,
            // because adding a column whose name still exists fails.
            return new List<string>()
            {

                TabellenBearbeitungsHelfer.KomplettLeeren(DbTabellen.RegKassenjournal),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "BuchungId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "BuchungName"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "BelegId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "BelegName"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "MitarbeiterId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "MitarbeiterName"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "ArtikelId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "ArtikelName"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "KundeId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "KundeName"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "Aktion"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "TagId"),
                TabellenBearbeitungsHelfer.SpalteEntfernen(DbTabellen.RegKassenjournal, "TagDatum"),

                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "ElementId", WelleNex.DbSpaltenTyp.Integer, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "ElementArt", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "ElementTat", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "ElementTatDetail", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "SubElementId", WelleNex.DbSpaltenTyp.Integer, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "SubElementArt", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "SubElementTat", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "SubElementTatDetail", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "MitarbeiterId", WelleNex.DbSpaltenTyp.Integer, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "MitarbeiterName", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenjournal, "Info", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
            };
        }
    }
}
