namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Seiten des Dokumentassistenten (BodyWizardViewModel.SwitchContent).
    /// </summary>
    public enum BodyWizardViewContent
    {
        /// <summary>Allgemeine Angaben: Betreff, Datum, Fälligkeit, Texte, Skonto.</summary>
        General,
        /// <summary>Kunde bzw. bei einer Bestellung Lieferant.</summary>
        Customer,
        /// <summary>Positionen.</summary>
        Product,
        Versandkosten,
        Rabatt,
        AbZuSchlag,
        /// <summary>Anzahlungen und Zahlungen (nur Rechnungen).</summary>
        Anzahlung,
        /// <summary>Rechnungswiederholung (nur Rechnungen).</summary>
        Wiederholung,
        /// <summary>Provisionen (nur gespeicherte Rechnungen).</summary>
        Provision,
        /// <summary>Zurück zum zuletzt gezeigten Schritt (Allgemein, Kunde oder Positionen).</summary>
        Letzte
    }
}
