// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbDataReader holds the rows a SQLite query gave and hands them out with the types Access gives
// for the declared column types: Int32 for LONG/COUNTER/INTEGER, Boolean for BIT/YESNO, DateTime for
// DATETIME, Decimal for CURRENCY/DECIMAL, Double for DOUBLE, String for TEXT/MEMO, DBNull for Null. A column
// without a declared type (an expression: Sum, Count, IIf, DateValue, ...) takes its type from its values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly string[] _names;
		private readonly string[] _declared;
		private readonly Type[] _types;
		private readonly List<object[]> _rows;
		private readonly int _recordsAffected;
		private int _position = -1;
		private bool _closed;

		internal OleDbDataReader(string[] names, string[] declared, List<object[]> rows, int recordsAffected)
		{
			_names = names;
			_declared = declared;
			_rows = rows;
			_recordsAffected = recordsAffected;
			_types = new Type[names.Length];
			for (var i = 0; i < names.Length; i++)
			{
				_types[i] = AccessValues.TypeOfDeclared(declared[i]) ?? AccessValues.TypeOfValues(rows, i);
				var scale = AccessValues.ScaleOfDeclared(declared[i]);
				foreach (var row in rows) row[i] = AccessValues.FromStored(row[i], _types[i], scale);
			}
		}

		/// <summary>Closed together with the reader (CommandBehavior.CloseConnection).</summary>
		internal OleDbConnection ConnectionToClose { get; set; }

		public override int FieldCount
		{
			get { return _names.Length; }
		}

		public override int Depth
		{
			get { return 0; }
		}

		public override bool HasRows
		{
			get { return _rows.Count > 0; }
		}

		public override bool IsClosed
		{
			get { return _closed; }
		}

		public override int RecordsAffected
		{
			get { return _recordsAffected; }
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override bool Read()
		{
			if (_closed) throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
			if (_position < _rows.Count) _position++;
			return _position < _rows.Count;
		}

		public override bool NextResult()
		{
			_position = _rows.Count;
			return false;
		}

		public override void Close()
		{
			if (_closed) return;
			_closed = true;
			ConnectionToClose?.Close();
		}

		public override string GetName(int ordinal)
		{
			return _names[ordinal];
		}

		public override int GetOrdinal(string name)
		{
			var i = Array.FindIndex(_names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) throw new IndexOutOfRangeException(name);
			return i;
		}

		public override Type GetFieldType(int ordinal)
		{
			return _types[ordinal];
		}

		public override string GetDataTypeName(int ordinal)
		{
			return _declared[ordinal] ?? _types[ordinal].Name;
		}

		public override object GetValue(int ordinal)
		{
			if (_closed) throw new InvalidOperationException("Invalid attempt to read when reader is closed.");
			if (_position < 0 || _position >= _rows.Count) throw new InvalidOperationException("No data exists for the row/column.");
			return _rows[_position][ordinal];
		}

		public override int GetValues(object[] values)
		{
			var n = Math.Min(values.Length, FieldCount);
			for (var i = 0; i < n; i++) values[i] = GetValue(i);
			return n;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) is DBNull;
		}

		/// <summary>
		/// These getters convert with Convert, so GetString on an Int32 column gives its text; the
		/// OleDb reader throws InvalidCastException when the column does not hold the type asked
		/// for.
		/// </summary>
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override Guid GetGuid(int ordinal) { var v = GetValue(ordinal); return v is Guid g ? g : Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			var data = (byte[])GetValue(ordinal);
			if (buffer == null) return data.Length;
			var n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			var data = GetString(ordinal);
			if (buffer == null) return data.Length;
			var n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		/// <summary>
		/// Column name, ordinal and Access type for DataTable.Load; no key, unique or NOT NULL marks (as OleDb
		/// gives without CommandBehavior.KeyInfo), so loaded tables take joined and grouped rows as they are.
		/// </summary>
		public override DataTable GetSchemaTable()
		{
			var schema = new DataTable("SchemaTable");
			schema.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
			schema.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
			schema.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
			schema.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
			schema.Columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool));
			schema.Columns.Add(SchemaTableColumn.IsKey, typeof(bool));
			schema.Columns.Add(SchemaTableColumn.IsUnique, typeof(bool));
			schema.Columns.Add(SchemaTableColumn.IsLong, typeof(bool));
			schema.Columns.Add(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
			schema.Columns.Add(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
			for (var i = 0; i < FieldCount; i++)
				schema.Rows.Add(_names[i], i, -1, _types[i], true, false, false, false, false, false);
			return schema;
		}
	}
}
