/*
 * Builds delivery-note rows for a report: CreateDocumentLieferschein runs one SQL query,
 * ConvertToObject copies each result row into a new instance by matching column names to property
 * names, and the list is then optionally cut to a date range and sorted newest first. That call
 * also stores the report type and three option flags in static fields, which the getters
 * MwStAufteilung, Kommentare and Aktionen read later. The getters return null until it has run
 * with the matching type and flags, and each later call changes what all existing instances
 * return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.ListLabel
{
    class UstatDocumentLieferscheine
    {
        #region Variablen

        public int ID { get; set; }
        public string KundeName { get; set; }
        public string KundeAdresse { get; set; }
        public string KontaktPerson { get; set; }
        public string KundeLand { get; set; }
        public string KundeUID { get; set; }
        public string KundeNummer { get; set; }
        public string KundeOrt { get; set; }
        public string KundePLZ { get; set; }
        public decimal SummeBrutto { get; set; }
        public decimal SummeNetto { get; set; }
        /// <summary>
        /// Derived, not loaded: SummeBrutto 120 and SummeNetto 100 give 20.
        /// </summary>
        public decimal MwSt { get { return SummeBrutto - SummeNetto; } }
        public string Bearbeiter { get; set; }
        public DateTime Datum { get; set; }

        public string Leitungszeitraum { get; set; }
        public string Betreff { get; set; }
        public int Status { get; set; }

		#endregion //Variablen

    	static bool _mwstAusgewertet = false;
		public List<UstatDocumentMwStAufteilung> MwStAufteilung
		{
			get
			{
				if (!_mwstAusgewertet)
					return null;

				if (_type != PrintViewPrintType.DokumenteLieferscheine)
					return null;

				// ID 0 marks the row added when nothing is found, and no lookup is done for it.
				if (this.ID == 0)
					return null;

				// Recomputed on every read: the note with this ID is taken from the cached table
				// and passed to DokumentRechner.Berechnung, and each resulting rate is copied with
				// its rounded and unrounded amounts.
				var currentDocument = StaticTables.Lieferscheine.Collection.Where(w => w.ID == ID);
				return DokumentRechner.Berechnung(currentDocument.FirstOrDefault()).Aufteilungen.Select(s => new UstatDocumentMwStAufteilung
				{
					MwStSatz = s.MwStSatz,
					MwStBetrag = s.MwStBetragGerundet,
					MwStNettoBetragGerundet = s.NettoBetragGerundet,
					MwStBruttoBetragGerundet = s.BruttoBetragGerundet,
					MwStNettoBetrag = s.NettoBetrag,
					MwStBruttoBetrag = s.BruttoBetrag
				}).ToList();
			}
		}

		static bool _kommentareAusgewertet = false;
		public List<UstatDocumentZusatzInfo> Kommentare
		{
			get
			{
				if (!_kommentareAusgewertet)
					return null;

				if (_type != PrintViewPrintType.DokumenteLieferscheine)
					return null;

				if (this.ID == 0)
					return null;

				return StaticTables.DatensatzInformationen.Collection.Where(w => w.ID_DokumentLieferschein == this.ID).Select(s => new UstatDocumentZusatzInfo(s)).ToList();
			}
		}

		static bool _aktionenAusgewertet = false;
		public List<UstatDocumentActionLog> Aktionen
		{
			get
			{
				if (!_aktionenAusgewertet)
					return null;

				if (_type != PrintViewPrintType.DokumenteLieferscheine)
					return null;

				if (this.ID == 0)
					return null;

				return StaticTables.Actionlog.Collection.Where(w => w.Source_ID_DokumentLieferschein == this.ID).Select(s => new UstatDocumentActionLog(s)).ToList();
			}
		}

		static PrintViewPrintType _type = PrintViewPrintType.Keiner;
		/// <summary>
		/// The inner join drops notes without positions, and grouping by every selected column
		/// folds the one-row-per-position join back to one row per note. Aliases such as
		/// Leitungszeitraum and KundeUID make the column names equal the property names
		/// ConvertToObject looks for.
		/// </summary>
		static string sqlstring = @"SELECT DokumentLieferschein.ID, 
DokumentLieferschein.Status, 
 DateValue(DokumentLieferschein.Datum) AS Datum, 
 DokumentLieferschein.Betreff, 
 DokumentLieferschein.KundeName, 
 DokumentLieferschein.KundeAdresse, 
 DokumentLieferschein.KundePLZ,
DokumentLieferschein.KundeOrt, 
 DokumentLieferschein.KundeLand, 
 DokumentLieferschein.KundeNummer, 
 DokumentLieferschein.Bearbeiter, 
 DokumentLieferschein.Leistungszeitraum AS Leitungszeitraum, 
 DokumentLieferschein.KontaktPerson, 
 DokumentLieferschein.UID AS KundeUID, 
 DokumentLieferschein.SummeNetto, 
 DokumentLieferschein.SummeBrutto 
 FROM DokumentLieferschein INNER JOIN DokumentLieferscheinPosition ON DokumentLieferschein.ID = DokumentLieferscheinPosition.ID_DokumentLieferschein GROUP BY DokumentLieferschein.ID, DokumentLieferschein.Status, DateValue(DokumentLieferschein.Datum), DokumentLieferschein.Betreff, DokumentLieferschein.KundeName, DokumentLieferschein.KundeAdresse, DokumentLieferschein.KundePLZ, DokumentLieferschein.KundeOrt, DokumentLieferschein.KundeLand, DokumentLieferschein.KundeNummer, DokumentLieferschein.Bearbeiter, DokumentLieferschein.Leistungszeitraum, DokumentLieferschein.KontaktPerson, DokumentLieferschein.UID, DokumentLieferschein.SummeNetto, DokumentLieferschein.SummeBrutto";

		/// <summary>
		/// Both bounds are inclusive and apply only when both are given. For any type other than
		/// DokumenteLieferscheine no query runs, and only the ID-0 row is returned.
		/// </summary>
		internal static List<UstatDocumentLieferscheine> CreateDocumentLieferschein(DateTime? von, DateTime? bis, PrintViewPrintType type, bool mwstauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
        {
			_mwstAusgewertet = mwstauswerten;
			_kommentareAusgewertet = kommentareauswerten;
			_aktionenAusgewertet = aktionenauswerten;

            _type = type;

            var lists = new List<UstatDocumentLieferscheine>();
            if (type == PrintViewPrintType.DokumenteLieferscheine)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                lists = ConvertToObject(dt);
                if (lists.Any())
                {
                    // DateValue drops the time from Datum, so with bis at midnight a note from
                    // that same day still passes.
                    if (von != null && bis != null)
                        lists = lists.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();

                    lists = lists.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList();
                }
            }

            // Checked after filtering, so a range matching nothing also yields one row with ID 0
            // and the Strings.KEINE_DATEN_VORHANDEN text in Betreff.
            if (!lists.Any())
            {
                lists.Add(new UstatDocumentLieferscheine { ID = 0, Betreff = Strings.KEINE_DATEN_VORHANDEN });
            }


            return lists;
        }

        /// <summary>
        /// Property names are matched exactly. A column without a matching property, or a DBNull
        /// cell, is skipped and leaves the property at its default, such as 0 or null.
        /// </summary>
        static List<UstatDocumentLieferscheine> ConvertToObject(DataTable dt)
        {
            var lists = new List<UstatDocumentLieferscheine>();
            foreach (DataRow row in dt.Rows)
            {
                var data = new UstatDocumentLieferscheine();
                foreach (DataColumn dc in dt.Columns)
                {
                    PropertyInfo pi = typeof(UstatDocumentLieferscheine).GetProperty(dc.ColumnName);
                    if (pi == null)
                        continue;
                    if (row[dc] == DBNull.Value)
                        continue;

                    // Convert.ChangeType cannot target Nullable<T>, so a nullable property is
                    // converted to T instead.
                    Type pt = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                    object safeValue = Convert.ChangeType(row[dc], pt);
                    pi.SetValue(data, safeValue, null);
                }
                lists.Add(data);
            }

            return lists;
        }
	}
}
