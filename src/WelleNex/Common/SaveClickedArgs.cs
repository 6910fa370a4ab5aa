using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Common
{
    /// <summary>
    /// Die geänderte Rechnung, deren Informationen gespeichert werden sollen.
    /// </summary>
    public class SaveClickedArgs : EventArgs
    {
        public SaveClickedArgs(DokumentRechnung rechnung)
        {
            Rechnung = rechnung;
        }

        public DokumentRechnung Rechnung { get; private set; }
    }
}
