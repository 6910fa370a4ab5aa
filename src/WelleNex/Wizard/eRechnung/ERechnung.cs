/*
 * These types are the object tree that XmlSerializer turns into invoice XML and back. ERechnung is
 * the root and holds the party, delivery, line-item, tax and payment objects as child elements.
 * The Order values on the elements fix the order in which they are written. Each optional date is
 * a DateTime? marked XmlIgnore; the serializer sees only a paired text property, which goes
 * through ERechnungDatum. A null date therefore becomes a null string, and no element is written.
 * The namespace constants on ERechnung are used by the XmlType and attribute declarations of every
 * serialized type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WelleNex.Wizard.eRechnung
{
    // Die e-Rechnung an den Bund im Format ebInterface 4.0 (http://www.ebinterface.at/schema/4p0/), wie sie
    // eRechnungManager.Convert füllt und XmlSerializer schreibt. Elementnamen und -reihenfolge folgen dem Schema; die
    // globalen Attribute des Schemas (GeneratingSystem, CountryCode, Unit, ...) stehen wie die Elemente im Namensraum eb;
    // Datumsangaben werden als xs:date (yyyy-MM-dd) geschrieben, fehlende Angaben (null) weggelassen.

    #region Rechnung

    /// <summary>
    /// Wurzelelement eb:Invoice.
    /// </summary>
    [XmlRoot("Invoice", Namespace = ERechnung.Namensraum)]
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class ERechnung
    {
        /// <summary>
        /// This is a const because attribute arguments such as XmlType(Namespace = ...) must be
        /// compile-time constants.
        /// </summary>
        public const string Namensraum = "http://www.ebinterface.at/schema/4p0/";
        public const string XsiNamensraum = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// A new instance starts with GeneratingSystem set and the eb and xsi prefixes registered.
        /// The serializer then writes these prefixes instead of making up its own.
        /// </summary>
        public ERechnung()
        {
            GeneratingSystem = "WelleNex";
            Xmlns = new XmlSerializerNamespaces();
            Xmlns.Add("eb", Namensraum);
            Xmlns.Add("xsi", XsiNamensraum);
        }

        /// <summary>
        /// Präfixe eb und xsi (eb wird auch im xsi:type der Zahlungsart verwendet).
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns { get; set; }

        /// <summary>
        /// Form Qualified together with the namespace makes the serializer write this as a prefixed
        /// attribute (eb:GeneratingSystem) rather than a bare one. The other attributes on the root
        /// follow the same pattern.
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string GeneratingSystem { get; set; }

        /// <summary>
        /// "Invoice" oder "CreditMemo".
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string DocumentType { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string InvoiceCurrency { get; set; }

        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string DocumentTitle { get; set; }

        /// <summary>
        /// Sprache nach ISO 639-2, z.B. "ger".
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string Language { get; set; }

        [XmlElement(Order = 1)]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// XmlIgnore hides the nullable DateTime from the serializer, which cannot leave out a null
        /// DateTime? element. Only the text property below is written or read.
        /// </summary>
        [XmlIgnore]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Writing turns the date into text, or into null when there is no date, so the element is
        /// omitted. Reading text that does not match the format sets InvoiceDate to null instead of
        /// throwing.
        /// </summary>
        [XmlElement("InvoiceDate", Order = 2)]
        public string InvoiceDateText
        {
            get { return ERechnungDatum.Schreiben(InvoiceDate); }
            set { InvoiceDate = ERechnungDatum.Lesen(value); }
        }

        [XmlElement(Order = 3)]
        public EDelivery Delivery { get; set; }

        [XmlElement(Order = 4)]
        public EBiller Biller { get; set; }

        [XmlElement(Order = 5)]
        public EInvoiceRecipient InvoiceRecipient { get; set; }

        [XmlElement(Order = 6)]
        public EDetails Details { get; set; }

        [XmlElement(Order = 7)]
        public ETax Tax { get; set; }

        /// <summary>
        /// This is a non-nullable decimal, so the element is always written, as 0 when never set.
        /// The serializer writes decimals in invariant form, for example 12.5.
        /// </summary>
        [XmlElement(Order = 8)]
        public decimal TotalGrossAmount { get; set; }

        /// <summary>
        /// Order values only need to rise. The step from 8 to 10 leaves no gap element in the
        /// output.
        /// </summary>
        [XmlElement(Order = 10)]
        public EPaymentMethod PaymentMethod { get; set; }

        [XmlElement(Order = 11)]
        public EPaymentConditions PaymentConditions { get; set; }
    }

    #endregion

    #region Beteiligte

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EBiller
    {
        [XmlElement(Order = 1)]
        public string VATIdentificationNumber { get; set; }

        /// <summary>
        /// Die Lieferantennummer des Rechnungsstellers beim Empfänger.
        /// </summary>
        [XmlElement(Order = 2)]
        public string InvoiceRecipientsBillerID { get; set; }

        [XmlElement(Order = 3)]
        public EAddress Address { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EInvoiceRecipient
    {
        [XmlElement(Order = 1)]
        public string VATIdentificationNumber { get; set; }

        /// <summary>
        /// Die Kundennummer des Empfängers beim Rechnungssteller.
        /// </summary>
        [XmlElement(Order = 2)]
        public string BillersInvoiceRecipientID { get; set; }

        /// <summary>
        /// Die Auftragsreferenz des Bundes (Bestellnummer bzw. Einkäufergruppe).
        /// </summary>
        [XmlElement(Order = 3)]
        public EOrderReference OrderReference { get; set; }

        [XmlElement(Order = 4)]
        public EAddress Address { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EAddress
    {
        [XmlElement(Order = 1)]
        public string Salutation { get; set; }

        [XmlElement(Order = 2)]
        public string Name { get; set; }

        [XmlElement(Order = 3)]
        public string Street { get; set; }

        [XmlElement(Order = 4)]
        public string Town { get; set; }

        [XmlElement(Order = 5)]
        public string ZIP { get; set; }

        /// <summary>
        /// This is written as a nested element: the country name as text and the code as a
        /// qualified attribute, as ECountry defines.
        /// </summary>
        [XmlElement(Order = 6)]
        public ECountry Country { get; set; }

        [XmlElement(Order = 7)]
        public string Phone { get; set; }

        [XmlElement(Order = 8)]
        public string Email { get; set; }

        [XmlElement(Order = 9)]
        public string Contact { get; set; }
    }

    /// <summary>
    /// eb:Country: der Name als Text, der Ländercode (ISO 3166-1, z.B. AT) als Attribut.
    /// </summary>
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class ECountry
    {
        /// <summary>
        /// Because this is qualified, the code is written as eb:CountryCode on the Country element.
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string CountryCode { get; set; }

        /// <summary>
        /// XmlText puts the country name directly into the element content, next to the CountryCode
        /// attribute.
        /// </summary>
        [XmlText]
        public string Country { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EDelivery
    {
        /// <summary>
        /// DataType "date" writes only the date part, with no time. The property is not nullable,
        /// so an unset delivery still writes the default DateTime value.
        /// </summary>
        [XmlElement(Order = 1, DataType = "date")]
        public DateTime Date { get; set; }

        [XmlElement(Order = 2)]
        public EAddress Address { get; set; }
    }

    #endregion

    #region Positionen

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EDetails
    {
        [XmlElement(Order = 1)]
        public string HeaderDescription { get; set; }

        /// <summary>
        /// ItemList becomes a wrapper element with one ListLineItem child per entry. A null list
        /// leaves the wrapper out; an empty list writes an empty ItemList element.
        /// </summary>
        [XmlArray("ItemList", Order = 2)]
        [XmlArrayItem("ListLineItem")]
        public List<EListLineItem> ItemList { get; set; }

        [XmlElement(Order = 3)]
        public string FooterDescription { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EListLineItem
    {
        [XmlElement(Order = 1)]
        public string Description { get; set; }

        [XmlElement(Order = 2)]
        public EQuantity Quantity { get; set; }

        [XmlElement(Order = 3)]
        public decimal UnitPrice { get; set; }

        [XmlElement(Order = 4)]
        public decimal TaxRate { get; set; }

        /// <summary>
        /// Positionsrabatt (eb:ReductionListLineItem), nur wenn die Position einen hat.
        /// </summary>
        [XmlArray("ReductionAndSurchargeListLineItemDetails", Order = 5)]
        [XmlArrayItem("ReductionListLineItem")]
        public List<EReduction> ReductionAndSurchargeListLineItemDetails { get; set; }

        /// <summary>
        /// This reuses EOrderReference, so the element takes its name from this property, not from
        /// the type.
        /// </summary>
        [XmlElement(Order = 6)]
        public EOrderReference InvoiceRecipientsOrderReference { get; set; }

        [XmlElement(Order = 7)]
        public decimal LineItemAmount { get; set; }
    }

    /// <summary>
    /// eb:Quantity: die Menge als Text, die Einheit als Attribut.
    /// </summary>
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EQuantity
    {
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = ERechnung.Namensraum)]
        public string Unit { get; set; }

        /// <summary>
        /// The quantity is element text in invariant form, for example 2.5 for two and a half
        /// units. The unit is kept beside it in the attribute.
        /// </summary>
        [XmlText]
        public decimal Quantity { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EReduction
    {
        [XmlElement(Order = 1)]
        public decimal BaseAmount { get; set; }

        [XmlElement(Order = 2)]
        public decimal Percentage { get; set; }
    }

    /// <summary>
    /// Auftragsreferenz der Rechnung (eb:OrderReference) bzw. einer Position (eb:InvoiceRecipientsOrderReference).
    /// </summary>
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EOrderReference
    {
        [XmlElement(Order = 1)]
        public string OrderID { get; set; }

        [XmlIgnore]
        public DateTime? ReferenceDate { get; set; }

        /// <summary>
        /// This works like InvoiceDateText: a missing or unparsable reference date is left out when
        /// writing and read back as null.
        /// </summary>
        [XmlElement("ReferenceDate", Order = 2)]
        public string ReferenceDateText
        {
            get { return ERechnungDatum.Schreiben(ReferenceDate); }
            set { ReferenceDate = ERechnungDatum.Lesen(value); }
        }

        [XmlElement(Order = 3)]
        public string OrderPositionNumber { get; set; }
    }

    #endregion

    #region Steuer und Zahlung

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class ETax
    {
        /// <summary>
        /// VAT is the only member, so it needs no Order. Each rate becomes an Item element inside a
        /// VAT wrapper.
        /// </summary>
        [XmlArray("VAT")]
        [XmlArrayItem("Item")]
        public List<ETaxItem> VAT { get; set; }
    }

    /// <summary>
    /// Die Umsatzsteuer eines Steuersatzes.
    /// </summary>
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class ETaxItem
    {
        [XmlElement(Order = 1)]
        public decimal TaxedAmount { get; set; }

        [XmlElement(Order = 2)]
        public decimal TaxRate { get; set; }

        [XmlElement(Order = 3)]
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// eb:PaymentMethod; die Art steht in xsi:type (z.B. "eb:UniversalBankTransactionType").
    /// </summary>
    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EPaymentMethod
    {
        /// <summary>
        /// The xsi namespace plus the name "type" produce xsi:type. The value is plain text that is
        /// not checked. Its prefix only resolves because the ERechnung constructor registers eb.
        /// </summary>
        [XmlAttribute("type", Namespace = ERechnung.XsiNamensraum)]
        public string Type { get; set; }

        [XmlElement(Order = 1)]
        public BeneficiaryAccount BeneficiaryAccount { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class BeneficiaryAccount
    {
        [XmlElement(Order = 1)]
        public string BIC { get; set; }

        [XmlElement(Order = 2)]
        public string IBAN { get; set; }

        [XmlElement(Order = 3)]
        public string BankAccountOwner { get; set; }
    }

    [XmlType(Namespace = ERechnung.Namensraum)]
    public class EPaymentConditions
    {
        [XmlIgnore]
        public DateTime? DueDate { get; set; }

        [XmlElement("DueDate", Order = 1)]
        public string DueDateText
        {
            // A null DueDate gives null text, so no DueDate element is written and only Comment
            // may appear.
            get { return ERechnungDatum.Schreiben(DueDate); }
            set { DueDate = ERechnungDatum.Lesen(value); }
        }

        [XmlElement(Order = 2)]
        public string Comment { get; set; }
    }

    #endregion

    #region Datum

    /// <summary>
    /// xs:date der e-Rechnung (yyyy-MM-dd).
    /// </summary>
    internal static class ERechnungDatum
    {
        /// <summary>
        /// This one format is used for both writing and reading, so every date the serializer
        /// writes can be read back by Lesen.
        /// </summary>
        private const string Format = "yyyy-MM-dd";

        /// <summary>
        /// The invariant culture keeps Gregorian years and ASCII digits whatever the current
        /// culture is. A missing value gives null, which makes the serializer skip the element.
        /// </summary>
        public static string Schreiben(DateTime? datum)
        {
            return datum.HasValue ? datum.Value.ToString(Format, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Used by the text setters while XML is being read.
        /// </summary>
        public static DateTime? Lesen(string text)
        {
            DateTime datum;
            // TryParseExact returns false for null, empty or differently formatted text, including
            // text with a time part. Each of these gives null instead of an exception, so the date
            // counts as missing.
            return DateTime.TryParseExact(text, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out datum)
                       ? datum
                       : (DateTime?)null;
        }
    }

    #endregion
}
