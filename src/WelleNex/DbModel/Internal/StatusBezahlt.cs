namespace WelleNex.DbModel.Internal
{
    /// <summary>
    /// Zahlungsstand einer Rechnung, als Zahl in der Spalte DokumentRechnung.Status gespeichert
    /// (dort bedeuten außerdem 2 = storniert und 3 = teilweise bezahlt).
    /// </summary>
    public enum StatusBezahlt
    {
        NochNichtBezahlt = 0,
        Bezahlt = 1
    }
}
