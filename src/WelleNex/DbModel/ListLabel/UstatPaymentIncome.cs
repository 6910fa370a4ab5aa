/*
 * Loads every invoice payment from the database, turns each result row into a UstatPaymentIncome
 * through reflection, and narrows the list in memory by customer and by payment date.
 * CreatePaymentIncome drives the flow: it runs the query, hands the table to ConvertToObject,
 * applies the filters, adds a single placeholder row if nothing is left, and sorts newest first.
 * The query text sits in a static field that is read on each call.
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
    internal class UstatPaymentIncome
    {
        /// <summary>
        /// Gives one row per payment joined to its invoice; every alias must equal a property name
        /// exactly, because ConvertToObject maps columns by name and skips any column without a
        /// matching property.
        /// </summary>
        private static string
            sqlstring = "SELECT DateValue(Payment.Datum) AS ZahlungsDatum, DokumentRechnung.Status AS RechnungsStatus, DokumentRechnung.Betreff, DokumentRechnung.KundeName, DokumentRechnung.ID_Customer, Payment.Betrag, 0 AS ID_Kassenkassa, Payment.MahnspesenVerzugszinsen, Payment.Skonto, Payment.Bemerkungen AS Kommentar FROM DokumentRechnung INNER JOIN Payment ON DokumentRechnung.ID = Payment.ID_DokumentRechnung ORDER BY Payment.Datum DESC;";

        internal static List<UstatPaymentIncome> CreatePaymentIncome(DateTime? von, DateTime? bis, TableDescription.Customer customer,
                                                                     PrintViewPrintType type)
        {
            var viewPaymentCopy = new List<UstatPaymentIncome>();

            // For any other print type no query runs, the list stays empty and the caller gets
            // only the placeholder row.
            if (type == PrintViewPrintType.ZahlungenEingaenge)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                viewPaymentCopy = ConvertToObject(dt);
                if (customer != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Customer == customer.ID).ToList();
                }
                // The date filter applies only when both bounds are given, so one bound alone is
                // ignored. Both bounds are inclusive, and because DateValue strips the time, a
                // payment made in the afternoon of the bis day still matches a bis set to midnight
                // of that day.
                if (von != null && bis != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ZahlungsDatum >= von && w.ZahlungsDatum <= bis).ToList();
                }
            }
            // Ensures the report always gets at least one row: a zero-amount entry dated today,
            // with the localized no-data text in Betreff.
            if (!viewPaymentCopy.Any())
            {
                viewPaymentCopy.Add(new UstatPaymentIncome
                    {
                        KundeName = "",
                        ID_Customer = 0,
                        Kommentar = "",
                        Betrag = 0,
                        Betreff = _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN,
                        MahnspesenVerzugszinsen = 0,
                        RechnungsStatus = 1,
                        Skonto = 0,
                        ZahlungsDatum = DateTime.Today
                    });
            }
            // The ordering is stable, so payments on the same day keep the query's order by the
            // full Payment.Datum.
            return (from o in viewPaymentCopy
                    orderby o.ZahlungsDatum descending
                    select o).ToList();
        }

        private static List<UstatPaymentIncome> ConvertToObject(DataTable dt)
        {
            var collection = new List<UstatPaymentIncome>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatPaymentIncome();
                foreach (DataColumn column in dt.Columns)
                {
                    // GetProperty matches the column name case-sensitively and returns null for
                    // columns that have no property.
                    PropertyInfo propInfo = typeof (UstatPaymentIncome).GetProperty(column.ColumnName);
                    if (propInfo != null)
                    {
                        // A DBNull leaves the property at its default, for example ID_Customer
                        // stays 0, so such a row passes the customer filter only for a customer
                        // whose ID is 0.
                        if (row[column] != DBNull.Value)
                        {
                            Type t = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;

                            // ChangeType adapts the database type to the property type, for
                            // example a Double amount becomes Decimal; a value that cannot be
                            // converted throws, and no list is returned.
                            propInfo.SetValue(item, Convert.ChangeType(row[column], t), null);
                        }
                    }
                }
                collection.Add(item);
            }
            return collection;
        }

        #region Properties

        public int ID_Customer { get; set; }
        /// <summary>
        /// Filled from the constant 0 in the query, so it is 0 in every row.
        /// </summary>
        public int ID_Kassenkassa { get; set; }
        public string KundeName { get; set; }
        public string Kommentar { get; set; }
        public Decimal Betrag { get; set; }
        public string Betreff { get; set;}
        public Decimal MahnspesenVerzugszinsen { get; set; }
        public int RechnungsStatus { get; set; }
        public Decimal Skonto { get; set; }
        public DateTime ZahlungsDatum { get; set; }

        #endregion
    }
}
