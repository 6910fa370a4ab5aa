/*
 * Builds a per-customer article sales list for a report by reading the customer's invoice
 * positions and paid cash-register positions, then merging and condensing them.
 * CreateUstatCustomerArtikelProKunde runs both SQL queries with the customer ID and maps each
 * result row onto an instance through ConvertToObject. It then optionally filters by date, groups
 * the rows by year, month and article name, and sorts them by date. Each instance computes its net
 * and gross turnover from price, quantity, discount and VAT unless a non-zero total was stored,
 * and Rohertrag subtracts purchase cost from net turnover. When nothing qualifies, a single
 * placeholder row with the "no data" text is returned, so the result is never empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatCustomerArtikelProKunde
    {
        #region PrivateMembers
        /// <summary>
        /// Invoice positions of one customer, whose ID is inserted at {0}, skipping invoices with
        /// Status 2 and alternative positions; the column aliases equal the property names so
        /// ConvertToObject can map them.
        /// </summary>
        private static readonly string sqlstring = "SELECT DokumentRechnungPosition.EinzelpreisNetto, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.RabattProzent, Sum(DokumentRechnungPosition.Menge) AS Anzahl, DokumentRechnungPosition.Artikelnummer AS ArtikelNummer, DokumentRechnungPosition.Artikelname AS ArtikelName, Product.PurchasePrice AS Einkaufspreis, DateValue(DokumentRechnung.Datum) AS DatumRechnung, DokumentRechnung.KundeName AS KundeName FROM ((DokumentRechnung INNER JOIN DokumentRechnungPosition ON DokumentRechnung.ID = DokumentRechnungPosition.ID_DokumentRechnung) INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID) INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID WHERE (((DokumentRechnung.ID_Customer)={0}) AND ((DokumentRechnung.Status)<>2)) GROUP BY DokumentRechnungPosition.EinzelpreisNetto, DokumentRechnungPosition.Menge, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.IsAlternativposition, DokumentRechnungPosition.Artikelnummer, DokumentRechnungPosition.Artikelname, Product.PurchasePrice, DokumentRechnung.Datum, DokumentRechnung.KundeName HAVING (((DokumentRechnungPosition.IsAlternativposition)=False));";
        /// <summary>
        /// Cash-register positions of one customer, limited to paid 'Beleg' bookings; the net unit
        /// price is derived from the gross Preis, e.g. Preis 11.90 at Mwst 19 gives 10.00, and the
        /// discount amount becomes a percentage, with 0 when Preis is 0 so no division by zero
        /// occurs.
        /// </summary>
        private const string SqlStringRegKasse = "SELECT (RegKassenbuchungPosition.Preis / (1+ (RegKassenbuchungPosition.Mwst/100))) AS EinzelpreisNetto, RegKassenbuchungPosition.Mwst AS MwStProzent, iif(RegKassenbuchungPosition.Preis = 0,0,((RegKassenbuchungPosition.Rabatt /RegKassenbuchungPosition.Preis)*100)) AS RabattProzent, RegKassenbuchungPosition.Menge AS Anzahl, RegKassenbuchungPosition.Nummer AS ArtikelNummer, RegKassenbuchungPosition.Name AS ArtikelName, Product.PurchasePrice AS Einkaufspreis, DateValue(RegKassenbuchung.Datum) AS DatumRechnung, RegKassenbuchung.KundeName AS KundeName FROM Product INNER JOIN ((RegKassenbuchung INNER JOIN Customer ON RegKassenbuchung.IdKunde = Customer.ID) INNER JOIN RegKassenbuchungPosition ON RegKassenbuchung.ID = RegKassenbuchungPosition.IdKassenbuchung) ON Product.ID = RegKassenbuchungPosition.IdProdukt WHERE (((RegKassenbuchung.IdKunde)={0}) AND ((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt')) GROUP BY RegKassenbuchungPosition.Preis, RegKassenbuchungPosition.Mwst, RegKassenbuchungPosition.Rabatt, RegKassenbuchungPosition.Menge, RegKassenbuchungPosition.Nummer, RegKassenbuchungPosition.Name, Product.PurchasePrice, RegKassenbuchung.Datum, RegKassenbuchung.KundeName, RegKassenbuchung.BuchungsStatus;";
        /// <summary>
        /// Stored turnover totals; a value of 0 makes the matching getter compute the turnover from
        /// the per-unit fields instead.
        /// </summary>
        private decimal _umsatzNetto;
        private decimal _umsatzBrutto;
        #endregion

        /// <summary>
        /// A null customer queries ID 0. Only the ArtikelProKunde type loads data; any other type
        /// yields just the placeholder row.
        /// </summary>
        internal static List<UstatCustomerArtikelProKunde> CreateUstatCustomerArtikelProKunde(DateTime? von, DateTime? bis, PrintViewPrintType type, TableDescription.Customer kunde)
        {
            var listArtikel = new List<UstatCustomerArtikelProKunde>();
            if (type == PrintViewPrintType.ArtikelProKunde)
            {
                var dt = DalBase.SQL_select_DataTable(String.Format(sqlstring, kunde == null ? 0 : kunde.ID));
                var listArtikel2 = ConvertToObject(dt);

                dt = DalBase.SQL_select_DataTable(String.Format(SqlStringRegKasse, kunde == null ? 0 : kunde.ID));
                listArtikel2.AddRange(ConvertToObject(dt));

                if (listArtikel2.Any())
                {
                    // The date range applies only when both bounds are given, and a single bound
                    // is ignored; DateValue in the queries drops the time, so rows dated on bis
                    // itself still pass.
                    if (von != null && bis != null)
                    {
                        listArtikel2 = listArtikel2.Where(w =>
                            w.DatumRechnung >= von.Value &&
                            w.DatumRechnung <= bis.Value).ToList();
                    }

                    // Merges rows of the same article within one calendar month across both
                    // sources; quantities and turnovers are summed and the other fields come from
                    // the first row. The per-unit price, discount and VAT stay at 0, which is
                    // harmless because the summed turnovers are stored directly.
                    listArtikel2 = listArtikel2
                        .GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.ArtikelName })
                        .Select(cl => new UstatCustomerArtikelProKunde
                        {
                            Anzahl = cl.Sum(s => s.Anzahl),
                            Einkaufspreis = cl.FirstOrDefault().Einkaufspreis,
                            KundeName = cl.FirstOrDefault().KundeName,
                            DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                            ArtikelName = cl.FirstOrDefault().ArtikelName,
                            UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                            UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                            ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                        }).ToList();

                    // Ascending by date, which for a grouped row is the date of its first source
                    // row.
                    listArtikel = new List<UstatCustomerArtikelProKunde>(listArtikel2.ToList().OrderBy(o => o.DatumRechnung).ToList());
                }
            }

            // Ensures at least one row so the report always has something to print.
            if (!listArtikel.Any() || type != PrintViewPrintType.ArtikelProKunde)
            {
                listArtikel.Add(new UstatCustomerArtikelProKunde
                {
                    Anzahl = 0,
                    Einkaufspreis = 0,
                    RabattProzent = 0,
                    MwStProzent = 0,
                    KundeName = "",
                    DatumRechnung = DateTime.Today,
                    ArtikelName = Strings.KEINE_DATEN_VORHANDEN,
                    ArtikelNummer = "",
                    EinzelpreisNetto = 0
                });
            }
            return listArtikel;
        }

        /// <summary>
        /// Maps each DataTable row to a new instance by matching column names to property names;
        /// columns without a matching property and DBNull values are skipped, leaving that property
        /// at its default.
        /// </summary>
        private static List<UstatCustomerArtikelProKunde> ConvertToObject(DataTable dt)
        {
            var liste = new List<UstatCustomerArtikelProKunde>();
            foreach (DataRow row in dt.Rows)
            {
                var obj = new UstatCustomerArtikelProKunde();

                foreach (DataColumn col in dt.Columns)
                {
                    var propInfo = typeof(UstatCustomerArtikelProKunde).GetProperty(col.ColumnName);
                    if (propInfo != null && row[col] != DBNull.Value)
                    {
                        var propInfoType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                        // Convert.ChangeType turns the value read from the database into the
                        // property type, for example a double into decimal.
                        propInfo.SetValue(obj, Convert.ChangeType(row[col], propInfoType), null);
                    }
                }

                liste.Add(obj);
            }
            return liste;
        }

        #region PublicMembers
        public decimal Anzahl { get; set; }
        public decimal Einkaufspreis { get; set; }
        public decimal RabattProzent { get; set; }
        public decimal MwStProzent { get; set; }
        public string KundeName { get; set; }
        public DateTime DatumRechnung { get; set; }
        public string ArtikelName { get; set; }
        public string ArtikelNummer { get; set; }
        public decimal EinzelpreisNetto { get; set; }

        /// <summary>
        /// Net turnover is the stored value if non-zero, otherwise price × quantity × (1 −
        /// discount/100), rounded to two places away from zero; e.g. price 10, quantity 3 and 10 %
        /// discount give 27.00.
        /// </summary>
        public decimal UmsatzNetto
        {
            get
            {
                if (_umsatzNetto == 0)
                {
                    return Math.Round(EinzelpreisNetto * Anzahl * (1 - RabattProzent / 100), 2, MidpointRounding.AwayFromZero);
                }

                return _umsatzNetto;
            }
            set { _umsatzNetto = value; }
        }

        public decimal UmsatzBrutto
        {
            get
            {
                if (_umsatzBrutto == 0)
                {
                    // The computed net value times (1 + VAT/100), rounded with the default
                    // midpoint rule; the example above at 19 % VAT gives 32.13.
                    return Math.Round(EinzelpreisNetto * Anzahl * (1 - RabattProzent / 100) * (1 + MwStProzent / 100), 2);
                }

                return _umsatzBrutto;
            }
            set { _umsatzBrutto = value; }
        }

        /// <summary>
        /// Gross margin is net turnover minus purchase price times quantity; with the example above
        /// and a purchase price of 6 it is 27 − 18 = 9.
        /// </summary>
        public decimal Rohertrag => UmsatzNetto - Einkaufspreis * Anzahl;
        #endregion
    }
}
