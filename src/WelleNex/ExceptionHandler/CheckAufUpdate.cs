/*
 * Asks an update server whether an update is offered for the running build. The assembly version
 * is sent as a "ver" query parameter, and the reply body is read as text. The answer is true only
 * when the pipe-separated reply has more than two fields and the first one is "Ja". A request that
 * throws yields an empty string, which reads as false.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace WelleNex.ExceptionHandler
{
    public static class CheckAufUpdate
    {
        public static bool CheckAusfuehren()
        {
            return CheckAusfuehren(Einstellungen.Settings.Instance.UpdateServer);
        }

        /// <param name="serverAdresse">Adresse der Update-Abfrage (ohne Parameter).</param>
        public static bool CheckAusfuehren(string serverAdresse)
        {
            var ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            var PageURL = serverAdresse + "?ver=" + ver;

            var str = GetHtmlPageSource(PageURL);
            if (!str.Equals(""))
            {
                var split = str.Split('|');
                // "Ja|a|b" splits into three fields and returns true, while "Ja|a" has only two
                // fields and returns false.
                if (split.Length > 2 && split[0] == "Ja")
                {
                    return true;
                }
            }
            return false;
        }

        static string GetHtmlPageSource(string pUrl)
        {

            Stream resStream = null;
            StreamReader sr = null;

            try
            {

                var request = WebRequest.Create(pUrl);

                var response = request.GetResponse();

                if (response != null)
                {
                    resStream = response.GetResponseStream();
                }

                if (resStream != null)
                {
                    sr = new StreamReader(resStream);
                }

                return sr?.ReadToEnd();
            }
            catch
            {

                // Any exception from creating, sending or reading the request is swallowed here
                // and turned into an empty reply.
                return "";
            }
            finally
            {
                // This runs on both the success path and the error path; the reader is closed
                // before the stream it wraps.
                sr?.Close();

                resStream?.Close();
            }
        }
    }
}
