-- WelleNex: Datenbankschema bei DbVersion 26 (Microsoft-Access-DDL), Testdaten für die Update-Schritte 26 bis 35.
-- Ein Test legt daraus eine Datenbank an, vermerkt die DbVersion 26, lässt die Update-Schritte laufen
-- (DbUpdateInfo.Updates[26] bis [35], SelsaVan.DBUpdate.SQLStatement*V26 bis V35) und erwartet danach den
-- Aufbau von _Resources/Datenbank/Schema.sql (DbVersion 36).
--
-- Regeln für den Ausführenden (wie bei Schema.sql):
--   * Jede Anweisung endet mit einem Semikolon am Zeilenende, an diesen Stellen wird der Text getrennt
--     (Kommentare enthalten kein Semikolon).
--   * Zeilen, die mit '--' beginnen, sind Kommentare und werden vor dem Ausführen entfernt.
--     Kommentare stehen nur auf eigenen Zeilen, nie hinter einer Anweisung.
--   * Die Tabellen stehen so, dass jeder FOREIGN KEY auf eine schon angelegte Tabelle zeigt.
--   * Keine Datenzeilen.
--
-- Entstanden aus Schema.sql, indem die Wirkung jeder Anweisung der Schritte 26 bis 35 zurückgenommen wurde.
-- Alle übrigen Tabellen und Spalten sind wie in Schema.sql.
--
-- Schritt 26 (SQLStatementListEmployeeLoginV26), je Anweisung:
--   ADD Employee.Passwort, .Token, .EmailBestaetigt, .Maschine (TEXT(255)), .IstSetzePasswort, .IstGeloescht,
--   .IstMerkePasswort, .IstAdmin, .LetzteLoginErfolg (YESNO): die Spalten fehlen hier.
--   ADD Employee.LetzteLogin, .LetzteLogout (DATETIME): fehlen hier.
-- Schritt 27 (SQLStatementListRegistrierkasseV27):
--   CREATE TABLE RegKassenkassa, RegKassentag, RegKassenbewegung, RegKassenbuchung, RegKassenbuchungStorno,
--   RegKassenbuchungMwst, RegKassenbuchungPosition, RegKassenjournal: die Tabellen fehlen hier.
--   ADD Employee.IdKassenbuchKassa: fehlt hier.
-- Schritt 28 (SQLStatementListRegistrierkasseUpdateV28):
--   ADD RegKassenjournal.TagId, .TagDatum: Tabelle aus V27, nichts zurückzunehmen.
--   ADD ProductMovement.ID_RegistrierkasseBuchung: fehlt hier.
-- Schritt 29 (SQLStatementListRegkasseZahlungenV29):
--   CREATE TABLE RegKassenbuchungZahlung: fehlt hier.
--   ADD Customer.ErloesKonto: fehlt hier.
-- Schritt 30 (SQLStatementProduktGruppeFarbeV30):
--   ADD List.Farbe: fehlt hier.
-- Schritt 31 (SQLStatementListUpdateMehrfachMwstV31):
--   DROP TABLE MehrwertsteuerZuweisung: die Tabelle steht hier, wie V24 sie anlegt.
--   DELETE * FROM Mehrwertsteuer: nur Daten, nichts zurückzunehmen.
--   ALTER Customer.Rabatt DECIMAL(5,2): hier DECIMAL(24,6). Der Typ vor V31 steht in keiner Update-Klasse im
--   Repository (die Kundentabelle entsteht in V12 aus Klassen, die fehlen), DECIMAL(24,6) ist der Typ aller
--   übrigen Dezimalspalten aus dieser Zeit.
-- Schritt 32 (SQLStatementListMwstPositionV32):
--   ADD Mehrwertsteuer.ListenPosition: fehlt hier.
--   DROP Mehrwertsteuer.Vorsteuerkonto, .Umsatzsteuerkonto, .UmsatzsteuerID: stehen hier als TEXT(255)
--   (V23 legt sie als TEXT an, V24 ändert sie auf TEXT(255)).
-- Schritt 33 (SQLStatementListGutschriftenUndSonstigesV33):
--   CREATE TABLE RegKassenbuchungGutschrift: fehlt hier.
--   ADD Product.IstFavorit, .PositionFavorit: fehlen hier.
--   ADD RegKassenkassa.NaechsteGutschriftNummer, DROP RegKassenkassa.NaechsteBuchungNummerDatum und
--   .NaechsteBelegNummerDatum, ADD RegKassenbuchung.BuchungsTyp, .BuchungsStatus, ADD RegKassenbewegung.Art:
--   Tabellen aus V27, nichts zurückzunehmen.
-- Schritt 34 (SQLStatementListRegKassenAnpassungenV34):
--   ADD DokumentRechnungPosition.Erloeskonto, DokumentGutschriftPosition.Erloeskonto: fehlen hier.
--   ADD Payment.IdRegKassenbewegung: fehlt hier.
--   ADD RegKassenbuchung.StornoGrund, .Bezeichnung, .KundeUid, RegKassenbuchungPosition.OriginalMwst,
--   .OriginalEp, .OriginalIstBrutto, .RabattInEuro, .RabattInProzent, .KundeSpezPreis, .KundeKeineMwst,
--   .KundeRabattProzent, .ManuellerEp, RegKassenbewegung.Typ, .IdDokumentRechnung: Tabellen aus V27, nichts
--   zurückzunehmen.
-- Schritt 35 (SQLStatementListRegKasseJournalAnpassungenV35):
--   DELETE FROM RegKassenjournal, DROP und ADD von Spalten in RegKassenjournal: Tabelle aus V27, nichts
--   zurückzunehmen.
--
-- FibuUebertragung.Datum (V23) steht wie in Schema.sql da; kein Schritt ab 26 berührt sie.

