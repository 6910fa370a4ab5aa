/*
 * Provides a static data-access layer over an Access database through the ACE OLE DB provider. It
 * builds connection strings, runs SQL in retry loops, and maps result rows onto model objects by
 * reflecting over their writable properties. Reads load a reader into a DataTable, then fill each
 * supported property through a per-type converter. Writes collect property names and values, and
 * SQL_insert_update chooses INSERT for an ID of zero or less and UPDATE otherwise, binding
 * positional @p parameters. Before each model write, a Setting row in section "Networkcheck" is
 * stamped with the current ticks, and Checksum reads that row back.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex.Common;
    using WelleNex.DbModel.TableDescription;
    using WelleNex.Einstellungen;
    using WelleNex.FileUtility;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Reflection;

    public static class DalBase
    {
        /// <summary>
        /// Per-type cache of the reflected column properties, keyed only by the model type and
        /// filled lazily by both GetProps and SicherheitsGetProps.
        /// </summary>
        public static readonly Dictionary<Type, PropertyInfo[]> Props = new Dictionary<Type, PropertyInfo[]>();
        /// <summary>
        /// A failing call is attempted six times in all: the counter runs from 0 to 5, and the
        /// exception is rethrown only when it reaches 5. There is no delay between attempts.
        /// </summary>
        private const int MaxConnectionRetries = 5;
        private const string CmdParameterPrefix = "@p";
        /// <summary>
        /// Column names are wrapped in brackets, so names that are reserved words or contain spaces
        /// still parse.
        /// </summary>
        private const string CmdColumnPrefix = "[";
        private const string CmdColumnPostfix = "]";
        private const string DbProvider = "Microsoft.ACE.OLEDB.12.0";

        #region Connections
        /// <summary>
        /// Each ConStrAdd holds one connection-string key. DatabaseConnectionString resets its
        /// value on every call, and an empty value drops the whole "key=value;" pair.
        /// </summary>
        private static readonly ConStrAdd Provider = new ConStrAdd("Provider", string.Empty);
        private static readonly ConStrAdd Datasource = new ConStrAdd("Data Source", string.Empty);
        private static readonly ConStrAdd Mode = new ConStrAdd("Mode", string.Empty);
        private static readonly ConStrAdd PersistSecurityInfo = new ConStrAdd("Persist Security Info", string.Empty);
        private static readonly ConStrAdd JetPassword = new ConStrAdd("Jet OLEDB:Database Password", string.Empty);
        private static readonly ConStrAdd JetGlobalBulkOps = new ConStrAdd("Jet OLEDB:Global Partial Bulk Ops", string.Empty);
        /// <summary>
        /// Computed once during type initialisation: Korri reorders the rows below, then CvBiToTxt
        /// turns them into text. It is sent as the Jet database password entry only when
        /// DatabaseConnectionString is called with mitpw true. Korri reads StartInitModel.Instance,
        /// so that instance is touched when DalBase is first initialised.
        /// </summary>
        public static string Isso = CvBiToTxt(new List<List<int>>
        {
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0},
            new List<int>{0, 1, 0, 1, 1, 0, 0, 0}
        });



        /// <summary>
        /// Sets every part and concatenates them in a fixed order, leaving out parts whose value is
        /// empty. With all defaults, only Provider and Data Source appear. Nullable flags go
        /// through bool.ToString, so true is written as "True" and null omits the key.
        /// </summary>
        public static string DatabaseConnectionString(string anderedatasource = null, DbMode modus = DbMode.KeineAngabe, bool mitpw = false, bool? securityinfo = null, bool? partbulkops = null)
        {
            Provider.SetVal(DbProvider);
            // A null or empty argument falls back to the configured main database path.
            Datasource.SetVal(string.IsNullOrEmpty(anderedatasource) ? DatabasePfad() : anderedatasource);
            // KeineAngabe maps to an empty string, so no Mode entry is written.
            Mode.SetVal(ErhalteModusString(modus));
            PersistSecurityInfo.SetVal(securityinfo == null ? string.Empty : securityinfo.ToString());
            JetPassword.SetVal(mitpw ? Isso : string.Empty);
            JetGlobalBulkOps.SetVal(partbulkops == null ? string.Empty : partbulkops.ToString());
            return $"{Provider}{Datasource}{Mode}{PersistSecurityInfo}{JetPassword}{JetGlobalBulkOps}";
        }

        /// <summary>
        /// Converts the enum to the provider's Mode text; ShareExclusive needs the space in "Share
        /// Exclusive". KeineAngabe, and any value not listed, yields an empty string, which removes
        /// the Mode entry.
        /// </summary>
        private static string ErhalteModusString(DbMode modus)
        {
            switch (modus)
            {
                case DbMode.Read:
                    return "Read";
                case DbMode.Write:
                    return "Write";
                case DbMode.ReadWrite:
                    return "ReadWrite";
                case DbMode.ShareExclusive:
                    return "Share Exclusive";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the main database path. If the path is unset or the file does not exist, it logs
        /// an error, calls StartInitModel.Instance.Beenden and returns an empty string, which
        /// leaves the connection string with no Data Source.
        /// </summary>
        private static string DatabasePfad()
        {
            if (string.IsNullOrEmpty(Paths.DatenbankMain.AbsoluterPfadIntern))
            {
                Logger.Error("Paths.Datenbank wurde nicht initiiert!");
                StartInitModel.Instance.Beenden();
                return string.Empty;
            }

            if (Paths.DatenbankMain.Existiert() == false)
            {
                Logger.Error($"Datenbank '{Paths.DatenbankMain.AbsoluterPfadIntern}' konnte nicht gefunden werden!");
                StartInitModel.Instance.Beenden();
                return string.Empty;
            }

            return Paths.DatenbankMain.AbsoluterPfadIntern;
        }

        /// <summary>
        /// Always returns an empty string, so appending the result to a statement adds nothing.
        /// </summary>
        public static string GetTopSql()
        {
            return string.Empty;
        }

        #endregion

        #region 'SELECT-Hilfsfunktionen'
        /// <summary>
        /// Each call creates a new, unopened connection using the default connection-string
        /// options: no Mode entry and no password.
        /// </summary>
        private static OleDbConnection Connection()
        {
            return new OleDbConnection(DatabaseConnectionString());
        }

        /// <summary>
        /// Returns a reader opened with CommandBehavior.CloseConnection, so closing or disposing
        /// the reader also closes conn. Any exception is swallowed and the attempt repeated; the
        /// sixth failure logs the SQL with its stack trace and rethrows.
        /// </summary>
        private static OleDbDataReader ExecuteReader(String sql, OleDbConnection conn)
        {
            int i = 0;
            while (true)
            {
                try
                {
                    // On a retry the connection may already be open from the failed attempt, and
                    // calling Open again on an open connection would throw.
                    if (conn.State != ConnectionState.Open) conn.Open();
                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    OleDbDataReader ret = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    return ret;
                }
                catch (Exception ex)
                {
                    if (i++ == MaxConnectionRetries)
                    {
                        Logger.Error("ExecuteReader Query: " + sql + " " + ex.StackTrace);
                        throw;
                    }
                }
            }
        }

        #endregion

        #region ' Update-, Insert- und Delete-Hilfsfunktionen'
        #region private
        /// <summary>
        /// Runs the retrying variant and discards the identity value it reports.
        /// </summary>
        private static void ExecuteNonQuery(String sql, object[] parameters)
        {
            int x;
            ExecuteNonQueryWithRetries(sql, parameters, out x);
        }

        /// <summary>
        /// Repeats ExecuteNonQuery until it succeeds or fails six times. After the last failure it
        /// rethrows, with one exception: an UPDATE on Setting whose parameters include
        /// "Networkcheck" is only logged as a warning and reports newId 0, so a failed stamp does
        /// not throw.
        /// </summary>
        private static void ExecuteNonQueryWithRetries(String sql, object[] parameters, out int newId)
        {
            int i = 0;
            while (true)
            {
                try
                {
                    ExecuteNonQuery(sql, parameters, out newId);
                }
                catch (Exception ex)
                {
                    if (i++ == MaxConnectionRetries)
                    {
                        // A case-sensitive substring test, so it matches any statement containing
                        // exactly "UPDATE Setting".
                        if (sql.Contains("UPDATE Setting")) // Verbindungsstatus = setting ist nicht so wichtig
                        {
                            bool networkstatusupdate = false;
                            // Each parameter is compared by its ToString text, so any parameter
                            // whose text is exactly "Networkcheck" counts.
                            foreach (var o in parameters)
                            {
                                if (o != null && o.ToString() == "Networkcheck")
                                {
                                    networkstatusupdate = true;
                                }
                            }

                            if (networkstatusupdate)
                            {
                                Logger.Warning("SQL: " + sql + ex.StackTrace);
                                newId = 0;
                                return;
                            }
                            else
                            {
                                Logger.Error("SQL: " + sql + ex.StackTrace);
                                throw;
                            }
                        }
                        else
                        {
                            Logger.Error("SQL: " + sql + ex.StackTrace);
                            throw;
                        }
                    }
                    // Only a failure reaches this continue; the break below runs after a
                    // successful execution.
                    continue;
                }
                break;
            }
        }

        private static void ExecuteNonQuery(String sql, object[] parameters, out int newId)
        {
            using (var conn = Connection())
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                if (parameters != null)
                {
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (parameters[i] == null)
                        {
                            // A null must become DBNull.Value for the provider to send SQL NULL.
                            parameters[i] = DBNull.Value;
                        }
                        else
                        {
                            if (parameters[i] is DateTime?)
                            {
                                parameters[i] = Convert.ToDateTime(parameters[i]);
                            }
                            if (parameters[i] is DateTime)
                            {
                                // Dates are sent as text formatted in
                                // CultureBindingHelper.CurrentCulture, and the provider parses
                                // that text back into a date.
                                parameters[i] = ((DateTime)parameters[i]).ToString(CultureBindingHelper.CurrentCulture);
                            }
                            if (parameters[i] is Decimal)
                            {
                                // Decimals are bound as double.
                                parameters[i] = Convert.ToDouble(parameters[i]);
                            }
                            if (parameters[i] is TimeSpan)
                            {
                                // TimeSpans are stored as total minutes, for example 1 h 30 min
                                // becomes 90.0. GetValueFromHash_TIMESPAN reverses this with
                                // FromMinutes.
                                parameters[i] = ((TimeSpan)parameters[i]).TotalMinutes;
                            }
                            if (parameters[i] is NumberString)
                            {
                                // NumberString is bound through its ToString text.
                                parameters[i] = parameters[i].ToString();
                            }
                            if (parameters[i] is int) //hier auch 17.09., sonst kann bspw die MZ nicht auf den Wert in der Datenbank geändert werden
                            {
                                parameters[i] = (int)parameters[i];
                            }
                        }
                        // The placeholder name is the prefix plus the array index, matching the
                        // @p{i} placeholders that SQL_insert and SQL_update generate.
                        cmd.Parameters.Add(new OleDbParameter(CmdParameterPrefix + i, parameters[i]));
                    }
                }
                cmd.ExecuteNonQuery();
                // A case-sensitive prefix test. Both ClearTable and SQL_delete produce statements
                // beginning with "DELETE", so they skip the identity query.
                if (sql.StartsWith("DELETE"))
                {
                    newId = 0;
                    return;
                }

                // @@IDENTITY is scoped to the connection, so it has to run on this same conn
                // before the using block closes it.
                OleDbCommand identityCommand = new OleDbCommand("SELECT @@IDENTITY", conn);

                object identity = identityCommand.ExecuteScalar();
                if (identity != null && identity != DBNull.Value)
                {
                    newId = Convert.ToInt32(identity);
                }
                else
                {
                    newId = 0;
                }
            }
        }
        #endregion

        #region public
        /// <summary>
        /// Returns the first column of the first row, null when there are no rows, and DBNull when
        /// the value is NULL. Any failure, including a missing table or column, also returns null
        /// and is not logged.
        /// </summary>
        public static object SQL_get_scalar(String selectStatement)
        {
            using (var conn = Connection())
            {
                try
                {
                    conn.Open();
                    OleDbCommand cmd = new OleDbCommand(selectStatement, conn);

                    object value = cmd.ExecuteScalar();
                    return value;
                }
                catch (Exception)
                {
                    //hier wird keine Fehlermeldung geloggt, da für Felder die noch nicht in der Datenbank vorhanden sind, versucht werden kann Daten zu holen.
                    return null;
                }
            }



        }

        /// <summary>
        /// A null or DBNull result becomes 0; any other value goes through Convert.ToInt64 and then
        /// a cast to int.
        /// </summary>
        public static int SQL_get_int(String selectStatement)
        {
            var obj = SQL_get_scalar(selectStatement);
            if (obj != null && obj != DBNull.Value)
            {
                return (int)Convert.ToInt64(obj);
            }
            return 0;
        }

        /// <summary>
        /// A missing or NULL value gives an empty NumberString rather than null.
        /// </summary>
        public static NumberString SQL_get_numberstring(String selectStatement)
        {
            var obj = SQL_get_scalar(selectStatement);
            if (obj != null && obj != DBNull.Value)
            {
                return new NumberString(obj.ToString());
            }
            return new NumberString(string.Empty);
        }

        /// <summary>
        /// A missing or NULL value gives 0.
        /// </summary>
        public static decimal SQL_get_decimal(String selectStatement)
        {
            var obj = SQL_get_scalar(selectStatement);
            if (obj != null && obj != DBNull.Value)
            {
                return Convert.ToDecimal(obj);
            }

            return 0;
        }
        #endregion
        #endregion

        #region 'internal-Hilfsfunktionen'

        /// <summary>
        /// Chooses the converter by exact property type. An unlisted type, or a conversion that
        /// throws (logged at debug level), yields null. For int? the DBNull check comes first, so
        /// NULL stays null instead of becoming 0.
        /// </summary>
        private static object GetValue(object data, PropertyInfo entry)
        {
            try
            {
                if (entry.PropertyType == typeof(string)) { return GetValueFromHash_STRING(data); }
                if (entry.PropertyType == typeof(DateTime?)) { return GetValueFromHash_DATETIME(data); }
                if (entry.PropertyType == typeof(TimeSpan)) { return GetValueFromHash_TIMESPAN(data); }
                if (entry.PropertyType == typeof(int)) { return GetValueFromHash_INT(data); }
                if (entry.PropertyType == typeof(int?)) { return data == DBNull.Value ? (int?)null : GetValueFromHash_INT(data); }
                if (entry.PropertyType == typeof(decimal)) { return GetValueFromHash_DECIMAL(data); }
                if (entry.PropertyType == typeof(bool)) { return GetValueFromHash_BOOL(data); }
                if (entry.PropertyType == typeof(NumberString)) { return GetValueFromHash_NUMBERTSTRING(data); }
            }
            catch (Exception exc)
            {
                Logger.Debug(exc.ToString());
            }
            return null;
        }

        /// <summary>
        /// Exact type match only; decimal? is accepted by SicherheitsDbSuppType but not by this
        /// list.
        /// </summary>
        public static bool IsDataBaseSupportedType(Type t)
        {

            var suptypes = new[]
            {
                typeof(string), 
                typeof(DateTime?),
                typeof(TimeSpan), 
                typeof(int), 
                typeof(decimal), 
                typeof(bool),
                typeof(NumberString),
                typeof(int?)
            };
            return suptypes.Contains(t);
        }

        /// <summary>
        /// Removes every row of the table through the retrying ExecuteNonQuery, without the version
        /// check that SQL_delete performs. The table name is inserted as given.
        /// </summary>
        public static void ClearTable(String tablename)
        {
            ExecuteNonQuery("DELETE * FROM " + tablename, null);
        }

        /// <summary>
        /// Returns the cached array when one exists. Otherwise it keeps public properties that have
        /// a supported type, are writable and are not named _DELETE; for types assignable to
        /// Dokument it also drops Schlusstext, Vortext and ZahlungsBedingungen.
        /// </summary>
        private static PropertyInfo[] GetProps<T>()
        {
            var type = typeof(T);

            if (Props.ContainsKey(type))
            {
                return Props[type];
            }

            var x = type.GetProperties().Where(prop => IsDataBaseSupportedType(prop.PropertyType) && prop.Name != "_DELETE" && prop.CanWrite &&
                !(typeof(TableDescription.Dokument).IsAssignableFrom(typeof(T)) && (prop.Name == "Schlusstext" || prop.Name == "Vortext" || prop.Name == "ZahlungsBedingungen") )).ToArray();
            // Dictionary.Add throws if the key already exists, for example when another caller
            // added it in between. The error is only logged, and the cached entry is returned.
            try
            {
                Props.Add(type, x);
            }
            catch (Exception exc)
            {
                Logger.Information("PROPSFEHLER: " + x + " - Fehler: " + exc);
            }

            return Props[type];
        }

        #endregion

        /// <summary>
        /// The same list as IsDataBaseSupportedType, extended with decimal?.
        /// </summary>
        public static bool SicherheitsDbSuppType(Type t)
        {
            var suptypes = new[]
            {
                typeof(string), 
                typeof(DateTime?),
                typeof(TimeSpan), 
                typeof(int), 
                typeof(decimal), 
                typeof(decimal?),
                typeof(bool),
                typeof(NumberString),
                typeof(int?)
            };
            return suptypes.Contains(t);
        }

        /// <summary>
        /// Uses the same filter as GetProps, written with the negation distributed, and accepts
        /// decimal? as well. Results are stored in the same Props cache.
        /// </summary>
        public static PropertyInfo[] SicherheitsGetProps<T>()
        {
            var type = typeof(T);

            if (Props.ContainsKey(type))
            {
                return Props[type];
            }

            var x = type.GetProperties().Where(prop => SicherheitsDbSuppType(prop.PropertyType) && prop.Name != "_DELETE" && prop.CanWrite &&
                (!typeof(TableDescription.Dokument).IsAssignableFrom(typeof(T)) || (prop.Name != "Schlusstext" && prop.Name != "Vortext" && prop.Name != "ZahlungsBedingungen"))).ToArray();
            try
            {
                Props.Add(type, x);
            }
            catch (Exception exc)
            {
                Logger.Information("PROPSFEHLER: " + x + " - Fehler: " + exc);
            }

            return Props[type];
        }

        #region Sicherheitskopie
        /// <summary>
        /// Same mapping as GetValue, with an added decimal? branch that keeps NULL as null instead
        /// of 0.
        /// </summary>
        private static object GetSicherheitsValue(object data, PropertyInfo entry)
        {
            try
            {
                if (entry.PropertyType == typeof(string)) { return GetValueFromHash_STRING(data); }
                if (entry.PropertyType == typeof(DateTime?)) { return GetValueFromHash_DATETIME(data); }
                if (entry.PropertyType == typeof(TimeSpan)) { return GetValueFromHash_TIMESPAN(data); }
                if (entry.PropertyType == typeof(int)) { return GetValueFromHash_INT(data); }
                if (entry.PropertyType == typeof(int?)) { return data == DBNull.Value ? (int?)null : GetValueFromHash_INT(data); }
                if (entry.PropertyType == typeof(decimal)) { return GetValueFromHash_DECIMAL(data); }
                if (entry.PropertyType == typeof(decimal?)) { return GetValueFromHash_DECIMALNULL(data); }
                if (entry.PropertyType == typeof(bool)) { return GetValueFromHash_BOOL(data); }
                if (entry.PropertyType == typeof(NumberString)) { return GetValueFromHash_NUMBERTSTRING(data); }
            }
            catch (Exception exc)
            {
                Logger.Debug(exc.ToString());
            }
            return null;
        }

        /// <summary>
        /// Follows the flow of UpdateInsertDelete using SicherheitsGetProps. There is no _DELETE
        /// handling, so it always inserts or updates.
        /// </summary>
        public static int SicherheitsUpdateInsert<T>(string tabname, T element, bool nichtpruefen = false) where T : DbModelBasis
        {
            if (nichtpruefen == false)
            {
                // Finds or creates the Networkcheck row for this table and sets its value to the
                // current tick count; Checksum reads that value.
                var setting = Setting.Get().FirstOrDefault(x => x.Key == tabname && x.Section == "Networkcheck") ??
                              new TableDescription.Setting { Key = tabname, Section = "Networkcheck" };
                setting.Val = DateTime.Now.Ticks.ToString(CultureBindingHelper.CurrentCulture);
                Setting.UpdateInsertDelete(setting, true);
            }
            var datas = new
            {
                Columns = new List<string>(),
                Values = new List<object>()
            };
            var props = SicherheitsGetProps<T>();
            // ID is left out of the column list because SQL_insert_update uses it to choose
            // between insert and update and as the WHERE key.
            foreach (var prop in props.Where(prop => prop.Name != "ID")) // ID ist nicht required; null kann erlaubt sein
            {
                datas.Columns.Add(prop.Name);
                datas.Values.Add(prop.GetValue(element));
            }
            int newId;
            SQL_insert_update(tabname, element.ID, datas.Columns.ToArray(), datas.Values.ToArray(), out newId);
            // After an insert this is the new autonumber; after an update it is the existing ID.
            element.SetIdWithoutPropertyChanging(newId);
            return newId;
        }

        /// <summary>
        /// Reads without the retry loop. It loads all rows into a DataTable and fills a new T for
        /// each row. A missing column or a failed SetValue is logged at debug level and leaves that
        /// property at its default.
        /// </summary>
        public static List<T> SicherheitsSelect<T>(string select) where T : DbModelBasis, new()
        {
            using (OleDbConnection conn = Connection())
            {
                var list = new List<T>();
                var descEntryValues = SicherheitsGetProps<T>();
                conn.Open();
                using (var reader = new OleDbCommand(select, conn).ExecuteReader(CommandBehavior.CloseConnection))
                {
                    if (reader == null)
                    {
                        return list;
                    }

                    DataTable sqlResult = new DataTable();
                    sqlResult.Load(reader);
                    foreach (DataRow res in sqlResult.Rows)
                    {
                        var x = new T();
                        foreach (PropertyInfo entry in descEntryValues)
                        {
                            try
                            {
                                object val = GetSicherheitsValue(res[entry.Name], entry);

                                entry.SetValue(x, val);
                            }
                            catch (Exception exc)
                            {
                                Logger.Debug(exc.ToString());
                            }
                        }
                        list.Add(x);
                    }
                }
                return list;
            }
        }
        #endregion

        #region Update , Delete Insert
        /// <summary>
        /// Main write path. Unless dontCheck is true, it first stamps the table's Networkcheck
        /// setting. An element flagged _DELETE is deleted by its ID and 0 is returned; any other
        /// element is inserted or updated, receives the resulting ID and that ID is returned.
        /// </summary>
        public static int UpdateInsertDelete<T>(string tableName, T element, bool dontCheck = false) where T : DbModelBase //mit Netzwerkcheck
        {
            if (dontCheck == false)
            {
                var setting = Setting.Get().FirstOrDefault(setting1 => setting1.Key == tableName && setting1.Section == "Networkcheck") ??
                              new TableDescription.Setting { Key = tableName, Section = "Networkcheck" };
                setting.Val = DateTime.Now.Ticks.ToString(CultureBindingHelper.CurrentCulture);
                Setting.UpdateInsertDelete(setting, true);
            }
            var datas = new
            {
                Columns = new List<string>(),
                Values = new List<object>()
            };
            var props = GetProps<T>();
            foreach (var prop in props.Where(prop => prop.Name != "ID")) // ID ist nicht required; null kann erlaubt sein
            {
                datas.Columns.Add(prop.Name);
                datas.Values.Add(prop.GetValue(element));
            }

            if (element._DELETE)
            {
                int id = element.ID;

                // The WHERE text is built from the integer ID, for example "ID = 42".
                SQL_delete(tableName, "ID = " + id);
                return 0;
            }

            int newId;
            SQL_insert_update(tableName, element.ID, datas.Columns.ToArray(), datas.Values.ToArray(), out newId);
            element.SetIdWithoutPropertyChanging(newId);
            return newId;
        }

        /// <summary>
        /// Same mapping as SicherheitsSelect, but reads through the retrying ExecuteReader and uses
        /// GetProps and GetValue. A column absent from the result makes the DataRow indexer throw;
        /// the exception is caught and logged, and the property keeps its default.
        /// </summary>
        public static List<T> SQL_select<T>(String selectStatement) where T : DbModelBase, new()
        {
            using (OleDbConnection conn = Connection())
            {
                var list = new List<T>();
                var descEntryValues = GetProps<T>();
                using (var reader = ExecuteReader(selectStatement, conn))
                {
                    DataTable sqlResult = new DataTable();
                    sqlResult.Load(reader);
                    foreach (DataRow res in sqlResult.Rows)
                    {
                        var x = new T();
                        foreach (PropertyInfo entry in descEntryValues)
                        {
                            try
                            {
                                entry.SetValue(x, GetValue(res[entry.Name], entry));
                            }
                            catch (Exception exc)
                            {
                                Logger.Debug(exc.StackTrace);
                            }
                        }
                        list.Add(x);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a disconnected DataTable. Closing the reader also closes conn through
        /// CloseConnection.
        /// </summary>
        public static DataTable SQL_select_DataTable(String selectStatement)
        {
            using (OleDbConnection conn = Connection())
            {
                DataTable sqlResult = new DataTable();

                var reader = ExecuteReader(selectStatement, conn);

                sqlResult.Load(reader);
                reader.Close();
                return sqlResult;
            }
        }

        private static void SQL_insert(String table, String[] columns, object[] bindParams, out int newId)
        {
            if (columns.Length != bindParams.Length)
                throw new Exception("DAL.base - SQL_insert - columns.length <> bind_params.length");

            String columnsString = "";
            String valuesString = "";

            for (int i = 0; i < columns.Length; i++)
            {
                columnsString += (columnsString == "" ? "" : ", ") + CmdColumnPrefix + columns[i] + CmdColumnPostfix;
                valuesString += (valuesString == "" ? "" : ", ") + CmdParameterPrefix + i;
            }

            var sql = "INSERT INTO " + table + " ( " + columnsString + " ) VALUES ( " + valuesString + " )";

            try
            {
                ExecuteNonQueryWithRetries(sql, bindParams, out newId);
            }
            catch (Exception ex)
            {
                Logger.Error("Query:" + sql + ex.StackTrace);
                throw;
            }
        }

        public static void SQL_update(String table, int id, String[] columns, object[] bindParams)
        {
            object[] newBindParams = new object[bindParams.Length + 1];

            if (columns.Length != bindParams.Length)
                throw new Exception("DAL.base - SQL_update - columns.length <> bind_params.length");

            for (int i = 0; i < bindParams.Length; i++)
            {
                newBindParams[i] = bindParams[i];
            }
            newBindParams[bindParams.Length] = id;

            String setData = "";
            for (int i = 0; i < columns.Length; i++)
            {
                setData += (setData == "" ? "" : ", ") + CmdColumnPrefix + columns[i] + CmdColumnPostfix + " = " + CmdParameterPrefix + i;
            }

            String sql = "UPDATE " + table + " SET " + setData + " WHERE ID = " + CmdParameterPrefix + columns.Length;

            ExecuteNonQuery(sql, newBindParams);
        }

        /// <summary>
        /// In network mode, refuses to delete when the stored database version is higher than the
        /// program's CurrentDbVersion. The where text is inserted as given.
        /// </summary>
        private static void SQL_delete(String table, String where)
        {
            int iversion;
            // If DbVersion does not parse as an int, the guard does not fire.
            if (Settings.Instance.IstNetzwerkModus && int.TryParse(Settings.Instance.DbVersion, out iversion) && iversion > DBUpdate.DbUpdateInfo.CurrentDbVersion)
            {
                throw new Exception("Die aktuelle Programmversion ist zu niedrig. Update ist notwendig!");
            }
            ExecuteNonQuery("DELETE FROM " + table + " WHERE " + where, null);
        }

        public static void SQL_insert_update(String table, int id, String[] columns, object[] bindParams, out int newId)
        {
            int iversion;
            if (Settings.Instance.IstNetzwerkModus && int.TryParse(Settings.Instance.DbVersion, out iversion) && iversion > DBUpdate.DbUpdateInfo.CurrentDbVersion)
            {
                throw new Exception("Die aktuelle Programmversion ist zu niedrig. Update ist notwendig!");
            }
            if (id <= 0)
            {
                SQL_insert(table, columns, bindParams, out newId);
                return;
            }
            newId = id;
            SQL_update(table, id, columns, bindParams);
        }

        /// <summary>
        /// Each GetValueFromHash converter maps DBNull to a fixed default; for strings that default
        /// is the empty string.
        /// </summary>
        public static string GetValueFromHash_STRING(object hData)
        {
            if (hData == DBNull.Value)
            {
                return string.Empty;
            }
            return hData.ToString();
        }

        public static decimal GetValueFromHash_DECIMAL(object hData)
        {
            if (hData == DBNull.Value)
            {
                return 0.0m;
            }
            return Convert.ToDecimal(hData);
        }

        /// <summary>
        /// Unlike GetValueFromHash_DECIMAL, NULL stays null here instead of becoming 0.
        /// </summary>
        public static decimal? GetValueFromHash_DECIMALNULL(object hData)
        {
            return hData == DBNull.Value ? (decimal?) null : Convert.ToDecimal(hData);
        }

        public static int GetValueFromHash_INT(object hData)
        {
            if (hData == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt32(hData);
        }

        /// <summary>
        /// NULL becomes a null DateTime?, and any other value goes through Convert.ToDateTime.
        /// </summary>
        public static DateTime? GetValueFromHash_DATETIME(object hData)
        {
            return hData == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(hData);
        }

        /// <summary>
        /// The inverse of the minutes conversion on write: 90.0 becomes 1 h 30 min, and NULL
        /// becomes a zero TimeSpan.
        /// </summary>
        public static TimeSpan GetValueFromHash_TIMESPAN(object hData)
        {

            if (hData == DBNull.Value)
            {
                return new TimeSpan();
            }
            return TimeSpan.FromMinutes(Convert.ToDouble(hData));
        }

        public static NumberString GetValueFromHash_NUMBERTSTRING(object hData)
        {

            if (hData == DBNull.Value)
            {
                return new NumberString(String.Empty);
            }
            return new NumberString(hData.ToString());
        }

        public static bool GetValueFromHash_BOOL(object hData)
        {
            // NULL reads as false; any other value goes through Convert.ToBoolean, which treats a
            // nonzero number as true.
            return hData != DBNull.Value && (Convert.ToBoolean(hData));
        }

        #endregion

        /// <summary>
        /// Reads the tick value stamped for the table in section Networkcheck, doubling single
        /// quotes in the name. A missing row gives "0", hence 0. A DBNull value or unparseable text
        /// makes Convert.ToInt64 throw, and the catch also returns 0.
        /// </summary>
        public static long Checksum(string tableName)
        {
            try
            {
                var l = Convert.ToInt64(SQL_get_scalar("Select [Val] from Setting WHERE [Section] = 'Networkcheck' AND [Key] = '" + tableName.Replace("'", "''") + "'") ?? "0");
                return l;
            }
            catch
            {
                return 0;
            }
        }

        #region crypting

        /// <summary>
        /// Reads each inner list as bits, most significant first, through Aggregate(a * 2 + b); for
        /// example {1, 0, 1} gives 5. Each number becomes one char. An empty inner list would make
        /// Aggregate throw.
        /// </summary>
        private static string CvBiToTxt(List<List<int>> seq)
        {
            return new string(Korri(seq).Select(s => (char)s.Aggregate((a, b) => a * 2 + b)).ToArray());
        }

        /// <summary>
        /// Reorders the caller's list in place: the last row moves to the front,
        /// StartInitModel.Instance.DlZus is inserted at index 5, and the first row moves to the
        /// end. Thirteen rows become fourteen. Insert(5) needs at least six rows in the input.
        /// </summary>
        private static List<List<int>> Korri(List<List<int>> seq)
        {
            var first = seq.First();
            var last = seq.Last();
            seq.RemoveAt(0);
            seq.RemoveAt(seq.Count - 1);
            seq.Insert(0, last);
            seq.Insert(5, StartInitModel.Instance.DlZus);
            seq.Add(first);
            return seq;
        }
        #endregion

        /// <summary>
        /// KeineAngabe means no Mode entry in the connection string.
        /// </summary>
        public enum DbMode
        {
            KeineAngabe,
            Read,
            Write,
            ReadWrite,
            ShareExclusive,
        }

        /// <summary>
        /// One key of the connection string. ToString yields "Key=Val;" when Val is non-empty and
        /// an empty string otherwise, which is how DatabaseConnectionString leaves out unused
        /// options.
        /// </summary>
        private class ConStrAdd
        {
            private const string FormStr = "{0}={1};";

            public ConStrAdd(string key, string val)
            {
                Key = key;
                Val = val;
            }

            public void SetVal(string val)
            {
                Val = val;
            }

            private string Key { get; set; }
            private string Val { get; set; }

            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Val)) return string.Format(FormStr, Key, Val);

                return string.Empty;
            }
        }
    }
}
