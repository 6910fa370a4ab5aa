/*
 * Lets the user move quantities of a journal booking's positions into a Gutschrift, then saves and
 * prints that Gutschrift. The constructor fills PosilisteAlt and Posiliste from the booking's
 * non-cancelled positions, each reduced by what was already credited, and leaves PosilisteNeu
 * empty. The Alle and Anzahl commands move quantities between the two lists; the Anzahl commands
 * only open a quantity popup and remember the direction, and UebernehmenCommand then applies it.
 * After each move RegKasseRechner.KassenbuchungBerechnen(this) recalculates the totals and
 * MwstListe. GutschreibenCommand then does the storing, stock and printing on a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Kasse
{
    public class RegKasseGutschrift : ViewModelBase
    {
        /// <summary>
        /// Positions still available from the original booking (left side); entries are removed
        /// once their Menge reaches zero.
        /// </summary>
        private ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungPosition> _posilisteAlt;
        /// <summary>
        /// Positions selected for the Gutschrift (right side); GutschreibenExecute stores exactly
        /// these.
        /// </summary>
        private ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungPosition> _posilisteNeu;
        private decimal? _rabattEuro;
        private decimal? _rabattProzent;
        private decimal _summeBrutto;
        private decimal _summeNetto;
        /// <summary>
        /// Quantity entered in the popup; reset to null whenever the popup opens and read by
        /// UebernehmenExecute.
        /// </summary>
        private decimal? _popupZahl;
        private bool _auswahlSichtbar;
        private string _zusatztext;
        private bool _keinArtikelSichtbar;


        public RegKasseGutschrift(RegKasseJournal journal)
        {
            JournalInstance = journal;

            AlleCommand = new RelayCommand(AlleExecute, CanExecute);
            AnzahlCommand = new RelayCommand(AnzahlExecute, CanExecute);

            AlleCommandRechts = new RelayCommand(AlleRechtsExecute, CanExecute);
            AnzahlCommandRechts = new RelayCommand(AnzahlRechtsExecute, CanExecute);

            GutschreibenCommand = new RelayCommand(GutschreibenExecute, CanExecute);
            UebernehmenCommand = new RelayCommand(UebernehmenExecute, CanExecute);

            PosilisteAlt = new ObservableCollection<KassenbuchungPosition>();
            PosilisteNeu = new ObservableCollection<KassenbuchungPosition>();
            Posiliste = new List<KassenbuchungPosition>();

            MwstListe = new List<KasseBrutNettMwst>();

            // Employee captured once here; GutschreibenExecute refreshes its cash infos before
            // relying on them.
            AktuellerMitarbeiter = journal.KvvmInstance.AktEmployee;


            // Positions are taken from a clone of the journal's current booking, and each is
            // cloned again below.
            StornoAusBuchung = (Kassenbuchung)JournalInstance.JournalAktuelleBuchung.Clone();

            // Cancelled positions are skipped, so they can never be credited.
            foreach (var x in StornoAusBuchung.BuchungPositionen.Where(x => !x.PositionStorniert))
            {
                var y = (KassenbuchungPosition) x.Clone();

                // Only the not yet credited quantity is offered: Menge 5 with earlier Gutschrift
                // entries of 2 and 1 leaves 2.
                y.Menge -= x.Gutschrift.Sum(g => g.Menge);

                // When both original values are zero, the current Preis and Mwst are taken as the
                // original gross values.
                if (y.OriginalEp == 0 && y.OriginalMwst == 0)
                {
                    y.OriginalEp = y.Preis;
                    y.OriginalMwst = y.Mwst;
                    y.OriginalIstBrutto = true;
                }

                // The same instance goes into both lists; Posiliste keeps it after it leaves
                // PosilisteAlt, so VonGutschriftZuBeleg can rebuild a left entry from it.
                PosilisteAlt.Add(y);
                Posiliste.Add(y);
            }

            // True at this point, because PosilisteNeu has just been created empty.
            KeinArtikelSichtbar = !PosilisteNeu.Any();
        }

        private RegKasseJournal JournalInstance { get; set; }
        private WechselHilfsInfo WechselInfo { get; set; }

        public Employee AktuellerMitarbeiter { get; set; }

        public int IdKassenkassa { get; set; }

        public int IdKassentag { get; set; }

        public Kassenbuchung StornoAusBuchung { get; set; }


        public List<KasseBrutNettMwst> MwstListe { get; set; }

        public List<KassenbuchungPosition> Posiliste { get; set; }

        public ObservableCollection<KassenbuchungPosition> PosilisteAlt
        {
            // While the field is null, a new empty collection is returned on each read and is not
            // stored.
            get { return _posilisteAlt ?? new ObservableCollection<KassenbuchungPosition>(); }
            set
            {
                if (Equals(value, _posilisteAlt)) return;
                _posilisteAlt = value;
                OnPropertyChanged(nameof(PosilisteAlt));
            }
        }

        public ObservableCollection<KassenbuchungPosition> PosilisteNeu
        {
            get { return _posilisteNeu ?? new ObservableCollection<KassenbuchungPosition>(); }
            set
            {
                if (Equals(value, _posilisteNeu)) return;
                _posilisteNeu = value;
                OnPropertyChanged(nameof(PosilisteNeu));
            }
        }

        public List<KasseBrutNettMwst> RabattMwstTeilung { get; set; }

        public decimal? RabattEuroImmer { get; set; }

        public decimal? RabattEuro
        {
            get { return _rabattEuro; }
            set
            {
                if (Equals(value, _rabattEuro)) return;
                _rabattEuro = value;
                OnPropertyChanged(nameof(RabattEuro));

                // RabattEuro and RabattProzent exclude each other: setting one to a value clears
                // the other, and that clearing call stops there because its value is null.
                if (value != null) RabattProzent = null;
            }
        }

        public decimal? RabattProzent
        {
            get { return _rabattProzent; }
            set
            {
                if (Equals(value, _rabattProzent)) return;
                _rabattProzent = value;
                OnPropertyChanged(nameof(RabattProzent));

                if (value != null) RabattEuro = null;
            }
        }

        public decimal SummeBrutto
        {
            get { return _summeBrutto; }
            set
            {
                if (value == _summeBrutto) return;
                _summeBrutto = value;
                OnPropertyChanged(nameof(SummeBrutto));

                // Each change of the gross sum also rewrites the journal's payout text, formatted
                // as currency for the current culture.
                JournalInstance.AuszahlungText = $"Auszahlung: {_summeBrutto:c}";
            }
        }

        public decimal SummeNetto
        {
            get { return _summeNetto; }
            set
            {
                if (value == _summeNetto) return;
                _summeNetto = value;
                OnPropertyChanged(nameof(SummeNetto));
            }
        }

        public decimal? PopupZahl
        {
            get { return _popupZahl; }
            set
            {
                if (value == _popupZahl) return;
                _popupZahl = value;
                OnPropertyChanged(nameof(PopupZahl));
            }
        }

        public bool AuswahlSichtbar
        {
            get { return _auswahlSichtbar; }
            set
            {
                if (value.Equals(_auswahlSichtbar)) return;
                _auswahlSichtbar = value;
                OnPropertyChanged(nameof(AuswahlSichtbar));
            }
        }

        public string Zusatztext
        {
            get { return _zusatztext; }
            set
            {
                if (value == _zusatztext) return;
                _zusatztext = value;
                OnPropertyChanged(nameof(Zusatztext));
            }
        }

        public bool KeinArtikelSichtbar
        {
            get { return _keinArtikelSichtbar; }
            set
            {
                if (value.Equals(_keinArtikelSichtbar)) return;
                _keinArtikelSichtbar = value;
                OnPropertyChanged(nameof(KeinArtikelSichtbar));
            }
        }

        private string _strNettoSumme;
        public string StrNettoSumme
        {
            // An empty or null text is shown as the zero placeholder.
            get { return !string.IsNullOrEmpty(_strNettoSumme) ? _strNettoSumme : "€ 0,00"; }
            set
            {
                if (value == _strNettoSumme) return;
                _strNettoSumme = value;
                OnPropertyChanged(nameof(StrNettoSumme));
            }
        }

        private string _strBruttoSumme;
        public string StrBruttoSumme
        {
            get { return !string.IsNullOrEmpty(_strBruttoSumme) ? _strBruttoSumme : "€ 0,00"; }
            set
            {
                if (value == _strBruttoSumme) return;
                _strBruttoSumme = value;
                OnPropertyChanged(nameof(StrBruttoSumme));
            }
        }

        private string _strMwstMwst;
        public string StrMwstMwst
        {
            get { return _strMwstMwst; }
            set
            {
                if (value == _strMwstMwst) return;
                _strMwstMwst = value;
                OnPropertyChanged(nameof(StrMwstMwst));
            }
        }

        private string _strMwstSumme;
        public string StrMwstSumme
        {
            get { return _strMwstSumme; }
            set
            {
                if (value == _strMwstSumme) return;
                _strMwstSumme = value;
                OnPropertyChanged(nameof(StrMwstSumme));
            }
        }


        public ICommand AlleCommand { get; private set; }
        public ICommand AlleCommandRechts { get; private set; }

        public ICommand AnzahlCommand { get; private set; }
        public ICommand AnzahlCommandRechts { get; private set; }

        public ICommand GutschreibenCommand { get; private set; }
        public ICommand UebernehmenCommand { get; private set; }


        /// <summary>
        /// All six commands share this, so they are always enabled.
        /// </summary>
        private bool CanExecute(object o) { return true; }

        private void AlleExecute(object o)
        {
            int id;
            // The parameter must parse as a positive int position ID; null, "abc" or "0" are
            // ignored.
            if (o == null || !int.TryParse(o.ToString(), out id) || id < 1) return;

            VonBelegZuGutschrift(id);
        }

        private void AlleRechtsExecute(object o)
        {
            int id;
            if (o == null || !int.TryParse(o.ToString(), out id) || id < 1) return;

            VonGutschriftZuBeleg(id);
        }

        private void AnzahlExecute(object o)
        {
            int id;
            if (o == null || !int.TryParse(o.ToString(), out id) || id < 1) return;

            PopupZahl = null;
            AuswahlSichtbar = true;
            // Only opens the popup; true remembers the direction towards the Gutschrift for
            // UebernehmenExecute.
            WechselInfo = new WechselHilfsInfo(true, id);
        }

        private void AnzahlRechtsExecute(object o)
        {
            int id;
            if (o == null || !int.TryParse(o.ToString(), out id) || id < 1) return;

            PopupZahl = null;
            AuswahlSichtbar = true;
            // Same as AnzahlExecute, but false remembers the direction back to the booking list.
            WechselInfo = new WechselHilfsInfo(false, id);
        }

        private void GutschreibenExecute(object o)
        {
            // gutschrift speichern, gutschriftkasse - reg logger, gutschriftposition, lager und druck

            var background = new BackgroundWorker();

            // Runs on a worker thread and sets the journal's payout properties from there.
            background.DoWork += (sender, args) =>
            {
                JournalInstance.AuszahlungUeberschrift = "Gutschrift tätigen und drucken ...";
                JournalInstance.AuszahlungOkaySichtbar = false;
                JournalInstance.AuszahlungSichtbar = true;

                // Refreshes before reading the day status, so the checks below see current data.
                AktuellerMitarbeiter.AktualisiereKassenInfos();

                IdKassenkassa = AktuellerMitarbeiter.RegKaKassa.ID;

                // A day already closed today ends with Result false, which the completion handler
                // reports as an already closed day.
                if (AktuellerMitarbeiter.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteAbgeschlossen)
                {
                    args.Result = false;
                    return;
                }
                // If a day can still be created, it is created, and the second refresh below picks
                // up its new status.
                if (AktuellerMitarbeiter.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteErstellbar)
                    RegKasseInstance.DbKassentagErstellen(AktuellerMitarbeiter.RegKaKassa, AktuellerMitarbeiter);

                AktuellerMitarbeiter.AktualisiereKassenInfos();

                // Only an open day or a running endless day lets the booking go ahead.
                if (AktuellerMitarbeiter.RegKaKassaTagStatus != Employee.RegKaTagStatus.HeuteOffen &&
                    AktuellerMitarbeiter.RegKaKassaTagStatus != Employee.RegKaTagStatus.EndlosTagLaeuft)
                {
                    args.Result = false;
                    return;
                }

                IdKassentag = AktuellerMitarbeiter.RegKaKassaTag.ID;

                // The new booking is built from this view model's current state.
                var id = new Kassenbuchung(this);

                var log = RegKasseLogger.Gutschrift(id, JournalInstance.KvvmInstance.AktEmployee);

                // The number is assigned before the insert, and the returned ID becomes the key
                // for the VAT rows, Gutschrift rows, stock movements and the print.
                id.Buchungnummer = RegKasseInstance.NaechstenummerHochzaehlen(id.IdKassenkassa, true);
                id.ID = DbModel.DAL.Kassenbuchung.UpdateInsert(id, true);
                // The log entry is added only after the booking row exists.
                log.Add();

                // One VAT row per MwstListe entry, as last filled by KassenbuchungBerechnen.
                foreach (var x in MwstListe)
                    DbModel.DAL.KassenbuchungMwst.UpdateInsert(new KassenbuchungMwst(id.ID, x.MwstSatz, x.MwstBetrag, x.NettoBetrag,
                        x.BruttoBetrag));


                // Each PosilisteNeu position becomes one KassenbuchungGutschrift row tied to the
                // new booking ID.
                foreach (
                    var posi in
                        PosilisteNeu.Select(
                            position => new KassenbuchungGutschrift(id.ID, position)))
                {
                    DbModel.DAL.KassenbuchungGutschrift.UpdateInsert(posi);
                    log.Edit(posi);

                    // Looks up the original position in the static table to reach its product.
                    var ep =
                        (DbModel.StaticTables.KassenbuchungPositionen.Collection).FirstOrDefault(
                            x => x.ID == posi.IdKassenbuchungPosition);

                    // Stock is only touched for products with UseStock set.
                    if (ep != null && ep.Produkt != null && ep.Produkt.UseStock)
                    {
                        var pm = new ProductMovement(ep.Produkt.ID, AktuellerMitarbeiter.VollerName, id.ID, posi.Menge,
                            true)
                        {
                            Comment = $"Registrierkasse: Gutschrift {id.Buchungnummer}"
                        };

                        DbModel.DAL.ProductMovement.UpdateInsertDelete(pm);
                        // The movement is also added to the in-memory table.
                        DbModel.StaticTables.ProductMovements.Collection.Add(pm);

                        // The credited quantity goes back into stock: StockTot 10 with Menge 2
                        // becomes 12.
                        ep.Produkt.StockTot += posi.Menge;
                        DbModel.DAL.Product.UpdateInsertDelete(ep.Produkt, false, true);
                    }
                }

                // Printing happens only after every row is stored, and the log is edited
                // afterwards.
                RegKasseInstance.RegKasseBondruck(id.ID, true, false);
                log.Edit();
                args.Result = true;
            };
            background.RunWorkerCompleted += (sender, args) =>
            {
                // An exception in DoWork arrives here as Error; otherwise Result is the false or
                // true set above.
                if (args.Error != null)
                    JournalInstance.AuszahlungUeberschrift = "Gutschrift tätigen fehlgeschlagen!";
                else if (args.Result != null)
                {
                    if ((bool) args.Result)
                        JournalInstance.AuszahlungUeberschrift = "Gutschrift getätigt und gedruck!";
                    else
                        JournalInstance.AuszahlungUeberschrift = "Gutschrift tätigen fehlgeschlagen, Tag bereits abgeschlossen!";
                }

                // The OK button is shown after success, after a refused day and after an error
                // alike.
                JournalInstance.AuszahlungOkaySichtbar = true;
            };

            background.RunWorkerAsync();
        }

        private void UebernehmenExecute(object o)
        {
            if (o == null) return;

            var wert = (string)o;

            AuswahlSichtbar = false;
            bool zuGutschrift;
            // The text "false" (any case) closes the popup without a transfer; "true" or
            // non-boolean text goes on.
            if (bool.TryParse(wert, out zuGutschrift) && !zuGutschrift) return;
            // Without a positive popup quantity the popup just closes.
            if (!PopupZahl.HasValue || PopupZahl <= 0) return;

            // Uses the direction and ID stored by the last Anzahl command.
            if (WechselInfo.ZuGutschrift)
                VonBelegZuGutschrift(WechselInfo.Id, PopupZahl);
            else
                VonGutschriftZuBeleg(WechselInfo.Id, PopupZahl);
        }

        /// <summary>
        /// Moves a quantity of one left position into the Gutschrift, merging with an existing
        /// right entry of the same ID.
        /// </summary>
        private void VonBelegZuGutschrift(int id, decimal? menge = null)
        {
            var belegposition = PosilisteAlt.FirstOrDefault(x => x.ID == id);

            if (belegposition == null) return;

            // Without menge the whole remaining quantity moves; a larger menge is capped: Menge 3
            // with menge 5 gives 3, with menge 2 gives 2.
            var m = !menge.HasValue
                ? belegposition.Menge
                : (menge > belegposition.Menge && menge != null ? belegposition.Menge : menge);

            // A zero or negative result leaves both lists untouched.
            if (m <= 0) return;

            var gutschriftposition = PosilisteNeu.FirstOrDefault(x => x.ID == belegposition.ID);

            var vorhanden = gutschriftposition != null;
            if (!vorhanden)
            {
                gutschriftposition = (KassenbuchungPosition) belegposition.Clone();
                // A new right entry starts as a clone with Menge 0 and then takes m like an
                // existing one.
                gutschriftposition.Menge = 0;
            }

            gutschriftposition.Menge += m.Value;
            gutschriftposition.AktualisiereWerte(false, false);

            if (!vorhanden)
                PosilisteNeu.Add(gutschriftposition);

            belegposition.Menge -= m.Value;
            belegposition.AktualisiereWerte(false, false);

            // Empty positions leave the left list but stay reachable through Posiliste.
            if (belegposition.Menge == 0)
                PosilisteAlt.Remove(belegposition);

            // Totals and MwstListe are recalculated after every move.
            RegKasseRechner.KassenbuchungBerechnen(this);

            KeinArtikelSichtbar = !PosilisteNeu.Any();
        }

        /// <summary>
        /// Mirror of VonBelegZuGutschrift: moves quantity from the Gutschrift back to the booking
        /// list, with the same capping.
        /// </summary>
        private void VonGutschriftZuBeleg(int id, decimal? menge = null)
        {
            var gutschriftposition = PosilisteNeu.FirstOrDefault(x => x.ID == id);

            if (gutschriftposition == null) return;

            var m = !menge.HasValue
                ? gutschriftposition.Menge
                : (menge > gutschriftposition.Menge && menge != null ? gutschriftposition.Menge : menge);

            if (m <= 0) return;

            // If the left entry was removed earlier, it is rebuilt from Posiliste below.
            var belegposition = PosilisteAlt.FirstOrDefault(x => x.ID == gutschriftposition.ID);

            var vorhanden = belegposition != null;
            if (!vorhanden)
            {
                var originalI = Posiliste.FirstOrDefault(x => x.ID == gutschriftposition.ID);
                // Without an entry in Posiliste with that ID, nothing moves.
                if (originalI == null) return;

                belegposition = (KassenbuchungPosition) originalI.Clone();
                belegposition.Menge = 0;
            }

            belegposition.Menge += m.Value;
            belegposition.AktualisiereWerte(false, false);

            if (!vorhanden)
                PosilisteAlt.Add(belegposition);

            gutschriftposition.Menge -= m.Value;
            gutschriftposition.AktualisiereWerte(false, false);

            // Fully returned positions leave the Gutschrift list, which can make
            // KeinArtikelSichtbar true again.
            if (gutschriftposition.Menge == 0)
                PosilisteNeu.Remove(gutschriftposition);
            
            RegKasseRechner.KassenbuchungBerechnen(this);

            KeinArtikelSichtbar = !PosilisteNeu.Any();
        }



        /// <summary>
        /// Keeps the direction and position ID between opening the popup and confirming it.
        /// </summary>
        private class WechselHilfsInfo
        {
            public WechselHilfsInfo(bool zugutschrift, int id)
            {
                ZuGutschrift = zugutschrift;
                Id = id;
            }

            public bool ZuGutschrift { get; private set; }
            public int Id { get; private set; }
        }

        /// <summary>
        /// No initialisation is needed for either mode; the constructor does all setup.
        /// </summary>
        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }
    }
}
