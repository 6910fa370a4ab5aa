/*
 * Builds a report model for a period that holds one list per business document kind, such as
 * outgoing invoices, expenses, quotes, orders, delivery notes, credit notes, purchase orders and
 * register bookings. Each list comes from a static factory method on its row type, which receives
 * the period bounds, the print type and the evaluation flags the constructor was given. If VAT
 * evaluation is requested, the constructor then calls AnalyseMwSt. That method reads the single
 * list chosen by the stored print type and turns it into a VAT distribution sorted by rate. The
 * constructor is the only place the lists and the distribution are filled.
 */
#region

using WelleNex.Apps.Kasse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

#endregion

namespace WelleNex.DbModel.ListLabel
{
    /// <summary>
    ///     1. Es werden von Anfang an die Datumswerte gesetzt
    /// </summary>
    internal class UstatDocument
    {
        /// <summary>
        /// Holds the print type that AnalyseMwSt switches on. It is only read during construction,
        /// so changing it later has no effect on MwStVerteilung.
        /// </summary>
        private PrintViewPrintType _type;

        /// <summary>
        ///     UStat Extratabellen fuellen, die nur fuer die UStat Auswertung bestimmt sind
        /// </summary>
        /// <param name="von">Zeitraum von</param>
        /// <param name="bis">Zeitraum bis</param>
        /// <param name="type">Um den Titel richtig zu setzen</param>
        public UstatDocument(DateTime? von, DateTime? bis, PrintViewPrintType type, bool mwstauswerten = false, bool zahlungenauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
        {
            _type = type;
            // Flags are forwarded selectively. Outgoing invoices get all four flags and expenses
            // only the payments flag. Register bookings get the VAT and payments flags, and
            // register credit notes get none at all.
            AusgangsRechnungen = UstatDocumentAusgangsRe.CreateDocumentAusgangsRe(von, bis, type, mwstauswerten, zahlungenauswerten, kommentareauswerten, aktionenauswerten);
            Ausgaben = UstatDocumentAusgaben.CreateDocumentAusgaben(von, bis, type, zahlungenauswerten);
            Angebote = UstatDocumentAngebote.CreateDocumentAngebot(von, bis, type, mwstauswerten, kommentareauswerten, aktionenauswerten);
            Auftraege = UstatDocumentAuftraege.CreateDocumentAuftrag(von, bis, type, mwstauswerten, kommentareauswerten, aktionenauswerten);
            Lieferscheine = UstatDocumentLieferscheine.CreateDocumentLieferschein(von, bis, type, mwstauswerten, kommentareauswerten, aktionenauswerten);
            Gutschriften = UstatDocumentGutschriften.CreateDocumentGutschrift(von, bis, type, mwstauswerten, kommentareauswerten, aktionenauswerten);
            Bestellungen = UstatDocumentBestellungen.CreateDocumentBestellung(von, bis, type, mwstauswerten, kommentareauswerten, aktionenauswerten);
            KassenBuchung = UstatDocumentRegKassenBuchung.CreateDocumentRegKassenbuchung(von, bis, type, mwstauswerten, zahlungenauswerten);
            KassenGutschrift = UstatDocumentRegKassenBuchungGutschrift.CreateDocumentRegKassenBuchungGutschrift(von, bis, type);
            // When VAT evaluation is off, MwStVerteilung stays null rather than empty, so readers
            // must check for null. The call must stay last, since AnalyseMwSt reads the lists
            // assigned above.
            MwStVerteilung = mwstauswerten ? AnalyseMwSt() : null;
        }

        /// <summary>
        /// For the selected document kind, the method keeps documents with a nonzero ID and
        /// flattens their MwStAufteilung entries. It groups those entries by rate, sums each amount
        /// per group and wraps every group in a KasseBrutNettMwst. For example, two invoices with
        /// 19% nets of 100 and 50 and one with a 7% net of 20 give two entries: 7% with 20 and 19%
        /// with 150.
        /// </summary>
        private List<KasseBrutNettMwst> AnalyseMwSt()
        {
            // Print types without a case, such as expenses or register credit notes, fall through
            // with this empty list, so the result is an empty list rather than null.
            var dummy = new List<KasseBrutNettMwst>();
            switch (_type)
            {
                // Only outgoing invoices also drop documents with Storno status. In the other
                // cases cancelled documents still count toward the totals.
                case PrintViewPrintType.DokumenteAusgangsrechnungen:
                    // FirstOrDefault cannot return null here because every group produced by
                    // GroupBy has at least one element. Only the summed net amount reaches the
                    // KasseBrutNettMwst constructor, with true as its third argument.
                    dummy = AusgangsRechnungen.Where(w => w.ID != 0 && w.Status != ListViews.Documents.DokStatus.Storno).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                case PrintViewPrintType.DokumenteAngebote:
                    dummy = Angebote.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                case PrintViewPrintType.DokumenteAuftraege:
                    dummy = Auftraege.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                case PrintViewPrintType.DokumenteLieferscheine:
                    dummy = Lieferscheine.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                case PrintViewPrintType.DokumenteGutschriften:
                    dummy = Gutschriften.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                case PrintViewPrintType.DokumenteBestellungen:
                    dummy = Bestellungen.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStNettoBetrag, true)).ToList();
                    break;

                // Unlike every other case, register bookings pass the summed gross amount with
                // false as the third argument. Code reading MwStVerteilung therefore gets values
                // built from gross totals for this print type.
                case PrintViewPrintType.DokumenteKassenbuchungen:
                    dummy = KassenBuchung.Where(w => w.ID != 0).SelectMany(s => s.MwStAufteilung).GroupBy(g => g.MwStSatz).Select(n => new UstatDocumentMwStAufteilung
                    {
                        MwStSatz = n.FirstOrDefault().MwStSatz,
                        MwStBetrag = n.Sum(s => s.MwStBetrag),
                        MwStNettoBetragGerundet = n.Sum(s => s.MwStNettoBetragGerundet),
                        MwStBruttoBetragGerundet = n.Sum(s => s.MwStBruttoBetragGerundet),
                        MwStNettoBetrag = n.Sum(s => s.MwStNettoBetrag),
                        MwStBruttoBetrag = n.Sum(s => s.MwStBruttoBetrag),
                    }).Select(kbnw => new KasseBrutNettMwst(kbnw.MwStSatz, kbnw.MwStBruttoBetrag, false)).ToList();
                    break;
            }

