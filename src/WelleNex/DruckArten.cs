namespace WelleNex
{
    /// <summary>
    /// Art eines Listen- bzw. Berichtsdrucks (Vorschau in der PrintView, Statistiken, Registrierkasse).
    /// Die Namen gehen an die Druckvorlagen (Variable PrintType), sie dürfen nicht geändert werden.
    /// </summary>
    public enum PrintViewPrintType
    {
        /// <summary>Kein Druck.</summary>
        Keiner = 0,

        #region Stammdaten

        KundenListe,
        KundenDetailBlatt,
        LieferantenListe,
        LieferantenDetail,
        SpediteureListe,
        SpediteurDetail,

        #endregion

        #region Artikel

        ArtikelListeMitLager,
        ArtikelListeOhneLager,
        ArtikelListeLagerbewegungen,
        ArtikelListeNachbestellungen,
        ArtikelDetailBlattDokumente,
        ArtikelDetailBlattBeziehungen,
        ArtikelDetailEtikett,
        ArtikelDetailLagerbewegungen,

        #endregion

        #region Kassenbuch, Ausgaben, Provisionen

        Kassenbuch,
        KassenbuchBeleg,
        Eingangsrechnungen,
        ProvisionenListe,

        #endregion

        #region Registrierkasse

        RegKassenBon,
        RegKassenBeleg,
        Warengruppenbericht,
        Finanzartenbericht,
        Bedienerbericht,
        Tagesabschluss,
        Monatsbericht,

        #endregion

        #region Umsatzstatistik Artikel

        BesteArtikel,
        EinzelnerArtikel,
        ArtikelgruppeSummiert,
        ArtikelProGruppe,

        #endregion

        #region Umsatzstatistik Kunden

        BesteKunde,
        EinzelnerKunde,
        KundenGruppe,
        ArtikelProKunde,

        #endregion

        #region Umsatzstatistik Zahlungen

        ZahlungenOffenPosten,
        ZahlungenEingaenge,
        ZahlungenAusgaenge,
        ZahlungenKasse,

        #endregion

        #region Umsatzstatistik Geschäftsvorgänge

        DokumenteAusgangsrechnungen,
        DokumenteAusgaben,
        DokumenteAngebote,
        DokumenteAuftraege,
        DokumenteLieferscheine,
        DokumenteGutschriften,
        DokumenteBestellungen,
        DokumenteKassenbuchungen,
        DokumenteKassengutschriften,

        #endregion

        #region Umsätze

        Turnover,
        Jahresuebersicht,
        Monatsuebersicht,
        Tagesuebersicht

        #endregion
    }

    /// <summary>
    /// Art eines Drucks aus dem Dokumenten-Wizard; bestimmt den Ordner der Druckvorlage
    /// (Dokument, Settings und Mahnung: Vorlagen in Gebrauch; Templates: Vorlagen-Ordner).
    /// </summary>
    public enum WizardViewPrintType
    {
        /// <summary>Ein Dokument (Angebot, Auftrag, Rechnung, ...).</summary>
        Dokument,
        /// <summary>Bearbeiten der Druckvorlagen aus den Einstellungen.</summary>
        Settings,
        /// <summary>Eine Mahnung.</summary>
        Mahnung,
        /// <summary>Die mitgelieferten Vorlagen.</summary>
        Templates
    }
}
