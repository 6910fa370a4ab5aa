/*
 * Holds one article group's text together with a selection flag that starts out true.
 */
namespace WelleNex.Apps.WebShop
{
  public class ArtikelGruppe
  {
    public ArtikelGruppe(string gruppenText)
    {
      IsSelected = true;
      ArtikelGruppenText = gruppenText;
    }
    public bool IsSelected { get; set; }
    public string ArtikelGruppenText { get; private set; }
  }
}
