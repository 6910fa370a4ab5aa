/*
 * Returns a migration that moves cash-book data into the BuchhaltungKassenbuchKasse and
 * BuchhaltungKassenbuchEintrag tables. It creates the registers from the BuchhaltungKasse list
 * values and gives them zero defaults, removes those list values, copies the old
 * BuchhaltungKassenbuch rows with each Kasse name replaced by the new register ID, and finally
 * drops the old table.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV6
    {
        public static List<string> getSQLStatement(string targetPath)
        {

            // Order matters: the entry insert joins on register names, so the registers must exist
            // before it. The inner join copies only old rows whose Kasse name matches a register,
            // and the drop must come after the copy.
            return new List<string>()
            {
                //Anlegen der In Kassenbuch verwendeten Kassen basierend auf den historischen Einträgen ohne Kassennamen.
                "INSERT INTO BuchhaltungKassenbuchKasse ([Name]) SELECT [Val] FROM Lists WHERE [Section]='BuchhaltungKasse'",
                
                "UPDATE BuchhaltungKassenbuchKasse SET ResetStyle=0, Anfangssaldo=0 WHERE (ResetStyle Is Null OR  Anfangssaldo Is Null)",
               
                //Niemehr benötigt nach Migration
                "DELETE FROM Lists WHERE Section='BuchhaltungKasse'",
               
                //Migration
                "INSERT INTO BuchhaltungKassenbuchEintrag (Datum, Nummer, Kasse, Buchungstext, Bearbeiter, Einnahmen, Ausgaben, Umsatzsteuer) SELECT BuchhaltungKassenbuch.Datum, BuchhaltungKassenbuch.Nummer, BuchhaltungKassenbuchKasse.ID AS Kasse, BuchhaltungKassenbuch.Buchungstext, BuchhaltungKassenbuch.Bearbeiter, BuchhaltungKassenbuch.Einnahmen, BuchhaltungKassenbuch.Ausgaben, BuchhaltungKassenbuch.Umsatzsteuer FROM BuchhaltungKassenbuch INNER JOIN BuchhaltungKassenbuchKasse ON BuchhaltungKassenbuch.Kasse=BuchhaltungKassenbuchKasse.Name",

                //Nicht mehr benötigt nach Migration
                "DROP TABLE BuchhaltungKassenbuch",
            };
        }
    }
}
