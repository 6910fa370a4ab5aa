/*
 * Integer codes of an invoice's payment state: 0 unpaid, 1 paid, 2 cancelled, 3 partly paid.
 */
namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Werte der Spalte DokumentRechnung.Status
    /// </summary>
    public static class DokStatus
    {
        public const int NichtBezahlt = 0;
        public const int Bezahlt = 1;
        public const int Storno = 2;
        public const int TeilweiseBezahlt = 3;
    }
}
