/*
 * Computes the totals of a register booking and of a credit note, and builds analysis rows from
 * paid receipts and credit notes. Both calculation paths group positions by VAT rate into
 * KasseBrutNettMwst entries and turn a euro or percent discount into one euro amount. They spread
 * that amount over the VAT groups by each group's share of the gross total, then sum and round
 * through KasseBuchungSummen and build display texts. Analyse reads the static Kassenbuchungen
 * collection, filters it by register and by either a date range or a day, and folds receipts in as
 * additions and credit notes mostly as subtractions.
 */
namespace WelleNex.Apps.Kasse
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WelleNex.DbModel.TableDescription;

	public static class RegKasseRechner
	{
		/// <summary>
		/// Recalculates the view model's current booking and refreshes its texts and header; kvvm
		/// must be non-null because the booking is taken from kvvm.AktBuchung.
		/// </summary>
		public static void BerechneAktuelleKassenbuchung(KasseViewViewModel kvvm)
		{
			BerechneAktuelleKassenbuchung(kvvm, null);
		}

		/// <summary>
		/// Recalculates a booking without a view model, so only the booking's own fields are set
		/// and the text part is skipped.
		/// </summary>
		public static void BerechneAktuelleKassenbuchung(KassenbuchungExtended buchung)
		{
			BerechneAktuelleKassenbuchung(null, buchung);
		}

		/// <summary>
		/// A non-null buchung is used as given; kvvm is only read when buchung is null and for the
		/// display part after the totals.
		/// </summary>
		private static void BerechneAktuelleKassenbuchung(KasseViewViewModel kvvm, KassenbuchungExtended buchung)
		{
			if (buchung == null)
				buchung = kvvm.AktBuchung;

			// Groups positions by VAT rate in order of first occurrence. Example: positions 10.00
			// at 19, 5.00 at 19 and 3.00 at 7 give two entries, 15.00 at 19 and 3.00 at 7.
			var listeMwstBnt = new List<KasseBrutNettMwst>();
			foreach (var posi in buchung.Positionen)
			{
				var mwstBrutto = listeMwstBnt.FirstOrDefault(x => x.MwstSatz == posi.Mwst);
				if (mwstBrutto == null)
					listeMwstBnt.Add(new KasseBrutNettMwst(posi.Mwst, posi.Summe, false));
				else
					mwstBrutto.BruttoBetragSummierenMit(posi.Summe);
			}
			buchung.MwstListe = listeMwstBnt.ToList();

			// A positive euro discount takes precedence over a percentage, which is applied to the
			// sum of all positions. Example: total 18.00 with 10 percent gives 1.80. The result
			// stays null when neither value is positive.
			decimal? rabattEuroImmer = null;
			if (buchung.RabattEuro.HasValue && buchung.RabattEuro > 0.0M)
				rabattEuroImmer = buchung.RabattEuro.Value;
			else if (buchung.RabattProzent.HasValue && buchung.RabattProzent > 0.0M)
				rabattEuroImmer = buchung.Positionen.Sum(x => x.Summe) / 100 * buchung.RabattProzent.Value;
			buchung.RabattEuroImmer = rabattEuroImmer;

			var rabattMwstTeilung = new List<KasseBrutNettMwst>();
			if (buchung.RabattEuroImmer.HasValue && buchung.RabattEuroImmer > 0.0M)
			{
				// Distribution runs only when the position total is positive, which keeps the
				// division below from hitting a zero total.
				if (buchung.Positionen.Sum(x => x.Summe) > 0.0M)
				{
					foreach (var brutNett in buchung.MwstListe)
					{
						var diff = 0.0M;
						// diff is the group's percentage of the total, and mwstRabatt is that
						// share of the discount. Example: 15.00 of 18.00 is 83.33 percent, so 1.50
						// of a 1.80 discount comes off the 19 group and 0.30 off the 7 group, and
						// both parts are recorded per rate in rabattMwstTeilung.
						if (brutNett.BruttoBetrag != 0.0M)
							diff = brutNett.BruttoBetrag / buchung.Positionen.Sum(x => x.Summe) * 100.0M;

						var mwstRabatt = diff * (buchung.RabattEuroImmer / 100.0M);
						// mwstRabatt is nullable only because RabattEuroImmer is decimal?; inside
						// this branch it always has a value.
						if (mwstRabatt != null)
						{
							brutNett.BruttoBetragSubtrahierenMit(mwstRabatt.Value);
							var ds = new KasseBrutNettMwst(brutNett.MwstSatz, mwstRabatt.Value, false);
							rabattMwstTeilung.Add(ds);
						}
					}
				}
			}

			buchung.RabattMwstTeilung = rabattMwstTeilung;

			// Totals come from the already discounted VAT groups and are rounded to cents with
			// midpoints away from zero, so 0.125 becomes 0.13.
			var summen = new KasseBuchungSummen(buchung.MwstListe, true);
			buchung.SummeBrutto = Math.Round(summen.SummeBrutto, 2, MidpointRounding.AwayFromZero);
			buchung.SummeNetto = Math.Round(summen.SummeNetto, 2, MidpointRounding.AwayFromZero);

			// Hinweis: Prozent wird in Euro umgerechnet im Mwst Bereich wie ein Produkt gesehen (Mwst und Rabatt sind dadurch immer korrekt)

			if (kvvm == null)
				return;

			// From here on only display texts are built, which is why the method returns early
			// without a view model.
			kvvm.AktSummeBruttoText = KasseString.GetString(buchung.SummeBrutto, false);
			kvvm.AktSummeNettoText = KasseString.GetString(buchung.SummeNetto, false);
			kvvm.AktMwstMwstText = string.Empty;
			kvvm.AktSummeMwstText = string.Empty;

			// Rates of zero or below get no text line. A newline is added to both texts only once
			// a previous entry exists, so the rate column and the amount column stay line-aligned.
			foreach (var item in buchung.MwstListe)
			{
				if (item.MwstSatz <= 0.0M)
					continue;
				if (!string.IsNullOrEmpty(kvvm.AktSummeMwstText))
				{
					kvvm.AktMwstMwstText += "\n";
					kvvm.AktSummeMwstText += "\n";
				}
				kvvm.AktMwstMwstText += item.Strings.StrMwst;
				kvvm.AktSummeMwstText += item.Strings.StrDiffBrutto;
			}

			// The discount line comes after the VAT lines and is formatted as currency in the
			// current culture.
			if (buchung.RabattEuroImmer.HasValue)
			{
				if (buchung.RabattEuroImmer.Value > 0.0M)
				{
					if (!string.IsNullOrEmpty(kvvm.AktSummeMwstText))
					{
						kvvm.AktMwstMwstText += "\n";
						kvvm.AktSummeMwstText += "\n";
					}
					kvvm.AktMwstMwstText += "Rabatt";
					kvvm.AktSummeMwstText += string.Format("{0:c}", buchung.RabattEuroImmer.Value);
				}
			}

			// The header is refreshed last so that it sees the texts set above.
			kvvm.AktualisiereHeader();
		}

		/// <summary>
		/// Does the same calculation for a credit note's PosilisteNeu and stores the display texts
		/// in the credit note's own string properties instead of a view model.
		/// </summary>
		public static void KassenbuchungBerechnen(RegKasseGutschrift gutschrift)
		{
			// Mwst zusammenfügen:
			var listeMwstBnt = new List<KasseBrutNettMwst>();
			foreach (var posi in gutschrift.PosilisteNeu)
			{
				var mwstBrutto = listeMwstBnt.FirstOrDefault(x => x.MwstSatz == posi.Mwst);
				if (mwstBrutto == null)
					listeMwstBnt.Add(new KasseBrutNettMwst(posi.Mwst, posi.Summe, false));
				else
					mwstBrutto.BruttoBetragSummierenMit(posi.Summe);
			}
			gutschrift.MwstListe = listeMwstBnt.ToList();

			decimal? rabattEuroImmer = null;
			if (gutschrift.RabattEuro.HasValue && gutschrift.RabattEuro > 0.0M)
				rabattEuroImmer = gutschrift.RabattEuro.Value;
			else if (gutschrift.RabattProzent.HasValue && gutschrift.RabattProzent > 0.0M)
				rabattEuroImmer = gutschrift.PosilisteNeu.Sum(x => x.Summe) / 100 * gutschrift.RabattProzent.Value;
			gutschrift.RabattEuroImmer = rabattEuroImmer;

			var rabattMwstTeilung = new List<KasseBrutNettMwst>();
			// Unlike the booking path, this loop runs even without a discount. In that case
			// mwstRabatt is null, so groups stay unchanged and RabattMwstTeilung remains empty.
			foreach (var brutNett in gutschrift.MwstListe)
			{
				var diff = 0.0M;
				if (brutNett.BruttoBetrag != 0.0M)
					diff = brutNett.BruttoBetrag / gutschrift.PosilisteNeu.Sum(x => x.Summe) * 100.0M;

				var mwstRabatt = diff * (gutschrift.RabattEuroImmer/100.0M);

				if (mwstRabatt != null)
				{
					brutNett.BruttoBetragSubtrahierenMit(mwstRabatt.Value);
					var ds = new KasseBrutNettMwst(brutNett.MwstSatz, mwstRabatt.Value, false);
					rabattMwstTeilung.Add(ds);
				}
			}

			gutschrift.RabattMwstTeilung = rabattMwstTeilung;

			// Same cent rounding as for bookings, applied to the discounted VAT groups.
			var summen = new KasseBuchungSummen(gutschrift.MwstListe, true);
			gutschrift.SummeBrutto = Math.Round(summen.SummeBrutto, 2, MidpointRounding.AwayFromZero);
			gutschrift.SummeNetto = Math.Round(summen.SummeNetto, 2, MidpointRounding.AwayFromZero);

			//Hinweis: Prozent wird in Euro umgerechnet im Mwst Bereich wie ein Produkt gesehen (Mwst und Rabatt sind dadurch immer korrekt)

			gutschrift.StrBruttoSumme = KasseString.GetString(gutschrift.SummeBrutto, false);
			gutschrift.StrNettoSumme = KasseString.GetString(gutschrift.SummeNetto, false);
			gutschrift.StrMwstMwst = string.Empty;
			gutschrift.StrMwstSumme = string.Empty;

			// Texts are built exactly as for a booking: rates of zero or below are skipped, and
			// paired newlines keep both texts aligned.
			foreach (var item in gutschrift.MwstListe)
			{
				if (item.MwstSatz <= 0.0M) 
					continue;
				if (!string.IsNullOrEmpty(gutschrift.StrMwstSumme))
				{
					gutschrift.StrMwstMwst += "\n";
					gutschrift.StrMwstSumme += "\n";
				}
				gutschrift.StrMwstMwst += item.Strings.StrMwst;
				gutschrift.StrMwstSumme += item.Strings.StrDiffBrutto;
			}

			// The discount line is only added for a positive discount.
			if (gutschrift.RabattEuroImmer.HasValue)
			{
				if (gutschrift.RabattEuroImmer.Value > 0.0M)
				{
					if (!string.IsNullOrEmpty(gutschrift.StrMwstSumme))
					{
						gutschrift.StrMwstMwst += "\n";
						gutschrift.StrMwstSumme += "\n";
					}
					gutschrift.StrMwstMwst += "Rabatt";
					gutschrift.StrMwstSumme += string.Format("{0:c}", gutschrift.RabattEuroImmer.Value);
				}
			}
		}

		/// <summary>
		/// Analyse aller bezahlten Kassenbelege und Gutschriften für die Auswertung
		/// </summary>
		public static List<KasseAnalyse> Analyse(RegKasseAnalyse typ, int kassenId, DateTime? datumVon = null, DateTime? datumBis = null, int tagId = 0)
		{
			// The date range is used only when both bounds are given; it compares date parts and
			// includes both ends. Otherwise tagId selects the day, defaulting to 0. Receipts must
			// be paid.
			var buchungen = datumVon != null && datumBis != null
				? WelleNex.DbModel.StaticTables.Kassenbuchungen.Collection.Where(
					w =>
						w.IdKassenkassa == kassenId && w.Datum != null && w.Datum.Value.Date >= datumVon.Value.Date
						&& w.Datum.Value.Date <= datumBis.Value.Date && w.BuchungTyp == RegKasseTyp.Beleg && w.BuchungStatus == RegKasseStatus.Bezahlt)
				: WelleNex.DbModel.StaticTables.Kassenbuchungen.Collection.Where(
					w =>
						w.IdKassenkassa == kassenId && w.IdKassentag == tagId && w.BuchungTyp == RegKasseTyp.Beleg && w.BuchungStatus == RegKasseStatus.Bezahlt);

			// Credit notes are filtered by register and period or day only, with no status
			// condition.
			var gutschriften = datumVon != null && datumBis != null
				? WelleNex.DbModel.StaticTables.Kassenbuchungen.Collection.Where(
					w =>
						w.IdKassenkassa == kassenId && w.Datum != null && w.Datum.Value.Date >= datumVon.Value.Date
						&& w.Datum.Value.Date <= datumBis.Value.Date && w.BuchungTyp == RegKasseTyp.Gutschrift)
				: WelleNex.DbModel.StaticTables.Kassenbuchungen.Collection.Where(
					w =>
						w.IdKassenkassa == kassenId && w.IdKassentag == tagId && w.BuchungTyp == RegKasseTyp.Gutschrift);

			// Rows are found by a linear search on their key field (article group, payment type or
			// operator), so each key yields at most one row.
			var liste = new List<KasseAnalyse>();

			// Buchung:

			foreach (var buchung in buchungen)
			{
				// Only the three handled analysis types add rows; any other typ value leaves the
				// list empty.
				switch (typ)
				{
					#region #Artikelgruppen

					case RegKasseAnalyse.Artikelgruppen:

						foreach (var position in buchung.BuchungPositionen)
						{
							// An empty group is replaced by the position name or a resource
							// string, and this is written back into the position object itself.
							if (string.IsNullOrEmpty(position.Gruppe))
								position.Gruppe = string.IsNullOrEmpty(position.Name) ? WelleNex._Resources.Languages.Strings.KEINE_GRUPPE : position.Name;

							var zeile1 = liste.FirstOrDefault(a => a.Artikelgruppe == position.Gruppe);
							if (zeile1 == null)
							{
								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = position.Gruppe,
									Zahlungsart = string.Empty,
									Bediener = string.Empty,
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == position.Mwst);
							// Rabatt is treated as a euro amount, and SummeBrutto plus Rabatt as
							// the pre-discount gross. Example: position 30, SummeBrutto 90, Rabatt
							// 10 gives 30 minus 10/100 of 30 percent, which is 27. A zero
							// SummeBrutto yields 0.
							var betragAnteilig = buchung.SummeBrutto == 0.0M
								? 0.0M
								: buchung.Rabatt > 0.0M
									? position.Summe - (buchung.Rabatt / 100.0M * ((position.Summe / (buchung.SummeBrutto + buchung.Rabatt)) * 100.0M))
									: position.Summe;

							if (bnm == null)
								zeile1.BrtNetMwst.Add(new KasseBrutNettMwst(position.Mwst, betragAnteilig, false));
							else
								bnm.BruttoBetragSummierenMit(betragAnteilig);

							// Menge sums the position quantities per group.
							zeile1.Menge += position.Menge;
						}
						break;

					#endregion #Artikelgruppen

					#region #Zahlungsarten

					case RegKasseAnalyse.Zahlungsarten:

						// One row per payment type. Each payment takes its share of every VAT
						// group by its income over the booking total. Example: group gross 50,
						// payment 60, SummeBrutto 100 gives 30. Menge counts payments.
						foreach (var zahlung in buchung.BuchungZahlungen)
						{
							var zeile1 = liste.FirstOrDefault(f => f.Zahlungsart == zahlung.Art);
							if (zeile1 == null)
							{
								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = string.Empty,
									Bediener = string.Empty,
									Zahlungsart = zahlung.Art,
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							foreach (var mwst in buchung.BuchungMwsteuern)
							{
								var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == mwst.Mwst);
								var betragAnteilig = buchung.SummeBrutto == 0.0M
									? 0.0M
									: (mwst.Brutto/100.0M) * (zahlung.Einnahme/buchung.SummeBrutto) * 100.0M;

								if (bnm == null)
									zeile1.BrtNetMwst.Add(new KasseBrutNettMwst(mwst.Mwst, betragAnteilig, false));
								else
									bnm.BruttoBetragSummierenMit(betragAnteilig);
							}

							zeile1.Menge++;
						}
						break;

					#endregion #Zahlungsarten

					#region #Bedienerinfo

					case RegKasseAnalyse.Bedienerinfo:

						// ergaenzt is reset per receipt, so an operator's Menge counts receipts
						// that have at least one position, not positions.
						var ergaenzt = false;
						foreach (var position in buchung.BuchungPositionen)
						{
							var zeile1 = liste.FirstOrDefault(a => a.Bediener == buchung.MitarbeiterBezeichnung);
							if (zeile1 == null)
							{
								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = string.Empty,
									Zahlungsart = string.Empty,
									Bediener = buchung.MitarbeiterBezeichnung,
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == position.Mwst);
							var betragAnteilig = buchung.SummeBrutto == 0.0M
								? 0.0M
								: buchung.Rabatt > 0.0M
									? position.Summe - (buchung.Rabatt / 100.0M * ((position.Summe / (buchung.SummeBrutto + buchung.Rabatt)) * 100.0M))
									: position.Summe;

							if (bnm == null)
								zeile1.BrtNetMwst.Add(new KasseBrutNettMwst(position.Mwst, betragAnteilig, false));
							else
								bnm.BruttoBetragSummierenMit(betragAnteilig);

							if (!ergaenzt)
							{
								zeile1.Menge++;
								ergaenzt = true;
							}
						}
						break;

					#endregion #Bedienerinfo
				}
			}

			// Gutschrift:

			foreach (var buchung in gutschriften)
			{
				// Credit notes are handled after all receipts, so their rows are normally already
				// present; a missing row or rate is logged as a warning and then created.
				switch (typ)
				{
					#region #Artikelgruppen

					case RegKasseAnalyse.Artikelgruppen:

						// Credit positions use the same discount share as receipts, but their
						// amount is subtracted. There is no guard on a zero SummeBrutto here.
						foreach (var position in buchung.BuchungGutschriften)
						{
							if (string.IsNullOrEmpty(position.Gruppe))
								position.Gruppe = string.IsNullOrEmpty(position.Name) ? WelleNex._Resources.Languages.Strings.KEINE_GRUPPE : position.Name;

							var zeile1 = liste.FirstOrDefault(a => a.Artikelgruppe == position.Gruppe);
							if (zeile1 == null)
							{
								Logger.Warning("Gutschrift ohne Buchung", "", "Analyse", "c:\\WelleNex GmbH\\KB16-SVN\\Model\\Apps\\Kasse\\RegKasseRechner.cs", 386);

								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = position.Gruppe,
									Zahlungsart = string.Empty,
									Bediener = string.Empty,
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == position.Mwst);
							var betragAnteilig = buchung.Rabatt > 0.0M
								? position.Summe - ((buchung.Rabatt / 100.0M) * ((position.Summe / (buchung.SummeBrutto + buchung.Rabatt)) * 100.0M))
								: position.Summe;

							if (bnm == null)
							{
								Logger.Warning("Gutschrift ohne Buchung", "", "Analyse", "c:\\WelleNex GmbH\\KB16-SVN\\Model\\Apps\\Kasse\\RegKasseRechner.cs", 407);
								// A rate that is new to the row starts at the negated amount,
								// which matches a subtraction from zero.
								zeile1.BrtNetMwst.Add(new KasseBrutNettMwst( position.Mwst, betragAnteilig * -1, false));
							}
							else
								bnm.BruttoBetragSubtrahierenMit(betragAnteilig);

							// Returned quantities reduce the group's Menge.
							zeile1.Menge -= position.Menge;
						}
						break;

					#endregion #Artikelgruppen

					#region #Zahlungsarten

					case RegKasseAnalyse.Zahlungsarten:

						// All credit notes go into a single row keyed by the name of the
						// Gutschrift payment type. ergaenzte counts each credit note once, and
						// amounts here are added rather than subtracted.
						var ergaenzte = false;
						foreach (var kb in buchung.BuchungGutschriften)
						{
							var zeile1 = liste.FirstOrDefault(f => f.Zahlungsart == RegKasseZahlArt.Gutschrift.ToString());
							if (zeile1 == null)
							{
								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = string.Empty,
									Bediener = string.Empty,
									Zahlungsart = RegKasseZahlArt.Gutschrift.ToString(),
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							foreach (var mwst in buchung.BuchungMwsteuern)
							{
								var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == mwst.Mwst);
								// Example: group gross 20, credit position 10, SummeBrutto 18 and
								// Rabatt 2 give 0.2 times 10/20 times 100, which is 10.
								var betragAnteilig = buchung.SummeBrutto == 0.0M
									? 0.0M
									: ((mwst.Brutto/100.0M) * (kb.Summe/(buchung.SummeBrutto + buchung.Rabatt)) * 100.0M);

								if (bnm == null)
								{
									Logger.Warning("Gutschrift ohne Buchung", "", "Analyse", "c:\\WelleNex GmbH\\KB16-SVN\\Model\\Apps\\Kasse\\RegKasseRechner.cs", 445);

									zeile1.BrtNetMwst.Add(new KasseBrutNettMwst(mwst.Mwst, betragAnteilig, false));
								}
								else
									bnm.BruttoBetragSummierenMit(betragAnteilig);
							}

							if (!ergaenzte)
							{
								zeile1.Menge++;
								ergaenzte = true;
							}
						}
						break;

					#endregion #Zahlungsarten

					#region #Bedienerinfo

					case RegKasseAnalyse.Bedienerinfo:
						// The operator row loses the credit amounts per rate, while its Menge
						// still goes up once per credit note that has positions.
						var ergaenzt = false;
						foreach (var position in buchung.BuchungGutschriften)
						{
							var zeile1 = liste.FirstOrDefault(a => a.Bediener == buchung.MitarbeiterBezeichnung);
							if (zeile1 == null)
							{
								Logger.Warning("Gutschrift ohne Buchung", "", "Analyse", "c:\\WelleNex GmbH\\KB16-SVN\\Model\\Apps\\Kasse\\RegKasseRechner.cs", 468);

								zeile1 = new KasseAnalyse()
								{
									Artikelgruppe = string.Empty,
									Zahlungsart = string.Empty,
									Bediener = buchung.MitarbeiterBezeichnung,
									Menge = 0,
									BrtNetMwst = new List<KasseBrutNettMwst>()
								};

								liste.Add(zeile1);
							}

							var bnm = zeile1.BrtNetMwst.FirstOrDefault(w => w.MwstSatz == position.Mwst);
							var betragAnteilig = buchung.Rabatt > 0.0M
								? position.Summe - (buchung.Rabatt / 100.0M * ((position.Summe / (buchung.SummeBrutto + buchung.Rabatt)) * 100.0M))
								: position.Summe;

							if (bnm == null)
							{
								Logger.Warning("Gutschrift ohne Buchung", "", "Analyse", "c:\\WelleNex GmbH\\KB16-SVN\\Model\\Apps\\Kasse\\RegKasseRechner.cs", 489);
								zeile1.BrtNetMwst.Add(new KasseBrutNettMwst(position.Mwst, betragAnteilig * -1M, false));
							}
							else
								bnm.BruttoBetragSubtrahierenMit(betragAnteilig);

							if (!ergaenzt)
							{
								zeile1.Menge++;
								ergaenzt = true;
							}
						}
						break;

					#endregion #Bedienerinfo
				}
			}

			// Rows are returned in the order their keys first appeared.
			return liste;
		}
	}
}
