namespace WelleNex.ListViews.Products
{
    /// <summary>
    /// Druckbare Artikellisten der Artikel-Werkzeugleiste.
    /// </summary>
    public enum ProductPrintType
    {
        Preisinformation,
        Inventurliste,
        Lagerbewegungen,
        NachbestellungsListe
    }
}