            // Sorts ascending by the rate as exposed by KasseBrutNettMwst. A rate that appears in
            // no document produces no entry at all, rather than a zero row.
            return dummy.OrderBy(o => o.MwstSatz).ToList();
        }

        #region Properties

        /// <summary>
        /// The lists have public setters, but MwStVerteilung is computed once from them in the
        /// constructor. Replacing a list afterwards does not recompute the distribution.
        /// </summary>
        public List<UstatDocumentAusgangsRe> AusgangsRechnungen { get; set; }

        public List<UstatDocumentAngebote> Angebote { get; set; }

        public List<UstatDocumentAuftraege> Auftraege { get; set; }

        /// <summary>
        /// Expenses have no case in AnalyseMwSt, so they never feed MwStVerteilung, whichever print
        /// type is used.
        /// </summary>
        public List<UstatDocumentAusgaben> Ausgaben { get; set; }

        public List<UstatDocumentBestellungen> Bestellungen { get; set; }

        public List<UstatDocumentGutschriften> Gutschriften { get; set; }

        public List<UstatDocumentLieferscheine> Lieferscheine { get; set; }

        public List<UstatDocumentRegKassenBuchung> KassenBuchung { get; set; }

        /// <summary>
        /// Register credit notes are built without any evaluation flags and have no case in
        /// AnalyseMwSt.
        /// </summary>
        public List<UstatDocumentRegKassenBuchungGutschrift> KassenGutschrift { get; set; }

        /// <summary>
        /// The result holds one entry per VAT rate found, in ascending order. It is null when VAT
        /// evaluation was not requested, and empty for print types AnalyseMwSt does not handle.
        /// </summary>
        public List<KasseBrutNettMwst> MwStVerteilung { get; set; }

        #endregion Properties
    }
}
