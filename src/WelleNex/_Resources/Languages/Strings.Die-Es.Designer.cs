namespace WelleNex._Resources.Languages {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Strings {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Zeiten konnten für diesen Mitarbeiter nicht abgerufen werden ähnelt.
        /// </summary>
        public static string DIE_ZEITEN_KONNTEN_FUER_DIESEN_MITARBEITER_NICHT_ABGERUFEN_WERDEN {
            get {
                return ResourceManager.GetString("DIE_ZEITEN_KONNTEN_FUER_DIESEN_MITARBEITER_NICHT_ABGERUFEN_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dienstag ähnelt.
        /// </summary>
        public static string DIENSTAG {
            get {
                return ResourceManager.GetString("DIENSTAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dies ist keine Seriennummer für das KBX. ähnelt.
        /// </summary>
        public static string DIES_IST_KEINE_SERIENNUMMER_FUER_KBX {
            get {
                return ResourceManager.GetString("DIES_IST_KEINE_SERIENNUMMER_FUER_KBX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Buchungsnummer wurde in diesem Jahr bereits verwendet. Bitte ändern Sie die Vorlage oder die Nummernkreise. ähnelt.
        /// </summary>
        public static string DIESE_BUCHUNGSNUMMER_WURDE_IN_DIESEM_JAHR_USW {
            get {
                return ResourceManager.GetString("DIESE_BUCHUNGSNUMMER_WURDE_IN_DIESEM_JAHR_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Daten können importiert werden (Bitte beachten Sie die Reihenfolge):
        ///
        ///[Artikel]
        ///A.1 Artikelstammdaten (inkl. VK Preis und Kategorie).xlsm
        ///A.2 Artikelstaffelpreise - optional.xlsm
        ///A.3 Artikellagerstände - optional.xlsm
        ///A.4 Artikellieferanten - optional.xlsm
        ///
        ///[Kunden &amp; Lieferanten]
        ///K.0 Stammdaten - Zugehörigkeiten.xlsm
        ///K.0 Stammdaten - Umsatzsteuer Gruppe.xlsx
        ///K.0 Stammdaten - Zahlungsbedingungen.xlsx
        ///K.0 Stammdaten - E-Mail Einstellungen.xlsx
        ///K.1 Stammdaten - Kunden-Lieferanten.xlsm
        ///K.2 Finanzdaten - Kunden-Lieferanten.x [rest of string was truncated]&amp;quot;; ähnelt.
        /// </summary>
        public static string DIESE_DATEN_KOENNEN_IMPORTIERT_WERDEN_BITTE_BEACHTEN_SIE_DIE_REIHENFOLGE_USW {
            get {
                return ResourceManager.GetString("DIESE_DATEN_KOENNEN_IMPORTIERT_WERDEN_BITTE_BEACHTEN_SIE_DIE_REIHENFOLGE_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Erinnerung nicht mehr anzeigen. ähnelt.
        /// </summary>
        public static string DIESE_ERINNERUNG_BR_NICHT_MEHR_ANZEIGEN {
            get {
                return ResourceManager.GetString("DIESE_ERINNERUNG_BR_NICHT_MEHR_ANZEIGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Funktion ist nur in den Versionen USW {0} verfügbar. ähnelt.
        /// </summary>
        public static string DIESE_FUNKTION_IST_NUR_IN_DEN_USW {
            get {
                return ResourceManager.GetString("DIESE_FUNKTION_IST_NUR_IN_DEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Funktion ist nur in den Versionen PREMIUM und ONLINE verfügbar. ähnelt.
        /// </summary>
        public static string DIESE_FUNKTION_IST_NUR_IN_DEN_VERSIONEN_PREMIUM_UND_ONLINE_VERFUEGBAR {
            get {
                return ResourceManager.GetString("DIESE_FUNKTION_IST_NUR_IN_DEN_VERSIONEN_PREMIUM_UND_ONLINE_VERFUEGBAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Rechnung ist bereits an ein Inkassobüro übermittelt worden. Bitte stornieren Sie die Inkassoübermittlung erst, um folgende Aktionen durchzuführen: USW {0} ähnelt.
        /// </summary>
        public static string DIESE_RECHNUNG_BEREITS_AN_INKASSOBUERO_UEBERMITTELT_USW {
            get {
                return ResourceManager.GetString("DIESE_RECHNUNG_BEREITS_AN_INKASSOBUERO_UEBERMITTELT_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diesen Betrag bei Übernahme automatisch als erhaltene Anzahlung buchen (Zahlungsbedingungen beachten). ähnelt.
        /// </summary>
        public static string DIESEN_BETRAG_BEI_UEBERNAHME_AUTOMATISCH_USW {
            get {
                return ResourceManager.GetString("DIESEN_BETRAG_BEI_UEBERNAHME_AUTOMATISCH_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diesen Mitarbeiter löschen ähnelt.
        /// </summary>
        public static string DIESEN_MITARBEITER_LOESCHEN {
            get {
                return ResourceManager.GetString("DIESEN_MITARBEITER_LOESCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Eintrag kann nicht geändert werden, da er bereits verrechnet wurde. ähnelt.
        /// </summary>
        public static string DIESER_EINTRAG_KANN_NICHT_GEAENDERT_WERDEN_DA_BEREITS_VERRECHNET {
            get {
                return ResourceManager.GetString("DIESER_EINTRAG_KANN_NICHT_GEAENDERT_WERDEN_DA_BEREITS_VERRECHNET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Tag muss zuerst abgeschlossen werden ähnelt.
        /// </summary>
        public static string DIESER_TAG_MUSS_ZUERST_ABGESCHLOSSEN_WERDEN {
            get {
                return ResourceManager.GetString("DIESER_TAG_MUSS_ZUERST_ABGESCHLOSSEN_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieses Verzeichnis existiert nicht ähnelt.
        /// </summary>
        public static string DIESES_VERZEICHNIS_EXISTIERT_NICHT {
            get {
                return ResourceManager.GetString("DIESES_VERZEICHNIS_EXISTIERT_NICHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diff ähnelt.
        /// </summary>
        public static string DIFF {
            get {
                return ResourceManager.GetString("DIFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Differenz ähnelt.
        /// </summary>
        public static string DIFFERENZ {
            get {
                return ResourceManager.GetString("DIFFERENZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Distributoren-ID ähnelt.
        /// </summary>
        public static string DISTRIBUTOR__ID {
            get {
                return ResourceManager.GetString("DISTRIBUTOR__ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Distributors ähnelt.
        /// </summary>
        public static string DISTRIBUTORS {
            get {
                return ResourceManager.GetString("DISTRIBUTORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument bearbeiten ähnelt.
        /// </summary>
        public static string DOKUMENT_BEARBEITEN {
            get {
                return ResourceManager.GetString("DOKUMENT_BEARBEITEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument per E-Mail versenden ähnelt.
        /// </summary>
        public static string DOKUMENT_PER_EMAIL_VERSENDEN {
            get {
                return ResourceManager.GetString("DOKUMENT_PER_EMAIL_VERSENDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument-Rückverfolgung ähnelt.
        /// </summary>
        public static string DOKUMENT_RUECKVERFOLGUNG {
            get {
                return ResourceManager.GetString("DOKUMENT_RUECKVERFOLGUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument &quot;speichern&quot; ähnelt.
        /// </summary>
        public static string DOKUMENT_SPEICHERN {
            get {
                return ResourceManager.GetString("DOKUMENT_SPEICHERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument speichern? ähnelt.
        /// </summary>
        public static string DOKUMENT_SPEICHERN_FRAGE {
            get {
                return ResourceManager.GetString("DOKUMENT_SPEICHERN_FRAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokument speichern und Einträge als verrechnet markieren ähnelt.
        /// </summary>
        public static string DOKUMENT_SPEICHERN_UND_EINTRAEGE_ALS_VERRECHNET_MARKIEREN {
            get {
                return ResourceManager.GetString("DOKUMENT_SPEICHERN_UND_EINTRAEGE_ALS_VERRECHNET_MARKIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Typ des Dokumentes fehlt. Bitte setzen Sie sich mit dem Support in Verbindung. ähnelt.
        /// </summary>
        public static string DOKUMENT_TYP_FEHLT_BITTE_SUPPORT {
            get {
                return ResourceManager.GetString("DOKUMENT_TYP_FEHLT_BITTE_SUPPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente ähnelt.
        /// </summary>
        public static string DOKUMENTE {
            get {
                return ResourceManager.GetString("DOKUMENTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente als PDF/A sichern ähnelt.
        /// </summary>
        public static string DOKUMENTE_ALS_PDFA_SICHERN {
            get {
                return ResourceManager.GetString("DOKUMENTE_ALS_PDFA_SICHERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente kopieren ähnelt.
        /// </summary>
        public static string DOKUMENTE_KOPIEREN {
            get {
                return ResourceManager.GetString("DOKUMENTE_KOPIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente Status ähnelt.
        /// </summary>
        public static string DOKUMENTE_STATUS {
            get {
                return ResourceManager.GetString("DOKUMENTE_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Donnerstag ähnelt.
        /// </summary>
        public static string DONNERSTAG {
            get {
                return ResourceManager.GetString("DONNERSTAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Doppelte Nummer ähnelt.
        /// </summary>
        public static string DOPPELTE_NUMMER {
            get {
                return ResourceManager.GetString("DOPPELTE_NUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herr ähnelt.
        /// </summary>
        public static string DR {
            get {
                return ResourceManager.GetString("DR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Um ein fertiges Dokument zu erhalten, müssen Sie nur drei einfache Punkte abarbeiten: ähnelt.
        /// </summary>
        public static string DRE_SCHRITTE_ZUM_FERTIGEN_DOKUMENT_INFO {
            get {
                return ResourceManager.GetString("DRE_SCHRITTE_ZUM_FERTIGEN_DOKUMENT_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drei ähnelt.
        /// </summary>
        public static string DREI {
            get {
                return ResourceManager.GetString("DREI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drei. Artikel ähnelt.
        /// </summary>
        public static string DREI_ARTIKEL {
            get {
                return ResourceManager.GetString("DREI_ARTIKEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drei. Fertigstellen ähnelt.
        /// </summary>
        public static string DREI_FERTIGSTELLEN {
            get {
                return ResourceManager.GetString("DREI_FERTIGSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dringend ähnelt.
        /// </summary>
        public static string DRINGEND {
            get {
                return ResourceManager.GetString("DRINGEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dringend? (Ja, Nein) ähnelt.
        /// </summary>
        public static string DRINGEND_JA_NEIN {
            get {
                return ResourceManager.GetString("DRINGEND_JA_NEIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DropDown-Items kann nur aus Text bestehen ähnelt.
        /// </summary>
        public static string DROPDOWN_ITEMS_KANN_NUR_USW {
            get {
                return ResourceManager.GetString("DROPDOWN_ITEMS_KANN_NUR_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr {0} ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 1 (Buchhaltung) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_1_B {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_1_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 1 (Direkt) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_1_D {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_1_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 1 (Fax) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_1_F {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_1_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 2 (Buchhaltung) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_2_B {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_2_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 2 (Direkt) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_2_D {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_2_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 2 (Fax) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_2_F {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_2_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 3 (Buchhaltung) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_3_B {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_3_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 3 (Direkt) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_3_D {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_3_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 3 (Fax) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_3_F {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_3_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 4 (Buchhaltung) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_4_B {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_4_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 4 (Direkt) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_4_D {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_4_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 4 (Fax) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_4_F {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_4_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 5 (Buchhaltung) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_5_B {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_5_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 5 (Direkt) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_5_D {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_5_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie Nr. 5 (Fax) ähnelt.
        /// </summary>
        public static string DRUCK_KOPIE_NR_5_F {
            get {
                return ResourceManager.GetString("DRUCK_KOPIE_NR_5_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopien ähnelt.
        /// </summary>
        public static string DRUCK_KOPIEN {
            get {
                return ResourceManager.GetString("DRUCK_KOPIEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druck Standards ähnelt.
        /// </summary>
        public static string DRUCK_STANDARDS {
            get {
                return ResourceManager.GetString("DRUCK_STANDARDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken ähnelt.
        /// </summary>
        public static string DRUCKEN {
            get {
                return ResourceManager.GetString("DRUCKEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken wird ausgeführt... ähnelt.
        /// </summary>
        public static string DRUCKEN_WIRD_AUSGEFUEHRT_PUNKTE {
            get {
                return ResourceManager.GetString("DRUCKEN_WIRD_AUSGEFUEHRT_PUNKTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckername ähnelt.
        /// </summary>
        public static string DRUCKERNAME {
            get {
                return ResourceManager.GetString("DRUCKERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlage ähnelt.
        /// </summary>
        public static string DRUCKVORLAGE {
            get {
                return ResourceManager.GetString("DRUCKVORLAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlage bearbeiten ähnelt.
        /// </summary>
        public static string DRUCKVORLAGE_BEARBEITEN {
            get {
                return ResourceManager.GetString("DRUCKVORLAGE_BEARBEITEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlage erbauen ähnelt.
        /// </summary>
        public static string DRUCKVORLAGE_BR_GESTALTEN {
            get {
                return ResourceManager.GetString("DRUCKVORLAGE_BR_GESTALTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlage herunterladen ähnelt.
        /// </summary>
        public static string DRUCKVORLAGE_HERUNTERLADEN {
            get {
                return ResourceManager.GetString("DRUCKVORLAGE_HERUNTERLADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlage hochladen ähnelt.
        /// </summary>
        public static string DRUCKVORLAGE_HOCHLADEN {
            get {
                return ResourceManager.GetString("DRUCKVORLAGE_HOCHLADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckvorlagen ähnelt.
        /// </summary>
        public static string DRUCKVORLAGEN {
            get {
                return ResourceManager.GetString("DRUCKVORLAGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sollten Sie an Ihren Druckvorlagen Veränderungen vornehmen möchten, so können Sie, wenn Ihnen die Bearbeitung zu kompliziert ist, genauso gut die Anfertigung unseren Fachleuten überlassen. Über den Druckvorlagen-Manager steht unseren Partnern ein äußerst komfortabler Zugriff auf unsere Musterdruckvorlagen und eine Druckvorlagen-Abfrage zur Verfügung. Damit ist für unsere Partner ein optimales Service und die schnellste Bearbeitungszeit garantiert.&lt;br&gt;&lt;br&gt;Mit einer Liste an zufriedenen Druckvorla [rest of string was truncated]&amp;quot;; ähnelt.
        /// </summary>
        public static string DRUCKVORLAGEN_INFORMATION {
            get {
                return ResourceManager.GetString("DRUCKVORLAGEN_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dünn ähnelt.
        /// </summary>
        public static string DUENN {
            get {
                return ResourceManager.GetString("DUENN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikat drucken ähnelt.
        /// </summary>
        public static string DUPLIKAT_DRUCKEN {
            get {
                return ResourceManager.GetString("DUPLIKAT_DRUCKEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EAN ähnelt.
        /// </summary>
        public static string EAN {
            get {
                return ResourceManager.GetString("EAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die editieren ähnelt.
        /// </summary>
        public static string EDIT {
            get {
                return ResourceManager.GetString("EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eigene Art.-Nummer ähnelt.
        /// </summary>
        public static string EIGENE_ART_NUMMER {
            get {
                return ResourceManager.GetString("EIGENE_ART_NUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Um diese Funktion nutzen zu können, müssen Sie sich erst eine vorhandene Lister-Datenbank hochladen, wofür diese zuerst in unserem Lister-Manager erstellt werden muss. Diese ist dann auch für ihre Partner- und Kundeninformationen abrufbar. Diese Funktion ist ausschließlich für Experten bestimmt und setzt Fachkenntnisse dieser Materie voraus. Dieser Mechanismus ist ähnlich wie eine relationale Datenbank aufgebaut. Daher ist es hier auch erforderlich zu speziﬁzieren, über we [rest of string was truncated]&amp;quot;; ähnelt.
        /// </summary>
        public static string EIGENE_DATENBANK_BR_WAEHLEN_UND_HOCHLADEN {
            get {
                return ResourceManager.GetString("EIGENE_DATENBANK_BR_WAEHLEN_UND_HOCHLADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein neues Angebot ähnelt.
        /// </summary>
        public static string EIN_NEUES_ANGEBOT {
            get {
                return ResourceManager.GetString("EIN_NEUES_ANGEBOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine neue Bestellung ähnelt.
        /// </summary>
        public static string EINE_NEUE_BESTELLUNG {
            get {
                return ResourceManager.GetString("EINE_NEUE_BESTELLUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine neue Gutschrift ähnelt.
        /// </summary>
        public static string EINE_NEUE_GUTSCHRIFT {
            get {
                return ResourceManager.GetString("EINE_NEUE_GUTSCHRIFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine neue Rechnung ähnelt.
        /// </summary>
        public static string EINE_NEUE_RECHNUNG {
            get {
                return ResourceManager.GetString("EINE_NEUE_RECHNUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine offene Rechnung ähnelt.
        /// </summary>
        public static string EINE_OFFENE_RECHNUNG {
            get {
                return ResourceManager.GetString("EINE_OFFENE_RECHNUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine Rechnung zu mahnen ähnelt.
        /// </summary>
        public static string EINE_RECHNUNG_ZU_MAHNEN {
            get {
                return ResourceManager.GetString("EINE_RECHNUNG_ZU_MAHNEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leider konnte die E-Mail an einen oder mehrere Empfänger nicht zugestellt werden.
        ///Bitte kontaktieren Sie und unseren Support ähnelt.
        /// </summary>
        public static string EINEM_ODER_MEHREREN_EMPFAENGERN_KONNTE_DAS_MAIN_NICHT_ZUGESTELLT_WERDEN {
            get {
                return ResourceManager.GetString("EINEM_ODER_MEHREREN_EMPFAENGERN_KONNTE_DAS_MAIN_NICHT_ZUGESTELLT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Eintrag gefunden: ähnelt.
        /// </summary>
        public static string EINEN_EINTRAG_GEFUNDEN {
            get {
                return ResourceManager.GetString("EINEN_EINTRAG_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Kunden importieren ähnelt.
        /// </summary>
        public static string EINEN_KUNDEN_IMPORTIEREN {
            get {
                return ResourceManager.GetString("EINEN_KUNDEN_IMPORTIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen neuen Auftrag ähnelt.
        /// </summary>
        public static string EINEN_NEUEN_AUFTRAG {
            get {
                return ResourceManager.GetString("EINEN_NEUEN_AUFTRAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen neuen Lieferschein ähnelt.
        /// </summary>
        public static string EINEN_NEUEN_LIEFERSCHEIN {
            get {
                return ResourceManager.GetString("EINEN_NEUEN_LIEFERSCHEIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Ordner nach oben ähnelt.
        /// </summary>
        public static string EINEN_ORDNER_NACH_OBEN {
            get {
                return ResourceManager.GetString("EINEN_ORDNER_NACH_OBEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Einfügen der Zeile ist gescheitert! ähnelt.
        /// </summary>
        public static string EINFUEGEN_DER_ZEILE_GESCHEITERT {
            get {
                return ResourceManager.GetString("EINFUEGEN_DER_ZEILE_GESCHEITERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einfuhrumsatzsteuer ähnelt.
        /// </summary>
        public static string EINFUHRUMSATZSTEUER_BETREFFEND_083 {
            get {
                return ResourceManager.GetString("EINFUHRUMSATZSTEUER_BETREFFEND_083", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingänge ähnelt.
        /// </summary>
        public static string EINGAENGE {
            get {
                return ResourceManager.GetString("EINGAENGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingänge exportieren ähnelt.
        /// </summary>
        public static string EINGAENGE_BR_EXPORTIEREN {
            get {
                return ResourceManager.GetString("EINGAENGE_BR_EXPORTIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingang ähnelt.
        /// </summary>
        public static string EINGANG {
            get {
                return ResourceManager.GetString("EINGANG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingang buchen ähnelt.
        /// </summary>
        public static string EINGANG_BR_BUCHEN {
            get {
                return ResourceManager.GetString("EINGANG_BR_BUCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingang buchen ähnelt.
        /// </summary>
        public static string EINGANG_BUCHEN {
            get {
                return ResourceManager.GetString("EINGANG_BUCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingangs ähnelt.
        /// </summary>
        public static string EINGANGS {
            get {
                return ResourceManager.GetString("EINGANGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingetragen ähnelt.
        /// </summary>
        public static string EINGETRAGEN {
            get {
                return ResourceManager.GetString("EINGETRAGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einheit ähnelt.
        /// </summary>
        public static string EINHEIT {
            get {
                return ResourceManager.GetString("EINHEIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einheiten ähnelt.
        /// </summary>
        public static string EINHEITEN {
            get {
                return ResourceManager.GetString("EINHEITEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einnahmen ähnelt.
        /// </summary>
        public static string EINNAHMEN {
            get {
                return ResourceManager.GetString("EINNAHMEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eins ähnelt.
        /// </summary>
        public static string EINS {
            get {
                return ResourceManager.GetString("EINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eins. Allgemein ähnelt.
        /// </summary>
        public static string EINS_ALLGEMEIN {
            get {
                return ResourceManager.GetString("EINS_ALLGEMEIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eins. Inhalt ähnelt.
        /// </summary>
        public static string EINS_INHALT {
            get {
                return ResourceManager.GetString("EINS_INHALT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen ähnelt.
        /// </summary>
        public static string EINSTELLUNGEN {
            get {
                return ResourceManager.GetString("EINSTELLUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen ändern ähnelt.
        /// </summary>
        public static string EINSTELLUNGEN_AENDERN {
            get {
                return ResourceManager.GetString("EINSTELLUNGEN_AENDERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweitert ähnelt.
        /// </summary>
        public static string EINSTELLUNGEN_KATEGORIE_ERWEITERT {
            get {
                return ResourceManager.GetString("EINSTELLUNGEN_KATEGORIE_ERWEITERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen (Zusatzfelder) ähnelt.
        /// </summary>
        public static string EINSTELLUNGEN_ZUSATZFELDER {
            get {
                return ResourceManager.GetString("EINSTELLUNGEN_ZUSATZFELDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einträge gefunden: ähnelt.
        /// </summary>
        public static string EINTRAEGE_GEFUNDEN {
            get {
                return ResourceManager.GetString("EINTRAEGE_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag ähnelt.
        /// </summary>
        public static string EINTRAG {
            get {
                return ResourceManager.GetString("EINTRAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag aktualisieren ähnelt.
        /// </summary>
        public static string EINTRAG_AKTUALISIEREN {
            get {
                return ResourceManager.GetString("EINTRAG_AKTUALISIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag bearbeiten ähnelt.
        /// </summary>
        public static string EINTRAG_BEARBEITEN {
            get {
                return ResourceManager.GetString("EINTRAG_BEARBEITEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag erstellen ähnelt.
        /// </summary>
        public static string EINTRAG_ERSTELLEN {
            get {
                return ResourceManager.GetString("EINTRAG_ERSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag löschen ähnelt.
        /// </summary>
        public static string EINTRAG_LOESCHEN {
            get {
                return ResourceManager.GetString("EINTRAG_LOESCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag Nummer {0} ähnelt.
        /// </summary>
        public static string EINTRAG_NUMMER_X {
            get {
                return ResourceManager.GetString("EINTRAG_NUMMER_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrittsdatum ähnelt.
        /// </summary>
        public static string EINTRITTSDATUM {
            get {
                return ResourceManager.GetString("EINTRITTSDATUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die einzelne Kunde ähnelt.
        /// </summary>
        public static string EINZELNE_KUNDE {
            get {
                return ResourceManager.GetString("EINZELNE_KUNDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelner Artikel ähnelt.
        /// </summary>
        public static string EINZELNER_ARTIKEL {
            get {
                return ResourceManager.GetString("EINZELNER_ARTIKEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelner Artikel (Tag) ähnelt.
        /// </summary>
        public static string EINZELNER_ARTIKEL_TAG {
            get {
                return ResourceManager.GetString("EINZELNER_ARTIKEL_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelpreis ähnelt.
        /// </summary>
        public static string EINZELPREIS {
            get {
                return ResourceManager.GetString("EINZELPREIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelpreise sind ähnelt.
        /// </summary>
        public static string EINZELPREISE_SIND {
            get {
                return ResourceManager.GetString("EINZELPREISE_SIND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzug vergrößern ähnelt.
        /// </summary>
        public static string EINZUG_VERGROESSERN {
            get {
                return ResourceManager.GetString("EINZUG_VERGROESSERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzug verkleinern ähnelt.
        /// </summary>
        public static string EINZUG_VERKLEINERN {
            get {
                return ResourceManager.GetString("EINZUG_VERKLEINERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ek ähnelt.
        /// </summary>
        public static string EK {
            get {
                return ResourceManager.GetString("EK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ek(netto) ähnelt.
        /// </summary>
        public static string EK_NETTO {
            get {
                return ResourceManager.GetString("EK_NETTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Email ähnelt.
        /// </summary>
        public static string EMAIL {
            get {
                return ResourceManager.GetString("EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Adresse ähnelt.
        /// </summary>
        public static string EMAIL_ADRESSE {
            get {
                return ResourceManager.GetString("EMAIL_ADRESSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail (Büro) ähnelt.
        /// </summary>
        public static string EMAIL_BUERO {
            get {
                return ResourceManager.GetString("EMAIL_BUERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Einstellungen ähnelt.
        /// </summary>
        public static string EMAIL_EINSTELLUNGEN {
            get {
                return ResourceManager.GetString("EMAIL_EINSTELLUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail nur an mich ähnelt.
        /// </summary>
        public static string EMAIL_NUR_AN_MICH {
            get {
                return ResourceManager.GetString("EMAIL_NUR_AN_MICH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail (privat) ähnelt.
        /// </summary>
        public static string EMAIL_PRIVAT {
            get {
                return ResourceManager.GetString("EMAIL_PRIVAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Programm starten ähnelt.
        /// </summary>
        public static string EMAIL_PROGRAMM_STARTEN {
            get {
                return ResourceManager.GetString("EMAIL_PROGRAMM_STARTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Versand ähnelt.
        /// </summary>
        public static string EMAIL_VERSAND {
            get {
                return ResourceManager.GetString("EMAIL_VERSAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail wiederholen ähnelt.
        /// </summary>
        public static string EMAIL_WIEDERHOLEN {
            get {
                return ResourceManager.GetString("EMAIL_WIEDERHOLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Zugangsdaten eingeben ähnelt.
        /// </summary>
        public static string EMAIL_ZUGANGSDATEN_EINGEBEN {
            get {
                return ResourceManager.GetString("EMAIL_ZUGANGSDATEN_EINGEBEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mails versenden ähnelt.
        /// </summary>
        public static string EMAILS_VERSENDEN {
            get {
                return ResourceManager.GetString("EMAILS_VERSENDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfänger ähnelt.
        /// </summary>
        public static string EMPFAENGER {
            get {
                return ResourceManager.GetString("EMPFAENGER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfänger E-Mail ähnelt.
        /// </summary>
        public static string EMPFAENGER_EMAIL {
            get {
                return ResourceManager.GetString("EMPFAENGER_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfänger E-Mail Adresse ähnelt.
        /// </summary>
        public static string EMPFAENGER_EMAIL_ADRESSE {
            get {
                return ResourceManager.GetString("EMPFAENGER_EMAIL_ADRESSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string ENDE {
            get {
                return ResourceManager.GetString("ENDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endgültig bezahlt ähnelt.
        /// </summary>
        public static string ENDGUELTIG_BEZAHLT {
            get {
                return ResourceManager.GetString("ENDGUELTIG_BEZAHLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endlostage (T+24) ähnelt.
        /// </summary>
        public static string ENDLOSTAGE_TA_NACH_24 {
            get {
                return ResourceManager.GetString("ENDLOSTAGE_TA_NACH_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entfernen ähnelt.
        /// </summary>
        public static string ENTFERNEN {
            get {
                return ResourceManager.GetString("ENTFERNEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EP sind ähnelt.
        /// </summary>
        public static string EP_SIND {
            get {
                return ResourceManager.GetString("EP_SIND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Rechnung ähnelt.
        /// </summary>
        public static string ERECHNUNG {
            get {
                return ResourceManager.GetString("ERECHNUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die E-Rechnung konnte nicht erstellt werden. Bitte kontaktieren Sie unseren Support. ähnelt.
        /// </summary>
        public static string ERECHNUNG_KONNTE_NICHT_ERSTELLT_WERDEN_BITTE_SUPPORT_KONTAKTIEREN {
            get {
                return ResourceManager.GetString("ERECHNUNG_KONNTE_NICHT_ERSTELLT_WERDEN_BITTE_SUPPORT_KONTAKTIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erechnung speichern ähnelt.
        /// </summary>
        public static string ERECHNUNG_SPEICHERN {
            get {
                return ResourceManager.GetString("ERECHNUNG_SPEICHERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Währung wurde nicht erkannt. ähnelt.
        /// </summary>
        public static string ERECHNUNG_WAEHRUNG_WURDE_NICHT_ERKANNT {
            get {
                return ResourceManager.GetString("ERECHNUNG_WAEHRUNG_WURDE_NICHT_ERKANNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfolgreich exportiert ähnelt.
        /// </summary>
        public static string ERFOLGREICH_EXPORTIERT {
            get {
                return ResourceManager.GetString("ERFOLGREICH_EXPORTIERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die erforderlichen Firmendaten wurden nicht eingegeben. Bitte geben Sie Ihre Firmendaten die ersten Male manuell ein. ähnelt.
        /// </summary>
        public static string ERFORDERLICHEN_FIRMENDATEN_WURDEN_NICHT_EINGEGEBEN_UW {
            get {
                return ResourceManager.GetString("ERFORDERLICHEN_FIRMENDATEN_WURDEN_NICHT_EINGEGEBEN_UW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erforderliche(r) Wert ähnelt.
        /// </summary>
        public static string ERFORDERLICHER_WERT {
            get {
                return ResourceManager.GetString("ERFORDERLICHER_WERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erhaltene Zahlungen ähnelt.
        /// </summary>
        public static string ERHALTENE_ZAHLUNGEN {
            get {
                return ResourceManager.GetString("ERHALTENE_ZAHLUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die erhaltener Betrag ähnelt.
        /// </summary>
        public static string ERHALTENER_BETRAG {
            get {
                return ResourceManager.GetString("ERHALTENER_BETRAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erinnere mich an alle folgenden Erinnerungen ähnelt.
        /// </summary>
        public static string ERINNERE_MICH_ALLE {
            get {
                return ResourceManager.GetString("ERINNERE_MICH_ALLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erinnerung am ähnelt.
        /// </summary>
        public static string ERINNERUNG_AM {
            get {
                return ResourceManager.GetString("ERINNERUNG_AM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erinnerung nicht mehr anzeigen ähnelt.
        /// </summary>
        public static string ERINNERUNG_NICHTMEHR_ANZEIGEN {
            get {
                return ResourceManager.GetString("ERINNERUNG_NICHTMEHR_ANZEIGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erinnerungen ähnelt.
        /// </summary>
        public static string ERINNERUNGEN {
            get {
                return ResourceManager.GetString("ERINNERUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erinnerungen anzeigen ähnelt.
        /// </summary>
        public static string ERINNERUNGEN_ANZEIGEN {
            get {
                return ResourceManager.GetString("ERINNERUNGEN_ANZEIGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigt ähnelt.
        /// </summary>
        public static string ERLEDIGT {
            get {
                return ResourceManager.GetString("ERLEDIGT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erlös aus Einkaufspreisen bei Lieferanten ähnelt.
        /// </summary>
        public static string ERLOES_AUS_EINKAUFSPREISEN_BEI_LIEFERANTEN {
            get {
                return ResourceManager.GetString("ERLOES_AUS_EINKAUFSPREISEN_BEI_LIEFERANTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersetzen durch ähnelt.
        /// </summary>
        public static string ERSETZEN_DURCH {
            get {
                return ResourceManager.GetString("ERSETZEN_DURCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Wiederholung am ähnelt.
        /// </summary>
        public static string ERSTE_WIEDERHOLUNG_AM {
            get {
                return ResourceManager.GetString("ERSTE_WIEDERHOLUNG_AM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellen ähnelt.
        /// </summary>
        public static string ERSTELLEN {
            get {
                return ResourceManager.GetString("ERSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellen Sie einen oder mehrere Bereichsei[gen]schaften zu Ihren Dokumenten und den dazugehörigen Buchungen um Ihre Daten besser zu strukturieren und kategorisieren zu können. ähnelt.
        /// </summary>
        public static string ERSTELLEN_SIE_BEREICHE_ZUR_KATEGORISIERUNG {
            get {
                return ResourceManager.GetString("ERSTELLEN_SIE_BEREICHE_ZUR_KATEGORISIERUNG", resourceCulture);
            }
        }
        
        public static string ERWARTETE_PFAD_DATENBANK {
            get {
                return ResourceManager.GetString("ERWARTETE_PFAD_DATENBANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt bereits eine Vorlage mit diesem Namen! ähnelt.
        /// </summary>
        public static string ES_GIBT_BEREITS_EINE_VORLAGE_MIT_DIESEM_NAMEN {
            get {
                return ResourceManager.GetString("ES_GIBT_BEREITS_EINE_VORLAGE_MIT_DIESEM_NAMEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt keine Bereiche usw {0} ähnelt.
        /// </summary>
        public static string ES_GIBT_KEINE_BEREICHE {
            get {
                return ResourceManager.GetString("ES_GIBT_KEINE_BEREICHE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt nicht gespeicherte Änderungen usw {0} ähnelt.
        /// </summary>
        public static string ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN {
            get {
                return ResourceManager.GetString("ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt nicht gespeicherte Änderungen! Möchten Sie diese speichern? ähnelt.
        /// </summary>
        public static string ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN_USW {
            get {
                return ResourceManager.GetString("ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt nicht gespeicherte Änderungen! Möchten Sie diese speichern? ähnelt.
        /// </summary>
        public static string ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN_WOLLEN_SIE_USW {
            get {
                return ResourceManager.GetString("ES_GIBT_NICHT_GESPEICHERTE_AENDERUNGEN_WOLLEN_SIE_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist bereits ein Druckjob aktiv. Bitte warten sie, bis dieser abgeschlossen ist. ähnelt.
        /// </summary>
        public static string ES_IST_BEREITS_EIN_DRUCKJOB_AKTIV_USW {
            get {
                return ResourceManager.GetString("ES_IST_BEREITS_EIN_DRUCKJOB_AKTIV_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein Fehler beim Öffnen des Links aufgetreten! ähnelt.
        /// </summary>
        public static string ES_IST_EIN_FEHLER_BEIM_OEFFNEN_DES_LINKS_AUFGETRETEN {
            get {
                return ResourceManager.GetString("ES_IST_EIN_FEHLER_BEIM_OEFFNEN_DES_LINKS_AUFGETRETEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist leider ein Fehler aufgetreten! (Error wird zugeschickt)
        ///Es wird versucht, die Anfrage zu wiederholen usw {0} ähnelt.
        /// </summary>
        public static string ES_IST_LEIDER_EIN_FEHLER_AUFGETRETEN_USW {
            get {
                return ResourceManager.GetString("ES_IST_LEIDER_EIN_FEHLER_AUFGETRETEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es können nur gespeicherte Datensätze gedruckt werden! ähnelt.
        /// </summary>
        public static string ES_KOENNEN_NUR_GESPEICHERTE_DATENSAETE_GEDRUCKT_WERDEN {
            get {
                return ResourceManager.GetString("ES_KOENNEN_NUR_GESPEICHERTE_DATENSAETE_GEDRUCKT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es konnte kein neuer Eintrag erstellt werden. ähnelt.
        /// </summary>
        public static string ES_KONNTE_KEIN_NEUER_EINTRAG_ERSTELLT_WERDEN {
            get {
                return ResourceManager.GetString("ES_KONNTE_KEIN_NEUER_EINTRAG_ERSTELLT_WERDEN", resourceCulture);
            }
        }
    }
}