-- Einstellungen für alle Arbeitsplätze (Section/Key/Val), auch die Netzwerk-Prüfsummen (Section "Networkcheck").
CREATE TABLE Setting (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Key] TEXT(255),
    [Section] TEXT(255),
    [Val] MEMO
);

-- Auswahllisten (Anreden, Gruppen, Zahlungsarten, ...) nach Section, Buchhaltungskonto seit V23/V24.
CREATE TABLE List (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [SortIndex] TEXT(255),
    [Section] TEXT(255),
    [Val] TEXT(255),
    [Buchhaltungskonto] TEXT(255)
);

-- Textbausteine (Zahlungsbedingungen, Vor-/Schlusstexte, ...), Val als RTF.
CREATE TABLE StandardText (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Category] TEXT(255),
    [Key] TEXT(255),
    [Val] MEMO
);

-- Mitarbeiter, Soll-/Pausenzeiten (TimeSpan) in Minuten. Noch ohne die Login-Spalten (V26) und IdKassenbuchKassa (V27).
CREATE TABLE Employee (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [SoSollstunden] LONG,
    [SaPause] LONG,
    [DoVon] DATETIME,
    [MiVon] DATETIME,
    [SaSollstunden] LONG,
    [MoSollstunden] LONG,
    [SaBis] DATETIME,
    [DiSollstunden] LONG,
    [UeberstundenStart] LONG DEFAULT 0,
    [MiSollstunden] LONG,
    [MoVon] DATETIME,
    [DiPause] LONG,
    [DoSollstunden] LONG,
    [MiPause] LONG,
    [SoPause] LONG,
    [Urlaubstage] LONG DEFAULT 25,
    [DoBis] DATETIME,
    [MoBis] DATETIME,
    [SaVon] DATETIME,
    [DoPause] LONG,
    [FrVon] DATETIME,
    [SoVon] DATETIME,
    [MoPause] LONG,
    [MiBis] DATETIME,
    [FrSollstunden] LONG,
    [SoBis] DATETIME,
    [DiBis] DATETIME,
    [UrlaubstageStart] LONG DEFAULT 25,
    [FrBis] DATETIME,
    [UrlaubBerechnungStart] DATETIME,
    [FrPause] LONG,
    [DiVon] DATETIME,
    [BerechnungStart] DATETIME DEFAULT NOW(),
    [Username] TEXT(255),
    [Titel] TEXT(255),
    [FaxFirma] TEXT(255),
    [Land] TEXT(255),
    [Bemerkungen] MEMO,
    [Position] TEXT(255),
    [TelefonPrivat] TEXT(255),
    [Anrede] TEXT(255),
    [Gruppe] TEXT(255),
    [Vorname] TEXT(255),
    [Nachname] TEXT(255),
    [Plz] TEXT(255),
    [Ort] TEXT(255),
    [Strasse] TEXT(255),
    [Abteilung] TEXT(255),
    [EmailPrivat] TEXT(255),
    [EmailFirma] TEXT(255),
    [TelefonMobil] TEXT(255),
    [TelefonFirma] TEXT(255),
    [IstAusgetreten] YESNO,
    [SvNummer] TEXT(255),
    [Kommentar] MEMO,
    [DatumGeburt] DATETIME,
    [DatumEintritt] DATETIME,
    [DatumAustritt] DATETIME
);

