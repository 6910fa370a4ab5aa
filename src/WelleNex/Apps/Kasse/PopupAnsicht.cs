namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Ansichten der Kasse: Ausgrau-Überlagerung (Zahlung, Laden, Bestätigen ...) und Popups (Ziffernblock, Position).
    /// Die Namen kommen auch als CommandParameter der Knöpfe (PopUpOeffnenCommand, Enum.TryParse ohne Groß-/Kleinschreibung).
    /// </summary>
    public enum PopupAnsicht
    {
        /// <summary>Keine Überlagerung.</summary>
        Keine,
        /// <summary>Auswahl der Zahlungsart.</summary>
        Zahlung,
        /// <summary>Barzahlung (Ziffernblock, erhaltener Betrag).</summary>
        ZahlungBar,
        /// <summary>Kartenzahlung (Bankomat- bzw. Kreditkarte).</summary>
        ZahlungEcKarte,
        /// <summary>Zahlung mit Gutschein (Ziffernblock).</summary>
        ZahlungGutschein,
        /// <summary>Beleg ist angezahlt, Restzahlung offen.</summary>
        Angezahlt,
        /// <summary>Beleg wird bezahlt und gedruckt.</summary>
        Bezahlt,
        /// <summary>Beleg wird zum Testbeleg.</summary>
        Test,
        /// <summary>Beleg wird storniert.</summary>
        Storno,
        /// <summary>Ausgegraut mit Ladeanzeige.</summary>
        AusgrauenLaden,
        /// <summary>Ausgrauen abbrechen bzw. bestätigen (schließt die Überlagerung).</summary>
        AusgrauenAbbruch,
        /// <summary>Kassentag ist abgeschlossen.</summary>
        TagAbgeschlossen,
        /// <summary>Hinweis mit OK-Knopf.</summary>
        Bestaetigen,
        /// <summary>Ein Dokument wird in die Kasse kopiert.</summary>
        KopierenInLaeuft,
        /// <summary>Produkte werden geladen.</summary>
        ProdukteLaden,
        /// <summary>Rabatt auf den Beleg in Währung (Ziffernblock).</summary>
        RabattEuro,
        /// <summary>Rabatt auf den Beleg in Prozent (Ziffernblock).</summary>
        RabattProzent,
        /// <summary>Zielsumme des Belegs, der Rabatt ergibt sich daraus (Ziffernblock).</summary>
        RabattZiel,
        /// <summary>Neue freie Position.</summary>
        PositionNeu,
        /// <summary>Position bearbeiten.</summary>
        PositionEdit
    }
}
