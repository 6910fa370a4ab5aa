/*
 * A view model for creating or editing one Ansprechpartner and keeping two lists of them in step:
 * AnsprechpartnerCollection and StaticTables.Ansprechpartner.Collection. An existing entry (ID
 * above 0) is edited on a clone. Only Aktualisieren passes the clone to
 * DbModel.DAL.Ansprechpartner.UpdateInsertDelete and swaps it in for the original in both lists.
 * An entry with ID 0 is passed on and added by Hinzufuegen. Every command ends by raising
 * SwitchToList, including Abbrechen, which simply drops the edit.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
#endregion

namespace WelleNex.Data
{
    public class AnsprechpartnerData : ViewModelBase
    {
        #region private Properties

        private Ansprechpartner _ansprechpartner;

        private ObservableCollection<Ansprechpartner> _ansprechpartnerCollection;

        /// <summary>
        /// Holds the untouched original of the entry being edited; it stays set even after a later
        /// assignment of a new entry.
        /// </summary>
        private Ansprechpartner _realAnsprechpartner;

        #endregion

        #region public properties

        public ObservableCollection<Ansprechpartner> AnsprechpartnerCollection
        {
            get { return _ansprechpartnerCollection; }
            set
            {
                if (Equals(value, _ansprechpartnerCollection)) return;
                _ansprechpartnerCollection = value;
                OnPropertyChanged("AnsprechpartnerCollection");
            }
        }

        public ICommand Hinzufuegen { get; private set; }
        public ICommand Abbrechen { get; private set; }
        public ICommand Aktualisieren { get; private set; }

        public Ansprechpartner Ansprechpartner
        {
            get { return _ansprechpartner; }
            set
            {
                if (Equals(value, _ansprechpartner)) return;
                // The value must not be null unless the current one is null too, because ID is
                // read right after the equality check. Editing a clone leaves the listed object
                // unchanged until Aktualisieren, so Abbrechen needs no undo.
                if (value.ID > 0)
                {
                    _realAnsprechpartner = value;
                    _ansprechpartner = (Ansprechpartner) _realAnsprechpartner.Clone();
                }
                else
                {
                    _ansprechpartner = value;
                }
                OnPropertyChanged("Ansprechpartner");
            }
        }

        #endregion

        #region Constructor

        public AnsprechpartnerData()
        {
            Init();
            // Command availability follows the ID: Hinzufuegen is enabled only for ID 0, and
            // Aktualisieren only for a non-zero ID with an original on hand.
            Hinzufuegen = new RelayCommand(HinzufuegenExecute, HinzufuegenCanExecute);
            Aktualisieren = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            Abbrechen = new RelayCommand(AbbrechenExecute);
        }

        #endregion

        protected override void InitDesigner()
        {
            AnsprechpartnerCollection = new ObservableCollection<Ansprechpartner>
                                            {
                                                new Ansprechpartner
                                                    {
                                                        Adresse = "Adresse",
                                                        Vorname = "Vorname",
                                                        Funktion = "Funktion",
                                                        Email = "Email",
                                                        Firma = "Firma",
                                                        Mobil = "Mobil"
                                                    }
                                            };
            Ansprechpartner = new Ansprechpartner
                                  {
                                      Adresse = "Adresse",
                                      Vorname = "Vorname",
                                      Funktion = "Funktion",
                                      Email = "Email",
                                      Firma = "Firma",
                                      Mobil = "Mobil"
                                  };
        }

        
        protected override void InitProduction()
        {
        }

        public event EventHandler SwitchToList;

        private void OnSwitchToList()
        {
            // Copying the handler first keeps the null check and the call on the same delegate if
            // a subscriber leaves in between.
            EventHandler handler = SwitchToList;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region Buttonaktionen

        private void AbbrechenExecute(object o)
        {
            OnSwitchToList();
        }

        private bool AktualisierenCanExecute(object o)
        {
            return _realAnsprechpartner != null && Ansprechpartner != null && Ansprechpartner.ID != 0;
        }

        private void AktualisierenExecute(object o)
        {
            // The edited clone is written first, then the original is removed from both lists and
            // the clone added, so the edited entry moves to the end of AnsprechpartnerCollection.
            // Both lists are used without null checks, so AnsprechpartnerCollection must be
            // assigned before either command runs.
            DbModel.DAL.Ansprechpartner.UpdateInsertDelete(Ansprechpartner);
            AnsprechpartnerCollection.Remove(_realAnsprechpartner);
            StaticTables.Ansprechpartner.Collection.Remove(_realAnsprechpartner);
            AnsprechpartnerCollection.Add(Ansprechpartner);
            StaticTables.Ansprechpartner.Collection.Add(Ansprechpartner);
            OnSwitchToList();
        }

        private bool HinzufuegenCanExecute(object o)
        {
            return Ansprechpartner != null && Ansprechpartner.ID == 0;
        }

        private void HinzufuegenExecute(object o)
        {
            // The same object goes into both lists, so later edits to it show in each of them.
            DbModel.DAL.Ansprechpartner.UpdateInsertDelete(Ansprechpartner);
            AnsprechpartnerCollection.Add(Ansprechpartner);
            StaticTables.Ansprechpartner.Collection.Add(Ansprechpartner);
            OnSwitchToList();
        }

        #endregion
    }
}
