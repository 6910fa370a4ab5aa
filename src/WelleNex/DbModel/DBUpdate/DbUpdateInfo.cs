/*
 * Holds a static catalogue of schema-update steps. Updates maps each database version number to
 * the named steps for that version, and each step is tagged with an UpdateType that picks the kind
 * of handling it gets. The static constructor fills the catalogue once, before Updates is first
 * read, with keys 0 to 35 and no gaps. The integer constants mark version boundaries. Three of
 * them are used as keys in place of literals, so each must stay different from every other key.
 */
using System.Collections.Generic;
using SelsaVan.DBUpdate;

namespace WelleNex.DbModel.DBUpdate
{
    /// <summary>
    /// Because the class is static and has a static constructor, Updates is fully built before any
    /// code can read it.
    /// </summary>
    static class DbUpdateInfo
    {
        /// <summary>
        /// Const values are compiled into every caller, so other assemblies see a change only after
        /// they are rebuilt. A change also moves the key this constant fills in Updates, which
        /// currently sits between the literal keys 11 and 13.
        /// </summary>
        public const int LastKb2013DbVersion = 12;

        /// <summary>
        /// Serves as the key of the version 18 entry. Setting it to a number already used as a
        /// literal key makes the constructor's Add throw on the duplicate.
        /// </summary>
        public const int LastKb2014DbVersion = 18;

        /// <summary>
        /// Serves as the key of the EmployeeLogin entry. The same duplicate-key rule applies as for
        /// the other boundary constants.
        /// </summary>
        public const int LastMdbDbVersion = 26;
        
        /// <summary>
        /// Is one more than 35, the highest key added to Updates below.
        /// </summary>
        public const int CurrentDbVersion = 36;

        public const int CurrentClientVersion = 2;

        /// <summary>
        /// Members get the implicit values 0 to 4 in declaration order. Inserting a member shifts
        /// the numbers of those after it, which matters wherever the values are cast to or stored
        /// as integers.
        /// </summary>
        public enum UpdateType
        {
            SQLStatement,
            SQLStatementList,
            /// <summary>
            /// Used only in the version 12 table, for six steps.
            /// </summary>
            SQLStatementListWithNewPath,
            /// <summary>
            /// Used only for DokumentAuftrag in version 12.
            /// </summary>
            SQLStatementWithException,
            /// <summary>
            /// Used only for Customer in version 12.
            /// </summary>
            Kb13FieldsSQLStatement
        }

        /// <summary>
        /// The outer key is the version number. The inner key is a step name compared
        /// case-sensitively, so Customer and Customers in version 12 are separate steps. The public
        /// setter lets other code replace the whole catalogue after the constructor has run.
        /// </summary>
        public static Dictionary<int, Dictionary<string, UpdateType>> Updates { get; set; }


