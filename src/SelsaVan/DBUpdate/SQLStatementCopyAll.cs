// WelleNex.DbModel/DBUpdate/SQLStatementCopyAll.cs

namespace SelsaVan.DBUpdate
{
    /// <summary>
    /// Builds SQL text that copies rows from a table in another database file, named in the IN
    /// clause, into a table of the connected database.
    /// </summary>
    internal class SQLStatementCopyAll
    {
        /// <summary>
        /// Uses the same name on both sides. For example, Products gives INSERT INTO Products
        /// SELECT * FROM Products IN followed by the quoted path.
        /// </summary>
        public static string getCopyStatement(string tablename, string targetPath)
        {
            return getSQLStatement(tablename, tablename, targetPath);
        }

        /// <summary>
        /// SELECT * requires the old table's columns to match the new table's columns in count and
        /// order.
        /// </summary>
        public static string getSQLStatement(string tablenameOld, string tablenameNew, string targetPath)
        {
            return "INSERT INTO " + tablenameNew + " SELECT * FROM " + tablenameOld + " IN '" + EscapeLiteral(targetPath) + "'";
        }
        
        /// <summary>
        /// The two column lists are inserted as given and must pair up position by position.
        /// </summary>
        public static string getRenameStatement(string columnNamesOld, string columnNamesNew, string tablenameOld, 
            string tablenameNew, string targetPath)
        {
            return "INSERT INTO " + tablenameNew + " (" + columnNamesNew + ") SELECT " + columnNamesOld + " FROM " +
                tablenameOld + " IN '" + EscapeLiteral(targetPath) + "'";
        }

        /// <summary>
        /// Doubles single quotes so a path containing one stays inside the quoted literal; null
        /// becomes empty. Table and column names are not escaped.
        /// </summary>
        static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
