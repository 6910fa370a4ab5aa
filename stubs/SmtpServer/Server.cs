// Stand-in for an SMTP server (the firm's mail account, the maker's background and bug-report mail servers),
// which cannot be reached here. It listens on 127.0.0.1 on a free port and speaks the dialogue that
// System.Net.Mail.SmtpClient uses without TLS: EHLO/HELO, AUTH LOGIN (with or without the user name in the
// command), MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT. STARTTLS is refused (454), so a client with SSL on fails.
// Each message is written as it was received (RFC 5322 text) to a file <n>.eml in the given folder.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SmtpServer
{
    public sealed class Server : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly string _ordner;
        private readonly object _sperre = new object();
        private int _anzahl;

        /// <param name="ordner">Ordner, in den jede empfangene Nachricht als Datei geschrieben wird.</param>
        /// <param name="port">0: ein freier Port</param>
        public Server(string ordner, int port = 0)
        {
            _ordner = ordner;
            Directory.CreateDirectory(ordner);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(Annehmen);
        }

        public int Port { get; private set; }

        /// <summary>Der Benutzername der letzten Anmeldung (AUTH LOGIN).</summary>
        public string Benutzer { get; private set; }

        /// <summary>Die Dateien der empfangenen Nachrichten, in der Reihenfolge des Empfangs.</summary>
        public List<string> Nachrichten { get; } = new List<string>();

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task Annehmen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // beendet
                }
                _ = Task.Run(() => Sitzung(client));
            }
        }

        private void Sitzung(TcpClient client)
        {
            using (client)
            using (var strom = client.GetStream())
            using (var leser = new StreamReader(strom, new UTF8Encoding(false)))
            using (var schreiber = new StreamWriter(strom, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
            {
                try
                {
                    schreiber.WriteLine("220 localhost SMTP-Stand-in");
                    string zeile;
                    while ((zeile = leser.ReadLine()) != null)
                    {
                        var befehl = zeile.Split(' ')[0].ToUpperInvariant();
                        switch (befehl)
                        {
                            case "EHLO":
                                schreiber.WriteLine("250-localhost");
                                schreiber.WriteLine("250-AUTH LOGIN");
                                schreiber.WriteLine("250 OK");
                                break;
                            case "AUTH":
                                var teile = zeile.Split(' ');
                                if (teile.Length < 2 || !teile[1].Equals("LOGIN", StringComparison.OrdinalIgnoreCase))
                                {
                                    schreiber.WriteLine("504 Nur AUTH LOGIN");
                                    break;
                                }
                                var name = teile.Length > 2 ? teile[2] : Frage(schreiber, leser, "VXNlcm5hbWU6");
                                Frage(schreiber, leser, "UGFzc3dvcmQ6");
                                Benutzer = Encoding.UTF8.GetString(Convert.FromBase64String(name));
                                schreiber.WriteLine("235 Angemeldet");
                                break;
                            case "DATA":
                                schreiber.WriteLine("354 Ende mit <CRLF>.<CRLF>");
                                Speichern(Lesen(leser));
                                schreiber.WriteLine("250 OK");
                                break;
                            case "STARTTLS":
                                schreiber.WriteLine("454 TLS nicht verfügbar");
                                break;
                            case "QUIT":
                                schreiber.WriteLine("221 Tschüss");
                                return;
                            case "HELO":
                            case "MAIL":
                            case "RCPT":
                            case "RSET":
                            case "NOOP":
                                schreiber.WriteLine("250 OK");
                                break;
                            default:
                                schreiber.WriteLine("502 Unbekannt");
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                    // Verbindung vom Client abgebrochen
                }
            }
        }

        private static string Frage(StreamWriter schreiber, StreamReader leser, string frage)
        {
            schreiber.WriteLine("334 " + frage);
            return leser.ReadLine() ?? string.Empty;
        }

        private static string Lesen(StreamReader leser)
        {
            var text = new StringBuilder();
            string zeile;
            while ((zeile = leser.ReadLine()) != null && zeile != ".")
            {
                text.Append(zeile.StartsWith("..", StringComparison.Ordinal) ? zeile.Substring(1) : zeile).Append("\r\n");
            }
            return text.ToString();
        }

        private void Speichern(string nachricht)
        {
            lock (_sperre)
            {
                var datei = Path.Combine(_ordner, (++_anzahl).ToString("D4") + ".eml");
                File.WriteAllText(datei, nachricht);
                Nachrichten.Add(datei);
            }
        }
    }
}
