namespace WelleNex.Credentials
{
    /// <summary>
    /// Ein Programmteil der Oberfläche, den die Lizenz sperren kann.
    /// </summary>
    public class GuiRecht
    {
        public GuiRecht(bool deaktiviert)
        {
            Deaktiviert = deaktiviert;
        }

        public bool Deaktiviert { get; private set; }
    }

    /// <summary>
    /// Die von der Lizenz abhängigen Programmteile der Oberfläche.
    /// </summary>
    public class GuiRechte
    {
        public GuiRechte(Credential credential)
        {
            // Offene Posten (Fälligkeiten, Zahlungen) gibt es wie die Fälligkeitsanzeige (Dokument.ZeigeFaelligkeit)
            // nur in der Premium-Ausgabe und im Test.
            OffenePosten = new GuiRecht(!(credential.Premium || credential.IsDemo));
        }

        public GuiRecht OffenePosten { get; private set; }
    }
}
