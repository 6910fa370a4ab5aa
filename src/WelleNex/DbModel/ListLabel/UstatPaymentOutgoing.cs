/*
 * Collects payments made on incoming invoices, maps them into UstatPaymentOutgoing by reflection,
 * and narrows them in memory by customer, distributor, carrier and payment date.
 * CreatePaymentOutgoing runs the query, ConvertToObject builds one object per result row, the
 * filters run one after another on the shrinking list, and an empty outcome is replaced by a
 * single placeholder row. The result is sorted by payment day and then by booking number, both
 * descending.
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
    internal class UstatPaymentOutgoing
    {
        /// <summary>
        /// Each row is one payment with Betrag above 0 whose invoice has a matching invoice type
        /// through the inner join; the aliases must equal property names, since ConvertToObject
        /// maps columns by name.
        /// </summary>
        private static string
            sqlstring = "SELECT DateValue(EingangsrechnungZahlung.Datum) AS Datum, EingangsrechnungZahlung.Konto AS Zahlungsart, EingangsrechnungZahlung.Betrag, EingangsrechnungRechnungsart.Name AS RechnungsArt, EingangsrechnungRechnungsart.Geldverkehr, Eingangsrechnung.Buchungsnummer AS BuchungsNummer, Eingangsrechnung.Rechnungssteller AS RechnungsSteller, Eingangsrechnung.ID_Customer, Eingangsrechnung.ID_Distributor, Eingangsrechnung.ID_Carrier, Eingangsrechnung.Rechnungsnummer AS RechnungsNummer FROM EingangsrechnungZahlung INNER JOIN ((((EingangsrechnungRechnungsart INNER JOIN Eingangsrechnung ON EingangsrechnungRechnungsart.ID = Eingangsrechnung.ID_EingangsrechnungRechnungsart) LEFT JOIN Customer  ON Eingangsrechnung.ID_Customer = Customer.ID) LEFT JOIN Carrier ON Eingangsrechnung.ID_Carrier = Carrier.ID) LEFT JOIN Distributor ON Eingangsrechnung.ID_Distributor = Distributor.ID)  ON EingangsrechnungZahlung.ID_Eingangsrechnung = Eingangsrechnung.ID WHERE (((EingangsrechnungZahlung.Betrag)>0));";

        internal static List<UstatPaymentOutgoing> CreatePaymentOutgoing(DateTime? von, DateTime? bis, TableDescription.Customer customer,
                                                                         TableDescription.Distributor distributor, TableDescription.Carrier carrier,
                                                                         PrintViewPrintType type)
        {
            var viewPaymentCopy = new List<UstatPaymentOutgoing>();
            var reVal = new List<UstatPaymentOutgoing>();
            // Any other print type skips the query, so only the placeholder row is returned.
            if (type == PrintViewPrintType.ZahlungenAusgaenge)
            {
                var dt = DalBase.SQL_select_DataTable(sqlstring);
                viewPaymentCopy = ConvertToObject(dt);
                // The party filters stack: passing both a customer and a carrier keeps only
                // payments whose invoice carries both IDs.
                if (customer != null)
                {
                    // An invoice with no customer reads as ID_Customer 0 after mapping, so it
                    // passes this filter only for a customer whose ID is 0; the distributor and
                    // carrier filters behave the same way.
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Customer == customer.ID).ToList();
                }
                if (distributor != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Distributor == distributor.ID).ToList();
                }
                if (carrier != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.ID_Carrier == carrier.ID).ToList();
                }
                // This filter applies only when both bounds are given and is inclusive; Datum
                // holds only the day of the payment because of DateValue.
                if (von != null && bis != null)
                {
                    viewPaymentCopy = viewPaymentCopy.Where(w => w.Datum >= von && w.Datum <= bis).ToList();
                }
                reVal = viewPaymentCopy;
            }
            // Keeps the report from being empty with a zero-amount row dated today and fixed field
            // values, the no-data text going into RechnungsSteller.
            if (reVal.Count() == 0)
            {
                reVal.Add(new UstatPaymentOutgoing
                    {
                        ID_Customer = 0,
                        ID_Carrier = 0,
                        ID_Distributor = 0,
                        Datum = DateTime.Today,
                        Zahlungsart = "Bar",
                        Betrag = 0,
                        RechnungsArt = "Rechnung",
                        Geldverkehr = 1,
                        BuchungsNummer = "",
                        RechnungsSteller = "keine Daten gefunden",
                        RechnungsNummer = ""
                    });
            }
            // BuchungsNummer is compared as text, so on the same day "9" comes before "10" in this
            // descending order.
            return
                reVal.OrderByDescending(o => o.Datum).ThenByDescending(o => o.BuchungsNummer).
                    ToList();
        }

        private static List<UstatPaymentOutgoing> ConvertToObject(DataTable dt)
        {
            var collection = new List<UstatPaymentOutgoing>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatPaymentOutgoing();
                foreach (DataColumn column in dt.Columns)
                {
                    // The lookup is by exact, case-sensitive column name; a column without a
                    // property is skipped.
                    PropertyInfo propInfo = typeof (UstatPaymentOutgoing).GetProperty(column.ColumnName);
                    if (propInfo != null)
                    {
                        // A DBNull leaves the default, such as 0 for a missing ID_Distributor or
                        // null for a missing RechnungsNummer.
                        if (row[column] != DBNull.Value)
                        {
                            Type t = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;

                            // Converts the value to the property type, for example an Int16 or
                            // Double column into int or Decimal; a failed conversion throws and
                            // the call returns no list.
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
        public int ID_Distributor { get; set; }
        public int ID_Carrier { get; set; }
        public DateTime Datum { get; set; }
        public string Zahlungsart { get; set; }
        public Decimal Betrag { get; set; }
        public string RechnungsArt { get; set; }
        /// <summary>
        /// Copied from the invoice type's Geldverkehr column; the placeholder row sets it to 1.
        /// </summary>
        public int Geldverkehr { get; set; }
        public string BuchungsNummer { get; set; }
        public string RechnungsSteller { get; set; }
        public string RechnungsNummer { get; set; }

        #endregion
    }
}
