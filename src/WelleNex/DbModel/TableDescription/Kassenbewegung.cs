/*
 * Represents one cash-register movement: which register and day it belongs to, who made it, a
 * text, an amount and its kind and payment type. Each setter raises a change notification only
 * when the value differs. The kind and payment type are stored as strings in Art and Typ, and the
 * enum-typed BewegungArt and BewegungTyp convert to and from them. Clone gives a shallow
 * field-by-field copy.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Kassenbewegung : DbModelBasis, ICloneable
    {
        #region declare

        private int _idKassenkassa;
        private int _idKassentag;
        private int _idMitarbeiter;
        private string _mitarbeiterVorname;
        private string _mitarbeiterNachname;
        private string _belegnummer;
        private string _text;
        private int _bewegungsart;
        private string _art;
        private string _typ;
        private decimal _betrag;
        private int _idDokumentRechnung;

        /// <summary>
        /// A public field, not a property, so writes raise no notification; it starts at 0 and
        /// nothing in this class reads it.
        /// </summary>
        public int HilfsIndexAnzahlung = 0;

        #endregion

        #region constructor

        public Kassenbewegung() { }


        /// <summary>
        /// Values go through the setters, so each one that differs from its default raises a
        /// notification. The two enums are stored by name in Art and Typ. Belegnummer, Bewegungsart
        /// and IdDokumentRechnung keep their defaults.
        /// </summary>
        public Kassenbewegung(int idkas, int idtag, int idmit, string vnmit, string nnmit, string text, RegKasseJournalAnsicht art, decimal betrag, RegKasseZahlArt typ)
        {
            IdKassenkassa       = idkas;
            IdKassentag         = idtag;
            IdMitarbeiter       = idmit;
            MitarbeiterVorname  = vnmit;
            MitarbeiterNachname = nnmit;
            Text                = text;
            BewegungArt         = art;
            BewegungTyp         = typ;
            Betrag              = betrag;
        }

        #endregion

        #region Properties
        public int IdKassenkassa
        {
            get { return _idKassenkassa; }
            set
            {
                if (value == _idKassenkassa) return;
                _idKassenkassa = value;
                OnPropertyChanged();
            }
        }

        public int IdKassentag
        {
            get { return _idKassentag; }
            set
            {
                if (value == _idKassentag) return;
                _idKassentag = value;
                OnPropertyChanged();
            }
        }

        public int IdMitarbeiter
        {
            get { return _idMitarbeiter; }
            set
            {
                if (value == _idMitarbeiter) return;
                _idMitarbeiter = value;
                OnPropertyChanged();
            }
        }

        public string MitarbeiterVorname
        {
            get { return _mitarbeiterVorname; }
            set
            {
                if (value == _mitarbeiterVorname) return;
                _mitarbeiterVorname = value;
                OnPropertyChanged();
            }
        }

        public string MitarbeiterNachname
        {
            get { return _mitarbeiterNachname; }
            set
            {
                if (value == _mitarbeiterNachname) return;
                _mitarbeiterNachname = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed on every read and never notified on its own, so a binding does not update when
        /// only a name changes. A null name adds nothing: Vorname "A" with Nachname null gives "A
        /// ".
        /// </summary>
        public string MitarbeiterBezeichnung
        {
            get { return MitarbeiterVorname + " " + MitarbeiterNachname; }
        }

        public string Belegnummer
        {
            get { return _belegnummer; }
            set
            {
                if (value == _belegnummer) return;
                _belegnummer = value;
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (value == _text) return;
                _text = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A separate integer field. The BewegungArt conversion reads only the Art string, not this
        /// value.
        /// </summary>
        public int Bewegungsart
        {
            get { return _bewegungsart; }
            set
            {
                if (value == _bewegungsart) return;
                _bewegungsart = value;
                OnPropertyChanged();
            }
        }

        public string Art
        {
            get { return _art; }
            set
            {
                if (value == _art) return;
                _art = value;
                OnPropertyChanged();
            }
        }

        public string Typ
        {
            get { return _typ; }
            set
            {
                if (value == _typ) return;
                _typ = value;
                OnPropertyChanged();
            }
        }
        
        public decimal Betrag
        {
            get { return _betrag; }
            set
            {
                if (value == _betrag) return;
                _betrag = value;
                OnPropertyChanged();
            }
        }

        public int IdDokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (value == _idDokumentRechnung) return;
                _idDokumentRechnung = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive here. Null, empty or unknown text yields Unbekannt.
        /// Numeric text such as "7" also parses, even when 7 is not a defined member. The setter
        /// writes the name into Art, so the notification is raised under "Art", not "BewegungArt".
        /// </summary>
        public RegKasseJournalAnsicht BewegungArt
        {
            get
            {
                RegKasseJournalAnsicht res;
                if (!Enum.TryParse(Art, out res))
                    return RegKasseJournalAnsicht.Unbekannt;
                return res;
            }
            set { Art = value.ToString(); }
        }
        /// <summary>
        /// Same scheme as BewegungArt but over Typ: unparsable text gives
        /// RegKasseZahlArt.Unbekannt, and assigning writes the enum name into Typ.
        /// </summary>
        public RegKasseZahlArt BewegungTyp
        {

            get
            {
                RegKasseZahlArt res;
                if (!Enum.TryParse(Typ, out res))
                    return RegKasseZahlArt.Unbekannt;
                return res;
            }
            set { Typ = value.ToString(); }
        }

        #endregion

        /// <summary>
        /// MemberwiseClone copies every field, inherited ones included, as it is. The strings are
        /// shared with the original, but they are immutable.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
