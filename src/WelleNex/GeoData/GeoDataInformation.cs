namespace WelleNex.GeoData
{
    /// <summary>
    /// Die 16 Spalten einer Zeile der OpenGeoDB-Tabellen (.tab), in ihrer Reihenfolge.
    /// </summary>
    public enum GeoDataInformation
    {
        LocId = 0,
        Ags = 1,
        Ascii = 2,
        Name = 3,
        Lat = 4,
        Lon = 5,
        Amt = 6,
        Plz = 7,
        Vorwahl = 8,
        Einwohner = 9,
        Flaeche = 10,
        Kz = 11,
        Typ = 12,
        Level = 13,
        Of = 14,
        Invalid = 15
    }
}