-- Kunden. Status seit V14, Zahlungsziel V19, SkontoAktiv V22, Buchhaltungskonto V23/V24. Noch ohne ErloesKonto (V29),
-- Rabatt noch DECIMAL(24,6) (V31 macht DECIMAL(5,2) daraus).
CREATE TABLE Customer (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [DatumErstellt] DATETIME,
    [PLZ] TEXT(255),
    [Straße] TEXT(255),
    [Ort] TEXT(255),
    [Field5] TEXT(255),
    [Telefax] TEXT(255),
    [Firma] TEXT(255),
    [ID_Carrier] LONG,
    [IsPrivat] YESNO,
    [Email] TEXT(255),
    [MeineLieferantenNummer] TEXT(255),
    [Nummer] TEXT(255),
    [Titel] TEXT(255),
    [NotUseMwst] YESNO,
    [Field7] TEXT(255),
    [Nachname] TEXT(255),
    [Field8] TEXT(255),
    [SteuerNr] TEXT(255),
    [Field6] TEXT(255),
    [Kontaktperson] TEXT(255),
    [Field9] TEXT(255),
    [Gruppe] TEXT(255),
    [Rabatt] DECIMAL(24,6),
    [Anrede] TEXT(255),
    [Field2] TEXT(255),
    [Field10] TEXT(255),
    [Vorname] TEXT(255),
    [LieferAdresse] MEMO,
    [Field1] TEXT(255),
    [TelefonMobil] TEXT(255),
    [Homepage] TEXT(255),
    [ZahlungsBedingungen] MEMO,
    [Field4] TEXT(255),
    [Land] TEXT(255),
    [Kommentar] MEMO,
    [UID] TEXT(255),
    [TelefonPrivat] TEXT(255),
    [NotUsePaymentsReminder] YESNO,
    [IsFreeDelivery] YESNO,
    [TelefonFirma] TEXT(255),
    [Field3] TEXT(255),
    [Zahlungsziel] LONG,
    [SkontoAktiv] YESNO,
    [Buchhaltungskonto] TEXT(255),
    [Status] LONG
);

-- Spediteure: Spalten wie Distributor (die Tabellenbeschreibung Carrier gleicht Distributor), Status seit V14.
CREATE TABLE Carrier (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [DatumErstellt] DATETIME,
    [PLZ] TEXT(255),
    [Straße] TEXT(255),
    [Kommentar] MEMO,
    [Ort] TEXT(255),
    [Field5] TEXT(255),
    [Telefax] TEXT(255),
    [Field9] TEXT(255),
    [Email] TEXT(255),
    [Nummer] TEXT(255),
    [NotUseMwst] YESNO,
    [Field7] TEXT(255),
    [Field8] TEXT(255),
    [Field6] TEXT(255),
    [Gruppe] TEXT(255),
    [MeineKundennummer] TEXT(255),
    [Name] TEXT(255),
    [Field2] TEXT(255),
    [Field1] TEXT(255),
    [TelefonFirma] TEXT(255),
    [Homepage] TEXT(255),
    [Field4] TEXT(255),
    [Land] TEXT(255),
    [ZahlungsBedingungen] MEMO,
    [KontaktpersonPosition] TEXT(255),
    [UID] TEXT(255),
    [LieferBedingungen] MEMO,
    [Field10] TEXT(255),
    [KontaktpersonName] TEXT(255),
    [Field3] TEXT(255),
    [Status] LONG
);

-- Lieferanten. Status seit V14.
CREATE TABLE Distributor (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [DatumErstellt] DATETIME,
    [PLZ] TEXT(255),
    [Straße] TEXT(255),
    [Kommentar] MEMO,
    [Ort] TEXT(255),
    [Field5] TEXT(255),
    [Telefax] TEXT(255),
    [Field9] TEXT(255),
    [Email] TEXT(255),
    [Nummer] TEXT(255),
    [NotUseMwst] YESNO,
    [Field7] TEXT(255),
    [Field8] TEXT(255),
    [Field6] TEXT(255),
    [Gruppe] TEXT(255),
    [MeineKundennummer] TEXT(255),
    [Name] TEXT(255),
    [Field2] TEXT(255),
    [Field1] TEXT(255),
    [TelefonFirma] TEXT(255),
    [Homepage] TEXT(255),
    [Field4] TEXT(255),
    [Land] TEXT(255),
    [ZahlungsBedingungen] MEMO,
    [KontaktpersonPosition] TEXT(255),
    [UID] TEXT(255),
    [LieferBedingungen] MEMO,
    [Field10] TEXT(255),
    [KontaktpersonName] TEXT(255),
    [Field3] TEXT(255),
    [Status] LONG
);

