/*
 * Exposes the program's settings as typed properties of one shared instance, most of them backed
 * by a static Setting that names a section, a key and whether the value lives in the user's ini
 * file or in the shared database table. Getters either return the stored text as is or convert it
 * on each read through the helpers at the end of the file (AlsText, AlsBool, AlsInt, AlsDecimal),
 * and setters convert back with AusBool and AusInt, so numbers and switches are stored as
 * culture-independent strings. The nested MahnschrittSpeicher groups six keys per dunning level
 * and reads or writes them as one Mahnschritt. VAT rates are not stored here at all but queried
 * from the VAT table on every read. RefreshNummern hands the reloading of database values to the
 * settings table.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using WelleNex.DbModel;
using WelleNex.Mahnungen;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Einstellungen des Programms. Jede Eigenschaft liest und schreibt eine <see cref="Setting"/>: was zu diesem
    /// Arbeitsplatz oder Benutzer gehört (Drucker, Ansicht, E-Mail-Konto, Netzwerkbetrieb, ...), steht in der Ini-Datei
    /// des Benutzers (Paths.EinstellungenDatei); was zur Firma gehört (Firmendaten, Nummernkreise, Belegtexte,
    /// Mahnstufen, ...), steht in der Tabelle Setting der Datenbank und gilt für alle Arbeitsplätze.
    /// Schlüssel = Name der Eigenschaft; Schalter werden als "1"/"0", Zahlen kulturunabhängig gespeichert.
    /// Ist nichts gespeichert, gilt der beim Feld angegebene Standard (sonst leer, 0 bzw. false).
    /// Änderungen meldet nur ERechnungPath (in CredentialsView gebunden und vom Dateidialog gesetzt).
    /// </summary>
    public class Settings : INotifyPropertyChanged
    {
        #region Singleton

        /// <summary>
        /// Static field initializers run in textual order, so this instance is created before any
        /// of the Setting fields declared further down exist; the constructor must therefore never
        /// touch those fields, which are still null at that point.
        /// </summary>
        private static readonly Settings _instance = new Settings();

        /// <summary>
        /// This is the only way to reach the properties. All backing fields are static, so their
        /// values would be shared by any instance anyway, and the private constructor keeps
        /// PropertyChanged subscribers on this single sender.
        /// </summary>
        public static Settings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Must stay free of Setting access; see _instance for why those fields are still null
        /// while this runs.
        /// </summary>
        private Settings()
        {
        }

        #endregion

        #region Abschnitte

        /// <summary>
        /// These section names are the first argument of the Setting fields below and group their
        /// keys by topic; the key is the second argument.
        /// </summary>
        private const string FirmaRegion = "Firma";
        private const string BuchhaltungRegion = "Buchhaltung";
        private const string NummernRegion = "Nummern";
        private const string DokumenteRegion = "Dokumente";
        private const string ZusatzfelderRegion = "Zusatzfelder";
        /// <summary>
        /// Shared by the four dunning levels and by the two collection-order addresses, which use
        /// different keys in the same section.
        /// </summary>
        private const string MahnungRegion = "Mahnung";
        private const string KasseRegion = "Kasse";
        private const string DruckerRegion = "Drucker";
        private const string EmailRegion = "Email";
        private const string OrdnerRegion = "Ordner";
        private const string ProgrammRegion = "Programm";
        private const string DatenbankRegion = "Datenbank";

        /// <summary>
        /// Every Setting field names one of these two sources. In this file the workstation and
        /// user groups (register devices, printers, mail, folders, view, network, vendor servers)
        /// use the ini file, and the company groups (company data, numbers, documents, extra
        /// fields, dunning, collection orders) use the database.
        /// </summary>
        private const Setting.Source IniQuelle = Setting.Source.IniFile;
        private const Setting.Source DatenbankQuelle = Setting.Source.Datenbank;

        #endregion

        #region Firma

        // Daten der eigenen Firma (Datenbank, für alle Arbeitsplätze)

        /// <summary>Firmenname.</summary>
        public string Firma { get { return firma.Value; } set { firma.Value = value; } }

        /// <summary>Anrede der Firma bzw. des Inhabers.</summary>
        public string FirmenAnrede { get { return firmenAnrede.Value; } set { firmenAnrede.Value = value; } }

        /// <summary>Vorname des Inhabers.</summary>
        public string FirmenVorname { get { return firmenVorname.Value; } set { firmenVorname.Value = value; } }

        /// <summary>Nachname des Inhabers.</summary>
        public string FirmenNachname { get { return firmenNachname.Value; } set { firmenNachname.Value = value; } }

        /// <summary>Straße und Hausnummer.</summary>
        public string FirmenAdresse { get { return firmenAdresse.Value; } set { firmenAdresse.Value = value; } }

        /// <summary>Postleitzahl.</summary>
        public string FirmenPlz { get { return firmenPlz.Value; } set { firmenPlz.Value = value; } }

        /// <summary>Ort.</summary>
        public string FirmenOrt { get { return firmenOrt.Value; } set { firmenOrt.Value = value; } }

        /// <summary>Land ("Österreich", "Deutschland", "Schweiz", ...).</summary>
        public string FirmenLand { get { return firmenLand.Value; } set { firmenLand.Value = value; } }

        /// <summary>Telefonnummer.</summary>
        public string FirmenTelefon { get { return firmenTelefon.Value; } set { firmenTelefon.Value = value; } }

        /// <summary>Faxnummer.</summary>
        public string FirmenFax { get { return firmenFax.Value; } set { firmenFax.Value = value; } }

        /// <summary>E-Mail-Adresse der Firma.</summary>
        public string FirmenEmail { get { return firmenEmail.Value; } set { firmenEmail.Value = value; } }

        /// <summary>Homepage.</summary>
        public string FirmenHomepage { get { return firmenHomepage.Value; } set { firmenHomepage.Value = value; } }

        /// <summary>Umsatzsteuer-Identifikationsnummer.</summary>
        public string FirmenUidNummer { get { return firmenUidNummer.Value; } set { firmenUidNummer.Value = value; } }

        /// <summary>Firmenbuchnummer.</summary>
        public string FirmenBuchNr { get { return firmenBuchNr.Value; } set { firmenBuchNr.Value = value; } }

        /// <summary>Name der Bank.</summary>
        public string FirmenBank { get { return firmenBank.Value; } set { firmenBank.Value = value; } }

        /// <summary>Kontoinhaber.</summary>
        public string FirmenKontoInhaber { get { return firmenKontoInhaber.Value; } set { firmenKontoInhaber.Value = value; } }

        /// <summary>Kontonummer.</summary>
        public string FirmenKontoNummer { get { return firmenKontoNummer.Value; } set { firmenKontoNummer.Value = value; } }

        /// <summary>Bankleitzahl.</summary>
        public string FirmenBlz { get { return firmenBlz.Value; } set { firmenBlz.Value = value; } }

        /// <summary>IBAN.</summary>
        public string FirmenIban { get { return firmenIban.Value; } set { firmenIban.Value = value; } }

        /// <summary>BIC.</summary>
        public string FirmenBic { get { return firmenBic.Value; } set { firmenBic.Value = value; } }

        /// <summary>Währung der Firma; "€" wird in der E-Rechnung zu "EUR".</summary>
        public string Waehrung { get { return AlsText(waehrung, "€"); } set { waehrung.Value = value; } }

        /// <summary>Kleinunternehmer (keine Umsatzsteuer auf den Belegen).</summary>
        public bool Kleinstunternehmer { get { return AlsBool(kleinstunternehmer); } set { kleinstunternehmer.Value = AusBool(value); } }

        /// <summary>
        /// The company data getters return Value unchanged, so an unset entry reaches callers as
        /// whatever Setting.Value yields for a missing key; no default is substituted for these
        /// fields.
        /// </summary>
        private static readonly Setting firma = new Setting(FirmaRegion, "Firma", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenAnrede = new Setting(FirmaRegion, "FirmenAnrede", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenVorname = new Setting(FirmaRegion, "FirmenVorname", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenNachname = new Setting(FirmaRegion, "FirmenNachname", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenAdresse = new Setting(FirmaRegion, "FirmenAdresse", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenPlz = new Setting(FirmaRegion, "FirmenPlz", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenOrt = new Setting(FirmaRegion, "FirmenOrt", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenLand = new Setting(FirmaRegion, "FirmenLand", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenTelefon = new Setting(FirmaRegion, "FirmenTelefon", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenFax = new Setting(FirmaRegion, "FirmenFax", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenEmail = new Setting(FirmaRegion, "FirmenEmail", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenHomepage = new Setting(FirmaRegion, "FirmenHomepage", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenUidNummer = new Setting(FirmaRegion, "FirmenUidNummer", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenBuchNr = new Setting(FirmaRegion, "FirmenBuchNr", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenBank = new Setting(FirmaRegion, "FirmenBank", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenKontoInhaber = new Setting(FirmaRegion, "FirmenKontoInhaber", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenKontoNummer = new Setting(FirmaRegion, "FirmenKontoNummer", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenBlz = new Setting(FirmaRegion, "FirmenBlz", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenIban = new Setting(FirmaRegion, "FirmenIban", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting firmenBic = new Setting(FirmaRegion, "FirmenBic", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting waehrung = new Setting(FirmaRegion, "Waehrung", DatenbankQuelle, Setting.ValueType.String); // Standard: "€"
        /// <summary>
        /// Written as "1" or "0" through AusBool. Any other stored text, including "True", reads
        /// back as false, because AlsBool compares with "1" only.
        /// </summary>
        private static readonly Setting kleinstunternehmer = new Setting(FirmaRegion, "Kleinstunternehmer", DatenbankQuelle, Setting.ValueType.StringInt);

        #endregion

        #region Mehrwertsteuer

        // Aus der Tabelle Mehrwertsteuer der Datenbank (keine zweite Kopie in der Tabelle Setting)

        /// <summary>
        /// Standard-Steuersatz in Prozent (neue Positionen, Artikel, Eingangsrechnungen): der aktive, als Standard
        /// markierte Satz der Tabelle Mehrwertsteuer; gibt es keinen, 20 (Österreich).
        /// </summary>
        public decimal StandardMehrwertsteuer
        {
            get
            {
                // Takes the first entry in collection order that is both active and flagged as
                // standard, ignoring ListenPosition, so if two active rows are flagged the earlier
                // one wins. For example, rows 10 (active, standard) and 20 (active) give 10; if
                // the 10 row is deactivated, nothing matches and StandardSteuersatz is returned.
                var standard = StaticTables.Mehrwertsteuer.Collection.FirstOrDefault(x => x.IstAktiv && x.IstStandardMwst);
                // Returns the row's Prozent as stored, so an active standard row with 0 percent
                // yields 0, not the fallback.
                return standard != null ? standard.Prozent : StandardSteuersatz;
            }
        }

        /// <summary>
        /// Die aktiven Steuersätze der Firma in Prozent, in der Reihenfolge ihrer Listenposition.
        /// </summary>
        public List<decimal> MwstSaetze
        {
            get
            {
                // Builds a new list on each read, so callers may change it without affecting the
                // table. OrderBy is stable, so rows with equal ListenPosition keep their
                // collection order, and a percentage carried by two active rows appears twice.
                // With no active rows the list is empty; unlike StandardMehrwertsteuer, there is
                // no fallback here.
                return StaticTables.Mehrwertsteuer.Collection
                    .Where(x => x.IstAktiv)
                    .OrderBy(x => x.ListenPosition)
                    .Select(x => x.Prozent)
                    .ToList();
            }
        }

        /// <summary>
        /// Used only by StandardMehrwertsteuer. MwstSaetze does not add it, so when the table has
        /// active rates but no active standard row, the returned standard rate can be missing from
        /// MwstSaetze.
        /// </summary>
        private const decimal StandardSteuersatz = 20m;

        #endregion

        #region Buchhaltung

        // Buchhaltung (Datenbank)

        /// <summary>Buchhaltungskonto neuer Kunden (mit Fibu-Modul).</summary>
        public string StandardKontoKunden { get { return standardKontoKunden.Value; } set { standardKontoKunden.Value = value; } }

        /// <summary>Buchhaltungskonto neuer Artikel (mit Fibu-Modul).</summary>
        public string StandardKontoArtikel { get { return standardKontoArtikel.Value; } set { standardKontoArtikel.Value = value; } }

        /// <summary>
        /// Both account numbers are returned raw: an empty value stays empty and no default account
        /// is supplied.
        /// </summary>
        private static readonly Setting standardKontoKunden = new Setting(BuchhaltungRegion, "StandardKontoKunden", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting standardKontoArtikel = new Setting(BuchhaltungRegion, "StandardKontoArtikel", DatenbankQuelle, Setting.ValueType.String);

        #endregion

        #region Nummern

        // Nummernkreise (Datenbank): Nummer* = nächste Belegnummer (hinter dem Betreff-Vorsatz), *Nn = zuletzt vergebene Nummer

        /// <summary>Nächste Angebotsnummer.</summary>
        public string NummerAngebot { get { return AlsText(nummerAngebot, "1"); } set { nummerAngebot.Value = value; } }

        /// <summary>Nächste Nummer der Auftragsbestätigung.</summary>
        public string NummerAuftrag { get { return AlsText(nummerAuftrag, "1"); } set { nummerAuftrag.Value = value; } }

        /// <summary>Nächste Bestellnummer.</summary>
        public string NummerBestellung { get { return AlsText(nummerBestellung, "1"); } set { nummerBestellung.Value = value; } }

        /// <summary>Nächste Gutschriftnummer.</summary>
        public string NummerGutschrift { get { return AlsText(nummerGutschrift, "1"); } set { nummerGutschrift.Value = value; } }

        /// <summary>Nächste Lieferscheinnummer.</summary>
        public string NummerLieferschein { get { return AlsText(nummerLieferschein, "1"); } set { nummerLieferschein.Value = value; } }

        /// <summary>Nächste Rechnungsnummer (auch für Sammel- und Schlussrechnungen).</summary>
        public string NummerRechnung { get { return AlsText(nummerRechnung, "1"); } set { nummerRechnung.Value = value; } }

        /// <summary>Zuletzt vergebene Kundennummer (leer: die erste wird "1").</summary>
        public string KundennummerNn { get { return kundennummerNn.Value; } set { kundennummerNn.Value = value; } }

        /// <summary>Zuletzt vergebene Lieferantennummer (leer: die erste wird "1").</summary>
        public string LieferantennummerNn { get { return lieferantennummerNn.Value; } set { lieferantennummerNn.Value = value; } }

        /// <summary>Zuletzt vergebene Spediteursnummer (leer: die erste wird "1").</summary>
        public string SpediteursnummerNn { get { return spediteursnummerNn.Value; } set { spediteursnummerNn.Value = value; } }

        /// <summary>Zuletzt vergebene Artikelnummer (leer: die erste wird "1").</summary>
        public string ArtikelnummerNn { get { return artikelnummerNn.Value; } set { artikelnummerNn.Value = value; } }

        /// <summary>
        /// The next-number fields default to "1" through AlsText, so an empty stored value also
        /// restarts the count, not only a missing one. For example, storing "" for NummerRechnung
        /// makes the next read return "1".
        /// </summary>
        private static readonly Setting nummerAngebot = new Setting(NummernRegion, "NummerAngebot", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        private static readonly Setting nummerAuftrag = new Setting(NummernRegion, "NummerAuftrag", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        private static readonly Setting nummerBestellung = new Setting(NummernRegion, "NummerBestellung", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        private static readonly Setting nummerGutschrift = new Setting(NummernRegion, "NummerGutschrift", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        private static readonly Setting nummerLieferschein = new Setting(NummernRegion, "NummerLieferschein", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        private static readonly Setting nummerRechnung = new Setting(NummernRegion, "NummerRechnung", DatenbankQuelle, Setting.ValueType.String); // Standard: "1"
        /// <summary>
        /// The *Nn fields have no default in this class: the getters return the stored text as is,
        /// empty included.
        /// </summary>
        private static readonly Setting kundennummerNn = new Setting(NummernRegion, "KundennummerNn", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting lieferantennummerNn = new Setting(NummernRegion, "LieferantennummerNn", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting spediteursnummerNn = new Setting(NummernRegion, "SpediteursnummerNn", DatenbankQuelle, Setting.ValueType.String);
        /// <summary>
        /// All numbering values are kept as text (ValueType.String) and passed through unchanged;
        /// nothing in this class parses or increments them.
        /// </summary>
        private static readonly Setting artikelnummerNn = new Setting(NummernRegion, "ArtikelnummerNn", DatenbankQuelle, Setting.ValueType.String);

        #endregion

        #region Dokumente

        // Belege: Betreff-Vorsätze, Texte und Druckoptionen (Datenbank)

        /// <summary>Vorsatz des Betreffs eines Angebots (vor der Nummer).</summary>
        public string BetreffAngebot { get { return AlsText(betreffAngebot, "Angebot "); } set { betreffAngebot.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Auftragsbestätigung.</summary>
        public string BetreffAuftrag { get { return AlsText(betreffAuftrag, "Auftragsbestätigung "); } set { betreffAuftrag.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Bestellung.</summary>
        public string BetreffBestellung { get { return AlsText(betreffBestellung, "Bestellung "); } set { betreffBestellung.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Gutschrift.</summary>
        public string BetreffGutschrift { get { return AlsText(betreffGutschrift, "Gutschrift "); } set { betreffGutschrift.Value = value; } }

        /// <summary>Vorsatz des Betreffs eines Lieferscheins.</summary>
        public string BetreffLieferschein { get { return AlsText(betreffLieferschein, "Lieferschein "); } set { betreffLieferschein.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Rechnung.</summary>
        public string BetreffRechnung { get { return AlsText(betreffRechnung, "Rechnung "); } set { betreffRechnung.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Sammelrechnung.</summary>
        public string BetreffSammelrechnung { get { return AlsText(betreffSammelrechnung, "Sammelrechnung "); } set { betreffSammelrechnung.Value = value; } }

        /// <summary>Vorsatz des Betreffs einer Schlussrechnung.</summary>
        public string BetreffSchlussrechnung { get { return AlsText(betreffSchlussrechnung, "Schlussrechnung "); } set { betreffSchlussrechnung.Value = value; } }

        /// <summary>Druckvorlage neuer Belege.</summary>
        public string Standardvorlage { get { return AlsText(standardvorlage, "Standardvorlage.lst"); } set { standardvorlage.Value = value; } }

        /// <summary>Logo auf neuen Belegen zeigen: "True"/"False" (bool.TryParse).</summary>
        public string Logo { get { return logo.Value; } set { logo.Value = value; } }

        /// <summary>Fälligkeit auf neuen Rechnungen zeigen: "True"/"False" (bool.TryParse).</summary>
        public string Faelligkeit { get { return faelligkeit.Value; } set { faelligkeit.Value = value; } }

        /// <summary>Zahlungsziel in Tagen (int.TryParse).</summary>
        public string FaelligkeitZeit { get { return AlsText(faelligkeitZeit, "14"); } set { faelligkeitZeit.Value = value; } }

        /// <summary>Einzelpreise brutto: "1", netto: "0".</summary>
        public string Einzelpreise { get { return einzelpreise.Value; } set { einzelpreise.Value = value; } }

        /// <summary>Positionsnummern von Hand: "True"/"False" (bool.TryParse).</summary>
        public string PositionsNummerManuell { get { return positionsNummerManuell.Value; } set { positionsNummerManuell.Value = value; } }

        /// <summary>Nachkommastellen beim Runden der Beträge (int.TryParse).</summary>
        public string Nachkommastellen { get { return AlsText(nachkommastellen, "2"); } set { nachkommastellen.Value = value; } }

        /// <summary>Überschrift des Extratextes auf dem Beleg.</summary>
        public string Extrafeld { get { return extrafeld.Value; } set { extrafeld.Value = value; } }

        /// <summary>Bezeichnung der Nettosumme.</summary>
        public string Nettotext { get { return nettotext.Value; } set { nettotext.Value = value; } }

        /// <summary>Bezeichnung der Bruttosumme.</summary>
        public string Bruttotext { get { return bruttotext.Value; } set { bruttotext.Value = value; } }

        /// <summary>Bezeichnung der Mehrwertsteuersumme.</summary>
        public string MwstSummeText { get { return mwstSummeText.Value; } set { mwstSummeText.Value = value; } }

        /// <summary>Text nach dem Steuersatz (Spaltenkopf "20 <Text>", Drucktext "20<Text>").</summary>
        public string MwstProzentText { get { return mwstProzentText.Value; } set { mwstProzentText.Value = value; } }

        /// <summary>Farbe der Tabellenköpfe der Druckvorlagen (z. B. "#d0dcff"), leer: keine.</summary>
        public string DruckvorlageTableHeadColour { get { return druckvorlageTableHeadColour.Value; } set { druckvorlageTableHeadColour.Value = value; } }

        /// <summary>Belege als PDF/A speichern.</summary>
        public bool SaveAsPDFA { get { return AlsBool(saveAsPDFA); } set { saveAsPDFA.Value = AusBool(value); } }

        /// <summary>Drucktext eines Skontos mit den Platzhaltern (Strings.PLATZHALTER_*).</summary>
        public string SkontoDarstellungDruckvorlage { get { return skontoDarstellungDruckvorlage.Value; } set { skontoDarstellungDruckvorlage.Value = value; } }

        /// <summary>ID des 1. Standardskontos (0: keines).</summary>
        public int Skonto1Id { get { return AlsInt(skonto1Id); } set { skonto1Id.Value = AusInt(value); } }

        /// <summary>ID des 2. Standardskontos (0: keines).</summary>
        public int Skonto2Id { get { return AlsInt(skonto2Id); } set { skonto2Id.Value = AusInt(value); } }

        /// <summary>ID des 3. Standardskontos (0: keines).</summary>
        public int Skonto3Id { get { return AlsInt(skonto3Id); } set { skonto3Id.Value = AusInt(value); } }

        /// <summary>ID des 4. Standardskontos (0: keines).</summary>
        public int Skonto4Id { get { return AlsInt(skonto4Id); } set { skonto4Id.Value = AusInt(value); } }

        /// <summary>ID des 5. Standardskontos (0: keines).</summary>
        public int Skonto5Id { get { return AlsInt(skonto5Id); } set { skonto5Id.Value = AusInt(value); } }

        /// <summary>
        /// <see cref="Nachkommastellen"/> als Zahl (Rundung in der Kasse); nicht lesbar: 2.
        /// </summary>
        public int Nachkommapositionen
        {
            get
            {
                int stellen;
                // Reads through the Nachkommastellen property, so an empty entry has already
                // become "2" before parsing. "x" or "2.5" fails int.TryParse and also gives 2, " 3
                // " parses to 3 because NumberStyles.Integer allows surrounding white space, and
                // "-1" comes through as -1 because no range is checked.
                return int.TryParse(Nachkommastellen, NumberStyles.Integer, CultureInfo.InvariantCulture, out stellen) ? stellen : 2;
            }
        }

        /// <summary>
        /// The subject prefixes end in a space so that appending the number gives, for example,
        /// "Rechnung 42". Because AlsText also substitutes the default for empty text, a prefix
        /// cannot be set to empty through these properties.
        /// </summary>
        private static readonly Setting betreffAngebot = new Setting(DokumenteRegion, "BetreffAngebot", DatenbankQuelle, Setting.ValueType.String); // Standard: "Angebot "
        private static readonly Setting betreffAuftrag = new Setting(DokumenteRegion, "BetreffAuftrag", DatenbankQuelle, Setting.ValueType.String); // Standard: "Auftragsbestätigung "
        private static readonly Setting betreffBestellung = new Setting(DokumenteRegion, "BetreffBestellung", DatenbankQuelle, Setting.ValueType.String); // Standard: "Bestellung "
        private static readonly Setting betreffGutschrift = new Setting(DokumenteRegion, "BetreffGutschrift", DatenbankQuelle, Setting.ValueType.String); // Standard: "Gutschrift "
        private static readonly Setting betreffLieferschein = new Setting(DokumenteRegion, "BetreffLieferschein", DatenbankQuelle, Setting.ValueType.String); // Standard: "Lieferschein "
        private static readonly Setting betreffRechnung = new Setting(DokumenteRegion, "BetreffRechnung", DatenbankQuelle, Setting.ValueType.String); // Standard: "Rechnung "
        private static readonly Setting betreffSammelrechnung = new Setting(DokumenteRegion, "BetreffSammelrechnung", DatenbankQuelle, Setting.ValueType.String); // Standard: "Sammelrechnung "
        private static readonly Setting betreffSchlussrechnung = new Setting(DokumenteRegion, "BetreffSchlussrechnung", DatenbankQuelle, Setting.ValueType.String); // Standard: "Schlussrechnung "
        /// <summary>
        /// Only the file name is returned; this class does not check that the template exists.
        /// </summary>
        private static readonly Setting standardvorlage = new Setting(DokumenteRegion, "Standardvorlage", DatenbankQuelle, Setting.ValueType.String); // Standard: "Standardvorlage.lst"
        /// <summary>
        /// Logo, Faelligkeit and PositionsNummerManuell are plain String settings holding "True" or
        /// "False", unlike the "1"/"0" switches. Reading them with AlsBool would always give false.
        /// </summary>
        private static readonly Setting logo = new Setting(DokumenteRegion, "Logo", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting faelligkeit = new Setting(DokumenteRegion, "Faelligkeit", DatenbankQuelle, Setting.ValueType.String);
        /// <summary>
        /// Kept as text with the default "14". Callers parse it, so a non-numeric stored value
        /// reaches them unchanged.
        /// </summary>
        private static readonly Setting faelligkeitZeit = new Setting(DokumenteRegion, "FaelligkeitZeit", DatenbankQuelle, Setting.ValueType.String); // Standard: "14"
        /// <summary>
        /// Declared StringInt like the switches, yet exposed as the raw string "1" or "0" rather
        /// than through AlsBool.
        /// </summary>
        private static readonly Setting einzelpreise = new Setting(DokumenteRegion, "Einzelpreise", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting positionsNummerManuell = new Setting(DokumenteRegion, "PositionsNummerManuell", DatenbankQuelle, Setting.ValueType.String);
        /// <summary>
        /// Nachkommapositionen parses this value. The default "2" applies both here, for empty
        /// text, and there, for unparseable text.
        /// </summary>
        private static readonly Setting nachkommastellen = new Setting(DokumenteRegion, "Nachkommastellen", DatenbankQuelle, Setting.ValueType.String); // Standard: "2"
        private static readonly Setting extrafeld = new Setting(DokumenteRegion, "Extrafeld", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting nettotext = new Setting(DokumenteRegion, "Nettotext", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting bruttotext = new Setting(DokumenteRegion, "Bruttotext", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting mwstSummeText = new Setting(DokumenteRegion, "MwstSummeText", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting mwstProzentText = new Setting(DokumenteRegion, "MwstProzentText", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting druckvorlageTableHeadColour = new Setting(DokumenteRegion, "DruckvorlageTableHeadColour", DatenbankQuelle, Setting.ValueType.String);
        /// <summary>
        /// Read with AlsBool, so only "1" turns PDF/A on; a missing entry means off.
        /// </summary>
        private static readonly Setting saveAsPDFA = new Setting(DokumenteRegion, "SaveAsPDFA", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting skontoDarstellungDruckvorlage = new Setting(DokumenteRegion, "SkontoDarstellungDruckvorlage", DatenbankQuelle, Setting.ValueType.String);
        /// <summary>
        /// The discount IDs are read with AlsInt and no default, so an empty or non-numeric entry
        /// becomes 0, which the properties treat as no discount. Setting 0 stores "0".
        /// </summary>
        private static readonly Setting skonto1Id = new Setting(DokumenteRegion, "Skonto1Id", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting skonto2Id = new Setting(DokumenteRegion, "Skonto2Id", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting skonto3Id = new Setting(DokumenteRegion, "Skonto3Id", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting skonto4Id = new Setting(DokumenteRegion, "Skonto4Id", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting skonto5Id = new Setting(DokumenteRegion, "Skonto5Id", DatenbankQuelle, Setting.ValueType.StringInt);

        #endregion

        #region Zusatzfelder

        // Bezeichnungen der Zusatzfelder (Datenbank; leer: Standardbezeichnung)

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 1.</summary>
        public string ZusatzfeldKunde1 { get { return zusatzfeldKunde1.Value; } set { zusatzfeldKunde1.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 2.</summary>
        public string ZusatzfeldKunde2 { get { return zusatzfeldKunde2.Value; } set { zusatzfeldKunde2.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 3.</summary>
        public string ZusatzfeldKunde3 { get { return zusatzfeldKunde3.Value; } set { zusatzfeldKunde3.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 4.</summary>
        public string ZusatzfeldKunde4 { get { return zusatzfeldKunde4.Value; } set { zusatzfeldKunde4.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 5.</summary>
        public string ZusatzfeldKunde5 { get { return zusatzfeldKunde5.Value; } set { zusatzfeldKunde5.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 6.</summary>
        public string ZusatzfeldKunde6 { get { return zusatzfeldKunde6.Value; } set { zusatzfeldKunde6.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 7.</summary>
        public string ZusatzfeldKunde7 { get { return zusatzfeldKunde7.Value; } set { zusatzfeldKunde7.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 8.</summary>
        public string ZusatzfeldKunde8 { get { return zusatzfeldKunde8.Value; } set { zusatzfeldKunde8.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 9.</summary>
        public string ZusatzfeldKunde9 { get { return zusatzfeldKunde9.Value; } set { zusatzfeldKunde9.Value = value; } }

        /// <summary>Bezeichnung des Kunden-Zusatzfeldes 10.</summary>
        public string ZusatzfeldKunde10 { get { return zusatzfeldKunde10.Value; } set { zusatzfeldKunde10.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 1.</summary>
        public string ZusatzfeldProdukt1 { get { return zusatzfeldProdukt1.Value; } set { zusatzfeldProdukt1.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 2.</summary>
        public string ZusatzfeldProdukt2 { get { return zusatzfeldProdukt2.Value; } set { zusatzfeldProdukt2.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 3.</summary>
        public string ZusatzfeldProdukt3 { get { return zusatzfeldProdukt3.Value; } set { zusatzfeldProdukt3.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 4.</summary>
        public string ZusatzfeldProdukt4 { get { return zusatzfeldProdukt4.Value; } set { zusatzfeldProdukt4.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 5.</summary>
        public string ZusatzfeldProdukt5 { get { return zusatzfeldProdukt5.Value; } set { zusatzfeldProdukt5.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 6.</summary>
        public string ZusatzfeldProdukt6 { get { return zusatzfeldProdukt6.Value; } set { zusatzfeldProdukt6.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 7.</summary>
        public string ZusatzfeldProdukt7 { get { return zusatzfeldProdukt7.Value; } set { zusatzfeldProdukt7.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 8.</summary>
        public string ZusatzfeldProdukt8 { get { return zusatzfeldProdukt8.Value; } set { zusatzfeldProdukt8.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 9.</summary>
        public string ZusatzfeldProdukt9 { get { return zusatzfeldProdukt9.Value; } set { zusatzfeldProdukt9.Value = value; } }

        /// <summary>Bezeichnung des Artikel-Zusatzfeldes 10.</summary>
        public string ZusatzfeldProdukt10 { get { return zusatzfeldProdukt10.Value; } set { zusatzfeldProdukt10.Value = value; } }

        /// <summary>
        /// The labels are returned raw: an empty value is passed on, and substituting a standard
        /// label is left to the caller.
        /// </summary>
        private static readonly Setting zusatzfeldKunde1 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde1", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde2 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde2", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde3 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde3", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde4 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde4", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde5 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde5", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde6 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde6", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde7 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde7", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde8 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde8", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde9 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde9", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldKunde10 = new Setting(ZusatzfelderRegion, "ZusatzfeldKunde10", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt1 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt1", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt2 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt2", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt3 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt3", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt4 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt4", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt5 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt5", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt6 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt6", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt7 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt7", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt8 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt8", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt9 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt9", DatenbankQuelle, Setting.ValueType.String);
        private static readonly Setting zusatzfeldProdukt10 = new Setting(ZusatzfelderRegion, "ZusatzfeldProdukt10", DatenbankQuelle, Setting.ValueType.String);

        #endregion

        #region Mahnung

        // Mahnstufen 1 bis 4 (Datenbank), je Stufe die Felder des Mahnschritts unter "MahnschrittLevel<n>.<Feld>"

        /// <summary>1. Mahnstufe.</summary>
        public Mahnschritt MahnschrittLevel1 { get { return mahnschrittLevel1.Lesen(); } }

        /// <summary>2. Mahnstufe.</summary>
        public Mahnschritt MahnschrittLevel2 { get { return mahnschrittLevel2.Lesen(); } }

        /// <summary>3. Mahnstufe.</summary>
        public Mahnschritt MahnschrittLevel3 { get { return mahnschrittLevel3.Lesen(); } }

        /// <summary>4. Mahnstufe.</summary>
        public Mahnschritt MahnschrittLevel4 { get { return mahnschrittLevel4.Lesen(); } }

        /// <summary>
        /// Die Mahnstufe zu einem MahnStatus (1 bis 4); für jeden anderen Wert (noch nicht gemahnt, ...) null.
        /// </summary>
        public Mahnschritt GetMahnSchrittByLevel(int level)
        {
            // Levels outside 1 to 4 return null, so callers must check the result. Each match
            // builds a fresh Mahnschritt through Lesen, and changes made to it stay in memory
            // until SetMahnSchritt writes them back.
            switch (level)
            {
                case 1:
                    return MahnschrittLevel1;
                case 2:
                    return MahnschrittLevel2;
                case 3:
                    return MahnschrittLevel3;
                case 4:
                    return MahnschrittLevel4;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Speichert die Felder einer Mahnstufe (Mahnschritt.Level 1 bis 4).
        /// </summary>
        public void SetMahnSchritt(Mahnschritt schritt)
        {
            // Indexes a four-element array with Level - 1, so Level 1 selects mahnschrittLevel1
            // and Level 4 selects mahnschrittLevel4. Any other Level, including 0, falls outside
            // the array and throws IndexOutOfRangeException before anything is written; a null
            // schritt throws when Level is read.
            new[] { mahnschrittLevel1, mahnschrittLevel2, mahnschrittLevel3, mahnschrittLevel4 }[schritt.Level - 1].Schreiben(schritt);
        }

        /// <summary>
        /// One store per level, created once during static initialization. Each builds its six
        /// Setting objects in its constructor, so the keys stay fixed for the lifetime of the
        /// process.
        /// </summary>
        private static readonly MahnschrittSpeicher mahnschrittLevel1 = new MahnschrittSpeicher(1);
        private static readonly MahnschrittSpeicher mahnschrittLevel2 = new MahnschrittSpeicher(2);
        private static readonly MahnschrittSpeicher mahnschrittLevel3 = new MahnschrittSpeicher(3);
        private static readonly MahnschrittSpeicher mahnschrittLevel4 = new MahnschrittSpeicher(4);

        /// <summary>
        /// Die gespeicherten Felder einer Mahnstufe.
        /// </summary>
        private class MahnschrittSpeicher
        {
            /// <summary>
            /// Used when a stored Frist is empty or not an integer. Mahnspesen and Verzugszinsen
            /// fall back to 0 instead.
            /// </summary>
            private const int StandardFrist = 14;

            /// <summary>
            /// Copied into every Mahnschritt that Lesen builds, so a step read from here carries
            /// its level, which SetMahnSchritt then uses to pick this store again.
            /// </summary>
            private readonly int _level;
            private readonly Setting _bezeichnung;
            private readonly Setting _bedingungen;
            private readonly Setting _vortext;
            private readonly Setting _frist;
            private readonly Setting _mahnspesen;
            private readonly Setting _verzugszinsen;

            /// <summary>
            /// Called once per level by the static fields above. The level given must match the
            /// array position SetMahnSchritt uses, which is 1 to 4 in that order.
            /// </summary>
            public MahnschrittSpeicher(int level)
            {
                _level = level;
                // Builds the key prefix with the invariant culture. Level 2, for example, gives
                // "MahnschrittLevel2.", and the fields below become "MahnschrittLevel2.Frist" and
                // so on, all in the Mahnung section.
                var schluessel = "MahnschrittLevel" + level.ToString(CultureInfo.InvariantCulture) + ".";
                _bezeichnung = new Setting(MahnungRegion, schluessel + "Bezeichnung", DatenbankQuelle, Setting.ValueType.String);
                _bedingungen = new Setting(MahnungRegion, schluessel + "Bedingungen", DatenbankQuelle, Setting.ValueType.String);
                _vortext = new Setting(MahnungRegion, schluessel + "Vortext", DatenbankQuelle, Setting.ValueType.String);
                _frist = new Setting(MahnungRegion, schluessel + "Frist", DatenbankQuelle, Setting.ValueType.String); // Standard: 14 Tage
                _mahnspesen = new Setting(MahnungRegion, schluessel + "Mahnspesen", DatenbankQuelle, Setting.ValueType.String); // Standard: 0
                _verzugszinsen = new Setting(MahnungRegion, schluessel + "Verzugszinsen", DatenbankQuelle, Setting.ValueType.String); // Standard: 0 (% p. a.)
            }

            /// <summary>
            /// Builds a detached Mahnschritt; apart from its Level, nothing links it back to this
            /// store.
            /// </summary>
            public Mahnschritt Lesen()
            {
                // Reads all six values anew on every call. Frist goes through AlsInt with 14 as
                // fallback and the two amounts through AlsDecimal with 0; for example, a stored
                // "7" gives Frist 7, an empty one gives 14, and "12.50" gives Mahnspesen 12.50.
                return new Mahnschritt
                {
                    Level = _level,
                    Bezeichnung = _bezeichnung.Value,
                    Bedingungen = _bedingungen.Value,
                    Vortext = _vortext.Value,
                    Frist = AlsInt(_frist, StandardFrist),
                    Mahnspesen = AlsDecimal(_mahnspesen, 0m),
                    Verzugszinsen = AlsDecimal(_verzugszinsen, 0m)
                };
            }

            /// <summary>
            /// Frist and the amounts are not validated: a negative Frist is written as is, and the
            /// next Lesen returns it unchanged.
            /// </summary>
            public void Schreiben(Mahnschritt schritt)
            {
                // Writes the six fields one after another. The three texts are stored as given, so
                // a null text is passed straight to Setting.Value.
                _bezeichnung.Value = schritt.Bezeichnung;
                _bedingungen.Value = schritt.Bedingungen;
                _vortext.Value = schritt.Vortext;
                // Numbers are written with the invariant culture so that Lesen, which parses with
                // the same culture, reads them back unchanged; 12.5m, for example, is stored as
                // "12.5" whatever the workstation's decimal separator is.
                _frist.Value = AusInt(schritt.Frist);
                _mahnspesen.Value = schritt.Mahnspesen.ToString(CultureInfo.InvariantCulture);
                _verzugszinsen.Value = schritt.Verzugszinsen.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region Kasse (Firma)

        // Registrierkasse, für die ganze Firma (Datenbank)

        /// <summary>Kassentag läuft über Mitternacht weiter (Endlostag).</summary>
        public bool NutzeEndlostag { get { return AlsBool(nutzeEndlostag); } set { nutzeEndlostag.Value = AusBool(value); } }

        /// <summary>Kassiere melden sich mit Passwort an.</summary>
        public bool NutzePasswort { get { return AlsBool(nutzePasswort); } set { nutzePasswort.Value = AusBool(value); } }

        /// <summary>Nach jedem Beleg automatisch ein Duplikat drucken.</summary>
        public bool AutomatischDuplikateDrucken { get { return AlsBool(automatischDuplikateDrucken); } set { automatischDuplikateDrucken.Value = AusBool(value); } }

        /// <summary>Farben der Artikelgruppen in der Kasse zeigen.</summary>
        public bool FarbenVerwenden { get { return AlsBool(farbenVerwenden); } set { farbenVerwenden.Value = AusBool(value); } }

        /// <summary>
        /// These register switches are in the database, so changing one affects every workstation.
        /// They are stored as "1"/"0" and read with AlsBool, so a missing entry means false.
        /// </summary>
        private static readonly Setting nutzeEndlostag = new Setting(KasseRegion, "NutzeEndlostag", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting nutzePasswort = new Setting(KasseRegion, "NutzePasswort", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting automatischDuplikateDrucken = new Setting(KasseRegion, "AutomatischDuplikateDrucken", DatenbankQuelle, Setting.ValueType.StringInt);
        private static readonly Setting farbenVerwenden = new Setting(KasseRegion, "FarbenVerwenden", DatenbankQuelle, Setting.ValueType.StringInt);

        #endregion

        #region Kasse (Arbeitsplatz)

        // Registrierkasse an diesem Arbeitsplatz (Ini-Datei): Geräte und Ansicht

        /// <summary>Kartenterminal angeschlossen.</summary>
        public bool KarteNutz { get { return AlsBool(karteNutz); } set { karteNutz.Value = AusBool(value); } }

        /// <summary>Kundenanzeige angeschlossen.</summary>
        public bool UseCustomerDisplay { get { return AlsBool(useCustomerDisplay); } set { useCustomerDisplay.Value = AusBool(value); } }

        /// <summary>Serieller Anschluss der Kundenanzeige (z. B. "COM1").</summary>
        public string CustomerDisplayPort { get { return customerDisplayPort.Value; } set { customerDisplayPort.Value = value; } }

        /// <summary>Kassenbons und -belege im A4-Format auf dem A4-Drucker.</summary>
        public bool UseAvierForRegKasse { get { return AlsBool(useAvierForRegKasse); } set { useAvierForRegKasse.Value = AusBool(value); } }

        /// <summary>Tagesabschluss im A4-Format auf dem A4-Drucker.</summary>
        public bool UseAvierForRegKasseTagesabschluss { get { return AlsBool(useAvierForRegKasseTagesabschluss); } set { useAvierForRegKasseTagesabschluss.Value = AusBool(value); } }

        /// <summary>Kasse zeigt zuerst die Favoriten statt aller Artikel.</summary>
        public bool UseFavoriten { get { return AlsBool(useFavoriten); } set { useFavoriten.Value = AusBool(value); } }

        /// <summary>Die Frage nach den Favoriten nicht mehr stellen.</summary>
        public bool UseFavoritenFrage { get { return AlsBool(useFavoritenFrage); } set { useFavoritenFrage.Value = AusBool(value); } }

        /// <summary>
        /// Workstation register options in the ini file. The switches read false until set, and
        /// CustomerDisplayPort is returned raw, with no default port.
        /// </summary>
        private static readonly Setting karteNutz = new Setting(KasseRegion, "KarteNutz", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting useCustomerDisplay = new Setting(KasseRegion, "UseCustomerDisplay", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting customerDisplayPort = new Setting(KasseRegion, "CustomerDisplayPort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting useAvierForRegKasse = new Setting(KasseRegion, "UseAvierForRegKasse", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting useAvierForRegKasseTagesabschluss = new Setting(KasseRegion, "UseAvierForRegKasseTagesabschluss", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting useFavoriten = new Setting(KasseRegion, "UseFavoriten", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting useFavoritenFrage = new Setting(KasseRegion, "UseFavoritenFrage", IniQuelle, Setting.ValueType.StringInt);

        #endregion

        #region Drucker

        // Drucker dieses Arbeitsplatzes (Ini-Datei)

        /// <summary>A4-Drucker (Berichte, Kasse im A4-Format).</summary>
        public string AvierDrucker { get { return avierDrucker.Value; } set { avierDrucker.Value = value; } }

        /// <summary>Bondrucker der Kasse.</summary>
        public string BonDrucker { get { return bonDrucker.Value; } set { bonDrucker.Value = value; } }

        /// <summary>Drucker für Belege und Listen.</summary>
        public string WizardDrucker { get { return wizardDrucker.Value; } set { wizardDrucker.Value = value; } }

        /// <summary>
        /// Printer names are returned raw; an empty value reaches the caller unchanged.
        /// </summary>
        private static readonly Setting avierDrucker = new Setting(DruckerRegion, "AvierDrucker", IniQuelle, Setting.ValueType.String);
        private static readonly Setting bonDrucker = new Setting(DruckerRegion, "BonDrucker", IniQuelle, Setting.ValueType.String);
        private static readonly Setting wizardDrucker = new Setting(DruckerRegion, "WizardDrucker", IniQuelle, Setting.ValueType.String);

        #endregion

        #region Email

        // E-Mail-Konto des Benutzers (Ini-Datei)

        /// <summary>Absenderadresse.</summary>
        public string MailAddress { get { return mailAddress.Value; } set { mailAddress.Value = value; } }

        /// <summary>Absendername.</summary>
        public string Name { get { return name.Value; } set { name.Value = value; } }

        /// <summary>Benutzername am SMTP-Server.</summary>
        public string User { get { return user.Value; } set { user.Value = value; } }

        /// <summary>Passwort am SMTP-Server.</summary>
        public string Password { get { return password.Value; } set { password.Value = value; } }

        /// <summary>SMTP-Server.</summary>
        public string SmtpAddress { get { return smtpAddress.Value; } set { smtpAddress.Value = value; } }

        /// <summary>Port des SMTP-Servers (0: nicht eingerichtet).</summary>
        public int Port { get { return AlsInt(port); } set { port.Value = AusInt(value); } }

        /// <summary>SSL zum SMTP-Server.</summary>
        public bool Ssl { get { return AlsBool(ssl); } set { ssl.Value = AusBool(value); } }

        /// <summary>Kopie jeder E-Mail an mich.</summary>
        public bool CopyForMe { get { return AlsBool(copyForMe); } set { copyForMe.Value = AusBool(value); } }

        /// <summary>E-Mails im Programm schreiben (Sendefenster) statt direkt.</summary>
        public bool UseKbEmail { get { return AlsBool(useKbEmail); } set { useKbEmail.Value = AusBool(value); } }

        /// <summary>
        /// The user's own mail account. Port reads 0 when the entry is unset or non-numeric, which
        /// the property documents as not configured, and the switches read false until stored as
        /// "1".
        /// </summary>
        private static readonly Setting mailAddress = new Setting(EmailRegion, "MailAddress", IniQuelle, Setting.ValueType.String);
        private static readonly Setting name = new Setting(EmailRegion, "Name", IniQuelle, Setting.ValueType.String);
        private static readonly Setting user = new Setting(EmailRegion, "User", IniQuelle, Setting.ValueType.String);
        private static readonly Setting password = new Setting(EmailRegion, "Password", IniQuelle, Setting.ValueType.String);
        private static readonly Setting smtpAddress = new Setting(EmailRegion, "SmtpAddress", IniQuelle, Setting.ValueType.String);
        private static readonly Setting port = new Setting(EmailRegion, "Port", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting ssl = new Setting(EmailRegion, "Ssl", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting copyForMe = new Setting(EmailRegion, "CopyForMe", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting useKbEmail = new Setting(EmailRegion, "UseKbEmail", IniQuelle, Setting.ValueType.StringInt);

        #endregion

        #region Ordner

        // Zuletzt benutzte Ordner dieses Benutzers (Ini-Datei)

        /// <summary>Ordner der PDF-Angebote.</summary>
        public string PdfAngebot { get { return pdfAngebot.Value; } set { pdfAngebot.Value = value; } }

        /// <summary>Ordner der PDF-Auftragsbestätigungen.</summary>
        public string PdfAuftrag { get { return pdfAuftrag.Value; } set { pdfAuftrag.Value = value; } }

        /// <summary>Ordner der PDF-Bestellungen.</summary>
        public string PdfBestellung { get { return pdfBestellung.Value; } set { pdfBestellung.Value = value; } }

        /// <summary>Ordner der PDF-Gutschriften.</summary>
        public string PdfGutschrift { get { return pdfGutschrift.Value; } set { pdfGutschrift.Value = value; } }

        /// <summary>Ordner der PDF-Lieferscheine.</summary>
        public string PdfLieferschein { get { return pdfLieferschein.Value; } set { pdfLieferschein.Value = value; } }

        /// <summary>Ordner der PDF-Rechnungen.</summary>
        public string PdfRechnung { get { return pdfRechnung.Value; } set { pdfRechnung.Value = value; } }

        /// <summary>Ordner der PDF-Mahnungen.</summary>
        public string PdfMahnung { get { return pdfMahnung.Value; } set { pdfMahnung.Value = value; } }

        /// <summary>
        /// Zieldatei der E-Rechnung (an CredentialsView gebunden).
        /// </summary>
        public string ERechnungPath
        {
            get { return eRechnungPath.Value; }
            set
            {
                // Stores the value first and notifies afterwards, so a bound view that reads
                // ERechnungPath in its handler already sees the new value.
                eRechnungPath.Value = value;
                // CallerMemberName supplies "ERechnungPath". The event is raised on every set,
                // even when the value has not changed.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Last-used folders for this user, returned raw; they stay empty until something is
        /// stored.
        /// </summary>
        private static readonly Setting pdfAngebot = new Setting(OrdnerRegion, "PdfAngebot", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfAuftrag = new Setting(OrdnerRegion, "PdfAuftrag", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfBestellung = new Setting(OrdnerRegion, "PdfBestellung", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfGutschrift = new Setting(OrdnerRegion, "PdfGutschrift", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfLieferschein = new Setting(OrdnerRegion, "PdfLieferschein", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfRechnung = new Setting(OrdnerRegion, "PdfRechnung", IniQuelle, Setting.ValueType.String);
        private static readonly Setting pdfMahnung = new Setting(OrdnerRegion, "PdfMahnung", IniQuelle, Setting.ValueType.String);
        private static readonly Setting eRechnungPath = new Setting(OrdnerRegion, "ERechnungPath", IniQuelle, Setting.ValueType.String);

        #endregion

        #region Programm

        // Ansicht des Programms für diesen Benutzer (Ini-Datei)

        /// <summary>Farbschema: "Blue", "Pink", "Orange", "Green" oder "Black".</summary>
        public string ThemeSelected { get { return themeSelected.Value; } set { themeSelected.Value = value; } }

        /// <summary>Schriftart, wenn Text in RTF umgewandelt wird.</summary>
        public string Font { get { return AlsText(font, "Arial"); } set { font.Value = value; } }

        /// <summary>Schriftgröße dazu (Single.Parse).</summary>
        public string FontSizeSetting { get { return AlsText(fontSizeSetting, "10"); } set { fontSizeSetting.Value = value; } }

        /// <summary>Druckvorschau ohne Seitenminiaturen.</summary>
        public bool NoThumbnails { get { return AlsBool(noThumbnails); } set { noThumbnails.Value = AusBool(value); } }

        /// <summary>Zoom der Druckvorschau.</summary>
        public string ZoomPrintView { get { return zoomPrintView.Value; } set { zoomPrintView.Value = value; } }

        /// <summary>Zoom der Druckvorschau der Kasse.</summary>
        public string ZoomPrintViewRegKasse { get { return zoomPrintViewRegKasse.Value; } set { zoomPrintViewRegKasse.Value = value; } }

        /// <summary>Zoom der Druckvorschau der Statistiken.</summary>
        public string ZoomSalesStatistics { get { return zoomSalesStatistics.Value; } set { zoomSalesStatistics.Value = value; } }

        /// <summary>
        /// Returned raw: an empty value is passed on rather than mapped to one of the listed
        /// schemes.
        /// </summary>
        private static readonly Setting themeSelected = new Setting(ProgrammRegion, "ThemeSelected", IniQuelle, Setting.ValueType.String);
        private static readonly Setting font = new Setting(ProgrammRegion, "Font", IniQuelle, Setting.ValueType.String); // Standard: "Arial"
        /// <summary>
        /// Font size is kept as text with the default "10". Parsing happens in the caller, so a
        /// stored value that fails to parse there is not caught here.
        /// </summary>
        private static readonly Setting fontSizeSetting = new Setting(ProgrammRegion, "FontSizeSetting", IniQuelle, Setting.ValueType.String); // Standard: "10"
        private static readonly Setting noThumbnails = new Setting(ProgrammRegion, "NoThumbnails", IniQuelle, Setting.ValueType.StringInt);
        /// <summary>
        /// The zoom values are raw text with no default.
        /// </summary>
        private static readonly Setting zoomPrintView = new Setting(ProgrammRegion, "ZoomPrintView", IniQuelle, Setting.ValueType.String);
        private static readonly Setting zoomPrintViewRegKasse = new Setting(ProgrammRegion, "ZoomPrintViewRegKasse", IniQuelle, Setting.ValueType.String);
        private static readonly Setting zoomSalesStatistics = new Setting(ProgrammRegion, "ZoomSalesStatistics", IniQuelle, Setting.ValueType.String);

        #endregion

        #region Datenbank

        // Netzwerkbetrieb (Ini-Datei: wird gebraucht, bevor die Datenbank offen ist) und Version der Datenbank (Datenbank)

        /// <summary>"1", wenn eine Netzwerkdatenbank benutzt wird (mehrere Arbeitsplätze), sonst "0".</summary>
        public string NetworkInUse { get { return networkInUse.Value; } set { networkInUse.Value = value; } }

        /// <summary><see cref="NetworkInUse"/> als Schalter.</summary>
        public bool IstNetzwerkModus { get { return NetworkInUse == "1"; } }

        /// <summary>Im Netzwerkbetrieb der gemeinsame Ordner der Firmendaten (Datenbank, Druckvorlagen, Bilder).</summary>
        public string NetzwerkOrdner { get { return netzwerkOrdner.Value; } set { netzwerkOrdner.Value = value; } }

        /// <summary>Version der Datenbank (Zahl als Text); der Start und das Datenbank-Update tragen sie ein.</summary>
        public string DbVersion { get { return dbVersion.Value; } set { dbVersion.Value = value; } }

        /// <summary>
        /// Lädt die Einstellungen der Datenbank neu, wenn sie geändert wurden, damit die Nummernkreise, die ein anderer
        /// Arbeitsplatz weitergezählt hat, gelten.
        /// </summary>
        public void RefreshNummern()
        {
            // Leaves the reload entirely to the settings table. This class keeps no copies of the
            // values, because every property reads its Setting on each access.
            StaticTables.Settings.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Wie <see cref="RefreshNummern"/>, vor dem Vergeben einer Rechnungsnummer.
        /// </summary>
        public void RefreshRechnungNummer()
        {
            // Same call as RefreshNummern; nothing specific to invoice numbers is done here.
            RefreshNummern();
        }

        /// <summary>
        /// Declared StringInt like the switches, but exposed as raw text. IstNetzwerkModus does the
        /// comparison with "1", so any other stored text, such as "true", means single-workstation
        /// mode.
        /// </summary>
        private static readonly Setting networkInUse = new Setting(DatenbankRegion, "NetworkInUse", IniQuelle, Setting.ValueType.StringInt);
        private static readonly Setting netzwerkOrdner = new Setting(DatenbankRegion, "NetzwerkOrdner", IniQuelle, Setting.ValueType.String);
        /// <summary>
        /// Kept in the database, unlike the two network entries above, so every workstation reads
        /// the same version.
        /// </summary>
        private static readonly Setting dbVersion = new Setting(DatenbankRegion, "DbVersion", DatenbankQuelle, Setting.ValueType.String);

        #endregion

        #region Interne E-Mails

        // Versand der Mitarbeiter-E-Mails (Bestätigungscode, Passwort) von diesem Arbeitsplatz (Ini-Datei)

        /// <summary>SMTP-Server der internen E-Mails.</summary>
        public string InternMailHost { get { return AlsText(internMailHost, "ex.mail.ovh.net"); } set { internMailHost.Value = value; } }

        /// <summary>Ersatzserver, wenn der Versand dreimal fehlschlägt.</summary>
        public string InternMailErsatzHost { get { return AlsText(internMailErsatzHost, "mail.ersatzversand.example"); } set { internMailErsatzHost.Value = value; } }

        /// <summary>Port der beiden Server.</summary>
        public int InternMailPort { get { return AlsInt(internMailPort, 587); } set { internMailPort.Value = AusInt(value); } }

        /// <summary>Absenderadresse, zugleich Benutzername am Server.</summary>
        public string InternMailAbsender { get { return AlsText(internMailAbsender, "office@versand.example"); } set { internMailAbsender.Value = value; } }

        /// <summary>Passwort des Absenders am Server.</summary>
        public string InternMailPasswort { get { return AlsText(internMailPasswort, "<SMTP_PASSWORD>"); } set { internMailPasswort.Value = value; } }

        /// <summary>Benutzername und Passwort am Ersatzserver.</summary>
        public string InternMailErsatzBenutzer { get { return AlsText(internMailErsatzBenutzer, "noreply@ersatzversand.example"); } set { internMailErsatzBenutzer.Value = value; } }
        /// <summary>
        /// Read like the other internal mail values: a missing or empty entry falls back to the
        /// built-in default through AlsText.
        /// </summary>
        public string InternMailErsatzPasswort { get { return AlsText(internMailErsatzPasswort, "<FALLBACK_SMTP_PASSWORD>"); } set { internMailErsatzPasswort.Value = value; } }

        /// <summary>SSL zum Server.</summary>
        public bool InternMailSsl { get { return AlsText(internMailSsl, "1") == "1"; } set { internMailSsl.Value = AusBool(value); } }

        /// <summary>
        /// Kept in the Email section next to the user's own account but under InternMail* keys, so
        /// the two sets do not overwrite each other.
        /// </summary>
        private static readonly Setting internMailHost = new Setting(EmailRegion, "InternMailHost", IniQuelle, Setting.ValueType.String);
        private static readonly Setting internMailErsatzHost = new Setting(EmailRegion, "InternMailErsatzHost", IniQuelle, Setting.ValueType.String);
        /// <summary>
        /// The port is a String setting yet read through AlsInt, so an empty or non-numeric entry
        /// gives the getter's default. Writes go through AusInt as invariant text.
        /// </summary>
        private static readonly Setting internMailPort = new Setting(EmailRegion, "InternMailPort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting internMailAbsender = new Setting(EmailRegion, "InternMailAbsender", IniQuelle, Setting.ValueType.String);
        private static readonly Setting internMailPasswort = new Setting(EmailRegion, "InternMailPasswort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting internMailErsatzBenutzer = new Setting(EmailRegion, "InternMailErsatzBenutzer", IniQuelle, Setting.ValueType.String);
        private static readonly Setting internMailErsatzPasswort = new Setting(EmailRegion, "InternMailErsatzPasswort", IniQuelle, Setting.ValueType.String);
        /// <summary>
        /// Unlike the switches read with AlsBool, SSL here defaults to on. The getter substitutes
        /// "1" for an empty value before comparing, so a missing entry gives true, "0" gives false,
        /// and any other text, such as "True", also gives false.
        /// </summary>
        private static readonly Setting internMailSsl = new Setting(EmailRegion, "InternMailSsl", IniQuelle, Setting.ValueType.String);

        #endregion

        #region E-Rechnung

        // Adressen des Webservice 2.0 des Unternehmensserviceportals (ER>B) für die e-Rechnung an den Bund (Ini-Datei)

        private const string ERechnungRegion = "ERechnung";

        /// <summary>ER>B-Webservice für die Zustellung.</summary>
        public string ERechnungWebservice { get { return AlsText(eRechnungWebservice, "https://txm.portal.at/at.gv.bmf.erb/V2"); } set { eRechnungWebservice.Value = value; } }

        /// <summary>ER>B-Webservice des Testsystems.</summary>
        public string ERechnungWebserviceTest { get { return AlsText(eRechnungWebserviceTest, "https://txm.portal.at/at.gv.bmf.erb.test/V2"); } set { eRechnungWebserviceTest.Value = value; } }

        /// <summary>
        /// Both service addresses are in the ini file, so each workstation can point at its own
        /// endpoint. Empty entries fall back to the getter's built-in address.
        /// </summary>
        private static readonly Setting eRechnungWebservice = new Setting(ERechnungRegion, "ERechnungWebservice", IniQuelle, Setting.ValueType.String);
        private static readonly Setting eRechnungWebserviceTest = new Setting(ERechnungRegion, "ERechnungWebserviceTest", IniQuelle, Setting.ValueType.String);

        #endregion

        #region Inkasso

        // Inkassoauftrag an Landania (Landania/LandaniaClient.SendAkt): Absender und Empfänger der Auftragsmail (Datenbank)

        /// <summary>Absenderadresse der Inkassoaufträge.</summary>
        public string InkassoAbsender { get { return AlsText(inkassoAbsender, "office@vendor.example"); } set { inkassoAbsender.Value = value; } }

        /// <summary>Adresse, an die Landania die Inkassoaufträge erhält.</summary>
        public string InkassoEmpfaenger { get { return AlsText(inkassoEmpfaenger, "orders@collection-agency.example"); } set { inkassoEmpfaenger.Value = value; } }

        /// <summary>
        /// Kept in the database in the Mahnung section, so every workstation sends collection
        /// orders with the same sender and recipient. The trailing comments repeat the getters'
        /// defaults.
        /// </summary>
        private static readonly Setting inkassoAbsender = new Setting(MahnungRegion, "InkassoAbsender", DatenbankQuelle, Setting.ValueType.String); // Standard: "office@vendor.example"
        private static readonly Setting inkassoEmpfaenger = new Setting(MahnungRegion, "InkassoEmpfaenger", DatenbankQuelle, Setting.ValueType.String); // Standard: "orders@collection-agency.example"

        #endregion

        #region Server (Hersteller)

        // Mailserver, Adressen und Update-Server des Herstellers (Ini-Datei); ohne Eintrag gelten die Werte des Programms.

        /// <summary>SMTP-Server der Hintergrund-Mails (Fehlerbericht, Inkassoauftrag).</summary>
        public string HintergrundMailHost { get { return AlsText(hintergrundMailHost, "ssl.mailhostpro.net"); } set { hintergrundMailHost.Value = value; } }
        /// <summary>
        /// The port is read with AlsInt, with a built-in fallback when the entry is empty or not an
        /// integer.
        /// </summary>
        public int HintergrundMailPort { get { return AlsInt(hintergrundMailPort, 587); } set { hintergrundMailPort.Value = AusInt(value); } }
        public string HintergrundMailBenutzer { get { return AlsText(hintergrundMailBenutzer, "<SMTP_USER>"); } set { hintergrundMailBenutzer.Value = value; } }
        public string HintergrundMailPasswort { get { return AlsText(hintergrundMailPasswort, "<SMTP_PASSWORD>"); } set { hintergrundMailPasswort.Value = value; } }
        /// <summary>
        /// Same rule as InternMailSsl: a missing or empty entry counts as on, and only the text "1"
        /// after substitution does.
        /// </summary>
        public bool HintergrundMailSsl { get { return AlsText(hintergrundMailSsl, "1") == "1"; } set { hintergrundMailSsl.Value = AusBool(value); } }

        /// <summary>SMTP-Server der Terminalserver-Installation (CommonCode.IsKbo3) statt des eigenen E-Mail-Kontos.</summary>
        public string Kbo3MailHost { get { return AlsText(kbo3MailHost, "mailserver.example"); } set { kbo3MailHost.Value = value; } }
        /// <summary>
        /// Same port fallback as the other servers; the user and password below pair with
        /// Kbo3MailHost.
        /// </summary>
        public int Kbo3MailPort { get { return AlsInt(kbo3MailPort, 25); } set { kbo3MailPort.Value = AusInt(value); } }
        public string Kbo3MailBenutzer { get { return AlsText(kbo3MailBenutzer, "kunden@vendor.example"); } set { kbo3MailBenutzer.Value = value; } }
        public string Kbo3MailPasswort { get { return AlsText(kbo3MailPasswort, "<ONLINE_SMTP_PASSWORD>"); } set { kbo3MailPasswort.Value = value; } }

        /// <summary>SMTP-Server der Meldung an den Hersteller, wenn der Mailversand scheitert (IsKbo3: FehlerMailHostKbo3).</summary>
        public string FehlerMailHost { get { return AlsText(fehlerMailHost, "onlinemail.example"); } set { fehlerMailHost.Value = value; } }
        /// <summary>
        /// Shares FehlerMailPort, FehlerMailBenutzer and FehlerMailPasswort with FehlerMailHost;
        /// only the host differs between the two cases.
        /// </summary>
        public string FehlerMailHostKbo3 { get { return AlsText(fehlerMailHostKbo3, "192.168.0.31"); } set { fehlerMailHostKbo3.Value = value; } }
        public int FehlerMailPort { get { return AlsInt(fehlerMailPort, 25); } set { fehlerMailPort.Value = AusInt(value); } }
        public string FehlerMailBenutzer { get { return AlsText(fehlerMailBenutzer, "noreply@vendor.example"); } set { fehlerMailBenutzer.Value = value; } }
        public string FehlerMailPasswort { get { return AlsText(fehlerMailPasswort, "<BUGREPORT_SMTP_PASSWORD>"); } set { fehlerMailPasswort.Value = value; } }

        /// <summary>Empfänger und Absender der Fehlerberichte.</summary>
        public string FehlerberichtEmpfaenger { get { return AlsText(fehlerberichtEmpfaenger, "bugreports@vendor.example"); } set { fehlerberichtEmpfaenger.Value = value; } }
        public string FehlerberichtAbsender { get { return AlsText(fehlerberichtAbsender, "noreply@vendor.example"); } set { fehlerberichtAbsender.Value = value; } }

        /// <summary>Adresse der Update-Abfrage (CheckAufUpdate).</summary>
        public string UpdateServer { get { return AlsText(updateServer, "http://updates.example/app2016/update.asp"); } set { updateServer.Value = value; } }

        /// <summary>
        /// These fields pass ServerRegion, which is declared only further down. That works because
        /// a const is inlined at compile time and is not affected by the textual order in which
        /// static fields are initialized.
        /// </summary>
        private static readonly Setting hintergrundMailHost = new Setting(ServerRegion, "HintergrundMailHost", IniQuelle, Setting.ValueType.String);
        /// <summary>
        /// The ports and SSL flags in this group are String settings; the getters convert them to
        /// int or bool, not Setting.
        /// </summary>
        private static readonly Setting hintergrundMailPort = new Setting(ServerRegion, "HintergrundMailPort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting hintergrundMailBenutzer = new Setting(ServerRegion, "HintergrundMailBenutzer", IniQuelle, Setting.ValueType.String);
        private static readonly Setting hintergrundMailPasswort = new Setting(ServerRegion, "HintergrundMailPasswort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting hintergrundMailSsl = new Setting(ServerRegion, "HintergrundMailSsl", IniQuelle, Setting.ValueType.String);
        private static readonly Setting kbo3MailHost = new Setting(ServerRegion, "Kbo3MailHost", IniQuelle, Setting.ValueType.String);
        private static readonly Setting kbo3MailPort = new Setting(ServerRegion, "Kbo3MailPort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting kbo3MailBenutzer = new Setting(ServerRegion, "Kbo3MailBenutzer", IniQuelle, Setting.ValueType.String);
        private static readonly Setting kbo3MailPasswort = new Setting(ServerRegion, "Kbo3MailPasswort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerMailHost = new Setting(ServerRegion, "FehlerMailHost", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerMailHostKbo3 = new Setting(ServerRegion, "FehlerMailHostKbo3", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerMailPort = new Setting(ServerRegion, "FehlerMailPort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerMailBenutzer = new Setting(ServerRegion, "FehlerMailBenutzer", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerMailPasswort = new Setting(ServerRegion, "FehlerMailPasswort", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerberichtEmpfaenger = new Setting(ServerRegion, "FehlerberichtEmpfaenger", IniQuelle, Setting.ValueType.String);
        private static readonly Setting fehlerberichtAbsender = new Setting(ServerRegion, "FehlerberichtAbsender", IniQuelle, Setting.ValueType.String);
        private static readonly Setting updateServer = new Setting(ServerRegion, "UpdateServer", IniQuelle, Setting.ValueType.String);

        /// <summary>
        /// Section of all the vendor server entries. Because it is a const, its position after the
        /// fields that use it does not matter.
        /// </summary>
        private const string ServerRegion = "Server";

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised only by the ERechnungPath setter, so bindings to any other property of this class
        /// are not told about changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called without an argument, so the compiler supplies the name of the calling property.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the delegate first, so a handler removed on another thread between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Umwandlung

        private static string AlsText(Setting setting, string standard)
        {
            // Treats null and empty alike: Waehrung stored as "", for example, reads back as "€",
            // so a property with a default cannot hold an empty value.
            var wert = setting.Value;
            return string.IsNullOrEmpty(wert) ? standard : wert;
        }

        private static bool AlsBool(Setting setting)
        {
            // Only the exact text "1" is true; null, "", "0", "true" and " 1" are all false.
            return setting.Value == "1";
        }

        private static string AusBool(bool wert)
        {
            // Writing false stores "0", not an empty value. For the SSL getters, which substitute
            // "1" for empty text, this is what lets false survive a round trip.
            return wert ? "1" : "0";
        }

        private static int AlsInt(Setting setting, int standard = 0)
        {
            int wert;
            // Parses with the invariant culture and NumberStyles.Integer. " 42 " gives 42 and "-7"
            // gives -7, while "4.5", "1,000" or a value above int.MaxValue fail and return
            // standard, which is 0 unless the caller passes one.
            return int.TryParse(setting.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out wert) ? wert : standard;
        }

        private static string AusInt(int wert)
        {
            // Invariant formatting keeps the text parseable by AlsInt on any workstation; -1500,
            // for example, becomes "-1500" with no group separator.
            return wert.ToString(CultureInfo.InvariantCulture);
        }

        private static decimal AlsDecimal(Setting setting, decimal standard)
        {
            decimal wert;
            // Parses with the invariant culture, so "12.50" gives 12.50 whatever the workstation's
            // culture is, and text that fails, such as an empty entry, gives standard. Values
            // written by MahnschrittSpeicher.Schreiben use the same culture and read back
            // unchanged.
            return decimal.TryParse(setting.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out wert) ? wert : standard;
        }

        #endregion
    }
}
