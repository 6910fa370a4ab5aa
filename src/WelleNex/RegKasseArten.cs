namespace WelleNex
{
    /// <summary>
    /// Art einer Kassenbuchung (Spalte RegKassenbuchung.BuchungsTyp). Gespeichert wird der Name
    /// (ToString / Enum.TryParse), an die Druckvorlage geht der Zahlenwert (Variable Buchung.Typ, 0 = keine Buchung).
    /// </summary>
    public enum RegKasseTyp
    {
        /// <summary>Leerer oder unlesbarer Wert in der Datenbank.</summary>
        Unbekannt = 0,
        /// <summary>Gewöhnlicher Kassenbeleg (nur bezahlte Belege zählen zum Umsatz).</summary>
        Beleg = 1,
        /// <summary>Gutschrift zu einem früheren Beleg.</summary>
        Gutschrift = 2,
        /// <summary>Stornierter Beleg.</summary>
        Storniert = 3,
        /// <summary>Test- bzw. Trainingsbeleg.</summary>
        Test = 4
    }

    /// <summary>
    /// Bearbeitungsstand einer Kassenbuchung (Spalte RegKassenbuchung.BuchungsStatus). Gespeichert wird der Name,
    /// an die Druckvorlage geht der Zahlenwert (Variable Buchung.Status, 0 = keine Buchung).
    /// </summary>
    public enum RegKasseStatus
    {
        /// <summary>Leerer oder unlesbarer Wert in der Datenbank.</summary>
        Unbekannt = 0,
        /// <summary>Neuer Kassenbon.</summary>
        Erstellt = 1,
        /// <summary>Kassenbon in Bearbeitung (Buchungsknöpfe aktiv).</summary>
        Bearbeitet = 2,
        /// <summary>Teilweise bezahlt.</summary>
        Angezahlt = 3,
        /// <summary>Vollständig bezahlt.</summary>
        Bezahlt = 4,
        /// <summary>Beim Speichern aus Erstellt gesetzt (Belege).</summary>
        Geschlossen = 5,
        /// <summary>Beim Speichern aus Erstellt gesetzt (Gutschriften).</summary>
        WartetAufGutschrift = 6
    }

    /// <summary>
    /// Zahlungsart einer Kassenbuchung oder Kassenbewegung (Spalten RegKassenbuchung.ZahlungsArt,
    /// RegKassenbuchungZahlung.Art, RegKassenbewegung.Typ). Gespeichert wird der Name.
    /// </summary>
    public enum RegKasseZahlArt
    {
        /// <summary>Leerer oder unlesbarer Wert in der Datenbank.</summary>
        Unbekannt = 0,
        /// <summary>Noch keine Zahlungsart gewählt.</summary>
        Keine = 1,
        Bar = 2,
        /// <summary>Bankomat- bzw. Kreditkarte (auf dem Bon "Karte").</summary>
        EcKarte = 3,
        Gutschein = 4,
        /// <summary>Verrechnung mit einer Gutschrift.</summary>
        Gutschrift = 5
    }

    /// <summary>
    /// Ansicht des Kassenjournals und zugleich Art einer Kassenbewegung (Spalte RegKassenbewegung.Art).
    /// Gespeichert wird der Name.
    /// </summary>
    public enum RegKasseJournalAnsicht
    {
        /// <summary>Leerer oder unlesbarer Wert in der Datenbank.</summary>
        Unbekannt = 0,
        /// <summary>Startansicht des Journals.</summary>
        Auswahl = 1,
        /// <summary>Bareinlage in die Kasse.</summary>
        Einlage = 2,
        /// <summary>Barentnahme aus der Kasse.</summary>
        Entnahme = 3,
        /// <summary>Anzahlung auf eine Rechnung.</summary>
        Anzahlung = 4,
        /// <summary>Rücknahme einer Anzahlung.</summary>
        Storno = 5
    }
}