-- Ansprechpartner eines Kunden, Lieferanten oder Spediteurs (ID_Customer/ID_Distributor/ID_Carrier).
-- V0 schrieb versehentlich ID_Distributorng, gemeint ist ID_Distributor.
CREATE TABLE Ansprechpartner (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_Distributor] LONG,
    [ID_Carrier] LONG,
    [Firma] TEXT(255),
    [Mobil] TEXT(255),
    [Nachname] TEXT(255),
    [Ort] TEXT(255),
    [Telefon] TEXT(255),
    [PLZ] TEXT(255),
    [ID_Customer] LONG,
    [Email] TEXT(255),
    [Vorname] TEXT(255),
    [Adresse] TEXT(255),
    [Funktion] TEXT(255)
);

-- Kundeninformationen (V25).
CREATE TABLE CustomerInfo (
    [ID] AUTOINCREMENT,
    [ID_Customer] INTEGER,
    [Datum] DATETIME,
    [Beschreibung] TEXT(255),
    [Bearbeiter] TEXT(255),
    [IstAktiv] YESNO,
    PRIMARY KEY (ID),
    FOREIGN KEY (ID_Customer) REFERENCES Customer(ID)
);

-- Artikel. Buchhaltungskonto seit V23/V24. Noch ohne IstFavorit/PositionFavorit (V33).
CREATE TABLE Product (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TimeStamp] DATETIME,
    [StockTot] DECIMAL(24,6),
    [StockMin] DECIMAL(24,6),
    [Description] MEMO,
    [Category] TEXT(255),
    [ShortComment] TEXT(255),
    [UnavailabilityDate] DATETIME,
    [StorehouseName] TEXT(255),
    [Field8] TEXT(255),
    [VAT] DECIMAL(24,6),
    [Field7] TEXT(255),
    [Undiscountable] YESNO,
    [SalesPrice] DECIMAL(24,6),
    [Field6] TEXT(255),
    [Discount] DECIMAL(24,6),
    [PurchasePrice] DECIMAL(24,6),
    [IsBrutto] YESNO,
    [Unit] TEXT(255),
    [Name] TEXT(255),
    [Field2] TEXT(255),
    [Unavailability] YESNO,
    [Field1] TEXT(255),
    [UseStock] YESNO,
    [SalesPriceMin] DECIMAL(24,6),
    [SalesPriceMax] DECIMAL(24,6),
    [Field4] TEXT(255),
    [BarCodeNr] TEXT(255),
    [CodeNr] TEXT(255),
    [Field9] TEXT(255),
    [StockMax] DECIMAL(24,6),
    [RegisterDate] DATETIME,
    [Field10] TEXT(255),
    [Field5] TEXT(255),
    [Field3] TEXT(255),
    [Buchhaltungskonto] TEXT(255)
);

-- Kunden- und Lieferantenpreise eines Artikels.
CREATE TABLE ProductPrice (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Kommentar] MEMO,
    [Preis] DECIMAL(24,6),
    [ArtikelNummer] TEXT(255),
    [ID_Customer] LONG,
    [ID_Distributor] LONG,
    [ID_Product] LONG
);

-- Lagerbewegungen. ID_Dokument* seit V14, Quantity DECIMAL seit V23. Noch ohne ID_RegistrierkasseBuchung (V28).
CREATE TABLE ProductMovement (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Author] TEXT(255),
    [MovementDate] DATETIME,
    [ID_DokumentGutschrift] LONG,
    [ID_DokumentRechnung] LONG,
    [ID_DokumentLieferschein] LONG,
    [ID_DokumentBestellung] LONG,
    [Quantity] DECIMAL(24,6),
    [Incoming] YESNO,
    [Comment] MEMO,
    [ID_Product] LONG
);

-- Mehrwertsteuersätze wie V23 sie anlegt, die Konten-Spalten seit V24 TEXT(255).
-- V32 entfernt Vorsteuerkonto/Umsatzsteuerkonto/UmsatzsteuerID und fügt ListenPosition hinzu.
CREATE TABLE Mehrwertsteuer (
    [ID] AUTOINCREMENT,
    [Prozent] DECIMAL(24,6),
    [IstStandardMwst] YESNO,
    [Vorsteuerkonto] TEXT(255),
    [Umsatzsteuerkonto] TEXT(255),
    [UmsatzsteuerID] TEXT(255),
    [IstAktiv] YESNO,
    PRIMARY KEY (ID)
);

