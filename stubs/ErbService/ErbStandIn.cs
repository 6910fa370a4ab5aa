// Stand-in for the ER>B web service 2.0 (invoice delivery, namespace invoicedelivery/201306) of the Austrian
// federal government's business service portal, to which WelleNex sends ebInterface e-invoices. It listens on
// 127.0.0.1, checks the SOAP envelope (WS-Security username token, deliverInvoiceInvoiceInput with Invoice in
// Base64 and Settings) and the invoice (an ebInterface 4.0 Invoice with number, delivery date as yyyy-MM-dd and
// an order reference in a federal format), and answers Success/DocumentID or Error/ErrorDetail/Message.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ErbService
{
    public sealed class ErbStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Erb = "http://erb.eproc.brz.gv.at/ws/invoicedelivery/201306/";
        private static readonly XNamespace Eb = "http://www.ebinterface.at/schema/4p0/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _benutzer;
        private readonly string _passwort;
        private int _nummer;

        /// <summary>Starts the service; it accepts only this web-service user.</summary>
        public ErbStandIn(string benutzer, string passwort)
        {
            _benutzer = benutzer;
            _passwort = passwort;
            var frei = new TcpListener(IPAddress.Loopback, 0);
            frei.Start();
            var port = ((IPEndPoint)frei.LocalEndpoint).Port;
            frei.Stop();
            Adresse = "http://127.0.0.1:" + port + "/at.gv.bmf.erb/V2/";
            _listener.Prefixes.Add(Adresse);
            _listener.Start();
            Task.Run(Annehmen);
        }

        /// <summary>The address of the service.</summary>
        public string Adresse { get; private set; }

        /// <summary>The last invoice received (decoded XML) and its test flag.</summary>
        public string LetzteRechnung { get; private set; }

        public bool LetzteTest { get; private set; }

        private void Annehmen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext kontext;
                try
                {
                    kontext = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string antwort;
                using (var reader = new StreamReader(kontext.Request.InputStream, Encoding.UTF8))
                {
                    antwort = Beantworten(reader.ReadToEnd());
                }
                var bytes = Encoding.UTF8.GetBytes(antwort);
                kontext.Response.StatusCode = antwort.Contains("Fault>") ? 500 : 200;
                kontext.Response.ContentType = "text/xml; charset=utf-8";
                kontext.Response.OutputStream.Write(bytes, 0, bytes.Length);
                kontext.Response.Close();
            }
        }

        private string Beantworten(string anfrage)
        {
            XElement envelope;
            try
            {
                envelope = XElement.Parse(anfrage);
            }
            catch (Exception)
            {
                return Fault("Client", "no XML");
            }
            var token = envelope.Elements(Soap + "Header").Elements(Wsse + "Security").Elements(Wsse + "UsernameToken").FirstOrDefault();
            var eingabe = envelope.Elements(Soap + "Body").Elements(Erb + "deliverInvoiceInvoiceInput").FirstOrDefault();
            if (envelope.Name != Soap + "Envelope" || eingabe == null)
            {
                return Fault("Client", "SOAP envelope with deliverInvoiceInvoiceInput expected");
            }
            if (token == null || (string)token.Element(Wsse + "Username") != _benutzer || (string)token.Element(Wsse + "Password") != _passwort)
            {
                return Fault("Client", "authentication failed (WS-Security UsernameToken)");
            }
            var invoice = eingabe.Element(Erb + "Invoice");
            var settings = eingabe.Element(Erb + "Settings");
            if (invoice == null || (string)invoice.Attribute("encoding") != "utf-8" || settings == null || settings.Attribute("test") == null)
            {
                return Fehler("Invoice", "Invoice (encoding utf-8) and Settings (test) expected");
            }

            XElement rechnung;
            try
            {
                LetzteRechnung = Encoding.UTF8.GetString(Convert.FromBase64String(invoice.Value));
                LetzteTest = (bool)settings.Attribute("test");
                rechnung = XElement.Parse(LetzteRechnung);
            }
            catch (Exception)
            {
                return Fehler("Invoice", "the invoice is not an XML document in Base64");
            }
            if (rechnung.Name != Eb + "Invoice" || string.IsNullOrWhiteSpace((string)rechnung.Element(Eb + "InvoiceNumber")))
            {
                return Fehler("Invoice", "ebInterface 4.0 Invoice with InvoiceNumber expected");
            }
            var lieferdatum = (string)rechnung.Elements(Eb + "Delivery").Elements(Eb + "Date").FirstOrDefault();
            DateTime datum;
            if (lieferdatum == null || !DateTime.TryParseExact(lieferdatum, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out datum))
            {
                return Fehler("Delivery/Date", "the delivery date must be a date (yyyy-MM-dd): " + lieferdatum);
            }
            var auftrag = (string)rechnung.Elements(Eb + "InvoiceRecipient").Elements(Eb + "OrderReference").Elements(Eb + "OrderID").FirstOrDefault() ?? string.Empty;
            if (!Regex.IsMatch(auftrag, @"^([A-Za-z0-9]{3}|[0-9]{10}|[0-9]{10}:[A-Za-z0-9]{3}|[A-Za-z0-9]{3}:.+)$"))
            {
                return Fehler("InvoiceRecipient/OrderReference/OrderID", "order reference is not a federal order number or buyer group: " + auftrag);
            }

            _nummer++;
            return Umschlag(new XElement(Erb + "DeliveryResponse",
                new XElement(Erb + "Success", new XElement(Erb + "DocumentID", "ERB-" + _nummer.ToString("D6")))));
        }

        private static string Fehler(string feld, string meldung)
        {
            return Umschlag(new XElement(Erb + "DeliveryResponse",
                new XElement(Erb + "Error", new XElement(Erb + "ErrorDetail",
                    new XElement(Erb + "Field", feld), new XElement(Erb + "Message", meldung)))));
        }

        private static string Fault(string code, string text)
        {
            return Umschlag(new XElement(Soap + "Fault", new XElement("faultcode", "soap:" + code), new XElement("faultstring", text)));
        }

        private static string Umschlag(XElement inhalt)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", inhalt)).ToString();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
