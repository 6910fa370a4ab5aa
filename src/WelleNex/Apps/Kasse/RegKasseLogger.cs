/*
 * Names the action, detail and record kind of register journal entries through three enums, and
 * hands out one logger object per kind of register record by wrapping that record, usually with
 * the acting Employee, in a new logger instance. A separate callback takes one journal entry as a
 * plain object and writes it through the data access layer's UpdateInsert.
 */
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;

namespace WelleNex.Apps.Kasse
{
    public static class RegKasseLogger
    {
        #region Enums Settings

        /// <summary>
        /// Keine is the first member, so it is also the default value 0 of any LogTat.
        /// </summary>
        public enum LogTat { Keine, Add, Del, Edit }

        /// <summary>
        /// Members take consecutive implicit values starting at Leer = 0, so inserting one in the
        /// middle renumbers every member after it.
        /// </summary>
        public enum LogTatDetail
        {
            Leer,
            Text,
            EinlageBar,
            EinlageEcKarte,
            EinlageGutschein,
            EntnahmeBar,
            EntnahmeEcKarte,
            EntnahmeGutschein,
            AngezahltBar,
            AngezahltEcKarte,
            AngezahltGutschein,
            BezahltBar,
            BezahltEcKarte,
            BezahltGutschein,
            Kunde,
            Artikel,
            Storno,
            Test,
            Zielsumme,
            RabattWaehrung,
            RabattProzent,
            Menge,
            Name,
            Preis,
            Mwst,
            Email,
            Login,
            Logout,
            Abgeschlossen,
            GutschriftBar,
            GutschriftEcKarte,
            GutschriftGutschein,
            EndlostagEin,
            EndlostagAus,
            // Rabatt auf den ganzen Beleg (Zielsumme, in Währung, in Prozent)
            RabattAbzugZiel,
            RabattAbzugWaehrung,
            RabattAbzugProzent,
            // Rechnung aus der Kasse bezahlt (Kassenbewegung zur Rechnung)
            BarBezahltRechnung,
            EcBezahltRechnung,
            GutscheinBezahltRechnung,
            // kein Detail: gleich Leer (als letztes, damit es keine Werte verschiebt); die Logger schreiben dafür einen leeren Text ins Journal
            Keine = Leer
        }

        /// <summary>
        /// LogArt values are likewise numbered by position, starting at Buchung = 0.
        /// </summary>
        public enum LogArt
        {
            Buchung,
            Beleg,
            Artikel,
            Mitarbeiter,
            Kunde,
            Tag,
            Gutschrift,
            GutschriftPosition,
            DokumentRechnung,
            Einstellungen
        }

        #endregion


        /// <summary>
        /// Each factory call builds a fresh logger, and nothing is cached or shared between calls.
        /// </summary>
        public static LoggerBuchung Buchung(Kassenbuchung kabuext, Employee employee)
        {
            return new LoggerBuchung(kabuext, employee);
        }

        public static LoggerPosition Position(KassenbuchungPosition kabupos, Employee employee)
        {
            return new LoggerPosition(kabupos, employee);
        }

        public static LoggerMitarbeiter Mitarbeiter(Employee employee)
        {
            return new LoggerMitarbeiter(employee);
        }

        /// <summary>
        /// This overload is for when only a Mitarbeiter record is at hand rather than an Employee.
        /// </summary>
        public static LoggerMitarbeiter Mitarbeiter(Mitarbeiter mitarbeiter)
        {
            return new LoggerMitarbeiter(mitarbeiter);
        }

        public static LoggerKassentag Kassentag(Kassentag tag, Employee employee)
        {
            return new LoggerKassentag(tag, employee);
        }

        public static LoggerBewegung Beleg(Kassenbewegung bewegung, Employee employee)
        {
            return new LoggerBewegung(bewegung, employee);
        }

        public static LoggerGutschrift Gutschrift(Kassenbuchung gutschrift, Employee employee)
        {
            return new LoggerGutschrift(gutschrift, employee);
        }

        public static LoggerEinstellungen Einstellungen(Employee employee)
        {
            return new LoggerEinstellungen(employee);
        }

        #region Threads

        /// <summary>
        /// The object parameter gives this method the shape of a parameterized thread start or
        /// work-item callback.
        /// </summary>
        public static void GeThreadeteMethode(object element)
        {
            // The as cast turns any argument that is not a Kassenjournal into null, and that null
            // is handed on to UpdateInsert unchanged.
            var value = element as Kassenjournal;
            WelleNex.DbModel.DAL.Kassenjournal.UpdateInsert(value);
        }

        #endregion

    }
}
