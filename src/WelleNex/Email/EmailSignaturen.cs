/*
 * Wraps an e-mail signature name and resolves it to the file that holds the signature text.
 */
using WelleNex._Resources.Languages;
using WelleNex.FileUtility;
using System.IO;

namespace WelleNex.Email
{
    public class EmailSignaturen
    {
        private string _signaturname;
        public EmailSignaturen(string name)
        {
            _signaturname = name;
        }

        public string SignaturName
        {
            get { return _signaturname; }
            set
            {
                // Assigning the same name returns early; the current name must not be null, since
                // Equals is called on it.
                if (_signaturname.Equals(value))
                {
                    return;
                }

                _signaturname = value;
            }
        }

        public string SignaturPfad
        {
            get
            {
                // The standard signature name, compared case-sensitively, maps to the fixed
                // plain-text signature file; any other name, such as "Support", maps to
                // Support.txt in the signatures folder.
                if(!_signaturname.Equals(Strings.STANDARDSIGNATUR))
                {
                    return Path.Combine(Paths.MailSignaturenOrdner.AbsoluterPfadIntern, SignaturName+".txt");
                }
                else
                {
                    return Paths.MailSignaturDateiPlainText.AbsoluterPfad;
                }
            }
        }
    }
}
