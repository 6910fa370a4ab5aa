using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.CashBook
{
    /// <summary>
    /// Das Kassenbuchfenster (CashBookView): ein Kassenbuch wählen, seine Einträge anzeigen, anlegen, bearbeiten,
    /// löschen und drucken; dazu der Zustand, den das Speichern der Einträge (DAL.KassenbuchEintrag) braucht.
    /// </summary>
    public class CashBookViewModel : ViewModelBase
    {
        private static readonly CashBookViewModel _instance = new CashBookViewModel();
        private bool _nextNumberAltesSystemBeibehalten;
        private KassenbuchKasse _aktuelleKasse;
        private ObservableCollection<KassenbuchEintragHilfsklasse> _eintraege;
        private KassenbuchEintragHilfsklasse _ausgewaehlterEintrag;
        private KassenbuchEintragHilfsklasse _aktuellerEintrag;
        private DateTime _druckMonat = DateTime.Today;

        public static CashBookViewModel Instance
        {
            get { return _instance; }
        }

        private CashBookViewModel()
        {
            NeuCommand = new RelayCommand(NeuExecute, o => AktuelleKasse != null);
            SpeichernCommand = new RelayCommand(o => Speichern(), o => AktuellerEintrag != null);
            AbbrechenCommand = new RelayCommand(o => AusgewaehlterEintrag = AktuellerEintrag = null, o => AktuellerEintrag != null);
            KassenbuchDruckenCommand = new RelayCommand(KassenbuchDrucken, o => AktuelleKasse != null);
            BelegDruckenCommand = new RelayCommand(BelegDrucken, o => AktuellerEintrag != null);
        }

        /// <summary>
        /// Der nächste neue Eintrag lässt die nächste Nummer des Kassenbuchs unverändert (die Nummer wurde von Hand
        /// nach dem alten System vergeben). Gilt nur für einen Eintrag; DAL.KassenbuchEintrag setzt es danach zurück.
        /// </summary>
        public bool NextNumberAltesSystemBeibehalten
        {
            get { return _nextNumberAltesSystemBeibehalten; }
            set
            {
                if (value == _nextNumberAltesSystemBeibehalten) return;
                _nextNumberAltesSystemBeibehalten = value;
                OnPropertyChanged();
            }
        }

        #region Kassenbuch und Einträge

        public ObservableCollection<KassenbuchKasse> Kassenbuecher
        {
            get { return StaticTables.KassenbuchKasse.Collection; }
        }

        public KassenbuchKasse AktuelleKasse
        {
            get { return _aktuelleKasse; }
            set
            {
                if (Equals(value, _aktuelleKasse)) return;
                _aktuelleKasse = value;
                OnPropertyChanged();
                AusgewaehlterEintrag = AktuellerEintrag = null;
                EintraegeLaden();
            }
        }

        /// <summary>
        /// Die Einträge des gewählten Kassenbuchs nach Datum und Nummer.
        /// </summary>
        public ObservableCollection<KassenbuchEintragHilfsklasse> Eintraege
        {
            get { return _eintraege; }
            private set
            {
                _eintraege = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Die gewählte Zeile; bearbeitet wird eine Kopie (AktuellerEintrag), die Zeile bleibt bis zum Speichern unverändert.
        /// </summary>
        public KassenbuchEintragHilfsklasse AusgewaehlterEintrag
        {
            get { return _ausgewaehlterEintrag; }
            set
            {
                if (Equals(value, _ausgewaehlterEintrag)) return;
                _ausgewaehlterEintrag = value;
                OnPropertyChanged();
                if (value != null)
                    AktuellerEintrag = new KassenbuchEintragHilfsklasse(value.Id, AktuelleKasse, value.KassenbuchEintragNochZuSpeichern);
            }
        }

        /// <summary>
        /// Der Eintrag in Bearbeitung: ein neuer (Id -1) oder die Kopie der gewählten Zeile.
        /// </summary>
        public KassenbuchEintragHilfsklasse AktuellerEintrag
        {
            get { return _aktuellerEintrag; }
            set
            {
                if (Equals(value, _aktuellerEintrag)) return;
                _aktuellerEintrag = value;
                OnPropertyChanged();
                OnPropertyChanged("EditSichtbar");
            }
        }

        public bool EditSichtbar
        {
            get { return AktuellerEintrag != null; }
        }

        /// <summary>
        /// Der Monat, dessen Kassenbuch gedruckt wird.
        /// </summary>
        public DateTime DruckMonat
        {
            get { return _druckMonat; }
            set
            {
                if (value == _druckMonat) return;
                _druckMonat = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Beim Öffnen des Fensters: das zuletzt gewählte Kassenbuch, sonst das erste.
        /// </summary>
        public void Initiieren()
        {
            AktuelleKasse = Kassenbuecher.Contains(AktuelleKasse) ? AktuelleKasse : Kassenbuecher.FirstOrDefault();
            EintraegeLaden();
        }

        private void EintraegeLaden()
        {
            Eintraege = AktuelleKasse == null
                ? null
                : new ObservableCollection<KassenbuchEintragHilfsklasse>(StaticTables.KassenbuchEintraege.Collection
                    .Where(x => x.ID_KassenbuchKasse == AktuelleKasse.ID).OrderBy(x => x.Datum).ThenBy(x => x.Nummer)
                    .Select(x => new KassenbuchEintragHilfsklasse(x.ID, AktuelleKasse, x)));
        }

        /// <summary>
        /// Bucht den Eintrag in Bearbeitung (neu oder geändert, netto mit der Umsatzsteuer zu brutto gerechnet).
        /// </summary>
        public void Speichern()
        {
            AktuelleKasse.BucheZahlung(AktuellerEintrag);
            AusgewaehlterEintrag = AktuellerEintrag = null;
            EintraegeLaden();
        }

        /// <summary>
        /// Löscht den Eintrag in Bearbeitung aus dem Kassenbuch.
        /// </summary>
        public void EintragLoeschen()
        {
            AktuelleKasse.LoescheKassenbucheintrag(AktuellerEintrag);
            AusgewaehlterEintrag = AktuellerEintrag = null;
            EintraegeLaden();
        }

        /// <summary>
        /// Löscht das gewählte Kassenbuch mit allen seinen Einträgen.
        /// </summary>
        public void KassenbuchLoeschen()
        {
            foreach (var eintrag in Eintraege)
                AktuelleKasse.LoescheKassenbucheintrag(eintrag);
            DbModel.DAL.KassenbuchKasse.Delete(AktuelleKasse);
            Kassenbuecher.Remove(AktuelleKasse);
            AktuelleKasse = Kassenbuecher.FirstOrDefault();
        }

        #endregion

        #region Befehle

        public ICommand NeuCommand { get; private set; }
        public ICommand SpeichernCommand { get; private set; }
        public ICommand AbbrechenCommand { get; private set; }
        public ICommand KassenbuchDruckenCommand { get; private set; }
        public ICommand BelegDruckenCommand { get; private set; }

        private void NeuExecute(object o)
        {
            AusgewaehlterEintrag = null;
            AktuellerEintrag = new KassenbuchEintragHilfsklasse(-1, AktuelleKasse, null);
        }

        /// <summary>
        /// Das Kassenbuch des gewählten Monats drucken.
        /// </summary>
        private void KassenbuchDrucken(object o)
        {
            AktuelleKasse.Kassenbucheintraege = null; // beim Drucken neu aus den gespeicherten Einträgen lesen
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtKassenbuch(printView.LiLaInView.PreviewControl, AktuelleKasse, DruckMonat);
            printView.ShowDialog();
        }

        /// <summary>
        /// Den Beleg des Eintrags in Bearbeitung drucken.
        /// </summary>
        private void BelegDrucken(object o)
        {
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtKassenbuchBeleg(printView.LiLaInView.PreviewControl, AktuellerEintrag);
            printView.ShowDialog();
        }

        #endregion
    }
}
