namespace WelleNex.DbModel.Internal
{
    /// <summary>
    /// Mahnstufen, verglichen mit der Zahl in der Spalte DokumentRechnung.MahnStatus:
    /// 0 = noch nicht gemahnt, 1 bis 3 = Mahnschritte 1 bis 3, 4 = Mahnschritt 4 (Kanzlei),
    /// darüber = an ein Inkassobüro übermittelt. Ab Kanzlei wird nicht mehr gemahnt.
    /// </summary>
    public enum MahnType
    {
        Kanzlei = 4
    }
}
