namespace WelleNex._Resources.Languages {
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte tragen Sie in den Firmeneinstellungen im Tab Zahlung Ihre IBAN ein..
        /// </summary>
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_IHRE_IBAN_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_IHRE_IBAN_EIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte tragen Sie in den Firmeneinstellungen das Land der Firma ein..
        /// </summary>
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_LAND_DER_FIRMA {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_LAND_DER_FIRMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte tragen Sie in den Firmeneinstellungen den Ort ein..
        /// </summary>
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ORT {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte tragen Sie in den Firmeneinstellungen die Postleitzahl ein..
        /// </summary>
        public static string BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_PLZ {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_PLZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte tragen Sie Zahlungsbedingungen ein..
        /// </summary>
        public static string BITTE_TRAGEN_SIE_ZAHLUNGSBEDINGUNGEN_EIN {
            get {
                return ResourceManager.GetString("BITTE_TRAGEN_SIE_ZAHLUNGSBEDINGUNGEN_EIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte überprüfen Sie ihre Eingabe!.
        /// </summary>
        public static string BITTE_UEBERPRUEFEN_SIE_DIE_EINGABE {
            get {
                return ResourceManager.GetString("BITTE_UEBERPRUEFEN_SIE_DIE_EINGABE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte überprüfen Sie die Email Adresse..
        /// </summary>
        public static string BITTE_UEBERPRUEFEN_SIE_DIE_EMAIL_ADRESSE {
            get {
                return ResourceManager.GetString("BITTE_UEBERPRUEFEN_SIE_DIE_EMAIL_ADRESSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte überprüfen Sie ob eine Datei mit diesem Namen bereits existiert.....
        /// </summary>
        public static string BITTE_UEBERPRUEFEN_SIE_OB_EINE_DATEI_MIT_DIESEM_USW {
            get {
                return ResourceManager.GetString("BITTE_UEBERPRUEFEN_SIE_OB_EINE_DATEI_MIT_DIESEM_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte vervollständigen Sie Ihre Email Einstellungen.
        ///überprüfen Sie die Mandanten-Einstellungen, Sektion: Email-Konfigurat....
        /// </summary>
        public static string BITTE_VERVOLLSTAENDIGEN_SIE_IHRE_EMAIL_EINSTELLUNGEN {
            get {
                return ResourceManager.GetString("BITTE_VERVOLLSTAENDIGEN_SIE_IHRE_EMAIL_EINSTELLUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen.
        /// </summary>
        public static string BITTE_WAEHLEN {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie aus der Liste bzw. jene Rechnungen aus...
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_AUS_DER_LISTE_BR_JENE_RECHNUNGEN_USW {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_AUS_DER_LISTE_BR_JENE_RECHNUNGEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie den Speicherort der PDFs &lt;br/&gt; aus..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_DEN_SPEICHERORT_DER_PDFS_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_DEN_SPEICHERORT_DER_PDFS_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie die gewünschte Optionen wann sie diese Rechnung wiederholen wollen&lt;br/&gt;(hier können Sie z.B. enstellen um wieviele Tage sich diese Rechnung verzögern, Anfang/ Ende des Monats).
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_DIE_GEWUENSCHTE_OPTIONEN_WANN_SIE_DIESE_RECHNUNG_WIEDERHOLEN_USW {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_DIE_GEWUENSCHTE_OPTIONEN_WANN_SIE_DIESE_RECHNUNG_WIEDERHOLEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie ein Dokument zum Kopieren aus:.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie ein Produkt das sie löschen möchten!.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EIN_PRODUKT_DAS_SIE_LOESCHEN_MOECHTEN {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EIN_PRODUKT_DAS_SIE_LOESCHEN_MOECHTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie eine Bestelung aus....
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINE_BESTELUNG_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINE_BESTELUNG_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie eine Datei für den Import aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINE_DATEI_FUER_DEN_IMPORT_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINE_DATEI_FUER_DEN_IMPORT_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie eine Datenbank.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINE_DATENBANK {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINE_DATENBANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Anbieter aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_ANBIETER_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_ANBIETER_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Ansprechpartner aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_ANSPRECHPARTNER_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_ANSPRECHPARTNER_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Buchungstext für die Vorlage..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_BUCHUNGSTEXT_FUER_VORLAGE {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_BUCHUNGSTEXT_FUER_VORLAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen gültigen Ordner (&quot;KBNetzwerk&quot;)..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_GUELTIGEN_ORDNER_KBNETZWERK {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_GUELTIGEN_ORDNER_KBNETZWERK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Importtyp.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_IMPORTTYP {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_IMPORTTYP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Kunden bzw. Lieferanten aus der Liste neben den Buchungstext..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_KUNDEN_AUS_DER_DATENBANK {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_KUNDEN_AUS_DER_DATENBANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Kunden oder Lieferanten aus der Liste aus. Voreingestellt sind Kunden (grün) und Lieferanten (rot)..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_KUNDEN_ODER_LIEFERANTEN_USW {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_KUNDEN_ODER_LIEFERANTEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Lieferanten od Kunden aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_LIEFERANTEN_OD_KUNDEN_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_LIEFERANTEN_OD_KUNDEN_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Mitarbeiter aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_MITARBEITER_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_MITARBEITER_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Namen für den Bericht.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_NAMEN_FUER_KASSENBUCH {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_NAMEN_FUER_KASSENBUCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen oder mehrere Empfänger aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_ODER_MEHRERE_EMPFAENGER_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_ODER_MEHRERE_EMPFAENGER_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Preis aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_PREIS_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_PREIS_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie einen Spediteur.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_EINEN_SPEDITEUR {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_EINEN_SPEDITEUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie ihr Land.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_IHR_LAND {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_IHR_LAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie zuerst eine Vorlage aus..
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_ZUERST_EINE_VORLAGE_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_ZUERST_EINE_VORLAGE_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie zuerst einen Kunden aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_ZUERST_EINEN_KUNDEN_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_ZUERST_EINEN_KUNDEN_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie zuerst einen Mandanten aus.
        /// </summary>
        public static string BITTE_WAEHLEN_SIE_ZUERST_EINEN_MANDANTEN_AUS {
            get {
                return ResourceManager.GetString("BITTE_WAEHLEN_SIE_ZUERST_EINEN_MANDANTEN_AUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie Waren aus.
        /// </summary>
        public static string BITTE_WAREN_AUSWAEHLEN {
            get {
                return ResourceManager.GetString("BITTE_WAREN_AUSWAEHLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte warten.
        /// </summary>
        public static string BITTE_WARTEN {
            get {
                return ResourceManager.GetString("BITTE_WARTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte warten - ihre Daten werden verarbeitet....
        /// </summary>
        public static string BITTE_WARTEN_IHRE_DATEN_WERDEN_VERARBEITET_DOTDOTDOT {
            get {
                return ResourceManager.GetString("BITTE_WARTEN_IHRE_DATEN_WERDEN_VERARBEITET_DOTDOTDOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blinde Kopie.
        /// </summary>
        public static string BLINDE_KOPIE {
            get {
                return ResourceManager.GetString("BLINDE_KOPIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BLZ.
        /// </summary>
        public static string BLZ {
            get {
                return ResourceManager.GetString("BLZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BLZ / BIC.
        /// </summary>
        public static string BLZ_BIC {
            get {
                return ResourceManager.GetString("BLZ_BIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon.
        /// </summary>
        public static string BON {
            get {
                return ResourceManager.GetString("BON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon parken.
        /// </summary>
        public static string BON_PARKEN {
            get {
                return ResourceManager.GetString("BON_PARKEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon / Beleg.
        /// </summary>
        public static string BON_SLASH_BELEG {
            get {
                return ResourceManager.GetString("BON_SLASH_BELEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon-Storno.
        /// </summary>
        public static string BON_STORNO {
            get {
                return ResourceManager.GetString("BON_STORNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon testen.
        /// </summary>
        public static string BON_TESTEN {
            get {
                return ResourceManager.GetString("BON_TESTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon-Duplikate ausdrucken.
        /// </summary>
        public static string BONDUPLIKATE_AUSDRUCKEN {
            get {
                return ResourceManager.GetString("BONDUPLIKATE_AUSDRUCKEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bon-Nummer.
        /// </summary>
        public static string BONNUMMER {
            get {
                return ResourceManager.GetString("BONNUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brauchen Sie Hilfe?.
        /// </summary>
        public static string BRAUCHEN_SIE_HILFE {
            get {
                return ResourceManager.GetString("BRAUCHEN_SIE_HILFE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Breite.
        /// </summary>
        public static string BREITE {
            get {
                return ResourceManager.GetString("BREITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brief / &lt;br&gt;schreiben.
        /// </summary>
        public static string BRIEF_BR_SCHREIBEN {
            get {
                return ResourceManager.GetString("BRIEF_BR_SCHREIBEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Der Browser konnte nicht gestartet werden, bitte manuell öffnen.
        /// </summary>
        public static string BROWSER_KONNTE_NICHT_GESTARTET_WERDEN_BITTE_MANUELL_OEFFNEN {
            get {
                return ResourceManager.GetString("BROWSER_KONNTE_NICHT_GESTARTET_WERDEN_BITTE_MANUELL_OEFFNEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brutto.
        /// </summary>
        public static string BRUTTO {
            get {
                return ResourceManager.GetString("BRUTTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brutto-Text.
        /// </summary>
        public static string BRUTTO_TEXT {
            get {
                return ResourceManager.GetString("BRUTTO_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bruttosumme.
        /// </summary>
        public static string BRUTTOSUMME {
            get {
                return ResourceManager.GetString("BRUTTOSUMME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bruttosumme *.
        /// </summary>
        public static string BRUTTOSUMME_X {
            get {
                return ResourceManager.GetString("BRUTTOSUMME_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchhaltungskonto.
        /// </summary>
        public static string BUCHHALTUNGSKONTO {
            get {
                return ResourceManager.GetString("BUCHHALTUNGSKONTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchung löschen.
        /// </summary>
        public static string BUCHUNG_LOESCHEN {
            get {
                return ResourceManager.GetString("BUCHUNG_LOESCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchungsbetrag (Preis, Summe) muss vorhanden sein!.
        /// </summary>
        public static string BUCHUNGSBETRAG_MUSS_VORHANDEN_SEIN {
            get {
                return ResourceManager.GetString("BUCHUNGSBETRAG_MUSS_VORHANDEN_SEIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchungsgrund.
        /// </summary>
        public static string BUCHUNGSGRUND {
            get {
                return ResourceManager.GetString("BUCHUNGSGRUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchungsnummer.
        /// </summary>
        public static string BUCHUNGSNUMMER {
            get {
                return ResourceManager.GetString("BUCHUNGSNUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buchungstext.
        /// </summary>
        public static string BUCHUNGSTEXT {
            get {
                return ResourceManager.GetString("BUCHUNGSTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clientlizenz erwerben.
        /// </summary>
        public static string CLIENTLIZENZ_ERWERBEN {
            get {
                return ResourceManager.GetString("CLIENTLIZENZ_ERWERBEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV-&lt;br/&gt;Erstellung.
        /// </summary>
        public static string CSV_ERSTELLUNG {
            get {
                return ResourceManager.GetString("CSV_ERSTELLUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV-&lt;br/&gt;Upload.
        /// </summary>
        public static string CSV_UPLOAD {
            get {
                return ResourceManager.GetString("CSV_UPLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Damit ein neuer Eintrag gespeichert werden kann, müssen Sie zuerst im Menupunkt &quot;Datei - Universelle Eingabe - Neuen Eintrag anlegen&quot; einen neuen Eintrag anlegen.
        /// </summary>
        public static string DAMIT_EIN_NEUER_EINTRAG_GESPEICHERT_WERDEN_KANN_MUESSEN_USW {
            get {
                return ResourceManager.GetString("DAMIT_EIN_NEUER_EINTRAG_GESPEICHERT_WERDEN_KANN_MUESSEN_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Danach brauchen Sie eine Seriennummer. Diese Nummer haben Sie von uns bekommen, als Sie die Release WelleNex Basis installiert haben. .
        /// </summary>
        public static string DANACH_BRAUCHEN_SIE_EINE_SERIENNUMMER {
            get {
                return ResourceManager.GetString("DANACH_BRAUCHEN_SIE_EINE_SERIENNUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Darstellung in der Druckvorlage.
        /// </summary>
        public static string DARSTELLUNG_IN_DER_DRUCKVORLAGE {
            get {
                return ResourceManager.GetString("DARSTELLUNG_IN_DER_DRUCKVORLAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Angebot konnte nicht gelöscht werden.
        /// </summary>
        public static string DAS_ANGEBOT_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_ANGEBOT_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Backup konnte nicht erstellt werden.
        /// </summary>
        public static string Das_Backup_konnte_nicht_erstellt_werden {
            get {
                return ResourceManager.GetString("Das_Backup_konnte_nicht_erstellt_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Bild des Mitarbietes mit der id X konnte ncith geladen werden.
        /// </summary>
        public static string DAS_BILD_DES_MITARBIETERS_MIT_DER_ID_X_KONNTE_NCIHT_GELADEN_WERDEN {
            get {
                return ResourceManager.GetString("DAS_BILD_DES_MITARBIETERS_MIT_DER_ID_X_KONNTE_NCIHT_GELADEN_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Dokument &quot;x&quot; wurde erfolgreich an &quot;y&quot; versendet.
        /// </summary>
        public static string DAS_DOKUMENT_X_WURDE_ERFOLGREICH_AN_Y_VERSENDET {
            get {
                return ResourceManager.GetString("DAS_DOKUMENT_X_WURDE_ERFOLGREICH_AN_Y_VERSENDET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Ergebniss Mahnspesen minus Skonto ist negativ. Bitte überprüfen Sie die Eingabe..
        /// </summary>
        public static string DAS_ERGEBNISS_MAHNSPESEN_MINUS_SKONTO_USW {
            get {
                return ResourceManager.GetString("DAS_ERGEBNISS_MAHNSPESEN_MINUS_SKONTO_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Export Programm konnte nicht gestartet werden.
        /// </summary>
        public static string DAS_EXPORT_PROGRAMM_KONNTE_NICHT_GESTARTET_WERDEN {
            get {
                return ResourceManager.GetString("DAS_EXPORT_PROGRAMM_KONNTE_NICHT_GESTARTET_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Fälligkeitsdatum darf nicht vor dem heutigen Datum liegen..
        /// </summary>
        public static string DAS_FAELLIGKEITSDATUM_DARF_NICHT_VOR_DEM_HEUTIGEN_DATUM_LIEGEN {
            get {
                return ResourceManager.GetString("DAS_FAELLIGKEITSDATUM_DARF_NICHT_VOR_DEM_HEUTIGEN_DATUM_LIEGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das hätte nicht passieren sollen..
        /// </summary>
        public static string DAS_HAETTE_NICHT_PASSIEREN_SOLLEN {
            get {
                return ResourceManager.GetString("DAS_HAETTE_NICHT_PASSIEREN_SOLLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Land des Schuldner konnte nicht ermittelt werden. Bitte überprüfen Sie Ihre Firmeneinstellungen.
        /// </summary>
        public static string DAS_LAND_DES_SCHULDNERS_KONNTE_NICHT_ERMITTELT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_LAND_DES_SCHULDNERS_KONNTE_NICHT_ERMITTELT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Liefertdatum muss im Format YYYY-MM-DD angegeben werden!.
        /// </summary>
        public static string DAS_LIEFERDATUM_MUSS_IM_FORMTA_YYYY_MM_DD_GESCHRIEBEN_WERDEN {
            get {
                return ResourceManager.GetString("DAS_LIEFERDATUM_MUSS_IM_FORMTA_YYYY_MM_DD_GESCHRIEBEN_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das LL Projekt wurde nicht im Root-Verzeichnis des Programmes gefunden.
        /// </summary>
        public static string DAS_LL_PROJEKT_WURDE_NICHT_IM_ROOT_GEFUNDEN {
            get {
                return ResourceManager.GetString("DAS_LL_PROJEKT_WURDE_NICHT_IM_ROOT_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das neue Passwort muss mindestens aus 8 Zeichen bestehen..
        /// </summary>
        public static string DAS_NEUE_PASSWORT_MUSS_MINDESTENS_USW {
            get {
                return ResourceManager.GetString("DAS_NEUE_PASSWORT_MUSS_MINDESTENS_USW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Objekt mit der ID &quot;X&quot; konnte nicht aktualisiert werden.
        /// </summary>
        public static string DAS_OBJEKT_MIT_DER_ID_X_KONNTE_NICHT_AKTUALISIERT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_OBJEKT_MIT_DER_ID_X_KONNTE_NICHT_AKTUALISIERT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Objekt mit der ID &quot;X&quot; konnte nicht gelöscht werden.
        /// </summary>
        public static string DAS_OBJEKT_MIT_DER_ID_X_KONNTE_NICHT_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_OBJEKT_MIT_DER_ID_X_KONNTE_NICHT_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Objekt SPEDITEUR konnte nicht angelegt werden.
        /// </summary>
        public static string DAS_OBJEKT_SPEDITEUR_KONNTE_NICHT_ANGELEGT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_OBJEKT_SPEDITEUR_KONNTE_NICHT_ANGELEGT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das PDF konnte nicht erstellt werden.
        /// </summary>
        public static string DAS_PDF_KONNTE_NICHT_ERSTELLT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_PDF_KONNTE_NICHT_ERSTELLT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das PRODMOVEMENT Objekt konnte nicht gespeichert werden.
        /// </summary>
        public static string DAS_PRODMOVEMENT_OBJEKT_KONNTE_NICHT_GESPEICHERT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_PRODMOVEMENT_OBJEKT_KONNTE_NICHT_GESPEICHERT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Produkt mit der Barcodenummer.
        /// </summary>
        public static string DAS_PRODUKT_MIT_DER_BARCODENUMMER {
            get {
                return ResourceManager.GetString("DAS_PRODUKT_MIT_DER_BARCODENUMMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Rechnungs-PDF konnte nicht erstellt werden.
        /// </summary>
        public static string Das_Rechnungs_PDF_konnte_nicht_erstellt_werden {
            get {
                return ResourceManager.GetString("Das_Rechnungs_PDF_konnte_nicht_erstellt_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Rechnungsprogramm PDF konnte nicht erstellt werden.
        /// </summary>
        public static string DAS_RECHNUNGSPDF_KONNTE_NICHT_ERSTELLT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_RECHNUNGSPDF_KONNTE_NICHT_ERSTELLT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das SMS konnte nicht versendet werden.
        /// </summary>
        public static string DAS_SMS_KONNTE_NICHT_VERSENDET_WERDEN {
            get {
                return ResourceManager.GetString("DAS_SMS_KONNTE_NICHT_VERSENDET_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Speichern der Aktnummer ist fehlgeschlagen.
        /// </summary>
        public static string DAS_SPEICHERN_DER_AKTNUMMER_IST_FEHLGESCHLAGEN {
            get {
                return ResourceManager.GetString("DAS_SPEICHERN_DER_AKTNUMMER_IST_FEHLGESCHLAGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Supportpaket konnte nicht angelegt werden.
        /// </summary>
        public static string DAS_SUPPORTPAKET_KONNTE_NICHT_ANGELEGT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_SUPPORTPAKET_KONNTE_NICHT_ANGELEGT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Supportpaket wurde auf ihrem Desktop abgelegt.
        /// </summary>
        public static string DAS_SUPPORTPAKET_WURDE_AUF_IHREM_DESKTOP_ABGELEGT {
            get {
                return ResourceManager.GetString("DAS_SUPPORTPAKET_WURDE_AUF_IHREM_DESKTOP_ABGELEGT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Wareneingang-Objekt konnte nicht angelegt werden.
        /// </summary>
        public static string DAS_WARENEINGANG_OBJEKT_KONNTE_NICHT_ANGELEGT_WERDEN {
            get {
                return ResourceManager.GetString("DAS_WARENEINGANG_OBJEKT_KONNTE_NICHT_ANGELEGT_WERDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei hinzufügen.
        /// </summary>
        public static string DATEI_HINZUFUEGEN {
            get {
                return ResourceManager.GetString("DATEI_HINZUFUEGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei löschen.
        /// </summary>
        public static string DATEI_LOESCHEN {
            get {
                return ResourceManager.GetString("DATEI_LOESCHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei nach dem Erstellen öffnen.
        /// </summary>
        public static string DATEI_NACH_DEM_ERSTELLEN_OEFFNEN {
            get {
                return ResourceManager.GetString("DATEI_NACH_DEM_ERSTELLEN_OEFFNEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei wir herunter geladen.
        /// </summary>
        public static string DATEI_WIR_HERUNTERGELADEN {
            get {
                return ResourceManager.GetString("DATEI_WIR_HERUNTERGELADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei wird herunter geladen.
        /// </summary>
        public static string DATEI_WIRD_HERUNTERGELADEN {
            get {
                return ResourceManager.GetString("DATEI_WIRD_HERUNTERGELADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dateiname.
        /// </summary>
        public static string DATEI_ZIELPFAD {
            get {
                return ResourceManager.GetString("DATEI_ZIELPFAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dateien.
        /// </summary>
        public static string DATEIEN {
            get {
                return ResourceManager.GetString("DATEIEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dateiliste herunterladen.
        /// </summary>
        public static string DATEILISTE_HERUNTERLADEN {
            get {
                return ResourceManager.GetString("DATEILISTE_HERUNTERLADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dateiname.
        /// </summary>
        public static string DATEINAME {
            get {
                return ResourceManager.GetString("DATEINAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten.
        /// </summary>
        public static string DATEN {
            get {
                return ResourceManager.GetString("DATEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten empfangen....
        /// </summary>
        public static string DATEN_EMPFANGEN {
            get {
                return ResourceManager.GetString("DATEN_EMPFANGEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten erfolgreich importiert!.
        /// </summary>
        public static string DATEN_ERFOLGREICH_IMPORTIERT {
            get {
                return ResourceManager.GetString("DATEN_ERFOLGREICH_IMPORTIERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten importieren.
        /// </summary>
        public static string DATEN_IMPORTIEREN {
            get {
                return ResourceManager.GetString("DATEN_IMPORTIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten importieren von:.
        /// </summary>
        public static string DATEN_IMPORTIEREN_VON {
            get {
                return ResourceManager.GetString("DATEN_IMPORTIEREN_VON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten nicht übernehmen.
        /// </summary>
        public static string DATEN_NICHT_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("DATEN_NICHT_UEBERNEHMEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten sammeln.
        /// </summary>
        public static string DATEN_SAMMELN {
            get {
                return ResourceManager.GetString("DATEN_SAMMELN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten senden.
        /// </summary>
        public static string DATEN_SENDEN {
            get {
                return ResourceManager.GetString("DATEN_SENDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten sichern.
        /// </summary>
        public static string DATEN_SICHERN {
            get {
                return ResourceManager.GetString("DATEN_SICHERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten&lt;br/&gt;sichern&lt;br/&gt;und wiederherstellen.
        /// </summary>
        public static string DATEN_SICHERN_BR_UND_WIEDERHERSTELLEN {
            get {
                return ResourceManager.GetString("DATEN_SICHERN_BR_UND_WIEDERHERSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten sichern und wiederherstellen..
        /// </summary>
        public static string DATEN_SICHERN_UND_WIEDERHERSTELLEN {
            get {
                return ResourceManager.GetString("DATEN_SICHERN_UND_WIEDERHERSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten speichern?.
        /// </summary>
        public static string DATEN_SPEICHERN_FRAGE {
            get {
                return ResourceManager.GetString("DATEN_SPEICHERN_FRAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten übernehmen.
        /// </summary>
        public static string DATEN_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("DATEN_UEBERNEHMEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten werden exportiert....
        /// </summary>
        public static string DATEN_WERDEN_EXPORTIERT {
            get {
                return ResourceManager.GetString("DATEN_WERDEN_EXPORTIERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten werden geladen....
        /// </summary>
        public static string DATEN_WERDEN_GELADEN {
            get {
                return ResourceManager.GetString("DATEN_WERDEN_GELADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten werden importiert....
        /// </summary>
        public static string DATEN_WERDEN_IMPORTIERT {
            get {
                return ResourceManager.GetString("DATEN_WERDEN_IMPORTIERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten werden importiert - X% ..
        /// </summary>
        public static string DATEN_WERDEN_IMPORTIERT_X_PROZENT {
            get {
                return ResourceManager.GetString("DATEN_WERDEN_IMPORTIERT_X_PROZENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten werden vorbereitet .
        /// </summary>
        public static string DATEN_WERDEN_VORBEREITET {
            get {
                return ResourceManager.GetString("DATEN_WERDEN_VORBEREITET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten wurden erfolgreich importiert!.
        /// </summary>
        public static string DATEN_WURDEN_ERFOLGREICH_IMPORTIERT {
            get {
                return ResourceManager.GetString("DATEN_WURDEN_ERFOLGREICH_IMPORTIERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datenbank.
        /// </summary>
        public static string DATENBANK {
            get {
                return ResourceManager.GetString("DATENBANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datenbank am Server nicht gefunden.
        /// </summary>
        public static string DATENBANK_AM_SERVER_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("DATENBANK_AM_SERVER_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datenbank ins Netzwerk kopieren.
        /// </summary>
        public static string DATENBANK_KOPIEREN {
            get {
                return ResourceManager.GetString("DATENBANK_KOPIEREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datenbank nicht gefunden.
        /// </summary>
        public static string DATENBANK_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("DATENBANK_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte wählen Sie die lokale Datenbanksicherung, eine Datenbank von Computerfestplatte oder auf USB-Stick&lt;br/&gt; aus.
        /// </summary>
        public static string DATENBANK_WAEHLEN_HOCHLADEN {
            get {
                return ResourceManager.GetString("DATENBANK_WAEHLEN_HOCHLADEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherung.
        /// </summary>
        public static string DATENSICHERUNG {
            get {
                return ResourceManager.GetString("DATENSICHERUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherung gestartet ....
        /// </summary>
        public static string DATENSICHERUNG_GESTARTET {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_GESTARTET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherung-Optimierung fertig - starte das Program neu!.
        /// </summary>
        public static string DATENSICHERUNG_OPTIMIERUNG_FERTIG {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_OPTIMIERUNG_FERTIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherungs-Ordner.
        /// </summary>
        public static string DATENSICHERUNG_ORDNER {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_ORDNER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten&lt;br/&gt;sichern in.
        /// </summary>
        public static string DATENSICHERUNG_SPEICHERN_NACH {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_SPEICHERN_NACH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherung überschreiben.
        /// </summary>
        public static string DATENSICHERUNG_UEBERSCHREIBEN {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_UEBERSCHREIBEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten&lt;br/&gt;wiederherstellen&lt;br/&gt;von.
        /// </summary>
        public static string DATENSICHERUNG_WAS {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_WAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datensicherung zurückladen.
        /// </summary>
        public static string DATENSICHERUNG_WIEDERHERSTELLEN {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_WIEDERHERSTELLEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daten&lt;br/&gt;wiederherstellen&lt;br/&gt;zu.
        /// </summary>
        public static string DATENSICHERUNG_WOHIN {
            get {
                return ResourceManager.GetString("DATENSICHERUNG_WOHIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datenübernahme läuft.
        /// </summary>
        public static string DATENUEBERNAHME_LAEUFT {
            get {
                return ResourceManager.GetString("DATENUEBERNAHME_LAEUFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum.
        /// </summary>
        public static string DATUM {
            get {
                return ResourceManager.GetString("DATUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum der Rechnung.
        /// </summary>
        public static string DATUM_DER_RECHNUNG {
            get {
                return ResourceManager.GetString("DATUM_DER_RECHNUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum filtern.
        /// </summary>
        public static string DATUM_FILTERN {
            get {
                return ResourceManager.GetString("DATUM_FILTERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum des Posteingangs.
        /// </summary>
        public static string DATUM_POSTEINGANG {
            get {
                return ResourceManager.GetString("DATUM_POSTEINGANG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dauer.
        /// </summary>
        public static string DAUER {
            get {
                return ResourceManager.GetString("DAUER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dauer [&lt;|n|&gt;&lt;br/&gt;Stunden].
        /// </summary>
        public static string DAUER_X_STUNDEN {
            get {
                return ResourceManager.GetString("DAUER_X_STUNDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anrede.
        /// </summary>
        public static string DBAnrede {
            get {
                return ResourceManager.GetString("DBAnrede", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode-Nummer.
        /// </summary>
        public static string DBBarCodeNr {
            get {
                return ResourceManager.GetString("DBBarCodeNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kategorie.
        /// </summary>
        public static string DBCategory {
            get {
                return ResourceManager.GetString("DBCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kundennummer.
        /// </summary>
        public static string DBCodeNr {
            get {
                return ResourceManager.GetString("DBCodeNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erstellt am.
        /// </summary>
        public static string DBDatumErstellt {
            get {
                return ResourceManager.GetString("DBDatumErstellt", resourceCulture);
            }
        }
    }
}
