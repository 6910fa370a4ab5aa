namespace WelleNex
{
    /// <summary>
    /// Spaltentypen für die Tabellenhelfer der Datenbank-Updates (TabellenErstellungsHelfer, TabellenBearbeitungsHelfer).
    /// </summary>
    public enum DbSpaltenTyp
    {
        /// <summary>Kein Typ (z. B. AUTOINCREMENT-Schlüssel, dessen Typ der Zusatz festlegt).</summary>
        Nichts,
        /// <summary>DATETIME</summary>
        DatumZeit,
        /// <summary>DECIMAL(24,6)</summary>
        Decimal246,
        /// <summary>INTEGER</summary>
        Integer,
        /// <summary>YESNO</summary>
        JaNein,
        /// <summary>TEXT(25)</summary>
        Text25,
        /// <summary>TEXT(255)</summary>
        Text255
    }

    /// <summary>
    /// Zusätze einer Spaltendefinition.
    /// </summary>
    public enum DbSpaltenZusatz
    {
        /// <summary>Kein Zusatz (Standard).</summary>
        Keiner,
        /// <summary>AUTOINCREMENT</summary>
        Autoincrement,
        /// <summary>DEFAULT NOW()</summary>
        DefaultNow,
        /// <summary>NULL</summary>
        Null,
        /// <summary>NOT NULL</summary>
        NotNull,
        /// <summary>PRIMARY KEY</summary>
        PrimaryKey
    }

    /// <summary>
    /// Tabellen, die die Datenbank-Updates per ALTER TABLE / DELETE FROM bearbeiten.
    /// Der Name des Werts ist der Tabellenname.
    /// </summary>
    public enum DbTabellen
    {
        DokumentRechnungPosition,
        DokumentGutschriftPosition,
        RegKassenbuchung,
        RegKassenbuchungPosition,
        RegKassenbewegung,
        RegKassenjournal,
        Payment
    }
}