-- Mehrwertsteuersatz je Land (V24), von V31 gelöscht.
CREATE TABLE MehrwertsteuerZuweisung (
    [ID] AUTOINCREMENT,
    [ID_Mehrwertsteuer] INTEGER DEFAULT -1,
    [Land] TEXT(255),
    PRIMARY KEY (ID),
    FOREIGN KEY (ID_Mehrwertsteuer) REFERENCES Mehrwertsteuer(ID)
);

-- Skontostufen (V21).
CREATE TABLE Skonto (
    [ID] AUTOINCREMENT,
    [Prozent] DECIMAL(28,3),
    [Tage] INTEGER,
    [Aktiv] BIT,
    PRIMARY KEY (ID)
);

-- Skonto eines Kunden oder einer Rechnung (V21).
CREATE TABLE SkontoZuweisung (
    [ID] AUTOINCREMENT,
    [ID_Skonto] INTEGER,
    [ID_DokumentRechnung] INTEGER,
    [ID_Customer] INTEGER,
    [Index] INTEGER,
    [Aktiv] BIT,
    PRIMARY KEY (ID),
    FOREIGN KEY (ID_Skonto) REFERENCES Skonto(ID)
);

-- DokumentAngebot. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentAngebot (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO,
    [Status] LONG
);

-- DokumentAuftrag. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentAuftrag (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO,
    [Status] LONG
);

-- DokumentBestellung. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentBestellung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO,
    [Status] LONG
);

-- DokumentGutschrift. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentGutschrift (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO,
    [Status] LONG
);

-- DokumentLieferschein. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentLieferschein (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO,
    [Status] LONG
);

-- DokumentRechnung. Vortext/Schlusstext/ZahlungsBedingungen stehen seit V18 in DokumentText, Template seit V4, TemplateDatei seit V14.
-- IstFibuExportierbar ist eine Spalte, weil die Eigenschaft einen (privaten) Setter hat und das DAL sie darum mitschreibt.
CREATE TABLE DokumentRechnung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Status] LONG,
    [TemplateDatei] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeTelefon] TEXT(255),
    [RabattProzent] DECIMAL(24,6),
    [ZuschlagProzent] DECIMAL(24,6),
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [Rabatt] DECIMAL(24,6),
    [RabattNetto] DECIMAL(24,6),
    [RabattName] TEXT(255),
    [ExtraText] MEMO,
    [ZuschlagName] TEXT(255),
    [VersandkostenNetto] DECIMAL(24,6),
    [OffeneBetrag] DECIMAL(24,6),
    [ZeigeFaelligkeit] YESNO,
    [NextMahnDatum] DATETIME,
    [KundeName] TEXT(255),
    [KundePLZ] TEXT(255),
    [WiederholungStatus] YESNO,
    [KundeOrt] TEXT(255),
    [Datum] DATETIME,
    [KundeTitel] TEXT(255),
    [RabattMwStProzent] DECIMAL(24,6),
    [Bearbeiter] TEXT(255),
    [NotUseMwst] YESNO,
    [KontaktPerson] TEXT(255),
    [Betreff] TEXT(255),
    [Leistungszeitraum] TEXT(255),
    [ReferenzText] TEXT(255),
    [IsBrutto] YESNO,
    [KundeLand] TEXT(255),
    [MahnStatus] LONG,
    [ZuschlagNetto] DECIMAL(24,6),
    [KundeNummer] TEXT(255),
    [ZeigeSumme] YESNO,
    [VersandkostenName] TEXT(255),
    [LieferAdresse] MEMO,
    [ZeigeLogo] YESNO,
    [Wiederholung] DATETIME,
    [Template] TEXT(255),
    [CurCode] TEXT(255),
    [KundeAdresse] TEXT(255),
    [FaelligkeitsDatum] DATETIME,
    [KundeAnrede] TEXT(255),
    [UID] TEXT(255),
    [ZuschlagMwStProzent] DECIMAL(24,6),
    [VersandkostenMwStProzent] DECIMAL(24,6),
    [SummeNetto] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [IstFibuExportierbar] YESNO
);

