namespace WelleNex._Resources.Languages {
    public partial class Strings {
        
        public static string MONAT {
            get {
                return ResourceManager.GetString("MONAT", resourceCulture);
            }
        }
        
        public static string MONATLICH {
            get {
                return ResourceManager.GetString("MONATLICH", resourceCulture);
            }
        }
        
        public static string MONATSBERICHT {
            get {
                return ResourceManager.GetString("MONATSBERICHT", resourceCulture);
            }
        }
        
        public static string MWSTSATZ {
            get {
                return ResourceManager.GetString("MWSTSATZ", resourceCulture);
            }
        }
        
        public static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        public static string NUMMERNSYSTEM_HAT_SICH_GEAENDERT {
            get {
                return ResourceManager.GetString("NUMMERNSYSTEM_HAT_SICH_GEAENDERT", resourceCulture);
            }
        }
        
        public static string OHNE_SPEICHERN_SCHLIESSEN_FRAGE {
            get {
                return ResourceManager.GetString("OHNE_SPEICHERN_SCHLIESSEN_FRAGE", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_BRUTTO_BETRAG {
            get {
                return ResourceManager.GetString("PLATZHALTER_BRUTTO_BETRAG", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_DATUM {
            get {
                return ResourceManager.GetString("PLATZHALTER_DATUM", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_ERSPARNIS {
            get {
                return ResourceManager.GetString("PLATZHALTER_ERSPARNIS", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_REDUZIERTER_BETRAG {
            get {
                return ResourceManager.GetString("PLATZHALTER_REDUZIERTER_BETRAG", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_SKONTO {
            get {
                return ResourceManager.GetString("PLATZHALTER_SKONTO", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_TAGE {
            get {
                return ResourceManager.GetString("PLATZHALTER_TAGE", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_WAEHRUNG {
            get {
                return ResourceManager.GetString("PLATZHALTER_WAEHRUNG", resourceCulture);
            }
        }
        
        public static string RABATT {
            get {
                return ResourceManager.GetString("RABATT", resourceCulture);
            }
        }
        
        public static string RECHNUNG {
            get {
                return ResourceManager.GetString("RECHNUNG", resourceCulture);
            }
        }
        
        public static string RECHNUNG_BESITZT_KEINE_MWSTINFORMATIONEN {
            get {
                return ResourceManager.GetString("RECHNUNG_BESITZT_KEINE_MWSTINFORMATIONEN", resourceCulture);
            }
        }
        
        public static string RECHNUNGEN {
            get {
                return ResourceManager.GetString("RECHNUNGEN", resourceCulture);
            }
        }
        
        public static string REGISTRIERKASSE {
            get {
                return ResourceManager.GetString("REGISTRIERKASSE", resourceCulture);
            }
        }
        
        public static string RGNR {
            get {
                return ResourceManager.GetString("RGNR", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_WURDE_GESPERRT {
            get {
                return ResourceManager.GetString("SERIENNUMMER_WURDE_GESPERRT", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_WURDE_ZU_OFT_AKTIVIERT {
            get {
                return ResourceManager.GetString("SERIENNUMMER_WURDE_ZU_OFT_AKTIVIERT", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_STORNIERTE_RECHNUNGEN_NICHT_ENTSTORNIEREN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_STORNIERTE_RECHNUNGEN_NICHT_ENTSTORNIEREN", resourceCulture);
            }
        }
        
        public static string SIGNATUR_WURDE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("SIGNATUR_WURDE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_DARF_KEINE_SONDERZEICHEN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_DARF_KEINE_SONDERZEICHEN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_DARF_NICHT_LEER_SEIN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_DARF_NICHT_LEER_SEIN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_VERGEBEN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_VERGEBEN", resourceCulture);
            }
        }
        
        public static string SKONTO {
            get {
                return ResourceManager.GetString("SKONTO", resourceCulture);
            }
        }
        
        public static string SKONTO_TEXT {
            get {
                return ResourceManager.GetString("SKONTO_TEXT", resourceCulture);
            }
        }
        
        public static string SPEICHERN_FRAGE {
            get {
                return ResourceManager.GetString("SPEICHERN_FRAGE", resourceCulture);
            }
        }
        
        public static string STANDARDSIGNATUR {
            get {
                return ResourceManager.GetString("STANDARDSIGNATUR", resourceCulture);
            }
        }
        
        public static string STANDARDSIGNATUR_NICHT_LOESCHBAR {
            get {
                return ResourceManager.GetString("STANDARDSIGNATUR_NICHT_LOESCHBAR", resourceCulture);
            }
        }
        
        public static string STANDARDSIGNATUR_UNGUELTIG_ALS_SIGNATURNAME {
            get {
                return ResourceManager.GetString("STANDARDSIGNATUR_UNGUELTIG_ALS_SIGNATURNAME", resourceCulture);
            }
        }
        
        public static string STANDARDSIGNATURNAME_DARF_NICHT_GEAENDERT_WERDEN {
            get {
                return ResourceManager.GetString("STANDARDSIGNATURNAME_DARF_NICHT_GEAENDERT_WERDEN", resourceCulture);
            }
        }
        
        public static string SUMME {
            get {
                return ResourceManager.GetString("SUMME", resourceCulture);
            }
        }
        
        public static string TAG {
            get {
                return ResourceManager.GetString("TAG", resourceCulture);
            }
        }
        
        public static string TAGE {
            get {
                return ResourceManager.GetString("TAGE", resourceCulture);
            }
        }
        
        public static string TAGEN {
            get {
                return ResourceManager.GetString("TAGEN", resourceCulture);
            }
        }
        
        public static string TAGESABSCHLUSS {
            get {
                return ResourceManager.GetString("TAGESABSCHLUSS", resourceCulture);
            }
        }
        
        public static string TEILRECHNUNGEN {
            get {
                return ResourceManager.GetString("TEILRECHNUNGEN", resourceCulture);
            }
        }
        
        public static string TEXT {
            get {
                return ResourceManager.GetString("TEXT", resourceCulture);
            }
        }
        
        public static string TYP {
            get {
                return ResourceManager.GetString("TYP", resourceCulture);
            }
        }
        
        public static string UM_DIESEN_FEHLER_ZU_BEHEBEN_FELD_UNBENENNEN {
            get {
                return ResourceManager.GetString("UM_DIESEN_FEHLER_ZU_BEHEBEN_FELD_UNBENENNEN", resourceCulture);
            }
        }
        
        public static string UM_PROVISIONEN_ZU_VERRECHNEN_RECHNUNG_SPEICHERN {
            get {
                return ResourceManager.GetString("UM_PROVISIONEN_ZU_VERRECHNEN_RECHNUNG_SPEICHERN", resourceCulture);
            }
        }
        
        public static string WURDE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("WURDE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string X_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("X_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string X_vom_Y {
            get {
                return ResourceManager.GetString("X_vom_Y", resourceCulture);
            }
        }
        
        public static string ZAHLUNG_AM {
            get {
                return ResourceManager.GetString("ZAHLUNG_AM", resourceCulture);
            }
        }
        
        public static string ZAHLUNGSZIEL {
            get {
                return ResourceManager.GetString("ZAHLUNGSZIEL", resourceCulture);
            }
        }
    }
}
