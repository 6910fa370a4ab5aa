using WelleNex.Extensions;

namespace WelleNex.Apps.Import
{
    /// <summary>
    /// Eingabe eines Kunden als eine Textzeile (StringCustomerViewModel); nach "Übernehmen" hält das ViewModel den Kunden.
    /// </summary>
    public partial class StringCustomerView : WellenexWindow
    {
        public StringCustomerView(StringCustomerViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
