namespace WelleNex._Resources.Languages {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Strings {
        
        public static string UMSATZSTEUER_BR_VORANMELDUNG {
            get {
                return ResourceManager.GetString("UMSATZSTEUER_BR_VORANMELDUNG", resourceCulture);
            }
        }
        
        public static string UMSATZSTEUER_VORANMELDUNG {
            get {
                return ResourceManager.GetString("UMSATZSTEUER_VORANMELDUNG", resourceCulture);
            }
        }
        
        public static string UMSATZSTEUERKONTO {
            get {
                return ResourceManager.GetString("UMSATZSTEUERKONTO", resourceCulture);
            }
        }
        
        public static string UNBEKANNT {
            get {
                return ResourceManager.GetString("UNBEKANNT", resourceCulture);
            }
        }
        
        public static string UNBEKANNTER_FEHLER_BEI_DER_PDF_ERSTELLUNG {
            get {
                return ResourceManager.GetString("UNBEKANNTER_FEHLER_BEI_DER_PDF_ERSTELLUNG", resourceCulture);
            }
        }
        
        public static string UNGUELTIGE_DATENBANK_ODER_KEINE_LESEBERECHTIGUNG {
            get {
                return ResourceManager.GetString("UNGUELTIGE_DATENBANK_ODER_KEINE_LESEBERECHTIGUNG", resourceCulture);
            }
        }
        
        public static string UNGUELTIGE_EMAIL_EMPFAENGER {
            get {
                return ResourceManager.GetString("UNGUELTIGE_EMAIL_EMPFAENGER", resourceCulture);
            }
        }
        
        public static string UNGUELTIGE_MENGE_BEI_PRODUKT {
            get {
                return ResourceManager.GetString("UNGUELTIGE_MENGE_BEI_PRODUKT", resourceCulture);
            }
        }
        
        public static string UNGUELTIGE_PLZ_IHRE_BISHERIGE_USW {
            get {
                return ResourceManager.GetString("UNGUELTIGE_PLZ_IHRE_BISHERIGE_USW", resourceCulture);
            }
        }
        
        public static string UNGUELTIGE_PREISANGABE {
            get {
                return ResourceManager.GetString("UNGUELTIGE_PREISANGABE", resourceCulture);
            }
        }
        
        public static string UNGUELTIGER_EMPFAENGER_BR {
            get {
                return ResourceManager.GetString("UNGUELTIGER_EMPFAENGER_BR", resourceCulture);
            }
        }
        
        public static string UNGUELTIGER_PFAD {
            get {
                return ResourceManager.GetString("UNGUELTIGER_PFAD", resourceCulture);
            }
        }
        
        public static string UNGUELTIGES_SCAN_FORMAT {
            get {
                return ResourceManager.GetString("UNGUELTIGES_SCAN_FORMAT", resourceCulture);
            }
        }
        
        public static string UNTERKAPITEL {
            get {
                return ResourceManager.GetString("UNTERKAPITEL", resourceCulture);
            }
        }
        
        public static string UNTERKAPITELNAME {
            get {
                return ResourceManager.GetString("UNTERKAPITELNAME", resourceCulture);
            }
        }
        
        public static string UNTERSTRICHEN {
            get {
                return ResourceManager.GetString("UNTERSTRICHEN", resourceCulture);
            }
        }
        
        public static string UPDATE_DRUCKVORLAGE {
            get {
                return ResourceManager.GetString("UPDATE_DRUCKVORLAGE", resourceCulture);
            }
        }
        
        public static string UPDATE_DURCHFUEHREN {
            get {
                return ResourceManager.GetString("UPDATE_DURCHFUEHREN", resourceCulture);
            }
        }
        
        public static string UPGRADE_AUF_PLUS {
            get {
                return ResourceManager.GetString("UPGRADE_AUF_PLUS", resourceCulture);
            }
        }
        
