/*
 * Holds one payment record in memory, linked to an invoice through ID_DokumentRechnung, with
 * amount, cash discount, date, dunning fees, remarks and an accounting account. The read-only
 * properties look up related data in the cached StaticTables collections each time they are read:
 * the accounting transfer entry by this payment's ID, and the invoice from which subject, customer
 * number and customer name are taken. Refresh reloads this one row from the database and copies
 * its values onto this instance. RefreshAll reloads the whole cached payments table. AddKommentar
 * builds up Bemerkungen step by step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.FileUtility;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Each setter in this class compares the new value with its backing field first, so
    /// OnPropertyChanged is raised only on a real change.
    /// </summary>
    [Serializable]
    public class Payment : DbModelBase, ICloneable, IPropertyNames
    {
        public Payment()
        {
            // A new payment is dated today with the time at midnight, and starts with an empty
            // rather than null remark.
            Datum = DateTime.Today;
            Bemerkungen = "";
        }

        #region IPropertyNames

        /// <summary>
        /// Builds a new map from property name to column caption on every call. IstFibuUebertragen,
        /// RechnungsBezeichnung and IdRegKassenbewegung use their raw names as captions. The two
        /// ID_ properties and DokumentRechnung are not listed.
        /// </summary>
        public Dictionary<string, string> GetPropertyDisplayNames()
        {
            var ret = new Dictionary<string, string>
                          {
                              {"ID", Strings.ID},
                              {"Betrag", Strings.EINGANG},
                              {"Skonto", Strings.SKONTO},
                              {"Datum", Strings.DATUM},
                              {"MahnspesenVerzugszinsen", Strings.MAHNSPESEN_PLUS_VERZUGSZINSEN},
                              {"Bemerkungen", Strings.KOMMENTAR},
                              {"Buchhaltungskonto", Strings.BUCHHALTUNGSKONTO},
                              {"IstFibuUebertragen", "IstFibuUebertragen"},
                              {"RechnungsBezeichnung", "RechnungsBezeichnung"},
                              {"RechnungsKundeNummer", Strings.KUNDENNUMMER},
                              {"RechnungsKundeName", Strings.NAME},
                              {"IdRegKassenbewegung", "IdRegKassenbewegung"}
                          };
            return ret;
        }

        #endregion

        #region DisplayName

        private string _bemerkungen;
        private decimal _betrag;
        private DateTime? _datum;
        private int _idDokumentRechnung;
        private int _idKassenbuchEintrag;
        private decimal _mahnspesenVerzugszinsen;
        private decimal _skonto;
        private string _buchhaltungskonto;
        private int _idRegKassenbewegung;

        #endregion

        #region Property

        [DisplayName("Betrag")]
        public decimal Betrag
        {
            get { return _betrag; }
            set
            {
                if (_betrag != value)
                {
                    _betrag = value;
                    OnPropertyChanged("Betrag");
                }
            }
        }

        [DisplayName("Skonto")]
        public decimal Skonto
        {
            get { return _skonto; }
            set
            {
                if (_skonto != value)
                {
                    _skonto = value;
                    OnPropertyChanged("Skonto");
                }
            }
        }

        [DisplayName("ID_KassenbuchEintrag")]
        public int ID_KassenbuchEintrag
        {
            get { return _idKassenbuchEintrag; }
            set
            {
                if (_idKassenbuchEintrag != value)
                {
                    _idKassenbuchEintrag = value;
                    OnPropertyChanged("ID_KassenbuchEintrag");
                }
            }
        }

        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum != value)
                {
                    _datum = value;
                    OnPropertyChanged("Datum");
                }
            }
        }

        [DisplayName("MahnspesenVerzugszinsen")]
        public decimal MahnspesenVerzugszinsen
        {
            get { return _mahnspesenVerzugszinsen; }
            set
            {
                if (_mahnspesenVerzugszinsen != value)
                {
                    _mahnspesenVerzugszinsen = value;
                    OnPropertyChanged("MahnspesenVerzugszinsen");
                }
            }
        }

        [DisplayName("ID_DokumentRechnung")]
        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (_idDokumentRechnung != value)
                {
                    _idDokumentRechnung = value;
                    OnPropertyChanged("ID_DokumentRechnung");
                }
            }
        }

        [DisplayName("Bemerkungen")]
        public string Bemerkungen
        {
            get { return _bemerkungen; }
            set
            {
                if (_bemerkungen != value)
                {
                    _bemerkungen = value;
                    OnPropertyChanged("Bemerkungen");
                }
            }
        }

        [DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                // Computed on every read by a linear search of the cached FibuUebertragung table
                // for the entry whose ID_Payment equals this ID; with no entry the result is
                // false. It has no setter, so Refresh skips it.
                var fibu = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_Payment == ID);
                return fibu != null && fibu.IstUebertragen;
            }
        }

        [DisplayName("Buchhaltungskonto")]
        public string Buchhaltungskonto
        {
            get { return _buchhaltungskonto; }
            set
            {
                if (value == _buchhaltungskonto) return;
                _buchhaltungskonto = value;
                OnPropertyChanged("Buchhaltungskonto");
            }
        }

        [DisplayName("IdRegKassenbewegung")]
        public int IdRegKassenbewegung
        {
            get { return _idRegKassenbewegung; }
            set
            {
                if (value == _idRegKassenbewegung) return;
                _idRegKassenbewegung = value;
                OnPropertyChanged("IdRegKassenbewegung");
            }
        }

        public DokumentRechnung DokumentRechnung
        {
            // Looks up the linked invoice in the cached Rechnungen table on every read. It is null
            // when no invoice has the ID held in ID_DokumentRechnung.
            get { return StaticTables.Rechnungen.Collection.FirstOrDefault(x => x.ID == ID_DokumentRechnung); }
        }

        public string RechnungsBezeichnung
        {
            // This property and the next two each evaluate DokumentRechnung twice, so every read
            // searches the invoice cache twice. They yield an empty string when no invoice is
            // linked.
            get { return DokumentRechnung == null ? String.Empty : DokumentRechnung.Betreff.ToString(); }
        }

        public string RechnungsKundeNummer
        {
            get { return DokumentRechnung == null ? String.Empty : DokumentRechnung.KundeNummer; }
        }

        public string RechnungsKundeName
        {
            get { return DokumentRechnung == null ? String.Empty : DokumentRechnung.KundeName; }
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            // Shallow copy. The fields declared in this class are value types and strings, so the
            // copy shares no mutable object with the original through them.
            return MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Reloads this row by ID through DAL.Payment.GetOne. When no row comes back it returns
        /// false and leaves the object unchanged.
        /// </summary>
        public override bool Refresh()
        {
            var payment = DAL.Payment.GetOne(ID);
            if (payment == null) return false;

            // Only properties with both a getter and a setter, whose type
            // DalBase.IsDataBaseSupportedType accepts, are copied. Computed lookups such as
            // IstFibuUebertragen and DokumentRechnung are therefore left out. Copies go through
            // the setters, so this class's properties notify only when their value differs.
            var properties = payment.GetType().GetProperties().Where(x => x.CanRead
                                                                          && x.CanWrite
                                                                          &&
                                                                          DalBase.IsDataBaseSupportedType(x.PropertyType));
            foreach (var property in properties)
            {
                property.SetValue(this, property.GetValue(payment));
            }
            return true;
        }

        /// <summary>
        /// Appends to Bemerkungen rather than replacing it. Example: Bemerkungen "Bar",
        /// regkazahlart "EC" and kommentar "Rest" give "Bar (EC)" and then "Bar (EC): Rest". The
        /// payment type is added first so that it sits before the colon.
        /// </summary>
        public void AddKommentar(string kommentar, string regkazahlart = null)
        {
            if (!String.IsNullOrEmpty(regkazahlart) && !String.IsNullOrEmpty(Bemerkungen))
            {
                Bemerkungen = Bemerkungen + " (" + regkazahlart + ")";
            }

            // When Bemerkungen is empty, the payment type is dropped and Bemerkungen becomes
            // kommentar exactly as passed, which may be null. When Bemerkungen is non-empty and
            // kommentar is empty, only the payment type suffix is appended.
            if (!String.IsNullOrEmpty(kommentar) && !String.IsNullOrEmpty(Bemerkungen))
            {
                Bemerkungen = Bemerkungen + ": " + kommentar;
            }
            else if (String.IsNullOrEmpty(Bemerkungen))
            {
                Bemerkungen = kommentar;
            }
        }

        public override bool RefreshAll()
        {
            // Reloads the whole cached Payments table in Standard mode, not just this row, and
            // returns that call's result.
            return StaticTables.Payments.Refresh(RefreshArt.Standard);
        }
    }
}
