/*
 * Builds the row lists for three product sales reports from two sources: invoice positions
 * (DokumentRechnungPosition) and paid register bookings (RegKassenbuchungPosition). Each class
 * runs one query per source, with its filters formatted into the SQL text. It maps the resulting
 * DataTable rows onto its own properties by column name through reflection, then appends the
 * register rows to the invoice rows. The combined list is merged in memory, per product for the
 * ranking and per month for the single-product and category reports. Each create method returns at
 * least one row: a placeholder row is added when nothing is found or the print type does not
 * match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    /// <summary>
    /// Ranking of products by net revenue, with invoice and register sales added together per
    /// product ID.
    /// </summary>
    internal class UstatProductBest
    {
        /// <summary>
        /// Invoice source: positions of documents with Status 2 and alternative positions are
        /// excluded. UmsatzNetto is EinzelpreisNetto * Menge * (1 - RabattProzent/100), summed per
        /// product and rounded; brutto also multiplies by 1 + MwStProzent/100. Example: 10.00 * 3
        /// at 10 % discount gives 27.00 net, and 32.13 at 19 % VAT. The {0} slot takes extra
        /// conditions that must begin with AND, or be empty.
        /// </summary>
        private const string Sqlstring = "SELECT First(Product.CodeNr) AS ArtikelNummer, Product.ID AS ID_Product, First(Product.Name) AS ArtikelName, Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, First(Product.Category) AS ArtikelGruppe, First(Product.PurchasePrice) AS EinkaufsPreis, Round(Sum(DokumentRechnungPosition.EinzelpreisNetto * DokumentRechnungPosition.Menge*(1-[DokumentRechnungPosition].[RabattProzent]/100)),2) AS UmsatzNetto, Round(Sum([DokumentRechnungPosition].[EinzelpreisNetto]*[DokumentRechnungPosition].[Menge]*(1-[DokumentRechnungPosition].[RabattProzent]/100)*(1+[DokumentRechnungPosition].[MwStProzent]/100)),2) AS UmsatzBrutto FROM (Product INNER JOIN DokumentRechnungPosition ON Product.ID = DokumentRechnungPosition.ID_Product) INNER JOIN DokumentRechnung ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID WHERE (((DokumentRechnung.Status)<>2) AND ((DokumentRechnungPosition.IsAlternativposition)=False) {0}) GROUP BY Product.ID;";
        /// <summary>
        /// Register source: only bookings of type 'Beleg' with status 'Bezahlt'. Summe is the gross
        /// amount, so net is Summe / (1 + MwSt/100). For example, 119.00 at 19 % gives 100.00.
        /// Unlike the invoice query, neither sum is rounded here.
        /// </summary>
        private const string SqlStringRegKasse = "SELECT First(Product.CodeNr) AS ArtikelNummer, First(Product.Name) AS ArtikelName, Sum(RegKassenbuchungPosition.Menge) AS Stueckzahl, First(Product.Category) AS ArtikelGruppe, First(Product.PurchasePrice) AS EinkaufsPreis, Sum(RegKassenbuchungPosition.Summe / (1+ (RegKassenbuchungPosition.MwSt/100))) AS UmsatzNetto, Sum(RegKassenbuchungPosition.Summe) AS UmsatzBrutto, Product.ID AS ID_Product FROM (RegKassenbuchung INNER JOIN RegKassenbuchungPosition ON RegKassenbuchung.ID = RegKassenbuchungPosition.IdKassenbuchung) INNER JOIN Product ON RegKassenbuchungPosition.IdProdukt = Product.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt') {0}) GROUP BY Product.ID;";

        /// <summary>
        /// The date filter applies only when both von and bis are given. Any top of zero or less
        /// returns every product. Types other than BesteArtikel skip both queries and yield just
        /// the placeholder row.
        /// </summary>
        internal static List<UstatProductBest> CreateUstatProductBest(DateTime? von, DateTime? bis, int top, string artikelgruppe, PrintViewPrintType type)
        {
            var list = new List<UstatProductBest>();
            if (type == PrintViewPrintType.BesteArtikel)
            {
                // The condition starts with AND without a leading space, which relies on the space
                // before {0} in the query. DateValue drops the time part, so Between includes
                // every booking on both boundary days.
                var sqlgruppe = von != null && bis != null
                ? $"AND (DateValue([DokumentRechnung].[Datum]) Between #{ToSqlDateShort((DateTime) von)}# And #{ToSqlDateShort((DateTime) bis)}#)"
                : "";
                // Single quotes are doubled so a category containing an apostrophe stays inside
                // the SQL string literal.
                sqlgruppe +=
                    string.IsNullOrEmpty(artikelgruppe)
                    ? ""
                    : $" AND [Product].[Category] = '{artikelgruppe.Replace("'", "''")}'";
                var dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, sqlgruppe));
                list = ConvertToObject(dt);
                // Rebuilt because the date column must be qualified with the register table. The
                // category part repeats the invoice version.
                sqlgruppe = von != null && bis != null
                ? $"AND (DateValue([RegKassenbuchung].[Datum]) Between #{ToSqlDateShort((DateTime)von)}# And #{ToSqlDateShort((DateTime)bis)}#)"
                : "";
                sqlgruppe +=
                    string.IsNullOrEmpty(artikelgruppe)
                    ? ""
                    : $" AND [Product].[Category] = '{artikelgruppe.Replace("'", "''")}'";
                dt = DalBase.SQL_select_DataTable(string.Format(SqlStringRegKasse, sqlgruppe));
                list.AddRange(ConvertToObject(dt));
                // A product sold through both sources appears twice and is merged here. Quantities
                // and revenues are summed, and descriptive fields come from the first entry, which
                // is the invoice row when one exists. Example: 3 pieces for 27.00 plus 2 pieces
                // for 20.00 give 5 pieces for 47.00. Datum is not set and keeps its default.
                list = list.GroupBy(g => g.ID_Product).Select(s => new UstatProductBest
                {
                    ID_Product = s.Key,
                    ArtikelNummer = s.First().ArtikelNummer,
                    ArtikelName = s.First().ArtikelName,
                    ArtikelGruppe = s.First().ArtikelGruppe,
                    EinkaufsPreis = s.First().EinkaufsPreis,
                    Stueckzahl = s.Sum(c => c.Stueckzahl),
                    UmsatzNetto = s.Sum(c => c.UmsatzNetto),
                    UmsatzBrutto = s.Sum(c => c.UmsatzBrutto)
                }).ToList();
            }
            // Placeholder row with ID_Product 0 so the report has something to print.
            if (list.Count == 0)
            {
                list.Add(new UstatProductBest { ID_Product = 0, Stueckzahl = 0, ArtikelName = "keine Artikel gefunden", ArtikelNummer = "", ArtikelGruppe = "", UmsatzNetto = 0, UmsatzBrutto = 0, EinkaufsPreis = 0, Datum = DateTime.Today });
            }
            // Sorted by net revenue, highest first, before cutting: top = 5 keeps the five
            // largest. The placeholder counts as a row.
            return list.OrderByDescending(o => o.UmsatzNetto).Take(top > 0 ? top : int.MaxValue).ToList();
        }

        /// <summary>
        /// Builds month/day/year from the integer parts without leading zeros, e.g. month 3 day 7
        /// gives "3/7/" plus the year. This keeps the literal independent of the current culture's
        /// date format.
        /// </summary>
        private static string ToSqlDateShort(DateTime value)
        {
            return $"{value.Month}/{value.Day}/{value.Year}";
        }

        /// <summary>
        /// For every row, each column is written to the public property with the same name. Columns
        /// that have no such property, like RabattProzent here, are skipped. Convert.ChangeType
        /// turns the database numeric types into decimal, int or string as the property requires.
        /// </summary>
        private static List<UstatProductBest> ConvertToObject(System.Data.DataTable dt)
        {
            var dd = new List<UstatProductBest>();

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var d = new UstatProductBest();
                foreach (System.Data.DataColumn dc in dt.Columns)
                {
                    //Support for nullable types
                    //See if property is nullable    
                    var dp = typeof(UstatProductBest).GetProperty(dc.ColumnName);
                    // DBNull leaves the property at its default, so, for example, a null sum
                    // becomes 0.
                    if (dp != null && dr[dc] != System.DBNull.Value)
                    {
                        var prop = Nullable.GetUnderlyingType(dp.PropertyType) ?? dp.PropertyType;
                        dp.SetValue(d, Convert.ChangeType(dr[dc], prop), null);
                    }
                }
                dd.Add(d);
            }
            return dd;
        }

        public int ID_Product { get; set; }
        public decimal Stueckzahl { get; set; }
        public string ArtikelName { get; set; }
        public string ArtikelGruppe { get; set; }
        public string ArtikelNummer { get; set; }
        /// <summary>
        /// None of the queries return a Datum column, so only the placeholder row sets it.
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Sort key for the ranking in CreateUstatProductBest.
        /// </summary>
        public decimal UmsatzNetto { get; set; }

        public decimal UmsatzBrutto { get; set; }

        public decimal EinkaufsPreis { get; set; }
    }

    /// <summary>
    /// Monthly sales of one product, from invoices and the register combined.
    /// </summary>
    internal class UstatProductEinzeln
    {

        /// <summary>
        /// Groups per day and per distinct price, discount and VAT combination, so each row carries
        /// one EinzelpreisNetto and the revenue is computed by the UmsatzNetto and UmsatzBrutto
        /// getters. No date filter runs in SQL, and {0} receives the numeric product ID.
        /// </summary>
        private const string Sqlstring = "SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID)  INNER JOIN DokumentRechnung  ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID WHERE (((DokumentRechnung.Status)<>2) AND ((Product.ID)={0})) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto ORDER BY DateValue(Datum);";

        /// <summary>
        /// The discount percent is derived as Rabatt / Preis * 100, and iif returns 0 when Preis is
        /// 0 to avoid dividing by zero. The net unit price is Preis / (1 + MwSt/100). Grouping uses
        /// the full Datum, so same-day bookings at different times can stay separate rows until the
        /// monthly merge.
        /// </summary>
        private const string SqlStringRegKasse = "SELECT Sum(RegKassenbuchungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, iif(RegKassenbuchungPosition.Preis = 0,0,((RegKassenbuchungPosition.Rabatt /RegKassenbuchungPosition.Preis)*100)) AS RabattProzent, RegKassenbuchungPosition.Mwst AS MwStProzent, (RegKassenbuchungPosition.Preis / (1+ (RegKassenbuchungPosition.MwSt/100))) AS EinzelpreisNetto FROM (RegKassenbuchung INNER JOIN RegKassenbuchungPosition ON RegKassenbuchung.ID = RegKassenbuchungPosition.IdKassenbuchung) INNER JOIN Product ON RegKassenbuchungPosition.IdProdukt = Product.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt') AND ((Product.ID)={0})) GROUP BY Product.CodeNr, Product.Name, Product.Category, RegKassenbuchung.Datum, Product.PurchasePrice, RegKassenbuchungPosition.Rabatt, RegKassenbuchungPosition.Mwst, RegKassenbuchungPosition.Preis ORDER BY DateValue(RegKassenbuchung.Datum);";

        /// <summary>
        /// Returns rows only for the EinzelnerArtikel type with a non-null product. Otherwise the
        /// placeholder is returned.
        /// </summary>
        internal static List<UstatProductEinzeln> CreateUstatProductEinzeln(DateTime? von, DateTime? bis, PrintViewPrintType type, WelleNex.DbModel.TableDescription.Product product)
        {
            var list = new List<UstatProductEinzeln>();
            if (type == PrintViewPrintType.EinzelnerArtikel && product != null)
            {
                // product.ID is formatted as a number into the query text.
                var dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, product.ID));
                list = ConvertToObject(dt);
                dt = DalBase.SQL_select_DataTable(string.Format(SqlStringRegKasse, product.ID));
                list.AddRange(ConvertToObject(dt));

                // After the date filter, rows are merged per calendar year and month. The summed
                // revenues come from each raw row's computed getters, since no query returns
                // UmsatzNetto. DatumRechnung is taken from the group's first row, and invoice rows
                // come before register rows. Merged rows keep no unit price, discount or VAT, so
                // their revenue getters return the stored sums. The result is sorted by that date.
                if (list.Any())
                {

                    //Tageweise Filtern
                    if (von != null && bis != null)
                    {
                        // DatumRechnung holds a date without time, so both bounds are inclusive. A
                        // bis carrying a time of day still includes its own day.
                        list = list.Where(w => w.DatumRechnung >= ((DateTime)von) && w.DatumRechnung <= (DateTime)bis).ToList();
                    }
                    //Monatsweise gruppieren
                    list =
                        list.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month })
                            .Select(
                                cl =>
                                new UstatProductEinzeln
                                {
                                    ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                                    UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                                    UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                                    Stueckzahl = cl.Sum(s => s.Stueckzahl),
                                    ArtikelName = cl.FirstOrDefault().ArtikelName,
                                    ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                                    DatumRechnung = cl.FirstOrDefault().DatumRechnung
                                })
                            .OrderBy(o => o.DatumRechnung).
                            ToList();
                }
            }
            // Placeholder when there are no rows, including when the date filter removed
            // everything.
            if (!list.Any() || type != PrintViewPrintType.EinzelnerArtikel)
            {
                // Uses the localized "no data" text, unlike the two other placeholders.
                list.Add(new UstatProductEinzeln { Stueckzahl = 0, ArtikelName = WelleNex._Resources.Languages.Strings.KEINE_DATEN_VORHANDEN, UmsatzNetto = 0, UmsatzBrutto = 0, ArtikelNummer = "", DatumRechnung = DateTime.Today });
            }

            return list;
        }

        /// <summary>
        /// Same name-based mapping as in UstatProductBest. Here the RabattProzent, MwStProzent and
        /// EinzelpreisNetto columns do find properties.
        /// </summary>
        private static List<UstatProductEinzeln> ConvertToObject(System.Data.DataTable dt)
        {
            var dd = new List<UstatProductEinzeln>();

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var d = new UstatProductEinzeln();
                foreach (System.Data.DataColumn dc in dt.Columns)
                {
                    //Support for nullable types
                    //See if property is nullable    
                    var dp = typeof(UstatProductEinzeln).GetProperty(dc.ColumnName);
                    if (dp != null && dr[dc] != System.DBNull.Value)
                    {
                        Type prop = Nullable.GetUnderlyingType(dp.PropertyType) ?? dp.PropertyType;
                        dp.SetValue(d, Convert.ChangeType(dr[dc], prop), null);
                    }
                }
                dd.Add(d);
            }
            return dd;
        }

        public decimal Stueckzahl { get; set; }
        public string ArtikelName { get; set; }
        public string ArtikelGruppe { get; set; }
        public string ArtikelNummer { get; set; }
        public decimal EinzelpreisNetto { get; set; }
        public decimal RabattProzent { get; set; }
        public decimal MwStProzent { get; set; }
        public DateTime DatumRechnung { get; set; }
        private decimal _umsatzNetto;
        /// <summary>
        /// A non-zero stored value wins. Otherwise net revenue is computed and rounded to two
        /// places away from zero. Example: 8.40 * 3 at 5 % discount = 23.94. Setting 0 does not
        /// override; the formula is used again.
        /// </summary>
        public decimal UmsatzNetto
        {
            get
            {
                if (_umsatzNetto != 0)
                {
                    return _umsatzNetto;
                }
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzNetto = value; }
        }

        private decimal _umsatzBrutto;
        /// <summary>
        /// Same fallback as UmsatzNetto, with VAT applied before the single rounding. Example: 8.40
        /// * 3 * 0.95 * 1.19 = 28.4886, which becomes 28.49.
        /// </summary>
        public decimal UmsatzBrutto
        {
            get
            {
                if (_umsatzBrutto != 0)
                {
                    return _umsatzBrutto;
                }
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)) * (1 + (MwStProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzBrutto = value; }
        }
        public decimal EinkaufsPreis { get; set; }
    }


    /// <summary>
    /// Monthly sales totals for all products of one category, from invoices and the register
    /// combined.
    /// </summary>
    internal class UstatProductGruppeSummiert
    {

        /// <summary>
        /// The category is placed inside quotes, so the caller must double single quotes;
        /// CreateUstatProductSumGroup does this.
        /// </summary>
        private const string Sqlstring = "SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID)  INNER JOIN DokumentRechnung  ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID WHERE (((DokumentRechnung.Status)<>2 AND Product.Category = '{0}')) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto ORDER BY DateValue(Datum);";

        /// <summary>
        /// Same derivations as the register query of UstatProductEinzeln, filtered by category
        /// instead of product ID.
        /// </summary>
        private const string SqlStringRegKasse = "SELECT Sum(RegKassenbuchungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, iif(RegKassenbuchungPosition.Preis = 0,0,((RegKassenbuchungPosition.Rabatt /RegKassenbuchungPosition.Preis)*100)) AS RabattProzent, RegKassenbuchungPosition.Mwst AS MwStProzent, (RegKassenbuchungPosition.Preis / (1+ (RegKassenbuchungPosition.MwSt/100))) AS EinzelpreisNetto FROM (RegKassenbuchung INNER JOIN RegKassenbuchungPosition ON RegKassenbuchung.ID = RegKassenbuchungPosition.IdKassenbuchung) INNER JOIN Product ON RegKassenbuchungPosition.IdProdukt = Product.ID WHERE (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt') AND ((Product.Category)='{0}')) GROUP BY Product.CodeNr, Product.Name, Product.Category, RegKassenbuchung.Datum, Product.PurchasePrice, RegKassenbuchungPosition.Rabatt, RegKassenbuchungPosition.Mwst, RegKassenbuchungPosition.Preis ORDER BY DateValue(RegKassenbuchung.Datum);";

        /// <summary>
        /// A null category is treated as empty, and the empty string matches only products whose
        /// Category is exactly ''.
        /// </summary>
        internal static List<UstatProductGruppeSummiert> CreateUstatProductSumGroup(DateTime? von, DateTime? bis, PrintViewPrintType type, string artikelgruppe = "")
        {
            var list = new List<UstatProductGruppeSummiert>();
            if (type == PrintViewPrintType.ArtikelgruppeSummiert)
            {
                var dt = DalBase.SQL_select_DataTable(string.Format(Sqlstring, (artikelgruppe ?? "").Replace("'", "''")));
                list = ConvertToObject(dt);
                dt = DalBase.SQL_select_DataTable(string.Format(SqlStringRegKasse, (artikelgruppe ?? "").Replace("'", "''")));
                list.AddRange(ConvertToObject(dt));

                // Rows are merged per year, month and category. ArtikelName and ArtikelNummer come
                // from the group's first row only, so they name one product of the category.
                // EinkaufsPreis is not carried over and stays 0.
                if (list.Any())
                {

                    //Tageweise Filtern
                    if (von != null && bis != null)
                    {
                        list = list.Where(w => w.DatumRechnung >= ((DateTime)von) && w.DatumRechnung <= (DateTime)bis).ToList();
                    }
                    //Monatsweise gruppieren
                    list =
                        list.GroupBy(
                            g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.ArtikelGruppe })
                            .Select(
                                cl =>
                                new UstatProductGruppeSummiert
                                {
                                    Stueckzahl = cl.Sum(s => s.Stueckzahl),
                                    ArtikelName = cl.FirstOrDefault().ArtikelName,
                                    ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                                    ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                                    DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                                    UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                                    UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto)
                                })
                            .OrderBy(o => o.DatumRechnung).
                            ToList();
                }
            }
            // Placeholder when nothing was found or the type is not ArtikelgruppeSummiert.
            if (!list.Any() || type != PrintViewPrintType.ArtikelgruppeSummiert)
            {
                list.Add(new UstatProductGruppeSummiert { Stueckzahl = 0, ArtikelName = "keine Artikel gefunden", UmsatzNetto = 0, UmsatzBrutto = 0, ArtikelNummer = "", DatumRechnung = DateTime.Today, EinkaufsPreis = 0 });
            }

            return list;
        }

        /// <summary>
        /// Same name-based mapping as the other two classes.
        /// </summary>
        private static List<UstatProductGruppeSummiert> ConvertToObject(System.Data.DataTable dt)
        {
            var dd = new List<UstatProductGruppeSummiert>();

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var d = new UstatProductGruppeSummiert();
                foreach (System.Data.DataColumn dc in dt.Columns)
                {
                    //Support for nullable types
                    //See if property is nullable    
                    var dp = typeof(UstatProductGruppeSummiert).GetProperty(dc.ColumnName);
                    if (dp != null && dr[dc] != System.DBNull.Value)
                    {
                        Type prop = Nullable.GetUnderlyingType(dp.PropertyType) ?? dp.PropertyType;
                        dp.SetValue(d, Convert.ChangeType(dr[dc], prop), null);
                    }
                }
                dd.Add(d);
            }
            return dd;
        }

        public decimal Stueckzahl { get; set; }
        public string ArtikelName { get; set; }
        public string ArtikelGruppe { get; set; }
        public string ArtikelNummer { get; set; }
        public decimal EinzelpreisNetto { get; set; }
        public decimal RabattProzent { get; set; }
        public decimal MwStProzent { get; set; }
        public DateTime DatumRechnung { get; set; }
        private decimal _umsatzNetto;
        /// <summary>
        /// Stored sum if non-zero, otherwise computed from the row's unit price, quantity and
        /// discount. Example: 5.00 * 4 at 0 % discount = 20.00.
        /// </summary>
        public decimal UmsatzNetto
        {
            get
            {
                if (_umsatzNetto != 0)
                {
                    return _umsatzNetto;
                }
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzNetto = value; }
        }

        private decimal _umsatzBrutto;
        /// <summary>
        /// Like UmsatzNetto, plus VAT before rounding. Example: 20.00 * 1.07 = 21.40.
        /// </summary>
        public decimal UmsatzBrutto
        {
            get
            {
                if (_umsatzBrutto != 0)
                {
                    return _umsatzBrutto;
                }
                return Math.Round(EinzelpreisNetto * Stueckzahl * (1 - (RabattProzent / 100)) * (1 + (MwStProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzBrutto = value; }
        }
        public decimal EinkaufsPreis { get; set; }
    }

}