-- Positionen von DokumentAngebot (IsAlternativposition seit V13). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentAngebotPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentAngebot] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Positionen von DokumentAuftrag (IsAlternativposition seit V13). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentAuftragPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentAuftrag] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Positionen von DokumentBestellung (IsAlternativposition seit V13). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentBestellungPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentBestellung] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Positionen von DokumentGutschrift (IsAlternativposition seit V13, noch ohne Erloeskonto aus V34). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentGutschriftPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentGutschrift] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Positionen von DokumentLieferschein (IsAlternativposition seit V13). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentLieferscheinPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentLieferschein] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Positionen von DokumentRechnung (IsAlternativposition seit V13, noch ohne Erloeskonto aus V34). EinzelpreisBrutto (decimal?) ist keine Spalte.
CREATE TABLE DokumentRechnungPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_DokumentRechnung] LONG,
    [ID_Product] LONG,
    [IsAlternativposition] YESNO,
    [SubGruppe] TEXT(255),
    [MwStProzent] DECIMAL(24,6),
    [RabattProzent] DECIMAL(24,6),
    [EinzelpreisNetto] DECIMAL(24,6),
    [Artikelname] TEXT(255),
    [Einheit] TEXT(255),
    [Menge] DECIMAL(24,6),
    [Artikelnummer] TEXT(255),
    [PosIndex] LONG,
    [PosNummer] TEXT(255),
    [Beschreibung] MEMO,
    [HauptGruppe] TEXT(255)
);

-- Texte der Dokumente (V18): je Zeile ist genau eine ID_Dokument* gesetzt.
CREATE TABLE DokumentText (
    [ID] AUTOINCREMENT,
    [ID_DokumentAngebot] INTEGER,
    [ID_DokumentAuftrag] INTEGER,
    [ID_DokumentBestellung] INTEGER,
    [ID_DokumentGutschrift] INTEGER,
    [ID_DokumentLieferschein] INTEGER,
    [ID_DokumentRechnung] INTEGER,
    [ZahlungsBedingungen] MEMO,
    [Schlusstext] MEMO,
    [Vortext] MEMO,
    PRIMARY KEY (ID),
    FOREIGN KEY (ID_DokumentAngebot) REFERENCES DokumentAngebot(ID),
    FOREIGN KEY (ID_DokumentAuftrag) REFERENCES DokumentAuftrag(ID),
    FOREIGN KEY (ID_DokumentBestellung) REFERENCES DokumentBestellung(ID),
    FOREIGN KEY (ID_DokumentGutschrift) REFERENCES DokumentGutschrift(ID),
    FOREIGN KEY (ID_DokumentLieferschein) REFERENCES DokumentLieferschein(ID),
    FOREIGN KEY (ID_DokumentRechnung) REFERENCES DokumentRechnung(ID)
);

-- Wiederholungsrechnungen (Abstand, Zeit, Max, ...).
CREATE TABLE DokumentRechnungWiederholung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Zeit] TEXT(255),
    [DatumVon] DATETIME,
    [Max] LONG,
    [DatumBis] DATETIME,
    [BisGesamt] LONG,
    [TotWiederholung] LONG,
    [Abstand] LONG,
    [ID_DokumentRechnung] LONG
);

-- Zahlungseingänge zu Rechnungen. Buchhaltungskonto seit V24. Noch ohne IdRegKassenbewegung (V34).
CREATE TABLE Payment (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Betrag] DECIMAL(24,6),
    [Skonto] DECIMAL(24,6),
    [ID_KassenbuchEintrag] LONG,
    [Datum] DATETIME,
    [MahnspesenVerzugszinsen] DECIMAL(24,6),
    [ID_DokumentRechnung] LONG,
    [Bemerkungen] TEXT(255),
    [Buchhaltungskonto] TEXT(255)
);

-- Mahnungen (Tabellenbeschreibung Mahnung). TemplateDatei seit V14.
CREATE TABLE PayReminderLog (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [TemplateDatei] TEXT(255),
    [KundeTitel] TEXT(255),
    [DatumRechnung] DATETIME,
    [FaelligkeitsDatum] DATETIME,
    [Bearbeiter] TEXT(255),
    [Mahnspesen] DECIMAL(24,6),
    [Verzugszinsen] DECIMAL(24,6),
    [Offen] DECIMAL(24,6),
    [SummeBrutto] DECIMAL(24,6),
    [KundeLand] TEXT(255),
    [KundeAnrede] TEXT(255),
    [KundeNummer] TEXT(255),
    [KundeName] TEXT(255),
    [KundeFirma] TEXT(255),
    [KundeEmail] TEXT(255),
    [KundeMobil] TEXT(255),
    [KundeTelefonFirma] TEXT(255),
    [KundeTelefax] TEXT(255),
    [KundeTelefonPrivat] TEXT(255),
    [KundeAdresse] TEXT(255),
    [KundePLZ] TEXT(255),
    [KundeOrt] TEXT(255),
    [KundeSteuerNr] TEXT(255),
    [KundeField1] TEXT(255),
    [KundeField2] TEXT(255),
    [KundeField3] TEXT(255),
    [KundeField4] TEXT(255),
    [KundeField5] TEXT(255),
    [KundeField6] TEXT(255),
    [KundeField7] TEXT(255),
    [KundeField8] TEXT(255),
    [KundeField9] TEXT(255),
    [KundeField10] TEXT(255),
    [UID] TEXT(255),
    [Kontaktperson] TEXT(255),
    [ZeigeLogo] YESNO,
    [ZeigeFaelligkeit] YESNO,
    [CurCode] TEXT(255),
    [Vortext] MEMO,
    [Lieferadresse] MEMO,
    [ZahlungsBedingungen] MEMO,
    [Template] TEXT(255),
    [Kommentar] MEMO,
    [Bezeichnung] TEXT(255),
    [Versandtyp] LONG,
    [Betreff] TEXT(255),
    [Datum] DATETIME,
    [ID_Customer] LONG,
    [ID_DokumentRechnung] LONG,
    [Status] LONG
);

