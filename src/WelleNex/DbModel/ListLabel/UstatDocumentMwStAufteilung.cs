/*
 * Holds the tax-split record used by the report classes and the cash-register booking rows.
 * CreateDocumentRegKassenbuchung loads bookings with their register name through one SQL query,
 * maps rows onto properties by column name, sorts them and applies an optional date range. It
 * stores the type and option flags in static fields that the MwStAufteilung and Zahlungen getters
 * check. Those getters return null until it has run with DokumenteKassenbuchungen and the matching
 * flag.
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
    /// <summary>
    /// One tax rate's share of a document, with rounded and unrounded net and gross amounts side by
    /// side.
    /// </summary>
    class UstatDocumentMwStAufteilung
    {
        #region Variablen
            public decimal MwStSatz { get; set; }
            public decimal MwStBetrag { get; set; }
            public decimal MwStNettoBetragGerundet{ get; set; }
            public decimal MwStBruttoBetragGerundet { get; set; }

            public decimal MwStNettoBetrag { get; set; }
            public decimal MwStBruttoBetrag { get; set; }
        #endregion
    }

    class UstatDocumentRegKassenBuchung
    {
        #region Variablen

        public int ID { get; set; }
        public int ID_Kassenkassa{ get; set; }
        public string KundeName { get; set; }
        public string KundeNummer { get; set; }
        public string KundeUid { get; set; }
        public string KundePlzOrt { get; set; }
        public string MitarbeiterVorname { get; set; }
        public string MitarbeiterNachname { get; set; }
        public string BuchungsTyp { get; set; }
        public string Buchungnummer { get; set; }
        public string BuchungsStatus { get; set; }
        public string Rabatt { get; set; }
        public string Text { get; set; }
        public string KassenBezeichnung { get; set; }
        public DateTime Datum { get; set; }

        public decimal SummeBrutto { get; set; }
        public decimal SummeNetto { get; set; }
        public decimal MwSt { get { return SummeBrutto - SummeNetto; } }

        /// <summary>
        /// Shared by all instances; the most recent CreateDocumentRegKassenbuchung call decides it.
        /// </summary>
        static bool _mwstAusgewertet = false;
        public List<UstatDocumentMwStAufteilung> MwStAufteilung
        {
            get
            {
                if (!_mwstAusgewertet)
                    return null;

                if (_type != PrintViewPrintType.DokumenteKassenbuchungen)
                    return null;

                if (this.ID == 0)
                    return null;

                // The stored Netto and Brutto fill both the rounded and the unrounded fields, so
                // each pair carries equal values. A new list is built on every read.
                return StaticTables.KassenbuchungMwsteuern.Collection.Where(w => w.IdKassenbuchung == this.ID).Select(s=> new UstatDocumentMwStAufteilung
                {
                    MwStSatz = s.Mwst,
                    MwStBetrag =s.Betrag,
                    MwStNettoBetragGerundet = s.Netto,
                    MwStBruttoBetragGerundet = s.Brutto,
                    MwStNettoBetrag = s.Netto,
                    MwStBruttoBetrag =s.Brutto
                }).ToList();
            }
        }

        static bool _zahlungenAuswerten = false;
        public List<UstatDocumentZahlungen> Zahlungen
        {
            get
            {
                if (!_zahlungenAuswerten)
                    return null;

                if (_type != PrintViewPrintType.DokumenteKassenbuchungen)
                    return null;

                if (this.ID == 0)
                    return null;

                // Payments are matched on their booking ID, and each becomes the common payment
                // shape. A row with ID 0 never reaches this lookup.
                return StaticTables.KassenbuchungZahlungen.Collection.Where(w => w.IdKassenbuchung == ID).Select(p => new UstatDocumentZahlungen(p)).ToList();
            }
        }


        #endregion //Variablen
        
        static PrintViewPrintType _type = PrintViewPrintType.Keiner;
        /// <summary>
        /// The inner join keeps only bookings whose IdKassenKassa matches a register. The aliases
        /// ID_Kassenkassa and KassenBezeichnung let ConvertToObject find those properties.
        /// </summary>
        static string sqlstring = @"SELECT RegKassenbuchung.ID, 
 DateValue(RegKassenbuchung.Datum) AS Datum,
RegKassenbuchung.KundeName,
RegKassenbuchung.KundeNummer,
RegKassenbuchung.KundeUid,
RegKassenbuchung.KundePlzOrt,
RegKassenbuchung.MitarbeiterVorname,
RegKassenbuchung.MitarbeiterNachname,
RegKassenbuchung.BuchungsTyp,
RegKassenbuchung.Buchungnummer,
RegKassenbuchung.BuchungsStatus,
RegKassenbuchung.Rabatt,
RegKassenbuchung.Text,
RegKassenbuchung.SummeNetto,
RegKassenbuchung.SummeBrutto,
 RegKassenKassa.ID AS ID_Kassenkassa,
 RegKassenKassa.Bezeichnung AS KassenBezeichnung
FROM RegKassenBuchung INNER JOIN RegKassenKassa ON RegKassenBuchung.IdKassenKassa = RegKassenKassa.ID;";

        /// <summary>
        /// Bounds are inclusive and used only when both are set. A type other than
        /// DokumenteKassenbuchungen returns just the single ID-0 row.
        /// </summary>
        internal static List<UstatDocumentRegKassenBuchung> CreateDocumentRegKassenbuchung(DateTime? von, DateTime? bis, PrintViewPrintType type, bool mwstauswerten = false, bool zahlungenauswerten = false)
        {
            _mwstAusgewertet = mwstauswerten;
            _zahlungenAuswerten = zahlungenauswerten;
            _type = type;

            var lists = new List<UstatDocumentRegKassenBuchung>();
            if (type == PrintViewPrintType.DokumenteKassenbuchungen)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                lists = ConvertToObject(dt);
                // Sorting happens before the date filter: newest date first, then Buchungnummer
                // descending as text.
                lists = lists.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Buchungnummer).ToList();
            }

            // The ID-0 row with the Strings.KEINE_DATEN_VORHANDEN text is added only when the
            // query returned nothing. If the date filter removes every row, an empty list is
            // returned.
            if ((lists.Any()))
            {
                if (von != null && bis != null)
                    lists = lists.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
            }
            else
            {
                lists.Add(new UstatDocumentRegKassenBuchung { ID = 0, Buchungnummer = Strings.KEINE_DATEN_VORHANDEN });
            }


            return lists;
        }

        /// <summary>
        /// Same mapping as for delivery notes: exact property-name match, DBNull and unmatched
        /// columns skipped, and nullable types converted to their underlying type.
        /// </summary>
        static List<UstatDocumentRegKassenBuchung> ConvertToObject(DataTable dt)
        {
            var lists = new List<UstatDocumentRegKassenBuchung>();
            foreach (DataRow row in dt.Rows)
            {
                var data = new UstatDocumentRegKassenBuchung();
                foreach (DataColumn dc in dt.Columns)
                {
                    PropertyInfo pi = typeof (UstatDocumentRegKassenBuchung).GetProperty(dc.ColumnName);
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
