// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. The data lives in a SQLite file instead. This file turns the Access SQL that WelleNex sends into
// SQLite SQL at execution time: a short ordered list of rewrites and a few special cases (CREATE TABLE and
// ALTER TABLE forms, UPDATE ... INNER JOIN, other database with IN 'file'), not a general Access parser.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>What one Access statement becomes: SQLite statements run in order.</summary>
	internal sealed class SqlPlan
	{
		internal readonly List<string> Statements = new List<string>();
		/// <summary>Index of the statement that takes the parameters and gives the result.</summary>
		internal int Main;
		/// <summary>Run at the end whatever happened (DETACH), or null.</summary>
		internal string Cleanup;
		/// <summary>Run all statements inside one savepoint (table rebuilds).</summary>
		internal bool Atomic;
		/// <summary>Declared type of the column each parameter placeholder meets, null when not known.</summary>
		internal readonly List<string> ParameterTargets = new List<string>();
	}

	internal static class AccessSql
	{
		private const RegexOptions Ic = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
		private const RegexOptions IcS = Ic | RegexOptions.Singleline;
		private const string Name = @"(\[[^\]]+\]|\w+)";
		private const string OtherDatabase = "__oledb_andere";
		private const string RebuildTable = "__oledb_umbau";

		/// <summary>
		/// Splits "ALTER TABLE t ADD [COLUMN] a t1, b t2" into one ALTER TABLE per column; every other
		/// statement comes back alone. (Each part is translated when it runs: a later one may rebuild the
		/// table that an earlier one changed.)
		/// </summary>
		internal static List<string> Split(string accessSql)
		{
			var literals = new List<string>();
			var masked = Mask(accessSql, literals);
			var m = Regex.Match(masked, @"^\s*ALTER\s+TABLE\s+" + Name + @"\s+ADD\s+(?:COLUMN\s+)?(.*?)\s*;?\s*$", IcS);
			if (!m.Success) return new List<string> { accessSql };
			return SplitTopLevel(m.Groups[2].Value)
				.Select(item => Unmask("ALTER TABLE " + m.Groups[1].Value + " ADD COLUMN " + item.Trim(), literals))
				.ToList();
		}

		internal static SqlPlan Translate(string accessSql, SqliteConnection conn, SqliteTransaction tx)
		{
			var literals = new List<string>();
			var s = Mask(accessSql ?? string.Empty, literals);
			var plan = new SqlPlan();

			if (Regex.IsMatch(s, @"^\s*CREATE\s+TABLE\b", Ic))
			{
				plan.Statements.Add(Unmask(CreateTable(s), literals));
				return plan;
			}

			var alter = Regex.Match(s, @"^\s*ALTER\s+TABLE\s+" + Name + @"\s+(ADD|ALTER|DROP)\s+(?:COLUMN\s+)?(.*?)\s*;?\s*$", IcS);
			if (alter.Success)
			{
				AlterTable(plan, Bare(alter.Groups[1].Value), alter.Groups[2].Value.ToUpperInvariant(), alter.Groups[3].Value, literals, conn, tx);
				return plan;
			}

			// DML, ordered rewrites.
			s = Regex.Replace(s, @"\bDELETE\s+\*\s+FROM\b", "DELETE FROM", Ic);
			s = Regex.Replace(s, @"\bSELECT\s+@@IDENTITY\b", "SELECT last_insert_rowid()", Ic);
			s = Regex.Replace(s, @"#([^#\r\n]+)#", d => DateLiteral(d, literals));
			// Access joins text with + ; where a + stands beside a text literal it is a join of text.
			s = Regex.Replace(s, "(\u0002)\\s*\\+", "$1 ||");
			s = Regex.Replace(s, "\\+\\s*(\u0001)", "|| $1");
			// Access's / always divides as floating point; SQLite's divides whole numbers as whole numbers.
			s = Regex.Replace(s, @"\[[^\]]*\]|/", d => d.Value == "/" ? "* 1.0 /" : d.Value);

			var top = Regex.Match(s, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", Ic);
			if (top.Success)
			{
				var rest = s.Substring(top.Length).TrimEnd();
				var semicolon = rest.EndsWith(";", StringComparison.Ordinal);
				if (semicolon) rest = rest.Substring(0, rest.Length - 1);
				s = top.Groups[1].Value + rest + " LIMIT " + top.Groups[2].Value + (semicolon ? ";" : string.Empty);
			}

			var other = Regex.Match(s, @"(\bFROM\s+)" + Name + "\\s+IN\\s+(\u0001\\d+\u0002)", Ic);
			if (other.Success)
			{
				plan.Statements.Add(Unmask("ATTACH DATABASE " + other.Groups[3].Value + " AS " + OtherDatabase, literals));
				plan.Cleanup = "DETACH DATABASE " + OtherDatabase;
				s = s.Substring(0, other.Index) + other.Groups[1].Value + OtherDatabase + "." + other.Groups[2].Value
					+ s.Substring(other.Index + other.Length);
			}

			var join = Regex.Match(s, @"^\s*UPDATE\s+" + Name + @"\s+INNER\s+JOIN\s+" + Name + @"\s+ON\s+(.+?)\s+SET\s+(.+?)(?:\s+WHERE\s+(.+?))?\s*;?\s*$", IcS);
			if (join.Success)
			{
				s = "UPDATE " + join.Groups[1].Value + " SET " + join.Groups[4].Value + " FROM " + join.Groups[2].Value
					+ " WHERE (" + join.Groups[3].Value + ")" + (join.Groups[5].Success ? " AND (" + join.Groups[5].Value + ")" : string.Empty);
			}
			s = UnqualifySetTargets(s);

			ParameterTargets(s, plan, conn, tx);
			var k = 0;
			s = Regex.Replace(s, @"\[[^\]]*\]|@\w+|\?", p => p.Value[0] == '[' ? p.Value : "@__" + (k++).ToString(CultureInfo.InvariantCulture));
			s = Regex.Replace(s, @"\bNOW\s*\(\s*\)", AccessValues.NowExpression, Ic);

			plan.Main = plan.Statements.Count;
			plan.Statements.Add(Unmask(s, literals));
			return plan;
		}

		#region DDL
		private static string CreateTable(string s)
		{
			var m = Regex.Match(s, @"^\s*CREATE\s+TABLE\s+" + Name + @"\s*\((.*)\)\s*;?\s*$", IcS);
			if (!m.Success) return s;
			var items = SplitTopLevel(m.Groups[2].Value);
			string counter = null;
			var result = new List<string>();
			foreach (var item in items)
			{
				if (IsConstraint(item)) continue;
				bool rebuild, isCounter;
				result.Add(ColumnDefinition(item, out rebuild, out isCounter));
				if (isCounter) counter = ColumnName(item);
			}
			foreach (var item in items.Where(IsConstraint))
			{
				// "PRIMARY KEY (ID)" of the counter column: the column is the key already.
				var pk = Regex.Match(item, @"^\s*(?:CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\(\s*([^)]*?)\s*\)\s*$", Ic);
				if (pk.Success && counter != null && string.Equals(Bare(pk.Groups[1].Value), counter, StringComparison.OrdinalIgnoreCase)) continue;
				result.Add(item.Trim());
			}
			return "CREATE TABLE " + m.Groups[1].Value + " (" + string.Join(", ", result) + ")";
		}

		/// <summary>
		/// One Access column definition as SQLite: COUNTER/AUTOINCREMENT becomes the INTEGER PRIMARY KEY
		/// AUTOINCREMENT, MEMO becomes LONGTEXT (text affinity), text compares without case as in Access,
		/// Yes/No defaults become 1/0 (and 0 where none is given: an Access Yes/No field is never Null),
		/// DEFAULT NOW() becomes the local time. Other declared Access types stay as they are.
		/// </summary>
		private static string ColumnDefinition(string item, out bool needsRebuild, out bool isCounter)
		{
			needsRebuild = false;
			isCounter = false;
			var m = Regex.Match(item, @"^\s*" + Name + @"\s*(.*?)\s*$", RegexOptions.Singleline);
			var name = m.Groups[1].Value;
			var rest = m.Groups[2].Value;
			var t = Regex.Match(rest, @"^(?!(?:NOT|NULL|DEFAULT|PRIMARY|CONSTRAINT|UNIQUE|REFERENCES|CHECK)\b)([A-Za-z]+)(\s*\(\s*\d+\s*(?:,\s*\d+\s*)?\))?", Ic);
			var type = t.Success ? t.Value : string.Empty;
			var word = t.Success ? t.Groups[1].Value.ToUpperInvariant() : string.Empty;
			var tail = rest.Substring(type.Length);
			if (word == "COUNTER" || word == "AUTOINCREMENT")
			{
				isCounter = true;
				return name + " INTEGER PRIMARY KEY AUTOINCREMENT";
			}
			if (word == "MEMO") type = "LONGTEXT";
			var clr = AccessValues.TypeOfDeclared(type);
			if (Regex.IsMatch(tail, @"\bDEFAULT\s+NOW\s*\(\s*\)", Ic))
			{
				tail = Regex.Replace(tail, @"\bDEFAULT\s+NOW\s*\(\s*\)", "DEFAULT (" + AccessValues.NowExpression + ")", Ic);
				needsRebuild = true;
			}
			if (clr == typeof(bool))
			{
				tail = Regex.Replace(tail, @"\bDEFAULT\s+(TRUE|YES|ON)\b", "DEFAULT 1", Ic);
				tail = Regex.Replace(tail, @"\bDEFAULT\s+(FALSE|NO|OFF)\b", "DEFAULT 0", Ic);
				if (!Regex.IsMatch(tail, @"\bDEFAULT\b", Ic)) tail += " DEFAULT 0";
			}
			if (clr == typeof(string)) tail += " COLLATE NOCASE";
			if (Regex.IsMatch(tail, @"\bNOT\s+NULL\b", Ic) && !Regex.IsMatch(tail, @"\bDEFAULT\b", Ic)) needsRebuild = true;
			return Regex.Replace((name + " " + type + " " + tail.Trim()).Trim(), @"\s{2,}", " ");
		}

		private static void AlterTable(SqlPlan plan, string table, string verb, string rest, List<string> literals, SqliteConnection conn, SqliteTransaction tx)
		{
			if (verb == "DROP")
			{
				plan.Statements.Add(Unmask("ALTER TABLE [" + table + "] DROP COLUMN " + rest, literals));
				return;
			}
			bool rebuild, isCounter;
			var definition = Unmask(ColumnDefinition(rest, out rebuild, out isCounter), literals);
			if (verb == "ADD" && !rebuild)
			{
				plan.Statements.Add("ALTER TABLE [" + table + "] ADD COLUMN " + definition);
				return;
			}
			// SQLite cannot change a column's type, nor add a column whose default is not constant or that is
			// NOT NULL without a default: build the table anew with the changed column list and copy the rows.
			var column = ColumnName(rest);
			Rebuild(plan, table, conn, tx, items =>
			{
				if (verb == "ADD")
				{
					var at = items.FindIndex(IsConstraint);
					items.Insert(at < 0 ? items.Count : at, definition);
					return;
				}
				var index = items.FindIndex(i => !IsConstraint(i) && string.Equals(ColumnName(i), column, StringComparison.OrdinalIgnoreCase));
				if (index < 0) throw new InvalidOperationException("The field '" + column + "' does not exist in the table '" + table + "'.");
				items[index] = definition;
			});
		}

		private static void Rebuild(SqlPlan plan, string table, SqliteConnection conn, SqliteTransaction tx, Action<List<string>> change)
		{
			var found = Query(conn, tx, "SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = $t COLLATE NOCASE", table);
			if (found.Count == 0) throw new InvalidOperationException("The table '" + table + "' does not exist.");
			var realName = (string)found[0][0];
			var createSql = (string)found[0][1];
			var open = createSql.IndexOf('(');
			var close = createSql.LastIndexOf(')');
			var items = SplitTopLevel(createSql.Substring(open + 1, close - open - 1)).Select(i => i.Trim()).ToList();
			change(items);
			var columns = string.Join(", ", Query(conn, tx, "SELECT name FROM pragma_table_info($t)", realName).Select(r => "[" + r[0] + "]"));
			plan.Atomic = true;
			plan.Statements.Add("CREATE TABLE [" + RebuildTable + "] (" + string.Join(", ", items) + ")");
			plan.Statements.Add("INSERT INTO [" + RebuildTable + "] (" + columns + ") SELECT " + columns + " FROM [" + realName + "]");
			plan.Statements.Add("DROP TABLE [" + realName + "]");
			plan.Statements.Add("ALTER TABLE [" + RebuildTable + "] RENAME TO [" + realName + "]");
			plan.Main = plan.Statements.Count - 1;
		}

		private static bool IsConstraint(string item)
		{
			return Regex.IsMatch(item, @"^\s*(CONSTRAINT|PRIMARY\s+KEY|FOREIGN\s+KEY|UNIQUE|CHECK)\b", Ic);
		}

		private static string ColumnName(string item)
		{
			return Bare(Regex.Match(item, @"^\s*" + Name).Groups[1].Value);
		}
		#endregion

		#region DML
		private static string DateLiteral(Match m, List<string> literals)
		{
			DateTime d;
			var text = m.Groups[1].Value.Trim();
			if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return m.Value;
			literals.Add("'" + AccessValues.FormatDate(d) + "'");
			return "\u0001" + (literals.Count - 1).ToString(CultureInfo.InvariantCulture) + "\u0002";
		}

		/// <summary>"UPDATE t SET t.a = 1" - SQLite wants the target columns without the table.</summary>
		private static string UnqualifySetTargets(string s)
		{
			var m = Regex.Match(s, @"^\s*UPDATE\s+" + Name + @"(?:\s+(?:AS\s+)?(\w+))?\s+SET\s+", Ic);
			if (!m.Success) return s;
			var head = m.Value;
			if (m.Groups[2].Success) head = Regex.Replace(head, @"\s+(?:AS\s+)?(\w+)\s+SET\s+$", " AS $1 SET ", Ic);
			var body = s.Substring(m.Length);
			var end = TopLevelKeyword(body, "WHERE", "FROM");
			var sets = SplitTopLevel(body.Substring(0, end))
				.Select(a => Regex.Replace(a, @"^\s*(?:\[[^\]]+\]|\w+)\.(\[[^\]]+\]|\w+)\s*=", "$1 =").Trim());
			return head + string.Join(", ", sets) + " " + body.Substring(end).TrimStart();
		}

		/// <summary>Finds which column each parameter is written to or compared with, and its declared type.</summary>
		private static void ParameterTargets(string s, SqlPlan plan, SqliteConnection conn, SqliteTransaction tx)
		{
			var placeholders = Regex.Matches(s, @"\[[^\]]*\]|@\w+|\?").Cast<Match>().Where(p => p.Value[0] != '[').ToList();
			if (placeholders.Count == 0) return;
			var columnAt = new Dictionary<int, string>();
			string table;
			var insert = Regex.Match(s, @"^\s*INSERT\s+INTO\s+" + Name + @"\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)\s*;?\s*$", IcS);
			if (insert.Success)
			{
				table = Bare(insert.Groups[1].Value);
				var columns = SplitTopLevel(insert.Groups[2].Value);
				var values = SplitTopLevel(insert.Groups[3].Value);
				var position = insert.Groups[3].Index;
				for (var i = 0; i < values.Count; i++)
				{
					var v = values[i];
					if (i < columns.Count && Regex.IsMatch(v.Trim(), @"^(@\w+|\?)$"))
						columnAt[position + v.IndexOf(v.Trim(), StringComparison.Ordinal)] = Bare(columns[i]);
					position += v.Length + 1;
				}
			}
			else
			{
				table = Bare(Regex.Match(s, @"^\s*(?:UPDATE|DELETE\s+FROM|SELECT\b.*?\bFROM)\s+" + Name, IcS).Groups[1].Value);
				foreach (Match c in Regex.Matches(s, @"(\[[^\]]+\]|\w+)\s*(?:=|<>|<=|>=|<|>)\s*(@\w+|\?)"))
					columnAt[c.Groups[2].Index] = Bare(c.Groups[1].Value);
			}
			var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (!string.IsNullOrEmpty(table))
				foreach (var row in Query(conn, tx, "SELECT name, type FROM pragma_table_info($t)", table))
					types[(string)row[0]] = row[1] as string;
			foreach (var p in placeholders)
			{
				string column, type = null;
				if (columnAt.TryGetValue(p.Index, out column)) types.TryGetValue(column, out type);
				plan.ParameterTargets.Add(type);
			}
		}
		#endregion

		#region Text helpers
		/// <summary>Replaces each '...' text literal by \u0001n\u0002 so the rewrites cannot touch it.</summary>
		private static string Mask(string sql, List<string> literals)
		{
			var sb = new StringBuilder(sql.Length);
			for (var i = 0; i < sql.Length; i++)
			{
				if (sql[i] != '\'') { sb.Append(sql[i]); continue; }
				var start = i++;
				while (i < sql.Length && !(sql[i] == '\'' && (i + 1 >= sql.Length || sql[i + 1] != '\''))) i += sql[i] == '\'' ? 2 : 1;
				literals.Add(sql.Substring(start, Math.Min(i, sql.Length - 1) - start + 1));
				sb.Append('\u0001').Append(literals.Count - 1).Append('\u0002');
			}
			return sb.ToString();
		}

		private static string Unmask(string sql, List<string> literals)
		{
			return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
		}

		/// <summary>Splits at commas that stand outside parentheses, brackets and quotes.</summary>
		private static List<string> SplitTopLevel(string s)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			char quote = '\0';
			for (var i = 0; i < s.Length; i++)
			{
				var c = s[i];
				if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
				if (c == '\'' || c == '"') quote = c;
				else if (c == '[') quote = ']';
				else if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (c == ',' && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
			}
			parts.Add(s.Substring(start));
			return parts.Where(p => p.Trim().Length > 0).ToList();
		}

		/// <summary>Index of the first of the keywords outside parentheses, or the text's length.</summary>
		private static int TopLevelKeyword(string s, params string[] keywords)
		{
			var depth = 0;
			for (var i = 0; i < s.Length; i++)
			{
				if (s[i] == '(') depth++;
				else if (s[i] == ')') depth--;
				else if (depth == 0 && (i == 0 || char.IsWhiteSpace(s[i - 1])))
					foreach (var k in keywords)
						if (string.Compare(s, i, k, 0, k.Length, StringComparison.OrdinalIgnoreCase) == 0
							&& (i + k.Length == s.Length || char.IsWhiteSpace(s[i + k.Length])))
							return i;
			}
			return s.Length;
		}

		private static string Bare(string name)
		{
			return (name ?? string.Empty).Trim().Trim('[', ']', '"', '`');
		}

		private static List<object[]> Query(SqliteConnection conn, SqliteTransaction tx, string sql, string t)
		{
			var rows = new List<object[]>();
			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText = sql;
				cmd.Transaction = tx;
				cmd.Parameters.AddWithValue("$t", t);
				using (var r = cmd.ExecuteReader())
					while (r.Read())
					{
						var row = new object[r.FieldCount];
						r.GetValues(row);
						rows.Add(row);
					}
			}
			return rows;
		}
		#endregion
	}
}
