using System.Collections.Generic;
using System.Linq;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Registrierkasse einer Rechnung: über welche Kassa und welchen Kassentag des Mitarbeiters Anzahlungen gebucht
    /// (Seite Anzahlung) bzw. beim Stornieren der Rechnung wieder entnommen werden, und welche Beträge für die
    /// Rechnung noch in der Kasse liegen (Einlagenliste, je Zahlungsart).
    /// </summary>
    public class RechnungRegKassenErweiterung
    {
        #region Einlage

        /// <summary>
        /// Ein für die Rechnung in die Kasse eingelegter, noch nicht entnommener Betrag einer Zahlungsart.
        /// </summary>
        public class Einlage
        {
            public Einlage(string text, decimal betrag, RegKasseZahlArt bewegungTyp)
            {
                Text = text;
                Betrag = betrag;
                BewegungTyp = bewegungTyp;
            }

            /// <summary>
            /// Text der Kassenbewegung, mit der der Betrag entnommen wird.
            /// </summary>
            public string Text { get; private set; }

            public decimal Betrag { get; private set; }

            public RegKasseZahlArt BewegungTyp { get; private set; }
        }

        #endregion

        #region Konstruktor

        public RechnungRegKassenErweiterung()
        {
            Einlagenliste = new List<Einlage>();
            Fehlertext = string.Empty;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Der Mitarbeiter, über dessen Kassa gebucht wird.
        /// </summary>
        public Employee Mitarbeiter { get; private set; }

        /// <summary>
        /// Die Kassa des Mitarbeiters (nach KassentagErmitteln).
        /// </summary>
        public Kassenkassa EmpKassenkassa { get; private set; }

        /// <summary>
        /// Der offene Kassentag der Kassa (nach KassentagErmitteln).
        /// </summary>
        public Kassentag EmpKassentag { get; private set; }

        /// <summary>
        /// Warum KassentagErmitteln fehlschlug.
        /// </summary>
        public string Fehlertext { get; private set; }

        /// <summary>
        /// Die für die Rechnung eingelegten Beträge: Anzahlungen abzüglich Stornos und Entnahmen, je Zahlungsart.
        /// </summary>
        public List<Einlage> Einlagenliste { get; private set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Merkt sich den Mitarbeiter und ermittelt die Einlagenliste der Rechnung.
        /// </summary>
        /// <param name="rechnung">Die Rechnung (ohne ID: keine Einlagen).</param>
        /// <param name="mitarbeiter">Der angemeldete Mitarbeiter.</param>
        /// <param name="neuLaden">Die Kassenbewegungen vorher aus der Datenbank neu laden.</param>
        public void Auswerten(DokumentRechnung rechnung, Employee mitarbeiter, bool neuLaden)
        {
            Mitarbeiter = mitarbeiter;
            Einlagenliste = new List<Einlage>();

            if (rechnung == null || rechnung.ID <= 0)
            {
                return;
            }

            if (neuLaden)
            {
                StaticTables.Kassenbewegungen.Refresh(RefreshArt.Erzwingen);
            }

            var bewegungen = StaticTables.Kassenbewegungen.Collection.Where(x => x.IdDokumentRechnung == rechnung.ID).ToList();
            foreach (var zahlart in bewegungen.GroupBy(x => x.BewegungTyp))
            {
                var betrag = zahlart.Where(x => x.BewegungArt == RegKasseJournalAnsicht.Anzahlung).Sum(x => x.Betrag)
                             - zahlart.Where(x => x.BewegungArt == RegKasseJournalAnsicht.Storno
                                                  || x.BewegungArt == RegKasseJournalAnsicht.Entnahme).Sum(x => x.Betrag);
                if (betrag > 0)
                {
                    Einlagenliste.Add(new Einlage(string.Format("Storno Rechnung {0} ({1})", rechnung.Betreff, ZahlartText(zahlart.Key)),
                                                  betrag, zahlart.Key));
                }
            }
        }

        /// <summary>
        /// Ermittelt Kassa und offenen Kassentag des Mitarbeiters.
        /// </summary>
        /// <param name="tagErstellen">Ist für heute noch kein Kassentag angelegt, ihn anlegen.</param>
        /// <returns>false, wenn kein offener Kassentag da ist (Grund in Fehlertext).</returns>
        public bool KassentagErmitteln(bool tagErstellen = false)
        {
            EmpKassenkassa = null;
            EmpKassentag = null;
            Fehlertext = string.Empty;

            if (Mitarbeiter == null || !Mitarbeiter.IstRegistrierkassenNutzer)
            {
                Fehlertext = "Dem Mitarbeiter ist keine Registrierkasse zugeordnet.";
                return false;
            }

            Mitarbeiter.AktualisiereKassenInfos();
            if (Mitarbeiter.RegKaKassa == null)
            {
                Fehlertext = "Die Registrierkasse des Mitarbeiters wurde nicht gefunden.";
                return false;
            }

            if (tagErstellen && Mitarbeiter.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteErstellbar)
            {
                RegKasseInstance.DbKassentagErstellen(Mitarbeiter.RegKaKassa, Mitarbeiter);
                Mitarbeiter.AktualisiereKassenInfos();
            }

            switch (Mitarbeiter.RegKaKassaTagStatus)
            {
                case Employee.RegKaTagStatus.HeuteOffen:
                case Employee.RegKaTagStatus.EndlosTagLaeuft:
                    EmpKassenkassa = Mitarbeiter.RegKaKassa;
                    EmpKassentag = Mitarbeiter.RegKaKassaTag;
                    return true;
                case Employee.RegKaTagStatus.HeuteAbgeschlossen:
                    Fehlertext = "Der Kassentag ist bereits abgeschlossen.";
                    return false;
                default:
                    Fehlertext = "Es ist kein Kassentag geöffnet. Bitte öffnen Sie zuerst die Registrierkasse.";
                    return false;
            }
        }

        private static string ZahlartText(RegKasseZahlArt zahlart)
        {
            switch (zahlart)
            {
                case RegKasseZahlArt.Bar:
                    return "in Bar";
                case RegKasseZahlArt.EcKarte:
                    return "mit Karte";
                default:
                    return "mit Gutschein";
            }
        }

        #endregion
    }
}
