/*
 * Filters the rows of a TableHandler's cached collection by a search text and shows the result in
 * a view supplied by a subclass. The subclass provides the view's controls and the database write;
 * Load wires the controls once and subscribes to the source collection, after which each burst of
 * source changes queues a single filter run on the dispatcher at background priority. Typed
 * searches filter a snapshot on a worker thread, and the counter _suchNummer discards a result
 * once a newer search or filter run has started. Collection is replaced rather than edited on each
 * run and raises PropertyChanged so bindings pick up the new list. DoInsertUpdateDelete writes to
 * the database first and then patches the cached collection by reference or ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Such- und Filterhilfe einer Liste über den Zwischenspeicher einer Tabelle (TableHandler):
    /// der Suchtext filtert die Zeilen (Collection), der Zähler zeigt die Anzahl, Aktualisieren lädt neu.
    /// Speichern, Ändern und Löschen gehen über DoInsertUpdateDelete, das den Zwischenspeicher nachführt.
    /// </summary>
    public abstract class ListHelperClass<T> : INotifyPropertyChanged where T : DbModelBase
    {
        #region Felder

        private readonly TableHandler<T> _tableHandler;
        /// <summary>
        /// Filled once in the constructor; for example, a property named IDCustomer or _Temp, or
        /// one of type bool, is never searched.
        /// </summary>
        private readonly PropertyInfo[] _suchEigenschaften;
        private ObservableCollection<T> _collection = new ObservableCollection<T>();
        /// <summary>
        /// Makes sure Load attaches its handlers only on the first call.
        /// </summary>
        private bool _verbunden;
        /// <summary>
        /// Set while a background filter run is queued; a direct call to Filtern clears it, which
        /// cancels the queued run.
        /// </summary>
        private bool _filternAusstehend;
        /// <summary>
        /// Incremented by every filter run and search; a search shows its result only if no run
        /// started after it.
        /// </summary>
        private int _suchNummer;

        #endregion

        #region Konstruktor

        protected ListHelperClass(TableHandler<T> tableHandler)
        {
            _tableHandler = tableHandler;
            // Durchsucht werden die gespeicherten Felder (lesbar und schreibbar) mit einfachem Typ, ohne IDs
            _suchEigenschaften = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                            && !p.Name.StartsWith("ID", StringComparison.Ordinal) && !p.Name.StartsWith("_", StringComparison.Ordinal)
                            && IstDurchsuchbarerTyp(p.PropertyType))
                .ToArray();
        }

        #endregion

        #region Eigenschaften

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die Ansicht, deren Steuerelemente die Get...-Methoden liefern.
        /// </summary>
        public object Instance { protected get; set; }

        /// <summary>
        /// Die Zeilen, die der aktuelle Suchtext übrig lässt.
        /// </summary>
        public ObservableCollection<T> Collection
        {
            get { return _collection; }
            private set
            {
                _collection = value;
                // Raising PropertyChanged is what makes a bound list switch to the new collection,
                // since the list is replaced rather than edited.
                OnPropertyChanged("Collection");
            }
        }

        #endregion

        #region Steuerelemente der Ansicht

        protected abstract Button GetRefreshButton();

        protected abstract TextBox GetSearchTextBox();

        protected abstract Button GetSearchButton();

        protected abstract WelleNexListView GetListView();

        protected abstract TextBlock GetCounterTextBlock();

        protected abstract ProgressBar GetProgressBar();

        /// <summary>
        /// Schreibt das Element in die Datenbank (DAL).
        /// </summary>
        protected abstract void InsertUpdateDelete(T element, ElementAction action, T oldElement = null);

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Verbindet die Steuerelemente (einmalig) und zeigt die Zeilen an.
        /// </summary>
        public void Load()
        {
            if (!_verbunden)
            {
                _verbunden = true;

                var aktualisieren = GetRefreshButton();
                if (aktualisieren != null)
                {
                    aktualisieren.Click += (sender, args) => Refresh();
                }

                var suchen = GetSearchButton();
                if (suchen != null)
                {
                    suchen.Click += (sender, args) => Suchen();
                }

                var suchText = GetSearchTextBox();
                if (suchText != null)
                {
                    if (suchen == null)
                    {
                        // ohne Suchknopf wird bei jeder Eingabe gesucht
                        suchText.TextChanged += (sender, args) => Suchen();
                    }
                    else
                    {
                        // With a search button, the text box searches only when Enter is pressed.
                        suchText.KeyDown += (sender, args) =>
                        {
                            if (args.Key == Key.Enter)
                            {
                                Suchen();
                            }
                        };
                    }
                }

                // Every change of the cached table, including those made by Refresh and
                // DoInsertUpdateDelete, queues a filter run through QuelleGeaendert.
                _tableHandler.Collection.CollectionChanged += QuelleGeaendert;

                // Gemerkte Spaltenreihenfolge (ColumnOrder über PropertyState) herstellen, Verschiebungen mitschreiben
                var liste = GetListView();
                if (liste != null && liste.View is GridView)
                {
                    liste.OrderColumns();
                    ((GridView)liste.View).Columns.CollectionChanged += liste.ColumnOrderChanged;
                }
            }
            // Runs on every call, so a second Load only filters again.
            Filtern();
        }

        /// <summary>
        /// Lädt die Tabelle neu aus der Datenbank und filtert erneut.
        /// </summary>
        public void Refresh()
        {
            // The reload raises source events that queue a run; the direct Filtern below clears
            // _filternAusstehend, so the queued run does nothing.
            _tableHandler.Refresh(RefreshArt.Erzwingen);
            Filtern();
        }

        /// <summary>
        /// Speichert, ändert oder löscht das Element und führt den Zwischenspeicher und die Liste nach.
        /// </summary>
        /// <param name="element">das neue bzw. zu löschende Element</param>
        /// <param name="action">Einfügen, Ändern oder Löschen</param>
        /// <param name="oldElement">bei Änderungen das bisherige Element der Liste, das ersetzt wird</param>
        public void DoInsertUpdateDelete(T element, ElementAction action, T oldElement = null)
        {
            if (element == null)
            {
                // A null element writes nothing and does not filter.
                return;
            }

            // The database write comes first; if it throws, the cache and the list stay unchanged.
            InsertUpdateDelete(element, action, oldElement);

            var quelle = _tableHandler.Collection;
            switch (action)
            {
                case ElementAction.Insert:
                    // The reference check keeps a row from appearing twice if the object is
                    // already in the cache.
                    if (!quelle.Contains(element))
                    {
                        quelle.Add(element);
                    }
                    break;
                case ElementAction.Update:
                    if (!quelle.Contains(element))
                    {
                        // The row to replace is oldElement if it is still cached, otherwise the
                        // row with the same positive ID; e.g. an element with ID 7 replaces the
                        // cached row with ID 7, while an unsaved element with ID 0 matches nothing
                        // and is appended.
                        var bisher = oldElement != null && quelle.Contains(oldElement)
                            ? oldElement
                            : quelle.FirstOrDefault(x => element.ID > 0 && x.ID == element.ID);
                        if (bisher != null)
                        {
                            // Assigning by index replaces the row in place, so it keeps its
                            // position.
                            quelle[quelle.IndexOf(bisher)] = element;
                        }
                        else
                        {
                            quelle.Add(element);
                        }
                    }
                    break;
                case ElementAction.Delete:
                    // ToList copies the matches first, because removing from the collection while
                    // enumerating it would throw; every row with the same positive ID is removed,
                    // not only the identical object.
                    foreach (var geloescht in quelle.Where(x => ReferenceEquals(x, element) || (element.ID > 0 && x.ID == element.ID)).ToList())
                    {
                        quelle.Remove(geloescht);
                    }
                    break;
            }
            // Filtered directly so the list is current when the method returns, without waiting
            // for the queued run.
            Filtern();
        }

        #endregion

        #region Filtern

        private void QuelleGeaendert(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_filternAusstehend)
            {
                // A run is already queued, so further changes fold into it.
                return;
            }
            _filternAusstehend = true;

            // viele Einzeländerungen (z.B. beim Neuladen) werden zu einem Filterlauf zusammengefasst
            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher == null)
            {
                // Without an application dispatcher, each change filters at once.
                Filtern();
                return;
            }
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // Skipped if Filtern ran in the meantime and cleared the flag.
                if (_filternAusstehend)
                {
                    Filtern();
                }
            }));
        }

        /// <summary>
        /// Filtert sofort (nach Änderungen der Daten).
        /// </summary>
        private void Filtern()
        {
            _filternAusstehend = false;
            // Incrementing makes any background search still running drop its result.
            _suchNummer++;
            // Filters a copy of the source on the calling thread.
            Anzeigen(Filtere(_tableHandler.Collection.ToList(), Suchbegriffe()));
        }

        /// <summary>
        /// Filtert im Hintergrund (nach Eingabe eines Suchtextes); eine neuere Suche verwirft die ältere.
        /// </summary>
        private async void Suchen()
        {
            // Source, terms and number are taken on the UI thread, so the worker thread reads
            // neither the collection nor the text box.
            var nummer = ++_suchNummer;
            var quelle = _tableHandler.Collection.ToList();
            var begriffe = Suchbegriffe();

            var fortschritt = GetProgressBar();
            if (fortschritt != null)
            {
                fortschritt.IsIndeterminate = true;
                fortschritt.Visibility = Visibility.Visible;
            }

            var ergebnis = await Task.Run(() => Filtere(quelle, begriffe));
            // A newer search or filter run started meanwhile: this result is dropped, and the
            // progress bar is left for the newer run to hide.
            if (nummer != _suchNummer)
            {
                return;
            }
            Anzeigen(ergebnis);
        }

        private void Anzeigen(List<T> ergebnis)
        {
            var listView = GetListView();
            var ausgewaehlt = listView != null ? listView.SelectedItem as T : null;

            // A new collection each time, so the view never sees a half-filled list.
            Collection = new ObservableCollection<T>(ergebnis);

            var fortschritt = GetProgressBar();
            if (fortschritt != null)
            {
                fortschritt.IsIndeterminate = false;
                fortschritt.Visibility = Visibility.Collapsed;
            }

            var zaehler = GetCounterTextBlock();
            if (zaehler != null)
            {
                // E.g. "12 / 340": rows that match, over all rows in the cache.
                zaehler.Text = string.Format(CultureInfo.CurrentCulture, "{0} / {1}", ergebnis.Count, _tableHandler.Collection.Count);
            }

            // nach dem Neuladen sind es neue Objekte: dieselbe Zeile (gleiche ID) wieder auswählen
            if (listView != null && ausgewaehlt != null && ausgewaehlt.ID > 0 && !listView.Items.Contains(ausgewaehlt))
            {
                // Looks among the new items for the row with the selected row's ID.
                var gleiche = listView.Items.OfType<T>().FirstOrDefault(x => x.ID == ausgewaehlt.ID);
                if (gleiche != null)
                {
                    listView.SelectedItem = gleiche;
                }
            }
        }

        private string[] Suchbegriffe()
        {
            var suchText = GetSearchTextBox();
            if (suchText == null || string.IsNullOrWhiteSpace(suchText.Text))
            {
                return new string[0];
            }
            // Splits at spaces and tabs and drops empty parts; e.g. "Müller  Berlin" gives two
            // terms.
            return suchText.Text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Jeder Suchbegriff muss in einem der Felder vorkommen (Groß-/Kleinschreibung egal).
        /// </summary>
        private List<T> Filtere(List<T> quelle, string[] begriffe)
        {
            if (begriffe.Length == 0)
            {
                // With no terms the source list itself is returned, not a copy.
                return quelle;
            }
            // All terms must match, each in any property: "Müller Berlin" keeps a row only if some
            // field contains "Müller" and some field, the same or another, contains "Berlin".
            return quelle.Where(element => begriffe.All(begriff => _suchEigenschaften.Any(eigenschaft => Enthaelt(eigenschaft.GetValue(element), begriff)))).ToList();
        }

        private static bool Enthaelt(object wert, string begriff)
        {
            if (wert == null)
            {
                return false;
            }
            // Dates are matched in the culture's short date form without the time; other values
            // use their culture-dependent text, so decimals carry the culture's decimal separator.
            var text = wert is DateTime ? ((DateTime)wert).ToString("d", CultureInfo.CurrentCulture) : Convert.ToString(wert, CultureInfo.CurrentCulture);
            return text != null && text.IndexOf(begriff, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private static bool IstDurchsuchbarerTyp(Type typ)
        {
            // A nullable type counts as its underlying type, e.g. int? as int.
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            return typ == typeof(string) || typ == typeof(NumberString) || typ == typeof(int) || typ == typeof(decimal) || typ == typeof(DateTime);
        }

        #endregion

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the call working even if the last handler unsubscribes between
            // the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
