/*
 * Builds the rows for a cash-register payment report by reading paid receipts and credit notes
 * from two SQL queries. It maps each result row onto this class's properties by column name, then
 * filters the rows by customer and date range. The result is sorted, and a single placeholder row
 * is returned when nothing matches. Only the ZahlungenKasse print type loads any data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatPaymentPos
    {
        /// <summary>
        /// Selects payments only for bookings whose type is 'Beleg' and whose status is 'Bezahlt'.
        /// DateValue removes the time of day, so Datum holds midnight of the payment day.
        /// </summary>
        private const string sqlstirngKassenZahlungen =
            @"SELECT DateValue(RegKassenbuchungZahlung.Datum) AS Datum, RegKassenbuchungZahlung.Art AS ZahlungsArt, RegKassenbuchungZahlung.Erhalten, RegKassenbuchungZahlung.Betrag, RegKassenbuchung.IdKunde AS ID_Customer, RegKassenbuchung.IdKassenkassa AS ID_KassenKassa, RegKassenbuchung.KundeNummer, RegKassenbuchung.KundeName, RegKassenbuchung.BuchungsTyp, RegKassenbuchung.BuchungsStatus, RegKassenbuchung.Buchungnummer FROM RegKassenbuchungZahlung INNER JOIN RegKassenbuchung ON RegKassenbuchungZahlung.IdKassenbuchung = RegKassenbuchung.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt'));"
            ;

        /// <summary>
        /// Credit notes are not filtered by type or status. Erhalten is the negated Summe, so a
        /// credit of 20 gives Betrag 20 and Erhalten -20.
        /// </summary>
        private const string sqlstirngKassenGutschriften =
            @"SELECT DateValue(rg.Datum) AS Datum,  'Gutschrift' AS ZahlungsArt, rg.Summe AS Betrag, rg.Summe * -1 AS Erhalten, rb.IdKunde AS ID_Customer, rb.IdKassenkassa AS ID_KassenKassa, rb.KundeName, rb.KundeNummer, rb.BuchungsTyp, rb.BuchungsStatus, rb.Buchungnummer FROM RegKassenbuchung AS rb INNER JOIN RegKassenbuchungGutschrift AS rg ON rb.ID = rg.IdGutschrift;"
            ;

        internal static List<UstatPaymentPos> CreatePaymentPos(DateTime? von, DateTime? bis, TableDescription.Customer customer, PrintViewPrintType type)
        {
            var viewPaymentCopy = new List<UstatPaymentPos>();
            // For any other print type the list stays empty and falls through to the placeholder
            // row below.
            if (type == PrintViewPrintType.ZahlungenKasse)
            {
                //Fetch Data for Zahlungen
                var dt = DalBase.SQL_select_DataTable(sqlstirngKassenZahlungen);
                viewPaymentCopy = ConvertToObject(dt);
                //Fetch Data for Gutschriften 
                dt = DalBase.SQL_select_DataTable(sqlstirngKassenGutschriften);
                viewPaymentCopy.AddRange(ConvertToObject(dt));

                //FIlter for Customer if setted
                if (customer != null)
                {
                    // Credit rows take their customer id from the joined booking, so they are
                    // filtered the same way as payments.
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Customer == customer.ID).ToList();
                }
                //Filter if Datetimes are present
                if (von != null && bis != null)
                {
                    // The range applies only when both bounds are given, and both ends are
                    // inclusive. Because Datum is midnight, a bis of midnight on day X still
                    // includes every payment from day X.
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.Datum >= von && w.Datum <= bis).ToList();
                }
            }

            if (viewPaymentCopy.Any())
            {
                if (von != null && bis != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.Datum >= von && w.Datum <= bis).ToList();
                }
            }
            else
            {
                // The placeholder carries only the no-data text and customer id 0. Datum stays
                // DateTime.MinValue.
                viewPaymentCopy.Add(new UstatPaymentPos
                    {
                        KundeName = _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN,
                        ID_Customer = 0
                    });
            }
            // Buchungnummer is a string and sorts as text, so "9" comes before "10" in descending
            // order.
            return (from o in viewPaymentCopy
                    orderby o.Datum descending, o.ZahlungsArt, o.Buchungnummer descending
                    select o).ToList();
        }

        private static List<UstatPaymentPos> ConvertToObject(DataTable dt)
        {
            var collection = new List<UstatPaymentPos>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatPaymentPos();
                foreach (DataColumn column in dt.Columns)
                {
                    // Columns without a property of the same name are ignored. A DBNull value
                    // leaves the property at its default.
                    var propInfo = typeof(UstatPaymentPos).GetProperty(column.ColumnName);
                    if (propInfo != null)
                    {
                        if (row[column] != DBNull.Value)
                        {
                            var t = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                            propInfo.SetValue(item, Convert.ChangeType(row[column], t), null);
                        }
                    }
                }
                collection.Add(item);
            }
            return collection;
        }

        #region Properties

        public DateTime Datum { get; set; }
        public string ZahlungsArt { get; set; }
        public Decimal Erhalten { get; set; }
        public Decimal Betrag { get; set; }
        /// <summary>
        /// Takes the smaller of amount due and amount handed over, so giving change does not count
        /// as takings. For example, Betrag 50 and Erhalten 60 gives 50. For a credit it gives
        /// Erhalten, the negative value.
        /// </summary>
        public Decimal Einnahme { get { return Erhalten < Betrag ? Erhalten : Betrag; } }
        public int ID_Customer { get; set; }
        public int ID_KassenKassa { get; set; }
        public string KundeNummer { get; set; }
        public string Buchungnummer { get; set; }
        public string KundeName { get; set; }
        public string BuchungsTyp { get; set; }
        public string BuchungsStatus { get; set; }
        #endregion
    }
}