        public static string UPGRADE_AUF_PREMIUM {
            get {
                return ResourceManager.GetString("UPGRADE_AUF_PREMIUM", resourceCulture);
            }
        }
        
        public static string UPLOAD_ERFOLGREICH {
            get {
                return ResourceManager.GetString("UPLOAD_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string URLAUB {
            get {
                return ResourceManager.GetString("URLAUB", resourceCulture);
            }
        }
        
        public static string URLAUBSPLANUNG {
            get {
                return ResourceManager.GetString("URLAUBSPLANUNG", resourceCulture);
            }
        }
        
        public static string URLAUBSPLANUNG_FUER_DAS_JAHR {
            get {
                return ResourceManager.GetString("URLAUBSPLANUNG_FUER_DAS_JAHR", resourceCulture);
            }
        }
        
        public static string URLAUBSTAGE {
            get {
                return ResourceManager.GetString("URLAUBSTAGE", resourceCulture);
            }
        }
        
        public static string URLAUBSTAGE_BERECHNEN {
            get {
                return ResourceManager.GetString("URLAUBSTAGE_BERECHNEN", resourceCulture);
            }
        }
        
        public static string URLAUBSTAGE_PRO_JAHR {
            get {
                return ResourceManager.GetString("URLAUBSTAGE_PRO_JAHR", resourceCulture);
            }
        }
        
        public static string USEKBEMAIL {
            get {
                return ResourceManager.GetString("USEKBEMAIL", resourceCulture);
            }
        }
        
        public static string USERNAME {
            get {
                return ResourceManager.GetString("USERNAME", resourceCulture);
            }
        }
        
        public static string USP_ADMIN {
            get {
                return ResourceManager.GetString("USP_ADMIN", resourceCulture);
            }
        }
        
        public static string UST {
            get {
                return ResourceManager.GetString("UST", resourceCulture);
            }
        }
        
        public static string UST_PROZENT {
            get {
                return ResourceManager.GetString("UST_PROZENT", resourceCulture);
            }
        }
        
        public static string UVA {
            get {
                return ResourceManager.GetString("UVA", resourceCulture);
            }
        }
        
        public static string UVA_FIRMENDATEN {
            get {
                return ResourceManager.GetString("UVA_FIRMENDATEN", resourceCulture);
            }
        }
        
        public static string VALIDATION_TWO_DECIMALS {
            get {
                return ResourceManager.GetString("VALIDATION_TWO_DECIMALS", resourceCulture);
            }
        }
        
        public static string VARIABLE {
            get {
                return ResourceManager.GetString("VARIABLE", resourceCulture);
            }
        }
        
        public static string VARIABLEN {
            get {
                return ResourceManager.GetString("VARIABLEN", resourceCulture);
            }
        }
        
        public static string VAT {
            get {
                return ResourceManager.GetString("VAT", resourceCulture);
            }
        }
        
        public static string VAT1 {
            get {
                return ResourceManager.GetString("VAT1", resourceCulture);
            }
        }
        
        public static string VAT2 {
            get {
                return ResourceManager.GetString("VAT2", resourceCulture);
            }
        }
        
        public static string VAT3 {
            get {
                return ResourceManager.GetString("VAT3", resourceCulture);
            }
        }
        
        public static string VERBINDEN {
            get {
                return ResourceManager.GetString("VERBINDEN", resourceCulture);
            }
        }
        
        public static string VERBINDUNG_ERFOLGREICH {
            get {
                return ResourceManager.GetString("VERBINDUNG_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string VERBINDUNG_FEHLGESCHLAGEN {
            get {
                return ResourceManager.GetString("VERBINDUNG_FEHLGESCHLAGEN", resourceCulture);
            }
        }
        
        public static string VERBINDUNG_MIT_SCANNER_FEHLGESCHLAGEN {
            get {
                return ResourceManager.GetString("VERBINDUNG_MIT_SCANNER_FEHLGESCHLAGEN", resourceCulture);
            }
        }
        
        public static string VERBINDUNG_TESTEN {
            get {
                return ResourceManager.GetString("VERBINDUNG_TESTEN", resourceCulture);
            }
        }
        
        public static string VERBINDUNGSTEST {
            get {
                return ResourceManager.GetString("VERBINDUNGSTEST", resourceCulture);
            }
        }
        
        public static string VERFASSER_MUSS_AUSGEWAEHLT_SEIN {
            get {
                return ResourceManager.GetString("VERFASSER_MUSS_AUSGEWAEHLT_SEIN", resourceCulture);
            }
        }
        
        public static string VERFUEGBARE_FELDER {
            get {
                return ResourceManager.GetString("VERFUEGBARE_FELDER", resourceCulture);
            }
        }
        
        public static string VERGEBEN_SIE_HIER_NAMEN_FUER_DIE_FELDER {
            get {
                return ResourceManager.GetString("VERGEBEN_SIE_HIER_NAMEN_FUER_DIE_FELDER", resourceCulture);
            }
        }
        
        public static string VERGEBEN_SIE_HIER_NAMEN_FUER_DIE_FELDER_USW {
            get {
                return ResourceManager.GetString("VERGEBEN_SIE_HIER_NAMEN_FUER_DIE_FELDER_USW", resourceCulture);
            }
        }
        
        public static string VERRECHNEN {
            get {
                return ResourceManager.GetString("VERRECHNEN", resourceCulture);
            }
        }
        
        public static string VERRECHNET {
            get {
                return ResourceManager.GetString("VERRECHNET", resourceCulture);
            }
        }
        
        public static string VERRECHNETE_POSITIONEN {
            get {
                return ResourceManager.GetString("VERRECHNETE_POSITIONEN", resourceCulture);
            }
        }
        
        public static string VERSANDETIKETT_BR_DRUCKEN {
            get {
                return ResourceManager.GetString("VERSANDETIKETT_BR_DRUCKEN", resourceCulture);
            }
        }
        
        public static string VERSANDETIKETT_DRUCKEN {
            get {
                return ResourceManager.GetString("VERSANDETIKETT_DRUCKEN", resourceCulture);
            }
        }
        
        public static string VERSANDKOSTEN {
            get {
                return ResourceManager.GetString("VERSANDKOSTEN", resourceCulture);
            }
        }
        
        public static string VERSANDKOSTEN_RABATTE_INFO {
            get {
                return ResourceManager.GetString("VERSANDKOSTEN_RABATTE_INFO", resourceCulture);
            }
        }
        
        public static string VERSANDKOSTEN_VERRECHNEN {
            get {
                return ResourceManager.GetString("VERSANDKOSTEN_VERRECHNEN", resourceCulture);
            }
        }
        
        public static string VERSION {
            get {
                return ResourceManager.GetString("VERSION", resourceCulture);
            }
        }
        
        public static string VERSION_801_BR_BIS8014 {
            get {
                return ResourceManager.GetString("VERSION_801_BR_BIS8014", resourceCulture);
            }
        }
        
        public static string VERSION_AKTIVIERUNG {
            get {
                return ResourceManager.GetString("VERSION_AKTIVIERUNG", resourceCulture);
            }
        }
        
        public static string VERWALTEN_SIE_IHRE_MITARBEITER {
            get {
                return ResourceManager.GetString("VERWALTEN_SIE_IHRE_MITARBEITER", resourceCulture);
            }
        }
        
        public static string VERWALTUNG {
            get {
                return ResourceManager.GetString("VERWALTUNG", resourceCulture);
            }
        }
        
        public static string VERWENDE_LAGER {
            get {
                return ResourceManager.GetString("VERWENDE_LAGER", resourceCulture);
            }
        }
        
        public static string VERWENDEN {
            get {
                return ResourceManager.GetString("VERWENDEN", resourceCulture);
            }
        }
        
        public static string VERWENDEN_SIE_DIE_SUCHE_INFO {
            get {
                return ResourceManager.GetString("VERWENDEN_SIE_DIE_SUCHE_INFO", resourceCulture);
            }
        }
        
        public static string VERWENDET_PROVISIONEN {
            get {
                return ResourceManager.GetString("VERWENDET_PROVISIONEN", resourceCulture);
            }
        }
        
        public static string VERWENDETE_DRUCKVORLAGE_HOCHLADEN {
            get {
                return ResourceManager.GetString("VERWENDETE_DRUCKVORLAGE_HOCHLADEN", resourceCulture);
            }
        }
        
        public static string VERWENDUNGSZWECK {
            get {
                return ResourceManager.GetString("VERWENDUNGSZWECK", resourceCulture);
            }
        }
        
        public static string VERZUGSZINSEN {
            get {
                return ResourceManager.GetString("VERZUGSZINSEN", resourceCulture);
            }
        }
        
        public static string VIDEO_ANSEHEN {
            get {
                return ResourceManager.GetString("VIDEO_ANSEHEN", resourceCulture);
            }
        }
        
        public static string VK {
            get {
                return ResourceManager.GetString("VK", resourceCulture);
            }
        }
        
        public static string VK_MAX {
            get {
                return ResourceManager.GetString("VK_MAX", resourceCulture);
            }
        }
        
        public static string VK_MAX_PROZ {
            get {
                return ResourceManager.GetString("VK_MAX_PROZ", resourceCulture);
            }
        }
        
        public static string VK_MIN {
            get {
                return ResourceManager.GetString("VK_MIN", resourceCulture);
            }
        }
        
        public static string VK_MIN_PROZ {
            get {
                return ResourceManager.GetString("VK_MIN_PROZ", resourceCulture);
            }
        }
        
        public static string VK_TYPE {
            get {
                return ResourceManager.GetString("VK_TYPE", resourceCulture);
            }
        }
        
        public static string VOLLER_NAME {
            get {
                return ResourceManager.GetString("VOLLER_NAME", resourceCulture);
            }
        }
        
        public static string VOM {
            get {
                return ResourceManager.GetString("VOM", resourceCulture);
            }
        }
        
        public static string VON {
            get {
                return ResourceManager.GetString("VON", resourceCulture);
            }
        }
        
        public static string VON_QUELLE {
            get {
                return ResourceManager.GetString("VON_QUELLE", resourceCulture);
            }
        }
        
        public static string VON_TEXTBAUSTEIN {
            get {
                return ResourceManager.GetString("VON_TEXTBAUSTEIN", resourceCulture);
            }
        }
        
        public static string VON_WELCHEM_WERT_SOLL_BERECHNET_WERDEN_FRAGE {
            get {
                return ResourceManager.GetString("VON_WELCHEM_WERT_SOLL_BERECHNET_WERDEN_FRAGE", resourceCulture);
            }
        }
        
        public static string VON_WELCHER_VERSION_WOLLEN_SIE_DIE_DATEN_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("VON_WELCHER_VERSION_WOLLEN_SIE_DIE_DATEN_UEBERNEHMEN", resourceCulture);
            }
        }
        
        public static string VOR_DEM_SENDEN_MUESSEN_SIE_IHRE_FIRMENDANTEN_EINTRAGEN_USW {
            get {
                return ResourceManager.GetString("VOR_DEM_SENDEN_MUESSEN_SIE_IHRE_FIRMENDANTEN_EINTRAGEN_USW", resourceCulture);
            }
        }
        
        public static string VORAUSSETZUNG {
            get {
                return ResourceManager.GetString("VORAUSSETZUNG", resourceCulture);
            }
        }
        
        public static string VORAUSSETZUNG_NETZWERK {
            get {
                return ResourceManager.GetString("VORAUSSETZUNG_NETZWERK", resourceCulture);
            }
        }
        
        public static string VORGANG_UNERWARTET_ABGEBROCHEN_UEBERPRUEFEN_VERZEICHNIS {
            get {
                return ResourceManager.GetString("VORGANG_UNERWARTET_ABGEBROCHEN_UEBERPRUEFEN_VERZEICHNIS", resourceCulture);
            }
        }
        
        public static string VORHANDEN {
            get {
                return ResourceManager.GetString("VORHANDEN", resourceCulture);
            }
        }
        
        public static string VORHER {
            get {
                return ResourceManager.GetString("VORHER", resourceCulture);
            }
        }
        
        public static string VORHERIGE_BUCHUNG {
            get {
                return ResourceManager.GetString("VORHERIGE_BUCHUNG", resourceCulture);
            }
        }
        
        public static string VORLAGE {
            get {
                return ResourceManager.GetString("VORLAGE", resourceCulture);
            }
        }
        
        public static string VORLAGE_BEARBEITEN {
            get {
                return ResourceManager.GetString("VORLAGE_BEARBEITEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_BR_BEARBEITEN {
            get {
                return ResourceManager.GetString("VORLAGE_BR_BEARBEITEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_BR_LOESCHEN {
            get {
                return ResourceManager.GetString("VORLAGE_BR_LOESCHEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_ERSTELLEN {
            get {
                return ResourceManager.GetString("VORLAGE_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_GELOESCHT {
            get {
                return ResourceManager.GetString("VORLAGE_GELOESCHT", resourceCulture);
            }
        }
        
        public static string VORLAGE_GESPEICHERT {
            get {
                return ResourceManager.GetString("VORLAGE_GESPEICHERT", resourceCulture);
            }
        }
        
        public static string VORLAGE_GESTALTEN {
            get {
                return ResourceManager.GetString("VORLAGE_GESTALTEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_LOESCHEN {
            get {
                return ResourceManager.GetString("VORLAGE_LOESCHEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("VORLAGE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string VORLAGE_SPEICHERN {
            get {
                return ResourceManager.GetString("VORLAGE_SPEICHERN", resourceCulture);
            }
        }
        
        public static string VORLAGENNAME {
            get {
                return ResourceManager.GetString("VORLAGENNAME", resourceCulture);
            }
        }
        
        public static string VORNAME {
            get {
                return ResourceManager.GetString("VORNAME", resourceCulture);
            }
        }
        
        public static string VORSTEUER_BETREFFEND_061 {
            get {
                return ResourceManager.GetString("VORSTEUER_BETREFFEND_061", resourceCulture);
            }
        }
        
        public static string VORSTEUER_BETREFFEND_062 {
            get {
                return ResourceManager.GetString("VORSTEUER_BETREFFEND_062", resourceCulture);
            }
        }
        
        public static string VORSTEUERKONTO {
            get {
                return ResourceManager.GetString("VORSTEUERKONTO", resourceCulture);
            }
        }
        
        public static string VORSTEUERN_BETREFFEND {
            get {
                return ResourceManager.GetString("VORSTEUERN_BETREFFEND", resourceCulture);
            }
        }
        
        public static string VORTEXT {
            get {
                return ResourceManager.GetString("VORTEXT", resourceCulture);
            }
        }
        
        public static string WAEHLEN_SIE_EINE_VORLAGE {
            get {
                return ResourceManager.GetString("WAEHLEN_SIE_EINE_VORLAGE", resourceCulture);
            }
        }
        
        public static string WAEHLEN_SIE_EINEN_MWSTSATZ_AUS {
            get {
                return ResourceManager.GetString("WAEHLEN_SIE_EINEN_MWSTSATZ_AUS", resourceCulture);
            }
        }
        
        public static string WAEHLEN_SIE_IHRE_VERWENDETE_DRUCKVORLAGE_USW {
            get {
                return ResourceManager.GetString("WAEHLEN_SIE_IHRE_VERWENDETE_DRUCKVORLAGE_USW", resourceCulture);
            }
        }
        
        public static string WAEHRUNG {
            get {
                return ResourceManager.GetString("WAEHRUNG", resourceCulture);
            }
        }
        
        public static string WARENEINGANG {
            get {
                return ResourceManager.GetString("WARENEINGANG", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_AUS_ARTIKELVERWALTUNG {
            get {
                return ResourceManager.GetString("WARENEINGANG_AUS_ARTIKELVERWALTUNG", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_AUS_EINER_BESTELLUNG {
            get {
                return ResourceManager.GetString("WARENEINGANG_AUS_EINER_BESTELLUNG", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_BR_BUCHEN {
            get {
                return ResourceManager.GetString("WARENEINGANG_BR_BUCHEN", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_BUCHEN {
            get {
                return ResourceManager.GetString("WARENEINGANG_BUCHEN", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_BUCHEN_USW {
            get {
                return ResourceManager.GetString("WARENEINGANG_BUCHEN_USW", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_ERFOLGREICH {
            get {
                return ResourceManager.GetString("WARENEINGANG_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string WARENEINGANG_GEBUCHT {
            get {
                return ResourceManager.GetString("WARENEINGANG_GEBUCHT", resourceCulture);
            }
        }
        
        public static string WARENEINGANGSETIKETT_DRUCKEN {
            get {
                return ResourceManager.GetString("WARENEINGANGSETIKETT_DRUCKEN", resourceCulture);
            }
        }
        
        public static string WARENGRUPPEN {
            get {
                return ResourceManager.GetString("WARENGRUPPEN", resourceCulture);
            }
        }
        
        public static string WARNUNG {
            get {
                return ResourceManager.GetString("WARNUNG", resourceCulture);
            }
        }
        
        public static string WARNUNG_LOG_NICHT_SCHREIBEN {
            get {
                return ResourceManager.GetString("WARNUNG_LOG_NICHT_SCHREIBEN", resourceCulture);
            }
        }
        
        public static string WARUNMELDUNG_BEIM_EMAIL_SENDEN {
            get {
                return ResourceManager.GetString("WARUNMELDUNG_BEIM_EMAIL_SENDEN", resourceCulture);
            }
        }
        
        public static string WAS_SOLL_KOPIERT_WERDEN {
            get {
                return ResourceManager.GetString("WAS_SOLL_KOPIERT_WERDEN", resourceCulture);
            }
        }
        
        public static string WEB_UPLOAD {
            get {
                return ResourceManager.GetString("WEB_UPLOAD", resourceCulture);
            }
        }
        
        public static string WEB_UPLOAD_UND_ERECHNUNG_SPEICHERN {
            get {
                return ResourceManager.GetString("WEB_UPLOAD_UND_ERECHNUNG_SPEICHERN", resourceCulture);
            }
        }
        
        public static string WEBSERVICE {
            get {
                return ResourceManager.GetString("WEBSERVICE", resourceCulture);
            }
        }
        
        public static string WEBSHOP {
            get {
                return ResourceManager.GetString("WEBSHOP", resourceCulture);
            }
        }
        
        public static string WEBSHOP_BR_AKTUALISIEREN {
            get {
                return ResourceManager.GetString("WEBSHOP_BR_AKTUALISIEREN", resourceCulture);
            }
        }
        
        public static string WEISS {
            get {
                return ResourceManager.GetString("WEISS", resourceCulture);
            }
        }
        
        public static string WEITER {
            get {
                return ResourceManager.GetString("WEITER", resourceCulture);
            }
        }
        
        public static string WEITERE_INFORMATIONEN_ZUM_THEMA_RECHNUNGSWIEDERHOLUNG_USW {
            get {
                return ResourceManager.GetString("WEITERE_INFORMATIONEN_ZUM_THEMA_RECHNUNGSWIEDERHOLUNG_USW", resourceCulture);
            }
        }
        
        public static string WELCHE_DATEI_MOECHTEN_SIE_IMPORTIEREN {
            get {
                return ResourceManager.GetString("WELCHE_DATEI_MOECHTEN_SIE_IMPORTIEREN", resourceCulture);
            }
        }
        
        public static string WELCHE_TABELLE_MOECHTEN_SIE_IMPORTIEREN {
            get {
                return ResourceManager.GetString("WELCHE_TABELLE_MOECHTEN_SIE_IMPORTIEREN", resourceCulture);
            }
        }
        
        public static string WELCHES_FELD_SOLL_ZUR_IDENTIFIKATION_USW {
            get {
                return ResourceManager.GetString("WELCHES_FELD_SOLL_ZUR_IDENTIFIKATION_USW", resourceCulture);
            }
        }
        
        public static string WELCHES_FELD_ZUR_INDENTIFIKATION {
            get {
                return ResourceManager.GetString("WELCHES_FELD_ZUR_INDENTIFIKATION", resourceCulture);
            }
        }
        
        public static string WENN_DAS_MAHNVERFAHREN_FUER_EIN_DOKUMENT_USW {
            get {
                return ResourceManager.GetString("WENN_DAS_MAHNVERFAHREN_FUER_EIN_DOKUMENT_USW", resourceCulture);
            }
        }
        
        public static string WENN_DER_TEST_ERFOLGREICH_WAR_CUSTOMER_DISPLAY_USW {
            get {
                return ResourceManager.GetString("WENN_DER_TEST_ERFOLGREICH_WAR_CUSTOMER_DISPLAY_USW", resourceCulture);
            }
        }
        
        public static string WENN_SIE_BEREITS_EINE_LOKAL_USW {
            get {
                return ResourceManager.GetString("WENN_SIE_BEREITS_EINE_LOKAL_USW", resourceCulture);
            }
        }
        
        public static string WENN_SIE_DIE_ARTIKELVERWALTUNG_VERWENDEN_WOLLEN_BR_USW {
            get {
                return ResourceManager.GetString("WENN_SIE_DIE_ARTIKELVERWALTUNG_VERWENDEN_WOLLEN_BR_USW", resourceCulture);
            }
        }
        
        public static string WENN_SIE_EINEN_KUNDEN_AUS_DER_LISTE_INFO {
            get {
                return ResourceManager.GetString("WENN_SIE_EINEN_KUNDEN_AUS_DER_LISTE_INFO", resourceCulture);
            }
        }
        
        public static string WENN_SIE_EINEN_NAMEN_LEER_LASSEN_USW {
            get {
                return ResourceManager.GetString("WENN_SIE_EINEN_NAMEN_LEER_LASSEN_USW", resourceCulture);
            }
        }
        
        public static string WENN_SIE_POSITIONEN_UEBERARBEITEN_MOECHTEN_INFO {
            get {
                return ResourceManager.GetString("WENN_SIE_POSITIONEN_UEBERARBEITEN_MOECHTEN_INFO", resourceCulture);
            }
        }
        
        public static string WENN_SIE_SCHON_EINE_SERIENNUMMER_GEKAUFT_HABEN_USW {
            get {
                return ResourceManager.GetString("WENN_SIE_SCHON_EINE_SERIENNUMMER_GEKAUFT_HABEN_USW", resourceCulture);
            }
        }
        
        public static string WERT {
            get {
                return ResourceManager.GetString("WERT", resourceCulture);
            }
        }
        
        public static string WICHTIGER_HINWEIS {
            get {
                return ResourceManager.GetString("WICHTIGER_HINWEIS", resourceCulture);
            }
        }
        
        public static string WIEDERHERSTELLEN {
            get {
                return ResourceManager.GetString("WIEDERHERSTELLEN", resourceCulture);
            }
        }
        
        public static string WIEDERHERSTELLUNG_ERFOLGREICH {
            get {
                return ResourceManager.GetString("WIEDERHERSTELLUNG_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string WIEDERHOLEN {
            get {
                return ResourceManager.GetString("WIEDERHOLEN", resourceCulture);
            }
        }
        
        public static string WIEDERHOLUNG {
            get {
                return ResourceManager.GetString("WIEDERHOLUNG", resourceCulture);
            }
        }
        
        public static string WIEDERHOLUNG_AKTIVIEREN {
            get {
                return ResourceManager.GetString("WIEDERHOLUNG_AKTIVIEREN", resourceCulture);
            }
        }
        
        public static string WIEDERHOLUNGEN {
            get {
                return ResourceManager.GetString("WIEDERHOLUNGEN", resourceCulture);
            }
        }
        
        public static string WIEDERHOLUNGSSTATUS {
            get {
                return ResourceManager.GetString("WIEDERHOLUNGSSTATUS", resourceCulture);
            }
        }
        
        public static string WIRD_ALS_GUTSCHRIFT_VERBUCHT {
            get {
                return ResourceManager.GetString("WIRD_ALS_GUTSCHRIFT_VERBUCHT", resourceCulture);
            }
        }
        
        public static string WIRD_GEDRUCKT {
            get {
                return ResourceManager.GetString("WIRD_GEDRUCKT", resourceCulture);
            }
        }
        
        public static string WIRKLICH_FRAGE {
            get {
                return ResourceManager.GetString("WIRKLICH_FRAGE", resourceCulture);
            }
        }
        
        public static string WIRKLICH_LOESCHEN {
            get {
                return ResourceManager.GetString("WIRKLICH_LOESCHEN", resourceCulture);
            }
        }
        
        public static string WISSENSDATENBANK {
            get {
                return ResourceManager.GetString("WISSENSDATENBANK", resourceCulture);
            }
        }
        
        public static string WISSENSDATENBANK_ZEITENERFASSUNG_USW {
            get {
                return ResourceManager.GetString("WISSENSDATENBANK_ZEITENERFASSUNG_USW", resourceCulture);
            }
        }
        
        public static string WO_IM_NETZWERK_SOLL_DIE_SOFTWARE_BETRIEBEN_WERDEN {
            get {
                return ResourceManager.GetString("WO_IM_NETZWERK_SOLL_DIE_SOFTWARE_BETRIEBEN_WERDEN", resourceCulture);
            }
        }
        
        public static string WO_WOLLEN_SIE_WELLENEX_NETZWERK_EINRICHTEN {
            get {
                return ResourceManager.GetString("WO_WOLLEN_SIE_WELLENEX_NETZWERK_EINRICHTEN", resourceCulture);
            }
        }
        
        public static string WOCHEN {
            get {
                return ResourceManager.GetString("WOCHEN", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DEN_ANSPRECHPARTNER_WIRKLICH_LOESCHEN {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DEN_ANSPRECHPARTNER_WIRKLICH_LOESCHEN", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DEN_EINTRAG_WIRKLICH_LOESCHEN {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DEN_EINTRAG_WIRKLICH_LOESCHEN", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DEN_LIEFERANTEN_X_WIRKLICH_LOESCHEN {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DEN_LIEFERANTEN_X_WIRKLICH_LOESCHEN", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DIE_BESCHREIBUNG_IHRER_PRODUKTE_USW {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DIE_BESCHREIBUNG_IHRER_PRODUKTE_USW", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DIE_BESCHREIBUNG_SCHRIFTGROESSE_USW {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DIE_BESCHREIBUNG_SCHRIFTGROESSE_USW", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DIE_DATEI_SPEICHERN_FRAGE {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DIE_DATEI_SPEICHERN_FRAGE", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_DIE_DATEN_SPEICHERN_FRAGE {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_DIE_DATEN_SPEICHERN_FRAGE", resourceCulture);
            }
        }
        
        public static string WOLLEN_SIE_WIRKLICH_ALLE_ARTIKEL_LÖSCHEN {
            get {
                return ResourceManager.GetString("WOLLEN_SIE_WIRKLICH_ALLE_ARTIKEL_LÖSCHEN", resourceCulture);
            }
        }
    }
}
