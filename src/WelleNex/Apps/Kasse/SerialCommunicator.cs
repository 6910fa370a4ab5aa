/*
 * Drives a two-line, 20-column customer display over a serial port with ESC/POS-style control
 * bytes. The constructor only configures the port. ConnectionOpen opens it and sends the
 * initialise and code-page command. Each display method then builds two padded 20-character lines
 * and sends them in one write that clears the screen, writes line one, moves the cursor to line
 * two and writes line two. Writes are dropped without error while the port is closed, and text is
 * encoded with code page 437 or, if that fails, ASCII.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Kundenanzeige an der seriellen Schnittstelle: zweizeilige VFD-Anzeige (2 x 20 Zeichen) mit dem
    /// Epson-ESC/POS-Befehlssatz für Kundenanzeigen (ESC @ Initialisieren, FF Löschen, US $ n m Cursor setzen,
    /// ESC t 0 Zeichentabelle PC437).
    /// </summary>
    public class SerialCommunicator
    {
        #region Felder

        /// <summary>
        /// Width of each display line; Zeile and Zentriert always return exactly this many
        /// characters.
        /// </summary>
        private const int Zeichen = 20;
        private const byte Esc = 0x1B;
        private const byte Ff = 0x0C;
        private const byte Us = 0x1F;

        /// <summary>
        /// Held in a static field, so it is built once and shared by all instances; characters the
        /// encoding cannot represent are replaced instead of throwing.
        /// </summary>
        private static readonly Encoding Zeichensatz = ErhalteZeichensatz();

        private readonly SerialPort _port;

        #endregion

        #region Konstruktor

        public SerialCommunicator(string port, int baud, Parity parity, int dataBits, StopBits stopBits, Handshake handshake, int readTimeout, int writeTimeout)
        {
            _port = new SerialPort(port, baud, parity, dataBits, stopBits)
            {
                Handshake = handshake,
                ReadTimeout = readTimeout,
                WriteTimeout = writeTimeout
            };
        }

        #endregion

        #region Verbindung

        public void ConnectionOpen()
        {
            // SerialPort.Open throws on a port that is already open, so a second call does nothing
            // and does not repeat the init command.
            if (_port.IsOpen) return;
            _port.Open();
            // Initialisieren, Zeichentabelle PC437 (Umlaute)
            Schreiben(new byte[] { Esc, 0x40, Esc, 0x74, 0x00 });
        }

        public void ConnectionClose()
        {
            if (_port.IsOpen) _port.Close();
            // The port is disposed whether or not it was open, so call this last.
            _port.Dispose();
        }

        #endregion

        #region Anzeige

        /// <summary>
        /// Grundanzeige: der Firmenname in der ersten Zeile.
        /// </summary>
        public void SetDefaultScreen()
        {
            // Line two is sent empty; the leading FF in ZeilenSchreiben clears any old second
            // line.
            ZeilenSchreiben(Zentriert(Einstellungen.Settings.Instance.Firma), string.Empty);
        }

        /// <summary>
        /// Erste Zeile: Text links, Betrag rechts; zweite Zeile: nur Text.
        /// </summary>
        public void WriteNumberLine(string text, decimal zahl, string text2)
        {
            // A null amount gives text2 all 20 columns.
            ZeilenSchreiben(Zeile(text, zahl), Zeile(text2, null));
        }

        /// <summary>
        /// Beide Zeilen: Text links, Betrag rechts.
        /// </summary>
        public void WriteNumberLine(string text, decimal zahl, string text2, decimal zahl2)
        {
            ZeilenSchreiben(Zeile(text, zahl), Zeile(text2, zahl2));
        }

        #endregion

        #region Hilfsmethoden

        private void ZeilenSchreiben(string zeile1, string zeile2)
        {
            // FF clears the display first, so nothing from the previous output remains.
            var puffer = new System.Collections.Generic.List<byte> { Ff };
            puffer.AddRange(Zeichensatz.GetBytes(zeile1));
            // Cursor auf Spalte 1, Zeile 2
            puffer.AddRange(new byte[] { Us, 0x24, 0x01, 0x02 });
            puffer.AddRange(Zeichensatz.GetBytes(zeile2));
            // Clear, line one, cursor move and line two go out as a single write.
            Schreiben(puffer.ToArray());
        }

        private void Schreiben(byte[] daten)
        {
            // Output before ConnectionOpen or after ConnectionClose is silently dropped.
            if (!_port.IsOpen) return;
            _port.Write(daten, 0, daten.Length);
        }

        /// <summary>
        /// Eine Zeile von 20 Zeichen: Text links (gekürzt, wenn der Betrag sonst nicht passt), Betrag rechtsbündig.
        /// </summary>
        private static string Zeile(string text, decimal? zahl)
        {
            // CR is removed and LF becomes a space, so the text stays on one display line.
            text = (text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", " ");
            // N2 uses the current culture's separators, e.g. 1234.5 becomes "1.234,50" under
            // German settings.
            string betrag = zahl.HasValue ? zahl.Value.ToString("N2") : string.Empty;
            // An oversized amount keeps its rightmost 20 characters, so the decimals survive and
            // leading digits are lost.
            if (betrag.Length > Zeichen) betrag = betrag.Substring(betrag.Length - Zeichen);
            int platz = Zeichen - betrag.Length;
            // Example: "1.234,50" takes 8 columns and leaves 12, so "Mineralwasser still" is cut
            // to "Mineralwasse".
            if (text.Length > platz) text = text.Substring(0, platz);
            return text.PadRight(platz) + betrag;
        }

        private static string Zentriert(string text)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length > Zeichen) return text.Substring(0, Zeichen);
            // Example: "Kasse" (5 characters) is left-padded to (20+5)/2 = 12, which is 7 spaces,
            // then right-padded to 20; an odd remainder puts the extra space on the right.
            return text.PadLeft((Zeichen + text.Length) / 2).PadRight(Zeichen);
        }

        private static Encoding ErhalteZeichensatz()
        {
            try
            {
                // The provider adds code pages such as 437 that the runtime may not have built in.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                return Encoding.GetEncoding(437, EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);
            }
            catch (Exception ex)
            {
                Logger.Warning("Zeichentabelle 437 nicht verfügbar, Kundenanzeige ohne Umlaute: " + ex.Message);
                // ASCII has no umlauts, so they are replaced on the display.
                return Encoding.ASCII;
            }
        }

        #endregion
    }
}
