using System;

namespace WelleNex.Common
{
    /// <summary>
    /// Kombinations-Flag: welche Datensammlung(en) ein Listendruck braucht.
    /// </summary>
    [Flags]
    public enum ListLabelBenoetigt
    {
        Nichts = 0,
        DataTable = 1,
        DataSet = 2,
        Customer = 4,
        Distributor = 8,
        Carrier = 16,
        Artikel = 32,
        Ausgabenhelfer = 64,
        Employee = 128,
        Statistikhelfer = 256,
        RegKassaHelfer = 512,
        KbKasse = 1024,
        KbEintrag = 2048
    }

    /// <summary>
    /// Was mit einem Bericht bzw. Dokument geschehen soll.
    /// </summary>
    public enum ExportArt
    {
        /// <summary>Druckvorlage im Designer öffnen.</summary>
        LlDesigner,
        /// <summary>Auf den Drucker ausgeben.</summary>
        Drucken,
        /// <summary>Als Anhang per E-Mail versenden.</summary>
        Email,
        /// <summary>Als PDF-Datei speichern.</summary>
        Pdf
    }
}
