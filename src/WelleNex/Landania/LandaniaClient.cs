/*
 * Holds a client's company, contact and bank details and emails an InkassoAkt as an XML
 * attachment. SendAkt serialises the Akt with ToXML and saves it in the temporary mail folder. The
 * file name comes from GetAktCode, based on the Akt's first document. That file is attached, and
 * the mail goes from the configured Inkasso sender to the configured Inkasso recipient.
 */
using System.IO;
using System.Net.Mail;
using System.Text;
using WelleNex.FileUtility;
using WelleNex.Email;
using System.Linq;
using System.Collections.Generic;

namespace WelleNex.Landania
{
    public class LandaniaClient
    {

        #region Properties
        /// <summary>
        /// Firmenname
        /// </summary>
        public string Firma { get; set; }
        /// <summary>
        /// Geschlecht
        /// </summary>
        public Geschlecht Geschlecht { get; set; }
        /// <summary>
        /// Vorname
        /// </summary>
        public string Vorname { get; set; }
        /// <summary>
        /// Nachname
        /// </summary>
        public string Nachname { get; set; }
        /// <summary>
        /// Titel
        /// </summary>
        public string Titel { get; set; }
        /// <summary>
        /// Adresse
        /// </summary>
        public string Adresse { get; set; }
        /// <summary>
        /// Postleitzahl
        /// </summary>
        public int PLZ { get; set; }
        /// <summary>
        /// Ort
        /// </summary>
        public string Ort { get; set; }
        /// <summary>
        /// Land
        /// </summary>
        public string Land { get; set; }
        /// <summary>
        /// Telefonnummer
        /// </summary>
        public string Telefon { get; set; }
        /// <summary>
        /// Email-Adresse
        /// </summary>
        public string EMail { get; set; }
        /// <summary>
        /// Firmenbuchnummer
        /// </summary>
        public string FirmenbuchNr { get; set; }
        /// <summary>
        /// Bankname
        /// </summary>
        public string Bank { get; set; }
        /// <summary>
        /// IBAN
        /// </summary>
        public string IBAN { get; set; }
        /// <summary>
        /// BIC
        /// </summary>
        public string BIC { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Every string property starts empty, PLZ starts at 0 and Geschlecht at Firma, so a new
        /// client holds no nulls.
        /// </summary>
        public LandaniaClient()
        {
            Firma = "";
            Geschlecht=Geschlecht.Firma;
            Vorname = "";
            Nachname = "";
            Titel = "";
            Adresse = "";
            PLZ = 0;
            Ort = "";
            Land = "";
            Telefon = "";
            EMail = "";
            FirmenbuchNr = "";
            Bank = "";
            IBAN = "";
            BIC = "";
        }

        #endregion


        #region Methods
        /// <summary>
        /// Returns whatever EmailHandler.SendEmail reports. GetAktCode is called three times and
        /// yields the same name each time while the Akt's document list is unchanged, so the saved
        /// path and the attachment path match.
        /// </summary>
        public  bool SendAkt(InkassoAkt akt)
        {

            var anhaenge = new List<EmailAnhang>();

            var xDocument = akt.ToXML();
            // The XML must exist on disk before the attachment is built, because the attachment
            // refers to it by path.
            xDocument.Save(Path.Combine(Paths.TempMailOrdner.AbsoluterPfad, GetAktCode(akt)));
            var anhang = new EmailAnhang(GetAktCode(akt), Path.Combine(Paths.TempMailOrdner.AbsoluterPfad, GetAktCode(akt)));

            anhaenge.Add(anhang);

            MailMessage mail = new MailMessage();
            var from = new MailAddress(Einstellungen.Settings.Instance.InkassoAbsender, "WelleNex", Encoding.UTF8);
            mail.From = from;
            mail.To.Add(Einstellungen.Settings.Instance.InkassoEmpfaenger);
            mail.Subject = "Inkasso Auftrag";
            mail.IsBodyHtml = false;
            mail.Body = "Anhang anbei";
            return EmailHandler.SendEmail(mail, anhaenge, true);

        }

        private string GetAktCode(InkassoAkt akt)
        {
            var dokument = akt.Dokumente.FirstOrDefault();
            return dokument != null ? Path.ChangeExtension(Path.GetFileName(new System.Uri(dokument.URL).LocalPath), ".xml") : "fileNameNotFound.xml";
        }

        #endregion
    }
}
