// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbConnection opens the file named by the connection string's "Data Source=" as a SQLite
// database (Microsoft.Data.Sqlite); Provider, Mode, Persist Security Info and the Jet OLEDB parts (password,
// bulk ops) are ignored. A zero-length or missing file opens as an empty database. The connection also
// gets the Access functions SQLite lacks that the program's SQL uses: DateValue() and the aggregate First().
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		private string _connectionString = string.Empty;
		private SqliteConnection _inner;

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value ?? string.Empty; }
		}

		public override string Database
		{
			get { return string.Empty; }
		}

		/// <summary>The database file: the value of "Data Source=" in the connection string.</summary>
		public override string DataSource
		{
			get
			{
				foreach (var part in _connectionString.Split(';'))
				{
					var eq = part.IndexOf('=');
					if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
						return part.Substring(eq + 1).Trim().Trim('"');
				}
				return string.Empty;
			}
		}

		public override string ServerVersion
		{
			get { return _inner == null ? string.Empty : _inner.ServerVersion; }
		}

		public override ConnectionState State
		{
			get { return _inner == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		internal SqliteConnection Inner
		{
			get { return _inner; }
		}

		internal OleDbTransaction CurrentTransaction { get; set; }

		public override void Open()
		{
			if (_inner != null) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			var file = DataSource;
			if (file.Length == 0) throw new InvalidOperationException("The connection string names no Data Source.");
			var builder = new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, ForeignKeys = false };
			var inner = new SqliteConnection(builder.ToString());
			inner.Open();
			inner.CreateFunction<object, object>("DateValue", DateValue, true);
			inner.CreateAggregate("First", (Tuple<object>)null,
				(Tuple<object> first, object value) => first ?? Tuple.Create(value),
				(Tuple<object> first) => first?.Item1, true);
			_inner = inner;
		}

		public override void Close()
		{
			if (_inner == null) return;
			var tx = CurrentTransaction;
			CurrentTransaction = null;
			tx?.Finish();
			_inner.Dispose();
			_inner = null;
		}

		public new OleDbTransaction BeginTransaction()
		{
			if (_inner == null) throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
			if (CurrentTransaction != null) throw new InvalidOperationException("OleDbConnection does not support parallel transactions.");
			CurrentTransaction = new OleDbTransaction(this, _inner.BeginTransaction());
			return CurrentTransaction;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction();
		}

		public new OleDbCommand CreateCommand()
		{
			return new OleDbCommand { Connection = this };
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException("An Access connection has one database.");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}

		/// <summary>Access's DateValue(): the date part of a date (or of text that reads as one).</summary>
		private static object DateValue(object value)
		{
			if (value == null || value is DBNull) return null;
			DateTime? date = null;
			if (value is string s) date = AccessValues.ParseDate(s);
			else if (value is double d) date = DateTime.FromOADate(d);
			else if (value is long l) date = DateTime.FromOADate(l);
			return date.HasValue ? AccessValues.FormatDate(date.Value.Date) : null;
		}
	}
}
