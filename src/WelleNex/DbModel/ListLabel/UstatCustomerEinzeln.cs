/*
 * Builds a monthly revenue list for one customer, for use as report data.
 * CreateUstatCustomerEinzeln runs two queries for the customer's ID: one for invoices and one for
 * paid cash-register receipts. ConvertToObject maps the rows of both result tables onto instances
 * of this class. The combined rows are filtered by an optional date range, merged into one row per
 * calendar month, and sorted. A "no data" placeholder row is appended whenever the result would be
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using combit.ListLabel21;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatCustomerEinzeln
    {
        /// <summary>
        /// Sums invoice totals per date, customer name and customer number, leaving out invoices
        /// whose status is 2; {0} receives the customer ID.
        /// </summary>
        private const string Sqlstring = "SELECT Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto, DateValue(DokumentRechnung.Datum) AS DatumRechnung, DokumentRechnung.KundeName AS KundeName, DokumentRechnung.KundeNummer AS KundeNummer FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2) AND (Customer.ID)={0}) GROUP BY DokumentRechnung.Datum, DokumentRechnung.KundeName, DokumentRechnung.KundeNummer;";
        /// <summary>
        /// Takes only cash bookings of type 'Beleg' with status 'Bezahlt'; {0} receives the
        /// customer ID.
        /// </summary>
        private const string SqlStringKasse = "SELECT First(RegKassenbuchung.KundeNummer) AS KundeNummer, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, RegKassenbuchung.KundeNummer, RegKassenbuchung.KundeName, Sum(RegKassenbuchung.SummeNetto) AS UmsatzNetto, Sum(RegKassenbuchung.SummeBrutto) AS UmsatzBrutto FROM RegKassenbuchung INNER JOIN Customer ON RegKassenbuchung.IdKunde = Customer.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt')  AND (Customer.ID)={0}) GROUP BY RegKassenbuchung.Datum, RegKassenbuchung.KundeNummer, RegKassenbuchung.KundeName;";

        internal static List<UstatCustomerEinzeln> CreateUstatCustomerEinzeln(DateTime? von, DateTime? bis, PrintViewPrintType type, TableDescription.Customer customer)
        {
            List<UstatCustomerEinzeln> leerreturn = new List<UstatCustomerEinzeln>();
            // If the type is not single-customer or no customer is given, no query runs and the
            // method falls through to the placeholder row.
            if (type == PrintViewPrintType.EinzelnerKunde && customer != null)
            {
                var dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, customer.ID));
                List<UstatCustomerEinzeln> Liste = ConvertToObject(dt);
                dt = DalBase.SQL_select_DataTable(string.Format(SqlStringKasse, customer.ID));
                Liste.AddRange(ConvertToObject(dt));

                if (Liste.Any())
                {
                    // The range filter applies only when both bounds are set and includes both
                    // ends.
                    if (von != null && bis != null)
                    {
                        Liste = Liste.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    }

                    // Invoice and cash rows of the same month merge here. For example, 3 March
                    // with 100 net plus 17 March with 50 net gives one row with 150 net. That
                    // row's date, number and name come from the group's first row.
                    Liste = Liste.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month }).Select(cl => new UstatCustomerEinzeln
                    {
                        DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                        KundeNummer = cl.FirstOrDefault().KundeNummer,
                        KundeName = cl.FirstOrDefault().KundeName,
                        UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                        UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                    }).ToList();

                    // Months are ordered by the date of each group's first row.
                    leerreturn = new List<UstatCustomerEinzeln>(Liste.ToList().OrderBy(o=>o.DatumRechnung));
                }
            }
            // Guarantees the report always gets at least one row, dated today, with zero sums.
            if (!leerreturn.Any()|| type != PrintViewPrintType.EinzelnerKunde)
            {
                leerreturn.Add(new UstatCustomerEinzeln
                {
                    DatumRechnung = DateTime.Today,
                    KundeName = Strings.KEINE_DATEN_VORHANDEN,
                    KundeNummer = "",
                    UmsatzNetto = 0,
                    UmsatzBrutto = 0
                });

            }
            return leerreturn;
        }
        private static List<UstatCustomerEinzeln> ConvertToObject(DataTable dt)
        {
            var item = new List<UstatCustomerEinzeln>();
            foreach (DataRow row in dt.Rows)
            {
                var objet = Activator.CreateInstance<UstatCustomerEinzeln>();
                foreach (DataColumn column in dt.Columns)
                {
                    // Columns without a property of the same name are ignored. DBNull cells are
                    // also skipped, so the property keeps its default value.
                    var prop = typeof (UstatCustomerEinzeln).GetProperty(column.ColumnName);
                    if (prop != null && row[column] != DBNull.Value)
                    {
                        // Unwraps nullable property types so that Convert.ChangeType can turn, for
                        // example, a numeric sum into a decimal.
                        Type t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(objet, Convert.ChangeType(row[column], t), null);
                    }
                }
                item.Add(objet);
            }
            return item;
        }

        public DateTime DatumRechnung { get; set; }

        public string KundeName { get; set; }

        public string KundeNummer { get; set; }

        public decimal UmsatzNetto { get; set; }

        public decimal UmsatzBrutto { get; set; }
    }
}
