/*
 * Produces one report row per credit-note position of a cash-register booking.
 * CreateDocumentRegKassenBuchungGutschrift runs a single query joining positions to their booking
 * and register, maps columns onto properties by name, and sorts and optionally filters by date. It
 * adds one ID-0 row when the query returns nothing. Net and tax amounts are not loaded but derived
 * from the gross sum and the position's tax rate.
 */
using System.Data;
using System.Linq;
using System;
using System.Reflection;
using System.Collections.Generic;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.ListLabel
{
    class UstatDocumentRegKassenBuchungGutschrift
    {
        #region Variablen

        public int ID { get; set; }
        public int ID_Kassenkassa { get; set; }
        public DateTime Datum { get; set; }
        public string KassenBezeichnung { get; set; }
        public string KundeName { get; set; }
        public string Buchungnummer { get; set; }
        public string BuchungsStatus { get; set; }
        public string BuchungsTyp { get; set; }

        public string PositionName { get; set; }
        public string PositionGruppe { get; set; }
        public decimal PositionMwSt { get; set; }
        public decimal PositionPreis { get; set; }
        public decimal PositionMenge { get; set; }
        public decimal PositionRabatt { get; set; }
        public decimal PositionSummeBrutto { get; set; }
        /// <summary>
        /// Gross divided by one plus the rate as a fraction: PositionSummeBrutto 120 at
        /// PositionMwSt 20 gives 120 / 1.2 = 100, and PositionSummeMwSt then gives 20. The result
        /// is not rounded.
        /// </summary>
        public decimal PositionSummeNetto { get { return this.PositionSummeBrutto / (1 + (this.PositionMwSt / 100)); } }
        public decimal PositionSummeMwSt { get { return this.PositionSummeBrutto - this.PositionSummeNetto; } }

        #endregion //Variablen
        
        static PrintViewPrintType _type = PrintViewPrintType.Keiner;
        /// <summary>
        /// Positions link to their booking through IdGutschrift, and ID here is the position row's
        /// own ID. One booking with several positions therefore yields several rows sharing its
        /// Buchungnummer.
        /// </summary>
        static string sqlstring = @"SELECT RegKassenbuchungGutschrift.ID, 
DateValue(RegKassenbuchungGutschrift.Datum) AS Datum,
RegKassenbuchung.KundeName,
RegKassenbuchung.Buchungnummer,
RegKassenbuchung.BuchungsStatus,
RegKassenbuchung.BuchungsTyp,
RegKassenKassa.ID AS ID_Kassenkassa,
RegKassenbuchungGutschrift.Name AS PositionName,
RegKassenbuchungGutschrift.Gruppe AS PositionGruppe,
RegKassenbuchungGutschrift.Mwst AS PositionMwSt,
RegKassenbuchungGutschrift.Preis AS PositionPreis,
RegKassenbuchungGutschrift.Menge AS PositionMenge,
RegKassenbuchungGutschrift.Summe AS PositionSummeBrutto,
RegKassenbuchungGutschrift.Rabatt AS PositionRabatt,
RegKassenKassa.Bezeichnung AS KassenBezeichnung
FROM (RegKassenbuchung INNER JOIN RegKassenbuchungGutschrift ON RegKassenbuchung.ID = RegKassenbuchungGutschrift.IdGutschrift) INNER JOIN RegKassenKassa ON RegKassenbuchung.IdKassenKassa = RegKassenKassa.ID;";

        /// <summary>
        /// Only DokumenteKassengutschriften runs the query. Any other type returns just the ID-0
        /// row, whose Buchungnummer carries the Strings.KEINE_DATEN_VORHANDEN text.
        /// </summary>
        internal static List<UstatDocumentRegKassenBuchungGutschrift> CreateDocumentRegKassenBuchungGutschrift(DateTime? von, DateTime? bis, PrintViewPrintType type)
        {
            _type = type;

            var lists = new List<UstatDocumentRegKassenBuchungGutschrift>();
            if (type == PrintViewPrintType.DokumenteKassengutschriften)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                lists = ConvertToObject(dt);
                lists = lists.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Buchungnummer).ToList();
            }

            // Filtering comes after sorting and only when both inclusive bounds are set. A range
            // matching no row leaves the list empty, since the ID-0 row depends only on the query
            // result.
            if ((lists.Any()))
            {
                if (von != null && bis != null)
                    lists = lists.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
            }
            else
            {
                lists.Add(new UstatDocumentRegKassenBuchungGutschrift { ID = 0, Buchungnummer = Strings.KEINE_DATEN_VORHANDEN });
            }


            return lists;
        }

        /// <summary>
        /// Rows map onto properties of the same name. PositionSummeNetto and PositionSummeMwSt have
        /// no matching column and stay computed.
        /// </summary>
        static List<UstatDocumentRegKassenBuchungGutschrift> ConvertToObject(DataTable dt)
        {
            var lists = new List<UstatDocumentRegKassenBuchungGutschrift>();
            foreach (DataRow row in dt.Rows)
            {
                var data = new UstatDocumentRegKassenBuchungGutschrift();
                foreach (DataColumn dc in dt.Columns)
                {
                    PropertyInfo pi = typeof (UstatDocumentRegKassenBuchungGutschrift).GetProperty(dc.ColumnName);
                    if (pi == null)
                        continue;
                    if (row[dc] == DBNull.Value)
                        continue;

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
