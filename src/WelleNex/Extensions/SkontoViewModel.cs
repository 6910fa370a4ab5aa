/*
 * Keeps a set of up to five cash-discount entries (Skonti) for a customer or an invoice document,
 * fills them from the defaults in the settings or from the SkontoZuweisung assignment table, and
 * writes them back. The caller sets CustomerId, DokumentId and SkontoAktiv, then calls
 * KundeAenderungDurchfuehren or DokumentAenderungDurchfuehren, which rebuild or overwrite Skonti
 * through StandardAlsSkontiSetzen and the assignment helpers. Speichern then persists the entries
 * and keeps the in-memory SkontoZuweisung collection in step with the database. An entry ID of 0
 * marks an entry that is not tied to an assignment, and Speichern writes such entries
 * unconditionally. Entries placed into Skonti by the default and assignment loaders forward their
 * property changes to this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelleNex.DbModel;
using DAL = WelleNex.DbModel.DAL;
using TableDescription = WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions
{
    public class SkontoViewModel : ViewModelBase
    {
        private int _customerId;
        private int _dokumentId;
        private bool _skontoAktiv;


        public SkontoViewModel()
        {
            Init();
        }

        public int DokumentId
        {
            get { return _dokumentId; }
            set
            {
                if (value == _dokumentId)
                {
                    return;
                }
                _dokumentId = value;
                OnPropertyChanged();
            }
        }

        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (_customerId == value)
                {
                    return;
                }
                _customerId = value;
                OnPropertyChanged();
            }
        }

        public bool SkontoAktiv
        {
            get { return _skontoAktiv; }
            set
            {
                if (value.Equals(_skontoAktiv) == true)
                {
                    return;
                }
                _skontoAktiv = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Replaced as a whole by StandardAlsSkontiSetzen; the other loaders remove, insert or
        /// overwrite entries inside the current instance.
        /// </summary>
        private ObservableCollection<TableDescription.Skonto> _skonti;

        public ObservableCollection<TableDescription.Skonto> Skonti 
        {
            get { return _skonti; }
            private set
            {
                // Reference comparison, so assigning a new collection always raises the change
                // even when its content is equal.
                if (Equals(value, _skonti))
                {
                    return;
                }
                _skonti = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Five sample entries with ID -1, so the designer shows data without touching
        /// StaticTables.
        /// </summary>
        protected override void InitDesigner()
        {
            Skonti = new ObservableCollection<TableDescription.Skonto>
            {
                new TableDescription.Skonto(-1, true, 2, 9.0M),
                new TableDescription.Skonto(-1, true, 4, 7.0M),
                new TableDescription.Skonto(-1, true, 6, 5.0M),
                new TableDescription.Skonto(-1, true, 8, 3.0M),
                new TableDescription.Skonto(-1, true, 10, 1.0M),
            };
        }

        #region Verweis
        /// <summary>
        /// Rebuilds Skonti from the defaults and then, when the customer is set and has discounts
        /// enabled, lays the customer's assigned discounts over them at their stored Index.
        /// </summary>
        public void KundeAenderungDurchfuehren()
        {
            if (CustomerId > 0 && SkontoAktiv == true)
            {
                StandardAlsSkontiSetzen(ruecksetzen: false); //es kommt auch auf den Dokumenttyp an
                // Materialised once so the Any check and the loop below use the same snapshot.
                var verweise = StaticTables.SkontoZuweisung.Collection.Where(weisung => weisung.ID_Customer == CustomerId).ToList();


                // With no customer assignment, the defaults get ID 0 so that Speichern writes them
                // for this customer.
                if (!verweise.Any()) //es wurden keine Überschriebenen skonti gefunden -> die Standardskonti werden geladen
                {
                    foreach (var skonto in Skonti)
                    {
                        skonto.ID = 0;
                    }
                    return;
                }

                ///Überschriebene Werte werden gelöscht und durch die Überschriebenen ersetzt
                foreach (var weisung in verweise)
                {
                    var skonto = StaticTables.Skonto.Collection.FirstOrDefault(x => x.ID == weisung.ID_Skonto);
                    if (skonto == null)
                        continue;

                    // Replacing at Index keeps the position: with five entries and Index 2, entry
                    // 2 is removed and the copy is inserted at 2. With Index 7 nothing is removed,
                    // Count stays 5 and the copy is not inserted.
                    if (Skonti.Count > weisung.Index)
                    {
                        Skonti.RemoveAt(weisung.Index);
                    }
                    var neueSkonto = new TableDescription.Skonto(skonto, true);
                    // Weak subscription with an empty property name, so any change on the copy
                    // raises a change on this view model.
                    PropertyChangedEventManager.AddHandler(neueSkonto, (sender, args) => OnPropertyChanged(), "");
                    if (Skonti.Count < 5)
                    {
                        Skonti.Insert(weisung.Index, neueSkonto);
                    }

                }

                //alle Werte, ID von skontiTMP werden auf 0 gesetzt
                foreach (var skonto in Skonti)
                {
                    // Entries whose ID is not assigned to this customer (the remaining defaults)
                    // get ID 0, so Speichern writes them for this customer.
                    var weisungen = StaticTables.SkontoZuweisung.Collection.FirstOrDefault(x => x.ID_Skonto == skonto.ID && x.ID_Customer == CustomerId);
                    if (weisungen == null)
                    {
                        skonto.ID = 0;
                    }
                }

            }
            else
            {
                // Customer unset or discounts disabled: plain defaults, all with ID 0.
                StandardAlsSkontiSetzen(ruecksetzen: false);
                foreach (var skonto in Skonti)
                {
                    skonto.ID = 0;
                }
            }
        }

        /// <summary>
        /// Overwrites percent, days and active flag of the current entries with the defaults in
        /// place; IDs stay as they are. Does nothing unless a customer is set and has discounts
        /// enabled.
        /// </summary>
        public void KundeAufStandardZuruecksetzen()
        {
            if (CustomerId > 0 && SkontoAktiv == true)
            {
                StandardAlsSkontiSetzen(ruecksetzen: true);//es kommt auch auf den Dokumenttyp an    
            }
        }

        /// <summary>
        /// Chooses the source for a document's discounts. For DokumentId &gt; 0: without
        /// customerLaden, the document's assignments are used if any exist; otherwise the defaults
        /// are used, switched inactive. With customerLaden, the customer's values are tried first.
        /// For DokumentId &lt;= 0 only the customer's values or the defaults apply.
        /// </summary>
        public void DokumentAenderungDurchfuehren(bool customerLaden = false)
        {
            if (DokumentId > 0) //DummyDokumentID = 0
            {
                var dokZuweisungen = StaticTables.SkontoZuweisung.Collection.Where(x => x.ID_DokumentRechnung == DokumentId).ToList(); // Liste der Skonti des neuen Dokuments
                // Example: customerLaden false and two assignments for the document give
                // anyVerweisDokSkonto true and anyVerweisCustomer false. With no assignments it is
                // the reverse, and the method returns early.
                var anyVerweisDokSkonto = dokZuweisungen.Any() && customerLaden == false;   // gibt es einen Verweis auf die Skonti des Dokuments in der Tabelle SkontoZuweisung?

                var anyVerweisCustomer = !dokZuweisungen.Any() && customerLaden == false;
                if (anyVerweisCustomer) //es gibt keine Skontodaten in der Tabelle
                {
                    DokumentStandardSetzen(aktivFalse: true);
                    return;
                }
                // Only reachable with customerLaden true or with document assignments present;
                // true only for a set customer with discounts enabled.
                if (SkontoKundenSpezifischLaden(customerLaden))
                {
                    if (!ErhalteSkontoVonKunden())
                    {
                        // The customer's values did not fit (count mismatch), so the document's
                        // own assignments or the defaults are used.
                        if (dokZuweisungen.Any())
                        {
                            DokumentZuweisungSetzen(dokZuweisungen);
                        }
                        else
                        {
                            DokumentStandardSetzen();
                        }
                    }
                }
                else
                {
                    // With customerLaden true but the customer not discount-enabled, this is false
                    // even if the document has assignments, so the defaults are loaded.
                    if (anyVerweisDokSkonto)
                    {
                        DokumentZuweisungSetzen(dokZuweisungen);
                    }
                    else
                    {
                        DokumentStandardSetzen();
                    }
                }
            }
            else
            {
                if (SkontoKundenSpezifischLaden(customerLaden))
                {
                    if (!ErhalteSkontoVonKunden())
                    {
                        DokumentStandardSetzen();
                    }
                }
                else
                {
                    DokumentStandardSetzen();
                }
            }
        }

        ///setzt die Skonti des Kunden
        /// <returns>true, wenn es einen Verweis gibt -> Skonti aus Kundenskonti</returns>
        private bool ErhalteSkontoVonKunden()
        {
            // Copies the discounts assigned to the customer into the current entries by position.
            // Missing Skonto records are skipped and assignment Index is ignored.
            var verweise = StaticTables.SkontoZuweisung.Collection.Where(x => x.ID_Customer == CustomerId); //sind verweise vorhanden?

            var skontis = new List<TableDescription.Skonto>();
            foreach (var verweis in verweise)
            {
                var skonto = StaticTables.Skonto.Collection.FirstOrDefault(x => x.ID == verweis.ID_Skonto);
                if (skonto == null)
                    continue;
                skontis.Add(new TableDescription.Skonto(skonto, true));
            }

            // Applies only if the found count equals the current count, e.g. five assignments for
            // five entries; otherwise Skonti is left untouched and false is returned.
            if (Skonti.Count != skontis.Count)
                return false;

            // Sorted ascending by percent: values 9, 1, 5, 3, 7 put 1 % into Skonti[0] and 9 %
            // into Skonti[4]. Entry IDs are not changed.
            var skontisSorted = skontis.OrderBy(x => x.Prozent).ToList();
            for (int i = 0; i < Skonti.Count; i++)
            {
                Skonti[i].Prozent = skontisSorted[i].Prozent;
                Skonti[i].Tage = skontisSorted[i].Tage;
                Skonti[i].Aktiv = skontisSorted[i].Aktiv;
                Skonti[i].Ruecksetzen = true;
            }
            return true;
        }

        /// <summary>
        /// gibt an ober skonti mit der id des ausgewählten kunden geladen werden müssen Create
        /// </summary>
        /// <param name="customerLaden">Endet das Laden der Skontivorgaben des ausgewählten Kunden im create?</param>
        private bool SkontoKundenSpezifischLaden(bool customerLaden)
        {
            // True only when customerLaden is set, CustomerId > 0 and, after the refresh below,
            // SkontoAktiv is true.
            var skontoKundenSpezifischLaden = customerLaden && CustomerId > 0;
            if (skontoKundenSpezifischLaden)
            {
                var customer = StaticTables.Customers.Collection.FirstOrDefault(x => x.ID == CustomerId);
                if (customer != null)
                {
                    // Writes the backing fields directly, so no property change is raised; if the
                    // customer is not found, the current SkontoAktiv is used.
                    _customerId = customer.ID;
                    _skontoAktiv = customer.SkontoAktiv;
                }
                skontoKundenSpezifischLaden = SkontoAktiv;
            }
            return skontoKundenSpezifischLaden;
        }

        /// <summary>
        /// Standardeinstellungen laden
        /// </summary>
        private void DokumentStandardSetzen(bool aktivFalse = false)
        {
            //lade die Werte aus den Einstellungen
            StandardAlsSkontiSetzen();
            // Every default gets ID 0; with aktivFalse all entries are also switched off, which is
            // used when a document has no assignments.
            foreach (var skonto in Skonti)
            {
                skonto.ID = 0;
                //Wenn es nichts gibt wird der Skonto auf Aktiv = false gesetzt
                if (aktivFalse)
                {
                    skonto.Aktiv = false;
                }
            }
        }

        /// <summary>
        /// Lays the document's assignments over the current Skonti by Index, with the same
        /// remove-and-insert rules as in KundeAenderungDurchfuehren. It does not reload the
        /// defaults first.
        /// </summary>
        private void DokumentZuweisungSetzen(IEnumerable<TableDescription.SkontoZuweisung> dokZuweisungen)
        {
            foreach (var weisung in dokZuweisungen)
            {
                var skonto = StaticTables.Skonto.Collection.FirstOrDefault(x => x.ID == weisung.ID_Skonto);
                if (skonto == null)
                    continue;

                if (Skonti.Count > weisung.Index)
                {
                    Skonti.RemoveAt(weisung.Index);
                }
                var neueSkonto = new TableDescription.Skonto(skonto, true);
                PropertyChangedEventManager.AddHandler(neueSkonto, (sender, args) => OnPropertyChanged(), "");

                if (Skonti.Count < 5)
                {
                    Skonti.Insert(weisung.Index, neueSkonto);
                }

            }

            //fehlende ID=0 setzen
            foreach (var skonto in Skonti)
            {
                // Entries not assigned to this document get ID 0 and so are written for it by
                // Speichern.
                var weisungen = StaticTables.SkontoZuweisung.Collection.FirstOrDefault(x => x.ID_Skonto == skonto.ID && x.ID_DokumentRechnung == DokumentId);
                if (weisungen == null)
                {
                    skonto.ID = 0;
                }
            }
        }

        #endregion Verweis Ende

        /// <summary>
        /// Property setters are used so bindings see the reset, then default discounts are loaded.
        /// </summary>
        protected override void InitProduction()
        {
            //setze die werte auf default
            CustomerId = 0;
            DokumentId = 0;
            StandardAlsSkontiSetzen();
        }

        /// <summary>
        /// One line per active entry, formatted with the print-template setting and joined with
        /// "\n"; with no active entry the result is an empty string.
        /// </summary>
        public string GetLlString(decimal betrag, DateTime? datum)
        {
            return string.Join("\n", Skonti
               .Where(x => x.Aktiv)
                   .Select(x => x.ToString(betrag, datum, WelleNex.Einstellungen.Settings.Instance.SkontoDarstellungDruckvorlage) ) );
        }

        private void StandardAlsSkontiSetzen(bool ruecksetzen = false)
        {
            // Always five defaults, so the in-place branch below requires Skonti to hold at most
            // five entries.
            var skonti = HoleStandardSkonto().ToList();
            if (ruecksetzen)
            {
                for (var i = 0; i < Skonti.Count; i++)
                {
                    Skonti[i].Prozent = skonti[i].Prozent;
                    Skonti[i].Tage = skonti[i].Tage;
                    Skonti[i].Aktiv = skonti[i].Aktiv;
                    Skonti[i].Ruecksetzen = true;
                }
            }
            else
            {
                // New collection with Ruecksetzen false; the setter raises the Skonti change.
                Skonti = new ObservableCollection<TableDescription.Skonto>();
                foreach (var skonto in skonti)
                {
                    skonto.Ruecksetzen = false;
                    Skonti.Add(skonto);
                }
            }
        }

        private IEnumerable<TableDescription.Skonto> HoleStandardSkonto()
        {
            // Each default is a copy of the record whose ID is configured as Skonto1Id to
            // Skonto5Id. SingleOrDefault throws if two records share that ID.
            var skonti = new ObservableCollection<TableDescription.Skonto>
                {
                    new TableDescription.Skonto(StaticTables.Skonto.Collection.SingleOrDefault(skonto => skonto.ID == Einstellungen.Settings.Instance.Skonto1Id), true),
                    new TableDescription.Skonto(StaticTables.Skonto.Collection.SingleOrDefault(skonto => skonto.ID == Einstellungen.Settings.Instance.Skonto2Id), true),
                    new TableDescription.Skonto(StaticTables.Skonto.Collection.SingleOrDefault(skonto => skonto.ID == Einstellungen.Settings.Instance.Skonto3Id), true),
                    new TableDescription.Skonto(StaticTables.Skonto.Collection.SingleOrDefault(skonto => skonto.ID == Einstellungen.Settings.Instance.Skonto4Id), true),
                    new TableDescription.Skonto(StaticTables.Skonto.Collection.SingleOrDefault(skonto => skonto.ID == Einstellungen.Settings.Instance.Skonto5Id), true)
                };
            foreach (var t in skonti)
            {
                var skonto = t;
                // The local copy gives each lambda its own variable; changes on any default entry
                // raise a change on this view model.
                PropertyChangedEventManager.AddHandler(skonto, (sender, args) => OnPropertyChanged(), "");
            }
            return skonti;
        }

        /// <summary>
        /// Persists each entry that is new (ID 0) or edited, then replaces the assignment stored
        /// for that position.
        /// </summary>
        public void Speichern()
        {
            for (var i = 0; i < Skonti.Count; i++)
            {
                // Unedited entries that already have their own ID are left alone, including their
                // assignment.
                if (Skonti[i].Bearbeitet == false && Skonti[i].ID != 0)
                {
                    continue;
                }
                if (Skonti[i].ID == 0)
                {
                    DAL.Skonto.UpdateInsertDelete(Skonti[i]);
                }
                else
                {
                    // If the record is no longer in StaticTables, the entry and its assignment are
                    // skipped.
                    var skonto = StaticTables.Skonto.Collection.FirstOrDefault(x => x.ID == Skonti[i].ID);
                    if (skonto == null)
                        continue;
                    skonto.Aktiv = Skonti[i].Aktiv;
                    DAL.Skonto.UpdateInsertDelete(Skonti[i]);
                }

                // Built after the write call, so it takes whatever ID the entry holds then.
                // Customer-level rows carry the customer with document 0; document rows carry
                // customer 0.
                var zuweisung = new TableDescription.SkontoZuweisung
                {
                    ID_Skonto = Skonti[i].ID,
                    ID_Customer = _dokumentId == 0 ? _customerId : 0,
                    ID_DokumentRechnung = _dokumentId,
                    Index = i,
                    Aktiv = Skonti[i].Aktiv
                };

                //SkontoZuweisung Eintrag prüfen.  //wenn vorhanden den Eintrag löschen und neu hinzufügen
                TableDescription.SkontoZuweisung zweisung;
                // The old row is matched by position: for customers by Index, customer and
                // document 0, for documents by Index and document.
                if (_dokumentId == 0)
                {
                    zweisung = StaticTables.SkontoZuweisung.Collection.FirstOrDefault(x => x.Index == zuweisung.Index && zuweisung.ID_Customer == x.ID_Customer && x.ID_DokumentRechnung == 0);
                }
                else
                {
                    zweisung = StaticTables.SkontoZuweisung.Collection.FirstOrDefault(x => x.Index == zuweisung.Index && zuweisung.ID_DokumentRechnung == x.ID_DokumentRechnung);
                }

                // Removed from both the database and the cache, so the next lookup does not find a
                // stale row.
                if (zweisung != null)
                {
                    DAL.SkontoZuweisung.Delete(zweisung);
                    StaticTables.SkontoZuweisung.Collection.Remove(zweisung);
                }


                // The database write and the cache update happen together, so later loaders see
                // the new assignment without reloading.
                DAL.SkontoZuweisung.UpdateInsertDelete(zuweisung);
                StaticTables.SkontoZuweisung.Collection.Add(zuweisung);
            }
        }
    }
}
