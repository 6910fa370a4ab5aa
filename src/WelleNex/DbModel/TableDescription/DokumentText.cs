/*
 * Stores the intro text, closing text and payment terms for one document in the DokumentText
 * table, keyed by whichever of six nullable ID columns matches the document's type.
 * GetDokumentText picks that column from the runtime type and returns the first stored row or a
 * fresh empty object. Save sets the same column and writes through the shared static table. Both
 * methods throw NotSupportedException for any other document type.
 */
using System;
using System.Linq;
using  WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    public class DokumentText : DbModelBase
    {
        /// <summary>
        /// Tabelle für Zugriffe
        /// </summary>
        private static readonly DalTable<DokumentText> table = new DalTable<DokumentText>("DokumentText");
        public string ZahlungsBedingungen { get; set; }
        public string Schlusstext { get; set; }
        public string Vortext { get; set; }

        /// <summary>
        /// Dokument ID
        /// </summary>
        public int? ID_DokumentRechnung { get; set; }
        public int? ID_DokumentAngebot { get; set; }
        public int? ID_DokumentAuftrag { get; set; }
        public int? ID_DokumentBestellung { get; set; }
        public int? ID_DokumentGutschrift { get; set; }
        public int? ID_DokumentLieferschein { get; set; }

        public static DokumentText GetDokumentText(Dokument dokument)
        {
            string spaltenName;
            if (dokument is DokumentRechnung)
                spaltenName = "ID_DokumentRechnung";
            else if (dokument is DokumentAngebot)
                spaltenName = "ID_DokumentAngebot";
            else if (dokument is DokumentAuftrag)
                spaltenName = "ID_DokumentAuftrag";
            else if (dokument is DokumentBestellung)
                spaltenName = "ID_DokumentBestellung";
            else if (dokument is DokumentGutschrift)
                spaltenName = "ID_DokumentGutschrift";
            else if (dokument is DokumentLieferschein)
                spaltenName = "ID_DokumentLieferschein";
            else
                throw new NotSupportedException("Dokumenttyp unbekannt.");

            // Example: a DokumentRechnung with ID 42 gives the filter "ID_DokumentRechnung = 42".
            // With no match, a new DokumentText with all IDs null is returned and nothing is
            // written.
            return table.Get(spaltenName + " = " + dokument.ID).FirstOrDefault() ?? new DokumentText();
        }

        public void Save(Dokument dokument)
        {
            // Only the column matching the type is set, and the other ID columns keep their
            // values. An unknown type throws before anything is written.
            if (dokument is DokumentRechnung)
                ID_DokumentRechnung = dokument.ID;
            else if (dokument is DokumentAngebot)
                ID_DokumentAngebot = dokument.ID;
            else if (dokument is DokumentAuftrag)
                ID_DokumentAuftrag = dokument.ID;
            else if (dokument is DokumentBestellung)
                ID_DokumentBestellung = dokument.ID;
            else if (dokument is DokumentGutschrift)
                ID_DokumentGutschrift = dokument.ID;
            else if (dokument is DokumentLieferschein)
                ID_DokumentLieferschein = dokument.ID;
            else
                throw new NotSupportedException("Dokumenttyp unbekannt.");

            table.UpdateInsertDelete(this);
        }

        public override bool Refresh()
        {
            // Does no reload and reports false.
            return false;
        }

        public override bool RefreshAll()
        {
            return false;
        }
    }
}
