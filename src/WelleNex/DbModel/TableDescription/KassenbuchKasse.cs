/*
 * A cash-book register: it keeps its name, opening balance, accounting account, reset style and a
 * running entry number with the time that number was last set. Its entries live in the shared
 * StaticTables.KassenbuchEintraege table. Booking and delete methods build KassenbuchEintrag
 * objects and pass them through InsertUpdateDelete, which writes to the DAL first and then mirrors
 * the change in that shared table. GetNextNumber checks whether the stored counter still belongs
 * to the current period, and resets it through SetNextNumber, which saves the whole register.
 * Refresh reloads the register from the database and copies its properties onto this instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.Apps.Ausgaben;
using WelleNex.Apps.CashBook;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Extensions.Lists;
using WelleNex.Kassabuch;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchKasse : DbModelBase, ICloneable
    {
        #region private Felder

        private decimal _anfangssaldo;
        /// <summary>
        /// Stays null until Kassenbucheintraege is first read, and is rebuilt on the next read if
        /// set back to null.
        /// </summary>
        protected ObservableCollection<KassenbuchEintrag> _kassenbuchEintrag;
        private int _naechsteNummer;
        private DateTime? _naechsteNummerTimeStamp;
        private string _name;
        private string _buchhaltungskonto;
        private int _resetStyle;

        #endregion

        /// <summary>
        /// Plain fields, so assigning them raises no change notification, and Refresh skips them
        /// because it only copies properties.
        /// </summary>
        public DateTime LlMonat;
        public decimal LlUebertrag;
        public decimal LlSaldo;
        public bool LlIstMonat;

        #region public Felder

        [DisplayName("Kassenbucheintraege")]
        public ObservableCollection<KassenbuchEintrag> Kassenbucheintraege
        {
            // The first read fills the list through the setter, so the change handler is attached
            // and PropertyChanged fires. The new ObservableCollection is a copy of the matching
            // rows at that moment, so later inserts or deletes in StaticTables do not show up in
            // it.
            get
            {
                if (_kassenbuchEintrag == null)
                    Kassenbucheintraege = new ObservableCollection<KassenbuchEintrag>(StaticTables.KassenbuchEintraege.Collection.Where(eintrag => eintrag.ID_KassenbuchKasse == ID));
                return _kassenbuchEintrag;
            }
            set
            {
                _kassenbuchEintrag = value;
                // The weak-event manager re-raises PropertyChanged for the whole property on every
                // add, remove or replace in the list, without the list holding a strong reference
                // to this register.
                if (_kassenbuchEintrag != null)
                    CollectionChangedEventManager.AddHandler(_kassenbuchEintrag, (sender, args) => OnPropertyChanged("Kassenbucheintraege"));
                OnPropertyChanged("Kassenbucheintraege");
            }
        }

        [DisplayName("ResetStyle")]
        public int ResetStyle
        {
            get
            {
                return _resetStyle;
            }
            set
            {
                // The equality check here and in the other setters stops a PropertyChanged event
                // when the value is unchanged.
                if(_resetStyle == value)
                    return;
                _resetStyle = value;
                OnPropertyChanged("ResetStyle");
            }
        }

        [DisplayName("Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        [DisplayName("Anfangssaldo")]
        public decimal Anfangssaldo
        {
            get { return _anfangssaldo; }
            set
            {
                if (_anfangssaldo == value) return;
                _anfangssaldo = value;
                OnPropertyChanged("Anfangssaldo");
            }
        }

        [DisplayName("NaechsteNummerTimeStamp")]
        public DateTime? NaechsteNummerTimeStamp
        {
            get { return _naechsteNummerTimeStamp; }
            set
            {
                if (_naechsteNummerTimeStamp == value) return;
                _naechsteNummerTimeStamp = value;
                OnPropertyChanged("NaechsteNummerTimeStamp");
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

        [DisplayName("NaechsteNummer")]
        public int NaechsteNummer
        {
            get
            {
                // A counter of -1, or a counter that has never been stamped, reads as 1. For
                // example, a stored 17 with no timestamp reads as 1. The setter changes only the
                // field, so the timestamp decides whether a newly set value is visible here.
                if (_naechsteNummer != -1 && _naechsteNummerTimeStamp.HasValue)
                    return _naechsteNummer;
                return 1;
            }
            set
            {
                if (_naechsteNummer == value) return;
                _naechsteNummer = value;
                OnPropertyChanged("NaechsteNummer");
            }
        }

        #endregion

        /// <summary>
        /// The copy is shallow, so the clone shares the same entry collection as the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Looks up the next number without advancing it; advancing is done only by SetNextNumber.
        /// With a tag, the stored counter is trusted in these cases: no timestamp exists, the style
        /// is Strings.MONATLICH and both the tag and the timestamp fall in the current month, or
        /// the style is Strings.JAEHRLICH and both fall in the current year. In every other case
        /// the number is taken from the existing entries of the tag's period.
        /// </summary>
        public int GetNextNumber(DateTime? tag = null)
        {
            if (tag != null)
            {
                if (!NaechsteNummerTimeStamp.HasValue
                    || (WelleNex.Kassabuch.ResetStyle.ResetStyleItemSource[ResetStyle] == Strings.MONATLICH &&
                        tag.Value.Month == DateTime.Now.Month && tag.Value.Year == DateTime.Now.Year &&
                        NaechsteNummerTimeStamp.Value.Month == DateTime.Now.Month && NaechsteNummerTimeStamp.Value.Year == DateTime.Now.Year)
                    || (WelleNex.Kassabuch.ResetStyle.ResetStyleItemSource[ResetStyle] == Strings.JAEHRLICH &&
                        tag.Value.Year == DateTime.Now.Year && NaechsteNummerTimeStamp.Value.Year == DateTime.Now.Year))
                    return NaechsteNummer;
                // For any style other than Strings.MONATLICH, monat is false, so the search covers
                // the whole year of the tag. This path reads entries only and saves nothing.
                return ErhalteLetzteNummerDesBereichs(tag.Value, WelleNex.Kassabuch.ResetStyle.ResetStyleItemSource[ResetStyle] == Strings.MONATLICH);
            }

            // Without a tag, an unstamped counter, or a yearly counter stamped in an earlier year,
            // is reset to 1 and saved.
            if (!NaechsteNummerTimeStamp.HasValue || (WelleNex.Kassabuch.ResetStyle.ResetStyleItemSource[ResetStyle] == Strings.JAEHRLICH && NaechsteNummerTimeStamp.Value.Year != DateTime.Now.Year))
            {
                SetNextNumber(1);
            }
            else if (WelleNex.Kassabuch.ResetStyle.ResetStyleItemSource[ResetStyle] == Strings.MONATLICH && (NaechsteNummerTimeStamp.Value.Month != DateTime.Now.Month || NaechsteNummerTimeStamp.Value.Year != DateTime.Now.Year))
            {
                SetNextNumber(1);
            }
            // Returns the raw field rather than the property, so a stamped -1 comes back as -1
            // here, while NaechsteNummer would report 1.
            return _naechsteNummer;
        }

        /// <summary>
        /// Writes the field directly, so no NaechsteNummer notification is raised. The timestamp is
        /// set before the save so that the stored row carries both values.
        /// </summary>
        public void SetNextNumber(int nummer)
        {
            _naechsteNummer = nummer;
            NaechsteNummerTimeStamp = DateTime.Now;
            WelleNex.DbModel.DAL.KassenbuchKasse.UpdateInsertDelete(this);
        }

        /// <summary>
        /// Returns the highest Nummer among this register's dated entries in the tag's year (and
        /// month when monat is true), plus one. For example, entries numbered 3, 7 and 5 give 8.
        /// Entries without a Datum are ignored, and an empty period gives 1.
        /// </summary>
        private int ErhalteLetzteNummerDesBereichs(DateTime tag, bool monat = false)
        {
            var coll = new Collection<KassenbuchEintrag>();

            foreach (var eintrag in StaticTables.KassenbuchEintraege.Collection)
            {
                if (eintrag.ID_KassenbuchKasse != ID)
                    continue;
                if (!eintrag.Datum.HasValue)
                    continue;
                if (eintrag.Datum.Value.Year != tag.Year)
                    continue;
                if (monat && eintrag.Datum.Value.Month != tag.Month)
                    continue;
                coll.Add(eintrag);
            }

            if (!coll.Any())
                return 1;

            var sortedColl = coll.OrderBy(x => x.Nummer).ToList();

            var tempEintrag = sortedColl.LastOrDefault();
            if (tempEintrag != null)
                return tempEintrag.Nummer + 1;
            return 1;
        }

        /// <summary>
        /// Finds the entry by Id in the shared table and returns false when no row has that Id.
        /// Otherwise it deletes the entry from the database and from the table.
        /// </summary>
        public bool LoescheKassenbucheintrag(KassenbuchEintragHilfsklasse eintrag)
        {
            var element = StaticTables.KassenbuchEintraege.Collection.FirstOrDefault(x => x.ID == eintrag.Id);
            if (element == null)
                return false;

            InsertUpdateDelete(element, ElementAction.Delete);
            return true;
        }

        /// <summary>
        /// Builds one entry per element of ZahlBetraege, booking its gross amount as an expense or
        /// as income depending on IstAusgabe. Every entry gets the same NaechsteNummer, because
        /// this method does not advance the counter.
        /// </summary>
        public int BucheZahlung(KassenbuchInfo info)
        {
            // A 1-based counter used only in the text. With two amounts, the texts end in
            // Strings.MWSTSATZ followed by 1 and 2; with a single amount no suffix is added.
            var mwst = 1;
            bool mehrAlsEinUst = info.ZahlBetraege.Count > 1;
            var eintraege = new List<KassenbuchEintrag>();
            foreach (var zahlung in info.ZahlBetraege)
            {
                var extraInfoRgNr = string.IsNullOrEmpty(info.Rechnungsnummer) ? string.Empty : ", " + Strings.RGNR + " " + info.Rechnungsnummer;
                var extraInfoUstProzent = mehrAlsEinUst ? string.Format(", {0}{1}", Strings.MWSTSATZ, mwst) : string.Empty;
                eintraege.Add(new KassenbuchEintrag()
                              {
                                  Ausgaben = info.IstAusgabe ? zahlung.Brutto : 0,
                                  Einnahmen = info.IstAusgabe ? 0 : zahlung.Brutto,
                                  Datum = info.Datum.Date,
                                  Buchungstext = string.Format("{0}: {1} {2}{3}{4}",
                                                               info.Rechnungssteller,
                                                               Strings.KASSENBUCH_AUSGABEN_BUCHUNGS_TEXT,
                                                               info.Buchungsnummer,
                                                               extraInfoRgNr,
                                                               extraInfoUstProzent),
                                  Umsatzsteuer = zahlung.Mwst,
                                  Nummer = NaechsteNummer,
                                  KassenbuchKasse = this,
                                  ID_KassenbuchKasse = ID,
                                  Bearbeiter = string.Empty
                              });
                mwst++;
            }

            // Keeps the ID of the first inserted entry, read after its insert call. If
            // ZahlBetraege is empty, the method returns -1.
            var bevorId = -1;
            foreach (var eintrag in eintraege)
            {
                InsertUpdateDelete(eintrag, ElementAction.Insert);
                bevorId = bevorId == -1 ? eintrag.ID : bevorId;
            }
            return bevorId;
        }

        /// <summary>
        /// In wizard mode the prepared entry is inserted as it is. Otherwise a new entry is built
        /// from the helper, and it replaces an existing row with the same Id or is inserted as a
        /// new one.
        /// </summary>
        public int BucheZahlung(KassenbuchEintragHilfsklasse zweitrag, bool ausWizard = false)
        {
            int returnWert;
            if (ausWizard)
            {
                InsertUpdateDelete(zweitrag.KassenbuchEintragNochZuSpeichern, ElementAction.Insert);
                returnWert = zweitrag.KassenbuchEintragNochZuSpeichern.ID;
            }
            else
            {
                var element = StaticTables.KassenbuchEintraege.Collection.FirstOrDefault(x => x.ID == zweitrag.Id);
                var kEintrag = new KassenbuchEintrag
                               {
                                   Ausgaben = zweitrag.Netto ? zweitrag.BerechneteBruttoausgabe : zweitrag.Ausgaben,
                                   Einnahmen = zweitrag.Netto ? zweitrag.BerechneteBruttoeinnahme : zweitrag.Einnahmen,
                                   Datum = zweitrag.Datum,
                                   Buchungstext = zweitrag.Buchungstext,
                                   Umsatzsteuer = zweitrag.Umsatzsteuer,
                                   Nummer = zweitrag.Nummer,
                                   KassenbuchKasse = this,
                                   ID_KassenbuchKasse = ID,
                                   Buchhaltungskonto = zweitrag.Buchhaltungskonto,
                                   Bearbeiter = zweitrag.Bearbeiter
                               };
                if (element != null)
                    kEintrag.ID = element.ID;
                var action = element == null ? ElementAction.Insert : ElementAction.Update;
                InsertUpdateDelete(kEintrag, action);

                returnWert = kEintrag.ID;
            }
            return returnWert;
        }

        /// <summary>
        /// Builds unsaved helper entries (Id -1) for an invoice payment. The payment date falls
        /// back to now.
        /// </summary>
        public IEnumerable<KassenbuchEintragHilfsklasse> ErstelleKassenbuchEintraege(DokumentRechnung rechnung, Payment zahlung, bool istBezahlt)
        {
            var kassenbuchEintraege = new List<KassenbuchEintragHilfsklasse>();
            var aufteilung = DokumentRechner.Berechnung(rechnung);
            var datum = zahlung.Datum ?? DateTime.Now;
            var extraInfo = string.Empty;
            if (!string.IsNullOrEmpty(zahlung.Bemerkungen))
            {
                // Strips the prefix Strings.KASSENBUCH, ":" and Name from the remark. For example,
                // the prefix followed by ": note" adds a new line with "note" to the text, while a
                // remark made only of the prefix adds nothing.
                if (!string.IsNullOrEmpty(zahlung.Bemerkungen.Replace(Strings.KASSENBUCH + ":" + Name, string.Empty)))
                {
                    var bemerkung = zahlung.Bemerkungen.Replace(Strings.KASSENBUCH + ":" + Name + ": ", string.Empty);
                    if (!string.IsNullOrEmpty(bemerkung))
                    {
                        extraInfo = Environment.NewLine + bemerkung;
                    }
                }
            }

            // A split is written only when MwStList has more than one rate and more than one split
            // has both a nonzero net and a nonzero gross amount. Otherwise the whole payment
            // becomes a single entry.
            bool onlyOne = true;
            if (aufteilung.MwStList.Count > 1)
            {
                var anzahl = 0;
                foreach (var aufteilung1 in aufteilung.Aufteilungen)
                {
                    if (aufteilung1.NettoBetrag != 0 && aufteilung1.BruttoBetrag != 0)
                    {
                        anzahl ++;
                    }
                }

                if(anzahl > 1)
                    onlyOne = false;
            }

            if (onlyOne)
            {
                var eintrag = new KassenbuchEintrag()
                {
                    Ausgaben = 0,
                    Einnahmen = zahlung.Betrag,
                    Datum = datum,
                    Buchungstext = string.IsNullOrEmpty(rechnung.Betreff.Value) ? "Zahlung aus unbekannter Rechnung" : rechnung.Betreff.Value + extraInfo,
                    Umsatzsteuer = rechnung.Positionen[0].MwStProzent,
                    Nummer = NaechsteNummer,
                    KassenbuchKasse = this,
                    ID_KassenbuchKasse = ID,
                    Buchhaltungskonto = Buchhaltungskonto,
                    Bearbeiter = rechnung.Bearbeiter
                };
                kassenbuchEintraege.Add(new KassenbuchEintragHilfsklasse(-1, this, eintrag));
            }
            else
            {
                // A split is made only for a full payment of a paid invoice whose open amount
                // still equals its gross total. In any other case the method returns null rather
                // than an empty list.
                if (istBezahlt && rechnung.SummeBrutto == rechnung.OffeneBetrag && zahlung.Betrag == rechnung.SummeBrutto)
                {
                    var mwstZaehler = 1;
                    foreach (var item in aufteilung.Aufteilungen)
                    {
                        if (item.BruttoBetragGerundet > 0)
                        {
                            var eintrag = new KassenbuchEintrag()
                            {
                                Ausgaben = 0,
                                Einnahmen = item.BruttoBetragGerundet,
                                Datum = datum,
                                Buchungstext = (string.IsNullOrEmpty(rechnung.Betreff.Value) ? "Zahlung aus unbekannter Rechnung" : rechnung.Betreff.Value) + string.Format(", {0}{1}", Strings.MWSTSATZ, mwstZaehler) + extraInfo,
                                Umsatzsteuer = item.MwStSatz,
                                Nummer = NaechsteNummer,
                                KassenbuchKasse = this,
                                ID_KassenbuchKasse = ID,
                                Buchhaltungskonto = Buchhaltungskonto,
                                Bearbeiter = rechnung.Bearbeiter
                            };
                            kassenbuchEintraege.Add(new KassenbuchEintragHilfsklasse(-1, this, eintrag));
                        }

                        // Increments even for a skipped split, so the Strings.MWSTSATZ suffix
                        // follows the split's position. For example, if the second of three splits
                        // is zero, the texts end in 1 and 3.
                        mwstZaehler++;
                    }
                }
                else
                    kassenbuchEintraege = null;
            }

            return kassenbuchEintraege;
        }

        /// <summary>
        /// The existing row is looked up before the database call. The shared table is changed only
        /// after the DAL call returns, and the separately cached Kassenbucheintraege list is left
        /// unchanged.
        /// </summary>
        private void InsertUpdateDelete(KassenbuchEintrag element, ElementAction action)
        {
            var item = StaticTables.KassenbuchEintraege.Collection.FirstOrDefault(x => x.ID == element.ID);
            switch (action)
            {
                case ElementAction.Insert:
                    WelleNex.DbModel.DAL.KassenbuchEintrag.UpdateInsertDelete(element);
                    // Appended without checking for an existing row with the same ID.
                    StaticTables.KassenbuchEintraege.Collection.Add(element);
                    break;
                case ElementAction.Update:
                    WelleNex.DbModel.DAL.KassenbuchEintrag.UpdateInsertDelete(element);
                    // Replaces the old row at its own index so the table order is kept. If there
                    // is no old row, index stays at Count and the entry is appended.
                    var index = StaticTables.KassenbuchEintraege.Collection.Count;
                    if (item != null)
                    {
                        index = StaticTables.KassenbuchEintraege.Collection.IndexOf(item);
                        StaticTables.KassenbuchEintraege.Collection.RemoveAt(index);
                    }
                    StaticTables.KassenbuchEintraege.Collection.Insert(index, element);
                    break;
                case ElementAction.Delete:
                    WelleNex.DbModel.DAL.KassenbuchEintrag.Delete(element);
                    if (item != null)
                    {
                        var index2 = StaticTables.KassenbuchEintraege.Collection.IndexOf(item);
                        StaticTables.KassenbuchEintraege.Collection.RemoveAt(index2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Loads the stored register by ID and returns false if none is found. Otherwise it copies
        /// every readable and writable property of a database-supported type through the setters,
        /// so changed values raise PropertyChanged.
        /// </summary>
        public override bool Refresh()
        {
            var item = WelleNex.DbModel.DAL.KassenbuchKasse.GetOne(ID);
            if (item != null)
            {
                var properties = item.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var property in properties)
                {
                    // GetValue goes through the loaded object's getters. A stored counter of -1,
                    // or one with no timestamp, is therefore copied here as 1.
                    property.SetValue(this, property.GetValue(item));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the whole shared register table instead of this instance.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.KassenbuchKasse.Refresh();
        }

        public string NameUndKassePrefix
        {
            // A null Name gives just the prefix.
            get { return Strings.AUSGABEN_KASSENBUCH_PREFIX + Name; }
        }

        /// <summary>
        /// Stamps a missing timestamp so that NaechsteNummer starts returning the stored field.
        /// This change is not saved to the database.
        /// </summary>
        public void CHECK()
        {
            if(!NaechsteNummerTimeStamp.HasValue)
                NaechsteNummerTimeStamp = DateTime.Now;
        }
    }
}
