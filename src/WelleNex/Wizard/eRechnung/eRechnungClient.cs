using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;

namespace WelleNex.Wizard.eRechnung
{
    /// <summary>
    /// Liefert eine e-Rechnung (ebInterface-XML) über das Webservice 2.0 des Unternehmensserviceportals (ER>B) an den Bund:
    /// SOAP 1.1, Anmeldung mit dem Webservice-Benutzer des USP (WS-Security UsernameToken), Operation deliverInvoice
    /// (Namensraum invoicedelivery/201306): deliverInvoiceInvoiceInput mit Invoice (die Rechnung Base64-kodiert) und
    /// Settings (test, language); die Antwort trägt Success/DocumentID oder Fehlermeldungen. Die Adresse des Webservice
    /// (Produktion oder Testsystem, Einstellungen ERechnungWebservice*) gibt der Aufrufer an.
    /// </summary>
    public static class eRechnungClient
    {
        #region Namensräume

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Erb = "http://erb.eproc.brz.gv.at/ws/invoicedelivery/201306/";
        private const string PasswortText = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

        #endregion

        /// <summary>
        /// Schickt die Rechnung an das Webservice.
        /// </summary>
        /// <param name="xml">Die Rechnung als ebInterface-XML (UTF-8).</param>
        /// <param name="url">Adresse des Webservice.</param>
        /// <param name="benutzer">Webservice-Benutzer des USP.</param>
        /// <param name="passwort">Sein Passwort.</param>
        /// <param name="testRechnung">Die Rechnung nur prüfen lassen, nicht zustellen (Settings/@test).</param>
        /// <returns>Die Dokument-ID, unter der ER>B die Rechnung angenommen hat.</returns>
        /// <exception cref="InvalidOperationException">Das Webservice hat die Rechnung abgelehnt (mit seinen Meldungen).</exception>
        public static string Send(string xml, string url, string benutzer, string passwort, bool testRechnung)
        {
            if (string.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml");
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");

            var anfrage = ErstelleAnfrage(xml, benutzer, passwort, testRechnung);

            using (var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) })
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(anfrage.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                request.Headers.Add("SOAPAction", "\"deliverInvoice\"");

                using (var response = client.Send(request))
                using (var reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
                {
                    var antwort = reader.ReadToEnd();
                    return AuswertenAntwort(antwort, (int)response.StatusCode);
                }
            }
        }

        private static XDocument ErstelleAnfrage(string xml, string benutzer, string passwort, bool testRechnung)
        {
            return new XDocument(
                new XElement(Soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                    new XAttribute(XNamespace.Xmlns + "erb", Erb),
                    new XElement(Soap + "Header",
                        new XElement(Wsse + "Security",
                            new XAttribute(XNamespace.Xmlns + "wsse", Wsse),
                            new XAttribute(Soap + "mustUnderstand", "1"),
                            new XElement(Wsse + "UsernameToken",
                                new XElement(Wsse + "Username", benutzer ?? string.Empty),
                                new XElement(Wsse + "Password", new XAttribute("Type", PasswortText), passwort ?? string.Empty)))),
                    new XElement(Soap + "Body",
                        new XElement(Erb + "deliverInvoiceInvoiceInput",
                            new XElement(Erb + "Invoice",
                                new XAttribute("encoding", "utf-8"),
                                Convert.ToBase64String(Encoding.UTF8.GetBytes(xml))),
                            new XElement(Erb + "Settings",
                                new XAttribute("test", testRechnung ? "true" : "false"),
                                new XAttribute("language", "de"))))));
        }

        /// <summary>
        /// Liest die Dokument-ID (Success/DocumentID) aus der Antwort; ein SOAP-Fault oder Fehlermeldungen (ErrorDetail/Message) werden
        /// als Ausnahme gemeldet.
        /// </summary>
        private static string AuswertenAntwort(string antwort, int statusCode)
        {
            XDocument dokument;
            try
            {
                dokument = XDocument.Parse(antwort);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format("ER>B: unerwartete Antwort (HTTP {0}): {1}", statusCode, antwort));
            }

            var fault = dokument.Descendants(Soap + "Fault").FirstOrDefault();
            if (fault != null)
            {
                var text = fault.Elements().Where(x => x.Name.LocalName == "faultstring").Select(x => x.Value).FirstOrDefault();
                throw new InvalidOperationException("ER>B: " + (text ?? fault.Value));
            }

            var documentId = dokument.Descendants().Where(x => x.Name.LocalName == "Success")
                .Elements().FirstOrDefault(x => x.Name.LocalName == "DocumentID");
            if (documentId != null && !string.IsNullOrWhiteSpace(documentId.Value))
            {
                return documentId.Value.Trim();
            }

            var meldungen = dokument.Descendants().Where(x => x.Name.LocalName == "Message").Select(x => x.Value.Trim()).ToList();
            throw new InvalidOperationException("ER>B: die Rechnung wurde nicht angenommen."
                                                + (meldungen.Any() ? Environment.NewLine + string.Join(Environment.NewLine, meldungen) : string.Empty));
        }
    }
}
