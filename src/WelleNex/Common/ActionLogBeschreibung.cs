/*
 * Builds a readable description of one action-log entry from its timestamp, numeric task code, a
 * direction flag and a subject. The constructor stores the inputs and then derives Ausgabetext
 * from them, so the text reflects the values passed in.
 */
using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Common
{
    public class ActionLogBeschreibung
    {
        public ActionLogBeschreibung(DateTime? zeitpunkt, int vorgang, bool quelle, string betreff)
        {
            Zeitpunkt = zeitpunkt;
            Vorgang = vorgang;
            Quelle = quelle;
            Betreff = betreff;
            // Computed only once here, so later changes to Vorgang, Quelle or Betreff leave
            // Ausgabetext unchanged.
            Ausgabetext = GeneriereText();
        }

        public DateTime? Zeitpunkt { get; set; }
        public int Vorgang { get; set; }
        public bool Quelle { get; set; }
        public string Betreff { get; set; }
        public string Ausgabetext { get; set; }

        private string GeneriereText()
        {
            // Any code without a matching case, including values outside the enum, reaches default
            // and yields an empty string.
            switch ((ActionLog.ActionLogTask)Vorgang)
            {
                case ActionLog.ActionLogTask.Undefined:
                    return "Nicht definierter Vorgang.";
                case ActionLog.ActionLogTask.Print:
                    return "Das Dokument wurde gedruckt.";
                case ActionLog.ActionLogTask.Copy:
                    // Copies put a localized prefix before ": " and Betreff; the flag chooses
                    // KOPIERT_IN (true) or KOPIERT_AUS (false).
                    if (Quelle)
                    {
                        return _Resources.Languages.Strings.KOPIERT_IN + ": " + Betreff;
                    }
                    return _Resources.Languages.Strings.KOPIERT_AUS + ": " + Betreff;
                case ActionLog.ActionLogTask.Email:
                    return "Das Dokument wurde per Email versandt.";
                default:
                    return string.Empty;
            }
        }
    }
}
