/*
 * Code-behind of the webshop settings page; the password is the only value moved by hand between
 * the control and the view model.
 */
using System.Windows;

namespace WelleNex.Apps.WebShop
{
  /// <summary>
  /// Seite der Webshop-Einstellungen im Einstellungsfenster; ViewModel: <see cref="WebShopViewModel" />.
  /// </summary>
  public partial class WebShopView
  {
    private readonly WebShopViewModel _viewModel = new WebShopViewModel();

    public WebShopView()
    {
      InitializeComponent();
      DataContext = _viewModel;
      // PasswordBox.Password is not bindable, so it is filled here and read back on save.
      PasswordBoxPasswort.Password = _viewModel.Passwort;
    }

    private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
    {
      _viewModel.Passwort = PasswordBoxPasswort.Password;
      _viewModel.Speichern();
      MessageBox.Show("Die Webshop-Einstellungen wurden gespeichert.", "Webshop");
    }
  }
}
