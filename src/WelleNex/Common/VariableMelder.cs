/*
 * Two view-model classes carry a value together with a message about it: a text, an icon, a kind
 * and a flag for whether to show it, in the shape given by IVariableMelder<T> at the end. Each
 * property setter stores its value and raises a change notification only when the value differs
 * from the stored one. SetzeMeldeArt sets the kind, picks the icon for that kind, stores the text
 * and turns Melden on for any kind but Keine. The bool variant writes the fields directly and then
 * announces all four properties, while the string variant goes through the setters and so
 * announces only what changed.
 */
#region Using Directives

using System;
using System.Windows.Media.Imaging;

#endregion

namespace WelleNex.Common
{
    /// <summary>
    /// Eine Klasse die neue Eingaben meldet.
    /// </summary>
    public class VariableMelderBool : ViewModelBase, IVariableMelder<bool>
    {
        #region public Properties

        bool _wert;
        /// <summary>
        /// Boolischer Wert für die Variable.
        /// </summary>
        public bool Wert
        {
            get { return _wert; }
            set
            {
                if (Equals(value, _wert)) return;
                _wert = value;
                OnPropertyChanged("Wert");
            }
        }

        string _meldeText;
        /// <summary>
        /// Zusatztext der z.B. angezeigt werden kann.
        /// </summary>
        public string MeldeText
        {
            get { return _meldeText; }
            set
            {
                if (value == _meldeText) return;
                _meldeText = value;
                OnPropertyChanged("MeldeText");
            }
        }

        bool _melden;
        /// <summary>
        /// Initialisiert den Melder
        /// </summary>
        public bool Melden
        {
            get { return _melden; }
            set
            {
                if (value.Equals(_melden)) return;
                _melden = value;
                OnPropertyChanged("Melden");
            }
        }

        BitmapImage _meldeBild;
        /// <summary>
        /// Bild das bei der Meldung angezeigt wird.
        /// </summary>
        public BitmapImage MeldeBild
        {
            get { return _meldeBild; }
            set
            {
                if (Equals(value, _meldeBild)) return;
                _meldeBild = value;
                OnPropertyChanged("MeldeBild");
            }
        }

        MeldeArt _meldeArt;
        /// <summary>
        /// Art der Meldung
        /// </summary>
        public MeldeArt MeldeArt
        {
            get { return _meldeArt; }
            set { 
                if(value == _meldeArt) return; 
                _meldeArt = value;
                OnPropertyChanged("MeldeArt");
            }
        }

