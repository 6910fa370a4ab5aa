namespace WelleNex._Resources.Languages {
    public partial class Strings {
        
        public static string KONNTE_UPDATER_NICHT_STARTEN_UEBERPRUEFEN_ETC_AUF_X {
            get {
                return ResourceManager.GetString("KONNTE_UPDATER_NICHT_STARTEN_UEBERPRUEFEN_ETC_AUF_X", resourceCulture);
            }
        }
        
        public static string KONNTE_X_NICHT_NACH_Y_VERSCHIEBEN {
            get {
                return ResourceManager.GetString("KONNTE_X_NICHT_NACH_Y_VERSCHIEBEN", resourceCulture);
            }
        }
        
        public static string KONTAKTDATEN {
            get {
                return ResourceManager.GetString("KONTAKTDATEN", resourceCulture);
            }
        }
        
        public static string KONTAKTPERSON {
            get {
                return ResourceManager.GetString("KONTAKTPERSON", resourceCulture);
            }
        }
        
        public static string KONTO_IBAN {
            get {
                return ResourceManager.GetString("KONTO_IBAN", resourceCulture);
            }
        }
        
        public static string KONTONUMMER {
            get {
                return ResourceManager.GetString("KONTONUMMER", resourceCulture);
            }
        }
        
        public static string KONTROLLIEREN_SIE_BITTE_IHRE_LAGESTAENDE {
            get {
                return ResourceManager.GetString("KONTROLLIEREN_SIE_BITTE_IHRE_LAGESTAENDE", resourceCulture);
            }
        }
        
        public static string KOPIE_AN {
            get {
                return ResourceManager.GetString("KOPIE_AN", resourceCulture);
            }
        }
        
        public static string KOPIE_AN_MICH {
            get {
                return ResourceManager.GetString("KOPIE_AN_MICH", resourceCulture);
            }
        }
        
        public static string KOPIEN_BR_DRUCKEN {
            get {
                return ResourceManager.GetString("KOPIEN_BR_DRUCKEN", resourceCulture);
            }
        }
        
        public static string KOPIEN_ERFOLGREICH_GEDRUCKT {
            get {
                return ResourceManager.GetString("KOPIEN_ERFOLGREICH_GEDRUCKT", resourceCulture);
            }
        }
        
        public static string KOPIERE_AUSGABEN {
            get {
                return ResourceManager.GetString("KOPIERE_AUSGABEN", resourceCulture);
            }
        }
        
        public static string KopiereArtikelBilder {
            get {
                return ResourceManager.GetString("KopiereArtikelBilder", resourceCulture);
            }
        }
        
        public static string KopiereDruckvorlage {
            get {
                return ResourceManager.GetString("KopiereDruckvorlage", resourceCulture);
            }
        }
        
        public static string KopiereMainLeer {
            get {
                return ResourceManager.GetString("KopiereMainLeer", resourceCulture);
            }
        }
        
        public static string KopiereMandantenSettingsDatei {
            get {
                return ResourceManager.GetString("KopiereMandantenSettingsDatei", resourceCulture);
            }
        }
        
        public static string KOPIEREN {
            get {
                return ResourceManager.GetString("KOPIEREN", resourceCulture);
            }
        }
        
        public static string Kopieren_Abgeschlossen {
            get {
                return ResourceManager.GetString("Kopieren_Abgeschlossen", resourceCulture);
            }
        }
        
        public static string KOPIEREN_IN {
            get {
                return ResourceManager.GetString("KOPIEREN_IN", resourceCulture);
            }
        }
        
        public static string KOPIEREN_IN_BR_NEUE_POSITION {
            get {
                return ResourceManager.GetString("KOPIEREN_IN_BR_NEUE_POSITION", resourceCulture);
            }
        }
        
        public static string KOPIEREN_IN_EINE_NEUE_BR_SAMMELRECHNUNG {
            get {
                return ResourceManager.GetString("KOPIEREN_IN_EINE_NEUE_BR_SAMMELRECHNUNG", resourceCulture);
            }
        }
        
        public static string KOPIEREN_IN_EINE_NEUE_BR_SCHLUSSRECHNUNG {
            get {
                return ResourceManager.GetString("KOPIEREN_IN_EINE_NEUE_BR_SCHLUSSRECHNUNG", resourceCulture);
            }
        }
        
        public static string KOPIEREN_IN_X {
            get {
                return ResourceManager.GetString("KOPIEREN_IN_X", resourceCulture);
            }
        }
        
        public static string KopiereNewsletterOrdner {
            get {
                return ResourceManager.GetString("KopiereNewsletterOrdner", resourceCulture);
            }
        }
        
        public static string KopiereProdukteOrdner {
            get {
                return ResourceManager.GetString("KopiereProdukteOrdner", resourceCulture);
            }
        }
        
        public static string KopiereSettingsdatei {
            get {
                return ResourceManager.GetString("KopiereSettingsdatei", resourceCulture);
            }
        }
        
        public static string KopiereTeamworkOrdner {
            get {
                return ResourceManager.GetString("KopiereTeamworkOrdner", resourceCulture);
            }
        }
        
        public static string KOPIERT_AUS {
            get {
                return ResourceManager.GetString("KOPIERT_AUS", resourceCulture);
            }
        }
        
        public static string KOPIERT_IN {
            get {
                return ResourceManager.GetString("KOPIERT_IN", resourceCulture);
            }
        }
        
        public static string KOSTEN {
            get {
                return ResourceManager.GetString("KOSTEN", resourceCulture);
            }
        }
        
        public static string KOSTEN_NETZWERK {
            get {
                return ResourceManager.GetString("KOSTEN_NETZWERK", resourceCulture);
            }
        }
        
        public static string KRANKENSTAND {
            get {
                return ResourceManager.GetString("KRANKENSTAND", resourceCulture);
            }
        }
        
        public static string KUERZLICH_VERWENDETE_FARBEN {
            get {
                return ResourceManager.GetString("KUERZLICH_VERWENDETE_FARBEN", resourceCulture);
            }
        }
        
        public static string KUNDE {
            get {
                return ResourceManager.GetString("KUNDE", resourceCulture);
            }
        }
        
        public static string KUNDE_ARTIKEL_ZUWEISEN {
            get {
                return ResourceManager.GetString("KUNDE_ARTIKEL_ZUWEISEN", resourceCulture);
            }
        }
        
        public static string KUNDE_AUSWAEHLEN {
            get {
                return ResourceManager.GetString("KUNDE_AUSWAEHLEN", resourceCulture);
            }
        }
        
        public static string KUNDE_BEARBEITEN {
            get {
                return ResourceManager.GetString("KUNDE_BEARBEITEN", resourceCulture);
            }
        }
        
        public static string KUNDE_WIRD_ANGELEGT {
            get {
                return ResourceManager.GetString("KUNDE_WIRD_ANGELEGT", resourceCulture);
            }
        }
        
        public static string KUNDEN {
            get {
                return ResourceManager.GetString("KUNDEN", resourceCulture);
            }
        }
        
        public static string KUNDEN_AUSWERTUNG {
            get {
                return ResourceManager.GetString("KUNDEN_AUSWERTUNG", resourceCulture);
            }
        }
        
        public static string KUNDEN_EDITOR {
            get {
                return ResourceManager.GetString("KUNDEN_EDITOR", resourceCulture);
            }
        }
        
        public static string KUNDENDATEN_AUS_DATENBANK_LADEN {
            get {
                return ResourceManager.GetString("KUNDENDATEN_AUS_DATENBANK_LADEN", resourceCulture);
            }
        }
        
        public static string KUNDENDATEN_AUS_DOKUMENT_KOPIEREN {
            get {
                return ResourceManager.GetString("KUNDENDATEN_AUS_DOKUMENT_KOPIEREN", resourceCulture);
            }
        }
        
        public static string KUNDENDATEN_LEEREN {
            get {
                return ResourceManager.GetString("KUNDENDATEN_LEEREN", resourceCulture);
            }
        }
        
        public static string KUNDENDATEN_NICHT_KOPIEREN {
            get {
                return ResourceManager.GetString("KUNDENDATEN_NICHT_KOPIEREN", resourceCulture);
            }
        }
        
        public static string KUNDENDISPLAY {
            get {
                return ResourceManager.GetString("KUNDENDISPLAY", resourceCulture);
            }
        }
        
        public static string KUNDENGRUPPE {
            get {
                return ResourceManager.GetString("KUNDENGRUPPE", resourceCulture);
            }
        }
        
        public static string KUNDENGRUPPEN {
            get {
                return ResourceManager.GetString("KUNDENGRUPPEN", resourceCulture);
            }
        }
        
        public static string KUNDENLISTE {
            get {
                return ResourceManager.GetString("KUNDENLISTE", resourceCulture);
            }
        }
        
        public static string KUNDENNAME {
            get {
                return ResourceManager.GetString("KUNDENNAME", resourceCulture);
            }
        }
        
        public static string KUNDENNR {
            get {
                return ResourceManager.GetString("KUNDENNR", resourceCulture);
            }
        }
        
        public static string KUNDENNUMMER {
            get {
                return ResourceManager.GetString("KUNDENNUMMER", resourceCulture);
            }
        }
        
        public static string KUNDENRABATT_UEBERSCHREITET_MAXIMALEN_PRODUKTRABATT_RABATT_WIRD_AUF_DEN_MAXIMALEN_PRODUKTRABATT_GESETZT {
            get {
                return ResourceManager.GetString("KUNDENRABATT_UEBERSCHREITET_MAXIMALEN_PRODUKTRABATT_RABATT_WIRD_AUF_DEN_MAXIMALEN_PRODUKTRABATT_GESETZT", resourceCulture);
            }
        }
        
        public static string KUNDENSPEZIFISCHE_PREISE {
            get {
                return ResourceManager.GetString("KUNDENSPEZIFISCHE_PREISE", resourceCulture);
            }
        }
        
        public static string KUNDENVERWALTUNG {
            get {
                return ResourceManager.GetString("KUNDENVERWALTUNG", resourceCulture);
            }
        }
        
        public static string KURSIV {
            get {
                return ResourceManager.GetString("KURSIV", resourceCulture);
            }
        }
        
        public static string LADE_ANGEBOTE {
            get {
                return ResourceManager.GetString("LADE_ANGEBOTE", resourceCulture);
            }
        }
        
        public static string LADE_ARTIKEL {
            get {
                return ResourceManager.GetString("LADE_ARTIKEL", resourceCulture);
            }
        }
        
        public static string LADE_AUFTRAEGE {
            get {
                return ResourceManager.GetString("LADE_AUFTRAEGE", resourceCulture);
            }
        }
        
        public static string LADE_BESTELLUNGEN {
            get {
                return ResourceManager.GetString("LADE_BESTELLUNGEN", resourceCulture);
            }
        }
        
        public static string LADE_EINSTELLUNGEN {
            get {
                return ResourceManager.GetString("LADE_EINSTELLUNGEN", resourceCulture);
            }
        }
        
        public static string LADE_GUTSCHRIFTEN {
            get {
                return ResourceManager.GetString("LADE_GUTSCHRIFTEN", resourceCulture);
            }
        }
        
        public static string LADE_KUNDEN {
            get {
                return ResourceManager.GetString("LADE_KUNDEN", resourceCulture);
            }
        }
        
        public static string LADE_LIEFERANTEN {
            get {
                return ResourceManager.GetString("LADE_LIEFERANTEN", resourceCulture);
            }
        }
        
        public static string LADE_LIEFERSCHEINE {
            get {
                return ResourceManager.GetString("LADE_LIEFERSCHEINE", resourceCulture);
            }
        }
        
        public static string LADE_MITARBEITER {
            get {
                return ResourceManager.GetString("LADE_MITARBEITER", resourceCulture);
            }
        }
        
        public static string LADE_RECHNUNGEN {
            get {
                return ResourceManager.GetString("LADE_RECHNUNGEN", resourceCulture);
            }
        }
        
        public static string LADE_SPEDITEURE {
            get {
                return ResourceManager.GetString("LADE_SPEDITEURE", resourceCulture);
            }
        }
        
        public static string LADEN {
            get {
                return ResourceManager.GetString("LADEN", resourceCulture);
            }
        }
        
        public static string LAENDER {
            get {
                return ResourceManager.GetString("LAENDER", resourceCulture);
            }
        }
        
        public static string LAENDERAUSWAHL {
            get {
                return ResourceManager.GetString("LAENDERAUSWAHL", resourceCulture);
            }
        }
        
        public static string LAENGE {
            get {
                return ResourceManager.GetString("LAENGE", resourceCulture);
            }
        }
        
        public static string LAGER {
            get {
                return ResourceManager.GetString("LAGER", resourceCulture);
            }
        }
        
        public static string LAGER_AKTUALISIEREN {
            get {
                return ResourceManager.GetString("LAGER_AKTUALISIEREN", resourceCulture);
            }
        }
        
        public static string LAGER_KONTROLLE {
            get {
                return ResourceManager.GetString("LAGER_KONTROLLE", resourceCulture);
            }
        }
        
        public static string LAGERBEWEGUNG {
            get {
                return ResourceManager.GetString("LAGERBEWEGUNG", resourceCulture);
            }
        }
        
        public static string LAGERBEWEGUNGEN {
            get {
                return ResourceManager.GetString("LAGERBEWEGUNGEN", resourceCulture);
            }
        }
        
        public static string LAGERINFORMATION {
            get {
                return ResourceManager.GetString("LAGERINFORMATION", resourceCulture);
            }
        }
        
        public static string LAGERPLATZ {
            get {
                return ResourceManager.GetString("LAGERPLATZ", resourceCulture);
            }
        }
        
        public static string LAGERSTAENDE_WURDEN_ERFOLGREICH_ANGEPASST {
            get {
                return ResourceManager.GetString("LAGERSTAENDE_WURDEN_ERFOLGREICH_ANGEPASST", resourceCulture);
            }
        }
        
        public static string LAGERSTAND {
            get {
                return ResourceManager.GetString("LAGERSTAND", resourceCulture);
            }
        }
        
        public static string LAGERSTAND_ALLER_POSITIONEN_AKTUALISIEREN {
            get {
                return ResourceManager.GetString("LAGERSTAND_ALLER_POSITIONEN_AKTUALISIEREN", resourceCulture);
            }
        }
        
        public static string LAGERSTAND_KONTROLL_LISTE {
            get {
                return ResourceManager.GetString("LAGERSTAND_KONTROLL_LISTE", resourceCulture);
            }
        }
        
        public static string LAGERSTAND_MAX {
            get {
                return ResourceManager.GetString("LAGERSTAND_MAX", resourceCulture);
            }
        }
        
        public static string LAGERSTAND_MIN {
            get {
                return ResourceManager.GetString("LAGERSTAND_MIN", resourceCulture);
            }
        }
        
        public static string LAGERSTAND_VERWENDEN {
            get {
                return ResourceManager.GetString("LAGERSTAND_VERWENDEN", resourceCulture);
            }
        }
        
        public static string LAGERVERWALTUNG {
            get {
                return ResourceManager.GetString("LAGERVERWALTUNG", resourceCulture);
            }
        }
        
        public static string LAND {
            get {
                return ResourceManager.GetString("LAND", resourceCulture);
            }
        }
        
        public static string LEERE_DATENBANK {
            get {
                return ResourceManager.GetString("LEERE_DATENBANK", resourceCulture);
            }
        }
        
        public static string LEGEN_SIE_IHRE_SORGEN_IN_DIE_HAENDE_USW {
            get {
                return ResourceManager.GetString("LEGEN_SIE_IHRE_SORGEN_IN_DIE_HAENDE_USW", resourceCulture);
            }
        }
        
        public static string LEGENDE {
            get {
                return ResourceManager.GetString("LEGENDE", resourceCulture);
            }
        }
        
        public static string LEISTUNGSZEITRAUM {
            get {
                return ResourceManager.GetString("LEISTUNGSZEITRAUM", resourceCulture);
            }
        }
        
        public static string LEISTUNGSZEITRAUM_ALS_LIEFERDATUM_NUTZEN {
            get {
                return ResourceManager.GetString("LEISTUNGSZEITRAUM_ALS_LIEFERDATUM_NUTZEN", resourceCulture);
            }
        }
        
        public static string LESE_EXCEL_DATEN_EIN {
            get {
                return ResourceManager.GetString("LESE_EXCEL_DATEN_EIN", resourceCulture);
            }
        }
        
        public static string LETZTE_SICHERUNG {
            get {
                return ResourceManager.GetString("LETZTE_SICHERUNG", resourceCulture);
            }
        }
        
        public static string LIEFERADRESSE {
            get {
                return ResourceManager.GetString("LIEFERADRESSE", resourceCulture);
            }
        }
        
        public static string LIEFERANT {
            get {
                return ResourceManager.GetString("LIEFERANT", resourceCulture);
            }
        }
        
        public static string LIEFERANT_BEARBEITEN {
            get {
                return ResourceManager.GetString("LIEFERANT_BEARBEITEN", resourceCulture);
            }
        }
        
        public static string LIEFERANT_BR_BEARBEITEN {
            get {
                return ResourceManager.GetString("LIEFERANT_BR_BEARBEITEN", resourceCulture);
            }
        }
        
        public static string LIEFERANT_BR_LOESCHEN {
            get {
                return ResourceManager.GetString("LIEFERANT_BR_LOESCHEN", resourceCulture);
            }
        }
        
        public static string LIEFERANT_KUNDE {
            get {
                return ResourceManager.GetString("LIEFERANT_KUNDE", resourceCulture);
            }
        }
        
        public static string LIEFERANT_OD_KUNDE {
            get {
                return ResourceManager.GetString("LIEFERANT_OD_KUNDE", resourceCulture);
            }
        }
        
        public static string LIEFERANT_PRODUKTNUMMER {
            get {
                return ResourceManager.GetString("LIEFERANT_PRODUKTNUMMER", resourceCulture);
            }
        }
        
        public static string LIEFERANTEN {
            get {
                return ResourceManager.GetString("LIEFERANTEN", resourceCulture);
            }
        }
        
        public static string LIEFERANTENGRUPPEN {
            get {
                return ResourceManager.GetString("LIEFERANTENGRUPPEN", resourceCulture);
            }
        }
        
        public static string LIEFERBEDINGUNGEN {
            get {
                return ResourceManager.GetString("LIEFERBEDINGUNGEN", resourceCulture);
            }
        }
        
        public static string LIEFERDATUM {
            get {
                return ResourceManager.GetString("LIEFERDATUM", resourceCulture);
            }
        }
        
        public static string LIEFERSCHEIN {
            get {
                return ResourceManager.GetString("LIEFERSCHEIN", resourceCulture);
            }
        }
        
        public static string LIEFERSCHEIN_SUCHEN {
            get {
                return ResourceManager.GetString("LIEFERSCHEIN_SUCHEN", resourceCulture);
            }
        }
        
        public static string LIEFERSCHEINE {
            get {
                return ResourceManager.GetString("LIEFERSCHEINE", resourceCulture);
            }
        }
        
        public static string LINKSBUENDIG {
            get {
                return ResourceManager.GetString("LINKSBUENDIG", resourceCulture);
            }
        }
        
        public static string LISTE {
            get {
                return ResourceManager.GetString("LISTE", resourceCulture);
            }
        }
        
        public static string LISTE_DRUCKEN {
            get {
                return ResourceManager.GetString("LISTE_DRUCKEN", resourceCulture);
            }
        }
        
        public static string LISTEN {
            get {
                return ResourceManager.GetString("LISTEN", resourceCulture);
            }
        }
        
        public static string LISTEN_VERWALTEN {
            get {
                return ResourceManager.GetString("LISTEN_VERWALTEN", resourceCulture);
            }
        }
        
        public static string LISTENVERWALTUNG {
            get {
                return ResourceManager.GetString("LISTENVERWALTUNG", resourceCulture);
            }
        }
        
        public static string LIZENZDATEI_KONNTE_NICHT_GEFUNDEN_WERDEN {
            get {
                return ResourceManager.GetString("LIZENZDATEI_KONNTE_NICHT_GEFUNDEN_WERDEN", resourceCulture);
            }
        }
        
        public static string LL_PROJEKTDATEI_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("LL_PROJEKTDATEI_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string LOADING {
            get {
                return ResourceManager.GetString("LOADING", resourceCulture);
            }
        }
        
        public static string LOESCHEN {
            get {
                return ResourceManager.GetString("LOESCHEN", resourceCulture);
            }
        }
        
        public static string LOESCHEN_FRAGE {
            get {
                return ResourceManager.GetString("LOESCHEN_FRAGE", resourceCulture);
            }
        }
        
        public static string LOESCHEN_MOECHTEN {
            get {
                return ResourceManager.GetString("LOESCHEN_MOECHTEN", resourceCulture);
            }
        }
        
        public static string LOESCHEN_VORGANG_BESTAETIGEN {
            get {
                return ResourceManager.GetString("LOESCHEN_VORGANG_BESTAETIGEN", resourceCulture);
            }
        }
        
        public static string LOGIN {
            get {
                return ResourceManager.GetString("LOGIN", resourceCulture);
            }
        }
        
        public static string LOGO {
            get {
                return ResourceManager.GetString("LOGO", resourceCulture);
            }
        }
        
        public static string LOGO_ANZEIGEN {
            get {
                return ResourceManager.GetString("LOGO_ANZEIGEN", resourceCulture);
            }
        }
        
        public static string LOGO_VORLAGEN {
            get {
                return ResourceManager.GetString("LOGO_VORLAGEN", resourceCulture);
            }
        }
        
        public static string LOKAL {
            get {
                return ResourceManager.GetString("LOKAL", resourceCulture);
            }
        }
        
        public static string MAERZ {
            get {
                return ResourceManager.GetString("MAERZ", resourceCulture);
            }
        }
        
        public static string MAHNDATUM {
            get {
                return ResourceManager.GetString("MAHNDATUM", resourceCulture);
            }
        }
        
        public static string MAHNLAUF_BR_STARTEN {
            get {
                return ResourceManager.GetString("MAHNLAUF_BR_STARTEN", resourceCulture);
            }
        }
        
        public static string MAHNLAUF_STARTEN {
            get {
                return ResourceManager.GetString("MAHNLAUF_STARTEN", resourceCulture);
            }
        }
        
        public static string MAHNSPESEN {
            get {
                return ResourceManager.GetString("MAHNSPESEN", resourceCulture);
            }
        }
        
        public static string MAHNSPESEN_PLUS_VERZUGSZINSEN {
            get {
                return ResourceManager.GetString("MAHNSPESEN_PLUS_VERZUGSZINSEN", resourceCulture);
            }
        }
        
        public static string MAHNSTATUS {
            get {
                return ResourceManager.GetString("MAHNSTATUS", resourceCulture);
            }
        }
        
        public static string MAHNUNG {
            get {
                return ResourceManager.GetString("MAHNUNG", resourceCulture);
            }
        }
        
        public static string MAHNUNG_BR_LOESCHEN {
            get {
                return ResourceManager.GetString("MAHNUNG_BR_LOESCHEN", resourceCulture);
            }
        }
        
        public static string MAHNUNG_DRUCKEN {
            get {
                return ResourceManager.GetString("MAHNUNG_DRUCKEN", resourceCulture);
            }
        }
        
        public static string MAHNUNG_SCHREIBEN {
            get {
                return ResourceManager.GetString("MAHNUNG_SCHREIBEN", resourceCulture);
            }
        }
        
        public static string MAHNUNGEN {
            get {
                return ResourceManager.GetString("MAHNUNGEN", resourceCulture);
            }
        }
        
        public static string MAHNUNGS_HINWEIS_TEXT {
            get {
                return ResourceManager.GetString("MAHNUNGS_HINWEIS_TEXT", resourceCulture);
            }
        }
        
        public static string MAHNUNGS_HINWEIS_TITEL {
            get {
                return ResourceManager.GetString("MAHNUNGS_HINWEIS_TITEL", resourceCulture);
            }
        }
        
        public static string MAI {
            get {
                return ResourceManager.GetString("MAI", resourceCulture);
            }
        }
        
        public static string MAILVERSAND {
            get {
                return ResourceManager.GetString("MAILVERSAND", resourceCulture);
            }
        }
        
        public static string MAL {
            get {
                return ResourceManager.GetString("MAL", resourceCulture);
            }
        }
        
        public static string MANDANT_BR_DUPLIZIEREN {
            get {
                return ResourceManager.GetString("MANDANT_BR_DUPLIZIEREN", resourceCulture);
            }
        }
        
        public static string MANDANT_SERVER {
            get {
                return ResourceManager.GetString("MANDANT_SERVER", resourceCulture);
            }
        }
        
        public static string MANDANT_X {
            get {
                return ResourceManager.GetString("MANDANT_X", resourceCulture);
            }
        }
        
        public static string MANDANTEN {
            get {
                return ResourceManager.GetString("MANDANTEN", resourceCulture);
            }
        }
        
        public static string MANDANTEN_BR_WECHSELN {
            get {
                return ResourceManager.GetString("MANDANTEN_BR_WECHSELN", resourceCulture);
            }
        }
        
        public static string MANDANTEN_ERSTELLEN {
            get {
                return ResourceManager.GetString("MANDANTEN_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string MANDANTEN_INFO_TEXT01 {
            get {
                return ResourceManager.GetString("MANDANTEN_INFO_TEXT01", resourceCulture);
            }
        }
        
        public static string MANDANTEN_LOESCHEN_MOECHTEN {
            get {
                return ResourceManager.GetString("MANDANTEN_LOESCHEN_MOECHTEN", resourceCulture);
            }
        }
        
        public static string MANDANTENAUSWAHL {
            get {
                return ResourceManager.GetString("MANDANTENAUSWAHL", resourceCulture);
            }
        }
        
        public static string MANDANTENVERZEICHNIS_KONNTE_NICHT_ANGELEGT_WERDEN {
            get {
                return ResourceManager.GetString("MANDANTENVERZEICHNIS_KONNTE_NICHT_ANGELEGT_WERDEN", resourceCulture);
            }
        }
        
        public static string MANUELLE_BR_POSITION {
            get {
                return ResourceManager.GetString("MANUELLE_BR_POSITION", resourceCulture);
            }
        }
        
        public static string MAX {
            get {
                return ResourceManager.GetString("MAX", resourceCulture);
            }
        }
        
        public static string MAX_RABATT_PROZ {
            get {
                return ResourceManager.GetString("MAX_RABATT_PROZ", resourceCulture);
            }
        }
        
        public static string MAXIMAL {
            get {
                return ResourceManager.GetString("MAXIMAL", resourceCulture);
            }
        }
        
        public static string MAXIMALER_PREIS_UEBERSCHRITTEN_FORTFAHREN {
            get {
                return ResourceManager.GetString("MAXIMALER_PREIS_UEBERSCHRITTEN_FORTFAHREN", resourceCulture);
            }
        }
        
        public static string MAXIMALER_RABATT_UEBERSCHRITTEN_FORTFAHREN {
            get {
                return ResourceManager.GetString("MAXIMALER_RABATT_UEBERSCHRITTEN_FORTFAHREN", resourceCulture);
            }
        }
        
        public static string MEHR_FARBEN {
            get {
                return ResourceManager.GetString("MEHR_FARBEN", resourceCulture);
            }
        }
        
        public static string MEHR_INFOS {
            get {
                return ResourceManager.GetString("MEHR_INFOS", resourceCulture);
            }
        }
        
        public static string MEINE_FIRMA {
            get {
                return ResourceManager.GetString("MEINE_FIRMA", resourceCulture);
            }
        }
        
        public static string MEINE_FIRMENDATEN {
            get {
                return ResourceManager.GetString("MEINE_FIRMENDATEN", resourceCulture);
            }
        }
        
        public static string MEINE_KUNDENNUMMER {
            get {
                return ResourceManager.GetString("MEINE_KUNDENNUMMER", resourceCulture);
            }
        }
        
        public static string MEINE_KUNDENNUMMER_BEIM_LIEFERANTEN {
            get {
                return ResourceManager.GetString("MEINE_KUNDENNUMMER_BEIM_LIEFERANTEN", resourceCulture);
            }
        }
        
        public static string MEINE_LIEFERANTENNUMMER {
            get {
                return ResourceManager.GetString("MEINE_LIEFERANTENNUMMER", resourceCulture);
            }
        }
        
        public static string MELDUNG_DES_SYSTEMS {
            get {
                return ResourceManager.GetString("MELDUNG_DES_SYSTEMS", resourceCulture);
            }
        }
        
        public static string MEMOS {
            get {
                return ResourceManager.GetString("MEMOS", resourceCulture);
            }
        }
        
        public static string MENGE {
            get {
                return ResourceManager.GetString("MENGE", resourceCulture);
            }
        }
        
        public static string MIGRATION_DATENBANK_NETZWERKMODUS_VERHINDERT_AUSFUEHRUNG_ALTER_VERSIONEN_FORTFAHREN {
            get {
                return ResourceManager.GetString("MIGRATION_DATENBANK_NETZWERKMODUS_VERHINDERT_AUSFUEHRUNG_ALTER_VERSIONEN_FORTFAHREN", resourceCulture);
            }
        }
        
        public static string MIGRATION_FRAGE {
            get {
                return ResourceManager.GetString("MIGRATION_FRAGE", resourceCulture);
            }
        }
        
        public static string Millimeter {
            get {
                return ResourceManager.GetString("Millimeter", resourceCulture);
            }
        }
        
        public static string MIN {
            get {
                return ResourceManager.GetString("MIN", resourceCulture);
            }
        }
        
        public static string MINIMAL {
            get {
                return ResourceManager.GetString("MINIMAL", resourceCulture);
            }
        }
        
        public static string MINIMALEMENGE {
            get {
                return ResourceManager.GetString("MINIMALEMENGE", resourceCulture);
            }
        }
        
        public static string MINIMALER_LAGERSTAND_UNTERSCHRITTEN {
            get {
                return ResourceManager.GetString("MINIMALER_LAGERSTAND_UNTERSCHRITTEN", resourceCulture);
            }
        }
        
        public static string MINIMALER_PREIS_UNTERSCHRITTEN_FORTFAHREN {
            get {
                return ResourceManager.GetString("MINIMALER_PREIS_UNTERSCHRITTEN_FORTFAHREN", resourceCulture);
            }
        }
        
        public static string MIRAGE_AKTIVIERUNG_3014 {
            get {
                return ResourceManager.GetString("MIRAGE_AKTIVIERUNG_3014", resourceCulture);
            }
        }
        
        public static string MIT_DEM_KAUF_DER_LIZENZ_HABEN_SIE_USW {
            get {
                return ResourceManager.GetString("MIT_DEM_KAUF_DER_LIZENZ_HABEN_SIE_USW", resourceCulture);
            }
        }
        
        public static string MIT_DEM_STATUS_KOENNEN_SIE_DIE_ANSICHT_INFO {
            get {
                return ResourceManager.GetString("MIT_DEM_STATUS_KOENNEN_SIE_DIE_ANSICHT_INFO", resourceCulture);
            }
        }
        
        public static string MIT_UPDATES_AUF_NEUSTEM_STAND {
            get {
                return ResourceManager.GetString("MIT_UPDATES_AUF_NEUSTEM_STAND", resourceCulture);
            }
        }
        
        public static string MITARBEITER {
            get {
                return ResourceManager.GetString("MITARBEITER", resourceCulture);
            }
        }
        
        public static string MITARBEITER_WECHSELN {
            get {
                return ResourceManager.GetString("MITARBEITER_WECHSELN", resourceCulture);
            }
        }
        
        public static string MITARBEITERWECHSEL_OHNE_BR_KENNWORTEINGABE {
            get {
                return ResourceManager.GetString("MITARBEITERWECHSEL_OHNE_BR_KENNWORTEINGABE", resourceCulture);
            }
        }
        
        public static string MITARBEITERZEITERFASSUNG {
            get {
                return ResourceManager.GetString("MITARBEITERZEITERFASSUNG", resourceCulture);
            }
        }
        
        public static string MITTAGSPAUSE {
            get {
                return ResourceManager.GetString("MITTAGSPAUSE", resourceCulture);
            }
        }
        
        public static string MITTIG {
            get {
                return ResourceManager.GetString("MITTIG", resourceCulture);
            }
        }
        
        public static string MITTWOCH {
            get {
                return ResourceManager.GetString("MITTWOCH", resourceCulture);
            }
        }
        
        public static string MOBIL {
            get {
                return ResourceManager.GetString("MOBIL", resourceCulture);
            }
        }
        
        public static string MODULE_FREISCHALTEN {
            get {
                return ResourceManager.GetString("MODULE_FREISCHALTEN", resourceCulture);
            }
        }
        
        public static string MODULE_TESTEN {
            get {
                return ResourceManager.GetString("MODULE_TESTEN", resourceCulture);
            }
        }
    }
}
