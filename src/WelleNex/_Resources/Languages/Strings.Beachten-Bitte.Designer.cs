namespace WelleNex._Resources.Languages {
    public partial class Strings {

        public static string BEACHTEN_SIE_DIE_VIELEN_ZUSAETZLICHEN_MOEGLICHKEITEN_INFO {
            get {
                return ResourceManager.GetString("BEACHTEN_SIE_DIE_VIELEN_ZUSAETZLICHEN_MOEGLICHKEITEN_INFO", resourceCulture);
            }
        }
        
        public static string BEARBEITEN {
            get {
                return ResourceManager.GetString("BEARBEITEN", resourceCulture);
            }
        }
        
        public static string BEARBEITER {
            get {
                return ResourceManager.GetString("BEARBEITER", resourceCulture);
            }
        }
        
        public static string BEENDEN {
            get {
                return ResourceManager.GetString("BEENDEN", resourceCulture);
            }
        }
        
        public static string BEGINN_DER_BERECHNUNG {
            get {
                return ResourceManager.GetString("BEGINN_DER_BERECHNUNG", resourceCulture);
            }
        }
        
        public static string BEI {
            get {
                return ResourceManager.GetString("BEI", resourceCulture);
            }
        }
        
        public static string BEI_DER_AENDERUNG_SIND_X_KONFLIKTE_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEI_DER_AENDERUNG_SIND_X_KONFLIKTE_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEI_DER_AUSWAHL_EINER_DATEI_WURDE_EIN_FEHLER_AUSGELOEST {
            get {
                return ResourceManager.GetString("BEI_DER_AUSWAHL_EINER_DATEI_WURDE_EIN_FEHLER_AUSGELOEST", resourceCulture);
            }
        }
        
        public static string BEI_DER_ERSTELLEN_DER_ANZAHLUNG_IST_EIN_FEHLER_AUFGERTRETEN {
            get {
                return ResourceManager.GetString("BEI_DER_ERSTELLEN_DER_ANZAHLUNG_IST_EIN_FEHLER_AUFGERTRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_ANLEGEN_NEUER_KUNDEN_ARTIKEL_FIBU {
            get {
                return ResourceManager.GetString("BEIM_ANLEGEN_NEUER_KUNDEN_ARTIKEL_FIBU", resourceCulture);
            }
        }
        
        public static string BEIM_ERSTELLEN_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_ERSTELLEN_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_HINZUFUEGEN_DER_DATEI_X_WURDE_EIN_FEHLER_AUSGELOEST {
            get {
                return ResourceManager.GetString("BEIM_HINZUFUEGEN_DER_DATEI_X_WURDE_EIN_FEHLER_AUSGELOEST", resourceCulture);
            }
        }
        
        public static string BEIM_HOCHLADEN_FEHLER {
            get {
                return ResourceManager.GetString("BEIM_HOCHLADEN_FEHLER", resourceCulture);
            }
        }
        
        public static string BEIM_KOPIEREN_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_KOPIEREN_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_BEREICHE_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_BEREICHE_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_BESTELLUNG_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_BESTELLUNG_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_COMMUNITYS_FUR_USW {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_COMMUNITYS_FUR_USW", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_EINTRAEGE_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_EINTRAEGE_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_ITEMS_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_ITEMS_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DER_LIEFERANTEN_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DER_LIEFERANTEN_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LADEN_DES_PRODUKTES_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LADEN_DES_PRODUKTES_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LOESCHEN_DER_X_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LOESCHEN_DER_X_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_LOESCHEN_X_Y_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_LOESCHEN_X_Y_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_MAHNEN_DER_RECHNUNG_SIND_FOLGENDE_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_MAHNEN_DER_RECHNUNG_SIND_FOLGENDE_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_NAECHSTEN_LOGIN_PASSWORD_AENDERN {
            get {
                return ResourceManager.GetString("BEIM_NAECHSTEN_LOGIN_PASSWORD_AENDERN", resourceCulture);
            }
        }
        
        public static string BEIM_SENDEN_DER_MAHNUNG_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_SENDEN_DER_MAHNUNG_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_SENDEN_TESTEMAIL_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_SENDEN_TESTEMAIL_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEIM_SPEICHERN_DER_DATEI_IST_EIN_BERECHTIGUNSFEHLER_AUFGETRETEN_ETC_AUF_X {
            get {
                return ResourceManager.GetString("BEIM_SPEICHERN_DER_DATEI_IST_EIN_BERECHTIGUNSFEHLER_AUFGETRETEN_ETC_AUF_X", resourceCulture);
            }
        }
        
        public static string BEIM_SPEICHERN_DES_PRODUKTES {
            get {
                return ResourceManager.GetString("BEIM_SPEICHERN_DES_PRODUKTES", resourceCulture);
            }
        }
        
        public static string BEIM_VERSENDEN_IST_EIN_FEHLER_AUFGETRETEN {
            get {
                return ResourceManager.GetString("BEIM_VERSENDEN_IST_EIN_FEHLER_AUFGETRETEN", resourceCulture);
            }
        }
        
        public static string BEISPIEL {
            get {
                return ResourceManager.GetString("BEISPIEL", resourceCulture);
            }
        }
        
        public static string BELEG {
            get {
                return ResourceManager.GetString("BELEG", resourceCulture);
            }
        }
        
        public static string BELEG_DRUCKEN {
            get {
                return ResourceManager.GetString("BELEG_DRUCKEN", resourceCulture);
            }
        }
        
        public static string BEMERKUNG {
            get {
                return ResourceManager.GetString("BEMERKUNG", resourceCulture);
            }
        }
        
        public static string BEMERKUNGEN {
            get {
                return ResourceManager.GetString("BEMERKUNGEN", resourceCulture);
            }
        }
        
        public static string BENOETIGEN_SIE_HILFE {
            get {
                return ResourceManager.GetString("BENOETIGEN_SIE_HILFE", resourceCulture);
            }
        }
        
        public static string BENUTZER {
            get {
                return ResourceManager.GetString("BENUTZER", resourceCulture);
            }
        }
        
        public static string BENUTZERNAME {
            get {
                return ResourceManager.GetString("BENUTZERNAME", resourceCulture);
            }
        }
        
        public static string BERECHNET_AUF_DEN_DECKUNGSBEITRAG_X_Y {
            get {
                return ResourceManager.GetString("BERECHNET_AUF_DEN_DECKUNGSBEITRAG_X_Y", resourceCulture);
            }
        }
        
        public static string BERECHNET_AUF_DIE_RECHNUNGSSUMME_X_Y {
            get {
                return ResourceManager.GetString("BERECHNET_AUF_DIE_RECHNUNGSSUMME_X_Y", resourceCulture);
            }
        }
        
        public static string BEREICH_WAEHLEN {
            get {
                return ResourceManager.GetString("BEREICH_WAEHLEN", resourceCulture);
            }
        }
        
        public static string BEREICH_ZUWEISEN {
            get {
                return ResourceManager.GetString("BEREICH_ZUWEISEN", resourceCulture);
            }
        }
        
        public static string BEREICHE {
            get {
                return ResourceManager.GetString("BEREICHE", resourceCulture);
            }
        }
        
        public static string BEREINIGEN {
            get {
                return ResourceManager.GetString("BEREINIGEN", resourceCulture);
            }
        }
        
        public static string BEREITS_VERRECHNETE_PROVISIONEN {
            get {
                return ResourceManager.GetString("BEREITS_VERRECHNETE_PROVISIONEN", resourceCulture);
            }
        }
        
        public static string BERICHTE {
            get {
                return ResourceManager.GetString("BERICHTE", resourceCulture);
            }
        }
        
        public static string BESCHREIBUNG {
            get {
                return ResourceManager.GetString("BESCHREIBUNG", resourceCulture);
            }
        }
        
        public static string BESCHREIBUNG_DER_BR_TAETIGKEIT {
            get {
                return ResourceManager.GetString("BESCHREIBUNG_DER_BR_TAETIGKEIT", resourceCulture);
            }
        }
        
        public static string BESTAETIGUNGSCODE {
            get {
                return ResourceManager.GetString("BESTAETIGUNGSCODE", resourceCulture);
            }
        }
        
        public static string BESTAETIGUNGSCODE_ZUSENDEN {
            get {
                return ResourceManager.GetString("BESTAETIGUNGSCODE_ZUSENDEN", resourceCulture);
            }
        }
        
        public static string BESTEHENDE_DATENBANK {
            get {
                return ResourceManager.GetString("BESTEHENDE_DATENBANK", resourceCulture);
            }
        }
        
        public static string BESTELLREFERENZ_HAT_NICHT_DAS_RICHTIGE_FORMAT {
            get {
                return ResourceManager.GetString("BESTELLREFERENZ_HAT_NICHT_DAS_RICHTIGE_FORMAT", resourceCulture);
            }
        }
        
        public static string BESTELLUNG {
            get {
                return ResourceManager.GetString("BESTELLUNG", resourceCulture);
            }
        }
        
        public static string BESTELLUNG_SUCHEN {
            get {
                return ResourceManager.GetString("BESTELLUNG_SUCHEN", resourceCulture);
            }
        }
        
        public static string BESTELLUNGEN {
            get {
                return ResourceManager.GetString("BESTELLUNGEN", resourceCulture);
            }
        }
        
        public static string BESTELLUNGSSUMME_BRUTTO_X {
            get {
                return ResourceManager.GetString("BESTELLUNGSSUMME_BRUTTO_X", resourceCulture);
            }
        }
        
        public static string BESTEN_ARTIKEL {
            get {
                return ResourceManager.GetString("BESTEN_ARTIKEL", resourceCulture);
            }
        }
        
        public static string BESTEN_KUNDEN {
            get {
                return ResourceManager.GetString("BESTEN_KUNDEN", resourceCulture);
            }
        }
        
        public static string BESTEUERUNGSART {
            get {
                return ResourceManager.GetString("BESTEUERUNGSART", resourceCulture);
            }
        }
        
        public static string BETRAG {
            get {
                return ResourceManager.GetString("BETRAG", resourceCulture);
            }
        }
        
        public static string BETRAG_ABZIEHEN {
            get {
                return ResourceManager.GetString("BETRAG_ABZIEHEN", resourceCulture);
            }
        }
        
        public static string BETRAG_DAZURECHNEN {
            get {
                return ResourceManager.GetString("BETRAG_DAZURECHNEN", resourceCulture);
            }
        }
        
        public static string BETRAG_DER_RECHNUNG {
            get {
                return ResourceManager.GetString("BETRAG_DER_RECHNUNG", resourceCulture);
            }
        }
        
        public static string BETRAG_DES_SKONTOS {
            get {
                return ResourceManager.GetString("BETRAG_DES_SKONTOS", resourceCulture);
            }
        }
        
        public static string BETRAG_NACH_ABZUG_DES_SKONTOS {
            get {
                return ResourceManager.GetString("BETRAG_NACH_ABZUG_DES_SKONTOS", resourceCulture);
            }
        }
        
        public static string BETREFF {
            get {
                return ResourceManager.GetString("BETREFF", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_ANGEBOT {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_ANGEBOT", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_AUFTRAG {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_AUFTRAG", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_BESTELLUNG {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_BESTELLUNG", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_GUTSCHRIFT {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_GUTSCHRIFT", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_LIEFERSCHEIN {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_LIEFERSCHEIN", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_RECHNUNG {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_RECHNUNG", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_SAMMELRECHNUNG {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_SAMMELRECHNUNG", resourceCulture);
            }
        }
        
        public static string BETREFF_TEXT_FUER_SCHLUSSRECHNUNG {
            get {
                return ResourceManager.GetString("BETREFF_TEXT_FUER_SCHLUSSRECHNUNG", resourceCulture);
            }
        }
        
        public static string BETREFF_UNZULAESSIGE_ZEICHEN_ERECHNUNG {
            get {
                return ResourceManager.GetString("BETREFF_UNZULAESSIGE_ZEICHEN_ERECHNUNG", resourceCulture);
            }
        }
        
        public static string BETRIFFT {
            get {
                return ResourceManager.GetString("BETRIFFT", resourceCulture);
            }
        }
        
        public static string BETRIFFT_KUNDEN {
            get {
                return ResourceManager.GetString("BETRIFFT_KUNDEN", resourceCulture);
            }
        }
        
        public static string BEVOR_EINE_LOESUNG_ERSTELLT_WERDEN_KANN_MUSS_USW {
            get {
                return ResourceManager.GetString("BEVOR_EINE_LOESUNG_ERSTELLT_WERDEN_KANN_MUSS_USW", resourceCulture);
            }
        }
        
        public static string BEVOR_SIE_DIESES_DOKUMENT_NUN_ENDGUELTIG_SPEICHERN_USW {
            get {
                return ResourceManager.GetString("BEVOR_SIE_DIESES_DOKUMENT_NUN_ENDGUELTIG_SPEICHERN_USW", resourceCulture);
            }
        }
        
        public static string BEVORZUGTER_SPEDITEUR {
            get {
                return ResourceManager.GetString("BEVORZUGTER_SPEDITEUR", resourceCulture);
            }
        }
        
        public static string BEZAHLEN {
            get {
                return ResourceManager.GetString("BEZAHLEN", resourceCulture);
            }
        }
        
        public static string BEZAHLT {
            get {
                return ResourceManager.GetString("BEZAHLT", resourceCulture);
            }
        }
        
        public static string BEZAHLT_BR_JA_NEIN {
            get {
                return ResourceManager.GetString("BEZAHLT_BR_JA_NEIN", resourceCulture);
            }
        }
        
        public static string BEZAHLT_SPEICHERN_UND_BR_NAECHSTE_BUCHUNG {
            get {
                return ResourceManager.GetString("BEZAHLT_SPEICHERN_UND_BR_NAECHSTE_BUCHUNG", resourceCulture);
            }
        }
        
        public static string BEZEICHNUNG {
            get {
                return ResourceManager.GetString("BEZEICHNUNG", resourceCulture);
            }
        }
        
        public static string BEZIEHUNGEN {
            get {
                return ResourceManager.GetString("BEZIEHUNGEN", resourceCulture);
            }
        }
        
        public static string BIC {
            get {
                return ResourceManager.GetString("BIC", resourceCulture);
            }
        }
        
        public static string BILD {
            get {
                return ResourceManager.GetString("BILD", resourceCulture);
            }
        }
        
        public static string BILDER {
            get {
                return ResourceManager.GetString("BILDER", resourceCulture);
            }
        }
        
        public static string BILDID {
            get {
                return ResourceManager.GetString("BILDID", resourceCulture);
            }
        }
        
        public static string BIS {
            get {
                return ResourceManager.GetString("BIS", resourceCulture);
            }
        }
        
        public static string BIS_ZU_20_ZEICHEN_DARF_DER_NAME_LANG_SEIN {
            get {
                return ResourceManager.GetString("BIS_ZU_20_ZEICHEN_DARF_DER_NAME_LANG_SEIN", resourceCulture);
            }
        }
        
        public static string BIS_ZUM {
            get {
                return ResourceManager.GetString("BIS_ZUM", resourceCulture);
            }
        }
        
        public static string BISHERIGE_BUCHUNGEN {
            get {
                return ResourceManager.GetString("BISHERIGE_BUCHUNGEN", resourceCulture);
            }
        }
        
        public static string BITTE_BEARBEITUNG_DOKUMENT_ABSCHLIESSEN {
            get {
                return ResourceManager.GetString("BITTE_BEARBEITUNG_DOKUMENT_ABSCHLIESSEN", resourceCulture);
            }
        }
        
        public static string BITTE_BETREFF {
            get {
                return ResourceManager.GetString("BITTE_BETREFF", resourceCulture);
            }
        }
        
        public static string BITTE_EINEN_GUELTIGEN_WERT_EINGEBEN {
            get {
                return ResourceManager.GetString("BITTE_EINEN_GUELTIGEN_WERT_EINGEBEN", resourceCulture);
            }
        }
        
        public static string BITTE_EINEN_NAMEN_EINGEBEN {
            get {
                return ResourceManager.GetString("BITTE_EINEN_NAMEN_EINGEBEN", resourceCulture);
            }
        }
        
        public static string BITTE_EMAIL {
            get {
                return ResourceManager.GetString("BITTE_EMAIL", resourceCulture);
            }
        }
        
        public static string BITTE_FUER_ALLE_ARTIKEL_EINE_BESCHREIBUNG {
            get {
                return ResourceManager.GetString("BITTE_FUER_ALLE_ARTIKEL_EINE_BESCHREIBUNG", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DEN_NAMEN_DES_RECHNUNGSEMPFAENGERS_AN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DEN_NAMEN_DES_RECHNUNGSEMPFAENGERS_AN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DEN_ORT_DES_RECHNUNGSEMPFAENGERS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DEN_ORT_DES_RECHNUNGSEMPFAENGERS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DEN_ORT_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DEN_ORT_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DEN_RECHNUNGSSTELLER_UND_DAS_DATUM_DER_RECHNUNG_AN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DEN_RECHNUNGSSTELLER_UND_DAS_DATUM_DER_RECHNUNG_AN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DEN_STRASSENNAMEN_DES_RECHNUNGSEMPFAENGERS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DEN_STRASSENNAMEN_DES_RECHNUNGSEMPFAENGERS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_ADRESSE_DES_RECHNUNGSEMPFAENGERS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_ADRESSE_DES_RECHNUNGSEMPFAENGERS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_ANREDE_DES_RECHNUNGSEMPFAENGERS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_ANREDE_DES_RECHNUNGSEMPFAENGERS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_BEZEICHNUNG_IHRES_UNTERNEHMENS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_BEZEICHNUNG_IHRES_UNTERNEHMENS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_HAUSNUMMER_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_HAUSNUMMER_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_PLZ_DES_RECHNUNGSEMPFAENGERS_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_PLZ_DES_RECHNUNGSEMPFAENGERS_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_PLZ_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_PLZ_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_DIE_STRASSE_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_DIE_STRASSE_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EIN_DATUM_UND_EINE_ZAHLUNGSART_AN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EIN_DATUM_UND_EINE_ZAHLUNGSART_AN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EINE_GUELTIGE_ZAHL_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EINE_GUELTIGE_ZAHL_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EINE_SERIENNUMMER_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EINE_SERIENNUMMER_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EINEN_BETREFF_FUER_DAS_DOKUMENT_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EINEN_BETREFF_FUER_DAS_DOKUMENT_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EINEN_GUELTIGEN_NAMEN_FUER_DIE_NEUE_DRUCKVORLAGE_USW {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EINEN_GUELTIGEN_NAMEN_FUER_DIE_NEUE_DRUCKVORLAGE_USW", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_EINEN_NAMEN_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_EINEN_NAMEN_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_FUER_ALLE_ARTIKEL_EINE_EINHEIT_AN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_FUER_ALLE_ARTIKEL_EINE_EINHEIT_AN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_IHR_LAND_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_IHR_LAND_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_IHRE_TELEFONNUMMER_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_IHRE_TELEFONNUMMER_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GEBEN_SIE_ZUMINDEST_EINE_POSITION_IN_IHR_DOKUMENT_EIN {
            get {
                return ResourceManager.GetString("BITTE_GEBEN_SIE_ZUMINDEST_EINE_POSITION_IN_IHR_DOKUMENT_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_GUELTIGE_EMAILADRESSE {
            get {
                return ResourceManager.GetString("BITTE_GUELTIGE_EMAILADRESSE", resourceCulture);
            }
        }
        
        public static string BITTE_HABEN_SIE_NOCH_GEDULD {
            get {
                return ResourceManager.GetString("BITTE_HABEN_SIE_NOCH_GEDULD", resourceCulture);
            }
        }
        
        public static string BITTE_INFORMIEREN_SIE_DAS_INKASSOBUERO_USW {
            get {
                return ResourceManager.GetString("BITTE_INFORMIEREN_SIE_DAS_INKASSOBUERO_USW", resourceCulture);
            }
        }
        
        public static string BITTE_KLICKEN_SIE_AUF_OK_UM_EMAILPROGRAMM_ZU_OEFFNEN {
            get {
                return ResourceManager.GetString("BITTE_KLICKEN_SIE_AUF_OK_UM_EMAILPROGRAMM_ZU_OEFFNEN", resourceCulture);
            }
        }
        
        public static string BITTE_KLICKEN_SIE_AUF_OK_UM_IHR_EMAIL_USW {
            get {
                return ResourceManager.GetString("BITTE_KLICKEN_SIE_AUF_OK_UM_IHR_EMAIL_USW", resourceCulture);
            }
        }
        
        public static string BITTE_SMTP_ZUGANGSDATEN {
            get {
                return ResourceManager.GetString("BITTE_SMTP_ZUGANGSDATEN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_DIE_BESTELLREFERENZ_IM_FELD_REFERENZ_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_DIE_BESTELLREFERENZ_IM_FELD_REFERENZ_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_DIE_ZEILE_ZUM_IMPORTIEREN_HIER_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_DIE_ZEILE_ZUM_IMPORTIEREN_HIER_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_EIN_LIEFERDATUM_BEIM_LEISTUNGSZEITRAUM_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_EIN_LIEFERDATUM_BEIM_LEISTUNGSZEITRAUM_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_EINEN_SCHLUSSTEXT_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_EINEN_SCHLUSSTEXT_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_EINEN_VORTEXT_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_EINEN_VORTEXT_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IHRE_LIEFERANTENNUMMER_BEIM_KUNDEN_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IHRE_LIEFERANTENNUMMER_BEIM_KUNDEN_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ANREDE {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ANREDE", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_DEN_KONTOINHABER_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_DEN_KONTOINHABER_EIN", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_EMAIL {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_EMAIL", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENADRESSE {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENADRESSE", resourceCulture);
            }
        }
        
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENNAMEN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENNAMEN", resourceCulture);
            }
        }
    }
}
