using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.Landania;
using WelleNex.ListViews.Documents;
using WelleNex.Mahnungen;

namespace WelleNex.Apps.PaymentReminders
{
    /// <summary>
    /// Das Mahnwesen der Rechnungsliste: welche Rechnungen zu mahnen sind, ihr nächster Mahnschritt (Stufe 1 bis 4 aus
    /// den Einstellungen, gerechnet vom MahnschrittRechner), das Mahnprotokoll (PayReminderLog) und nach der letzten
    /// Stufe der Inkassoauftrag an Landania.
    /// </summary>
    public static class Mahnwesen
    {
        /// <summary>
        /// Die Rechnung ist zu mahnen: offen, die nächste Mahnung (ohne sie der Tag nach der Fälligkeit) ist erreicht,
        /// sie hat noch eine Mahnstufe vor sich und ihr Kunde ist nicht vom Mahnen ausgenommen.
        /// </summary>
        public static bool IstZuMahnen(DokumentRechnung rechnung, DateTime heute)
        {
            if (rechnung == null || rechnung.Status == DokStatus.Bezahlt || rechnung.Status == DokStatus.Storno || rechnung.IstNichtErneutMahnbar)
                return false;
            if (rechnung.Customer != null && rechnung.Customer.NotUsePaymentsReminder)
                return false;
            var ab = rechnung.NextMahnDatum ?? (rechnung.FaelligkeitsDatum.HasValue ? rechnung.FaelligkeitsDatum.Value.AddDays(1) : (DateTime?)null);
            return ab.HasValue && heute.Date >= ab.Value.Date;
        }

        /// <summary>
        /// Die Rechnungen, die heute zu mahnen sind.
        /// </summary>
        public static List<DokumentRechnung> ZuMahnendeRechnungen(IEnumerable<DokumentRechnung> rechnungen)
        {
            return rechnungen.Where(rechnung => IstZuMahnen(rechnung, DateTime.Today)).ToList();
        }

        /// <summary>
        /// Der nächste Mahnschritt der Rechnung (MahnStatus 0 oder -1: noch nicht gemahnt); null nach der letzten Stufe.
        /// </summary>
        public static Mahnschritt NaechsterMahnschritt(DokumentRechnung rechnung)
        {
            return Settings.Instance.GetMahnSchrittByLevel(Math.Max(rechnung.MahnStatus, 0) + 1);
        }

        /// <summary>
        /// Die Mahnung zum nächsten Mahnschritt der Rechnung (Mahnspesen, Verzugszinsen, Frist); null nach der letzten Stufe.
        /// </summary>
        public static Mahnung ErstelleMahnung(DokumentRechnung rechnung)
        {
            var schritt = NaechsterMahnschritt(rechnung);
            return schritt == null ? null : MahnschrittRechner.ConvertRechnungToMahnung(rechnung, schritt);
        }

        /// <summary>
        /// Trägt die versandte Mahnung mit ihren Zahlungen ins Mahnprotokoll ein; ihre Spesen und Zinsen zählen
        /// danach zum offenen Betrag der Rechnung.
        /// </summary>
        public static void Protokollieren(Mahnung mahnung)
        {
            DbModel.DAL.PayReminderLog.UpdateInsertDelete(mahnung);
            StaticTables.PaymentsReminderLogs.Collection.Add(mahnung);
        }

        /// <summary>
        /// Der Inkassoauftrag für eine Rechnung nach der letzten Mahnstufe: Schuldner, offene Forderung und die
        /// beigelegte Rechnung (ihre PDF-Datei benennt auch die Auftragsdatei).
        /// </summary>
        public static InkassoAkt ErstelleInkassoAkt(DokumentRechnung rechnung, string rechnungPdf)
        {
            var kunde = rechnung.Customer;
            int plz;
            int.TryParse(rechnung.KundePLZ, out plz);
            var anrede = rechnung.KundeAnrede ?? string.Empty;
            return new InkassoAkt
            {
                Firma = kunde != null ? kunde.Firma ?? string.Empty : string.Empty,
                Geschlecht = anrede.StartsWith("Herr") ? Geschlecht.Herr : anrede.StartsWith("Frau") ? Geschlecht.Frau : Geschlecht.Firma,
                Vorname = kunde != null ? kunde.Vorname ?? string.Empty : string.Empty,
                Nachname = kunde != null ? kunde.Nachname ?? string.Empty : rechnung.KundeName ?? string.Empty,
                Adresse = rechnung.KundeAdresse ?? string.Empty,
                PLZ = plz,
                Ort = rechnung.KundeOrt ?? string.Empty,
                Land = rechnung.KundeLand ?? string.Empty,
                EMail = rechnung.KundeEmail ?? string.Empty,
                Rechnungsnummer = rechnung.Betreff.Value,
                Rechnungsdatum = rechnung.Datum ?? DateTime.Today,
                Faelligkeit = rechnung.FaelligkeitsDatum ?? rechnung.Datum ?? DateTime.Today,
                Forderung = rechnung.OffeneBetrag,
                Dokumente = new[] { new InkassoDokument { URL = new Uri(rechnungPdf).AbsoluteUri, Bezeichnung = rechnung.Betreff.Value } }
            };
        }
    }
}
