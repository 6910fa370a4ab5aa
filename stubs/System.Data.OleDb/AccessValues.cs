// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. The data lives in a SQLite file instead. This file holds the value rules: which .NET type Access
// gives for a declared column type, how values are stored in SQLite (dates as text "yyyy-MM-dd HH:mm:ss",
// Yes/No as 1/0, numbers as SQLite numbers) and how they are turned back into the Access types.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	internal static class AccessValues
	{
		/// <summary>The one text form dates are stored in; it sorts and compares as text.</summary>
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		/// <summary>SQLite expression for Access's Now(): the local time in <see cref="DateFormat"/>.</summary>
		internal const string NowExpression = "strftime('%Y-%m-%d %H:%M:%S','now','localtime')";

		private static readonly Regex StoredDate = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$", RegexOptions.CultureInvariant);

		/// <summary>
		/// The .NET type Access hands back for a declared column type (e.g. "TEXT(255)", "DECIMAL(24,6)",
		/// "YESNO"); null when the type says nothing (no declared type: an expression or a typeless column).
		/// </summary>
		internal static Type TypeOfDeclared(string declared)
		{
			if (string.IsNullOrWhiteSpace(declared)) return null;
			var word = Regex.Match(declared.ToUpperInvariant(), @"^\s*([A-Z]+)").Groups[1].Value;
			switch (word)
			{
				case "COUNTER": case "AUTOINCREMENT": case "LONG": case "INTEGER": case "INT":
				case "SMALLINT": case "SHORT": case "BYTE": case "TINYINT":
					return typeof(int);
				case "BIT": case "YESNO": case "LOGICAL": case "BOOLEAN":
					return typeof(bool);
				case "DATETIME": case "DATE": case "TIME": case "TIMESTAMP":
					return typeof(DateTime);
				case "CURRENCY": case "MONEY": case "DECIMAL": case "NUMERIC":
					return typeof(decimal);
				case "DOUBLE": case "FLOAT": case "REAL": case "SINGLE":
					return typeof(double);
				case "TEXT": case "MEMO": case "LONGTEXT": case "CHAR": case "VARCHAR": case "NCHAR":
				case "NVARCHAR": case "STRING": case "NTEXT": case "CLOB":
					return typeof(string);
			}
			return null;
		}

		/// <summary>Scale given in a declared DECIMAL(p,s) / NUMERIC(p,s); 4 for CURRENCY; -1 when none.</summary>
		internal static int ScaleOfDeclared(string declared)
		{
			if (string.IsNullOrEmpty(declared)) return -1;
			var upper = declared.ToUpperInvariant();
			if (upper.TrimStart().StartsWith("CURRENCY", StringComparison.Ordinal)) return 4;
			var m = Regex.Match(upper, @"^\s*(DECIMAL|NUMERIC)\s*\(\s*\d+\s*,\s*(\d+)\s*\)");
			return m.Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : -1;
		}

		/// <summary>
		/// The type for a result column without a declared type, chosen from all its stored values:
		/// whole numbers give Int32 (Int64 when one does not fit), any fraction gives Double, text that is
		/// all stored dates gives DateTime, other text String.
		/// </summary>
		internal static Type TypeOfValues(System.Collections.Generic.List<object[]> rows, int ordinal)
		{
			bool anyLong = false, anyDouble = false, anyText = false, anyBlob = false, allDates = true, allInt32 = true;
			foreach (var row in rows)
			{
				var v = row[ordinal];
				if (v is long l) { anyLong = true; if (l < int.MinValue || l > int.MaxValue) allInt32 = false; }
				else if (v is double) anyDouble = true;
				else if (v is string s) { anyText = true; if (!StoredDate.IsMatch(s)) allDates = false; }
				else if (v is byte[]) anyBlob = true;
			}
			if (anyText) return allDates && !anyLong && !anyDouble && !anyBlob ? typeof(DateTime) : typeof(string);
			if (anyBlob) return anyLong || anyDouble ? typeof(string) : typeof(byte[]);
			if (anyDouble) return typeof(double);
			if (anyLong) return allInt32 ? typeof(int) : typeof(long);
			return typeof(string);
		}

		/// <summary>Turns a stored SQLite value (long, double, string, byte[]) into the given Access type.</summary>
		internal static object FromStored(object stored, Type type, int scale)
		{
			if (stored == null || stored is DBNull) return DBNull.Value;
			if (type == typeof(int) || type == typeof(long))
			{
				if (stored is long l) return type == typeof(long) || l < int.MinValue || l > int.MaxValue ? (object)l : (int)l;
				if (stored is double d) return Convert.ToInt32(d);
				if (stored is string s && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var p))
					return type == typeof(long) ? (object)p : (int)p;
				return DBNull.Value;
			}
			if (type == typeof(bool))
			{
				if (stored is long l) return l != 0;
				if (stored is double d) return d != 0;
				if (stored is string s)
				{
					var t = s.Trim().ToLowerInvariant();
					if (t == "true" || t == "yes" || t == "on" || t == "-1" || t == "1") return true;
					if (t == "false" || t == "no" || t == "off" || t == "0") return false;
				}
				return DBNull.Value;
			}
			if (type == typeof(DateTime))
			{
				if (stored is string s) { var dt = ParseDate(s); return dt.HasValue ? (object)dt.Value : DBNull.Value; }
				if (stored is double d) return DateTime.FromOADate(d);
				if (stored is long l) return DateTime.FromOADate(l);
				return DBNull.Value;
			}
			if (type == typeof(decimal))
			{
				decimal m;
				if (stored is long l) m = l;
				else if (stored is double d) m = Convert.ToDecimal(d);
				else if (stored is string s && decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var p)) m = p;
				else return DBNull.Value;
				return scale >= 0 ? Math.Round(m, scale, MidpointRounding.AwayFromZero) : m;
			}
			if (type == typeof(double))
			{
				if (stored is long l) return (double)l;
				if (stored is double d) return d;
				if (stored is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var p)) return p;
				return DBNull.Value;
			}
			if (type == typeof(string))
			{
				if (stored is string s) return s;
				if (stored is double d) return d.ToString("R", CultureInfo.InvariantCulture);
				if (stored is byte[] b) return System.Text.Encoding.UTF8.GetString(b);
				return Convert.ToString(stored, CultureInfo.InvariantCulture);
			}
			return stored;
		}

		/// <summary>Reads a date written as stored text, or in the current culture's or the invariant form.</summary>
		internal static DateTime? ParseDate(string text)
		{
			if (text == null) return null;
			var s = text.Trim();
			if (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
			if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			return null;
		}

		internal static string FormatDate(DateTime value)
		{
			return value.ToString(DateFormat, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value to bind for a parameter, given the declared type of the column it is written to or
		/// compared with (null when not known). Access converts text to the column's type (reading it in the
		/// current culture, as Access reads it in the system's); so does this.
		/// </summary>
		internal static object ToStored(object value, string declaredTarget)
		{
			if (value == null || value is DBNull) return DBNull.Value;
			var target = TypeOfDeclared(declaredTarget);
			if (value is DateTime dt) return target == typeof(string) ? (object)dt.ToString(CultureInfo.CurrentCulture) : FormatDate(dt);
			if (value is decimal m) return target == typeof(string) ? (object)m.ToString(CultureInfo.CurrentCulture) : (double)m;
			if (value is bool b) return target == typeof(string) ? (object)b.ToString() : (b ? 1L : 0L);
			if (value is string s && target != null && target != typeof(string))
			{
				// Text that does not read as the column's type is left as it is.
				if (target == typeof(DateTime))
				{
					var parsed = ParseDate(s);
					if (parsed != null) return FormatDate(parsed.Value);
				}
				else if (target == typeof(bool))
				{
					var v = FromStored(s, typeof(bool), -1);
					if (v is bool yes) return yes ? 1L : 0L;
				}
				else if (double.TryParse(s.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var number))
				{
					return number;
				}
			}
			return value;
		}
	}
}
