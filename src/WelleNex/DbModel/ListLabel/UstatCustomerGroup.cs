/*
 * Builds a per-month revenue list for one customer group, for use as report data.
 * CreateUstatCustomerGroup runs two queries, one on invoices whose status is not 2 and one on paid
 * register receipts, and maps both DataTables to objects through ConvertToObject. It then
 * optionally filters the rows by date and merges them by year, month and group, summing net and
 * gross. If nothing remains, or the print type is not KundenGruppe, it returns a single
 * placeholder row dated today instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatCustomerGroup
    {
        /// <summary>
        /// Both queries sum revenue per calendar day, and {0} receives the group name after its
        /// quotes are doubled.
        /// </summary>
        private const string Sqlstring = "SELECT Customer.Gruppe AS KundeGruppe, DateValue(DokumentRechnung.Datum) AS DatumRechnung, Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2))  GROUP BY Customer.Gruppe, DateValue(DokumentRechnung.Datum)  HAVING (((Customer.Gruppe)='{0}'));";
        private const string SqlstringRegKasse = "SELECT Customer.Gruppe AS KundeGruppe, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, Sum(RegKassenbuchung.SummeNetto) AS UmsatzNetto, Sum(RegKassenbuchung.SummeBrutto) AS UmsatzBrutto FROM RegKassenbuchung INNER JOIN Customer ON RegKassenbuchung.IdKunde = Customer.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt')  AND (Customer.Gruppe)='{0}') GROUP BY DateValue(RegKassenbuchung.Datum), Customer.Gruppe;";

        internal static List<UstatCustomerGroup> CreateUstatCustomerGroup(DateTime? von, DateTime? bis, PrintViewPrintType type, string kundegruppe = "")
        {
            List<UstatCustomerGroup> Liste = new List<UstatCustomerGroup>();
            if (type == PrintViewPrintType.KundenGruppe)
            {
                // Doubling single quotes keeps a name such as O'Neil from ending the SQL literal,
                // and a null name is treated as empty.
                var gruppeSql = (kundegruppe ?? "").Replace("'", "''");
                var dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, gruppeSql));
                Liste = ConvertToObject(dt);
                dt = DalBase.SQL_select_DataTable(string.Format(SqlstringRegKasse, gruppeSql));
                Liste.AddRange(ConvertToObject(dt));
                if (Liste.Any())
                {
                    if (von != null && bis != null)
                    {
                        // The filter runs only when both bounds are given, and both ends are
                        // inclusive against the day values the queries return.
                        Liste = Liste.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    }
                    // Rows from both sources merge per month, so 100 net on 3 March and 50 on 17
                    // March become one row of 150. Its date is taken from the first row in the
                    // group, not the first of the month.
                    Liste = Liste.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.KundeGruppe }).Select(cl => new UstatCustomerGroup
                    {
                        KundeGruppe = cl.FirstOrDefault().KundeGruppe,
                        DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                        UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                        UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                    }).ToList();
                }
            }
            // Returns the placeholder row so the report always has at least one row.
            if (!Liste.Any() || type != PrintViewPrintType.KundenGruppe)
            {
                Liste.Add(new UstatCustomerGroup
                {
                    KundeGruppe = "keine Daten gefunden",
                    UmsatzNetto = 0,
                    UmsatzBrutto = 0,
                    DatumRechnung = DateTime.Today
                });

            }
            return Liste.OrderBy(o => o.DatumRechnung).ToList();
        }

        /// <summary>
        /// For each row, any column whose name matches a property and is not DBNull is converted to
        /// that property's type. Other columns are skipped, so properties without a value keep
        /// their defaults.
        /// </summary>
        private static List<UstatCustomerGroup> ConvertToObject(DataTable dt)
        {
            var item = new List<UstatCustomerGroup>();
            foreach (DataRow row in dt.Rows)
            {
                var objet = Activator.CreateInstance<UstatCustomerGroup>();
                foreach (DataColumn column in dt.Columns)
                {
                    var prop = typeof (UstatCustomerGroup).GetProperty(column.ColumnName);
                    if (prop != null && row[column] != DBNull.Value)
                    {
                        // The nullable wrapper is removed first because Convert.ChangeType cannot
                        // convert to Nullable<T> directly.
                        Type t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(objet, Convert.ChangeType(row[column], t), null);
                    }
                }
                item.Add(objet);
            }
            return item;
        }


        public string KundeGruppe { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public DateTime DatumRechnung { get; set; }
    }
}
