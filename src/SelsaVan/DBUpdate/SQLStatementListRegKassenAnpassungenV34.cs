/*
 * Adds seventeen columns to six existing tables through
 * TabellenBearbeitungsHelfer.SpalteHinzufuegen, and each call yields one statement string for the
 * returned list. The RegKassen tables are the ones created by SQLStatementListRegistrierkasseV27,
 * so those statements must have run first. Each statement adds a different column, so no entry
 * depends on another one in the list.
 */
using WelleNex;
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListRegKassenAnpassungenV34
    {
        /// <summary>
        /// Null is passed for RabattInEuro, RabattInProzent, KundeSpezPreis, KundeRabattProzent and
        /// ManuellerEp, and every other column gets Keiner. Erloeskonto and KundeUid use Text25,
        /// not Text255.
        /// </summary>
        public static List<string> getSQLStatement(string targetPath)
        {
            // SpalteHinzufuegen takes no referenced table. IdDokumentRechnung on RegKassenbewegung
            // and IdRegKassenbewegung on Payment are therefore plain Integer columns, unlike the
            // links SQLStatementListRegistrierkasseV27 declares with AddSpaltenReferenz.
            return new List<string>()
            {

                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.DokumentRechnungPosition, "Erloeskonto", WelleNex.DbSpaltenTyp.Text25, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.DokumentGutschriftPosition, "Erloeskonto", WelleNex.DbSpaltenTyp.Text25, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchung, "StornoGrund", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchung, "Bezeichnung", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchung, "KundeUid", WelleNex.DbSpaltenTyp.Text25, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "OriginalMwst", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "OriginalEp", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "OriginalIstBrutto", WelleNex.DbSpaltenTyp.JaNein, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "RabattInEuro", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "RabattInProzent", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "KundeSpezPreis", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "KundeKeineMwst", WelleNex.DbSpaltenTyp.JaNein, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "KundeRabattProzent", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbuchungPosition, "ManuellerEp", WelleNex.DbSpaltenTyp.Decimal246, WelleNex.DbSpaltenZusatz.Null),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbewegung, "Typ", WelleNex.DbSpaltenTyp.Text255, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.RegKassenbewegung, "IdDokumentRechnung", WelleNex.DbSpaltenTyp.Integer, WelleNex.DbSpaltenZusatz.Keiner),
                TabellenBearbeitungsHelfer.SpalteHinzufuegen(DbTabellen.Payment, "IdRegKassenbewegung", WelleNex.DbSpaltenTyp.Integer, WelleNex.DbSpaltenZusatz.Keiner),
             };
        }
    }
}
