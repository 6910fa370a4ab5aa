/*
 * Static helper for the till screen. It finds the current till and business day from cached
 * tables, hands out receipt numbers and builds and filters the product, customer and employee
 * lists. It edits booking position lists, drives a serial customer display and starts receipt and
 * report printing. The methods share several pieces of static state. The window stores the last
 * added position through SetzeZuletztHinzugefuegtePosition, and the display reads it. The product
 * filter sets ProduktHinzufuegen. The display connection and the change-timer flags persist across
 * calls, so display calls depend on the order of earlier ones.
 */
namespace WelleNex.Apps.Kasse
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using WelleNex.Common;
    using WelleNex.Credentials;
    using WelleNex.DbModel;
    using WelleNex.DbModel.TableDescription;
    using WelleNex.Dokumente;
    using WelleNex.Einstellungen;
    using DbDb = WelleNex.DbModel.DAL;

    public static class RegKasseInstance
    {
        /// <summary>
        /// Message kinds for Kundenanzeige. ProductHin and ProductWeg show the last added position
        /// with a plus or minus sign. Change and Pay show one amount. ChangeThanDefault shows the
        /// change and returns to the default screen after a delay. Default falls into the switch's
        /// default branch.
        /// </summary>
        public enum CustomerDisplaySendTyp
        {
            ProductHin,
            ProductWeg,
            Change,
            Pay,
            Default,
            ChangeThanDefault
        }

        /// <summary>
        /// Used both as a pseudo group name and as a filter key. ErhalteFilterProdukte compares it
        /// ignoring case, while ErhalteFilterKunden compares it exactly.
        /// </summary>
        public const string StringAlle = "Alle";
        public const string StringFavoriten = "Favoriten";

        /// <summary>
        /// The change stays on the display about this long. The worker adds 100 per 100 ms sleep
        /// while i &lt;= 4000, so it runs 41 rounds, roughly 4.1 s, unless it is stopped early.
        /// </summary>
        private const int ZeigeRueckgeldFuerMs = 4000;
        /// <summary>
        /// Serial display connection. It is created by the private Kundenanzeige overload and is
        /// not set back to null on disconnect.
        /// </summary>
        private static SerialCommunicator _kundenanzeige;
        /// <summary>
        /// Cleared before the port is closed, so even a failed close leaves the display marked as
        /// disconnected and the next message reconnects.
        /// </summary>
        private static bool _verbunden;

        /// <summary>
        /// Till id of the logged-in user's employee record. It also filters ErhalteKassenEmployees,
        /// so only employees of the same till are listed.
        /// </summary>
        public static int AktKassenbuchkassaId
        {
            get { return StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter.IdKassenbuchKassa; }
        }
        /// <summary>
        /// Written by SetzeZuletztHinzugefuegtePosition and read only by the ProductHin/ProductWeg
        /// branch of the display. It stays null until the first call.
        /// </summary>
        private static KassenbuchungPositionExtended LetztHinzugefuegtePosition { get; set; }

        /// <summary>
        /// Looks up the cached till table without a refresh. A null employee or an unknown till id
        /// gives null.
        /// </summary>
        public static Kassenkassa DbKassenkassa(Employee employee)
        {
            return employee == null
                ? null
                : StaticTables.Kassenkassen.Collection.FirstOrDefault(x => x.ID == employee.IdKassenbuchKassa);
        }

        /// <summary>
        /// Forces a refresh so days created or closed elsewhere are seen. In endless-day mode the
        /// latest open day is returned whatever its date. Otherwise only a day dated today for this
        /// till counts, and null means there is none yet.
        /// </summary>
        public static Kassentag DbKassentag(Kassenkassa kassa)
        {
            if (kassa == null)
                return null;

            StaticTables.Kassentage.Refresh(RefreshArt.Erzwingen);
            if (Settings.Instance.NutzeEndlostag)
                return DbKassentagLetztoffener(kassa);

            return
                StaticTables.Kassentage.Collection.FirstOrDefault(
                    x => x.Datum != null && x.Datum.Value.Date == DateTime.Now.Date && x.IdKassenkassa == kassa.ID);
        }

        /// <summary>
        /// True only when the last day of this till is dated today and closed. For example, a
        /// closed day from yesterday gives false.
        /// </summary>
        public static bool DbKassentagAbgeschlossen(Kassenkassa kassa)
        {
            if (kassa == null)
                return false;

            Kassentag kassentag = DbKassentagLetzter(kassa);
            if (kassentag == null)
                return false;
            return (kassentag.Datum != null && kassentag.Datum.Value.Date == DateTime.Now.Date) &&
                   kassentag.IstAbgeschlossen;
        }

        /// <summary>
        /// A new day can be created only when the till already has a day and the last one is dated
        /// before today. A till with no day at all gives false.
        /// </summary>
        public static bool DbKassentagErstellbar(Kassenkassa kassa)
        {
            if (kassa == null)
                return false;

            Kassentag kassentag = DbKassentagLetzter(kassa);
            if (kassentag == null)
                return false;
            return kassentag.Datum != null && kassentag.Datum.Value.Date < DateTime.Now.Date;
        }

        /// <summary>
        /// "Last" means the last match in the collection order after a forced refresh, not the
        /// latest date.
        /// </summary>
        private static Kassentag DbKassentagLetzter(Kassenkassa kassa)
        {
            if (kassa == null)
                return null;

            StaticTables.Kassentage.Refresh(RefreshArt.Erzwingen);
            return StaticTables.Kassentage.Collection.LastOrDefault(x => x.IdKassenkassa == kassa.ID);
        }

        /// <summary>
        /// Skips closed days. Used for endless-day mode, where one open day can span several dates.
        /// </summary>
        private static Kassentag DbKassentagLetztoffener(Kassenkassa kassa)
        {
            if (kassa == null)
                return null;

            StaticTables.Kassentage.Refresh(RefreshArt.Erzwingen);
            return StaticTables.Kassentage.Collection.LastOrDefault(x => x.IdKassenkassa == kassa.ID && !x.IstAbgeschlossen);
        }

        /// <summary>
        /// Exceptions from the insert or the log entry are logged and swallowed. The caller learns
        /// the outcome only from whether tag.ID is positive afterwards.
        /// </summary>
        public static bool DbKassentagErstellen(Kassenkassa kassa, Employee employee)
        {
            if (kassa == null)
                return false;

            StaticTables.Kassentage.Refresh(RefreshArt.Erzwingen);

            var tag = new Kassentag(kassa.ID);
            try
            {
                DbDb.Kassentag.UpdateInsert(tag);
                RegKasseLogger.Kassentag(tag, employee).Add();
            }
            catch (Exception ex)
            {
                Logger.Error("DbKassentagErstellen: " + ex);
            }

            return tag.ID > 0;
        }

        /// <summary>
        /// Reads the till directly from the data layer rather than the cache. It takes the stored
        /// next credit-note or booking number, defaulting to "1" when empty. It returns that number
        /// and saves the incremented value for the next call. With an empty field, the caller gets
        /// "1" and the till stores the increment of "1". An unknown till id returns an empty string
        /// and saves nothing.
        /// </summary>
        public static string NaechstenummerHochzaehlen(int kassaid, bool gutschrift)
        {
            Kassenkassa kkassa = DbDb.Kassenkassa.Get().FirstOrDefault(x => x.ID == kassaid);
            if (kkassa == null)
                return string.Empty;

            string nextnr = "1";
            if (gutschrift && !string.IsNullOrEmpty(kkassa.NaechsteGutschriftNummer))
                nextnr = kkassa.NaechsteGutschriftNummer;
            else if (!gutschrift && !string.IsNullOrEmpty(kkassa.NaechsteBuchungNummer))
                nextnr = kkassa.NaechsteBuchungNummer;
            
            var nrobj = new Hochzaehlen(nextnr);
            nrobj.Increment();
            if (gutschrift)
                kkassa.NaechsteGutschriftNummer = nrobj.SourceString;
            else
                kkassa.NaechsteBuchungNummer = nrobj.SourceString;

            DbDb.Kassenkassa.UpdateInsert(kkassa, false);

            return nextnr;
        }

        /// <summary>
        /// Einstellung ob zuletzt hinzugefügtes Produkt in die Buchung mit einbezogen werden soll
        /// </summary>
        public static bool ProduktHinzufuegen { get; set; }

        /// <summary>
        /// Only products with Unavailability false are listed. Each gets a fresh position object,
        /// which is also stored back on the product as RegKabuPosExt. The result is sorted by name.
        /// </summary>
        public static List<KassenbuchungPositionExtended> ErhalteAlleProdukte()
        {
            StaticTables.Products.Refresh(RefreshArt.Standard);
            var p1 = new List<KassenbuchungPositionExtended>();
            foreach (Product p in StaticTables.Products.Collection.Where(w => !w.Unavailability))
            {
                p.RegKabuPosExt = new KassenbuchungPositionExtended(p, 0);
                p1.Add(p.RegKabuPosExt);
            }
            return p1.OrderBy(o => o.Name).ToList();
        }
        
        /// <summary>
        /// Builds one entry per non-empty group with its product count, sorted by name. It then
        /// puts the pseudo group first. For example, products in groups A, A, B and one without a
        /// group, with favourites off, give [Alle 4, A 2, B 1].
        /// </summary>
        public static List<RegKasseGruppe> ErhalteProduktgruppen(List<KassenbuchungPositionExtended> produktliste)
        {
            List<RegKasseGruppe> gruppen = produktliste.GroupBy(x => x.Gruppe)
                .Where(z => !string.IsNullOrEmpty(z.Key))
                .Select(
                    y =>
                        new RegKasseGruppe (y.Key, y.Count(), y.Key)).ToList().OrderBy(z => z.Name).ToList();

            // The pseudo group's key is empty. Its count is the number of favourites when
            // favourites are used, otherwise all products, including those without a group.
            gruppen.Insert(0, new RegKasseGruppe (Settings.Instance.UseFavoriten ? RegKasseInstance.StringFavoriten : RegKasseInstance.StringAlle,
                                                  Settings.Instance.UseFavoriten
                                                      ? produktliste.Count(x => x.IstFavorit)
                                                      : produktliste.Count(), ""));

            return gruppen;
        }

        /// <summary>
        /// Two modes. With suche the text is a barcode or search words; without it the text is a
        /// group key such as Alle, Favoriten or a group name, compared ignoring case.
        /// </summary>
        public static List<KassenbuchungPositionExtended> ErhalteFilterProdukte(List<KassenbuchungPositionExtended> produktliste, string suchtext, bool suche)
        {
            if (!string.IsNullOrEmpty(suchtext))
                suchtext = suchtext.Trim();

            // Reset first, so only an exact single barcode hit in this call tells the caller to
            // add the product directly.
            ProduktHinzufuegen = false;
            var liste = new List<KassenbuchungPositionExtended>();
            if (suche)
            {
                List<KassenbuchungPositionExtended> barcodeliste = produktliste.Where(x => x.Barcode.Equals(suchtext)).ToList();
                // Exactly one product with this barcode returns just that product. Several
                // identical barcodes fall through to the word search instead.
                if (barcodeliste.Any() && barcodeliste.Count() == 1)
                {
                    liste.Add(barcodeliste[0]);
                    ProduktHinzufuegen = true;
                    return liste;
                }
                // Every space-separated word must occur in the same field, ignoring case. For
                // "cola 0,5", the name "Cola 0,5l" matches. A product with "cola" only in the name
                // and "0,5" only in the number does not match.
                foreach (var y in produktliste)
                {
                    string[] spli = suchtext.Split(Convert.ToChar(" "));
                    bool gruppe = true, name = true, nummer = true, barcode = true;
                    for (int i = 0; i < spli.Count(); i++)
                    {
                        gruppe = gruppe && y.Gruppe.ToLower().Contains(spli[i].ToLower());
                        name = name && y.Name.ToLower().Contains(spli[i].ToLower());
                        nummer = nummer && y.Nummer.ToLower().Contains(spli[i].ToLower());
                        barcode = barcode && y.Barcode.ToLower().Contains(spli[i].ToLower());
                    }
                    if(gruppe || name || nummer || barcode)
                        liste.Add(y);
                }
            }
            else
                liste = new List<KassenbuchungPositionExtended>(produktliste.Where(
                    x =>
                        suchtext.Equals(StringAlle, StringComparison.CurrentCultureIgnoreCase)
                        || (suchtext.Equals(StringFavoriten, StringComparison.CurrentCultureIgnoreCase) && x.IstFavorit)
                        || suchtext.Equals(x.Gruppe, StringComparison.CurrentCultureIgnoreCase))
                    );
            return liste;
        }

        /// <summary>
        /// Abfrage ob PositionEditFenster ge´öffnet ist
        /// </summary>
        public static bool PosEditLaeuft { get; set; }

        /// <summary>
        /// Works on a copy of the list, though the position objects in it may be shared with the
        /// booking. A position number not yet present appends a clone numbered count+1. An existing
        /// number replaces the entry at index Position-1, so positions must stay numbered 1..n in
        /// list order.
        /// </summary>
        public static List<KassenbuchungPositionExtended> PositionHinzufuegen(KassenbuchungPositionExtended produkt,
                                                                        KassenbuchungExtended buchung)
        {
            if (produkt == null)
                return new List<KassenbuchungPositionExtended>(buchung.Positionen);

            var position = (KassenbuchungPositionExtended)produkt.Clone();
            var positionen = buchung.Positionen.ToList();
            KassenbuchungPositionExtended pos = positionen.FirstOrDefault(x => x.Position == position.Position);

            if (pos == null)
            {
                position.Position = positionen.Count() + 1;
                pos = (KassenbuchungPositionExtended) position.Clone();
                positionen.Add(pos);
            }
            else
            {
                int posposition = pos.Position - 1;
                positionen.RemoveAt(posposition);
                positionen.Insert(posposition, produkt);
            }
            return positionen;
        }

        /// <summary>
        /// A product price of 0 sets oeffnen so the caller can open the edit window. Such a product
        /// always gets its own new line. A priced product already in the booking only has its
        /// quantity raised, e.g. Menge 2 becomes 3. A new line starts at 0 and the increment makes
        /// it 1.
        /// </summary>
        public static List<KassenbuchungPositionExtended> PositionHinzufuegen(int produktid,
                                                                        KassenbuchungExtended buchung, IEnumerable<KassenbuchungPositionExtended> produktliste, out bool oeffnen)
        {
            // An unknown product id returns an unchanged copy and does not ask for the edit
            // window.
            KassenbuchungPositionExtended produkt = produktliste.FirstOrDefault(x => x.IdProdukt == produktid);
            if (produkt == null)
            {
                oeffnen = false;
                return new List<KassenbuchungPositionExtended>(buchung.Positionen);
            }
            
            var position = (KassenbuchungPositionExtended) produkt.Clone();
            oeffnen = position.Preis == 0;
            var positionen = buchung.Positionen.ToList();
            KassenbuchungPositionExtended pos = positionen.FirstOrDefault(x => x.IdProdukt == position.IdProdukt);

            bool vorhanden = !oeffnen && pos != null;
            if (!vorhanden)
            {
                position.Menge = 0;
                position.Position = positionen.Count() + 1;
                pos = (KassenbuchungPositionExtended) position.Clone();
            }
            pos.Menge++;
            
            if(!vorhanden)
                positionen.Add(pos);

            return positionen;
        }

        public static List<KassenbuchungPositionExtended> PositionEntfernen(int posnr, KassenbuchungExtended buchung)
        {
            var positionen = buchung.Positionen.ToList();
            var poslist = positionen.FirstOrDefault(x => x.Position == posnr);
            if (poslist == null)
                return new List<KassenbuchungPositionExtended>(buchung.Positionen);

            poslist.Menge--;
            if (poslist.Menge <= 0)
            {
                positionen.Remove(poslist);
                int zaehler = 1;
                foreach (var x in positionen)
                    x.Position = zaehler++;
            }
            return positionen;
        }

        /// <summary>
        /// Stamps the booking id on the list entry itself, then hands out a clone so edits in the
        /// edit window do not change the booking until the position is added back.
        /// </summary>
        public static KassenbuchungPositionExtended PositionErhalten(int posnr, KassenbuchungExtended buchung)
        {
            var positionen = buchung.Positionen.ToList();
            KassenbuchungPositionExtended pos = positionen.FirstOrDefault(x => x.Position == posnr);
            if (pos == null)
                return null;

            pos.IdKassenbuchung = buchung.ID;

            return (KassenbuchungPositionExtended)pos.Clone();
        }
        
        /// <summary>
        /// Diese Methode sollte immer bei einem ProcOK im Kassenfenster aufgerufen werden. Hier wird Kundenanzeige gesetzt
        /// </summary>
        public static void SetzeZuletztHinzugefuegtePosition(this KassenbuchungPositionExtended position)
        {
            //Klonen da Position der Buchungsliste schon verändert wird und dadurch die Mengen oder Summe nicht mehr stimmen
            var pos = (KassenbuchungPositionExtended)position.Clone();
            // Recalculates the clone's values before storing it, so the display shows this
            // position's own name and sum.
            pos.AktualisiereWerte(false, false);
            LetztHinzugefuegtePosition = pos;
        }

        /// <summary>
        /// Customers without a name are dropped. The rest are sorted by name.
        /// </summary>
        public static List<RegKasseKunde> ErhalteAlleKunden()
        {
            StaticTables.Customers.Refresh(RefreshArt.Standard);
            var customernewlist =
                StaticTables.Customers.Collection.Select(x => new RegKasseKunde (x)).Where(y => !string.IsNullOrEmpty(y.Name)).ToList();
            return customernewlist.OrderBy(o => o.Name).ToList();
        }

        /// <summary>
        /// The result always starts with a placeholder customer built with true. "Alle", matched
        /// exactly, adds all customers sorted by name. Any other text adds customers where every
        /// space-separated word occurs in the same field: group, name, postcode/town or number.
        /// These keep the input order.
        /// </summary>
        public static List<RegKasseKunde> ErhalteFilterKunden(List<RegKasseKunde> kundenliste, string suchtext)
        {
            List<RegKasseKunde> liste = (suchtext == RegKasseInstance.StringAlle
                                  ? kundenliste.OrderBy(x => x.Name).ToList()
                                  : new List<RegKasseKunde>());
            liste.Insert(0, new RegKasseKunde (true));
            if (suchtext.Equals(StringAlle))
                return liste;

            foreach (var x in kundenliste)
            {
                string[] spli = suchtext.Split(Convert.ToChar(" "));
                bool gruppe = true, name = true, nummer = true, plzOrt = true;
                for (int i = 0; i < spli.Count(); i++)
                {
                    gruppe = gruppe && x.Gruppe.ToLower().Contains(spli[i].ToLower());
                    name = name && x.Name.ToLower().Contains(spli[i].ToLower());
                    plzOrt = plzOrt && x.PlzOrt.ToLower().Contains(spli[i].ToLower());
                    nummer = nummer && x.Nummer.ToLower().Contains(spli[i].ToLower());
                }
                if (gruppe || name || plzOrt || nummer)
                    liste.Add(x);
            }
            return liste;
        }

        /// <summary>
        /// Lists employees with first and last name, not left or deleted, and assigned to the
        /// current user's till. With password use on, an employee also needs a password and a
        /// company email.
        /// </summary>
        public static List<Employee> ErhalteKassenEmployees()
        {
            StaticTables.Employees.Refresh(RefreshArt.Standard);

            return
                StaticTables.Employees.Collection.Where(
                    y => !string.IsNullOrEmpty(y.Vorname) && !string.IsNullOrEmpty(y.Nachname)
                         && !y.IstAusgetreten && !y.IstGeloescht
                         && y.IdKassenbuchKassa == AktKassenbuchkassaId
                         && (!Settings.Instance.NutzePasswort || (Settings.Instance.NutzePasswort && !string.IsNullOrEmpty(y.Passwort) && !string.IsNullOrEmpty(y.EmailFirma)))
                    ).OrderBy(x => x.VollerName).ToList();
        }

        #region Kundenanzeige

        /// <summary>
        /// True while a ChangeThanDefault timer is running.
        /// </summary>
        private static bool ZeigeRueckgeld { get; set; }
        /// <summary>
        /// Tells the running change timer to quit and not reset the display, because a newer
        /// message now owns the screen.
        /// </summary>
        private static bool ZeigeRueckgeldWorkerStoppen { get; set; }

        /// <summary>
        /// Connect or disconnect, depending on verbinden. Connecting first closes an existing
        /// connection, then opens the port with 9600 baud, 8 data bits, no parity, one stop bit and
        /// no handshake, and shows the default screen. A failure closes the port and tries once
        /// more. zweiterversuch stops further recursion, and each failure is logged.
        /// </summary>
        private static void Kundenanzeige(bool verbinden, bool zweiterversuch = false)
        {
            if (!Settings.Instance.UseCustomerDisplay)
                return;

            if (verbinden)
            {
                try
                {
                    if (_verbunden)
                        Kundenanzeige(false);
                    _kundenanzeige = new SerialCommunicator(Settings.Instance.CustomerDisplayPort, 9600, Parity.None, 8, StopBits.One, Handshake.None, 500, 500);
                    _kundenanzeige.ConnectionOpen();
                    _kundenanzeige.SetDefaultScreen();
                    _verbunden = true;
                }
                catch (Exception ex)
                {
                    Kundenanzeige(false);
                    if(!zweiterversuch)
                        Kundenanzeige(true, true);
                    Logger.Error(ex.ToString());
                }
            }
            else
            {
                if (_kundenanzeige == null)
                    return;
                _verbunden = false;
                try
                {
                    _kundenanzeige.SetDefaultScreen();
                    _kundenanzeige.ConnectionClose();
                }
                catch  (Exception ex)
                {
                    Logger.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Connects lazily on the first message or after a disconnect. If no display object exists
        /// even then, the message is dropped.
        /// </summary>
        public static void Kundenanzeige(CustomerDisplaySendTyp typ, decimal? betrag = null)
        {
            if (!Settings.Instance.UseCustomerDisplay)
                return;

            if (_kundenanzeige == null || !_verbunden)
                Kundenanzeige(true);
            if (_kundenanzeige == null)
                return;

            // Any message other than another ChangeThanDefault stops a running change timer, so
            // the timer cannot replace the new text with the default screen.
            ZeigeRueckgeldWorkerStoppen = ZeigeRueckgeld && typ != RegKasseInstance.CustomerDisplaySendTyp.ChangeThanDefault;
            // A missing amount is shown as 0.
            decimal a = betrag ?? 0;
            switch (typ)
            {
                case CustomerDisplaySendTyp.ProductHin:
                case CustomerDisplaySendTyp.ProductWeg:
                    if (LetztHinzugefuegtePosition == null)
                        _kundenanzeige.WriteNumberLine("Artikel", 0m, "nicht da", 0.0m);
                    else
                    {
                        string plus = typ == RegKasseInstance.CustomerDisplaySendTyp.ProductHin ? "+" : "-";
                        _kundenanzeige.WriteNumberLine("Gesamt: ", a, plus + LetztHinzugefuegtePosition.Name,
                                                       LetztHinzugefuegtePosition.Summe);
                    }
                    break;
                case CustomerDisplaySendTyp.Change:
                    _kundenanzeige.WriteNumberLine("Rückgeld: ", a, "");
                    break;
                case CustomerDisplaySendTyp.Pay:
                    _kundenanzeige.WriteNumberLine("Offen: ", a, "");
                    break;
                // Shows the change, then a background worker waits about four seconds in 100 ms
                // steps and checks the stop flag each time. On completion the flag is cleared, and
                // the default screen is shown only if no newer message stopped the timer.
                case CustomerDisplaySendTyp.ChangeThanDefault:
                    _kundenanzeige.WriteNumberLine("Rückgeld: ", a, "");
                    ZeigeRueckgeld = true;
                    var bw3 = new BackgroundWorker();
                    bw3.DoWork +=
                        (sender, args) =>
                        {
                            int i = 0;
                            while (i <= ZeigeRueckgeldFuerMs)
                            {
                                if (ZeigeRueckgeldWorkerStoppen)
                                    return;
                                i += 100;
                                Thread.Sleep(100);
                            }
                        };
                    bw3.RunWorkerCompleted +=
                        (sender, args) =>
                        {
                            ZeigeRueckgeld = false;
                            if (!ZeigeRueckgeldWorkerStoppen)
                                _kundenanzeige.SetDefaultScreen();
                        };
                    bw3.RunWorkerAsync();
                    break;
                // Reached by Default, the only enum value without its own case.
                default:
                    _kundenanzeige.SetDefaultScreen();
                    break;
            }
        }

        #endregion

        #region PDF Drucken
        
        /// <summary>
        /// Only direct printing checks the print permission and the credential; the preview is
        /// always allowed. The booking comes from the cache without a refresh, and its collections
        /// are refreshed before printing. If automatic duplicates are on and this call was not
        /// already a duplicate, a second, duplicate print is queued.
        /// </summary>
        public static void RegKasseBondruck(int id, bool direktdruck, bool duplikat)
        {
            if (direktdruck)
            {
                if (!CommonCode.IsBelegeDrucken || CredentialManager.Credential.IsExpired)
                    return;
            }

            var buchung = StaticTables.Kassenbuchungen.Collection.FirstOrDefault(x => x.ID == id);
            if (buchung == null)
                return;
            buchung.AktualisiereCollections();

            Regkadruck(buchung, direktdruck, duplikat);

            if (!Settings.Instance.AutomatischDuplikateDrucken || duplikat)
                return;

            Regkadruck(buchung, direktdruck, true);
        }

        /// <summary>
        /// The worker waits until the print engine's own worker is idle, polling every 250 ms; a
        /// duplicate also waits an extra 250 ms first. The completion handler then builds a preview
        /// window only when not printing directly. It passes its preview control, or null for
        /// direct printing, to the print engine and shows the window.
        /// </summary>
        private static void Regkadruck(Kassenbuchung buchung, bool direktdruck, bool duplikat)
        {
            var bw = new BackgroundWorker();
            bw.DoWork +=
                (send, argu) =>
                    {
                        if (duplikat)
                            Thread.Sleep(250);
                        while (ListLabelInstance.Instance.Bgwlaeuft)
                            Thread.Sleep(250);
                    };
            bw.RunWorkerCompleted +=
                (send, argu) =>
                    {
                        PrintView xx = null;
                        if (!direktdruck) xx = new PrintView();
                        ListLabelInstance.Instance.AnsichtRegistrierkasse(xx == null ? null : xx.LiLaInView.PreviewControl,
                                                                          buchung, duplikat, direktdruck);
                        if (!direktdruck) xx.ShowDialog();
                    };
            bw.RunWorkerAsync();
        }
        
        /// <summary>
        /// Same pattern as Regkadruck but for cash movements, polling every 150 ms and with no
        /// automatic duplicate.
        /// </summary>
        public static void RegKasseBelegdruck(int id, bool direktdruck, bool duplikat)
        {
            if (direktdruck)
            {
                if (!CommonCode.IsBelegeDrucken || CredentialManager.Credential.IsExpired)
                    return;
            }

            var beleg = StaticTables.Kassenbewegungen.Collection.FirstOrDefault(x => x.ID == id);
            if (beleg == null)
                return;
            
            var bw = new BackgroundWorker();
            bw.DoWork +=
                (send, argu) =>
                    {
                        while (ListLabelInstance.Instance.Bgwlaeuft)
                            Thread.Sleep(150);
                    };
            bw.RunWorkerCompleted +=
                (send, argu) =>
                    {
                        PrintView xx = null;
                        if (!direktdruck) xx = new PrintView();
                        ListLabelInstance.Instance.AnsichtRegistrierkasse(xx == null ? null : xx.LiLaInView.PreviewControl,
                                                                          beleg, duplikat, direktdruck);
                        if (!direktdruck) xx.ShowDialog();
                    };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs synchronously without waiting for the print engine's worker. The preview window is
        /// created only when not printing directly, and von/bis are passed through to the report
        /// unchanged.
        /// </summary>
        public static void RegistrierkassaAusdruck(PrintViewPrintType ppt,
                                                   Kassenkassa kassa, Kassentag tag, Employee mitarbeiter, bool direktdruck,
                                                   DateTime? von = null, DateTime? bis = null)
        {
            if (direktdruck)
            {
                if (!CommonCode.IsBelegeDrucken || CredentialManager.Credential.IsExpired)
                    return;
            }

            PrintView xx = null;
            if (!direktdruck) xx = new PrintView();
            
            ListLabelInstance.Instance.AnsichtRegistrierkasse(xx == null
                                                                  ? null
                                                                  : xx.LiLaInView.PreviewControl,
                                                              ppt,
                                                              kassa, tag, mitarbeiter, von,
                                                              bis, direktdruck);
            if (!direktdruck) xx.ShowDialog();
        }

        #endregion
    }
}
