/*
 * Describes one collection order for Landania as a plain data object: the debtor's name and
 * address fields, the open claim (invoice number, invoice and due date, amount, currency) and the
 * attached documents, each given by URL and label. Both classes derive from Base<T> and tag the
 * class and each property with XMLName, the name used when the object is carried as XML. The
 * constructors give every string an empty value and Dokumente an empty array, so a new object
 * holds no null in those members. PLZ, the dates and Forderung keep their type defaults.
 */
using System;

namespace WelleNex.Landania
{
    /// <summary>
    /// Ein Inkassoauftrag an Landania: Schuldner, offene Forderung und die beigelegten Dokumente.
    /// Als XML übertragen (Base: jede Eigenschaft trägt ihren XML-Namen).
    /// </summary>
    [XMLName("Akt")]
    public class InkassoAkt : Base<InkassoAkt>
    {
        public InkassoAkt()
        {
            Firma = string.Empty;
            // Unless set otherwise, the party is addressed as a company, the first value of
            // Geschlecht.
            Geschlecht = Geschlecht.Firma;
            Vorname = string.Empty;
            Nachname = string.Empty;
            Adresse = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
            EMail = string.Empty;
            Rechnungsnummer = string.Empty;
            // Currency starts as the code "EUR"; it is the only string given a non-empty start
            // value.
            Waehrung = "EUR";
            // An empty array rather than null, so code walking Dokumente can loop over it without
            // a null check.
            Dokumente = new InkassoDokument[0];
        }

        #region Schuldner

        [XMLName("Firma")]
        public string Firma { get; set; }

        [XMLName("Geschlecht")]
        public Geschlecht Geschlecht { get; set; }

        [XMLName("Vorname")]
        public string Vorname { get; set; }

        [XMLName("Nachname")]
        public string Nachname { get; set; }

        [XMLName("Adresse")]
        public string Adresse { get; set; }

        /// <summary>
        /// Held as int, so a postal code with leading zeros, such as 0123, is stored as 123.
        /// </summary>
        [XMLName("PLZ")]
        public int PLZ { get; set; }

        [XMLName("Ort")]
        public string Ort { get; set; }

        [XMLName("Land")]
        public string Land { get; set; }

        [XMLName("EMail")]
        public string EMail { get; set; }

        #endregion

        #region Forderung

        [XMLName("Rechnungsnummer")]
        public string Rechnungsnummer { get; set; }

        /// <summary>
        /// Neither date is set in the constructor, so both stay DateTime.MinValue until assigned.
        /// </summary>
        [XMLName("Rechnungsdatum")]
        public DateTime Rechnungsdatum { get; set; }

        [XMLName("Faelligkeit")]
        public DateTime Faelligkeit { get; set; }

        /// <summary>
        /// Decimal amount of the claim; it starts at 0 when not assigned.
        /// </summary>
        [XMLName("Forderung")]
        public decimal Forderung { get; set; }

        [XMLName("Waehrung")]
        public string Waehrung { get; set; }

        #endregion

        /// <summary>Die beigelegten Dokumente (Rechnung, Mahnungen); das erste benennt die Auftragsdatei.</summary>
        [XMLName("Dokument", true)]
        public InkassoDokument[] Dokumente { get; set; }
    }

    /// <summary>
    /// Ein Dokument zum Inkassoauftrag, über seine Adresse (Datei-URL).
    /// </summary>
    [XMLName("Dokument")]
    public class InkassoDokument : Base<InkassoDokument>
    {
        /// <summary>
        /// Both strings start empty, so a document without URL or label serialises without null
        /// values.
        /// </summary>
        public InkassoDokument()
        {
            URL = string.Empty;
            Bezeichnung = string.Empty;
        }

        [XMLName("URL")]
        public string URL { get; set; }

        [XMLName("Bezeichnung")]
        public string Bezeichnung { get; set; }
    }
}
