// Stand-in for an SMTP server (see Server.cs): started from the command line for a run of the program on Windows,
//   dotnet run --project stubs/SmtpServer -- <folder> [port]
// then the program's SMTP settings (and the "Server" settings of the maker's mail) point at 127.0.0.1 and the port.

using System;
using System.Globalization;

namespace SmtpServer
{
    public static class Programm
    {
        public static void Main(string[] args)
        {
            var ordner = args.Length > 0 ? args[0] : "Mails";
            var port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 25;
            using (var server = new Server(ordner, port))
            {
                Console.WriteLine("SMTP-Stand-in auf 127.0.0.1:" + server.Port + ", Nachrichten in " + ordner + " (Eingabe beendet)");
                Console.ReadLine();
            }
        }
    }
}
