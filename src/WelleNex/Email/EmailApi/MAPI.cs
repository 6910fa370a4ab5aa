/*
 * Hands a message with recipients and file attachments to the Windows default mail program through
 * Simple MAPI. Recipients and attachment paths collect in two lists through the Add methods.
 * SendMailPopup then copies both lists into unmanaged arrays of MAPI structures, points a
 * MapiMessage at them, and calls MAPISendMail with logon and dialog flags, so the mail program
 * opens an editable window. The unmanaged arrays live only for that one call and are released in a
 * finally block. The lists are never cleared, so a second send from the same instance repeats
 * every earlier recipient and attachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace WelleNex.Email.EmailApi
{
    /// <summary>
    /// Übergibt eine E-Mail über Simple MAPI (MAPI32.dll, MAPISendMail) an das Standard-Mailprogramm von Windows,
    /// das sie in seinem Fenster zum Bearbeiten und Senden anzeigt. Nur unter Windows verfügbar.
    /// </summary>
    public class MAPI
    {
        #region Konstanten

        /// <summary>
        /// SendMailPopup combines these two flags to 0x9. With them, the mail program may ask for a
        /// logon and shows its compose window instead of sending without asking.
        /// </summary>
        private const int MapiLogonUi = 0x00000001;
        private const int MapiDialog = 0x00000008;
        private const int MapiTo = 1;
        /// <summary>
        /// These are the MAPISendMail return codes: 0 is success and 1 is a cancel in the mail
        /// window. Sende does not treat either of them as an error.
        /// </summary>
        private const int SuccessSuccess = 0;
        private const int MapiUserAbort = 1;

        #endregion

        #region Felder

        private readonly List<MapiRecipDesc> _empfaenger = new List<MapiRecipDesc>();
        private readonly List<string> _anhaenge = new List<string>();

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Fügt einen Empfänger (An) hinzu.
        /// </summary>
        public bool AddRecipientTo(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            // The address goes to MAPI in the form "SMTP:address". The plain address is also used
            // as the display name.
            _empfaenger.Add(new MapiRecipDesc { RecipClass = MapiTo, Name = email, Address = "SMTP:" + email });
            return true;
        }

        /// <summary>
        /// Fügt eine Datei als Anhang hinzu; ein leerer Pfad wird übergangen.
        /// </summary>
        public void AddAttachment(string dateiPfad)
        {
            if (!string.IsNullOrEmpty(dateiPfad))
            {
                _anhaenge.Add(dateiPfad);
            }
        }

        /// <summary>
        /// Öffnet die E-Mail im Fenster des Mailprogramms.
        /// </summary>
        /// <exception cref="InvalidOperationException">MAPI meldet einen Fehler (Abbruch durch den Benutzer ausgenommen)</exception>
        public void SendMailPopup(string betreff, string text)
        {
            Sende(betreff, text, MapiLogonUi | MapiDialog);
        }

        #endregion

        #region Versand

        /// <summary>
        /// The message struct only holds pointers into unmanaged arrays. Those arrays have to stay
        /// allocated until MAPISendMail returns, which is why they are written inside the try and
        /// released in the finally.
        /// </summary>
        private void Sende(string betreff, string text, int flags)
        {
            var nachricht = new MapiMessage { Subject = betreff, NoteText = text };
            var empfaengerZeiger = IntPtr.Zero;
            var anhaengeZeiger = IntPtr.Zero;

            try
            {
                empfaengerZeiger = SchreibeFeld(_empfaenger);
                nachricht.Recips = empfaengerZeiger;
                nachricht.RecipCount = _empfaenger.Count;

                // A position of -1 places no attachment marker in the body text. The attachment
                // name is the last part of the path, so C:\Temp\Rechnung.pdf becomes Rechnung.pdf.
                var anhaenge = _anhaenge.ConvertAll(pfad => new MapiFileDesc { Position = -1, Path = pfad, Name = Path.GetFileName(pfad) });
                anhaengeZeiger = SchreibeFeld(anhaenge);
                nachricht.Files = anhaengeZeiger;
                nachricht.FileCount = anhaenge.Count;

                // No session handle and no parent window are passed. Because MapiMessage is a
                // class, the marshaler passes a pointer to an unmanaged copy of the struct.
                var ergebnis = MAPISendMail(IntPtr.Zero, IntPtr.Zero, nachricht, flags, 0);
                if (ergebnis != SuccessSuccess && ergebnis != MapiUserAbort)
                {
                    throw new InvalidOperationException("MAPISendMail ist mit dem Fehlercode " + ergebnis + " fehlgeschlagen.");
                }
            }
            finally
            {
                // This runs even when marshaling or the send throws. A pointer that is still Zero,
                // from an empty list or a failure before allocation, is skipped by GibFeldFrei.
                // The counts equal those used when the arrays were written.
                GibFeldFrei<MapiRecipDesc>(empfaengerZeiger, _empfaenger.Count);
                GibFeldFrei<MapiFileDesc>(anhaengeZeiger, _anhaenge.Count);
            }
        }

        /// <summary>
        /// Lays the list out as one contiguous unmanaged block. For example, two recipients of size
        /// s give 2s bytes, with the second element at offset s. An empty list returns Zero, so
        /// MAPI gets a null pointer together with a count of 0.
        /// </summary>
        private static IntPtr SchreibeFeld<T>(List<T> elemente)
        {
            if (elemente.Count == 0)
            {
                return IntPtr.Zero;
            }

            var groesse = Marshal.SizeOf(typeof(T));
            var zeiger = Marshal.AllocHGlobal(groesse * elemente.Count);
            for (var i = 0; i < elemente.Count; i++)
            {
                // The last argument is false because the freshly allocated memory holds no earlier
                // structure whose strings would have to be freed.
                Marshal.StructureToPtr(elemente[i], IntPtr.Add(zeiger, i * groesse), false);
            }

            return zeiger;
        }

        /// <summary>
        /// DestroyStructure releases the unmanaged ANSI strings that StructureToPtr allocated for
        /// each element, and only then is the block itself freed. The count passed in must equal
        /// the number of elements that were written.
        /// </summary>
        private static void GibFeldFrei<T>(IntPtr zeiger, int anzahl)
        {
            if (zeiger == IntPtr.Zero)
            {
                return;
            }

            var groesse = Marshal.SizeOf(typeof(T));
            for (var i = 0; i < anzahl; i++)
            {
                Marshal.DestroyStructure(IntPtr.Add(zeiger, i * groesse), typeof(T));
            }

            Marshal.FreeHGlobal(zeiger);
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr sitzung, IntPtr fenster, MapiMessage nachricht, int flags, int reserviert);

        #endregion

        #region MAPI-Strukturen

        /// <summary>
        /// Field order and types follow the Simple MAPI MapiMessage layout. The ANSI strings match
        /// the CharSet of the import, and reordering the fields would break the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationId;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string Path;
            public string Name;
            public IntPtr Type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EidSize;
            public IntPtr EntryId;
        }

        #endregion
    }
}
