using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;


namespace WelleNex.Dokumente
{
    public static class DokumentCopy<TTarget>
        where TTarget : Dokument
    {
        /// <summary>
        /// Erstellt aus einem Dokument ein neues, noch nicht gespeichertes Dokument des Typs TTarget: Kunde bzw. Lieferant,
        /// Anschrift, Rabatte, Versandkosten und Positionen werden übernommen; Nummer, Datum, Fälligkeit, Status und
        /// Druckvorlage sind die eines neuen Dokuments dieses Typs, ebenso die Texte, soweit es für ihn Standardtexte gibt.
        /// Der Referenztext verweist auf das Quelldokument. Eine Bestellung bekommt Einkaufspreise und, wenn alle
        /// eindeutig zuordenbaren Artikel vom selben Lieferanten kommen, diesen Lieferanten.
        /// </summary>
        public static TTarget Kopieren(Dokument quelle)
        {
            var ziel = (TTarget)Activator.CreateInstance(typeof(TTarget), new object[] { true });

            // Werte des neuen Dokuments, die das Kopieren überschreibt (der Zugriff auf die Texte legt zugleich
            // den eigenen Dokumenttext an, bevor DoCopy die ID der Quelle setzt)
            var betreff = ziel.Betreff;
            var vortext = ziel.Vortext;
            var schlusstext = ziel.Schlusstext;
            var zahlungsBedingungen = ziel.ZahlungsBedingungen;
            var extraText = ziel.ExtraText;
            var templateDatei = ziel.TemplateDatei;
            var zeigeFaelligkeit = ziel.ZeigeFaelligkeit;
            var status = ziel.Status;
            var nextMahnDatum = ziel.NextMahnDatum;

            CopyBaseToChild.DoCopy(quelle, ziel);

            ziel.ID = 0;
            ziel._DELETE = false;
            ziel.Betreff = betreff;
            ziel.Datum = null; // erst das neue Datum berechnet die Fälligkeit (Zahlungsziel des Kunden)
            ziel.Datum = DateTime.Today;
            ziel.NextMahnDatum = ziel is DokumentRechnung && ziel.FaelligkeitsDatum != null
                                     ? ziel.FaelligkeitsDatum.Value.AddDays(1)
                                     : nextMahnDatum;
            ziel.Status = status;
            ziel.MahnStatus = 0;
            ziel.OffeneBetrag = 0;
            ziel.Wiederholung = null;
            ziel.WiederholungStatus = false;
            ziel.ZeigeFaelligkeit = zeigeFaelligkeit;
            ziel.TemplateDatei = templateDatei;
            ziel.DokumentStatus = new ObservableCollection<DatensatzInformation>();
            ziel.MehrfachAuswahl = false;
            if (!string.IsNullOrEmpty(vortext)) ziel.Vortext = vortext;
            if (!string.IsNullOrEmpty(schlusstext)) ziel.Schlusstext = schlusstext;
            if (!string.IsNullOrEmpty(zahlungsBedingungen)) ziel.ZahlungsBedingungen = zahlungsBedingungen;
            if (!string.IsNullOrEmpty(extraText)) ziel.ExtraText = extraText;
            ziel.ReferenzText = CreateReferenzText(quelle.Betreff, quelle.Datum);

            var istBestellung = ziel is DokumentBestellung;
            ziel.Positionen = new ObservableCollection<DokumentPosition>();
            foreach (var position in quelle.Positionen.OrderBy(x => x.PosIndex))
            {
                var neu = ziel.NewPosition();
                CopyBaseToChild.DoCopy(position, neu);
                neu.ID = 0;
                neu._DELETE = false;
                neu.Dokument = ziel;
                if (istBestellung && neu.Product != null && neu.Product.PurchasePrice != 0)
                {
                    neu.EinzelpreisNetto = neu.Product.PurchasePrice;
                }
                ziel.Positionen.Add(neu);
            }

            if (istBestellung && ziel.ID_Distributor <= 0)
            {
                var lieferanten = ziel.Positionen.Where(IsQuantityPosition).Select(GetFirstDistributerId)
                                      .Where(id => id > 0).Distinct().ToList();
                if (lieferanten.Count == 1)
                {
                    ziel.ID_Distributor = lieferanten[0];
                }
            }

            ziel.CalculateSummen();
            return ziel;
        }

        private static string CreateReferenzText(NumberString sourceBetreff, DateTime? datum)
        {
            return datum == null ? sourceBetreff.Value : sourceBetreff + " " + Strings.VOM + " " + datum.Value.ToShortDateString();
        }

        #region .: AutoCorrect Check :.

        private static bool IsQuantityPosition(DokumentPosition position)
        {
            return position.Product != null && position.Product.Productprices.Count == 1;
        }

        private static int GetFirstDistributerId(DokumentPosition position)
        {
            return position.Product.Productprices.First().ID_Distributor;
        }

        #endregion
    }
}
