/*
 * Holds one customer note in editable form, keeping the constructor's values as a snapshot so that
 * Bearbeitet can tell whether the date, description or editor changed or the note is marked for
 * deletion.
 */
using System;

namespace WelleNex.DataViews
{
    public class KundenNotiz
    {
        public KundenNotiz(int zeile, int id, DateTime datum, string beschreibung, string bearbeiter)
        {
            Zeile = zeile;
            Id = id;
            DatumAlt = Datum = datum;
            BeschreibungAlt = Beschreibung = beschreibung;
            BearbeiterAlt = Bearbeiter = bearbeiter;
        }

        #region Properties

        public int Zeile { get; set; }

        public int Id { get; set; }

        private DateTime DatumAlt { get; set; }

        public DateTime Datum { get; set; }

        private string BeschreibungAlt { get; set; }

        public string Beschreibung { get; set; }

        private string BearbeiterAlt { get; set; }

        public string Bearbeiter { get; set; }

        public bool Bearbeitet
        {
            get
            {
                if(Loeschen)
                    return true;

                // Only when date and description are unchanged does the editor decide; for
                // example, the same date and text with a new editor yields true.
                if(DatumAlt.Equals(Datum) && BeschreibungAlt.Equals(Beschreibung))
                    return !BearbeiterAlt.Equals(Bearbeiter);

                return true;
            }
        }

        public bool Loeschen { get; set; }

        #endregion
    }
}
