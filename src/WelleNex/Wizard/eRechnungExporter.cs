/*
 * Turns a program document (an invoice or a credit memo) into an ERechnung object tree and writes
 * it as XML to a file, sends it to a web service, or both. ExportXML is the entry point. It calls
 * Convert, which fills the header, biller, delivery, recipient, tax and payment data and calls
 * CreateItemsList and CreateVATList for the positions and VAT splits. Every failed check shows a
 * message box and returns null, and ExportXML turns that null into false. The XML comes from
 * XmlSerializer over the object's runtime type, and one static RichTextBox is reused to turn RTF
 * text fields into plain text.
 */
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard.eRechnung;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using WelleNex.ExceptionHandler;
using WelleNex.Einstellungen;

namespace WelleNex.Wizard
{
    //https://www.erechnungskoordinator.gv.at/xmlvalidierung/html/invoice.html
    public static class eRechnungManager
    {
        /// <summary>
        /// Shared by every call to Convert, which assigns RTF to Rtf and then reads Text to drop
        /// the formatting. Each assignment replaces the previous content, so each read of Text must
        /// come right after its own assignment.
        /// </summary>
        public static RichTextBox rtBox = new RichTextBox();

        /// <summary>
        /// Returns true once the requested actions have finished: after writing the file when only
        /// toFile is set, or after Send returns when send is set. It returns false for any failed
        /// conversion, for a rejected or failed send, or when neither flag is set. The path is used
        /// only when toFile is true.
        /// </summary>
        public static bool ExportXML(Dokument invoice, bool toFile, bool send, bool test, String username, String pass, String path)
        {
            try
            {
                // Convert has already shown a specific message before returning null, so none is
                // shown here.
                ERechnung eInvoice = Convert(invoice);
                if (eInvoice == null) return false;
                if (toFile)
                {
                    SerializeToFile(eInvoice, path);
                    // An export that only writes a file ends here. With send also set, the same
                    // object is serialized again as a string below.
                    if (!send) return true;
                }
                if (send)
                {
                    var xml = SerializeToString(eInvoice);
                    // The test flag picks which of the two endpoints stored in Settings receives
                    // the XML.
                    eRechnungClient.Send(xml, test ? Settings.Instance.ERechnungWebserviceTest : Settings.Instance.ERechnungWebservice, username, pass, false);
                    return true;
                }
                // Reached only when both toFile and send are false.
                return false;
            }
            catch (InvalidOperationException ex) when (ex.Message.StartsWith("ER>B"))
            {
                // ER>B hat die Rechnung abgelehnt: seine Meldungen zeigen
                Logger.Warning(ex.Message);
                // Only InvalidOperationExceptions whose message begins with that prefix come here,
                // and the user sees their raw text. Every other exception falls through to the
                // general handler below.
                MessageBox.Show(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged. The user gets a generic localized text rather
                // than the exception message.
                Logger.Error("eRechnung couldn't be created error: " + ex.StackTrace);
                MessageBox.Show(Strings.ERECHNUNG_KONNTE_NICHT_ERSTELLT_WERDEN_BITTE_SUPPORT_KONTAKTIEREN);
                return false;
            }
        }

        /// <summary>
        /// Builds one line item per document position, in document order. It returns null when the
        /// document carries totals-level discounts, surcharges or shipping, when there are no
        /// positions, or when any position lacks a unit, position number or description. Convert
        /// treats every null the same way and shows its own message after the specific one shown
        /// here.
        /// </summary>
        private static List<EListLineItem> CreateItemsList(Dokument document)
        {
            var positions = document.Positionen;

            // Any nonzero value blocks the export, negative ones included. The user must enter
            // these amounts as separate positions instead.
            if (document.RabattNetto != 0 || document.RabattProzent != 0 || document.VersandkostenNetto != 0 || document.ZuschlagNetto != 0 || document.ZuschlagProzent != 0)
            {
                MessageBox.Show("Die eRechnung akzeptiert weder:\r\n.) Gesamtrechnungs-Rabatte,\r\n.) Ab-/Zuschläge,\r\n.) Versandkosten. \r\nBitte tragen Sie diese wenn dann als sperate Position ein");
                return null;

            }

            // An empty position list also returns null, so Convert's "at least one position"
            // message covers this case.
            if (positions.Count <= 0) return null;

            List<EListLineItem> eItemList = new List<EListLineItem>();

            foreach (DokumentPosition item in positions)
            {
                EListLineItem eItem = new EListLineItem();
                eItem.Quantity = new EQuantity();
                // The unit is trimmed, so the check below also rejects a unit made only of spaces,
                // and the value written out has no padding.
                eItem.Quantity.Unit = item.Einheit.Trim();

                if (String.IsNullOrWhiteSpace(eItem.Quantity.Unit))
                {
                    MessageBox.Show(Strings.BITTE_GEBEN_SIE_FUER_ALLE_ARTIKEL_EINE_EINHEIT_AN);
                    return null;
                }

                // Quantity, unit price and tax rate keep four decimals, while the line amount
                // keeps two. AwayFromZero rounds midpoints up in size: for example, a net sum of
                // 0.125 becomes 0.13, where the default to-even rounding would give 0.12.
                eItem.Quantity.Quantity = Math.Round(item.Menge, 4, MidpointRounding.AwayFromZero);
                eItem.UnitPrice = Math.Round(item.EinzelpreisNetto, 4, MidpointRounding.AwayFromZero);
                eItem.TaxRate = Math.Round(item.MwStProzent, 4, MidpointRounding.AwayFromZero);
                eItem.LineItemAmount = Math.Round(item.SummeNetto, 2, MidpointRounding.AwayFromZero);

                eItem.InvoiceRecipientsOrderReference = new EOrderReference();
                // Every line carries the document's ReferenzText as its order ID, the same value
                // that Convert later checks against the order-reference formats for the recipient.
                eItem.InvoiceRecipientsOrderReference.OrderID = document.ReferenzText.Trim();
                eItem.InvoiceRecipientsOrderReference.OrderPositionNumber = item.PosNummer.Trim();
                if (String.IsNullOrWhiteSpace(eItem.InvoiceRecipientsOrderReference.OrderPositionNumber))
                {
                    MessageBox.Show(Strings.ES_WURDE_KEINE_POSITIONSNUMMER_VERGEBEN_BITTE_SUPPORT);
                    return null;
                }
                eItem.InvoiceRecipientsOrderReference.ReferenceDate = null;

                // Only a positive percentage discount creates a reduction entry. The base amount
                // is rebuilt as the discounted net plus the discount: for example, SummeNetto 90
                // and SummeRabatt 10 give BaseAmount 100 with a Percentage of 10.
                if (item.RabattProzent > 0)
                {
                    eItem.ReductionAndSurchargeListLineItemDetails = new List<EReduction>()
                    {
                        new EReduction()
                        {
                            BaseAmount = Math.Round(item.SummeRabatt + item.SummeNetto, 2, MidpointRounding.AwayFromZero),
                            Percentage = Math.Round(item.RabattProzent, 2, MidpointRounding.AwayFromZero)
                        }
                    };
                }


                // Unlike the other text fields, the description is not trimmed, so leading or
                // trailing spaces are kept in the output.
                eItem.Description = item.Artikelname;
                if (String.IsNullOrWhiteSpace(eItem.Description))
                {
                    MessageBox.Show(Strings.BITTE_FUER_ALLE_ARTIKEL_EINE_BESCHREIBUNG);
                    return null;
                }

                eItemList.Add(eItem);
            }

            return eItemList;
        }

        /// <summary>
        /// Builds the full invoice object and checks its required fields in a fixed order. The
        /// first missing or malformed value shows one message and returns null, and the partly
        /// built object is dropped. Moving a check changes which message the user sees first,
        /// because only that one is shown.
        /// </summary>
        private static ERechnung Convert(Dokument document)
        {
            if (document.ID_Customer <= 0)
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EINEN_KUNDEN_AUS_DER_DATENBANK);
                return null;
            }
            ERechnung eInvoice = new ERechnung();
            // Only invoice and credit memo subclasses get a type. Any other document subclass gets
            // an empty string and stops at the next check.
            eInvoice.DocumentType = (document is DokumentRechnung) ? "Invoice" : (document is DokumentGutschrift) ? "CreditMemo" : String.Empty;

