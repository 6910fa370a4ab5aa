/*
 * Exposes localized interface and message texts as static read-only string properties. Each
 * property fetches one entry by key from the class's ResourceManager for resourceCulture at the
 * moment it is read. No state is kept here: each getter passes a string literal equal to its own
 * property name as the key and returns whatever GetString yields. So the culture in effect and the
 * resource files decide the wording, not this code. Because the class is partial, these properties
 * are merged with the other declarations of Strings in the same namespace into one class. Nothing
 * here requires the properties to be read in a particular order.
 */
namespace WelleNex._Resources.Languages {
    public partial class Strings {
        
        /// <summary>
        /// Read through the type, as Strings.DBDescription, since a static property needs no
        /// instance. The getter performs a new lookup on each read and stores nothing in the class.
        /// So a culture change made before the next read is reflected in what that read returns.
        /// </summary>
        public static string DBDescription {
            get {
                // The quoted literal is the resource key and must match the stored entry character
                // for character. The compiler checks the property name but not this text, so a
                // mistyped key still builds and only shows up at run time. There GetString returns
                // null for a name found in no culture along the fallback chain.
                return ResourceManager.GetString("DBDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// DBDiscount and DBRabatt further down are separate keys with separate lookups. Nothing
        /// here ties their texts together, so each has to be maintained in the resources on its
        /// own.
        /// </summary>
        public static string DBDiscount {
            get {
                return ResourceManager.GetString("DBDiscount", resourceCulture);
            }
        }
        
        public static string DBEmail {
            get {
                return ResourceManager.GetString("DBEmail", resourceCulture);
            }
        }
        
        /// <summary>
        /// The DBField entries run DBField1, DBField10, DBField2 and so on because they are ordered
        /// as strings. Comparing "DBField10" with "DBField2", the first seven characters agree, and
        /// at the eighth '1' sorts before '2'. The order of properties in the class has no effect
        /// on lookup.
        /// </summary>
        public static string DBField1 {
            get {
                return ResourceManager.GetString("DBField1", resourceCulture);
            }
        }
        
        /// <summary>
        /// "DBField10" is a full, distinct key. GetString matches whole names, so it never returns
        /// the entry for "DBField1" even though that text is a prefix of this one.
        /// </summary>
        public static string DBField10 {
            get {
                return ResourceManager.GetString("DBField10", resourceCulture);
            }
        }
        
        public static string DBField2 {
            get {
                return ResourceManager.GetString("DBField2", resourceCulture);
            }
        }
        
        public static string DBField3 {
            get {
                return ResourceManager.GetString("DBField3", resourceCulture);
            }
        }
        
        public static string DBField4 {
            get {
                return ResourceManager.GetString("DBField4", resourceCulture);
            }
        }
        
        public static string DBField5 {
            get {
                return ResourceManager.GetString("DBField5", resourceCulture);
            }
        }
        
        public static string DBField6 {
            get {
                return ResourceManager.GetString("DBField6", resourceCulture);
            }
        }
        
        public static string DBField7 {
            get {
                return ResourceManager.GetString("DBField7", resourceCulture);
            }
        }
        
        public static string DBField8 {
            get {
                return ResourceManager.GetString("DBField8", resourceCulture);
            }
        }
        
        public static string DBField9 {
            get {
                return ResourceManager.GetString("DBField9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The language a key is written in has no bearing on the language of the returned text.
        /// That is chosen only by the culture used for the lookup.
        /// </summary>
        public static string DBFirma {
            get {
                return ResourceManager.GetString("DBFirma", resourceCulture);
            }
        }
        
        public static string DBGruppe {
            get {
                return ResourceManager.GetString("DBGruppe", resourceCulture);
            }
        }
        
        public static string DBHomepage {
            get {
                return ResourceManager.GetString("DBHomepage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite the Is prefix, this getter returns text, not a bool: it yields whatever string
        /// the resources hold under this key.
        /// </summary>
        public static string DBIsBrutto {
            get {
                return ResourceManager.GetString("DBIsBrutto", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key starts with "Db" rather than "DB", and the literal keeps that casing. A
        /// ResourceManager compares names case-sensitively unless its IgnoreCase is set to true. So
        /// the resource entry has to carry the same casing for the lookup to succeed.
        /// </summary>
        public static string DbIsFreeDelivery {
            get {
                return ResourceManager.GetString("DbIsFreeDelivery", resourceCulture);
            }
        }
        
        public static string DBIsPrivat {
            get {
                return ResourceManager.GetString("DBIsPrivat", resourceCulture);
            }
        }
        
        public static string DBKommentar {
            get {
                return ResourceManager.GetString("DBKommentar", resourceCulture);
            }
        }
        
        public static string DBKontaktperson {
            get {
                return ResourceManager.GetString("DBKontaktperson", resourceCulture);
            }
        }
        
        public static string DBLand {
            get {
                return ResourceManager.GetString("DBLand", resourceCulture);
            }
        }
        
        public static string DBLieferAdresse {
            get {
                return ResourceManager.GetString("DBLieferAdresse", resourceCulture);
            }
        }
        
        public static string DBMeineLieferantenNummer {
            get {
                return ResourceManager.GetString("DBMeineLieferantenNummer", resourceCulture);
            }
        }
        
        public static string DBNachname {
            get {
                return ResourceManager.GetString("DBNachname", resourceCulture);
            }
        }
        
        public static string DBName {
            get {
                return ResourceManager.GetString("DBName", resourceCulture);
            }
        }
        
        public static string DBNotUseMwst {
            get {
                return ResourceManager.GetString("DBNotUseMwst", resourceCulture);
            }
        }
        
        public static string DBNotUsePaymentsReminder {
            get {
                return ResourceManager.GetString("DBNotUsePaymentsReminder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached in this class, so reading a property in a loop repeats the key lookup
        /// each time. The ResourceManager normally keeps resource sets it has already loaded, so
        /// the resource data itself is not reloaded on each read.
        /// </summary>
        public static string DBNummer {
            get {
                return ResourceManager.GetString("DBNummer", resourceCulture);
            }
        }
        
        public static string DBOrt {
            get {
                return ResourceManager.GetString("DBOrt", resourceCulture);
            }
        }
        
        public static string DBPLZ {
            get {
                return ResourceManager.GetString("DBPLZ", resourceCulture);
            }
        }
        
        /// <summary>
        /// No number is read, computed or formatted here, whatever the name suggests. The getter
        /// returns the stored text, and any numeric display is left to the caller.
        /// </summary>
        public static string DBPurchasePrice {
            get {
                return ResourceManager.GetString("DBPurchasePrice", resourceCulture);
            }
        }
        
        public static string DBRabatt {
            get {
                return ResourceManager.GetString("DBRabatt", resourceCulture);
            }
        }
        
        public static string DBRegisterDate {
            get {
                return ResourceManager.GetString("DBRegisterDate", resourceCulture);
            }
        }
        
        public static string DBSalesPrice {
            get {
                return ResourceManager.GetString("DBSalesPrice", resourceCulture);
            }
        }
        
        public static string DBSalesPriceMax {
            get {
                return ResourceManager.GetString("DBSalesPriceMax", resourceCulture);
            }
        }
        
        public static string DBSalesPriceMin {
            get {
                return ResourceManager.GetString("DBSalesPriceMin", resourceCulture);
            }
        }
        
        public static string DBShortComment {
            get {
                return ResourceManager.GetString("DBShortComment", resourceCulture);
            }
        }
        
        public static string DBStatus {
            get {
                return ResourceManager.GetString("DBStatus", resourceCulture);
            }
        }
        
        public static string DBSteuerNr {
            get {
                return ResourceManager.GetString("DBSteuerNr", resourceCulture);
            }
        }
        
        public static string DBStockMax {
            get {
                return ResourceManager.GetString("DBStockMax", resourceCulture);
            }
        }
        
        public static string DBStockMin {
            get {
                return ResourceManager.GetString("DBStockMin", resourceCulture);
            }
        }
        
        public static string DBStockTot {
            get {
                return ResourceManager.GetString("DBStockTot", resourceCulture);
            }
        }
        
        public static string DBStorehouseName {
            get {
                return ResourceManager.GetString("DBStorehouseName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the property name and the key contain the non-ASCII character ß, which C# allows in
        /// identifiers. Keys are matched by exact characters, so the source file and the resource
        /// file must both store this character unchanged. A substituted spelling would make the
        /// lookup return null.
        /// </summary>
        public static string DBStraße {
            get {
                return ResourceManager.GetString("DBStraße", resourceCulture);
            }
        }
        
        public static string DBTelefax {
            get {
                return ResourceManager.GetString("DBTelefax", resourceCulture);
            }
        }
        
        public static string DBTelefonFirma {
            get {
                return ResourceManager.GetString("DBTelefonFirma", resourceCulture);
            }
        }
        
        public static string DBTelefonMobil {
            get {
                return ResourceManager.GetString("DBTelefonMobil", resourceCulture);
            }
        }
        
        public static string DBTelefonPrivat {
            get {
                return ResourceManager.GetString("DBTelefonPrivat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only a string from the resources comes back here. The getter reads no clock and holds no
        /// date value.
        /// </summary>
        public static string DBTimeStamp {
            get {
                return ResourceManager.GetString("DBTimeStamp", resourceCulture);
            }
        }
        
        public static string DBTitel {
            get {
                return ResourceManager.GetString("DBTitel", resourceCulture);
            }
        }
        
        public static string DBUID {
            get {
                return ResourceManager.GetString("DBUID", resourceCulture);
            }
        }
        
        public static string DBUnavailability {
            get {
                return ResourceManager.GetString("DBUnavailability", resourceCulture);
            }
        }
        
        public static string DBUnavailabilityDate {
            get {
                return ResourceManager.GetString("DBUnavailabilityDate", resourceCulture);
            }
        }
        
        public static string DBUndiscountable {
            get {
                return ResourceManager.GetString("DBUndiscountable", resourceCulture);
            }
        }
        
        public static string DBUnit {
            get {
                return ResourceManager.GetString("DBUnit", resourceCulture);
            }
        }
        
        public static string DBUseStock {
            get {
                return ResourceManager.GetString("DBUseStock", resourceCulture);
            }
        }
        
        public static string DBVAT {
            get {
                return ResourceManager.GetString("DBVAT", resourceCulture);
            }
        }
        
        public static string DBVorname {
            get {
                return ResourceManager.GetString("DBVorname", resourceCulture);
            }
        }
        
        /// <summary>
        /// When renaming a property such as this one, a symbol rename changes the identifier but
        /// not the quoted key. The literal has to be edited together with the resource entry, or
        /// left as it is, for the text to keep resolving.
        /// </summary>
        public static string DbZahlungsBedingungen {
            get {
                return ResourceManager.GetString("DbZahlungsBedingungen", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here on the keys are upper-case words joined by underscores. The naming style of a
        /// key has no effect on how it is found; only its exact spelling matters.
        /// </summary>
        public static string DEAKTIVIERE_FARBVERLAUF {
            get {
                return ResourceManager.GetString("DEAKTIVIERE_FARBVERLAUF", resourceCulture);
            }
        }
        
        public static string DEFAULTSUCHE {
            get {
                return ResourceManager.GetString("DEFAULTSUCHE", resourceCulture);
            }
        }
        
        /// <summary>
        /// resourceCulture is passed with each lookup in this class. When it is null, GetString
        /// uses the calling thread's current UI culture. In that case two threads with different UI
        /// cultures can read different texts from the same property.
        /// </summary>
        public static string DEM_BEARBEITER_WURDE_KEINE_ID_ZUGEORDNET {
            get {
                return ResourceManager.GetString("DEM_BEARBEITER_WURDE_KEINE_ID_ZUGEORDNET", resourceCulture);
            }
        }
        
        public static string DEM_SPEDITEUR_WURDE_KEINE_ID_ZUGEORDNET {
            get {
                return ResourceManager.GetString("DEM_SPEDITEUR_WURDE_KEINE_ID_ZUGEORDNET", resourceCulture);
            }
        }
        
        public static string DEM_WARENEINGANG_WURDE_KEINE_ID_ZUGEORDNET {
            get {
                return ResourceManager.GetString("DEM_WARENEINGANG_WURDE_KEINE_ID_ZUGEORDNET", resourceCulture);
            }
        }
        
        public static string DER_ANGEGEBENE_PFAD_EXISTIERT_NICHT {
            get {
                return ResourceManager.GetString("DER_ANGEGEBENE_PFAD_EXISTIERT_NICHT", resourceCulture);
            }
        }
        
        public static string DER_AUFTRAG_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DER_AUFTRAG_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_BEARBEITER_KONNTE_NICHT_ANGELEGT_WERDEN {
            get {
                return ResourceManager.GetString("DER_BEARBEITER_KONNTE_NICHT_ANGELEGT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter passes no arguments and applies no formatting. The stored text is returned
        /// unchanged, and any substitution of values into it is left to the caller.
        /// </summary>
        public static string DER_BEARBEITER_MIT_DER_ID_X_KONNTE_NICHT_AKTUALISIERT_WERDEN {
            get {
                return ResourceManager.GetString("DER_BEARBEITER_MIT_DER_ID_X_KONNTE_NICHT_AKTUALISIERT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_BUCHUNGSTEXT_DARF_NICHT_LEER_SEIN {
            get {
                return ResourceManager.GetString("DER_BUCHUNGSTEXT_DARF_NICHT_LEER_SEIN", resourceCulture);
            }
        }
        
        public static string DER_EINGEGEBENE_VERKAUFSPREIS_LIEGT_UEBER_USW {
            get {
                return ResourceManager.GetString("DER_EINGEGEBENE_VERKAUFSPREIS_LIEGT_UEBER_USW", resourceCulture);
            }
        }
        
        public static string DER_EINGEGEBENE_VERKAUFSPREIS_LIEGT_UNTER_USW {
            get {
                return ResourceManager.GetString("DER_EINGEGEBENE_VERKAUFSPREIS_LIEGT_UNTER_USW", resourceCulture);
            }
        }
        
        public static string DER_EINTRAG_KONNTE_NICHT_AKTUALISIERT_WERDEN {
            get {
                return ResourceManager.GetString("DER_EINTRAG_KONNTE_NICHT_AKTUALISIERT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_EINTRAG_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DER_EINTRAG_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_FOLGENDE_EMPFAENGER_ENTHAELT_KEINE_EMAIL_ADRESSE {
            get {
                return ResourceManager.GetString("DER_FOLGENDE_EMPFAENGER_ENTHAELT_KEINE_EMAIL_ADRESSE", resourceCulture);
            }
        }
        
        public static string DER_GEWAEHLTE_MITARBEITER_KONNTE_NICHT_GELADEN_WERDEN {
            get {
                return ResourceManager.GetString("DER_GEWAEHLTE_MITARBEITER_KONNTE_NICHT_GELADEN_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_GEWAHELTE_ARTIKELNAME_IST_VERGEBEN {
            get {
                return ResourceManager.GetString("DER_GEWAHELTE_ARTIKELNAME_IST_VERGEBEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long keys are neither shortened nor split: the whole identifier, underscores included,
        /// is the name looked up.
        /// </summary>
        public static string DER_HEUTIGE_TAG_IST_IN_DIESER_KASSE_BEREITS_ABGESCHLOSSEN_RUFZEICHEN {
            get {
                return ResourceManager.GetString("DER_HEUTIGE_TAG_IST_IN_DIESER_KASSE_BEREITS_ABGESCHLOSSEN_RUFZEICHEN", resourceCulture);
            }
        }
        
        public static string DER_KOPIERVORGANG_WURDE_ABGEBROCHEN {
            get {
                return ResourceManager.GetString("DER_KOPIERVORGANG_WURDE_ABGEBROCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the requested culture has no entry for this key, the ResourceManager falls back
        /// through parent cultures to the neutral resources and returns the first match. For
        /// example, with de-AT it tries de-AT, then de, then the neutral set.
        /// </summary>
        public static string DER_KUNDE_KONNTE_NICHT_AUS_DER_DATENBANK_GELESEN_WERDEN {
            get {
                return ResourceManager.GetString("DER_KUNDE_KONNTE_NICHT_AUS_DER_DATENBANK_GELESEN_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_LIEFERSCHEIN_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DER_LIEFERSCHEIN_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_MANDANT {
            get {
                return ResourceManager.GetString("DER_MANDANT", resourceCulture);
            }
        }
        
        public static string DER_MITARBEITER_MIT_DER_ID_X_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DER_MITARBEITER_MIT_DER_ID_X_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_NAME_DARF_NICHT_STATUS_SEIN {
            get {
                return ResourceManager.GetString("DER_NAME_DARF_NICHT_STATUS_SEIN", resourceCulture);
            }
        }
        
        public static string DER_NEUE_EINTRAG_KONNTE_NICHT_GESPEICHERT_WERDEN {
            get {
                return ResourceManager.GetString("DER_NEUE_EINTRAG_KONNTE_NICHT_GESPEICHERT_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_ORDNER_X_KONNTE_NICHT_ERSTELLT_WERDEN {
            get {
                return ResourceManager.GetString("DER_ORDNER_X_KONNTE_NICHT_ERSTELLT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no resource set can be found even for the neutral culture, GetString throws
        /// MissingManifestResourceException instead of returning null. Nothing in these getters
        /// catches it, so it reaches whatever code read the property.
        /// </summary>
        public static string DER_PRINTJOB_KONNTE_NICHT_AUSGEFUEHRT_WERDEN_REGKASSE_USW {
            get {
                return ResourceManager.GetString("DER_PRINTJOB_KONNTE_NICHT_AUSGEFUEHRT_WERDEN_REGKASSE_USW", resourceCulture);
            }
        }
        
        public static string DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW {
            get {
                return ResourceManager.GetString("DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW", resourceCulture);
            }
        }
        
        public static string DER_PRINTJOB_WURDE_ABGEBROCHEN_USW {
            get {
                return ResourceManager.GetString("DER_PRINTJOB_WURDE_ABGEBROCHEN_USW", resourceCulture);
            }
        }
        
        public static string DER_TESTZEITRAUM_USW {
            get {
                return ResourceManager.GetString("DER_TESTZEITRAUM_USW", resourceCulture);
            }
        }
        
        public static string DER_VORGANG_WURDE_ABGEBROCHEN {
            get {
                return ResourceManager.GetString("DER_VORGANG_WURDE_ABGEBROCHEN", resourceCulture);
            }
        }
        
        public static string DER_WARENEINGANG_KONNTE_NICHT_GELESEN_WERDEN {
            get {
                return ResourceManager.GetString("DER_WARENEINGANG_KONNTE_NICHT_GELESEN_WERDEN", resourceCulture);
            }
        }
        
        public static string DER_ZAHLUNGSEINGANG_DARF_NICHT_LEER_ODER_0_SEIN_RUFZEICHEN {
            get {
                return ResourceManager.GetString("DER_ZAHLUNGSEINGANG_DARF_NICHT_LEER_ODER_0_SEIN_RUFZEICHEN", resourceCulture);
            }
        }
        
        public static string DESIGN {
            get {
                return ResourceManager.GetString("DESIGN", resourceCulture);
            }
        }
        
        public static string DESKTOPVERKNUEPFUNG {
            get {
                return ResourceManager.GetString("DESKTOPVERKNUEPFUNG", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _TOOLTIP suffix is part of the key itself. This entry is looked up independently of
        /// DESKTOPVERKNUEPFUNG and does not derive its text from it.
        /// </summary>
        public static string DESKTOPVERKNUEPFUNG_TOOLTIP {
            get {
                return ResourceManager.GetString("DESKTOPVERKNUEPFUNG_TOOLTIP", resourceCulture);
            }
        }
        
        public static string DETAILBLATT_DRUCKEN {
            get {
                return ResourceManager.GetString("DETAILBLATT_DRUCKEN", resourceCulture);
            }
        }
        
        public static string DETAILLIERTE_ANLEITUNG {
            get {
                return ResourceManager.GetString("DETAILLIERTE_ANLEITUNG", resourceCulture);
            }
        }
        
        public static string DETAILLIERTE_ANLEITUNG_ZUM_DVDESIGNER_FINDEN_SIE_IM_HANDBUCH {
            get {
                return ResourceManager.GetString("DETAILLIERTE_ANLEITUNG_ZUM_DVDESIGNER_FINDEN_SIE_IM_HANDBUCH", resourceCulture);
            }
        }
        
        public static string DETAILS_AENDERN {
            get {
                return ResourceManager.GetString("DETAILS_AENDERN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each property has only a getter and no setter. The text cannot be assigned at run time;
        /// it can only be changed in the resource files.
        /// </summary>
        public static string DEUTSCHLAND {
            get {
                return ResourceManager.GetString("DEUTSCHLAND", resourceCulture);
            }
        }
        
        public static string DEZEMBER {
            get {
                return ResourceManager.GetString("DEZEMBER", resourceCulture);
            }
        }
        
        /// <summary>
        /// DIE is a complete key of its own. Entries that begin with DIE_ are found by their full
        /// names and are not grouped under or derived from this one.
        /// </summary>
        public static string DIE {
            get {
                return ResourceManager.GetString("DIE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits are legal in C# identifiers when they are not the first character. Here the 20 is
        /// simply part of the key text, like any other character.
        /// </summary>
        public static string DIE_20_BESTEN_ARTIKEL {
            get {
                return ResourceManager.GetString("DIE_20_BESTEN_ARTIKEL", resourceCulture);
            }
        }
        
        public static string DIE_20_BESTEN_KUNDEN {
            get {
                return ResourceManager.GetString("DIE_20_BESTEN_KUNDEN", resourceCulture);
            }
        }
        
        public static string DIE_ABFRAGE_IST_FEHLERHAFT_ODER_UNVOLLSTAENDIG {
            get {
                return ResourceManager.GetString("DIE_ABFRAGE_IST_FEHLERHAFT_ODER_UNVOLLSTAENDIG", resourceCulture);
            }
        }
        
        public static string DIE_ANGEGEBENE_DATEI_EXISTIERT_BEREITS_LOESCHEN_FRAGE {
            get {
                return ResourceManager.GetString("DIE_ANGEGEBENE_DATEI_EXISTIERT_BEREITS_LOESCHEN_FRAGE", resourceCulture);
            }
        }
        
        public static string DIE_ANGEGEBENE_DATEI_IST_BEREITS_IN_VERWENDUNG {
            get {
                return ResourceManager.GetString("DIE_ANGEGEBENE_DATEI_IST_BEREITS_IN_VERWENDUNG", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _FALSCH and _KORREKT entries are separate lookups. Which one a caller reads is
        /// decided outside this class; the getter itself checks nothing.
        /// </summary>
        public static string DIE_ANGEGEBENE_UID_NUMMER_IST_FALSCH {
            get {
                return ResourceManager.GetString("DIE_ANGEGEBENE_UID_NUMMER_IST_FALSCH", resourceCulture);
            }
        }
        
        public static string DIE_ANGEGEBENE_UID_NUMMER_IST_KORREKT {
            get {
                return ResourceManager.GetString("DIE_ANGEGEBENE_UID_NUMMER_IST_KORREKT", resourceCulture);
            }
        }
        
        public static string DIE_ARTIKELVERWALTUNG_FINDEN_SIE_IN_DEN_EDITIONEN_USW {
            get {
                return ResourceManager.GetString("DIE_ARTIKELVERWALTUNG_FINDEN_SIE_IN_DEN_EDITIONEN_USW", resourceCulture);
            }
        }
        
        public static string DIE_AUSGEWAEHLTE_DATEI_KONNTE_NICHT_VERARBEITET_WERDEN {
            get {
                return ResourceManager.GetString("DIE_AUSGEWAEHLTE_DATEI_KONNTE_NICHT_VERARBEITET_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_BESTELLUNG_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_BESTELLUNG_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_CSV_DATEI_KONNTE_NICHT_ERSTELLT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_CSV_DATEI_KONNTE_NICHT_ERSTELLT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_CSV_DATEI_KONNTE_NICHT_HOCHGELADEN_WERDEN {
            get {
                return ResourceManager.GetString("DIE_CSV_DATEI_KONNTE_NICHT_HOCHGELADEN_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_DATEI {
            get {
                return ResourceManager.GetString("DIE_DATEI", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_KONNTE_NICHT_UEBERSCHRIEBEN_WERDEN_DA_SIE_USW {
            get {
                return ResourceManager.GetString("DIE_DATEI_KONNTE_NICHT_UEBERSCHRIEBEN_WERDEN_DA_SIE_USW", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_WURDE_ZUGESTELLT {
            get {
                return ResourceManager.GetString("DIE_DATEI_WURDE_ZUGESTELLT", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the _USW variant below share a prefix but are different keys, each needing
        /// its own resource entry. Editing one resource text does not change the other.
        /// </summary>
        public static string DIE_DATEI_X_EXISTIERT_BEREITS {
            get {
                return ResourceManager.GetString("DIE_DATEI_X_EXISTIERT_BEREITS", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_X_EXISTIERT_BEREITS_USW {
            get {
                return ResourceManager.GetString("DIE_DATEI_X_EXISTIERT_BEREITS_USW", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_X_IST_ZU_GROSS_UND_KANN_NICHT_HOCHGELADEN_WERDEN {
            get {
                return ResourceManager.GetString("DIE_DATEI_X_IST_ZU_GROSS_UND_KANN_NICHT_HOCHGELADEN_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_X_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_DATEI_X_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_DATEI_X_KONNTE_NICHT_GESPEICHERT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_DATEI_X_KONNTE_NICHT_GESPEICHERT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_DATEN_SIND_FEHLERHAFT_ODER_UNVOLLSTAENDIG {
            get {
                return ResourceManager.GetString("DIE_DATEN_SIND_FEHLERHAFT_ODER_UNVOLLSTAENDIG", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading a property has no side effects on this class, so the same read can be repeated
        /// freely and in any order.
        /// </summary>
        public static string DIE_DATEN_WERDEN_AUFBEREITET {
            get {
                return ResourceManager.GetString("DIE_DATEN_WERDEN_AUFBEREITET", resourceCulture);
            }
        }
        
        public static string DIE_DATENBANK_KONNTE_NICHT_KOPIERT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_DATENBANK_KONNTE_NICHT_KOPIERT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_DATENBANK_WURDE_NICHT_GEFUNDEN_NETZWERK_USW {
            get {
                return ResourceManager.GetString("DIE_DATENBANK_WURDE_NICHT_GEFUNDEN_NETZWERK_USW", resourceCulture);
            }
        }
        
        public static string DIE_EINGEGEBENE_SERIENNUMMER_IST_NICHT_KORREKT {
            get {
                return ResourceManager.GetString("DIE_EINGEGEBENE_SERIENNUMMER_IST_NICHT_KORREKT", resourceCulture);
            }
        }
        
        public static string DIE_ERECHNUNG_WURDE_ERFOLGREICH_ERSTELLT {
            get {
                return ResourceManager.GetString("DIE_ERECHNUNG_WURDE_ERFOLGREICH_ERSTELLT", resourceCulture);
            }
        }
        
        public static string DIE_FUNKTION_ZUM_VERSENDEN_USW {
            get {
                return ResourceManager.GetString("DIE_FUNKTION_ZUM_VERSENDEN_USW", resourceCulture);
            }
        }
        
        public static string DIE_GEWAEHLTE_ARTNUMMER_IST_VERGEBEN {
            get {
                return ResourceManager.GetString("DIE_GEWAEHLTE_ARTNUMMER_IST_VERGEBEN", resourceCulture);
            }
        }
        
        public static string DIE_GEWAEHLTE_NUMMER_IST_GROESSER_ALS_DIE_FORTLAUFENDE_NUMMER {
            get {
                return ResourceManager.GetString("DIE_GEWAEHLTE_NUMMER_IST_GROESSER_ALS_DIE_FORTLAUFENDE_NUMMER", resourceCulture);
            }
        }
        
        public static string DIE_GEWAEHLTE_SERIENNUMMER_WURDE_BEREITS_EINGETRAGEN {
            get {
                return ResourceManager.GetString("DIE_GEWAEHLTE_SERIENNUMMER_WURDE_BEREITS_EINGETRAGEN", resourceCulture);
            }
        }
        
        public static string DIE_GUTSCHRIFT_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_GUTSCHRIFT_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_HAUPTVERSION_KANN_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_HAUPTVERSION_KANN_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_IMPORT_DATENBANK_WURDE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("DIE_IMPORT_DATENBANK_WURDE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// As in the other getters, the literal repeats the property name exactly. Searching the
        /// resource files for the property name therefore finds its entry.
        /// </summary>
        public static string DIE_WELLENEX_DATENBANK_WURDE_NICHT_GEFUNDE {
            get {
                return ResourceManager.GetString("DIE_WELLENEX_DATENBANK_WURDE_NICHT_GEFUNDE", resourceCulture);
            }
        }
        
        public static string DIE_KUNDENDATEN_SIND_FEHLERHAFT_ODER_UNVOLLSTAENDIG {
            get {
                return ResourceManager.GetString("DIE_KUNDENDATEN_SIND_FEHLERHAFT_ODER_UNVOLLSTAENDIG", resourceCulture);
            }
        }
        
        public static string DIE_LOKALE_DATENBANK_KONNTE_NICHT_GEFUNDEN_WERDEN_USW {
            get {
                return ResourceManager.GetString("DIE_LOKALE_DATENBANK_KONNTE_NICHT_GEFUNDEN_WERDEN_USW", resourceCulture);
            }
        }
        
        public static string DIE_MAHNUNG_DER_RECHNUNG {
            get {
                return ResourceManager.GetString("DIE_MAHNUNG_DER_RECHNUNG", resourceCulture);
            }
        }
        
        public static string DIE_MAHNUNG_KONNTE_NICHT_GESPEICHERT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_MAHNUNG_KONNTE_NICHT_GESPEICHERT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// A caller that uses this text directly receives null if the key is missing everywhere.
        /// String concatenation then treats null as an empty string, whereas calling a method on
        /// the result throws NullReferenceException.
        /// </summary>
        public static string DIE_NACHRICHT_WURDE_ERFOLGREICH_VERSENDET {
            get {
                return ResourceManager.GetString("DIE_NACHRICHT_WURDE_ERFOLGREICH_VERSENDET", resourceCulture);
            }
        }
        
        public static string DIE_NUMMER_WURDE_BEREITS_VERGEBEN {
            get {
                return ResourceManager.GetString("DIE_NUMMER_WURDE_BEREITS_VERGEBEN", resourceCulture);
            }
        }
        
        public static string DIE_RECHNUNG_IST_BEREITS_ALS_STORNIERT_USW {
            get {
                return ResourceManager.GetString("DIE_RECHNUNG_IST_BEREITS_ALS_STORNIERT_USW", resourceCulture);
            }
        }
        
        public static string DIE_RECHNUNG_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_RECHNUNG_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_RESOURCE_MIT_DER_ID_X_HAT_EINEN_FEHLER_AUSGELOEST {
            get {
                return ResourceManager.GetString("DIE_RESOURCE_MIT_DER_ID_X_HAT_EINEN_FEHLER_AUSGELOEST", resourceCulture);
            }
        }
        
        public static string DIE_SCHRIFTGROESSE_WURDE_NICHT_ERKANNT {
            get {
                return ResourceManager.GetString("DIE_SCHRIFTGROESSE_WURDE_NICHT_ERKANNT", resourceCulture);
            }
        }
        
        public static string DIE_SOFTWARE_WELLENEX_MOECHTE_SIE_KENNENLERNEN {
            get {
                return ResourceManager.GetString("DIE_SOFTWARE_WELLENEX_MOECHTE_SIE_KENNENLERNEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 1 in this key is only part of the name. The getter enforces no rule about numbers or
        /// templates; it just returns the text.
        /// </summary>
        public static string DIE_STANDARDVORLAGE_MIT_DER_NUMMER_1_KANN_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_STANDARDVORLAGE_MIT_DER_NUMMER_1_KANN_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string DIE_SUMME_ALLER_BUCHUNGEN_DIESER_RECHNUNG_KONNTE_NICHT_ERFASST_WERDEN {
            get {
                return ResourceManager.GetString("DIE_SUMME_ALLER_BUCHUNGEN_DIESER_RECHNUNG_KONNTE_NICHT_ERFASST_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other getters, this one starts no work of its own. Reading it only returns a
        /// message text and triggers nothing else.
        /// </summary>
        public static string DIE_TAENGLICHE_DATENSICHERUNG_WURDE_GESTARTET_USW {
            get {
                return ResourceManager.GetString("DIE_TAENGLICHE_DATENSICHERUNG_WURDE_GESTARTET_USW", resourceCulture);
            }
        }
        
        public static string DIE_UEBERTRAGUNG_WAR_ERFOLGREICH {
            get {
                return ResourceManager.GetString("DIE_UEBERTRAGUNG_WAR_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string DIE_VORLAGE {
            get {
                return ResourceManager.GetString("DIE_VORLAGE", resourceCulture);
            }
        }
        
        public static string DIE_VORLAGE_WURDE_ERFOLGREICH_GESPEICHERT {
            get {
                return ResourceManager.GetString("DIE_VORLAGE_WURDE_ERFOLGREICH_GESPEICHERT", resourceCulture);
            }
        }
        
        public static string DIE_VORLAGE_WURDE_GESPEICHERT_SKONTI_ZAHLUNGEN_USW {
            get {
                return ResourceManager.GetString("DIE_VORLAGE_WURDE_GESPEICHERT_SKONTI_ZAHLUNGEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        /// To add a new text, declare another property in this same pattern with a matching key,
        /// and add that key to the neutral resources. Cultures that lack the key then fall back to
        /// the neutral text rather than returning null.
        /// </summary>
        public static string DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN {
            get {
                return ResourceManager.GetString("DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN", resourceCulture);
            }
        }
    }
}
