/*
 * Runs a fixed demo of the ATrustCommunicator calls and shows each result in a WPF message box.
 * Creating the object queries the communicator's state. RunAtrustDemo then performs signing,
 * encryption, Base64, SHA-256 and QR-code steps in that order. The steps keep no state of their
 * own: all of them go through static members of ATrustCommunicator, and the QR step writes bitmaps
 * to fixed paths under c:\temp.
 */
using ATrustRegistrierkasseComLib;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// ATrust Demo
    /// </summary>
    class ATrustDemo
    {
        public ATrustDemo()
        {
            // Queries the communicator's state once per instance, before any demo step can run;
            // the result is discarded.
            ATrustCommunicator.GetState();
        }

        /// <summary>
        /// ATrust Demo starten
        /// </summary>
        public void RunAtrustDemo()
        {
            // MessageBox.Show is modal, so each step waits for its boxes to be closed and the
            // steps run strictly one after another in this order.
            DemoSign();
            DemoUmsatzVerschluesseln();
            DemoBase64();
            DemoSha256();
            DemoQr();
        }

        private void DemoSign()
        {
            string text = "eyJhbGciOiJFUzI1NiJ9.UjEtQVQxX0RFTU8tQ0FTSC1CT1...A6MjNfMA==";
            ATrustCommunicator.Sign(text);
            // The signed result is split on '.', and each segment gets its own box; a result with
            // three dot-separated segments produces three boxes.
            string[] parts = ATrustCommunicator.SignJws("_R1-AT1_DEMO -CASH -B...P6PGD2KOQ2===").Split('.');
            foreach (string entry in parts)
            {
                System.Windows.MessageBox.Show("Signature Part: " + entry);
            }
        }

        private void DemoUmsatzVerschluesseln()
        {
            System.Windows.MessageBox.Show(ATrustCommunicator.UmsatzVerschluessel("2349", "Register3874",
                "39920034"));
        }

        private void DemoBase64()
        {
            System.Windows.MessageBox.Show(ATrustCommunicator.EncodeBase64("_R1-AT1_DEMO -CASH -B...P6PGD2KOQ2===", false));
        }

        private void DemoSha256()
        {
            System.Windows.MessageBox.Show(ATrustCommunicator.Sha256Hash("TEST STRING", new byte[1]));
            System.Windows.MessageBox.Show(ATrustCommunicator.Sha256VorherigerBeleg("TEST STRING", 8));
            System.Windows.MessageBox.Show(
                ATrustCommunicator.Sha256VorherigerBeleg(ATrustCommunicator.SignJws("_R1-AT1_DEMO -CASH -B...P6PGD2KOQ2===")
                    , 8));
        }

        private void DemoQr()
        {
            int ret;
            int scalefaktor = 2;
            int margin = 3;
            string signature =
                "_R1-AT1_DEMO -CASH -B...P6PGD2KOQ2===";
            string altePath = @"c:\temp\qr1.bmp";
            string richtigerPath = @"c:\temp\qr2.bmp";

            ((IQrCode)ATrustCommunicator.QrCode).SetScaleFactor(scalefaktor);
            ((IQrCode)ATrustCommunicator.QrCode).SetMargin(margin);
            // Scale factor and margin are set on the shared QrCode object first, so both encodes
            // below use them. ret is whatever Encode returns and is shown unchanged.
            ret = ((IQrCode)ATrustCommunicator.QrCode).Encode(signature, altePath);
            System.Windows.MessageBox.Show("QrCode wurde abgelegt: " + ret + " " + altePath);

            // This encodes from the signed form of the same text rather than the text itself, and
            // writes to a second file so both images can be compared.
            ret = ((IQrCode)ATrustCommunicator.QrCode).EncodeFromJWS(ATrustCommunicator.SignJws(signature), richtigerPath);
            System.Windows.MessageBox.Show("QrCode wurde abgelegt: " + ret + " " + richtigerPath);
        }
    }
}
