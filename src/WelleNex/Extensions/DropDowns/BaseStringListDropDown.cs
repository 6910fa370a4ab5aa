using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Basis der Auswahllisten über die Tabelle List: zeigt die Einträge eines Abschnitts (Section) in einer ComboBox,
    /// daneben ein Knopf zum Bearbeiten der Liste. Ändert sich die Tabelle, wird die Auswahl neu gefüllt.
    /// Die Oberfläche entsteht hier im Code, damit die abgeleiteten Auswahllisten eigene (leere) XAML-Dateien haben können.
    /// </summary>
    public class BaseStringListDropDown : UserControl
    {
        #region Felder

        private readonly string _section;

        /// <summary>Die angezeigten Einträge.</summary>
        protected readonly ObservableCollection<List> items = new ObservableCollection<List>();

        #endregion

        #region Konstruktor

        public BaseStringListDropDown(string section)
        {
            _section = section;

            ComboBox = new ComboBox
            {
                ItemsSource = items,
                DisplayMemberPath = "Val",
                VerticalContentAlignment = VerticalAlignment.Center
            };
            ButtonList = new Button
            {
                Content = "...",
                MinWidth = 24,
                Margin = new Thickness(2, 0, 0, 0),
                ToolTip = "Liste bearbeiten"
            };
            var panel = new DockPanel();
            DockPanel.SetDock(ButtonList, Dock.Right);
            panel.Children.Add(ButtonList);
            panel.Children.Add(ComboBox);
            Content = panel;

            ComboBox.SelectionChanged += ComboBox_SelectionChanged;

            if (!CommonCode.IsDesignerMode())
            {
                CollectionChangedEventManager.AddHandler(StaticTables.Lists.Collection, Lists_CollectionChanged);
                // Nicht über die virtuelle Methode: abgeleitete Listen ergänzen ihre Einträge erst im eigenen Konstruktor.
                Fuellen();
            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>Der Knopf zum Bearbeiten der Liste.</summary>
        public Button ButtonList { get; private set; }

        /// <summary>Die Auswahl.</summary>
        public ComboBox ComboBox { get; private set; }

        /// <summary>Die angezeigten Einträge.</summary>
        public ObservableCollection<List> Items
        {
            get { return items; }
        }

        /// <summary>Wird bei jeder Änderung der Auswahl ausgeführt (Parameter: der gewählte Eintrag).</summary>
        public ICommand SelectionChangedCommand { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Bindet den Text der Auswahl an eine Eigenschaft des DataContext: frei eingebbar, die Einträge der Liste
        /// als Vorschläge (für Textfelder wie Anrede, Land oder Gruppe eines Kunden).
        /// </summary>
        public void TextBinden(string pfad)
        {
            ComboBox.IsEditable = true;
            ComboBox.SetBinding(ComboBox.TextProperty, new System.Windows.Data.Binding(pfad) { Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        /// <summary>
        /// Füllt die Einträge neu aus der Tabelle List; die Auswahl bleibt, wenn es den Eintrag noch gibt.
        /// Beide Argumente dürfen null sein.
        /// </summary>
        protected virtual void CollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Fuellen();
        }

        private void Lists_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new System.Action(() => CollectionChanged(sender, e)));
                return;
            }
            CollectionChanged(sender, e);
        }

        private void Fuellen()
        {
            var gewaehlt = ComboBox.SelectedItem as List;
            string gewaehlterWert = gewaehlt != null ? gewaehlt.Val : null;

            var eintraege = StaticTables.Lists.Collection
                .Where(eintrag => eintrag.Section == _section)
                .OrderBy(eintrag => SortierZahl(eintrag.SortIndex))
                .ThenBy(eintrag => eintrag.Val)
                .ToList();

            items.Clear();
            foreach (List eintrag in eintraege)
            {
                items.Add(eintrag);
            }

            if (gewaehlterWert != null)
            {
                ComboBox.SelectedItem = items.FirstOrDefault(eintrag => eintrag.Val == gewaehlterWert);
            }
        }

        private static int SortierZahl(string sortIndex)
        {
            int zahl;
            return int.TryParse(sortIndex, out zahl) ? zahl : int.MaxValue;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ICommand befehl = SelectionChangedCommand;
            if (befehl != null && befehl.CanExecute(ComboBox.SelectedItem))
            {
                befehl.Execute(ComboBox.SelectedItem);
            }
        }

        #endregion
    }
}
