/*
 * Gives payments from three sources one shape for reports: each constructor copies an amount, a
 * date and a remark from its source type.
 */
using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatDocumentZahlungen
    {
        public UstatDocumentZahlungen(Payment payment)
        {
            Betrag = payment.Betrag;
	        Datum = payment.Datum;
	        MahnspesenVerzugszinsen = payment.MahnspesenVerzugszinsen;
	        Skonto = payment.Skonto;
	        Bemerkung = payment.Bemerkungen;
        }

		/// <summary>
		/// Incoming-invoice payments get 0 for dunning fees and discount here, and the account goes
		/// into Bemerkung.
		/// </summary>
		public UstatDocumentZahlungen(EingangsrechnungZahlung payment)
		{
			Betrag = payment.Betrag;
			Datum = payment.Datum;
			MahnspesenVerzugszinsen = 0;
			Skonto = 0;
			Bemerkung = payment.Konto;
		}

        /// <summary>
        /// The booking's Einnahme becomes Betrag and its Art becomes the remark.
        /// </summary>
        public UstatDocumentZahlungen(KassenbuchungZahlung payment)
        {
            Betrag = payment.Einnahme;
            Datum = payment.Datum;
            MahnspesenVerzugszinsen = 0;
            Skonto = 0;
            Bemerkung = payment.Art;
        }

        public decimal Betrag { get; set; }
        public DateTime? Datum { get; set; } 
        public decimal MahnspesenVerzugszinsen { get; set; }
        public decimal Skonto { get; set; }
        public string Bemerkung { get; set; }
    }
}
