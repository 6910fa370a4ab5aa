/*
 * Covers the electronic invoice to the federal government. An ERechnung built in memory is
 * serialized by eRechnungManager.SerializeToString, validated against the ebInterface 4.0 schema,
 * and sent by eRechnungClient.Send to a local test service. Both tests use the same Rechnung()
 * invoice, so the XML that is sent has the same content as the XML that is validated. Send returns
 * the document ID when the invoice is accepted. On refusal it throws InvalidOperationException
 * carrying the service's message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using ErbService;
using WelleNex.Einstellungen;
using WelleNex.Wizard;
using WelleNex.Wizard.eRechnung;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die e-Rechnung an den Bund: das XML (ebInterface 4.0) und die Zustellung an ER>B (Stand-in auf 127.0.0.1).
    /// eRechnungManager.Convert füllt die Rechnung mit MessageBox-Prüfungen (Windows Forms, läuft hier nicht):
    /// der Test füllt sie, wie Convert es aus Rechnung, Kunde und Firmeneinstellungen tut.
    /// </summary>
    public class ERechnungTests
    {
        /// <summary>
        /// Builds a two-line invoice in the shape that Convert produces. Line amounts are net after
        /// reductions: 2 × 100 = 200, less the 10 % reduction on a base of 200, gives 180, and the
        /// second line is 1 × 50 = 50. The tax items follow from these: 20 % of 180 is 36 and 10 %
        /// of 50 is 5. Delivery and recipient share one address object.
        /// </summary>
        private static ERechnung Rechnung()
        {
            var adresse = new EAddress { Salutation = "Firma", Name = "Stadt Wels", Street = "Stadtplatz 1", Town = "Wels", ZIP = "4600", Contact = "Maier",
                                         Country = new ECountry { Country = "Österreich", CountryCode = "AT" } };
            return new ERechnung
            {
                DocumentType = "Invoice", InvoiceCurrency = "EUR", DocumentTitle = "RE-0100", Language = "ger", InvoiceNumber = "RE-0100",
                InvoiceDate = new DateTime(2026, 7, 2), TotalGrossAmount = 276m,
                Delivery = new EDelivery { Date = new DateTime(2026, 7, 1), Address = adresse },
                Biller = new EBiller
                {
                    VATIdentificationNumber = "ATU12345678", InvoiceRecipientsBillerID = "4711",
                    Address = new EAddress { Salutation = "Firma", Name = "Holz GmbH", Street = "Weg 2", Town = "Linz", ZIP = "4020", Email = "office@holz.at",
                                             Country = new ECountry { Country = "Österreich", CountryCode = "AT" } }
                },
                InvoiceRecipient = new EInvoiceRecipient
                {
                    VATIdentificationNumber = "00000000", BillersInvoiceRecipientID = "K-7", OrderReference = new EOrderReference { OrderID = "Z01" }, Address = adresse
                },
                Details = new EDetails
                {
                    HeaderDescription = "Wir verrechnen:", FooterDescription = "Danke.",
                    ItemList = new List<EListLineItem>
                    {
                        new EListLineItem { Description = "Beratung", Quantity = new EQuantity { Unit = "Stk", Quantity = 2 }, UnitPrice = 100, TaxRate = 20,
                                            ReductionAndSurchargeListLineItemDetails = new List<EReduction> { new EReduction { BaseAmount = 200, Percentage = 10 } },
                                            InvoiceRecipientsOrderReference = new EOrderReference { OrderID = "Z01", OrderPositionNumber = "1" }, LineItemAmount = 180 },
                        new EListLineItem { Description = "Buch", Quantity = new EQuantity { Unit = "Stk", Quantity = 1 }, UnitPrice = 50, TaxRate = 10,
                                            InvoiceRecipientsOrderReference = new EOrderReference { OrderID = "Z01", OrderPositionNumber = "2" }, LineItemAmount = 50 }
                    }
                },
                Tax = new ETax { VAT = new List<ETaxItem> { new ETaxItem { TaxedAmount = 180, TaxRate = 20, Amount = 36 }, new ETaxItem { TaxedAmount = 50, TaxRate = 10, Amount = 5 } } },
                PaymentMethod = new EPaymentMethod
                {
                    Type = "eb:UniversalBankTransactionType",
                    BeneficiaryAccount = new BeneficiaryAccount { BIC = "BKAUATWW", IBAN = "AT611904300234573201", BankAccountOwner = "Holz GmbH" }
                },
                PaymentConditions = new EPaymentConditions { DueDate = new DateTime(2026, 7, 16), Comment = "14 Tage netto" }
            };
        }

        [Fact]
        public void XmlEntsprichtDemSchemaEbInterface40()
        {
            // Walks up from the test output folder to the folder holding WelleNex.sln. The schema
            // is then found under shared/reference, next to that solution folder. If no folder up
            // to the root holds the file, Parent becomes null and the loop throws.
            var verzeichnis = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(verzeichnis.FullName, "WelleNex.sln")))
            {
                verzeichnis = verzeichnis.Parent;
            }
            var schemas = new XmlSchemaSet();
            schemas.Add(null, Path.Combine(verzeichnis.FullName, "..", "shared", "reference", "ebInterface-4p0.xsd"));
            var fehler = new List<string>();
            // With schema validation and a handler attached, violations are collected instead of
            // thrown, so one run reports all of them.
            var einstellungen = new XmlReaderSettings { ValidationType = ValidationType.Schema, Schemas = schemas };
            einstellungen.ValidationEventHandler += (sender, args) => fehler.Add(args.Message);

            var xml = eRechnungManager.SerializeToString(Rechnung());
            // Reading through to the end is what makes the reader validate every node.
            using (var reader = XmlReader.Create(new StringReader(xml), einstellungen))
            {
                while (reader.Read())
                {
                }
            }

            Assert.Empty(fehler);
            // The root element must carry the GeneratingSystem attribute with the program name.
            Assert.Contains("eb:GeneratingSystem=\"WelleNex\"", xml);
        }

        [Fact]
        public void ZustellungAnErbLiefertDieDokumentIdOderDieMeldungen()
        {
            Testumgebung.Datenbank();
            var xml = eRechnungManager.SerializeToString(Rechnung());
            // The local service is created with the expected credentials and is disposed when the
            // test ends. Its address goes into the test web-service setting, where the program
            // reads it.
            using (var erb = new ErbStandIn("usp-ws", "geheim"))
            {
                Settings.Instance.ERechnungWebserviceTest = erb.Adresse;

                // The last argument marks this as a test delivery. The service records both the
                // XML and that flag, and both are checked below.
                var id = eRechnungClient.Send(xml, Settings.Instance.ERechnungWebserviceTest, "usp-ws", "geheim", true);

                Assert.Equal("ERB-000001", id);
                Assert.Equal(xml, erb.LetzteRechnung);
                Assert.True(erb.LetzteTest);

                // The delivery date is rewritten from ISO form into day.month.year form. The
                // service rejects it, and its message names the expected format. The test relies
                // on the serializer writing the date in exactly this element form; otherwise the
                // replacement changes nothing and Send would not throw.
                var falschesDatum = xml.Replace("<eb:Date>2026-07-01</eb:Date>", "<eb:Date>1.7.2026</eb:Date>");
                var abgelehnt = Assert.Throws<InvalidOperationException>(() => eRechnungClient.Send(falschesDatum, erb.Adresse, "usp-ws", "geheim", false));
                Assert.Contains("yyyy-MM-dd", abgelehnt.Message);

                // With a wrong password, the refusal message mentions authentication.
                abgelehnt = Assert.Throws<InvalidOperationException>(() => eRechnungClient.Send(xml, erb.Adresse, "usp-ws", "falsch", false));
                Assert.Contains("authentication", abgelehnt.Message);
            }
        }
    }
}
