/*
 * Turns an overdue invoice into dunning data for one dunning step.
 * BerechneAutomatischenMahnschritt returns a cloned invoice carrying the new dunning level, next
 * dunning date and an open amount that includes fees and default interest.
 * ConvertRechnungToMahnung builds a Mahnung record from invoice, customer and step values.
 * UebernehmeMahnungsDatenInRechnung writes a saved Mahnung's fees, interest and due date back onto
 * an invoice clone. Every interest figure comes from BerechneVerzugszinsen, which splits the
 * period into calendar years.
 */
using System;
using System.Linq;
using System.Windows;
using WelleNex.Einstellungen;
using WelleNex.Mahnungen;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.PaymentReminders
{
	public static class MahnschrittRechner
	{
		/// <summary>
		/// Konvertiert eine Rechnung in eine Mahnung
		/// </summary>
		/// <param name="rechnung"></param>
		/// <param name="mahnschritt"></param>
		/// <returns></returns>
		public static Mahnung ConvertRechnungToMahnung(DokumentRechnung rechnung, Mahnschritt mahnschritt)
		{
			// Interest runs from NextMahnDatum, or from now if that is null, up to now. A
			// NextMahnDatum in the future makes from later than to, so the interest is 0. Without
			// one, both ends fall on the same day, which also gives 0.
			var ret = new Mahnung
				{
					Betreff = rechnung.Betreff.Value,
					Datum = DateTime.Now,
					Mahnspesen = mahnschritt.Mahnspesen,
					Verzugszinsen = BerechneVerzugszinsen(rechnung.NextMahnDatum.HasValue ? rechnung.NextMahnDatum.Value : DateTime.Now, DateTime.Now, rechnung.OffeneBetragWithoutMahnkosten, mahnschritt.Verzugszinsen),
					ZahlungsBedingungen = mahnschritt.Bedingungen,
					Bearbeiter = rechnung.Bearbeiter,
					ID_DokumentRechnung = rechnung.ID,
					Bezeichnung = mahnschritt.Bezeichnung,
					DatumRechnung = rechnung.Datum,
					Vortext = mahnschritt.Vortext,
					CurCode = rechnung.CurCode,
					FaelligkeitsDatum = DateTime.Now.AddDays(mahnschritt.Frist),
					ID_Customer = rechnung.ID_Customer,
					Kontaktperson = rechnung.KontaktPerson,
					KundeAdresse = rechnung.KundeAdresse,
					KundeAnrede = rechnung.KundeAnrede,
					KundeEmail = rechnung.KundeEmail,
					KundeField1 = rechnung.Customer != null ? rechnung.Customer.Field1 : "",
					KundeField2 = rechnung.Customer != null ? rechnung.Customer.Field2 : "",
					KundeField3 = rechnung.Customer != null ? rechnung.Customer.Field3 : "",
					KundeField4 = rechnung.Customer != null ? rechnung.Customer.Field4 : "",
					KundeField5 = rechnung.Customer != null ? rechnung.Customer.Field5 : "",
					KundeField6 = rechnung.Customer != null ? rechnung.Customer.Field6 : "",
					KundeField7 = rechnung.Customer != null ? rechnung.Customer.Field7 : "",
					KundeField8 = rechnung.Customer != null ? rechnung.Customer.Field8 : "",
					KundeField9 = rechnung.Customer != null ? rechnung.Customer.Field9 : "",
					KundeField10 = rechnung.Customer != null ? rechnung.Customer.Field10 : "",
					KundeName = rechnung.KundeName,
					KundeOrt = rechnung.KundeOrt,
					KundeLand = rechnung.KundeLand,
					KundeFirma = rechnung.Customer != null ? rechnung.Customer.Firma : "",
					KundeMobil = rechnung.Customer != null ? rechnung.Customer.TelefonMobil : "",
					KundeNummer = rechnung.Customer != null ? rechnung.Customer.Nummer.Value : "",
					KundePLZ = rechnung.KundePLZ,
					KundeSteuerNr = rechnung.Customer != null ? rechnung.Customer.SteuerNr : "",
					KundeTelefax = rechnung.Customer != null ? rechnung.Customer.Telefax : "",
					KundeTelefonFirma = rechnung.Customer != null ? rechnung.Customer.TelefonFirma : "",
					KundeTelefonPrivat = rechnung.Customer != null ? rechnung.Customer.TelefonPrivat : "",
					KundeTitel = rechnung.KundeTitel,
					Lieferadresse = rechnung.LieferAdresse,
					Offen = rechnung.OffeneBetragWithoutVerzugszinsen,
					Status = mahnschritt.Level,
					SummeBrutto = rechnung.SummeBrutto,
					UID = rechnung.UID,
					ZeigeFaelligkeit = rechnung.ZeigeFaelligkeit,
					ZeigeLogo = rechnung.ZeigeLogo
				};
			// Each invoice payment is copied in order, so the dunning letter can list what has
			// already been paid.
			foreach (var payment in rechnung.Payments)
			{
				var zahlung = new MahnungsZahlung
					{
						Betrag = payment.Betrag,
						Datum = payment.Datum,
						ID_PayReminderLog = ret.ID,
						Bemerkungen = payment.Bemerkungen
					};
				ret.Zahlungen.Add(zahlung);
			}
			return ret;
		}

		/// <summary>
		/// Holt den Verzugszinssatz aus den Einstellungen, anhand des Statuses
		/// einer Rechnung. Wenn der Status ungültig ist (>3, <0) wird 0 zurückgegeben.
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public static decimal VerzugszinsenAusSettings(int status)
		{
			// Status 0 to 3 maps to settings levels 1 to 4; for example, status 2 reads
			// MahnschrittLevel3.
			switch (status)
			{
				case 0:
					return Settings.Instance.MahnschrittLevel1.Verzugszinsen;
				case 1:
					return Settings.Instance.MahnschrittLevel2.Verzugszinsen;
				case 2:
					return Settings.Instance.MahnschrittLevel3.Verzugszinsen;
				case 3:
					return Settings.Instance.MahnschrittLevel4.Verzugszinsen;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Berechnet einen Mahnschritt auf einer gegebenen Rechnung.
		///  
		/// Wird beim Konvertieren (Vorschlagen) der Mahnung verwendet.
		/// </summary>
		/// <param name="rechnung">Auf die der Mahnschritt angewandt werden soll</param>
		/// <param name="mahnschritt">Der zu wendende Mahschritt</param>
		/// <returns></returns>
		public static DokumentRechnung BerechneAutomatischenMahnschritt(DokumentRechnung rechnung, Mahnschritt mahnschritt)
		{
			// All changes go to the clone, and the clone is returned.
			var ret = (DokumentRechnung) rechnung.Clone();
			DateTime? startDatum;
			DateTime? endDatum;

			ret.MahnStatus = mahnschritt.Level;
			// from = FaligkeitsDatum -> Wenn eine Rechnung FaelligkeitsDatum 30.1.2014 ist, fängt diese an am 31.1.2014 zu schimmeln.
			// to = .. -> Schimmeltage (Tage von from bis jetzt)
			if (ret.NextMahnDatum != null)
			{
				// Both branches read FaelligkeitsDatum.Value, so a set NextMahnDatum with a null
				// due date throws InvalidOperationException here. Interest starts the day after
				// the due date.
				startDatum = ret.FaelligkeitsDatum.Value.AddDays(1);
				endDatum = DateTime.Today.Date;
				// With Frist 14 and today 10 March, NextMahnDatum becomes 25 March.
				ret.NextMahnDatum = endDatum.Value.AddDays(mahnschritt.Frist + 1); //aus dem Mahnschritt errechnet
			}
			else if (ret.FaelligkeitsDatum != null)
			{
				startDatum = ret.FaelligkeitsDatum.Value.AddDays(1);
				endDatum = DateTime.Today.Date;
				ret.NextMahnDatum = endDatum.Value.AddDays(mahnschritt.Frist + 1);  
			}
			else
				throw new ArgumentException("NextMahndatum == null && FaelligkeitsDatum == null");

			System.Diagnostics.Debug.Assert(startDatum != null, "startDatum != null");
			// Fees and interest are added to the amount without interest. Interest itself is
			// charged only on the amount without dunning costs, so fees are not charged interest.
			ret.OffeneBetrag = ret.OffeneBetragWithoutVerzugszinsen +
			                   mahnschritt.Mahnspesen +
			                   BerechneVerzugszinsen(startDatum.Value, endDatum.Value, ret.OffeneBetragWithoutMahnkosten, mahnschritt.Verzugszinsen);
			return ret;
		}

		/// <summary>
		/// Übernehmen der Mahnungswerte in die Rechnung, sowie Verzugszinsen berechnen.
		/// </summary>
		/// <param name="rechnung"></param>
		/// <param name="mahnung"></param>
		/// <returns></returns>
		public static DokumentRechnung UebernehmeMahnungsDatenInRechnung(DokumentRechnung rechnung, Mahnung mahnung)
		{
			var ret = (DokumentRechnung) rechnung.Clone();

			// Needs NextMahnDatum or FaelligkeitsDatum on the invoice, plus a due date on the
			// Mahnung. Otherwise it shows the message and returns null, which callers must handle.
			if ((ret.NextMahnDatum ?? ret.FaelligkeitsDatum) == null || (mahnung.FaelligkeitsDatum == null))
			{
				MessageBox.Show(
					"Die umzuwandelnde Mahnung hat kein Fälligkeitsdatum, was jedoch ein Pflichtfeld ist.\n" +
					"Falls keine Fälligkeit angezeigt werden soll, nutzen Sie bitte die Darstellungscheckbox.");
				return null;
			}

			ret.OffeneBetrag += mahnung.Mahnspesen + mahnung.Verzugszinsen;
			DateTime nextMahnDatum;
			try
			{
				nextMahnDatum = mahnung.FaelligkeitsDatum.Value;
				// AddDays throws ArgumentOutOfRangeException at DateTime.MaxValue; the catch then
				// keeps the due date unchanged.
				nextMahnDatum = nextMahnDatum.AddDays(1);
			} catch (Exception)
			{
                nextMahnDatum = mahnung.FaelligkeitsDatum.Value;
			}
			ret.NextMahnDatum = nextMahnDatum;
			// A status of -1 jumps straight to 1; any other status goes up by one, for example 2
			// becomes 3.
			ret.MahnStatus = ret.MahnStatus == -1 ? 1 : ret.MahnStatus+1;
			return ret;
		}

		public static decimal BerechneVerzugszinsen(DateTime from, DateTime to, decimal betrag, decimal zinsenInProzent)
		{
			decimal retVal = 0;

			// A reversed range returns 0 instead of negative interest.
			if (from > to)
				return 0;

			// The loop runs once per calendar year. After the first pass iDate jumps to 1 January
			// of the following year.
			for (var iDate = from; iDate <= to; iDate = new DateTime(iDate.Year + 1, 1, 1))
			{
				var tage = DateTime.IsLeapYear(iDate.Year) ? 366 : 365; //Ein Jahr
				int dayCountInYear;

				if (iDate.Year == to.Year) //Wenn sich Jahre in den Tagen überschneiden, dann berechne die Tage separat.
				{
					// In the final year the end day is not counted. For example, 30 Dec 2023 to 2
					// Jan 2024 gives 2 days in 2023 plus 2−1 = 1 day in 2024, 3 in total.
					dayCountInYear = to.DayOfYear - iDate.DayOfYear;
				}
				else
				{
					var last = new DateTime(iDate.Year, 12, 31);
					// The days up to and including 31 December are counted at that year's length.
					dayCountInYear = last.DayOfYear - iDate.DayOfYear + 1;
				}
				// The daily rate uses the actual year length, and the result is not rounded. For
				// example, 1000 at 5% for 30 days in a 365-day year gives 150000/36500 ≈ 4.1096.
				retVal += ((betrag*zinsenInProzent*dayCountInYear)/(100*tage));
			}

			return retVal;
		}
	}
}
