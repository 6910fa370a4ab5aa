namespace WelleNex.FileUtility
{
    /// <summary>
    /// Unter welchem Stammordner ein Objekt liegt.
    /// </summary>
    public enum Dateiebene
    {
        Unbekannt,
        /// <summary>Dateien des Programms (Vorlagen, Zusatzprogramme).</summary>
        Wellenexdatei,
        /// <summary>Daten der Firma (Datenbank, Druckvorlagen in Gebrauch, Bilder).</summary>
        Firmendatei,
        /// <summary>Daten des Benutzers (Log, Statistik, Temp, Einstellungen).</summary>
        Benutzerdatei,
        /// <summary>Ini-Ordner der alten Version (wird nie angelegt).</summary>
        KingnotesIniRoot,
        /// <summary>Daten-Ordner der alten Version (wird nie angelegt).</summary>
        KingnotesDatRoot
    }

    /// <summary>
    /// Woher ein fehlendes Objekt kommt.
    /// </summary>
    public enum Herkunft
    {
        Unbekannt,
        /// <summary>Wird leer angelegt.</summary>
        Zeugbar,
        /// <summary>Wird vom Download-Server geladen.</summary>
        Ladbar,
        /// <summary>Muss vorhanden sein, wird nie angelegt.</summary>
        Muss
    }

    /// <summary>
    /// Wann ein Objekt angelegt wird.
    /// </summary>
    public enum Vorgehen
    {
        Unbekannt,
        /// <summary>Nur wenn es fehlt.</summary>
        Bedarf,
        /// <summary>Immer (vorhandenes wird ersetzt).</summary>
        Zwang
    }

    public enum Objekttyp
    {
        Datei,
        Ordner
    }
}
