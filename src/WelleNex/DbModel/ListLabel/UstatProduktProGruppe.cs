/*
 * Builds report rows of per-product sales for one product category by running two Access-style SQL
 * queries, one over invoice positions and one over cash-register bookings. Both result tables are
 * mapped onto instances of this class by matching column names to property names. The combined
 * list is optionally cut to a date range and then merged per year, month, article name and number,
 * with quantities and revenues summed. When nothing remains, or another report type is requested,
 * a single placeholder row is returned so the report always has data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatProduktProGruppe
    {
        /// <summary>
        /// Invoice query: sums quantities per product, day, price, discount and tax rate, skipping
        /// invoices with status 2. The {0} slot takes the already quote-escaped category name.
        /// </summary>
        private const string Sqlstring = @"SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto
                                        FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID)  INNER JOIN DokumentRechnung  ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID
                                        WHERE (((DokumentRechnung.Status)<>2 AND Product.Category = '{0}')) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto ORDER BY DateValue(Datum);";

        /// <summary>
        /// Cash-register query: only paid receipts. Discount percent is derived as
        /// Rabatt/Preis*100, and 0 when Preis is 0. The net unit price is taken out of the gross
        /// price, e.g. Preis 11.90 with MwSt 19 gives 11.90/1.19 = 10.00. Column aliases match the
        /// invoice query so the same mapping works.
        /// </summary>
        private const string SqlStringRegKasse = @"SELECT Sum(RegKassenbuchungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, iif(RegKassenbuchungPosition.Preis = 0,0,((RegKassenbuchungPosition.Rabatt /RegKassenbuchungPosition.Preis)*100)) AS RabattProzent, RegKassenbuchungPosition.Mwst AS MwStProzent,
                                            (RegKassenbuchungPosition.Preis / (1+ (RegKassenbuchungPosition.MwSt/100))) AS EinzelpreisNetto
                                            FROM (RegKassenbuchung INNER JOIN RegKassenbuchungPosition ON RegKassenbuchung.ID = RegKassenbuchungPosition.IdKassenbuchung) INNER JOIN Product ON RegKassenbuchungPosition.IdProdukt = Product.ID
                                            WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt') AND ((Product.Category)='{0}'))
                                            GROUP BY Product.CodeNr, Product.Name, Product.Category, RegKassenbuchung.Datum, Product.PurchasePrice, RegKassenbuchungPosition.Rabatt, RegKassenbuchungPosition.Mwst, RegKassenbuchungPosition.Preis ORDER BY DateValue(RegKassenbuchung.Datum);";

        public decimal Stueckzahl { get; set; }

        public string ArtikelName { get; set; }

        public string ArtikelGruppe { get; set; }

        public string ArtikelNummer { get; set; }

        public decimal EinzelpreisNetto { get; set; }

        public decimal RabattProzent { get; set; }

        public decimal MwStProzent { get; set; }

        public DateTime DatumRechnung { get; set; }

        /// <summary>
        /// Backing fields hold totals assigned by the grouping step; a value of 0 counts as unset
        /// and makes the getters compute instead.
        /// </summary>
        private decimal _umsatzNetto;
        private decimal _umsatzBrutto;

        public decimal UmsatzNetto
        {
            get
            {
                if (_umsatzNetto != 0)
                    return _umsatzNetto;
                // Example: EinzelpreisNetto 10, Stueckzahl 3, RabattProzent 10 gives 10*3*0.9 =
                // 27.00, rounded half away from zero to two decimals.
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzNetto = value; }
        }

        public decimal UmsatzBrutto
        {
            get
            {
                if (_umsatzBrutto != 0)
                    return _umsatzBrutto;
                // Same net value times the tax factor, e.g. 27.00 with MwStProzent 19 gives
                // 27*1.19 = 32.13.
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)) * ((MwStProzent / 100) + 1), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzBrutto = value; }
        }

        public decimal EinkaufsPreis { get; set; }

        private Guid _Manager;
        public Guid Manager
        {
            get { return _Manager; }
            set { _Manager = Guid.Empty; }
        }

        /// <summary>
        /// Only the ArtikelProGruppe type runs the queries; any other type yields just the
        /// placeholder row. The date range applies only when both bounds are given.
        /// </summary>
        internal static List<UstatProduktProGruppe> CreateUstatProductPerGroup(DateTime? von, DateTime? bis, PrintViewPrintType type,
                                                                               string artikelgruppe = "")
        {
            var result = new List<UstatProduktProGruppe>();

            if (type == PrintViewPrintType.ArtikelProGruppe)
            {
                // Doubling single quotes keeps the category name inside the quoted SQL literal;
                // null is treated as an empty name.
                string gruppe = (artikelgruppe ?? "").Replace("'", "''");
                //CODE: Abfrage fuer Produkte
                DataTable dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, gruppe));
                result = ConvertToObject(dt);
                //RegKasse Produkte
                dt = DalBase.SQL_select_DataTable(string.Format(SqlStringRegKasse, gruppe));
                // Invoice rows come first in the list, then register rows, each in date order from
                // its query.
                result.AddRange(ConvertToObject(dt));

                if(result.Any())
                {
                    if (von.HasValue && bis.HasValue)
                    {
                        // Both bounds are inclusive. Query dates have no time part, so a bound
                        // with a time of day still compares against midnight dates.
                        result = result.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    }
                    // Grouped rows carry no unit price or discount, so the summed revenues are
                    // stored through the setters. Date and group come from the first row of each
                    // group in list order, so the date is not necessarily the earliest in the
                    // month.
                    result = result.GroupBy(g => new{g.DatumRechnung.Year, g.DatumRechnung.Month, g.ArtikelName, g.ArtikelNummer},
                                            (k, cl) =>
                                            new UstatProduktProGruppe
                                                {
                                                    Stueckzahl = cl.Sum(s => s.Stueckzahl),
                                                    ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                                                    DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                                                    UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                                                    UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                                                    ArtikelName = cl.FirstOrDefault().ArtikelName,
                                                    ArtikelNummer = cl.FirstOrDefault().ArtikelNummer
                                                }).OrderBy(o => o.DatumRechnung).ToList();
                }
            }
            // Also reached when the date filter removed every row.
            if (!result.Any() || type != PrintViewPrintType.ArtikelProGruppe)
            {
                result.Add(new UstatProduktProGruppe
                               {
                                   Stueckzahl = 0,
                                   ArtikelName = "keine Artikel gefunden",
                                   UmsatzNetto = 0,
                                   UmsatzBrutto = 0,
                                   ArtikelNummer = "",
                                   DatumRechnung = DateTime.Today
                               });
            }

            return result;
        }

        /// <summary>
        /// Creates one object per DataRow and sets each property whose name equals a column name.
        /// Columns with no matching property are ignored.
        /// </summary>
        private static List<UstatProduktProGruppe> ConvertToObject(DataTable dt)
        {
            var result = new List<UstatProduktProGruppe>();

            foreach (DataRow dataRow in dt.Rows)
            {
                UstatProduktProGruppe opp = Activator.CreateInstance<UstatProduktProGruppe>();
                foreach (DataColumn column in dt.Columns)
                {
                    System.Reflection.PropertyInfo prop = typeof (UstatProduktProGruppe).GetProperty(column.ColumnName);
                    // DBNull values are skipped, so those properties keep their defaults (0, null
                    // or DateTime.MinValue).
                    if (prop != null && dataRow[column] != DBNull.Value)
                    {
                        Type propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        // ChangeType turns the provider's column types, such as double sums, into
                        // the property's type, such as decimal, and throws if that conversion is
                        // impossible.
                        prop.SetValue(opp, Convert.ChangeType(dataRow[column], propType), null);
                    }
                }
                result.Add(opp);
            }

            return result;
        }
    }
}
