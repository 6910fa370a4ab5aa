/*
 * Fills a combit ListLabel print job with report variables and data tables for one of four kinds
 * of job: a business document, a dunning notice (Mahnung), a register-till booking, or fixed
 * sample data when the dummy flag is set. Both GeneratePrintjob overloads create a RichTextBox and
 * hand it to AddWizardElements. That method picks a branch from the dummy flag and from which
 * sources are non-null, adds the variables for that branch, and binds either a DataSet or an
 * object provider. Every call then ends in AddGeneralVariables, which adds customer, booking,
 * total and staff variables using fixed fallback orders. SetzeMwstText and
 * DatatablePosRowStandards are shared helpers for VAT text and position rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WelleNex.Credentials;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using combit.ListLabel21;
using combit.ListLabel21.DataProviders;
using WelleNex.Mahnungen;
using static WelleNex.DbModel.TableDescription.Dokument;
namespace WelleNex.DbModel.ListLabel
{
    /// <summary>
    /// Extension methods on the ListLabel object. The class keeps no state between calls, so each
    /// job is built only from the arguments, Settings.Instance, the StaticTables collections and
    /// the DAL queries made during the call.
    /// </summary>
    public static class Wizard
    {
        /// <summary>
        /// Central builder. dokument, regkabuchung and mahnung are the possible data sources, and
        /// more than one may be non-null; most values in this method then prefer dokument, then
        /// mahnung, then the booking. rtb is only used to test position descriptions for empty RTF,
        /// and the caller owns its lifetime. druckkopiebetreff becomes DruckKopie, duplikat becomes
        /// Buchung.Duplikat, and dummy selects sample data instead of real data.
        /// </summary>
        private static void AddWizardElements(
            this combit.ListLabel21.ListLabel lila,
            TableDescription.Dokument dokument,
            TableDescription.Kassenbuchung regkabuchung,
            Mahnung mahnung,
            string druckkopiebetreff,
            RichTextBox rtb,
            bool duplikat,
            bool dummy)
        {
            // Accumulators for the newline-separated texts built in the payment and chapter loops
            // below; they stay empty when there is nothing to list.
            var anzahlungText = string.Empty;
            var anzahlungWert = string.Empty;
            var kapitelname = string.Empty;
            var nummern = string.Empty;
            var kapitelsumme = string.Empty;
            // Only invoices (DokumentRechnung) carry payments. For any other document type, and
            // when dokument is null, this is null, and the payment text and the Payments table
            // fall back to empty values or a placeholder row.
            var bezahlungen = (dokument is TableDescription.DokumentRechnung) ? (dokument as TableDescription.DokumentRechnung).Payments : null;
            // Totals grouped by chapter key, computed once and read later for the Kapitel.*
            // variables; each entry's Value supplies SummeBrutto and SummeNetto. This is null
            // whenever there is no document.
            var summenBeiGruppe = dokument != null ? DokumentRechner.BerechnungUeberGruppen(dokument) : null;
            // The till and the customer are resolved from the in-memory StaticTables collections
            // by the booking's IDs. FirstOrDefault returns null when nothing matches, and each
            // later use of regkasse and customer checks for null first.
            var regkasse = regkabuchung != null ? StaticTables.Kassenkassen.Collection.FirstOrDefault(w => w.ID == regkabuchung.IdKassenkassa) : null;
            var customer = regkabuchung == null ? null : StaticTables.Customers.Collection.FirstOrDefault(w => w.ID == regkabuchung.IdKunde);
            // Earlier receipts for a Mahnung. A Mahnung with ID 0 reads the payments of its
            // invoice from the payment table; any other ID reads the payments logged against that
            // reminder. Both filters are interpolated from numeric IDs. The value stays null
            // without a Mahnung, which later selects a hand-built, empty BisherigeZahlungen table.
            var bisherigeMahnungen = mahnung == null ? null : mahnung.ID == 0 ?
                DAL.Payment.GetDataTable($"ID_DokumentRechnung = {mahnung.ID_DokumentRechnung}") :
                DAL.PayReminderLogPayment.GetDataTable($"ID_PayReminderLog = {mahnung.ID}");
            // Three branches. Real data runs when dummy is false and there is a document, a
            // Mahnung, or a booking with UseAvierForRegKasse enabled. Sample data runs when dummy
            // is true and there is no booking. An object provider over the booking covers every
            // other case that has a booking. When dummy is false and all three sources are null,
            // no branch runs and only the general variables are added.
            if (!dummy && (dokument != null || mahnung != null || (regkabuchung != null && Settings.Instance.UseAvierForRegKasse)))
            {
                // The document flags are type tests on dokument. The Mahnung flag follows the
                // mahnung argument instead, and Sammelrechnung and Schlussrechnung are false in
                // this branch.
                lila.Variables.Add("DokumentTyp.Angebot", dokument is TableDescription.DokumentAngebot);
                lila.Variables.Add("DokumentTyp.Auftrag", dokument is TableDescription.DokumentAuftrag);
                lila.Variables.Add("DokumentTyp.Bestellung", dokument is TableDescription.DokumentBestellung);
                lila.Variables.Add("DokumentTyp.Gutschrift", dokument is TableDescription.DokumentGutschrift);
                lila.Variables.Add("DokumentTyp.Lieferschein", dokument is TableDescription.DokumentLieferschein);
                lila.Variables.Add("DokumentTyp.Mahnung", mahnung != null);
                lila.Variables.Add("DokumentTyp.Rechnung", dokument is TableDescription.DokumentRechnung);
                lila.Variables.Add("DokumentTyp.Sammelrechnung", false);
                lila.Variables.Add("DokumentTyp.Schlussrechnung", false);
                // VAT split of the document. It is null for jobs with only a Mahnung or only a
                // booking; the slot loop and the totals below then take values from the booking or
                // use zero.
                var summenBeiMWST = dokument != null ? DokumentRechner.Berechnung(dokument) : null;
                var hatPositionsMwst = false;
                // Adds MwSt.Wert, NettoSumme, VAT and Text for numbered slots up to 6. The inner
                // foreach loops advance i themselves, so filled slots start at 1 and the for loop
                // resumes after the last one. Example: a document with 2 rates enters at i = 0,
                // writes slots 1 and 2, and i then becomes 3; because 3 > 2, slots 3 to 6 get
                // zeros. A single-rate document without a booking never meets the first condition,
                // so slots 0 to 6 are all zero.
                for (var i = 0; i <= 6; i++)
                {
                    // Only a split over more than one rate is listed. The i <= Count test holds
                    // only on the first pass, because the foreach leaves i at Count and the loop
                    // increment then moves it past Count.
                    if (summenBeiMWST != null && (i <= summenBeiMWST.Aufteilungen.Count && summenBeiMWST.Aufteilungen.Count > 1))
                    {
                        foreach (var gruppierteVat in summenBeiMWST.Aufteilungen)
                        {
                            i++;
                            lila.Variables.Add($"MwSt.Wert{i}", gruppierteVat.MwStBetragGerundet);
                            lila.Variables.Add($"MwSt.NettoSumme{i}", gruppierteVat.NettoBetragGerundet);
                            lila.Variables.Add($"MwSt.VAT{i}", gruppierteVat.MwStSatz);
                            lila.Variables.Add($"MwSt.Text{i}", gruppierteVat.NettoBetragGerundet != 0 ? SetzeMwstText(gruppierteVat.MwStSatz, gruppierteVat.NettoBetragGerundet, gruppierteVat.MwStBetragGerundet) : string.Empty);
                        }
                    }
                    else
                        if (regkabuchung != null && regkabuchung.BuchungMwsteuern != null && !hatPositionsMwst)
                    {
                        // Booking rates. The hatPositionsMwst flag lets this run once, on the
                        // first pass. A booking with 3 VAT entries fills slots 1 to 3, and slots 4
                        // to 6 get zeros. With an empty BuchungMwsteuern the flag still becomes
                        // true, no slot 0 is written, and slots 1 to 6 are zero.
                        foreach (var gruppierteVat in regkabuchung.BuchungMwsteuern)
                        {
                            i += 1;
                            lila.Variables.Add($"MwSt.Wert{i}", gruppierteVat.Betrag);
                            lila.Variables.Add($"MwSt.NettoSumme{i}", gruppierteVat.Netto);
                            lila.Variables.Add($"MwSt.VAT{i}", gruppierteVat.Mwst);
                            lila.Variables.Add($"MwSt.Text{i}", gruppierteVat.Netto != 0 ? SetzeMwstText(gruppierteVat.Mwst, gruppierteVat.Netto, gruppierteVat.Betrag) : string.Empty);
                        }
                        hatPositionsMwst = true;
                    }
                    else
                    {
                        // Zero slot, so that each name for this index exists with zero values and
                        // empty text when there is no rate for it.
                        lila.Variables.Add($"MwSt.Wert{i}", 0);
                        lila.Variables.Add($"MwSt.NettoSumme{i}", 0);
                        lila.Variables.Add($"MwSt.VAT{i}", 0);
                        lila.Variables.Add($"MwSt.Text{i}", string.Empty);
                    }
                }
                // With several rates, or without a document, the header and the sum label come
                // from settings. The else path always has a document, so summenBeiMWST is set
                // there. That path leaves the header empty and prints the single rate with the
                // percent text appended; for example, a rate of 19.50 formatted with "0.##" gives
                // "19.5" followed by MwstProzentText.
                if (dokument == null || (summenBeiMWST != null && summenBeiMWST.Aufteilungen.Count > 1))
                {
                    lila.Variables.Add("MwSt.Kopfzeile", Settings.Instance.MwstProzentText);
                    lila.Variables.Add("MwSt.Text", Settings.Instance.MwstSummeText);
                }
                else
                {
                    lila.Variables.Add("MwSt.Kopfzeile", string.Empty);
                    lila.Variables.Add("MwSt.Text", summenBeiMWST.MwStList.FirstOrDefault().ToString("0.##") + Settings.Instance.MwstProzentText);
                }

                // Total VAT is the calculated document total. Without a document it is the
                // booking's gross minus net, e.g. 119.00 − 100.00 = 19.00. For a job with only a
                // Mahnung it is 0.
                lila.Variables.Add("MwSt.Summe", summenBeiMWST != null ? summenBeiMWST.SummeMwst : (regkabuchung != null) ? regkabuchung.SummeBrutto - regkabuchung.SummeNetto : (regkabuchung != null ? (regkabuchung.SummeBrutto - regkabuchung.SummeNetto) : 0));
                // Surcharge name: the document's own name when set, otherwise the name on the
                // invoice behind the Mahnung. A document with a null name and no Mahnung gives an
                // empty string. Mahnung.DokumentRechnung is read without a null check here and in
                // several lines below, so a Mahnung passed in needs a non-null DokumentRechnung.
                lila.Variables.Add("AbschlagText",
                    (dokument != null && dokument.ZuschlagName != null)
                        ? dokument.ZuschlagName
                        : (mahnung != null)
                            ? mahnung.DokumentRechnung.ZuschlagName
                            : string.Empty);
                // The surcharge value is 0 when there is no calculation or when its surcharge sum
                // is zero.
                lila.Variables.Add("AbschlagWert", summenBeiMWST != null && summenBeiMWST.SummeZuschlag != 0 ? summenBeiMWST.SummeZuschlag : 0);
                lila.Variables.Add("AnzahlungOffen", dokument != null ? dokument.OffeneBetrag : 0);
                // Empty text defaults. The payment block further down adds these two names again,
                // either with the collected payment lines or with empty text.
                lila.Variables.Add("AnzahlungText", string.Empty, LlFieldType.Text);
                lila.Variables.Add("AnzahlungWert", string.Empty, LlFieldType.Text);
                lila.Variables.Add("DruckKopie", druckkopiebetreff, LlFieldType.Text);
                // RTF field: the document text, else the text of the Mahnung's invoice, else the
                // booking text, else empty.
                lila.Variables.Add("ExtraText",
                    dokument != null
                        ? dokument.ExtraText
                        : mahnung != null
                            ? mahnung.DokumentRechnung.ExtraText
                            : regkabuchung != null ? regkabuchung.Text
                            : regkabuchung != null ? regkabuchung.Text : string.Empty, LlFieldType.RTF);
                // Without a document or a Mahnung the due date is the current time, so a job with
                // only a booking still gets a date. The due date is shown if either the document
                // or the Mahnung asks for it; it is false for jobs with only a booking.
                lila.Variables.Add("FaelligkeitsDatum",
                    dokument != null
                        ? dokument.FaelligkeitsDatum
                        : (mahnung != null) ? mahnung.FaelligkeitsDatum : DateTime.Now);
                lila.Variables.Add("ZeigeFaelligkeit",
                    (dokument != null && dokument.ZeigeFaelligkeit) ||
                    (mahnung != null && mahnung.ZeigeFaelligkeit));
                // The customer number under which this business is known to the distributor; it is
                // empty when the document has no Distributor.
                lila.Variables.Add("KundennummerLieferant", (dokument != null && dokument.Distributor != null) ? dokument.Distributor.MeineKundennummer : string.Empty, LlFieldType.Text);
                lila.Variables.Add("Leistungszeitraum",
                    dokument != null
                        ? dokument.Leistungszeitraum
                        : (mahnung != null) ? mahnung.DokumentRechnung.Leistungszeitraum : string.Empty);
                // Same fallback as AbschlagText: the document's discount name when set, else the
                // one on the Mahnung's invoice, else empty. Referenz below follows the same
                // pattern.
                lila.Variables.Add("RabattText",
                    (dokument != null && dokument.RabattName != null)
                        ? dokument.RabattName
                        : (mahnung != null)
                            ? mahnung.DokumentRechnung.RabattName
                            : string.Empty);
                // Discount value: the calculated sum, but only when it is positive. Otherwise it
                // is the net discount of the Mahnung's invoice, or 0. A document with no discount
                // and no Mahnung therefore gives 0.
                lila.Variables.Add("RabattWert", summenBeiMWST != null && summenBeiMWST.SummeRabatt > 0 ? summenBeiMWST.SummeRabatt : mahnung != null ? mahnung.DokumentRechnung.RabattNetto : 0);
                lila.Variables.Add("Referenz",
                    (dokument != null && dokument.ReferenzText != null)
                        ? dokument.ReferenzText
                        : (mahnung != null)
                            ? mahnung.DokumentRechnung.ReferenzText
                            : string.Empty);
                lila.Variables.Add("Schlusstext", dokument != null ? dokument.Schlusstext : string.Empty, LlFieldType.RTF);
                lila.Variables.Add("Skonto", dokument != null ? dokument.SkontoText : string.Empty);
                // Cash discount is offered only when the Skonto credential is active and the
                // document is an invoice.
                lila.Variables.Add("UseSkonto", CredentialManager.Credential.Skonto.Aktiv && dokument is TableDescription.DokumentRechnung);

                // Shipping follows the document, else the Mahnung's invoice. For a document the
                // value comes from the calculation result, not from a field on the document.
                lila.Variables.Add("VersandkostenText", dokument != null ? dokument.VersandkostenName : mahnung != null ? mahnung.DokumentRechnung.VersandkostenName : string.Empty);
                lila.Variables.Add("VersandkostenWert", summenBeiMWST != null ? summenBeiMWST.SummeVersandkosten : mahnung != null ? mahnung.DokumentRechnung.VersandkostenNetto : 0);
                // For a job with only a booking, the intro text is "Kasse: " followed by the till
                // name, and only when the till was found in StaticTables.
                lila.Variables.Add("Vortext",
                    dokument != null
                        ? dokument.Vortext
                        : mahnung != null
                            ? mahnung.Vortext
                            : regkasse != null
                                ? string.Format("Kasse: {0}", regkasse.Name) : string.Empty, LlFieldType.RTF);
                // Currency: the document's code if set, else the Mahnung's code, else the default
                // currency from settings.
                lila.Variables.Add("Waehrung", dokument != null && dokument.CurCode != null ? dokument.CurCode : mahnung != null ? mahnung.CurCode : Settings.Instance.Waehrung);
                lila.Variables.Add("Zahlungsbedingungen", dokument != null ? dokument.ZahlungsBedingungen : mahnung != null ? mahnung.ZahlungsBedingungen : string.Empty, LlFieldType.RTF);
                // Logo and totals are on for any booking. ZeigeSumme and IsBrutto are also true
                // whenever there is no document.
                lila.Variables.Add("ZeigeLogo", (dokument != null && dokument.ZeigeLogo) || (mahnung != null && mahnung.ZeigeLogo) || regkabuchung != null);
                lila.Variables.Add("ZeigeSumme", dokument == null || dokument.ZeigeSumme || regkabuchung != null);
                lila.Variables.Add("ZusatzVorlage", dokument != null && dokument.Template != null ? dokument.Template : mahnung != null ? mahnung.Template : string.Empty);
                lila.Variables.Add("IsBrutto", dokument == null || dokument.IsBrutto || regkabuchung != null);
                // Status: the document's status, else the status of the Mahnung's invoice, else 0.
                lila.Variables.Add("Status", dokument != null ? dokument.Status : mahnung != null ? mahnung.DokumentRechnung.Status : 0);
                // The discount column header is the localized RABATT text as soon as the document
                // positions or the booking positions have a positive total discount; otherwise it
                // is empty.
                lila.Variables.Add("RabattKopfzeile", (dokument != null && dokument.Positionen.Sum(s => s.SummeRabatt) > 0) || (regkabuchung != null && regkabuchung.BuchungPositionen.Sum(s => s.Rabatt) > 0) || (regkabuchung != null && regkabuchung.BuchungPositionen.Sum(s => s.Rabatt) > 0) ? Strings.RABATT : string.Empty);
                // Builds two parallel newline-separated columns with one line per payment: the
                // date as dd.MM.yyyy plus the remark, and the currency from settings plus the
                // amount in N format. For example, a payment of 250 yields a line ending in
                // "250.00", with the culture's separators. zahlung.Datum.Value throws if a payment
                // has no date.
                if (bezahlungen != null && bezahlungen.Any())
                {
                    foreach (var zahlung in bezahlungen)
                    {
                        anzahlungText += string.Format("{0:dd.MM.yyyy} {1}\n", zahlung.Datum.Value, zahlung.Bemerkungen);
                        anzahlungWert += string.Format("{0} {1:N}\n", Settings.Instance.Waehrung, zahlung.Betrag);
                    }
                    lila.Variables.Add("AnzahlungText", anzahlungText, LlFieldType.Text);
                    lila.Variables.Add("AnzahlungWert", anzahlungWert, LlFieldType.Text);
                }
                else
                {
                    lila.Variables.Add("AnzahlungText", string.Empty);
                    lila.Variables.Add("AnzahlungWert", string.Empty);
                }
                // The dunning step exists only for invoices and is chosen by the document's
                // MahnStatus level; when it is null, the Mahnung's own values are used.
                // OffeneForderung adds fees and interest to the open amount, e.g. 100 open + 20
                // fees + 5 interest = 125.
                var mahnschritt = (dokument is TableDescription.DokumentRechnung) ? Settings.Instance.GetMahnSchrittByLevel(dokument.MahnStatus) : null;
                lila.Variables.Add("Mahnung.Betreff", (mahnschritt != null) ? mahnschritt.Bezeichnung : (mahnung != null) ? mahnung.Bezeichnung : string.Empty);
                lila.Variables.Add("Mahnung.Mahnspesen", (mahnschritt != null) ? mahnschritt.Mahnspesen : (mahnung != null) ? mahnung.Mahnspesen : 0);
                lila.Variables.Add("Mahnung.OffeneForderung", (mahnschritt != null) ? dokument.OffeneBetrag + mahnschritt.Mahnspesen + mahnschritt.Verzugszinsen : (mahnung != null) ? mahnung.Offen + mahnung.Mahnspesen + mahnung.Verzugszinsen : 0);
                lila.Variables.Add("Mahnung.OffenerBetrag", dokument != null ? dokument.OffeneBetrag : mahnung != null ? mahnung.Offen : 0);
                lila.Variables.Add("Mahnung.Rechnungsbetrag", dokument != null ? dokument.SummeBrutto : mahnung != null ? mahnung.SummeBrutto : 0);
                lila.Variables.Add("Mahnung.Rechnungsdatum", dokument != null ? dokument.Datum : mahnung != null ? mahnung.DokumentRechnung.Datum : DateTime.Now);
                // Starts at 0. When earlier receipts exist, the BisherigeZahlungen block below
                // adds this name again with their sum.
                lila.Variables.Add("Mahnung.SummeEingaenge", 0);
                lila.Variables.Add("Mahnung.Verzugszinsen", (mahnschritt != null) ? mahnschritt.Verzugszinsen : (mahnung != null) ? mahnung.Verzugszinsen : 0);
                // One line per group with a non-empty key, numbered from 1 in iteration order. Two
                // groups "A" and "B" with totals 100 and 50.5 give Nummer "1\n2\n", Name "A\nB\n"
                // and Summe "# 100.00 §\n# 50.50 §\n", in the culture's N format.
                var cnt = 0;
                if (summenBeiGruppe != null)
                {
                    foreach (var outSummePosKap in summenBeiGruppe.Where(element => !string.IsNullOrEmpty(element.Key)))
                    {
                        cnt += 1;
                        kapitelname += outSummePosKap.Key + "\n";
                        nummern += cnt + "\n";
                        // The brutto/netto choice follows the document. dokument is non-null here
                        // because summenBeiGruppe is only computed for a document.
                        var total = dokument.IsBrutto ? outSummePosKap.Value.SummeBrutto : outSummePosKap.Value.SummeNetto;
                        kapitelsumme += string.Format("# {0:N} §\n", total);
                    }
                }
                lila.Variables.Add("Kapitel.Nummer", nummern);
                lila.Variables.Add("Kapitel.Name", kapitelname);
                lila.Variables.Add("Kapitel.Summe", kapitelsumme);
                // Tables bound at the end of this branch. The dummy branch builds tables with the
                // same four names, and with the same columns for Positionen, Payments and MwSt.
                var ds = new DataSet();
                // Einkaufspreis and Summe are decimal and IsAlternativposition is bool. The other
                // columns have no type given and so default to string, and assigned numbers are
                // converted to text.
                var dtPositionen = new DataTable("Positionen");
                dtPositionen.Columns.Add("Artikelbeschreibung");
                dtPositionen.Columns.Add("Artikelname");
                dtPositionen.Columns.Add("Artikelnummer");
                dtPositionen.Columns.Add("ArtikelnummerDokument");
                dtPositionen.Columns.Add("Barcode");
                dtPositionen.Columns.Add("Einheit");
                dtPositionen.Columns.Add("Einzelpreis");
                dtPositionen.Columns.Add("Einkaufspreis", typeof(decimal));
                dtPositionen.Columns.Add("Kapitelname");
                dtPositionen.Columns.Add("Kommentar");
                dtPositionen.Columns.Add("Menge");
                dtPositionen.Columns.Add("MwSt");
                dtPositionen.Columns.Add("Positionsnummer");
                dtPositionen.Columns.Add("Rabatt");
                dtPositionen.Columns.Add("Summe", typeof(decimal));
                dtPositionen.Columns.Add("Unterkapitel");
                dtPositionen.Columns.Add("Zusatzfeld1");
                dtPositionen.Columns.Add("Zusatzfeld2");
                dtPositionen.Columns.Add("Zusatzfeld3");
                dtPositionen.Columns.Add("Zusatzfeld4");
                dtPositionen.Columns.Add("Zusatzfeld5");
                dtPositionen.Columns.Add("Zusatzfeld6");
                dtPositionen.Columns.Add("Zusatzfeld7");
                dtPositionen.Columns.Add("Zusatzfeld8");
                dtPositionen.Columns.Add("Zusatzfeld9");
                dtPositionen.Columns.Add("Zusatzfeld10");
                dtPositionen.Columns.Add("BildPfad");
                dtPositionen.Columns.Add("IsAlternativposition", typeof(bool));
                // Row source, in order: the document's positions; a till booking's positions
                // unless it is a credit note; a booking's credit lines; otherwise a single
                // placeholder row. Each path that finds no rows adds a placeholder, so Positionen
                // never ends up empty.
                if (dokument != null && dokument.Positionen != null && dokument.Positionen.Count > 0)
                {
                    //Klassische Variante Positionen
                    foreach (var position in dokument.Positionen)
                    {
                        // Every column of a document row is set here directly; this path does not
                        // use DatatablePosRowStandards.
                        var testrow = dtPositionen.NewRow();
                        try
                        {
                            // The RichTextBox parses the stored RTF so that a description holding
                            // only formatting and whitespace is printed as empty. When the text is
                            // not empty, the original RTF, not the plain text, goes into the row.
                            // If assigning Rtf throws, for example for a string that is not RTF,
                            // the raw value is used.
                            rtb.Rtf = position.Beschreibung;
                            testrow["Artikelbeschreibung"] = string.IsNullOrWhiteSpace(rtb.Text) ? string.Empty : position.Beschreibung;
                        }
                        catch
                        {
                            testrow["Artikelbeschreibung"] = position.Beschreibung;
                        }

                        testrow["Artikelname"] = position.Artikelname;
                        // Artikelnummer prefers the linked product's CodeNr. ArtikelnummerDokument
                        // prefers the number stored on the position, then falls back to CodeNr,
                        // then to empty.
                        testrow["Artikelnummer"] = position.Product != null ? position.Product.CodeNr.ToString() : position.Artikelnummer;
                        testrow["ArtikelnummerDokument"] = string.IsNullOrEmpty(position.Artikelnummer) ? (position.Product != null ? position.Product.CodeNr.ToString() : string.Empty) : position.Artikelnummer;
                        testrow["Barcode"] = position.Product == null ? string.Empty : position.Product.BarCodeNr;
                        testrow["Einheit"] = position.Einheit ?? string.Empty;
                        testrow["Kapitelname"] = position.HauptGruppe ?? string.Empty;
                        testrow["Kommentar"] = position.Product != null ? position.Product.ShortComment : string.Empty;
                        // The purchase price is 0 without a linked product, and the extra fields
                        // and image path are empty.
                        testrow["Einkaufspreis"] = position.Product != null ? position.Product.PurchasePrice : 0;
                        testrow["Menge"] = position.Menge;
                        // The rate becomes a string such as "20" or "7.5" from the format "#0.##".
                        testrow["MwSt"] = position.MwStProzent.ToString("#0.##");

                        testrow["Positionsnummer"] = position.PosNummer;

                        // A zero discount leaves the cell empty instead of printing 0.00.
                        testrow["Rabatt"] = position.RabattProzent == 0 ? string.Empty : position.RabattProzent.ToString("N");
                        testrow["Unterkapitel"] = position.SubGruppe;
                        testrow["Zusatzfeld1"] = position.Product == null ? string.Empty : position.Product.Field1;
                        testrow["Zusatzfeld2"] = position.Product == null ? string.Empty : position.Product.Field2;
                        testrow["Zusatzfeld3"] = position.Product == null ? string.Empty : position.Product.Field3;
                        testrow["Zusatzfeld4"] = position.Product == null ? string.Empty : position.Product.Field4;
                        testrow["Zusatzfeld5"] = position.Product == null ? string.Empty : position.Product.Field5;
                        testrow["Zusatzfeld6"] = position.Product == null ? string.Empty : position.Product.Field6;
                        testrow["Zusatzfeld7"] = position.Product == null ? string.Empty : position.Product.Field7;
                        testrow["Zusatzfeld8"] = position.Product == null ? string.Empty : position.Product.Field8;
                        testrow["Zusatzfeld9"] = position.Product == null ? string.Empty : position.Product.Field9;
                        testrow["Zusatzfeld10"] = position.Product == null ? string.Empty : position.Product.Field10;
                        if (position.Product != null)
                        {
                            testrow["BildPfad"] = position.Product.PhotoPath ?? string.Empty;
                        }
                        else
                        {
                            testrow["BildPfad"] = string.Empty;
                        }
                        testrow["IsAlternativposition"] = position.IsAlternativposition;
                        // Unit price and sum follow the document's brutto/netto mode. Sums are
                        // rounded to 2 places away from zero, so 12.345 becomes 12.35, where the
                        // default banker's rounding would give 12.34.
                        if (dokument.IsBrutto)
                        {
                            testrow["Einzelpreis"] = position.EinzelpreisBrutto;
                            testrow["Summe"] = Math.Round(position.SummeBrutto, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            testrow["Einzelpreis"] = position.EinzelpreisNetto;
                            testrow["Summe"] = Math.Round(position.SummeNetto, 2, MidpointRounding.AwayFromZero);
                        }
                        dtPositionen.Rows.Add(testrow);
                    }
                }
                else if (regkabuchung != null && regkabuchung.BuchungPositionen != null && regkabuchung.BuchungTyp != RegKasseTyp.Gutschrift)
                {
                    // Registerkasse Bons
                    var positionsnummer = 0;
                    // Till positions are numbered 1, 2, 3 in list order rather than taken from
                    // stored numbers.
                    if (regkabuchung.BuchungPositionen.Any())
                    {
                        foreach (var position in regkabuchung.BuchungPositionen)
                        {
                            positionsnummer += 1;
                            var regkassenbonPos = dtPositionen.NewRow();
                            // Description, barcode, unit and purchase price come from the product
                            // in StaticTables whose ID matches IdProdukt. Each lookup runs once
                            // for the null test and once for the read, and a missing product
                            // yields empty text or 0.
                            regkassenbonPos["Artikelbeschreibung"] = StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt) == null ? string.Empty : StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt).Description;
                            regkassenbonPos["Artikelname"] = position.Name;
                            regkassenbonPos["Artikelnummer"] = position.Nummer;
                            regkassenbonPos["ArtikelnummerDokument"] = position.Nummer;
                            regkassenbonPos["Barcode"] = StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt) == null ? string.Empty : StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt).BarCodeNr;
                            regkassenbonPos["Einheit"] = StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt) == null ? string.Empty : StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt).Unit;
                            regkassenbonPos["Einzelpreis"] = position.Preis;
                            regkassenbonPos["Einkaufspreis"] = StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt) == null ? 0 : StaticTables.Products.Collection.FirstOrDefault(w => w.ID == position.IdProdukt).PurchasePrice;
                            regkassenbonPos["Menge"] = position.Menge;
                            // The rate uses "0.##", so 20.00 prints as "20".
                            regkassenbonPos["MwSt"] = position.Mwst.ToString("0.##");
                            regkassenbonPos["Positionsnummer"] = positionsnummer;
                            // Discount text: a fixed amount wins and is formatted as currency in
                            // the current culture. Otherwise a percentage such as 12.5 becomes
                            // "12.5% " with a trailing space. With neither, it is empty.
                            var rabatt = position.RabattInEuro != null ? string.Format("{0:c}", position.RabattInEuro) : position.RabattInProzent != null ? string.Format("{0:0.##}% ", position.RabattInProzent.Value) : string.Empty;
                            regkassenbonPos["Rabatt"] = rabatt;
                            regkassenbonPos["Summe"] = position.Summe;

                            // Passing false keeps the values set above. It only blanks the
                            // chapter, comment, extra-field and image columns and sets
                            // IsAlternativposition to false.
                            dtPositionen.Rows.Add(DatatablePosRowStandards(regkassenbonPos, false));
                        }
                    }
                    else
                    {
                        // An empty position list still yields one "no position" row through the
                        // helper.
                        var row = dtPositionen.NewRow();
                        dtPositionen.Rows.Add(DatatablePosRowStandards(row, true));
                    }
                }
                else if (regkabuchung != null && regkabuchung.BuchungGutschriften != null)
                {
                    // Regkassen Gutschriften
                    var positionsnummer = 0;
                    // Credit lines carry no product link here, so description, barcode and unit
                    // are empty and the purchase price is 0. Rows are numbered from 1, and the
                    // discount is copied as given.
                    if (regkabuchung.BuchungGutschriften.Any())
                    {
                        foreach (var position in regkabuchung.BuchungGutschriften)
                        {
                            positionsnummer += 1;
                            var gutschrift = dtPositionen.NewRow();
                            gutschrift["Artikelbeschreibung"] = string.Empty;
                            gutschrift["Artikelname"] = position.Name;
                            gutschrift["Artikelnummer"] = position.Nummer;
                            gutschrift["ArtikelnummerDokument"] = position.Nummer;
                            gutschrift["Barcode"] = string.Empty;
                            gutschrift["Einheit"] = string.Empty;
                            gutschrift["Einzelpreis"] = position.Preis;
                            gutschrift["Einkaufspreis"] = 0;
                            gutschrift["Menge"] = position.Menge;
                            gutschrift["MwSt"] = position.Mwst.ToString("0.##");
                            gutschrift["Positionsnummer"] = positionsnummer;
                            gutschrift["Rabatt"] = position.Rabatt;
                            gutschrift["Summe"] = position.Summe;
                            dtPositionen.Rows.Add(DatatablePosRowStandards(gutschrift, false));
                        }
                    }
                    else
                    {
                        var row = dtPositionen.NewRow();
                        dtPositionen.Rows.Add(DatatablePosRowStandards(row, true));
                    }
                }
                else
                {
                    var row = dtPositionen.NewRow();
                    dtPositionen.Rows.Add(DatatablePosRowStandards(row, true));
                }
                ds.Tables.Add(dtPositionen);
                var dataTablePayments = new DataTable
                {
                    TableName = "Payments"
                };
                dataTablePayments.Columns.Add("Bemerkungen");
                dataTablePayments.Columns.Add("Betrag", typeof(decimal));
                dataTablePayments.Columns.Add("Datum", typeof(DateTime));
                dataTablePayments.Columns.Add("ID", typeof(decimal));
                dataTablePayments.Columns.Add("ID_DokumentRechnung", typeof(decimal));
                dataTablePayments.Columns.Add("ID_KassenbuchEintrag", typeof(decimal));
                dataTablePayments.Columns.Add("MahnspesenVerzugszinsen", typeof(decimal));
                dataTablePayments.Columns.Add("Skonto", typeof(decimal));
                // Payments table: the invoice's payments with all their fields; otherwise the
                // booking's payments; otherwise one zero placeholder row. The table therefore
                // holds at least one row.
                if (bezahlungen != null && bezahlungen.Any())
                {
                    foreach (var bezahlung in bezahlungen)
                    {
                        var dataRow = dataTablePayments.NewRow();
                        dataRow["Bemerkungen"] = bezahlung.Bemerkungen;
                        dataRow["Betrag"] = bezahlung.Betrag;
                        dataRow["Datum"] = bezahlung.Datum;
                        dataRow["ID"] = bezahlung.ID;
                        dataRow["ID_DokumentRechnung"] = bezahlung.ID_DokumentRechnung;
                        dataRow["ID_KassenbuchEintrag"] = bezahlung.ID_KassenbuchEintrag;
                        dataRow["MahnspesenVerzugszinsen"] = bezahlung.MahnspesenVerzugszinsen;
                        dataRow["Skonto"] = bezahlung.Skonto;
                        dataTablePayments.Rows.Add(dataRow);
                    }
                }
                else if (regkabuchung != null && regkabuchung.BuchungZahlungen.Any())
                {
                    foreach (var bezahlung in regkabuchung.BuchungZahlungen)
                    {
                        var dataRow = dataTablePayments.NewRow();
                        // Booking payments use Art as the remark and Einnahme as the amount, and
                        // the link and fee columns are 0.
                        dataRow["Bemerkungen"] = bezahlung.Art;
                        dataRow["Betrag"] = bezahlung.Einnahme;
                        dataRow["Datum"] = bezahlung.Datum;
                        dataRow["ID"] = bezahlung.ID;
                        dataRow["ID_DokumentRechnung"] = 0;
                        dataRow["ID_KassenbuchEintrag"] = 0;
                        dataRow["MahnspesenVerzugszinsen"] = 0;
                        dataRow["Skonto"] = 0;
                        dataTablePayments.Rows.Add(dataRow);
                    }
                }
                else
                {
                    // Placeholder used when neither source has payments: remark "Buchungs
                    // Kommentar", today's date, and zeros elsewhere.
                    var dataRow = dataTablePayments.NewRow();
                    dataRow["Bemerkungen"] = "Buchungs Kommentar";
                    dataRow["Betrag"] = 0;
                    dataRow["Datum"] = DateTime.Today;
                    dataRow["ID"] = 0;
                    dataRow["ID_DokumentRechnung"] = 0;
                    dataRow["ID_KassenbuchEintrag"] = 0;
                    dataRow["MahnspesenVerzugszinsen"] = 0;
                    dataRow["Skonto"] = 0;
                    dataTablePayments.Rows.Add(dataRow);
                }
                ds.Tables.Add(dataTablePayments);
                // For invoices, the variable is loaded again from the payment table filtered by
                // this document's ID. An empty result gets one zero row dated today.
                if (dokument is TableDescription.DokumentRechnung)
                {
                    dataTablePayments = DAL.Payment.GetDataTable($"ID_DokumentRechnung = {dokument.ID}");
                    if (dataTablePayments.Rows.Count == 0)
                    {
                        var dataRow = dataTablePayments.NewRow();
                        dataRow["Bemerkungen"] = string.Empty;
                        dataRow["Betrag"] = 0;
                        dataRow["Datum"] = DateTime.Today;
                        dataRow["ID"] = 0;
                        dataRow["ID_DokumentRechnung"] = 0;
                        dataRow["ID_KassenbuchEintrag"] = 0;
                        dataRow["MahnspesenVerzugszinsen"] = 0;
                        dataRow["Skonto"] = 0;
                        dataTablePayments.Rows.Add(dataRow);
                    }
                }
                // Earlier receipts become the table BisherigeZahlungen. With rows, their Betrag
                // sum is added as Mahnung.SummeEingaenge; the Compute result is cast directly to
                // decimal, so Betrag has to be a decimal column with values. With no rows, one
                // zero row dated 100 years before today is added instead.
                if (bisherigeMahnungen != null)
                {
                    bisherigeMahnungen.TableName = "BisherigeZahlungen";
                    if (bisherigeMahnungen.Rows.Count > 0)
                    {
                        lila.Variables.Add("Mahnung.SummeEingaenge", (decimal)bisherigeMahnungen.Compute("Sum(Betrag)", string.Empty));
                    }
                    else
                    {
                        var dataRow = bisherigeMahnungen.NewRow();
                        dataRow["Datum"] = DateTime.Today.AddYears(-100);
                        dataRow["Betrag"] = 0;
                        bisherigeMahnungen.Rows.Add(dataRow);
                    }
                    ds.Tables.Add(bisherigeMahnungen);
                }
                else
                {
                    // Without a Mahnung, a table with the same name is built by hand with four
                    // columns and the same single zero row dated 100 years back.
                    var dataTablePayReminders = new DataTable("BisherigeZahlungen");
                    dataTablePayReminders.Columns.Add("ID", typeof(int));
                    dataTablePayReminders.Columns.Add("ID_PayReminderLog", typeof(int));
                    dataTablePayReminders.Columns.Add("Betrag", typeof(decimal));
                    dataTablePayReminders.Columns.Add("Datum", typeof(DateTime));

                    var dataRow = dataTablePayReminders.NewRow();
                    dataRow["Datum"] = DateTime.Today.AddYears(-100);
                    dataRow["Betrag"] = 0;
                    dataTablePayReminders.Rows.Add(dataRow);
                    ds.Tables.Add(dataTablePayReminders);
                }
                // VAT table with one row per rate from the calculation, including a single rate,
                // which gets no numbered slot variables above. Without a calculation or without
                // rates, it holds one zero row.
                var summenBeiMWSTtable = new DataTable
                {
                    TableName = "MwSt"
                };
                summenBeiMWSTtable.Columns.Add("MwStText");
                summenBeiMWSTtable.Columns.Add("Satz", typeof(decimal));
                summenBeiMWSTtable.Columns.Add("AufNetto", typeof(decimal));
                summenBeiMWSTtable.Columns.Add("Betrag", typeof(decimal));
                summenBeiMWSTtable.Columns.Add("ErgibtBrutto", typeof(decimal));
                if (summenBeiMWST != null && summenBeiMWST.Aufteilungen.Any())
                {
                    foreach (var gruppierteVat in summenBeiMWST.Aufteilungen)
                    {
                        var dataRow = summenBeiMWSTtable.NewRow();
                        // The row text uses the same formatter as the MwSt.Text slot variables.
                        dataRow["MwStText"] = SetzeMwstText(gruppierteVat.MwStSatz, gruppierteVat.NettoBetragGerundet, gruppierteVat.MwStBetragGerundet);
                        dataRow["Satz"] = gruppierteVat.MwStSatz;
                        dataRow["AufNetto"] = gruppierteVat.NettoBetragGerundet;
                        dataRow["Betrag"] = gruppierteVat.MwStBetragGerundet;
                        dataRow["ErgibtBrutto"] = gruppierteVat.BruttoBetragGerundet;
                        summenBeiMWSTtable.Rows.Add(dataRow);
                    }
                }
                else
                {
                    var dataRow = summenBeiMWSTtable.NewRow();
                    dataRow["MwStText"] = string.Empty;
                    dataRow["Satz"] = 0;
                    dataRow["AufNetto"] = 0;
                    dataRow["Betrag"] = 0;
                    dataRow["ErgibtBrutto"] = 0;
                    summenBeiMWSTtable.Rows.Add(dataRow);
                }
                ds.Tables.Add(summenBeiMWSTtable);
                // Binds the four tables added above: Positionen, Payments, BisherigeZahlungen and
                // MwSt.
                lila.SetDataBinding(ds);
            }
            else if (dummy && regkabuchung == null)
            {
                // Sample data presenting the job as an invoice. Text variables hold their own
                // names as placeholders. Some numbers agree with each other: Mahnung.OffenerBetrag
                // 100 plus Mahnspesen 20 equals OffeneForderung 120, and the sample position is 2
                // × 100 = 200, matching Kapitel.Summe.
                lila.Variables.Add("DokumentTyp.Angebot", false);
                lila.Variables.Add("DokumentTyp.Auftrag", false);
                lila.Variables.Add("DokumentTyp.Bestellung", false);
                lila.Variables.Add("DokumentTyp.Gutschrift", false);
                lila.Variables.Add("DokumentTyp.Lieferschein", false);
                lila.Variables.Add("DokumentTyp.Mahnung", false);
                lila.Variables.Add("DokumentTyp.Rechnung", true);
                lila.Variables.Add("DokumentTyp.Sammelrechnung", false);
                lila.Variables.Add("DokumentTyp.Schlussrechnung", false);
                // Variablen für MwSt. Aufteilung unabhängig vom Dokument
                lila.Variables.Add("MwSt.Kopfzeile", "MwSt.Kopfzeile", LlFieldType.Text);
                lila.Variables.Add("MwSt.NettoSumme1", 10);
                lila.Variables.Add("MwSt.NettoSumme2", 20);
                lila.Variables.Add("MwSt.NettoSumme3", 0);
                lila.Variables.Add("MwSt.NettoSumme4", 0);
                lila.Variables.Add("MwSt.NettoSumme5", 0);
                lila.Variables.Add("MwSt.NettoSumme6", 0);
                lila.Variables.Add("MwSt.Wert1", 0);
                lila.Variables.Add("MwSt.Wert2", 0);
                lila.Variables.Add("MwSt.Wert3", 0);
                lila.Variables.Add("MwSt.Wert4", 0);
                lila.Variables.Add("MwSt.Wert5", 0);
                lila.Variables.Add("MwSt.Wert6", 0);
                lila.Variables.Add("MwSt.Summe", 30);
                lila.Variables.Add("MwSt.Text", "MwSt.Text", LlFieldType.Text);
                lila.Variables.Add("MwSt.VAT1", 1);
                lila.Variables.Add("MwSt.VAT2", 4);
                lila.Variables.Add("MwSt.VAT3", 0);
                lila.Variables.Add("MwSt.VAT4", 0);
                lila.Variables.Add("MwSt.VAT5", 0);
                lila.Variables.Add("MwSt.VAT6", 0);
                lila.Variables.Add("MwSt.Text1", string.Empty);
                lila.Variables.Add("MwSt.Text2", string.Empty);
                lila.Variables.Add("MwSt.Text3", string.Empty);
                lila.Variables.Add("MwSt.Text4", string.Empty);
                lila.Variables.Add("MwSt.Text5", string.Empty);
                lila.Variables.Add("MwSt.Text6", string.Empty);
                // Dokument MwSt. und Rabattaufteilung
                lila.Variables.Add("AbschlagText", "AbschlagText", LlFieldType.Text);
                lila.Variables.Add("AbschlagWert", 0);
                lila.Variables.Add("AnzahlungOffen", 0);
                lila.Variables.Add("AnzahlungText", "AnzahlungText", LlFieldType.Text);
                lila.Variables.Add("AnzahlungWert", string.Empty, LlFieldType.Text);
                // Several names here, such as Bearbeiter, Betreff, Datum, BruttoSumme, NettoSumme
                // and IstKleinstunternehmer, are added again by AddGeneralVariables, which runs
                // after this branch.
                lila.Variables.Add("Bearbeiter", "Bearbeiter", LlFieldType.Text);
                lila.Variables.Add("Betreff", "Betreff", LlFieldType.Text);
                lila.Variables.Add("BetreffNummer", "BetreffNummer", LlFieldType.Text);
                lila.Variables.Add("BetreffText", "BetreffText ", LlFieldType.Text);
                lila.Variables.Add("BruttoSumme", 1000);
                lila.Variables.Add("Datum", DateTime.Today);
                lila.Variables.Add("DokumentTyp", "DokumentTyp", LlFieldType.Text);
                lila.Variables.Add("DruckKopie", string.Empty, LlFieldType.Text);
                lila.Variables.Add("ExtraText", "ExtraText", LlFieldType.RTF);
                lila.Variables.Add("FaelligkeitsDatum", DateTime.Today.AddDays(14));
                lila.Variables.Add("IstKleinstunternehmer", false);
                lila.Variables.Add("KundennummerLieferant", "KundennummerLieferant", LlFieldType.Text);
                lila.Variables.Add("Leistungszeitraum", "Leistungszeitraum", LlFieldType.Text);
                lila.Variables.Add("NettoSumme", 800);
                lila.Variables.Add("RabattKopfzeile", "RabattKopfzeile", LlFieldType.Text);
                lila.Variables.Add("RabattText", "RabattText", LlFieldType.Text);
                lila.Variables.Add("RabattWert", 0);
                lila.Variables.Add("Referenz", "Referenz", LlFieldType.Text);
                lila.Variables.Add("Schlusstext", "Schlusstext", LlFieldType.RTF);
                lila.Variables.Add("Skonto", "Skontotext", LlFieldType.Text);
                lila.Variables.Add("UseSkonto", true);
                lila.Variables.Add("VersandkostenText", "VersandkostenText", LlFieldType.Text);
                lila.Variables.Add("VersandkostenWert", 0);
                lila.Variables.Add("Vortext", "Vortext", LlFieldType.RTF);
                lila.Variables.Add("Zahlungsbedingungen", "Zahlungsbedingungen", LlFieldType.RTF);
                lila.Variables.Add("ZeigeFaelligkeit", true);
                lila.Variables.Add("ZeigeLogo", true);
                lila.Variables.Add("ZeigeSumme", true);
                lila.Variables.Add("ZusatzVorlage", string.Empty, LlFieldType.Text);
                lila.Variables.Add("Status", 1);
                lila.Variables.Add("IsBrutto", false);
                lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
                //Mahnungsspalten
                lila.Variables.Add("Mahnung.Betreff", "Mahnung.Betreff", LlFieldType.Text);
                lila.Variables.Add("Mahnung.Mahnspesen", 20);
                lila.Variables.Add("Mahnung.OffeneForderung", 120);
                lila.Variables.Add("Mahnung.OffenerBetrag", 100);
                lila.Variables.Add("Mahnung.Rechnungsbetrag", 100);
                lila.Variables.Add("Mahnung.Rechnungsdatum", DateTime.Today);
                lila.Variables.Add("Mahnung.SummeEingaenge", 0);
                lila.Variables.Add("Mahnung.Verzugszinsen", 0);
                // Position Dataset + Placeholder
                lila.Variables.Add("Kapitel.Name", "Kapitel.Name", LlFieldType.Text);
                lila.Variables.Add("Kapitel.Nummer", "Kapitel.Nummer", LlFieldType.Text);
                lila.Variables.Add("Kapitel.Summe", "200");
                // Customer placeholders. AddGeneralVariables adds the same Kunde.* names again
                // afterwards, from whatever sources were passed in.
                lila.Variables.Add("Kunde.Adresse", "Kunde.Adresse", LlFieldType.Text);
                lila.Variables.Add("Kunde.Anrede", "Kunde.Anrede", LlFieldType.Text);
                lila.Variables.Add("Kunde.Email", "Kunde.Email", LlFieldType.Text);
                lila.Variables.Add("Kunde.Fax", "Kunde.Fax", LlFieldType.Text);
                lila.Variables.Add("Kunde.Firma", "Kunde.Firma", LlFieldType.Text);
                lila.Variables.Add("Kunde.Gruppe", "Kunde.Gruppe", LlFieldType.Text);
                lila.Variables.Add("Kunde.Homepage", "Kunde.Homepage", LlFieldType.Text);
                lila.Variables.Add("Kunde.Kommentar", "Kunde.Kommentar", LlFieldType.Text);
                lila.Variables.Add("Kunde.Kontaktperson", "Kunde.Kontaktperson", LlFieldType.Text);
                lila.Variables.Add("Kunde.Land", "Kunde.Land", LlFieldType.Text);
                lila.Variables.Add("Kunde.Lieferadresse", "Kunde.Lieferadresse", LlFieldType.Text);
                lila.Variables.Add("Kunde.Mobil", "Kunde.Mobil", LlFieldType.Text);
                lila.Variables.Add("Kunde.Nummer", "Kunde.Nummer", LlFieldType.Text);
                lila.Variables.Add("Kunde.Ort", "Kunde.Ort", LlFieldType.Text);
                lila.Variables.Add("Kunde.Plz", "Kunde.Plz", LlFieldType.Text);
                lila.Variables.Add("Kunde.Steuernummer", "Kunde.Steuernummer", LlFieldType.Text);
                lila.Variables.Add("Kunde.Telefon", "Kunde.Telefon", LlFieldType.Text);
                lila.Variables.Add("Kunde.TelefonPrivat", "Kunde.TelefonPrivat", LlFieldType.Text);
                lila.Variables.Add("Kunde.Titel", "Kunde.Titel", LlFieldType.Text);
                lila.Variables.Add("Kunde.Uid", "Kunde.Uid", LlFieldType.Text);
                lila.Variables.Add("Kunde.UID", "Kunde.UID", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld1", "Kunde.Zusatzfeld1", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld2", "Kunde.Zusatzfeld2", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld3", "Kunde.Zusatzfeld3", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld4", "Kunde.Zusatzfeld4", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld5", "Kunde.Zusatzfeld5", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld6", "Kunde.Zusatzfeld6", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld7", "Kunde.Zusatzfeld7", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld8", "Kunde.Zusatzfeld8", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld9", "Kunde.Zusatzfeld9", LlFieldType.Text);
                lila.Variables.Add("Kunde.Zusatzfeld10", "Kunde.Zusatzfeld10", LlFieldType.Text);
                lila.Variables.Add("Kunde.MeineLieferantennummer", "1234567890");
                // hier als Dataset
                var ds = new DataSet();
                var dataTablePayReminders = new DataTable("BisherigeZahlungen");
                dataTablePayReminders.Columns.Add("ID", typeof(int));
                dataTablePayReminders.Columns.Add("ID_PayReminderLog", typeof(int));
                dataTablePayReminders.Columns.Add("Betrag", typeof(decimal));
                dataTablePayReminders.Columns.Add("Datum", typeof(DateTime));

                var dataRow = dataTablePayReminders.NewRow();
                // The same zero receipt row dated 100 years back as in the real branch.
                dataRow["Datum"] = DateTime.Today.AddYears(-100);
                dataRow["Betrag"] = 0;
                dataTablePayReminders.Rows.Add(dataRow);
                ds.Tables.Add(dataTablePayReminders);
                // Spalte Positionen
                var dtPositionen = new DataTable("Positionen");
                dtPositionen.Columns.Add("Artikelbeschreibung");
                dtPositionen.Columns.Add("Artikelname");
                dtPositionen.Columns.Add("Artikelnummer");
                dtPositionen.Columns.Add("ArtikelnummerDokument");
                dtPositionen.Columns.Add("Barcode");
                dtPositionen.Columns.Add("Einheit");
                dtPositionen.Columns.Add("Einzelpreis");
                dtPositionen.Columns.Add("Einkaufspreis", typeof(decimal));
                dtPositionen.Columns.Add("Kapitelname");
                dtPositionen.Columns.Add("Kommentar");
                dtPositionen.Columns.Add("Menge");
                dtPositionen.Columns.Add("MwSt");
                dtPositionen.Columns.Add("Positionsnummer");
                dtPositionen.Columns.Add("Rabatt");
                dtPositionen.Columns.Add("Summe", typeof(decimal));
                dtPositionen.Columns.Add("Unterkapitel");
                dtPositionen.Columns.Add("Zusatzfeld1");
                dtPositionen.Columns.Add("Zusatzfeld2");
                dtPositionen.Columns.Add("Zusatzfeld3");
                dtPositionen.Columns.Add("Zusatzfeld4");
                dtPositionen.Columns.Add("Zusatzfeld5");
                dtPositionen.Columns.Add("Zusatzfeld6");
                dtPositionen.Columns.Add("Zusatzfeld7");
                dtPositionen.Columns.Add("Zusatzfeld8");
                dtPositionen.Columns.Add("Zusatzfeld9");
                dtPositionen.Columns.Add("Zusatzfeld10");
                dtPositionen.Columns.Add("BildPfad");
                dtPositionen.Columns.Add("IsAlternativposition", typeof(bool));
                // The sample position stores numbers as strings in the untyped columns; only
                // Einkaufspreis and Summe take numbers.
                var rowPosition = dtPositionen.NewRow();
                rowPosition["Artikelbeschreibung"] = "Artikelbeschreibung";
                rowPosition["Artikelname"] = "Artikelname";
                rowPosition["Artikelnummer"] = "Artikelnummer";
                rowPosition["ArtikelnummerDokument"] = "ArtikelnummerDokument";
                rowPosition["Barcode"] = "Barcode";
                rowPosition["Einheit"] = "Einheit";
                rowPosition["Einzelpreis"] = "100";
                rowPosition["Einkaufspreis"] = 40;
                rowPosition["Kapitelname"] = "Kapitelname";
                rowPosition["Kommentar"] = "Kommentar";
                rowPosition["Menge"] = "2";
                rowPosition["MwSt"] = "0";
                rowPosition["Positionsnummer"] = "1";
                rowPosition["Rabatt"] = "0";
                rowPosition["Summe"] = 200;
                rowPosition["Unterkapitel"] = "Unterkapitel";
                rowPosition["Zusatzfeld1"] = "Zusatzfeld1";
                rowPosition["Zusatzfeld2"] = "Zusatzfeld2";
                rowPosition["Zusatzfeld3"] = "Zusatzfeld3";
                rowPosition["Zusatzfeld4"] = "Zusatzfeld4";
                rowPosition["Zusatzfeld5"] = "Zusatzfeld5";
                rowPosition["Zusatzfeld6"] = "Zusatzfeld6";
                rowPosition["Zusatzfeld7"] = "Zusatzfeld7";
                rowPosition["Zusatzfeld8"] = "Zusatzfeld8";
                rowPosition["Zusatzfeld9"] = "Zusatzfeld9";
                rowPosition["Zusatzfeld10"] = "Zusatzfeld10";
                rowPosition["BildPfad"] = string.Empty;
                rowPosition["IsAlternativposition"] = false;
                dtPositionen.Rows.Add(rowPosition);
                ds.Tables.Add(dtPositionen);
                // dokument bezahlungen
                var dataTablePayments = new DataTable
                {
                    TableName = "Payments"
                };
                dataTablePayments.Columns.Add("Bemerkungen");
                dataTablePayments.Columns.Add("Betrag", typeof(decimal));
                dataTablePayments.Columns.Add("Datum", typeof(DateTime));
                dataTablePayments.Columns.Add("ID", typeof(decimal));
                dataTablePayments.Columns.Add("ID_DokumentRechnung", typeof(decimal));
                dataTablePayments.Columns.Add("ID_KassenbuchEintrag", typeof(decimal));
                dataTablePayments.Columns.Add("MahnspesenVerzugszinsen", typeof(decimal));
                dataTablePayments.Columns.Add("Skonto", typeof(decimal));
                // One sample payment of 20, with every ID set to 1.
                var dataRowPayments = dataTablePayments.NewRow();
                dataRowPayments["Bemerkungen"] = "Buchungs Kommentar";
                dataRowPayments["Betrag"] = 20;
                dataRowPayments["Datum"] = DateTime.Today;
                dataRowPayments["ID"] = 1;
                dataRowPayments["ID_DokumentRechnung"] = 1;
                dataRowPayments["ID_KassenbuchEintrag"] = 1;
                dataRowPayments["MahnspesenVerzugszinsen"] = 0;
                dataRowPayments["Skonto"] = 0;
                dataTablePayments.Rows.Add(dataRowPayments);
                ds.Tables.Add(dataTablePayments);
                // MwSt Table
                var dataTable = new DataTable
                {
                    TableName = "MwSt"
                };
                dataTable.Columns.Add("MwStText");
                dataTable.Columns.Add("Satz", typeof(decimal));
                dataTable.Columns.Add("AufNetto", typeof(decimal));
                dataTable.Columns.Add("Betrag", typeof(decimal));
                dataTable.Columns.Add("ErgibtBrutto", typeof(decimal));
                // A single zero VAT row, like the real branch's empty case.
                var datarowMWST = dataTable.NewRow();
                datarowMWST["MwStText"] = string.Empty;
                datarowMWST["Satz"] = 0;
                datarowMWST["AufNetto"] = 0;
                datarowMWST["Betrag"] = 0;
                datarowMWST["ErgibtBrutto"] = 0;
                dataTable.Rows.Add(datarowMWST);
                ds.Tables.Add(dataTable);
                lila.SetDataBinding(ds);

            }
            else if (regkabuchung != null)
            {
                // Remaining cases with a booking: dummy with a booking, or no document or Mahnung
                // while UseAvierForRegKasse is off. The booking is bound through an object
                // provider on a RegKasseBon wrapper instead of a DataSet, and none of the
                // variables from the first branch are added.
                lila.DataSource = new ObjectDataProvider(new RegKasseBon(regkabuchung));
            }
            // Runs after every branch, and also when no branch applied, so the general variables
            // are present in every job.
            lila.AddGeneralVariables(dokument, regkabuchung, mahnung, duplikat, regkasse, customer);
        }
        /// <summary>
        /// Formats one VAT line as the rate, the localized VAT label, "auf", the net amount and the
        /// VAT amount. Example: satz 20, netto 100, mwst 20 gives "20% &lt;label&gt; auf 100.00 =
        /// 20.00". The rate drops trailing zeros, while the amounts always show two decimals with
        /// the culture's separator.
        /// </summary>
        private static string SetzeMwstText(decimal satz, decimal netto, decimal mwst)
        {
            return string.Format("{0}% {1} auf {2} = {3}", satz.ToString("#0.##"), Strings.VAT, netto.ToString("#0.00"), mwst.ToString("#0.00"));
        }
        /// <summary>
        /// Fills the standard columns and returns the row without adding it. With komplettleer
        /// true, the row becomes the "no position" placeholder, with the localized description,
        /// zero numbers and empty texts. In both modes, the chapter, comment, ten extra fields and
        /// image path are blanked and IsAlternativposition is false. Einkaufspreis is not set here,
        /// so it stays DBNull in placeholder rows.
        /// </summary>
        private static DataRow DatatablePosRowStandards(DataRow row, bool komplettleer)
        {
            if (komplettleer)
            {
                row["Artikelbeschreibung"] = Strings.KEIN_ARTIKEL_GEWAEHLT;
                row["Artikelname"] = "Keine Position vorhanden";
                row["Artikelnummer"] = string.Empty;
                row["ArtikelnummerDokument"] = string.Empty;
                row["Barcode"] = string.Empty;
                row["Einheit"] = string.Empty;
                row["Einzelpreis"] = 0;
                row["Menge"] = 0;
                row["MwSt"] = string.Empty;
                row["Positionsnummer"] = 0;
                row["Rabatt"] = 0;
                row["Summe"] = 0;
            }
            row["Kapitelname"] = string.Empty;
            row["Kommentar"] = string.Empty;
            row["Unterkapitel"] = string.Empty;
            row["Zusatzfeld1"] = string.Empty;
            row["Zusatzfeld2"] = string.Empty;
            row["Zusatzfeld3"] = string.Empty;
            row["Zusatzfeld4"] = string.Empty;
            row["Zusatzfeld5"] = string.Empty;
            row["Zusatzfeld6"] = string.Empty;
            row["Zusatzfeld7"] = string.Empty;
            row["Zusatzfeld8"] = string.Empty;
            row["Zusatzfeld9"] = string.Empty;
            row["Zusatzfeld10"] = string.Empty;
            row["BildPfad"] = string.Empty;
            row["IsAlternativposition"] = false;
            return row;
        }
        /// <summary>
        /// Main entry point; every source is optional. The RichTextBox exists only for this call
        /// and is disposed when AddWizardElements returns.
        /// </summary>
        public static void
            GeneratePrintjob(
                this combit.ListLabel21.ListLabel lila,
                TableDescription.Dokument dokument = null,
                string druckkopiebetreff = "",
                TableDescription.Kassenbuchung buchung = null,
                bool duplikat = false,
                Mahnung mahnung = null,
                bool dummy = false)
        {
            using (var rtb = new RichTextBox())
            {
                AddWizardElements(lila, dokument, buchung, mahnung, druckkopiebetreff, rtb, duplikat, dummy);
            }
        }
        /// <summary>
        /// Booking-only entry point: no document, Mahnung or copy subject, and dummy is false. A
        /// non-null booking therefore takes the first branch only with UseAvierForRegKasse enabled,
        /// and the object provider branch otherwise.
        /// </summary>
        public static void GeneratePrintjob(this combit.ListLabel21.ListLabel lila, TableDescription.Kassenbuchung buchung, bool duplikat = false)
        {
            using (var rtb = new RichTextBox())
            {
                AddWizardElements(lila, null, buchung, null, string.Empty, rtb, duplikat, false);
            }
        }



        /// <summary>
        /// Adds the variables shared by every job. Summary fields prefer the booking, then the
        /// document, then the Mahnung. Address and contact fields prefer the document, then the
        /// Mahnung, then customer, which AddWizardElements looked up by IdKunde. Some fields then
        /// fall back to customer1, a second lookup made only when IdKunde &gt; 0. regkasse supplies
        /// the till name and currency.
        /// </summary>
        private static void AddGeneralVariables(this combit.ListLabel21.ListLabel lila, TableDescription.Dokument dokument, TableDescription.Kassenbuchung regkabuchung, Mahnung mahnung, bool duplikat, TableDescription.Kassenkassa regkasse, TableDescription.Customer customer)
        {
            lila.Variables.Add("Username", Environment.UserName);
            // The flag is passed as its string form with the field type Boolean.
            lila.Variables.Add("IstKleinstunternehmer", Settings.Instance.Kleinstunternehmer.ToString(), LlFieldType.Boolean);
            lila.Variables.Add("ExtraTextTitel", Settings.Instance.Extrafeld, LlFieldType.Text);
            lila.Variables.Add("BruttoText", Settings.Instance.Bruttotext, LlFieldType.Text);
            lila.Variables.Add("NettoText", Settings.Instance.Nettotext, LlFieldType.Text);
            lila.SetzeMeineFirmaVariablen();
            // Customer
            lila.Variables.Add("Kunde.Name", regkabuchung != null && regkabuchung.KundeName != null && regkabuchung.KundeName.Trim() != (Strings.KEIN + " " + Strings.KUNDE) ? regkabuchung.KundeName : dokument != null ? dokument.KundeName : string.Empty);
            // Customer number: the booking's own number first. Otherwise the number stored on the
            // document or Mahnung, and when that text is empty, the linked Customer's Nummer.
            lila.Variables.Add("Kunde.Nummer", regkabuchung != null ? regkabuchung.KundeNummer : dokument != null ? !string.IsNullOrEmpty(dokument.KundeNummer) ? dokument.KundeNummer : dokument.Customer != null ? dokument.Customer.Nummer.ToString() : string.Empty : mahnung != null ? !string.IsNullOrEmpty(mahnung.KundeNummer) ? mahnung.KundeNummer : mahnung.Customer != null ? mahnung.Customer.Nummer.ToString() : string.Empty : string.Empty);
            // PlzOrt joins postcode and town with a space for documents and Mahnungen; bookings
            // supply it already joined.
            lila.Variables.Add("Kunde.PlzOrt", regkabuchung != null ? regkabuchung.KundePlzOrt : dokument != null ? dokument.KundePLZ + " " + dokument.KundeOrt : mahnung != null ? mahnung.KundePLZ + " " + mahnung.KundeOrt : string.Empty);
            lila.Variables.Add("Kunde.Firma", regkabuchung != null && regkabuchung.KundeName != null && regkabuchung.KundeName.Trim() != (Strings.KEIN + " " + Strings.KUNDE) ? regkabuchung.KundeName : dokument != null ? dokument.KundeName : mahnung != null ? mahnung.KundeName : string.Empty);
            lila.Variables.Add("KassenName", regkasse != null ? regkasse.Bezeichnung : string.Empty);
            lila.Variables.Add("Buchung.BuchungsTyp", regkabuchung != null ? regkabuchung.BuchungTyp.ToString() : string.Empty);

            lila.Variables.Add("Buchung.Zeitpunkt", regkabuchung != null ? regkabuchung.Datum : DateTime.Now);
            // Change given is the received total minus the gross sum, e.g. 50.00 received on 42.30
            // gives 7.70. It is 0 without payments.
            lila.Variables.Add("Buchung.Rückgeld", regkabuchung != null && regkabuchung.BuchungZahlungen.Any() ? regkabuchung.BuchungZahlungen.Sum(s => s.Erhalten) - regkabuchung.SummeBrutto : 0);

            // Typ and Status are the booking's enum values as int, and 0 without a booking;
            // BuchungsTyp above is the enum name as text.
            lila.Variables.Add("Buchung.Typ", regkabuchung != null ? (int) regkabuchung.BuchungTyp : 0);
            lila.Variables.Add("Buchung.BuchungsNummer", regkabuchung != null ? regkabuchung.Buchungnummer : string.Empty);
            lila.Variables.Add("Buchung.Duplikat", duplikat);
            lila.Variables.Add("Buchung.Status", regkabuchung != null ? (int) regkabuchung.BuchungStatus : 0);
            lila.Variables.Add("Buchung.SummeNetto", regkabuchung != null ? regkabuchung.SummeNetto : 0);
            lila.Variables.Add("Buchung.SummeBrutto", regkabuchung != null ? regkabuchung.SummeBrutto : 0);
            lila.Variables.Add("Buchung.Rabatt", regkabuchung != null ? regkabuchung.Rabatt : 0);
            lila.Variables.Add("Buchung.UniqueID", regkabuchung != null ? regkabuchung.UniqueBonId : string.Empty);
            // Payment method text: each payment's Art, with the EcKarte name replaced by "Karte".
            // With several payments, each entry is followed by its received amount in currency
            // format and a newline, e.g. "<Art1> <amount1>\n<Art2> <amount2>\n". A single payment
            // gives only its name.
            if (regkabuchung != null && regkabuchung.BuchungZahlungen.Any())
            {
                var zahlungsart = string.Empty;
                foreach (var zahlung in regkabuchung.BuchungZahlungen)
                {

                    zahlungsart += zahlung.Art.Replace(RegKasseZahlArt.EcKarte.ToString(), "Karte");
                    if (regkabuchung.BuchungZahlungen.Count() > 1)
                    {
                        zahlungsart += " "
                                    + string.Format("{0:c2}", zahlung.Erhalten) + "\n";
                    }
                }
                lila.Variables.Add("Buchung.ZahlungsArt", zahlungsart);
            }

            else if (regkabuchung != null && regkabuchung.BuchungGutschriften.Any())
            {
                // A booking with credit lines but no payments shows "Bar".
                lila.Variables.Add("Buchung.ZahlungsArt", "Bar");
            }
            else
            {
                lila.Variables.Add("Buchung.ZahlungsArt", string.Empty);
            }

            lila.Variables.Add("Buchung.Text", regkabuchung != null ? regkabuchung.Text : string.Empty);
            // The same received total that the change calculation uses.
            lila.Variables.Add("Buchung.GeldErhalten", regkabuchung != null && regkabuchung.BuchungZahlungen.Any() ? regkabuchung.BuchungZahlungen.Sum(s => s.Erhalten) : 0);
            lila.Variables.Add("Buchung.Waehrung", regkasse != null ? regkasse.Waehrung : string.Empty);
            // The item count is the sum of quantities, not the number of lines: booking positions
            // first, else credit lines, else 0.
            lila.Variables.Add("Buchung.AnzahlPositionen", regkabuchung != null && regkabuchung.BuchungPositionen.Any() ? regkabuchung.BuchungPositionen.Sum(s => s.Menge) : regkabuchung != null && regkabuchung.BuchungGutschriften.Any()
                ? regkabuchung.BuchungGutschriften.Sum(s => s.Menge)
                : 0);
            // The subject for bookings is "Beleg-Nr: " plus the booking number. For a document it
            // is read through Betreff.Value.
            lila.Variables.Add("Betreff", regkabuchung != null ? "Beleg-Nr: " + regkabuchung.Buchungnummer : dokument != null ? dokument.Betreff.Value : mahnung != null ? mahnung.Betreff : string.Empty);
            lila.Variables.Add("BruttoSumme", regkabuchung != null ? regkabuchung.SummeBrutto : dokument != null ? dokument.SummeBrutto : mahnung != null ? mahnung.SummeBrutto : 0);
            lila.Variables.Add("Datum", regkabuchung != null ? regkabuchung.Datum : dokument != null ? dokument.Datum : mahnung != null ? mahnung.Datum : DateTime.Now);
            lila.Variables.Add("NettoSumme", regkabuchung != null ? regkabuchung.SummeNetto : dokument != null ? dokument.SummeNetto : mahnung != null ? mahnung.DokumentRechnung.SummeNetto : 0);
            // Staff names come from the booking. Otherwise they come from the logged-in user, but
            // only when the Registrierkasse credential is active and a user is set; else they are
            // empty.
            lila.Variables.Add("Mitarbeiter.Nachname", regkabuchung != null ? regkabuchung.MitarbeiterNachname : CredentialManager.Credential.Registrierkasse.Aktiv && StartInitModel.AktuellerBenutzer != null ?
                StartInitModel.AktuellerBenutzer.NamensHandler.Nachname : string.Empty);
            lila.Variables.Add("Mitarbeiter.Vorname", regkabuchung != null ? regkabuchung.MitarbeiterVorname : CredentialManager.Credential.Registrierkasse.Aktiv && StartInitModel.AktuellerBenutzer != null ?
                StartInitModel.AktuellerBenutzer.NamensHandler.Vorname : string.Empty);
            // For bookings, Bearbeiter joins the surname, then the first name.
            lila.Variables.Add("Bearbeiter", regkabuchung != null ? regkabuchung.MitarbeiterNachname + " " + regkabuchung.MitarbeiterVorname : dokument != null && dokument.Bearbeiter != null ? dokument.Bearbeiter : mahnung != null ? mahnung.Bearbeiter : string.Empty);
            // Second customer lookup, only for a positive IdKunde. Address, salutation, country,
            // town and postcode fall back to it after customer.
            var customer1 = regkabuchung != null && regkabuchung.IdKunde > 0 ? StaticTables.Customers.Collection.FirstOrDefault(f => f.ID == regkabuchung.IdKunde) : null;
            lila.Variables.Add("Kunde.Adresse", dokument != null ? dokument.KundeAdresse : mahnung != null ? mahnung.KundeAdresse : customer != null ? customer.Straße : customer1 != null ? customer1.Straße : string.Empty, LlFieldType.Text);
            lila.Variables.Add("Kunde.Anrede", dokument != null ? dokument.KundeAnrede : mahnung != null ? mahnung.KundeAnrede : customer != null ? customer.Anrede : customer1 != null ? customer1.Anrede : string.Empty, LlFieldType.Text);
            lila.Variables.Add("Kunde.Email", dokument != null ? dokument.KundeEmail : mahnung != null ? mahnung.KundeEmail : customer != null ? customer.Email : string.Empty);
            // Fax is the linked customer's, or for a document without a customer, the
            // distributor's.
            lila.Variables.Add("Kunde.Fax", dokument != null && dokument.Customer != null ? dokument.Customer.Telefax : dokument != null && dokument.Distributor != null ? dokument.Distributor.Telefax : mahnung != null ? mahnung.KundeTelefax : customer != null ? customer.Telefax : string.Empty);
            // Fields read from the linked Customer record skip to the Mahnung or customer
            // fallbacks when a document has no Customer, even though the document itself is
            // present.
            lila.Variables.Add("Kunde.Gruppe", dokument != null && dokument.Customer != null ? dokument.Customer.Gruppe : mahnung != null && mahnung.Customer != null ? mahnung.Customer.Gruppe : customer != null ? customer.Gruppe : string.Empty);
            lila.Variables.Add("Kunde.Homepage", dokument != null && dokument.Customer != null ? dokument.Customer.Homepage : mahnung != null && mahnung.Customer != null ? mahnung.Customer.Homepage : customer != null ? customer.Homepage : string.Empty);
            lila.Variables.Add("Kunde.Kommentar", dokument != null && dokument.Customer != null ? dokument.Customer.Kommentar : mahnung != null && mahnung.Customer != null ? mahnung.Customer.Kommentar : customer != null ? customer.Kommentar : string.Empty);
            lila.Variables.Add("Kunde.Kontaktperson", dokument != null ? dokument.KontaktPerson : mahnung != null ? mahnung.Kontaktperson : customer != null ? customer.Kontaktperson : string.Empty);
            lila.Variables.Add("Kunde.Land", dokument != null ? dokument.KundeLand : mahnung != null ? mahnung.KundeLand : customer != null ? customer.Land : customer1 != null ? customer1.Land : string.Empty);
            // A document's delivery address that holds only whitespace becomes empty.
            lila.Variables.Add("Kunde.Lieferadresse",
                dokument != null ? string.IsNullOrWhiteSpace(dokument.LieferAdresse) ? string.Empty : dokument.LieferAdresse : mahnung != null ? mahnung.Lieferadresse : customer != null ? customer.LieferAdresse : string.Empty);
            lila.Variables.Add("Kunde.Mobil", dokument != null && dokument.Customer != null ? dokument.Customer.TelefonMobil : mahnung != null && mahnung.Customer != null ? mahnung.Customer.TelefonMobil : customer != null ? customer.TelefonMobil : string.Empty);
            lila.Variables.Add("Kunde.Ort", dokument != null ? dokument.KundeOrt : mahnung != null ? mahnung.KundeOrt : customer != null ? customer.Ort : customer1 != null ? customer1.Ort : string.Empty);
            lila.Variables.Add("Kunde.Plz", dokument != null ? dokument.KundePLZ : mahnung != null ? mahnung.KundePLZ : customer != null ? customer.PLZ : customer1 != null ? customer1.PLZ : string.Empty);
            // For documents, tax number, private phone and extra fields come from the linked
            // Customer record. For a Mahnung they come from the copies stored on the Mahnung
            // itself.
            lila.Variables.Add("Kunde.Steuernummer", dokument != null && dokument.Customer != null ? dokument.Customer.SteuerNr : mahnung != null ? mahnung.KundeSteuerNr : customer != null ? customer.SteuerNr : string.Empty);
            lila.Variables.Add("Kunde.Telefon", dokument != null ? dokument.KundeTelefon : mahnung != null ? mahnung.KundeTelefonFirma : customer != null ? customer.TelefonFirma : string.Empty);
            lila.Variables.Add("Kunde.TelefonPrivat", dokument != null && dokument.Customer != null ? dokument.Customer.TelefonPrivat : mahnung != null ? mahnung.KundeTelefonPrivat : customer != null ? customer.TelefonPrivat : string.Empty);
            lila.Variables.Add("Kunde.Titel", dokument != null ? dokument.KundeTitel : mahnung != null ? mahnung.KundeTitel : customer != null ? customer.Titel : string.Empty);
            lila.Variables.Add("Kunde.UID", dokument != null ? dokument.UID : mahnung != null ? mahnung.UID : customer != null ? customer.UID : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld1", dokument != null && dokument.Customer != null ? dokument.Customer.Field1 : mahnung != null ? mahnung.KundeField1 : customer != null ? customer.Field1 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld2", dokument != null && dokument.Customer != null ? dokument.Customer.Field2 : mahnung != null ? mahnung.KundeField2 : customer != null ? customer.Field2 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld3", dokument != null && dokument.Customer != null ? dokument.Customer.Field3 : mahnung != null ? mahnung.KundeField3 : customer != null ? customer.Field3 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld4", dokument != null && dokument.Customer != null ? dokument.Customer.Field4 : mahnung != null ? mahnung.KundeField4 : customer != null ? customer.Field4 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld5", dokument != null && dokument.Customer != null ? dokument.Customer.Field5 : mahnung != null ? mahnung.KundeField5 : customer != null ? customer.Field5 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld6", dokument != null && dokument.Customer != null ? dokument.Customer.Field6 : mahnung != null ? mahnung.KundeField6 : customer != null ? customer.Field6 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld7", dokument != null && dokument.Customer != null ? dokument.Customer.Field7 : mahnung != null ? mahnung.KundeField7 : customer != null ? customer.Field7 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld8", dokument != null && dokument.Customer != null ? dokument.Customer.Field8 : mahnung != null ? mahnung.KundeField8 : customer != null ? customer.Field8 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld9", dokument != null && dokument.Customer != null ? dokument.Customer.Field9 : mahnung != null ? mahnung.KundeField9 : customer != null ? customer.Field9 : string.Empty);
            lila.Variables.Add("Kunde.Zusatzfeld10", dokument != null && dokument.Customer != null ? dokument.Customer.Field10 : mahnung != null ? mahnung.KundeField10 : customer != null ? customer.Field10 : string.Empty);
            // This supplier number is checked against the document's Customer, then the Mahnung's
            // Customer, then customer.
            lila.Variables.Add("Kunde.MeineLieferantennummer", dokument != null && dokument.Customer != null ? dokument.Customer.MeineLieferantenNummer : mahnung != null && mahnung.Customer != null ? mahnung.Customer.MeineLieferantenNummer : customer != null ? customer.MeineLieferantenNummer : string.Empty);
        }
    }
}
