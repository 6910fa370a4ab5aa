/*
 * Ranks customers by turnover for a best-customer report. CreateUstatCustomerBest loads daily
 * per-customer sums from invoices and from paid cash-register bookings and maps them onto
 * instances via ConvertToObject. It then filters them by customer group and date range and folds
 * all rows of a customer into one total. The result is sorted by net turnover, highest first, and
 * cut to the requested count; a placeholder row is added when nothing remains, so at least one row
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatCustomerBest
    {
        #region PrivateMembers
        /// <summary>
        /// Net and gross invoice sums per day, customer group and customer, excluding invoices with
        /// Status 2; the aliases equal the property names used by ConvertToObject.
        /// </summary>
        static string sqlstring = "SELECT First(Customer.Nummer) AS KundeNummer, DateValue(DokumentRechnung.Datum) AS Datum, Customer.Gruppe AS KundeGruppe, First(DokumentRechnung.KundeName) AS KundeName, Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto, Customer.ID AS ID_Customer  FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2)) GROUP BY DokumentRechnung.Datum, Customer.Gruppe, Customer.ID;";
        /// <summary>
        /// The same daily sums taken from cash-register bookings of type 'Beleg' with status
        /// 'Bezahlt'.
        /// </summary>
        static string sqlStringRegKasse = "SELECT First(RegKassenbuchung.KundeNummer) AS KundeNummer, DateValue(RegKassenbuchung.Datum) AS Datum, Customer.Gruppe AS KundeGruppe, First(RegKassenbuchung.KundeName) AS KundeName, Sum(RegKassenbuchung.SummeNetto) AS UmsatzNetto, Sum(RegKassenbuchung.SummeBrutto) AS UmsatzBrutto, Customer.ID AS ID_Customer FROM RegKassenbuchung INNER JOIN Customer ON RegKassenbuchung.IdKunde = Customer.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt')) GROUP BY RegKassenbuchung.Datum, Customer.Gruppe, Customer.ID;";
        #endregion

        /// <summary>
        /// Only the BesteKunde type loads data, and any other type returns just the placeholder
        /// row; top ≤ 0 means no limit.
        /// </summary>
        internal static List<UstatCustomerBest> CreateUstatCustomerBest(DateTime? von, DateTime? bis, int top, string kundengruppe, PrintViewPrintType type)
        {
            var listArtikel = new List<UstatCustomerBest>();
            if (type == PrintViewPrintType.BesteKunde)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                listArtikel = ConvertToObject(dt);

                dt = DalBase.SQL_select_DataTable(sqlStringRegKasse);
                listArtikel.AddRange(ConvertToObject(dt));

                if (listArtikel.Any())
                {
                    // The group and date filters work on the daily rows, so they must run before
                    // the per-customer grouping below, which drops the date.
                    if (!string.IsNullOrEmpty(kundengruppe))
                    {
                        listArtikel = listArtikel.Where(w => w.KundeGruppe == kundengruppe).ToList();
                    }
                    // Date filtering needs both bounds, and a single bound is ignored. Afterwards
                    // rows are grouped per customer ID, summing the turnovers and taking name,
                    // group and number from the first row, while Datum stays at its default.
                    if (von != null && bis != null)
                    {
                        listArtikel = listArtikel.Where(w =>
                            w.Datum >= von.Value &&
                            w.Datum <= bis.Value).ToList();
                    }

                    // por kunde dann group by machen
                    listArtikel = listArtikel
                    .GroupBy(g => g.ID_Customer)
                    .Select(s => new UstatCustomerBest
                    {
                        ID_Customer = s.FirstOrDefault().ID_Customer,
                        KundeName = s.FirstOrDefault().KundeName,
                        KundeGruppe = s.FirstOrDefault().KundeGruppe,
                        KundeNummer = s.FirstOrDefault().KundeNummer,
                        UmsatzNetto = s.Sum(c => c.UmsatzNetto),
                        UmsatzBrutto = s.Sum(c => c.UmsatzBrutto)
                    }).ToList();
                }
            }

            // Placeholder row when no customer qualifies or the type does not match.
            if (!listArtikel.Any() || type != PrintViewPrintType.BesteKunde)
            {
                listArtikel.Add(new UstatCustomerBest
                {
                    ID_Customer = 0,
                    KundeName = "keine Kunde gefunden",
                    KundeNummer = "",
                    UmsatzNetto = 0,
                    UmsatzBrutto = 0
                });
            }
            // With top 5 the five customers with the highest net turnover are returned; with top 0
            // the limit becomes int.MaxValue, so all rows are kept.
            return listArtikel.OrderByDescending(o => o.UmsatzNetto).Take(top > 0 ? top : int.MaxValue).ToList();
        }

        /// <summary>
        /// Maps columns to same-named properties by reflection; unmatched columns and DBNull values
        /// are skipped, and each value is converted to its property's type.
        /// </summary>
        private static List<UstatCustomerBest> ConvertToObject(DataTable dt)
        {
            var liste = new List<UstatCustomerBest>();
            foreach (DataRow row in dt.Rows)
            {
                var obj = new UstatCustomerBest();

                foreach (DataColumn col in dt.Columns)
                {
                    var propInfo = typeof(UstatCustomerBest).GetProperty(col.ColumnName);
                    if (propInfo != null && row[col] != DBNull.Value)
                    {
                        var propInfoType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                        propInfo.SetValue(obj, Convert.ChangeType(row[col], propInfoType), null);
                    }
                }

                liste.Add(obj);
            }
            return liste;
        }

        #region PublicMembers
        public int ID_Customer { get; set; }
        public string KundeName { get; set; }
        public DateTime Datum { get; set; }
        public string KundeNummer { get; set; }
        public string KundeGruppe { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        #endregion
    }
}