            if (String.IsNullOrWhiteSpace(eInvoice.DocumentType))
            {
                MessageBox.Show(Strings.DOKUMENT_TYP_FEHLT_BITTE_SUPPORT);
                return null;
            }

            // The euro sign is mapped to its three-letter code. Any other currency value passes
            // through trimmed, and an empty one stops the export.
            eInvoice.InvoiceCurrency = document.CurCode == "€" ? "EUR" : document.CurCode.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceCurrency))
            {
                MessageBox.Show(Strings.ERECHNUNG_WAEHRUNG_WURDE_NICHT_ERKANNT);
                return null;
            }
            // Betreff serves both as the untrimmed title and as the trimmed invoice number below.
            eInvoice.DocumentTitle = document.Betreff.Value;
            eInvoice.Language = "ger";

            eInvoice.InvoiceNumber = document.Betreff.Value.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceNumber))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_EINEN_BETREFF_FUER_DAS_DOKUMENT_EIN);
                return null;
            }

            // The invoice number may contain only ASCII letters, digits, underscore and hyphen.
            // For example, "RE-17_A" passes, but "RE 17", "RE/17" or any umlaut fails.
            if (!Regex.IsMatch(eInvoice.InvoiceNumber, @"^[A-Za-z0-9_-]+$"))
            {
                MessageBox.Show(Strings.BETREFF_UNZULAESSIGE_ZEICHEN_ERECHNUNG);
                return null;
            }

            // The gross total comes from the document's stored sum and is not recomputed from the
            // line items.
            eInvoice.TotalGrossAmount = Math.Round(document.SummeBrutto, 2, MidpointRounding.AwayFromZero);

            eInvoice.InvoiceDate = document.Datum;

            eInvoice.Biller = new EBiller();
            eInvoice.Biller.Address = new EAddress();
            eInvoice.Biller.Address.Contact = Settings.Instance.Firma;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Contact))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENNAMEN);
                return null;
            }
            eInvoice.Biller.Address.Country = new ECountry();
            eInvoice.Biller.Address.Country.Country = Settings.Instance.FirmenLand;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Country.Country))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_LAND_DER_FIRMA);
                return null;
            }
            // Only these three country names map to a code. Any other country setting stops the
            // export here, even though the name check above passed.
            eInvoice.Biller.Address.Country.CountryCode = Settings.Instance.FirmenLand == "Österreich" ? "AT" : Settings.Instance.FirmenLand == "Deutschland" ? "DE" : Settings.Instance.FirmenLand == "Schweiz" ? "CH" : "";
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Country.CountryCode))
            {
                MessageBox.Show(Strings.FIRMENEINSTELLUNGEN_LAND_IST_NICHT_ERECHNUNG);
                return null;
            }

            eInvoice.Biller.Address.Email = Settings.Instance.FirmenEmail;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Email))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_EMAIL);
                return null;
            }
            // Firma fills both Contact and Name, so this check can only fail when the earlier
            // Contact check would already have failed.
            eInvoice.Biller.Address.Name = Settings.Instance.Firma;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Name))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENNAMEN);
                return null;
            }
            eInvoice.Biller.Address.Salutation = Settings.Instance.FirmenAnrede; ;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Salutation))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ANREDE);
                return null;
            }
            eInvoice.Biller.Address.Street = Settings.Instance.FirmenAdresse;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Street))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_FIRMENADRESSE);
                return null;
            }
            eInvoice.Biller.Address.Town = Settings.Instance.FirmenOrt;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.Town))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_ORT);
                return null;
            }
            eInvoice.Biller.Address.ZIP = Settings.Instance.FirmenPlz;
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.Address.ZIP))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_PLZ);
                return null;
            }
            // The biller ID is the supplier number stored on the customer record, not a company
            // setting.
            eInvoice.Biller.InvoiceRecipientsBillerID = document.Customer.MeineLieferantenNummer.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Biller.InvoiceRecipientsBillerID))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IHRE_LIEFERANTENNUMMER_BEIM_KUNDEN_EIN);
                return null;
            }
            // The VAT ID is optional for the biller and stays unset when the setting is empty.
            if (!String.IsNullOrEmpty(Settings.Instance.FirmenUidNummer))
                eInvoice.Biller.VATIdentificationNumber = Settings.Instance.FirmenUidNummer;


            eInvoice.Delivery = new EDelivery();

            if (String.IsNullOrEmpty(document.Leistungszeitraum))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_EIN_LIEFERDATUM_BEIM_LEISTUNGSZEITRAUM_EIN);
                return null;
            }

            DateTime delDate;
            // Leistungszeitraum must hold exactly one date in year-month-day form with hyphens. A
            // date range, or a date written with dots or in another order, is rejected.
            bool resultDelivery = DateTime.TryParseExact(document.Leistungszeitraum.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out delDate);

            if (resultDelivery)
                eInvoice.Delivery.Date = delDate;
            else
            {
                MessageBox.Show(Strings.DAS_LIEFERDATUM_MUSS_IM_FORMTA_YYYY_MM_DD_GESCHRIEBEN_WERDEN);
                return null;
            }

            eInvoice.Delivery.Address = new EAddress();
            // The contact person is not checked and may be empty.
            eInvoice.Delivery.Address.Contact = document.KontaktPerson.Trim();
            eInvoice.Delivery.Address.Country = new ECountry();
            // The delivery country is fixed here and does not come from the customer data. The
            // recipient address below is set the same way.
            eInvoice.Delivery.Address.Country.Country = "Österreich";
            eInvoice.Delivery.Address.Country.CountryCode = "AT";
            eInvoice.Delivery.Address.Name = document.KundeName.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Delivery.Address.Name))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_NAMEN_DES_RECHNUNGSEMPFAENGERS_AN);
                return null;
            }
            eInvoice.Delivery.Address.Salutation = document.KundeAnrede.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Delivery.Address.Salutation))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DIE_ANREDE_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.Delivery.Address.Street = document.KundeAdresse.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Delivery.Address.Street))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_STRASSENNAMEN_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.Delivery.Address.Town = document.KundeOrt.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Delivery.Address.Town))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_ORT_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.Delivery.Address.ZIP = document.KundePLZ.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.Delivery.Address.ZIP))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DIE_PLZ_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }

            eInvoice.Details = new EDetails();

            // The item list is built only after every delivery check has passed. Any null from
            // CreateItemsList leads to the same generic message.
            eInvoice.Details.ItemList = CreateItemsList(document);
            if (eInvoice.Details.ItemList == null)
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_ZUMINDEST_EINE_POSITION_IN_IHR_DOKUMENT_EIN);
                return null;
            }


            eInvoice.InvoiceRecipient = new EInvoiceRecipient();
            eInvoice.InvoiceRecipient.Address = new EAddress();
            eInvoice.InvoiceRecipient.Address.Contact = document.KontaktPerson.Trim();
            eInvoice.InvoiceRecipient.Address.Country = new ECountry();
            eInvoice.InvoiceRecipient.Address.Country.Country = "Österreich";
            eInvoice.InvoiceRecipient.Address.Country.CountryCode = "AT";

            // The recipient's email and phone are taken from the customer record without a check
            // and may be empty.
            eInvoice.InvoiceRecipient.Address.Email = document.Customer.Email.Trim();

            eInvoice.InvoiceRecipient.Address.Name = document.KundeName.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.Address.Name))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_NAMEN_DES_RECHNUNGSEMPFAENGERS_AN);
                return null;
            }
            eInvoice.InvoiceRecipient.Address.Street = document.KundeAdresse.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.Address.Street))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_STRASSENNAMEN_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.InvoiceRecipient.Address.Phone = document.Customer.TelefonFirma.Trim();
            eInvoice.InvoiceRecipient.Address.Salutation = document.KundeAnrede.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.Address.Salutation))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DIE_ANREDE_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.InvoiceRecipient.Address.Town = document.KundeOrt.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.Address.Town))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DEN_ORT_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            eInvoice.InvoiceRecipient.Address.ZIP = document.KundePLZ.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.Address.ZIP))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_DIE_PLZ_DES_RECHNUNGSEMPFAENGERS_EIN);
                return null;
            }
            // The recipient ID is the document's customer number, trimmed.
            eInvoice.InvoiceRecipient.BillersInvoiceRecipientID = document.KundeNummer.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.BillersInvoiceRecipientID))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IHRE_LIEFERANTENNUMMER_BEIM_KUNDEN_EIN);
                return null;
            }

            eInvoice.InvoiceRecipient.OrderReference = new EOrderReference();
            eInvoice.InvoiceRecipient.OrderReference.OrderID = document.ReferenzText.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.InvoiceRecipient.OrderReference.OrderID))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_DIE_BESTELLREFERENZ_IM_FELD_REFERENZ_EIN);
                return null;
            }

            // Four shapes are accepted: exactly three letters or digits ("AB1"), exactly ten
            // digits, ten digits followed by a colon and three letters or digits, or three letters
            // or digits followed by a colon and any non-empty text ("AB1:Order 5"). Anything else,
            // including an empty part after the colon, is rejected.
            if (!Regex.IsMatch(eInvoice.InvoiceRecipient.OrderReference.OrderID, @"^[A-Za-z0-9]{3}$")
                && !Regex.IsMatch(eInvoice.InvoiceRecipient.OrderReference.OrderID, @"^[0-9]{10}$")
                && !Regex.IsMatch(eInvoice.InvoiceRecipient.OrderReference.OrderID, @"^[0-9]{10}[:][A-Za-z0-9]{3}$")
                && !Regex.IsMatch(eInvoice.InvoiceRecipient.OrderReference.OrderID, @"^[A-Za-z0-9]{3}[:].+$"))
            {
                MessageBox.Show(Strings.BESTELLREFERENZ_HAT_NICHT_DAS_RICHTIGE_FORMAT);
                return null;
            }

            // A missing customer UID is replaced by the fixed value shown instead of stopping the
            // export.
            eInvoice.InvoiceRecipient.VATIdentificationNumber = String.IsNullOrEmpty(document.UID) ? "00000000" : document.UID.Trim();

            eInvoice.Tax = new ETax();
            // A null result means the document has no positive VAT total.
            eInvoice.Tax.VAT = CreateVATList(document);
            if (eInvoice.Tax.VAT == null)
            {
                MessageBox.Show(Strings.RECHNUNG_BESITZT_KEINE_MWSTINFORMATIONEN);
                return null;
            }

            eInvoice.PaymentConditions = new EPaymentConditions();

            // Invoices are checked on their due date and credit memos on their document date. Only
            // the date part is compared, so today passes and yesterday fails.
            if (((document is DokumentRechnung ? document.FaelligkeitsDatum.Value : document.Datum.Value).Date < DateTime.Today.Date))
            {
                MessageBox.Show(Strings.DAS_FAELLIGKEITSDATUM_DARF_NICHT_VOR_DEM_HEUTIGEN_DATUM_LIEGEN);
                return null;
            }
            // The due date is taken with the same rule used in the check above, so the value
            // written out is the one that was validated.
            eInvoice.PaymentConditions.DueDate = document is DokumentRechnung ? document.FaelligkeitsDatum : document.Datum;

            eInvoice.PaymentMethod = new EPaymentMethod();
            eInvoice.PaymentMethod.BeneficiaryAccount = new WelleNex.Wizard.eRechnung.BeneficiaryAccount();
            eInvoice.PaymentMethod.BeneficiaryAccount.BankAccountOwner = Settings.Instance.FirmenKontoInhaber;
            if (String.IsNullOrWhiteSpace(eInvoice.PaymentMethod.BeneficiaryAccount.BankAccountOwner))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_DEN_KONTOINHABER_EIN);
                return null;
            }

            eInvoice.PaymentMethod.BeneficiaryAccount.BIC = Settings.Instance.FirmenBic;
            if (String.IsNullOrWhiteSpace(eInvoice.PaymentMethod.BeneficiaryAccount.BIC))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_DEN_KONTOINHABER_EIN);
                return null;
            }
            eInvoice.PaymentMethod.BeneficiaryAccount.IBAN = Settings.Instance.FirmenIban;
            if (String.IsNullOrWhiteSpace(eInvoice.PaymentMethod.BeneficiaryAccount.IBAN))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_IN_DEN_FIRMENEINSTELLUNGEN_IHRE_IBAN_EIN);
                return null;
            }
            // The XML type name for the payment method is written verbatim.
            eInvoice.PaymentMethod.Type = "eb:UniversalBankTransactionType";

            // Each text field is pushed through the shared RichTextBox to get plain text. If a
            // value is not valid RTF, the Rtf setter throws an ArgumentException, which
            // ExportXML's general handler catches.
            rtBox.Rtf = document.Vortext;
            eInvoice.Details.HeaderDescription = rtBox.Text.Trim();

            if (String.IsNullOrWhiteSpace(eInvoice.Details.HeaderDescription))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_EINEN_VORTEXT_EIN);
                return null;
            }

            rtBox.Rtf = document.Schlusstext;
            eInvoice.Details.FooterDescription = rtBox.Text.Trim();

            if (String.IsNullOrWhiteSpace(eInvoice.Details.FooterDescription))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_EINEN_SCHLUSSTEXT_EIN);
                return null;
            }

            // The payment terms become the payment comment, and they must also be non-empty.
            rtBox.Rtf = document.ZahlungsBedingungen;
            eInvoice.PaymentConditions.Comment = rtBox.Text.Trim();
            if (String.IsNullOrWhiteSpace(eInvoice.PaymentConditions.Comment))
            {
                MessageBox.Show(Strings.BITTE_TRAGEN_SIE_ZAHLUNGSBEDINGUNGEN_EIN);
                return null;
            }

            return eInvoice;
        }

        /// <summary>
        /// Recalculates the document with DokumentRechner. It returns null when the VAT total is
        /// zero or negative, so a document without VAT cannot be exported.
        /// </summary>
        private static List<ETaxItem> CreateVATList(Dokument Dokument)
        {
            var dokument = Dokument;
            var summen = DokumentRechner.Berechnung(dokument);

            if (summen.SummeMwst <= 0m) return null;

            ETaxItem taxItem = new ETaxItem();
            List<ETaxItem> taxList = new List<ETaxItem>();

            if (summen.MwStList.Count < 1)
            {
                taxItem.TaxedAmount = dokument.SummeNetto;
                taxItem.TaxRate = summen.MwStList.FirstOrDefault();
                taxItem.Amount = summen.SummeMwst;
                taxList.Add(taxItem);
            }
            else
            {
                // Each tax split produces one entry with its rounded net amount, its rate and its
                // rounded VAT amount.
                foreach (var existingTax in summen.Aufteilungen)
                {
                    taxItem.TaxedAmount = existingTax.NettoBetragGerundet;
                    taxItem.TaxRate = existingTax.MwStSatz;
                    taxItem.Amount = existingTax.MwStBetragGerundet;
                    taxList.Add(taxItem);
                    // A new object is created after each add so that list entries do not share one
                    // instance. Otherwise every entry would end up holding the last split's
                    // values.
                    taxItem = new ETaxItem();
                }
            }

            return taxList;
        }

        /// <summary>
        /// Returns the XML text, or null if serialization throws for any reason.
        /// </summary>
        public static string SerializeToString(object obj)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());

                // The subclass makes the XML declaration name UTF-8 instead of the UTF-16 that a
                // plain StringWriter reports.
                using (StringWriter writer = new Utf8StringWriter())
                {
                    serializer.Serialize(writer, obj);
                    return writer.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the file or overwrites an existing one, using StreamWriter's default UTF-8
        /// encoding. Exceptions are passed to Handler and are not rethrown to the caller.
        /// </summary>
        public static void SerializeToFile(object obj, string filename)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());

                using (StreamWriter writer = new StreamWriter(filename))
                {
                    serializer.Serialize(writer, obj);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                Handler.HandleException("eRechnung Manager", ex, true);
            }
        }

        public static void EditSettings() { }
    }
}

/// <summary>
/// A StringWriter that only changes the encoding it reports. The text it collects is still an
/// ordinary .NET string.
/// </summary>
public class Utf8StringWriter : StringWriter
{
    /// <summary>
    /// XmlSerializer reads this property to write the encoding attribute of the XML declaration.
    /// </summary>
    public override Encoding Encoding { get { return Encoding.UTF8; } }
}
