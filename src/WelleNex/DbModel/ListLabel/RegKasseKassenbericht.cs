/*
 * Assembles the cash report for one register day as an ordered list of labelled amounts: the
 * opening balance, cash deposits and withdrawals, then card and voucher totals where such
 * movements exist, and finally the closing balance. Movement sums come from
 * StaticTables.Kassenbewegungen, filtered by the day's ID, the payment type and the movement kind.
 * Each row carries a Richtung value of -1, 0 or 1 alongside its amount.
 */
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseKassenbericht
    {
        internal static List<RegKasseKassenbericht> CreateKassenbericht(Kassentag tag)
        {
            List<RegKasseKassenbericht> seiten = new List<RegKasseKassenbericht>();

            var seite = new RegKasseKassenbericht
            {
                Bezeichung = "Kassa Anfangsbestand",
                Richtung = -1,
                Betrag = tag.Anfangsbestand
            };
            seiten.Add(seite);

            // Sums only the day's cash movements of kind Einlage. With none, Sum yields 0 and the
            // row is still added, so the three cash rows and the closing row are always present.
            seite = new RegKasseKassenbericht()
            {
                Bezeichung = "Bar Einlagen",
                Richtung = -1,
                Betrag =
                    StaticTables.Kassenbewegungen.Collection.Where(
                        w =>
                            w.IdKassentag == tag.ID && w.BewegungArt == RegKasseJournalAnsicht.Einlage &&
                            w.BewegungTyp == RegKasseZahlArt.Bar).Sum(s => s.Betrag)
            };
            seiten.Add(seite);



            seite = new RegKasseKassenbericht()
            {
                Bezeichung = "Bar Entnahmen",
                Richtung = 1,
                Betrag =
                    StaticTables.Kassenbewegungen.Collection.Where(
                        w =>
                            w.IdKassentag == tag.ID && w.BewegungArt == RegKasseJournalAnsicht.Entnahme &&
                            w.BewegungTyp == RegKasseZahlArt.Bar).Sum(s => s.Betrag)
            };
            seiten.Add(seite);

            // Collects all card movements of the day regardless of kind, materialised once so that
            // the Any check and the Sum below don't scan the collection twice.
            List<Kassenbewegung> cardlist =
                StaticTables.Kassenbewegungen.Collection.Where(
                    w => w.IdKassentag == tag.ID && w.BewegungTyp == RegKasseZahlArt.EcKarte).ToList();

            if (cardlist.Any())
            {
                seite = new RegKasseKassenbericht()
                {
                    Bezeichung = "Karte Einlagen",
                    Richtung = 0,
                    Betrag =
                        cardlist.Sum(
                            s => s.BewegungArt == RegKasseJournalAnsicht.Einlage ? s.Betrag : s.Betrag*-1)
                };
                seiten.Add(seite);
            }

            var gslist =
                StaticTables.Kassenbewegungen.Collection.Where(
                    w => w.IdKassentag == tag.ID && w.BewegungTyp == RegKasseZahlArt.Gutschein).ToList();

            // The voucher deposit row and the voucher withdrawal row are each added only when the
            // day has at least one voucher movement of that kind. Each row sums just the amounts
            // of its own kind and counts the others as 0.
            if (gslist.Any(a => a.BewegungArt == RegKasseJournalAnsicht.Einlage))
            {
                seite = new RegKasseKassenbericht()
                {
                    Bezeichung = "Gutschein Einlagen",
                    Richtung = 0,
                    Betrag =
                        gslist.Sum(
                            s => s.BewegungArt == RegKasseJournalAnsicht.Einlage ? s.Betrag : 0)
                };
                seiten.Add(seite);
            }

            if (gslist.Any(a => a.BewegungArt == RegKasseJournalAnsicht.Entnahme))
            {
                seite = new RegKasseKassenbericht()
                {
                    Bezeichung = "Gutschein Entnahme",
                    Richtung = 1,
                    Betrag =
                        gslist.Sum(
                            s =>
                                s.BewegungArt == RegKasseJournalAnsicht.Entnahme ? s.Betrag : 0)
                };
                seiten.Add(seite);
            }

            seite = new RegKasseKassenbericht()
            {
                Bezeichung = "Kassa Endbestand",
                Richtung = 1,
                Betrag = tag.Endbestand
            };
            seiten.Add(seite);

            return seiten;
        }
        public string Bezeichung { get; set; }
        public decimal Betrag { get; set; }
        public decimal Richtung { get; set; }
    }



}
