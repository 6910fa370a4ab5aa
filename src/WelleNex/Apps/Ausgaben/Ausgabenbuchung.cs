using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.Ausgaben
{
    /// <summary>
    /// Speichern einer Eingangsrechnung (Ausgabe): Prüfung, Summen aus den Positionen, Buchungsnummer, Buchung der
    /// Zahlungen in ein Kassenbuch (Konto = KassenbuchKasse.NameUndKassePrefix) über KassenbuchInfo, Bezahlt.
    /// </summary>
    public static class Ausgabenbuchung
    {
        #region Speichern

        /// <summary>
        /// Prüft und speichert die Eingangsrechnung mit Positionen, Skonti und Zahlungen.
        /// </summary>
        /// <param name="rechnung">die Eingangsrechnung</param>
        /// <param name="rechnungssteller">der Rechnungssteller, wie RechnungsstellerConverter ihn anzeigt</param>
        /// <returns><c>null</c>, wenn gespeichert, sonst der Text für den Benutzer</returns>
        public static string Speichern(Eingangsrechnung rechnung, string rechnungssteller)
        {
            if (string.IsNullOrWhiteSpace(rechnungssteller) || !rechnung.DatumRechnung.HasValue)
            {
                return Strings.BITTE_GEBEN_SIE_DEN_RECHNUNGSSTELLER_UND_DAS_DATUM_DER_RECHNUNG_AN;
            }

            BerechneSummen(rechnung);
            if (rechnung.Buchungsnummer == null || string.IsNullOrEmpty(rechnung.Buchungsnummer.Value))
            {
                rechnung.Buchungsnummer = NaechsteBuchungsnummer();
            }

            // erst alle Kassenbuchungen prüfen, dann buchen
            var art = StaticTables.EingangsrechnungsRechnungsarten.Collection.FirstOrDefault(x => x.ID == rechnung.ID_EingangsrechnungRechnungsart);
            var buchungen = new List<Tuple<EingangsrechnungZahlung, KassenbuchKasse, KassenbuchInfo>>();
            foreach (var zahlung in rechnung.EingangsrechnungenZahlungen.Where(x => x != null && x.ID_KassenbuchEintrag == 0))
            {
                var kasse = StaticTables.KassenbuchKasse.Collection.FirstOrDefault(x => x.NameUndKassePrefix == zahlung.Konto);
                if (kasse == null)
                {
                    continue;
                }

                string fehler;
                var betraege = Zahlbetraege(rechnung, zahlung.Betrag, out fehler);
                if (betraege == null)
                {
                    return fehler;
                }
                buchungen.Add(Tuple.Create(zahlung, kasse, new KassenbuchInfo(zahlung.Datum ?? DateTime.Now, rechnung.Buchungsnummer.Value,
                    rechnung.Rechnungsnummer, rechnungssteller, art == null || art.Geldverkehr != 1, betraege)));
            }

            foreach (var buchung in buchungen)
            {
                buchung.Item1.ID_KassenbuchEintrag = buchung.Item2.BucheZahlung(buchung.Item3);
            }

            rechnung.Bezahlt = rechnung.BetragOffen <= rechnung.EingangsrechnungenSkonto.Where(x => x != null).Sum(x => x.Wert);

            // die Positionen, Skonti und Zahlungen in der Datenbank vergleicht der DAL über die Zwischenspeicher
            ZwischenspeicherAktualisieren();
            DbModel.DAL.Eingangsrechnung.UpdateInsertDelete(rechnung);
            ZwischenspeicherAktualisieren();
            return null;
        }

        /// <summary>
        /// Netto- und Bruttobetrag aus den Positionen (Netto ist der Nettobetrag der Position; brutto je Steuersatz gerundet).
        /// </summary>
        public static void BerechneSummen(Eingangsrechnung rechnung)
        {
            var saetze = Steuersaetze(rechnung);
            rechnung.BetragNetto = saetze.Sum(x => x.Sum(p => p.Netto));
            rechnung.BetragBrutto = saetze.Sum(x => Brutto(x));
        }

        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Die Beträge einer Zahlung je Steuersatz: bei einem Satz der Zahlbetrag, bei mehreren nur die volle Zahlung.
        /// </summary>
        private static List<KassenbuchInfo.MwstBrutto> Zahlbetraege(Eingangsrechnung rechnung, decimal betrag, out string fehler)
        {
            fehler = null;
            var saetze = Steuersaetze(rechnung);
            if (saetze.Count == 0)
            {
                fehler = Strings.KASSENBUCH_BUCHUNG_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_AUFGRUND_KEINE_MWST;
                return null;
            }
            if (saetze.Count == 1)
            {
                return new List<KassenbuchInfo.MwstBrutto> { new KassenbuchInfo.MwstBrutto { Mwst = saetze[0].Key, Brutto = betrag } };
            }
            if (betrag != rechnung.BetragBrutto)
            {
                fehler = Strings.KASSENBUCH_BUCHUNG_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_AUFGRUND_MWST;
                return null;
            }
            return saetze.Select(x => new KassenbuchInfo.MwstBrutto { Mwst = x.Key, Brutto = Brutto(x) }).ToList();
        }

        private static List<IGrouping<decimal, EingangsrechnungPosition>> Steuersaetze(Eingangsrechnung rechnung)
        {
            return rechnung.EingangsrechnungenPositionen.Where(x => x != null).GroupBy(x => x.MwSt).ToList();
        }

        private static decimal Brutto(IGrouping<decimal, EingangsrechnungPosition> satz)
        {
            return Math.Round(satz.Sum(x => x.Netto) * (100 + satz.Key) / 100, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Die höchste vergebene Buchungsnummer, hochgezählt ("1" für die erste).
        /// </summary>
        private static NumberString NaechsteBuchungsnummer()
        {
            var letzte = DbModel.DAL.Eingangsrechnung.Get().Select(x => x.Buchungsnummer)
                .Where(x => x != null && !string.IsNullOrEmpty(x.Value)).OrderBy(x => x).LastOrDefault();
            return new NumberString(letzte == null ? "1" : new Hochzaehlen(letzte.Value).Increment());
        }

        private static void ZwischenspeicherAktualisieren()
        {
            StaticTables.EingangsrechnungsPositionen.Refresh();
            StaticTables.EingangsrechnungsSkonto.Refresh();
            StaticTables.EingangsrechnungsZahlungen.Refresh();
        }

        #endregion
    }
}