        /// <summary>
        /// Runs once per AppDomain. An exception here, such as a duplicate key from Add, surfaces
        /// as TypeInitializationException, and every later access to the class throws it again.
        /// </summary>
        static DbUpdateInfo()
        {
            Updates = new Dictionary<int, Dictionary<string, UpdateType>>();
            // This single step name is the only entry for each of versions 0 to 10.
            const string wholeList = "ListWhole";

            // Each version gets its own dictionary instance even where the contents match, so
            // changing one version's entries leaves the others unchanged.
            Dictionary<string, UpdateType> stats0 = new Dictionary<string, UpdateType> {{wholeList, UpdateType.SQLStatementList}};
            Updates.Add(0, stats0);

            Dictionary<string, UpdateType> stats1 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(1, stats1);

            Dictionary<string, UpdateType> stats2 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(2, stats2);

            Dictionary<string, UpdateType> stats3 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(3, stats3);

            Dictionary<string, UpdateType> stats4 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(4, stats4);
          
            Dictionary<string, UpdateType> stats5 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(5, stats5);
           
            Dictionary<string, UpdateType> stats6 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(6, stats6);
            
            Dictionary<string, UpdateType> stats7 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(7, stats7);
           
            Dictionary<string, UpdateType> stats8 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(8, stats8);
           
            Dictionary<string, UpdateType> stats9 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(9, stats9);
            
            Dictionary<string, UpdateType> stats10 = new Dictionary<string, UpdateType> { { wholeList, UpdateType.SQLStatementList } };
            Updates.Add(10, stats10);

            // Version 11 gets an entry with no steps. A lookup of 11 therefore finds an empty set
            // rather than a missing key.
            Dictionary<string, UpdateType> stats11 = new Dictionary<string, UpdateType>();
            Updates.Add(11, stats11);

            // This is the largest set, and it holds the only uses of the three special UpdateType
            // kinds. Collection initializers call Add, so repeating a name within one version
            // throws. Names may repeat across versions, as Customer does at 12, 14, 19 and 20.
            // Dictionary does not promise an enumeration order, so this structure gives no fixed
            // order for steps within one version.
            Dictionary<string, UpdateType> stats12 = new Dictionary<string, UpdateType>
            {
                { "Customer", UpdateType.Kb13FieldsSQLStatement },
                {"KassenbuchKasseUpdate", UpdateType.SQLStatement}, 
                {"BuchhaltungKassenbuchEintrag", UpdateType.SQLStatement}, 
                {"KassenbuchKasse", UpdateType.SQLStatement},
                {"Carriers", UpdateType.SQLStatement}, 
                {"Customers", UpdateType.SQLStatement}, 
                {"Distributors", UpdateType.SQLStatement},
                {"DokumentAuftrag", UpdateType.SQLStatementWithException}, 
                {"DokumentAuftragProdukte", UpdateType.SQLStatement}, 
                {"DokumentBestellung", UpdateType.SQLStatement},
                {"DokumentBestellungProdukte", UpdateType.SQLStatement}, 
                {"DokumentGutschrift", UpdateType.SQLStatement}, 
                {"DokumentGutschriftProdukte", UpdateType.SQLStatement},
                {"DokumentLieferschein", UpdateType.SQLStatement}, 
                {"DokumentLieferscheinProdukte", UpdateType.SQLStatement}, 
                {"EingangsrechnungenPositionen", UpdateType.SQLStatement},
                {"EingangsrechnungenRechnungsarten", UpdateType.SQLStatement}, 
                {"EingangsrechnungenSkonto", UpdateType.SQLStatement}, 
                {"EingangsrechnungenZahlungen", UpdateType.SQLStatement},
                {"TeamworkEmployee", UpdateType.SQLStatement}, 
                {"Employees", UpdateType.SQLStatement}, 
                {"Invoices", UpdateType.SQLStatement},
                {"InRepetitions", UpdateType.SQLStatement}, 
                {"InRptDetails", UpdateType.SQLStatement}, 
                {"Lists", UpdateType.SQLStatement},
                {"NewsletterState", UpdateType.SQLStatement}, 
                {"Offers", UpdateType.SQLStatement}, 
                {"OffRptDetails", UpdateType.SQLStatement},
                {"Payments", UpdateType.SQLStatement}, 
                {"PayReminderLogs", UpdateType.SQLStatement}, 
                {"StandardTexts", UpdateType.SQLStatement},
                {"ProductMovements", UpdateType.SQLStatement}, 
                {"Products", UpdateType.SQLStatement}, 
                {"SmsTexte", UpdateType.SQLStatement}, 
                {"CreateTeamworkProvision", UpdateType.SQLStatement}, 
                {"TeamworkProvision", UpdateType.SQLStatement},
                {"UmsatzstatistikUva", UpdateType.SQLStatement}, 
                {"UmsatzstatistikUvaEingangsrechnung", UpdateType.SQLStatement}, 
                {"UmsatzstatistikUvaRechnung", UpdateType.SQLStatement},
                {"ActionLog", UpdateType.SQLStatementListWithNewPath}, 
                {"Ansprechpartner", UpdateType.SQLStatementListWithNewPath}, 
                {"DocumentStatus", UpdateType.SQLStatementListWithNewPath},
                {"ProductPrices", UpdateType.SQLStatementListWithNewPath},
                {"Eingangsrechnungen", UpdateType.SQLStatementListWithNewPath},
                {"StandardTextsUpdate", UpdateType.SQLStatement},
                {"SettingsUpdate", UpdateType.SQLStatement},
                {"EingangsrechnungsartenUpdate", UpdateType.SQLStatement},
                {"DokumentAuftragUpdate", UpdateType.SQLStatement},
                {"DokumentBestellungUpdate", UpdateType.SQLStatement},
                {"DokumentGutschriftUpdate", UpdateType.SQLStatement},
                {"DokumentLieferscheinUpdate", UpdateType.SQLStatement},
                {"InvoicesUpdate", UpdateType.SQLStatement},
                {"OffersUpdate", UpdateType.SQLStatement},
                {"VersandkostenRabattZuschlag", UpdateType.SQLStatementListWithNewPath}
            };
            // Keyed by the constant rather than a literal 12.
            Updates.Add(LastKb2013DbVersion, stats12);

            // Holds only plain statements, one for each document position table.
            Dictionary<string, UpdateType> stats13 = new Dictionary<string, UpdateType>
            {
                { "DokumentAngebotPosition", UpdateType.SQLStatement},
                { "DokumentAuftragPosition", UpdateType.SQLStatement},
                { "DokumentBestellungPosition", UpdateType.SQLStatement},
                { "DokumentGutschriftPosition", UpdateType.SQLStatement},
                { "DokumentLieferscheinPosition", UpdateType.SQLStatement},
                { "DokumentRechnungPosition", UpdateType.SQLStatement}
            };
            Updates.Add(13, stats13);

            // Several names here differ from version 12 names only by a trailing s. Because keys
            // are case-sensitive strings, these are distinct entries.
            Dictionary<string, UpdateType> stats14 = new Dictionary<string, UpdateType>
            {
                { "Carrier", UpdateType.SQLStatement},
                { "Customer", UpdateType.SQLStatement},
                { "Distributor", UpdateType.SQLStatement},
                { "DokumentAngebot", UpdateType.SQLStatement},
                { "DokumentAuftrag", UpdateType.SQLStatement},
                { "DokumentBestellung", UpdateType.SQLStatement},
                { "DokumentGutschrift", UpdateType.SQLStatement},
                { "DokumentLieferschein", UpdateType.SQLStatement},
                { "DokumentRechnung", UpdateType.SQLStatement},
                { "PayReminderLog", UpdateType.SQLStatement},
                { "DokumentAngebotWiederholungsStatus", UpdateType.SQLStatement},
                { "DokumentAuftragWiederholungsStatus", UpdateType.SQLStatement},
                { "DokumentBestellungWiederholungsStatus", UpdateType.SQLStatement},
                { "DokumentGutschriftWiederholungsStatus", UpdateType.SQLStatement},
                { "DokumentLieferscheinWiederholungsStatus", UpdateType.SQLStatement},
                { "DokumentRechnungWiederholungsStatus", UpdateType.SQLStatement},
                { "PayReminderLogPayment", UpdateType.SQLStatement},
                { "ProductMovement", UpdateType.SQLStatement}
            };
            Updates.Add(14, stats14);

            // DokumentRechnung also appears in versions 14 and 16. Each occurrence is a separate
            // step filed under a different version.
            Dictionary<string, UpdateType> stats15 = new Dictionary<string, UpdateType>
            {
                { "DokumentRechnung", UpdateType.SQLStatement},
                { "DokumentRechnung2", UpdateType.SQLStatement},
                { "CreateTeamworkProvision", UpdateType.SQLStatement},
                   
            };
            Updates.Add(15, stats15);

            Dictionary<string, UpdateType> stats16 = new Dictionary<string, UpdateType>
            {
                { "DokumentRechnung", UpdateType.SQLStatement}
            };
            Updates.Add(16, stats16);

            Dictionary<string, UpdateType> stats17 = new Dictionary<string, UpdateType>
            {
                { "KassenbuchKasse", UpdateType.SQLStatement}
            };
            Updates.Add(17, stats17);

            // Although the three names share a prefix, DokumentText is a single statement while
            // the fill and remove steps are lists, so each gets different handling.
            Dictionary<string, UpdateType> stats18 = new Dictionary<string, UpdateType>
            {
                { "DokumentText", UpdateType.SQLStatement},
                { "DokumentTextFill", UpdateType.SQLStatementList},
                { "DokumentTextRemove", UpdateType.SQLStatementList}
            };
            // Keyed by LastKb2014DbVersion (18) rather than a literal.
            Updates.Add(LastKb2014DbVersion, stats18);

            // From version 19 onward each version holds only one to three steps.
            Dictionary<string, UpdateType> stats19= new Dictionary<string, UpdateType>
            { 
                {"Notiz", UpdateType.SQLStatement},
                {"Customer", UpdateType.SQLStatement}
            };
            Updates.Add(19, stats19);

            Dictionary<string, UpdateType> stats20 = new Dictionary<string, UpdateType>
            {
                {"Customer", UpdateType.SQLStatement}
            };
            Updates.Add(20, stats20);

            Dictionary<string, UpdateType> stats21 = new Dictionary<string, UpdateType>
            {
                {"Skonto", UpdateType.SQLStatement},
                {"SkontoZuweisung", UpdateType.SQLStatement},
            };
            Updates.Add(21, stats21);

            Dictionary<string, UpdateType> stats22 = new Dictionary<string, UpdateType>
            {
                {"CustomerSkonto", UpdateType.SQLStatement},
                {"SkontoZuweisungenBereinigen", UpdateType.SQLStatement},
                
            };
            Updates.Add(22, stats22);

            // ProductMovement reappears here after version 14 and becomes a separate step under
            // this version.
            Dictionary<string, UpdateType> stats23 = new Dictionary<string, UpdateType>
            {
                {"Mehrwertsteuer", UpdateType.SQLStatement},
                {"FibuSchnittstelle", UpdateType.SQLStatementList},
                {"ProductMovement", UpdateType.SQLStatement},
            };
            Updates.Add(23, stats23);

            Dictionary<string, UpdateType> stats24 = new Dictionary<string, UpdateType>
            {
                {"MehrwertsteuerZuweisung", UpdateType.SQLStatement},
                {"Anweisungen", UpdateType.SQLStatementList},
                                
            };
            Updates.Add(24, stats24);

            Dictionary<string, UpdateType> stats25 = new Dictionary<string, UpdateType>
            {
                {"CustomerInfo", UpdateType.SQLStatement}
            };
            Updates.Add(25, stats25);

            Dictionary<string, UpdateType> stats26 = new Dictionary<string, UpdateType>
            {
                {"EmployeeLogin", UpdateType.SQLStatementList}
            };
            // Keyed by LastMdbDbVersion (26) rather than a literal.
            Updates.Add(LastMdbDbVersion, stats26);

            // Versions 27 to 29 and 31 to 35 each hold one SQLStatementList step. Version 30 is
            // the only single-statement step in that run.
            Dictionary<string, UpdateType> stats27 = new Dictionary<string, UpdateType>
            {
                {"Registrierkasse", UpdateType.SQLStatementList}
            };
            Updates.Add(27, stats27);

            Dictionary<string, UpdateType> stats28 = new Dictionary<string, UpdateType>
            {
                {"RegistrierkasseUpdate", UpdateType.SQLStatementList}
            };
            Updates.Add(28, stats28);

            Dictionary<string, UpdateType> stats29 = new Dictionary<string, UpdateType>
            {
                {"RegkasseZahlungen", UpdateType.SQLStatementList}
            };
            Updates.Add(29, stats29);

            Dictionary<string, UpdateType> stats30 = new Dictionary<string, UpdateType>
            {
                {"ProduktGruppeFarbe", UpdateType.SQLStatement}
            };
            Updates.Add(30, stats30);

            Dictionary<string, UpdateType> stats31 = new Dictionary<string, UpdateType>
            {
                {"UpdateMehrfachMwst", UpdateType.SQLStatementList}
            };
            Updates.Add(31, stats31);

            Dictionary<string, UpdateType> stats32 = new Dictionary<string, UpdateType>
            {
                {"MwstPosition", UpdateType.SQLStatementList}
            };
            Updates.Add(32, stats32);

            Dictionary<string, UpdateType> stats33= new Dictionary<string, UpdateType>
            {
                {"GutschriftenUndSonstiges", UpdateType.SQLStatementList}
            };
            Updates.Add(33, stats33);

            Dictionary<string, UpdateType> stats34= new Dictionary<string, UpdateType>
            {
                {"RegKassenAnpassungen", UpdateType.SQLStatementList}
            };
            Updates.Add(34, stats34);

            Dictionary<string, UpdateType> stats35= new Dictionary<string, UpdateType>
            {
                {"RegKasseJournalAnpassungen", UpdateType.SQLStatementList}
            };
            // A new version needs a key not used above, because Add rejects duplicates.
            Updates.Add(35, stats35);
        }
    }
}
