namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// Format eines Textes: leer, reiner Text oder RTF.
    /// </summary>
    public enum TextFormat
    {
        Non,
        Plain,
        Rtf
    }
}
