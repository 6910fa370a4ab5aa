/*
 * Holds an editable copy of the webshop settings. InitProduction reads every value from
 * WebShopSettings and builds the product group list from the categories of all products. Speichern
 * writes all of them back, including the selected groups. Until Speichern runs, edits stay in this
 * object only.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel;

namespace WelleNex.Apps.WebShop
{
  /// <summary>
  /// Die Seite Webshop-Einstellungen: Zugang zum Webshop-Server, Zielordner, Übertragungsoptionen und die
  /// Artikelgruppen, deren Artikel übertragen werden (gespeichert in <see cref="WebShopSettings" />).
  /// </summary>
  public class WebShopViewModel : ViewModelBase
  {
    public WebShopViewModel()
    {
      Init();
    }

    public string Host { get; set; }
    public int Port { get; set; }
    public string Benutzer { get; set; }
    public string Passwort { get; set; }
    public bool Ssl { get; set; }
    public bool PassiverModus { get; set; }
    public string Daten { get; set; }
    public string Bilder { get; set; }
    public bool NurNeueBilder { get; set; }
    public bool NurCsv { get; set; }

    /// <summary>
    /// Die Artikelgruppen der Artikel; ausgewählt sind die gespeicherten (ohne gespeicherte Auswahl alle).
    /// </summary>
    public ObservableCollection<ArtikelGruppe> ArtikelGruppen { get; private set; }

    protected override void InitProduction()
    {
      Host = WebShopSettings.Host;
      Port = WebShopSettings.Port;
      Benutzer = WebShopSettings.Benutzer;
      Passwort = WebShopSettings.Passwort;
      Ssl = WebShopSettings.Ssl;
      PassiverModus = WebShopSettings.PassiverModus;
      Daten = WebShopSettings.Daten;
      Bilder = WebShopSettings.Bilder;
      NurNeueBilder = WebShopSettings.NurNeueBilder;
      NurCsv = WebShopSettings.NurCsv;

      // Empty saved entries are ignored, and when none remain every group starts selected.
      // Example: a saved Obst with the categories Obst and Brot selects only Obst.
      var auswahl = WebShopSettings.Auswahl.Where(x => x.Length > 0).ToList();
      // Groups are the distinct non-empty product categories in sorted order, so a category
      // without any product has no entry.
      ArtikelGruppen = new ObservableCollection<ArtikelGruppe>(
        StaticTables.Products.Collection.Select(x => x.Category).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x)
          .Select(x => new ArtikelGruppe(x) { IsSelected = auswahl.Count == 0 || auswahl.Contains(x) }));
    }

    public void Speichern()
    {
      WebShopSettings.Host = Host;
      WebShopSettings.Port = Port;
      WebShopSettings.Benutzer = Benutzer;
      WebShopSettings.Passwort = Passwort;
      WebShopSettings.Ssl = Ssl;
      WebShopSettings.PassiverModus = PassiverModus;
      WebShopSettings.Daten = Daten;
      WebShopSettings.Bilder = Bilder;
      WebShopSettings.NurNeueBilder = NurNeueBilder;
      WebShopSettings.NurCsv = NurCsv;
      // Only the names of selected groups are stored. Selecting none stores an empty list, which
      // the next load treats as all selected.
      WebShopSettings.Auswahl = ArtikelGruppen.Where(x => x.IsSelected).Select(x => x.ArtikelGruppenText).ToList();
      Logger.Information("Webshop-Einstellungen gespeichert.");
    }
  }
}