-- Zahlungen zu Mahnungen (Tabellenbeschreibung MahnungsZahlung). Bemerkungen seit V14.
CREATE TABLE PayReminderLogPayment (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_PayReminderLog] LONG,
    [Datum] DATETIME,
    [Betrag] DECIMAL(24,6),
    [Bemerkungen] TEXT(255)
);

-- Status-/Erinnerungseinträge zu Kunden, Lieferanten, Spediteuren und Dokumenten.
CREATE TABLE DatensatzInformation (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_Carrier] LONG,
    [ID_Distributor] LONG,
    [ID_Customer] LONG,
    [ID_DokumentLieferschein] LONG,
    [CreateTime] DATETIME DEFAULT NOW(),
    [ShowErinnerung] YESNO,
    [ID_DokumentGutschrift] LONG,
    [ID_DokumentAngebot] LONG,
    [ID_DokumentAuftrag] LONG,
    [ID_DokumentBestellung] LONG,
    [Comment] MEMO,
    [ID_DokumentRechnung] LONG,
    [ShowErinnerungDate] DATETIME
);

-- Verlauf der Dokumentumwandlungen (Quelle -> Ziel) und Lagerbewegungen.
CREATE TABLE ActionLog (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Source_ID_DokumentGutschrift] LONG,
    [ActionTime] DATETIME DEFAULT NOW(),
    [Target_ID_DokumentRechnung] LONG,
    [Task] LONG,
    [Target_ID_DokumentLieferschein] LONG,
    [Source_ID_DokumentAuftrag] LONG,
    [Target_ID_DokumentBestellung] LONG,
    [Source_ID_DokumentLieferschein] LONG,
    [Source_ID_DokumentRechnung] LONG,
    [Source_ID_DokumentAngebot] LONG,
    [Target_ID_DokumentAngebot] LONG,
    [ID_ProductMovement] LONG,
    [Target_ID_DokumentAuftrag] LONG,
    [Source_ID_DokumentBestellung] LONG,
    [Target_ID_DokumentGutschrift] LONG
);

-- Notizen (V19).
CREATE TABLE Notiz (
    [ID] AUTOINCREMENT,
    [Status] INTEGER,
    [Titel] TEXT(255),
    [Kommentar] MEMO,
    [Datum] DATETIME,
    PRIMARY KEY (ID)
);

-- Provisionen der Mitarbeiter und Lieferanten zu Rechnungen.
CREATE TABLE Provision (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_Employee] LONG,
    [ID_DokumentRechnung] LONG,
    [ID_DokumentRechnungPosition] LONG,
    [ID_Distributor] LONG,
    [Prozent] DECIMAL(24,6),
    [Verrechnet] YESNO,
    [Verrechnungsdatum] DATETIME,
    [Kommentar] MEMO,
    [Provisionsbetrag] DECIMAL(24,6),
    [ProvisionTyp] LONG
);

-- Arten der Eingangsrechnungen (Geldverkehr: Ausgabe/Einnahme).
CREATE TABLE EingangsrechnungRechnungsart (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Name] TEXT(255),
    [Geldverkehr] LONG
);

