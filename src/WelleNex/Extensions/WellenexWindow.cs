using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Basis der WelleNex-Fenster: einheitlicher Titel und Platz über dem Hauptfenster; das Fenster schließt sich,
    /// wenn sein ViewModel (ViewModelBase) das Schließen anfordert (CloseCommand).
    /// Ein Fenster, das als Singleton (statische Eigenschaft Instance seiner Klasse) wieder gezeigt wird,
    /// wird beim Schließen nur versteckt.
    /// </summary>
    public class WellenexWindow : Window
    {
        private ViewModelBase _viewModel;

        public WellenexWindow()
        {
            Title = "WelleNex";
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            Window hauptfenster = Application.Current != null ? Application.Current.MainWindow : null;
            if (hauptfenster != null && !ReferenceEquals(hauptfenster, this) && hauptfenster.IsLoaded)
            {
                Owner = hauptfenster;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                ShowInTaskbar = true;
            }

            DataContextChanged += WellenexWindow_DataContextChanged;
            Closed += (sender, args) => ViewModelSetzen(null);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && IstSingleton())
            {
                // Ein geschlossenes Fenster lässt sich nicht wieder zeigen: verstecken (beendet auch ShowDialog).
                e.Cancel = true;
                Hide();
            }
        }

        private bool IstSingleton()
        {
            PropertyInfo instanz = GetType().GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            return instanz != null && instanz.GetIndexParameters().Length == 0 && ReferenceEquals(instanz.GetValue(null), this);
        }

        /// <summary>
        /// Das ViewModel fordert das Schließen an; standardmäßig schließt sich das Fenster.
        /// </summary>
        protected virtual void OnCloseRequested()
        {
            Close();
        }

        private void WellenexWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ViewModelSetzen(e.NewValue as ViewModelBase);
        }

        private void ViewModelSetzen(ViewModelBase viewModel)
        {
            if (_viewModel != null)
            {
                _viewModel.CloseRequested -= ViewModel_CloseRequested;
            }
            _viewModel = viewModel;
            if (_viewModel != null)
            {
                _viewModel.CloseRequested += ViewModel_CloseRequested;
            }
        }

        private void ViewModel_CloseRequested(object sender, EventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(OnCloseRequested));
                return;
            }
            OnCloseRequested();
        }
    }
}
