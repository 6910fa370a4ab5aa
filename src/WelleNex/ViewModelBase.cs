using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace WelleNex
{
    /// <summary>
    /// Basis der ViewModels: Änderungsmeldung, getrennte Initialisierung für Designer und Betrieb
    /// und ein Befehl, der das anzeigende Fenster schließt.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase()
        {
            CloseCommand = new RelayCommand(o => OnCloseRequested());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Das Fenster, das dieses ViewModel anzeigt, schließt sich darauf.
        /// </summary>
        public event EventHandler CloseRequested;

        public ICommand CloseCommand { get; private set; }

        protected void Init()
        {
            if (IsInDesignMode())
            {
                InitDesigner();
            }
            else
            {
                InitProduction();
            }
        }

        /// <summary>Beispieldaten für den Designer.</summary>
        protected virtual void InitDesigner()
        {
        }

        /// <summary>Laden der echten Daten.</summary>
        protected virtual void InitProduction()
        {
        }

        protected bool IsInDesignMode()
        {
            return CommonCode.IsDesignerMode();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnCloseRequested()
        {
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