-- Eingangsrechnungen (Ausgaben).
CREATE TABLE Eingangsrechnung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Verwendungszweck] TEXT(255),
    [DatumRechnung] DATETIME,
    [ID_EingangsrechnungRechnungsart] LONG,
    [ID_Distributor] LONG,
    [Blz] TEXT(255),
    [ID_Carrier] LONG,
    [DatumFaelligkeit] DATETIME,
    [DatumPosteingang] DATETIME,
    [Rechnungsnummer] TEXT(255),
    [Bezahlt] YESNO,
    [BetragNetto] DECIMAL(24,6),
    [ID_Customer] LONG,
    [Konto] TEXT(255),
    [VorlageName] TEXT(255),
    [Buchungsnummer] TEXT(255),
    [Kommentar] MEMO,
    [Rechnungssteller] TEXT(255),
    [BetragBrutto] DECIMAL(24,6)
);

-- Positionen der Eingangsrechnungen.
CREATE TABLE EingangsrechnungPosition (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Leistungszeitraum] TEXT(255),
    [MwSt] DECIMAL(24,6),
    [Netto] DECIMAL(24,6),
    [Menge] DECIMAL(24,6),
    [ID_Eingangsrechnung] LONG,
    [Beschreibung] MEMO,
    [Gruppe] TEXT(255)
);

-- Skonto der Eingangsrechnungen.
CREATE TABLE EingangsrechnungSkonto (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Datum] DATETIME,
    [Wert] DECIMAL(24,6),
    [Prozentsatz] DECIMAL(24,6),
    [ID_Eingangsrechnung] LONG
);

-- Zahlungen der Eingangsrechnungen.
CREATE TABLE EingangsrechnungZahlung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [Betrag] DECIMAL(24,6),
    [Konto] TEXT(255),
    [ID_Eingangsrechnung] LONG,
    [ID_KassenbuchEintrag] LONG,
    [Datum] DATETIME
);

-- Kassen des Kassenbuchs. NaechsteNummer LONG seit V17, Buchhaltungskonto seit V23/V24.
CREATE TABLE KassenbuchKasse (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ResetStyle] LONG,
    [Name] TEXT(255),
    [Anfangssaldo] DECIMAL(24,6),
    [NaechsteNummerTimeStamp] DATETIME,
    [Buchhaltungskonto] TEXT(255),
    [NaechsteNummer] LONG
);

-- Einträge des Kassenbuchs. Buchhaltungskonto seit V23/V24.
CREATE TABLE KassenbuchEintrag (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_KassenbuchKasse] LONG,
    [Buchungstext] TEXT(255),
    [Nummer] LONG,
    [Umsatzsteuer] DECIMAL(24,6),
    [Datum] DATETIME,
    [Bearbeiter] TEXT(255),
    [Einnahmen] DECIMAL(24,6),
    [Ausgaben] DECIMAL(24,6),
    [Buchhaltungskonto] TEXT(255)
);

-- Übertragungen an die Finanzbuchhaltung (V23, ID_Transfer TEXT(255) seit V24).
-- Die Spalte Datum (V23) fehlt: die Eigenschaft ist DateTime (nicht DateTime?), das DAL bildet sie nicht ab, keine Abfrage nennt sie.
CREATE TABLE FibuUebertragung (
    [ID] AUTOINCREMENT,
    [ID_Transfer] TEXT(255),
    [IstUebertragen] YESNO DEFAULT NO,
    [ID_DokumentRechnung] INTEGER DEFAULT -1,
    [ID_DokumentGutschrift] INTEGER DEFAULT -1,
    [ID_Eingangsrechnung] INTEGER DEFAULT -1,
    [ID_Payment] INTEGER DEFAULT -1,
    [ID_KassenbuchEintrag] INTEGER DEFAULT -1,
    [Datum] DATETIME,
    PRIMARY KEY (ID)
);

-- Umsatzsteuervoranmeldungen.
CREATE TABLE Umsatzstatistikuva (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [IstAbgeschlossen] YESNO,
    [LetztesBearbeitungsdatum] DATETIME,
    [Quartal] YESNO,
    [Erstellungsdatum] DATETIME,
    [StartDatum] DATETIME,
    [Einfuhrumsatzsteuer] DECIMAL(24,6),
    [Soll] YESNO,
    [IstUeberarbeitung] YESNO,
    [Text] DECIMAL(24,6)
);

-- Eingangsrechnungspositionen einer Umsatzsteuervoranmeldung.
CREATE TABLE Umsatzstatistikuvaeingangsrechnung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_UmsatzstatistikUVA] LONG,
    [ID_EingangsrechnungPosition] LONG,
    [Status] TEXT(255)
);

-- Rechnungspositionen einer Umsatzsteuervoranmeldung.
CREATE TABLE Umsatzstatistikuvarechnung (
    [ID] COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,
    [ID_UmsatzstatistikUva] LONG,
    [ID_DokumentRechnungPosition] LONG,
    [Status] TEXT(255)
);
