/*
 * Returns ten statements. Nine change an existing column to TEXT(255) across Customer, Product,
 * List, KassenbuchKasse, KassenbuchEintrag, FibuUebertragung and Mehrwertsteuer, and the last adds
 * Buchhaltungskonto to Payment with the same type.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListAnweisungenV24
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            // ALTER only works on columns that already exist, so each named table must already
            // hold its column. SQLStatementListMwstPositionV32 drops the three Mehrwertsteuer
            // columns changed here.
            return new List<string>()
            {

                "ALTER TABLE Customer ALTER Column Buchhaltungskonto TEXT(255)",
                "ALTER TABLE Product ALTER Column Buchhaltungskonto TEXT(255)",
                "ALTER TABLE List ALTER Column Buchhaltungskonto TEXT(255)",
                "ALTER TABLE KassenbuchKasse ALTER Column Buchhaltungskonto TEXT(255)",
                "ALTER TABLE KassenbuchEintrag ALTER Column Buchhaltungskonto TEXT(255)",
                "ALTER TABLE FibuUebertragung ALTER Column ID_Transfer TEXT(255)",
                "ALTER TABLE Mehrwertsteuer ALTER Column Vorsteuerkonto TEXT(255)",
                "ALTER TABLE Mehrwertsteuer ALTER Column Umsatzsteuerkonto TEXT(255)",
                "ALTER TABLE Mehrwertsteuer ALTER Column UmsatzsteuerID TEXT(255)",
                "ALTER TABLE Payment ADD Column Buchhaltungskonto TEXT(255)"
            };
        }
    }
}
