namespace WelleNex.Wizard
{
    /// <summary>
    /// Dokumenttyp, in den WiDokumentKopieren ein Dokument kopiert.
    /// </summary>
    public enum CopyTargetType
    {
        Angebot,
        Auftrag,
        Lieferschein,
        Rechnung,
        Gutschrift,
        Bestellung
    }
}
