namespace WelleNex.Apps.CashBook
{
    /// <summary>
    /// Zustand des Kassenbuchs, den das Speichern der Einträge (DAL.KassenbuchEintrag) braucht.
    /// </summary>
    public class CashBookViewModel : ViewModelBase
    {
        private static readonly CashBookViewModel _instance = new CashBookViewModel();
        private bool _nextNumberAltesSystemBeibehalten;

        public static CashBookViewModel Instance
        {
            get { return _instance; }
        }

        private CashBookViewModel()
        {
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
    }
}