        /// <summary>
        /// Setzt die Meldeart
        /// </summary>
        /// <param name="meldeart">Art der Meldung</param>
        /// <param name="meldetext">Zu Meldender Text</param>
        public void SetzeMeldeArt(MeldeArt meldeart, string meldetext)
        {
            // The fields are written directly, bypassing the setters and their equality checks, so
            // all four notifications below fire on every call even when nothing changed.
            _meldeArt = meldeart;
            // Each named kind has its own icon loaded from a relative URI. Any value outside the
            // four named ones, such as a cast integer, gets the sign_stop icon.
            switch (meldeart)
            {
                case MeldeArt.Keine:
                    _meldeBild = new BitmapImage(new Uri("../../../_Resources/32/pencil.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Erfolg:
                    _meldeBild = new BitmapImage(new Uri("../../../_Resources/32/ok.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Fehler:
                    _meldeBild = new BitmapImage(new Uri("../../../_Resources/32/abbrechen.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Hinweis:
                    _meldeBild = new BitmapImage(new Uri("../../../_Resources/32/sign_warning.png", UriKind.RelativeOrAbsolute));
                    break;
                default:
                    _meldeBild = new BitmapImage(new Uri("../../../_Resources/32/sign_stop.png", UriKind.RelativeOrAbsolute));
                    break;
            }
            _meldeText = meldetext;
            // Only Keine leaves the flag off; Hinweis, Erfolg and Fehler all set Melden to true.
            _melden = meldeart != MeldeArt.Keine;
            // The notifications are raised only after all four fields hold their new values, so no
            // binding reads a half-updated state.
            OnPropertyChanged("MeldeArt");
            OnPropertyChanged("MeldeBild");
            OnPropertyChanged("MeldeText");
            OnPropertyChanged("Melden");
        }

        #endregion

        #region private Properties


        /// <summary>
        /// Both overrides are empty; this melder sets nothing up at design time or in production.
        /// </summary>
        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }
        #endregion
    }

    /// <summary>
    /// Has the same members as VariableMelderBool but holds text. It differs in the trimming Wert
    /// getter and in SetzeMeldeArt, which goes through the setters.
    /// </summary>
    public class VariableMelderString : ViewModelBase, IVariableMelder<string>
    {
        #region public Properties

        string _wert;
        /// <summary>
        /// Wert für die Variable.
        /// </summary>
        public string Wert
        {
            get
            {
                // The getter returns trimmed text and never null: null gives an empty string, and
                // "  abc " gives "abc". The field keeps the raw text, so the setter compares
                // untrimmed values, and setting "abc" after "  abc " still raises a notification.
                return _wert != null ? _wert.Trim() : string.Empty;
            }
            set
            {
                if (Equals(value, _wert)) return;
                _wert = value;
                OnPropertyChanged("Wert");
            }
        }

        string _meldeText;
        /// <summary>
        /// Zusatztext der z.B. angezeigt werden kann.
        /// </summary>
        public string MeldeText
        {
            get { return _meldeText; }
            set
            {
                if (value == _meldeText) return;
                _meldeText = value;
                OnPropertyChanged("MeldeText");
            }
        }

        bool _melden;
        /// <summary>
        /// Initialisiert den Melder
        /// </summary>
        public bool Melden
        {
            get { return _melden; }
            set
            {
                if (value.Equals(_melden)) return;
                _melden = value;
                OnPropertyChanged("Melden");
            }
        }

        BitmapImage _meldeBild;
        /// <summary>
        /// Bild das bei der Meldung angezeigt wird.
        /// </summary>
        public BitmapImage MeldeBild
        {
            get { return _meldeBild; }
            set
            {
                if (Equals(value, _meldeBild)) return;
                _meldeBild = value;
                OnPropertyChanged("MeldeBild");
            }
        }

        MeldeArt _meldeArt;
        /// <summary>
        /// Art der Meldung
        /// </summary>
        public MeldeArt MeldeArt
        {
            get { return _meldeArt; }
            set
            {
                if (value == _meldeArt) return;
                _meldeArt = value;
                OnPropertyChanged("MeldeArt");
            }
        }

        /// <summary>
        /// Setzt die Meldeart
        /// </summary>
        /// <param name="meldeart">Art der Meldung</param>
        /// <param name="meldetext">Zu Meldender Text</param>
        public void SetzeMeldeArt(MeldeArt meldeart, string meldetext)
        {
            // Assigning through the properties makes each notification depend on a real change. A
            // repeated call with the same kind and text still announces MeldeBild, because a newly
            // created BitmapImage never equals the previous instance.
            MeldeArt = meldeart;
            switch (meldeart)
            {
                case MeldeArt.Keine:
                    MeldeBild = new BitmapImage(new Uri("../../../_Resources/32/pencil.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Erfolg:
                    MeldeBild = new BitmapImage(new Uri("../../../_Resources/32/ok.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Fehler:
                    MeldeBild = new BitmapImage(new Uri("../../../_Resources/32/abbrechen.png", UriKind.RelativeOrAbsolute));
                    break;
                case MeldeArt.Hinweis:
                    MeldeBild = new BitmapImage(new Uri("../../../_Resources/32/sign_warning.png", UriKind.RelativeOrAbsolute));
                    break;
                default:
                    MeldeBild = new BitmapImage(new Uri("../../../_Resources/32/sign_stop.png", UriKind.RelativeOrAbsolute));
                    break;
            }
            MeldeText = meldetext;
            // Follows the same rule as the bool variant: only Keine leaves Melden false.
            Melden = meldeart != MeldeArt.Keine;
        }

        #endregion

        #region private Properties


        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }
        #endregion
    }

    /// <summary>
    /// Art einer Meldung zu einer Eingabe.
    /// </summary>
    public enum MeldeArt
    {
        /// <summary>
        /// Keine is value 0 and so the default. A newly created melder therefore has kind Keine,
        /// Melden false and a null MeldeBild until SetzeMeldeArt is called.
        /// </summary>
        Keine,
        Hinweis,
        Erfolg,
        Fehler
    }

    /// <summary>
    /// Eine Variable, die zu ihrem Wert eine Meldung (Text, Bild, Art) trägt.
    /// </summary>
    /// <typeparam name="T">Typ des Wertes</typeparam>
    public interface IVariableMelder<T>
    {
        T Wert { get; set; }
        string MeldeText { get; set; }
        bool Melden { get; set; }
        BitmapImage MeldeBild { get; set; }
        MeldeArt MeldeArt { get; set; }
        /// <summary>
        /// Both implementations set MeldeArt, MeldeBild, MeldeText and Melden in this one call and
        /// leave Wert untouched.
        /// </summary>
        void SetzeMeldeArt(MeldeArt meldeart, string meldetext);
    }
}
