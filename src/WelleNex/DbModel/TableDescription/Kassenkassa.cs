/*
 * Describes one cash register with its name, number, currency, next booking, receipt and
 * credit-note numbers as strings, and a deleted flag. Bezeichnung falls back to a text built from
 * Name and Ziffer when no explicit label is set. Setters raise notifications only on a real
 * change. Clone gives a shallow copy.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Kassenkassa : DbModelBasis, ICloneable
    {
        #region declare
        private string _bezeichnung;
        private string _name;
        private string _ziffer;
        private string _waehrung;
        private string _naechsteBuchungNummer;
        private string _naechsteBelegNummer;
        private string _naechsteGutschriftNummer;
        private bool _istGeloescht;
        #endregion
        #region Properties
        /// <summary>
        /// With a null or empty stored label the getter returns Name and Ziffer joined by a space:
        /// "Kasse" and "2" give "Kasse 2", and both null give " ". The setter compares against the
        /// stored field, not against this fallback. Changing Name or Ziffer raises no notification
        /// for Bezeichnung.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                if (!string.IsNullOrEmpty(_bezeichnung))
                    return _bezeichnung;
                return String.Format("{0} {1}", Name, Ziffer);
            }
            set
            {
                if (value == _bezeichnung) return;
                _bezeichnung = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public string Ziffer
        {
            get { return _ziffer; }
            set
            {
                if (value == _ziffer) return;
                _ziffer = value;
                OnPropertyChanged();
            }
        }

        public string Waehrung
        {
            get { return _waehrung; }
            set
            {
                if (value == _waehrung) return;
                _waehrung = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept as a string and only stored here; nothing in this class increments it. The same
        /// applies to the receipt and credit-note counters.
        /// </summary>
        public string NaechsteBuchungNummer
        {
            get { return _naechsteBuchungNummer; }
            set
            {
                if (value == _naechsteBuchungNummer) return;
                _naechsteBuchungNummer = value;
                OnPropertyChanged();
            }
        }

        public string NaechsteBelegNummer
        {
            get { return _naechsteBelegNummer; }
            set
            {
                if (value == _naechsteBelegNummer) return;
                _naechsteBelegNummer = value;
                OnPropertyChanged();
            }
        }

        public string NaechsteGutschriftNummer
        {
            get { return _naechsteGutschriftNummer; }
            set
            {
                if (value == _naechsteGutschriftNummer) return;
                _naechsteGutschriftNummer = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A flag only; setting it removes nothing.
        /// </summary>
        public bool IstGeloescht
        {
            get { return _istGeloescht; }
            set
            {
                if (value.Equals(_istGeloescht)) return;
                _istGeloescht = value;
                OnPropertyChanged();
            }
        }
        #endregion
        /// <summary>
        /// All fields are strings or bools, so the shallow copy behaves as an independent one.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
