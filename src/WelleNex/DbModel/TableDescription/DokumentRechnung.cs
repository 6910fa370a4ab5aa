/*
 * Represents an invoice document and builds it from settings, from delivery notes (a collective
 * invoice) or from earlier invoices (a final invoice). The settings-loading constructor and both
 * static factories fill the same defaults from Settings.Instance and StandardText: due date, logo
 * flag, currency, price mode and the payment, extra, intro and closing texts. Payments, stock
 * movements, action logs, repeat rules and reminder logs are read from the in-memory StaticTables
 * by matching this invoice's ID. The open amount is derived from those payments and reminder logs.
 * Subject numbers come from the settings counter, which is refreshed first when the network
 * setting is "1".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.Apps.CashBook;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.Internal;
using WelleNex._Resources.Languages;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.Dokumente;
using WelleNex.Extensions.Converter;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Invoice document on top of Dokument. It adds payment tracking, paid status, reminder
    /// selection, repeat dates and the creation of collective and final invoices.
    /// </summary>
    [Serializable]
    public sealed class DokumentRechnung : Dokument
    {
        /// <summary>
        /// Lazily filled cache of this invoice's payments; null means "not loaded yet" (see
        /// Payments).
        /// </summary>
        private ObservableCollection<Payment> _aPayments;
        /// <summary>
        /// Backing value of Status; it holds a StatusBezahlt value cast to int.
        /// </summary>
        private int _status;
        /// <summary>
        /// Cached repeat rule, looked up once on first access of RechnungWiederholung.
        /// </summary>
        private DokumentRechnungWiederholung _wiederholung;
        /// <summary>
        /// Set only by CreateSammelrechnung; it makes IstBetreffImSystem compare against the
        /// collective-invoice numbering. Refresh copies properties only, so this field keeps its
        /// value.
        /// </summary>
        private bool _istSammelrechnung;
        /// <summary>
        /// Set only by CreateSchlussrechnung; it makes IstBetreffImSystem compare against the
        /// final-invoice numbering.
        /// </summary>
        private bool _istSchlussrechnung;

        /// <summary>
        /// Creates an invoice without reading any settings. The factories and the copy constructor
        /// use it and then set the fields they need themselves.
        /// </summary>
        public DokumentRechnung()
            : this(false)
        {
        }

        /// <summary>
        /// With ladeSettings true, the invoice gets a new subject number, today's date and every
        /// configured default. With false, only the document type is set.
        /// </summary>
        public DokumentRechnung(bool ladeSettings)
        {
            // Sets the document type text before anything else, so it is present even when no
            // settings are loaded.
            typ = Strings.RECHNUNG;

            if (ladeSettings)
            {
                // CreateBetreff may refresh the invoice number counter from the network, so it
                // runs before the other defaults are read.
                Betreff = CreateBetreff();
                Datum = DateTime.Today;

                bool outZeigeFaelligkeit;

                // Settings are stored as strings. A value that does not parse leaves the inherited
                // default untouched instead of throwing.
                bool resultZeigeFaelligkeit =
                    bool.TryParse(Settings.Instance.Faelligkeit, out outZeigeFaelligkeit);
                if (resultZeigeFaelligkeit)
                    ZeigeFaelligkeit = outZeigeFaelligkeit;


                int outFaelligkeitZeit;

                bool resultFaelligkeitZeit =
                    int.TryParse(Settings.Instance.FaelligkeitZeit, out outFaelligkeitZeit);
                if (resultFaelligkeitZeit)
                {
                    // Due date is the invoice date plus the configured days, and the first
                    // reminder date is one day later. For example, with the date 10 March and
                    // FaelligkeitZeit "14", the due date is 24 March and the next reminder date is
                    // 25 March. Datum was set just above, so .Value cannot be empty here.
                    _faelligkeitsDatum = (Datum.Value.AddDays(outFaelligkeitZeit));
                    _nextMahnDatum = _faelligkeitsDatum.Value.AddDays(1);
                }

                bool outZeigeLogo;

                bool resultZeigeLogo =
                    bool.TryParse(Settings.Instance.Logo, out outZeigeLogo);
                // Writes the backing field directly, unlike the factories, which go through the
                // ZeigeLogo property.
                if (resultZeigeLogo)
                    _zeigeLogo = outZeigeLogo;


                // Prices count as gross only when the setting is exactly the string "1"; any other
                // value means net prices.
                IsBrutto = (Settings.Instance.Einzelpreise == 1.ToString());

                ZeigeSumme = true;

                CurCode = Settings.Instance.Waehrung;

                // Each default text is optional. When no StandardText is configured for invoices,
                // that text stays as it is.
                StandardText tmpsZahlungsbedingungen =
                    StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                        StandardText.StandardTextType.PayCondition);
                if (tmpsZahlungsbedingungen != null)
                    ZahlungsBedingungen = tmpsZahlungsbedingungen.Value;

                StandardText tmpsExtraText =
                    StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                        StandardText.StandardTextType.ExtraText);
                if (tmpsExtraText != null)
                    ExtraText = tmpsExtraText.Value;

                StandardText tmpsVortext =
                    StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
                if (tmpsVortext != null)
                    Vortext = tmpsVortext.Value;


                StandardText tmpsSchlusstext =
                    StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
                if (tmpsSchlusstext != null)
                    Schlusstext = tmpsSchlusstext.Value;

                // A new invoice always starts as not paid.
                Status = (int)StatusBezahlt.NochNichtBezahlt;

                TemplateDatei = Settings.Instance.Standardvorlage;
                
            }
        }

        /// <summary>
        /// Converts another document into an invoice. The parameterless constructor runs first, so
        /// no settings are loaded, and CopyBaseToChild then takes over the source document's base
        /// values.
        /// </summary>
        public DokumentRechnung(Dokument oBASE)
            : this()
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }


        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get
            {
                // The ID > 0 check keeps an unsaved invoice from matching rows with no invoice
                // link. Each access builds a new collection, so adding to the result does not
                // change the static table.
                return
                    new ObservableCollection<ProductMovement>(
                        StaticTables.ProductMovements.Collection.Where(
                            productmovements => productmovements.ID_DokumentRechnung == ID && ID > 0));
            }
        }

        
        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // Filters the global action log on every call; changes to the returned collection
                // are not written back.
                return
                    new ObservableCollection<ActionLog>(
                        StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentRechnung == ID));
            }
        }

        [DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                // True only when a transfer record for this invoice exists and that record is
                // marked as transferred. A missing record counts as not transferred.
                return StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_DokumentRechnung == ID) is FibuUebertragung fibu && fibu.IstUebertragen;
            }
        }


        /// <summary>
        /// Liste der Kassenbucheintraege
        /// </summary>
        public List<KassenbuchEintragHilfsklasse> ListeKassenbuchEintraegeNochZuSpeichern
        {
            get;
            set;
        }

        /// <summary>
        /// Liste der Registrierkasseneintraege
        /// </summary>
        public List<Kassenbewegung> ListeRegKasseneintraegeNochZuSpeichern
        {
            get;
            set;
        }


        /// <summary>
        /// Next repeat date, found by adding the rule's Abstand in the unit given by its Frequenz
        /// to the last repeat date. For example, 31 January plus one month gives the last day of
        /// February, because DateTime.AddMonths clamps to the month's end. With no last repeat
        /// date, or an unknown frequency, the marker date 11.11.1111 is returned instead of null.
        /// </summary>
        public DateTime? NextWiederholungDatum
        {
            get
            {
                if (Wiederholung == null)
                    return new DateTime(1111, 11, 11);

                if (RechnungWiederholung.Frequenz == Frequenz.Tage)
                    return Wiederholung.Value.AddDays(RechnungWiederholung.Abstand);

                return RechnungWiederholung.Frequenz == Frequenz.Monate
                           ? Wiederholung.Value.AddMonths(RechnungWiederholung.Abstand)
                           : RechnungWiederholung.Frequenz == Frequenz.Jahre
                                 ? Wiederholung.Value.AddYears(RechnungWiederholung.Abstand)
                                 : new DateTime(1111, 11, 11);
            }
        }

        public DokumentRechnungWiederholung RechnungWiederholung
        {
            get
            {
                // Caches only a found rule. When none exists, the lookup runs again on every
                // access until one is created.
                return _wiederholung ??
                       (_wiederholung =
                        StaticTables.DokumentRechnungWiederholung.Collection.FirstOrDefault(
                            wiederholung => wiederholung.ID_DokumentRechnung == ID));
            }
        }

        private bool? _fuerSchlussrechnungenAusgewaehlt = false;
        private bool? _fuerMehrfachzahlungAusgewaehlt = false;
        
        
        [DisplayName("Payments")]
        public ObservableCollection<Payment> Payments
        {
            get
            {
                // After the first access the cached collection is returned. Payments added to
                // StaticTables later do not show up until the setter replaces the collection.
                if (_aPayments != null)
                    return _aPayments;


                // Only a saved invoice (ID > 0) can have stored payments. A new invoice gets an
                // empty collection that callers can add to.
                if (ID > 0)
                {
                    
                    _aPayments =
                        new ObservableCollection<Payment>(StaticTables.Payments.Collection.Where(
                                                              payment => payment.ID_DokumentRechnung == ID));
                }

                else
                {
                    _aPayments = new ObservableCollection<Payment>();
                }


                return _aPayments;
            }
            set
            {
                // Replacing the collection raises the change notification, so bound views reload
                // the payments.
                _aPayments = value;
                OnPropertyChanged("Payments");
            }
        }

        private bool? _zumMahnenAusgewaehlt = false;

        public bool? ZumMahnenAusgewaehlt
        {
            get
            {
                // Null is reported as false, so callers always get a definite selection state.
                return _zumMahnenAusgewaehlt ?? false;
            }
            set
            {
                // Selecting for a reminder is silently ignored once MahnStatus has reached the
                // law-office level. Deselecting is always allowed.
                if (value != null && ((bool)value) && IstNichtErneutMahnbar)
                {
                    return;
                }

                _zumMahnenAusgewaehlt = value;
                OnPropertyChanged("ZumMahnenAusgewaehlt");
            }
        }


        [DisplayName("Status")]
        public override int Status
        {
            get { return _status; }
            set
            {
                // Notifies only on a real change. It also notifies IstRechnungBezahlt, because
                // that property is derived from Status.
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                    OnPropertyChanged("IstRechnungBezahlt");
                }
            }
        }
        

        public bool? IstRechnungBezahlt
        {
            get
            {
                // Only the Bezahlt status counts as paid, so this getter never returns null.
                return Status == (int)StatusBezahlt.Bezahlt;
            }
            set
            {
                // Null and false both set the status to not paid.
                if (value ?? false)
                    Status = (int)StatusBezahlt.Bezahlt;
                else
                    Status = (int)StatusBezahlt.NochNichtBezahlt;
            }
        }


        public bool IstAnInkassoBueroGesendetWorden
        {
            get
            {
                // Strictly above the law-office level; at exactly that level the invoice is not
                // yet counted as sent to collection.
                return this.MahnStatus > (int)MahnType.Kanzlei;
            }
        }

        public bool IstNichtErneutMahnbar
        {
            // From the law-office level on (inclusive), no further reminder can be selected;
            // ZumMahnenAusgewaehlt depends on this.
            get { return this.MahnStatus >= (int)MahnType.Kanzlei; }
        }


        public override object Clone()
        {
            // MemberwiseClone copies fields shallowly. References such as the cached repeat rule
            // and the payment objects themselves stay shared with the original.
            var kopie = (DokumentRechnung)MemberwiseClone();
            // eigene Liste der Zahlungen: Änderungen an der Kopie ändern die Zahlungen des Originals nicht
            if (_aPayments != null)
            {
                kopie._aPayments = new ObservableCollection<Payment>(_aPayments);
            }
            return kopie;
        }


        public override string GetDefaultPath()
        {
            // Folder for invoice PDFs, read from and written to the global settings, so it applies
            // to every invoice.
            return Settings.Instance.PdfRechnung;
        }


        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfRechnung = path;
        }

        public override NumberString CreateBetreff()
        {
            // In network mode the counter is reloaded first, so that two workstations do not get
            // the same number. The subject is the configured prefix followed by the current
            // invoice number.
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();

            return new NumberString(Settings.Instance.BetreffRechnung + Settings.Instance.NummerRechnung);
        }

        public override DokumentPosition NewPosition()
        {
            // New rows are created as invoice positions with their settings defaults loaded.
            return new DokumentRechnungPosition(true);
        }

        /// <summary>
        /// Returns the total default interest over all reminder log entries of this invoice, or 0
        /// when the invoice is unsaved (ID 0) or has no reminder entries.
        /// </summary>
        private decimal GetVerzugszinsen()
        {
            if (ID == 0)
                return 0;

            var mahnungen = StaticTables.PaymentsReminderLogs.Collection.Where(x => x.ID_DokumentRechnung == ID).ToList();
            decimal verzugszinsen = 0;
            Mahnung letzte = null;
            foreach (var mahnung in mahnungen)
            {
                if (letzte == null)
                {
                    letzte = mahnung;
                }
                else
                {
                    if (letzte.Datum < mahnung.Datum)
                    {
                        letzte = mahnung;
                    }
                    else if (letzte.Datum == mahnung.Datum && letzte.ID < mahnung.ID)
                    {
                        letzte = mahnung;
                    }
                }
            }
            if (letzte != null)
                verzugszinsen = mahnungen.Sum(x => x.Verzugszinsen);

            return verzugszinsen;
        }

        private decimal GetMahnspesen()
        {
            // Reminder fees summed over every reminder log entry of this invoice; unsaved invoices
            // have none.
            if (ID == 0)
                return 0;

            return StaticTables.PaymentsReminderLogs.Collection.Where(x => x.ID_DokumentRechnung == ID).Sum(x => x.Mahnspesen);
        }

        public override void CalculateSummen()
        {
            // The base class works out SummeBrutto first, because the open amount below is derived
            // from it.
            base.CalculateSummen();

            // In effect this checks only "not marked paid", because IstRechnungBezahlt never
            // returns null.
            if (IstRechnungBezahlt != null && (!(IstRechnungBezahlt ?? false) && IstRechnungBezahlt != null))
            {
                // Open amount = gross total − payments − discounts + default interest + reminder
                // fees. For example, 120 − 50 − 2 + 3 + 5 = 76. If payments exceed what is owed,
                // the result is negative and is clamped to 0 below.
                OffeneBetrag = (SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto) + GetVerzugszinsen() + GetMahnspesen());

                if (OffeneBetrag < 0)
                {
                    OffeneBetrag = 0;
                }
            }
            else
            {
                // A paid invoice never has anything open, whatever its payments add up to.
                OffeneBetrag = 0;
            }
        }

        public decimal OffeneBetragWithoutVerzugszinsen
        {
            get
            {
                if (IstRechnungBezahlt != null && (!(IstRechnungBezahlt ?? false) && IstRechnungBezahlt != null))
                {
                    // Same formula as in CalculateSummen but without default interest, and the
                    // result is not clamped at zero. For example, 120 − 50 − 2 + 5 = 73.
                    return (SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto) + GetMahnspesen());
                }

                return 0;
            }
        }

        public decimal OffeneBetragWithoutMahnkosten
        {
            get
            {
                if (IstRechnungBezahlt != null && (!(IstRechnungBezahlt ?? false) && IstRechnungBezahlt != null))
                {
                    // Only gross total minus payments and discounts, with no reminder costs and no
                    // clamping at zero.
                    return (SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto));
                }

                return 0;
            }
        }

        public static NumberString CreateSammelrechnungsBetreff()
        {
            // Same numbering as CreateBetreff: the network refresh comes first, and the shared
            // invoice counter is used with the collective-invoice prefix.
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();

            return new NumberString(Settings.Instance.BetreffSammelrechnung + Settings.Instance.NummerRechnung);
        }

        /// <summary>
        /// Instance form of CreateSammelrechnungsBetreff with the same result; it does not change
        /// this invoice's Betreff.
        /// </summary>
        public NumberString GetNewSammelrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();

            return new NumberString(Settings.Instance.BetreffSammelrechnung + Settings.Instance.NummerRechnung);
        }

        /// <summary>
        /// Instance form of CreateSchlussrechnungsBetreff; it returns a new subject and leaves
        /// Betreff unchanged.
        /// </summary>
        public NumberString GetNewSchlussrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();

            return new NumberString(Settings.Instance.BetreffSchlussrechnung + Settings.Instance.NummerRechnung);
        }

        /// <summary>
        /// Final-invoice subject: the final-invoice prefix followed by the shared invoice counter,
        /// refreshed first in network mode.
        /// </summary>
        public static NumberString CreateSchlussrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();

            return new NumberString(Settings.Instance.BetreffSchlussrechnung + Settings.Instance.NummerRechnung);
        }

        /// <summary>
        /// Switches a subject between the plain-invoice prefix and the final-invoice prefix. If the
        /// final prefix is present, it becomes the plain prefix; otherwise the plain prefix becomes
        /// the final one. Replace changes every occurrence. Null gives an empty string, and any
        /// exception returns the input unchanged.
        /// </summary>
        public string BetreffToSchlussrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null)
                    return string.Empty;

                if (betreff.Contains(Settings.Instance.BetreffSchlussrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSchlussrechnung, Settings.Instance.BetreffRechnung);

                return betreff.Replace(Settings.Instance.BetreffRechnung, Settings.Instance.BetreffSchlussrechnung);
            }
            catch (Exception)
            {
                return betreff;
            }
        }

        /// <summary>
        /// Same switching as the method above, but between the plain-invoice prefix and the
        /// collective-invoice prefix.
        /// </summary>
        public string BetreffToSammelrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null)
                    return string.Empty;

                if (betreff.Contains(Settings.Instance.BetreffSammelrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSammelrechnung, Settings.Instance.BetreffRechnung);

                return betreff.Replace(Settings.Instance.BetreffRechnung, Settings.Instance.BetreffSammelrechnung);
            }
            catch (Exception)
            {
                return betreff;
            }
        }

        /// <summary>
        /// Switches between the collective-invoice prefix and the final-invoice prefix in either
        /// direction, with the same null and exception handling.
        /// </summary>
        public string SchlussrechnungBetreffToSsammelrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null)
                    return string.Empty;

                if (betreff.Contains(Settings.Instance.BetreffSammelrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSammelrechnung, Settings.Instance.BetreffSchlussrechnung);

                return betreff.Replace(Settings.Instance.BetreffSchlussrechnung, Settings.Instance.BetreffSammelrechnung);
            }
            catch (Exception)
            {
                return betreff;
            }
        }

        /// <summary>
        /// Builds one unsaved collective invoice from delivery notes. It joins their reference
        /// texts, copies their positions grouped by delivery note and takes the customer from the
        /// first note. Because the parameterless constructor loads no settings, the defaults are
        /// set again here by hand.
        /// </summary>
        public static DokumentRechnung CreateSammelrechnung(IEnumerable<DokumentLieferschein> liste)
        {
            // The reference text starts empty so the loop below can tell whether a "; " separator
            // is needed.
            var rechnung = new DokumentRechnung
            {
                ReferenzText = "",
                Status = (int)StatusBezahlt.NochNichtBezahlt,
                Datum = DateTime.Today,
                Betreff = CreateSammelrechnungsBetreff(),
                CurCode = Settings.Instance.Waehrung,
                IsBrutto = (Settings.Instance.Einzelpreise == 1.ToString()),
                _istSammelrechnung = true,
            };

            bool outZeigeFaelligkeit;

            var resultZeigeFaelligkeit =
                Boolean.TryParse(Settings.Instance.Faelligkeit, out outZeigeFaelligkeit);
            if (resultZeigeFaelligkeit)
                rechnung.ZeigeFaelligkeit = outZeigeFaelligkeit;


            int outFaelligkeitZeit;

            var resultFaelligkeitZeit =
                Int32.TryParse(Settings.Instance.FaelligkeitZeit, out outFaelligkeitZeit);
            if (resultFaelligkeitZeit)
            {
                // Sets only the due date through the property. Unlike the settings-loading
                // constructor, the next reminder date is not derived here.
                rechnung.FaelligkeitsDatum = (rechnung.Datum.Value.AddDays(outFaelligkeitZeit));
            }

            bool outZeigeLogo;

            var resultZeigeLogo =
                Boolean.TryParse(Settings.Instance.Logo, out outZeigeLogo);
            if (resultZeigeLogo)
                rechnung.ZeigeLogo = outZeigeLogo;

            rechnung.ZeigeSumme = true;

            // Assign writings
            var tmpsZahlungsbedingungen =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                    StandardText.StandardTextType.PayCondition);
            if (tmpsZahlungsbedingungen != null)
                rechnung.ZahlungsBedingungen = tmpsZahlungsbedingungen.Value;

            var tmpsExtraText =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                    StandardText.StandardTextType.ExtraText);
            if (tmpsExtraText != null)
                rechnung.ExtraText = tmpsExtraText.Value;

            var tmpsVortext =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
            if (tmpsVortext != null)
                rechnung.Vortext = tmpsVortext.Value;


            var tmpsSchlusstext =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
            if (tmpsSchlusstext != null)
                rechnung.Schlusstext = tmpsSchlusstext.Value;

            // A list is used as it is; any other sequence is materialized once, so it is not
            // enumerated twice inside the loop. The reference texts become, for example, "A; B;
            // C".
            foreach (var ls in liste as IList<DokumentLieferschein> ?? liste.ToList())
            {
                rechnung.ReferenzText += string.IsNullOrEmpty(rechnung.ReferenzText) ? ls.ReferenzText : "; " + ls.ReferenzText;

                foreach (var pos in ls.Positionen)
                {
                    // Each copied position is labelled with its delivery note's subject and date
                    // as the main group. Both IDs are reset to 0, so saving stores them as new
                    // rows belonging to this invoice.
                    DokumentRechnungPosition position = new DokumentRechnungPosition(pos)
                    {
                        HauptGruppe = String.Format(Strings.X_vom_Y, ls.Betreff, String.Format("{0:d}", ls.Datum)),
                        PosIndex = rechnung.Positionen.Count - 1,
                        ID_DokumentRechnung = 0,
                        ID = 0
                    };

                    rechnung.Positionen.Add(position);
                }
            }


            // Take the first KundeNummer

            var lieferschein = liste.Any() ? liste.FirstOrDefault() : null;

            // An empty list leaves all customer fields unset. Otherwise every customer field comes
            // from the first delivery note only, even if later notes belong to other customers.
            if (lieferschein != null)
            {
                rechnung.ID_Customer = lieferschein.ID_Customer;
                rechnung.KundeNummer = lieferschein.KundeNummer;
                rechnung.KundeAnrede = lieferschein.KundeAnrede;
                rechnung.KundeTitel = lieferschein.KundeTitel;
                rechnung.KundeName = lieferschein.KundeName;
                rechnung.KundeAdresse = lieferschein.KundeAdresse;
                rechnung.KundePLZ = lieferschein.KundePLZ;
                rechnung.KundeOrt = lieferschein.KundeOrt;
                rechnung.KundeLand = lieferschein.KundeLand;
                rechnung.KundeEmail = lieferschein.KundeEmail;
                rechnung.KundeTelefon = lieferschein.KundeTelefon;
                rechnung.KontaktPerson = lieferschein.KontaktPerson;
                rechnung.UID = lieferschein.UID;
            }

            // Totals and the open amount are calculated only after all positions are added.
            rechnung.CalculateSummen();
            return rechnung;
        }

        /// <summary>
        /// True when the current subject equals the next number the settings would hand out for
        /// this invoice kind (final, collective or plain). In network mode each check may first
        /// reload the counter.
        /// </summary>
        public bool IstBetreffImSystem()
        {
            if (_istSchlussrechnung && CreateSchlussrechnungsBetreff().Value != Betreff.Value)
                return false;

            if (_istSammelrechnung && CreateSammelrechnungsBetreff().Value != Betreff.Value)
                return false;

            if (!_istSammelrechnung && !_istSchlussrechnung && Betreff.Value != CreateBetreff().Value)
                return false;

            return true;
        }

        /// <summary>
        /// Builds an unsaved final invoice from earlier invoices. An optional first position
        /// carries the total costs as a gross price. Each earlier invoice then becomes one position
        /// with its net sum, negated when teilrechnungenAbziehen is true, so the earlier invoices
        /// are deducted.
        /// </summary>
        public static DokumentRechnung CreateSchlussrechnung(IEnumerable<DokumentRechnung> liste, 
            string gesamtkosten, string beschreibung, decimal betrag, decimal mwst, bool gesamtkostenVerrechnen, bool teilrechnungenAbziehen)            
        {
            var rechnung = new DokumentRechnung
            {
                Status = (int)StatusBezahlt.NochNichtBezahlt,
                Datum = DateTime.Today,
                Betreff = CreateSchlussrechnungsBetreff(),
                CurCode = Settings.Instance.Waehrung,
                IsBrutto = true,
                _istSchlussrechnung = true
            };

            bool outZeigeFaelligkeit;

            var resultZeigeFaelligkeit =
                Boolean.TryParse(Settings.Instance.Faelligkeit, out outZeigeFaelligkeit);
            if (resultZeigeFaelligkeit)
                rechnung.ZeigeFaelligkeit = outZeigeFaelligkeit;


            int outFaelligkeitZeit;

            var resultFaelligkeitZeit =
                Int32.TryParse(Settings.Instance.FaelligkeitZeit, out outFaelligkeitZeit);
            if (resultFaelligkeitZeit)
            {
                rechnung.FaelligkeitsDatum = (rechnung.Datum.Value.AddDays(outFaelligkeitZeit));
            }

            bool outZeigeLogo;

            var resultZeigeLogo =
                Boolean.TryParse(Settings.Instance.Logo, out outZeigeLogo);
            if (resultZeigeLogo)
                rechnung.ZeigeLogo = outZeigeLogo;

            rechnung.ZeigeSumme = true;

            // Assign writings
            var tmpsZahlungsbedingungen =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                    StandardText.StandardTextType.PayCondition);
            if (tmpsZahlungsbedingungen != null)
                rechnung.ZahlungsBedingungen = tmpsZahlungsbedingungen.Value;

            var tmpsExtraText =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung),
                                                    StandardText.StandardTextType.ExtraText);
            if (tmpsExtraText != null)
                rechnung.ExtraText = tmpsExtraText.Value;

            var tmpsVortext =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
            if (tmpsVortext != null)
                rechnung.Vortext = tmpsVortext.Value;


            var tmpsSchlusstext =
                StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
            if (tmpsSchlusstext != null)
                rechnung.Schlusstext = tmpsSchlusstext.Value;


            // The total-cost position gets PosIndex 0 when it is added, so the earlier invoices
            // follow it in order.
            if (gesamtkostenVerrechnen)
            {
                // Erstelle die erste Position mit den Sonstigenkosten als einen Total Gesamtbetrag
                DokumentRechnungPosition first = new DokumentRechnungPosition(true)
                {
                    Menge = 1,
                    Beschreibung = beschreibung.ConvertIfTypeStringToRtf(),
                    HauptGruppe = gesamtkosten,
                    Artikelname = gesamtkosten,
                    EinzelpreisBrutto = betrag,
                    MwStProzent = mwst,
                    PosIndex = rechnung.Positionen.Count
                };
                rechnung.Positionen.Add(first);
            }

            foreach (DokumentRechnung r in liste as IList<DokumentRechnung> ?? liste.ToList())
            {

                // For example, an earlier invoice with SummeNetto 500 and teilrechnungenAbziehen
                // true gives a position priced at −500 net. Its VAT rate is the first rate in that
                // invoice's calculation.
                DokumentRechnungPosition position = new DokumentRechnungPosition(true)
                {
                    Artikelname = r.Betreff.ToString(),
                    HauptGruppe = Strings.TEILRECHNUNGEN,
                    EinzelpreisNetto = teilrechnungenAbziehen ? r.SummeNetto * -1 : r.SummeNetto,
                    Menge = 1,
                    MwStProzent = DokumentRechner.Berechnung(r).MwStList.FirstOrDefault(),
                    PosIndex = rechnung.Positionen.Count,
                    Beschreibung = $"{Settings.Instance.Nettotext}: {String.Format("{0:n}", r.SummeNetto)} {r.CurCode}\r\n"
                                 + $"{Settings.Instance.MwstSummeText}: {String.Format("{0:n}", DokumentRechner.Berechnung(r).SummeMwst)} {r.CurCode}\r\n"
                                 + $"{Settings.Instance.Bruttotext}: {String.Format("{0:n}", r.SummeBrutto)} {r.CurCode}"
                };

                // Each payment on the earlier invoice adds a line with its date, remark and amount
                // after one blank line.
                if (r.Payments.Count > 0)
                {
                    position.Beschreibung += "\r\n";
                    foreach (Payment pyment in r.Payments)
                    {
                        position.Beschreibung += $"\r\n{Strings.ZAHLUNG_AM} {String.Format("{0:d}", pyment.Datum)}: {pyment.Bemerkungen} {String.Format("{0:n}", pyment.Betrag)} {r.CurCode}";
                    }
                }

                // The plain text is converted to RTF only after all lines are appended, so the
                // conversion runs once.
                position.Beschreibung = position.Beschreibung.ConvertIfTypeStringToRtf();
                rechnung.Positionen.Add(position);
            }

            // Take the first KundeNummer

            var frs = liste.Any() ? liste.FirstOrDefault() : null;

            // The customer is taken from the first earlier invoice. An empty list leaves the
            // customer fields unset.
            if (frs != null)
            {
                rechnung.ID_Customer = frs.ID_Customer;
                rechnung.KundeNummer = frs.KundeNummer;
                rechnung.KundeAnrede = frs.KundeAnrede;
                rechnung.KundeTitel = frs.KundeTitel;
                rechnung.KundeName = frs.KundeName;
                rechnung.KundeAdresse = frs.KundeAdresse;
                rechnung.KundePLZ = frs.KundePLZ;
                rechnung.KundeOrt = frs.KundeOrt;
                rechnung.KundeLand = frs.KundeLand;
                rechnung.KundeEmail = frs.KundeEmail;
                rechnung.KundeTelefon = frs.KundeTelefon;
                rechnung.KontaktPerson = frs.KontaktPerson;
                rechnung.UID = frs.UID;
            }

            return rechnung;
        }

        /// <summary>
        /// Reloads this invoice from the database by ID. It returns false when no row is found.
        /// Otherwise every readable, writable property of a database-supported type is copied onto
        /// this instance through reflection, so property setters and their change notifications
        /// run.
        /// </summary>
        public override bool Refresh()
        {
            var rechnungKopie = DAL.DokumentRechnung.GetOne(ID);
            if (rechnungKopie == null) return false;
            var accessibleProperties = rechnungKopie.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
            foreach (PropertyInfo property in accessibleProperties)
                property.SetValue(this, property.GetValue(rechnungKopie));

            return true;
        }

        
        /// <summary>
        /// Reloads the whole cached invoice table, not just this instance, and returns that table's
        /// result.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.Rechnungen.Refresh(RefreshArt.Standard);
        }
    }
}
