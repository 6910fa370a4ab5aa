/*
 * Lists invoices whose status is 0 or 3, maps them into UstatPaymentOP through reflection, and
 * applies the customer and date filters in memory. CreatePaymentOP runs the query, ConvertToObject
 * fills one object per result row, the filters narrow the list, and reVal receives either that
 * list or, when nothing remains, one placeholder row. The query groups the invoices, so rows that
 * agree on every grouped column reach the caller as one merged row. The result is returned oldest
 * first.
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
    internal class UstatPaymentOP
    {
        /// <summary>
        /// GROUP BY merges invoices: two with the same Betreff, day, customer data, MahnStatus and
        /// OffeneBetrag, and SummeBrutto of 100 and 50, come back as one row with RechnungsBetrag
        /// 150. The aliases must equal the property names for ConvertToObject.
        /// </summary>
        private static string
            sqlstring = "SELECT DokumentRechnung.Betreff, DokumentRechnung.MahnStatus, DokumentRechnung.ID_Customer, DateValue(DokumentRechnung.Datum) AS Datum, DokumentRechnung.KundeName, DokumentRechnung.KundeAdresse, DokumentRechnung.KundePLZ, DokumentRechnung.KundeOrt, DokumentRechnung.KundeLand, DokumentRechnung.KundeTelefon, DokumentRechnung.KundeEmail, Sum(DokumentRechnung.SummeBrutto) AS RechnungsBetrag, DokumentRechnung.OffeneBetrag FROM DokumentRechnung WHERE DokumentRechnung.Status IN (0, 3) GROUP BY DokumentRechnung.Betreff, DokumentRechnung.MahnStatus, DateValue(DokumentRechnung.Datum), DokumentRechnung.KundeName, DokumentRechnung.KundeAdresse, DokumentRechnung.KundePLZ, DokumentRechnung.KundeOrt, DokumentRechnung.KundeLand, DokumentRechnung.KundeTelefon, DokumentRechnung.KundeEmail, DokumentRechnung.OffeneBetrag, DokumentRechnung.ID_Customer;";

        internal static List<UstatPaymentOP> CreatePaymentOP(DateTime? von, DateTime? bis, TableDescription.Customer customer,
                                                             PrintViewPrintType type)
        {
            var viewPaymentCopy = new List<UstatPaymentOP>();
            var reVal = new List<UstatPaymentOP>();
            // Other print types skip the query, so reVal stays empty and only the placeholder is
            // returned.
            if (type == PrintViewPrintType.ZahlungenOffenPosten)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                viewPaymentCopy = ConvertToObject(dt);
                if (customer != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Customer == customer.ID).ToList();
                }
                // Both bounds must be set for the filter to apply, and they are inclusive; Datum
                // holds only the invoice day because of DateValue in the query.
                if (von != null && bis != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.Datum >= von && w.Datum <= bis).ToList();
                }
                reVal = viewPaymentCopy;
            }
            // The single zero-amount row dated today keeps the report from being empty and carries
            // the no-data text in Betreff.
            if (reVal.Count() == 0)
            {
                reVal.Add(new UstatPaymentOP
                    {
                        Datum = DateTime.Today,
                        KundeName = "",
                        Betreff = "keine Daten vorhanden",
                        KundeAdresse = "",
                        KundeEmail = "",
                        KundeTelefon = "",
                        KundeLand = "",
                        KundeOrt = "",
                        KundePLZ = "",
                        MahnStatus = 0,
                        OffeneBetrag = 0,
                        RechnungsBetrag = 0
                    });
            }
            // Sorted ascending by invoice day; the query has no ORDER BY, so rows of the same day
            // keep whatever order the database returned.
            return (from o in reVal
                    orderby o.Datum
                    select o).ToList();
        }
        private static List<UstatPaymentOP> ConvertToObject(DataTable dt)
        {
            var collection = new List<UstatPaymentOP>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatPaymentOP();
                foreach (DataColumn column in dt.Columns)
                {
                    // Matching is by exact, case-sensitive column name, and columns without a
                    // property are skipped.
                    var propInfo = typeof (UstatPaymentOP).GetProperty(column.ColumnName);
                    if (propInfo != null)
                    {
                        // A DBNull keeps the default, so a null OffeneBetrag reads as 0 and a null
                        // text column stays null rather than empty.
                        if (row[column] != DBNull.Value)
                        {
                            Type t = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;

                            // Converts the database value to the property type, for example a
                            // Double sum to Decimal; a failed conversion throws and ends the call.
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
        public DateTime Datum { get; set; }
        public string Betreff { get; set; }
        public string KundeName { get; set; }
        public string KundeAdresse { get; set; }
        public string KundeOrt { get; set; }
        public string KundeLand { get; set; }
        public string KundePLZ { get; set; }
        public string KundeEmail { get; set; }
        public string KundeTelefon { get; set; }
        public int MahnStatus { get; set; }      
        public Decimal OffeneBetrag { get; set; }
        /// <summary>
        /// Holds the group's summed SummeBrutto, whereas OffeneBetrag is a grouping column taken as
        /// stored.
        /// </summary>
        public Decimal RechnungsBetrag { get; set; }
        #endregion
    }
}
