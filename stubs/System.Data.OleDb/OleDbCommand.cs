// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbCommand translates its Access SQL to SQLite (AccessSql) when it runs, binds the parameters by
// position, converting each to the type of the column it meets (e.g. a date sent as culture text to a
// DATETIME column is stored as "yyyy-MM-dd HH:mm:ss"), and runs it on the connection's SQLite database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand
	{
		private const string Savepoint = "oledb_umbau";
		private const string CommandSavepoint = "oledb_befehl";
		private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public override string CommandText { get; set; } = string.Empty;
		public override int CommandTimeout { get; set; } = 30;
		/// <summary>
		/// CommandType is stored but never read, so every command runs as SQL text; the OleDb class
		/// also honours StoredProcedure and TableDirect.
		/// </summary>
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new OleDbConnection Connection { get; set; }

		protected override DbConnection DbConnection
		{
			get { return Connection; }
			set { Connection = (OleDbConnection)value; }
		}

		public new OleDbParameterCollection Parameters
		{
			get { return _parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		public new OleDbTransaction Transaction { get; set; }

		protected override DbTransaction DbTransaction
		{
			get { return Transaction; }
			set { Transaction = (OleDbTransaction)value; }
		}

		public override int ExecuteNonQuery()
		{
			return Run(cmd => cmd.ExecuteNonQuery());
		}

		/// <summary>The first column of the first row, with the Access type; null when there is no row.</summary>
		public override object ExecuteScalar()
		{
			using (var reader = Run(ReadAll))
				return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
		}

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			// All rows are read and converted before the reader is returned, while the OleDb
			// reader fetches rows from the provider as it is read.
			var reader = Run(ReadAll);
			if ((behavior & CommandBehavior.CloseConnection) != 0) reader.ConnectionToClose = Connection;
			return reader;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		/// <summary>
		/// Cancel does nothing in this stub, while the OleDb class asks the provider to stop the
		/// running command.
		/// </summary>
		public override void Cancel()
		{
		}

		/// <summary>
		/// Prepare does nothing here, and the text is translated anew on each run; the OleDb class
		/// prepares the command at the data source.
		/// </summary>
		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		private T Run<T>(Func<SqliteCommand, T> main)
		{
			if (Connection == null) throw new InvalidOperationException("The Connection property has not been initialized.");
			if (Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The command requires an open and available Connection. The connection's current state is closed.");
			var pending = Connection.CurrentTransaction;
			if (pending != null && Transaction == null)
				throw new InvalidOperationException("Execute requires the command to have a transaction when the connection assigned to the command is in a pending local transaction. The Transaction property of the command has not been initialized.");
			if (Transaction != null && Transaction != pending)
				throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");

			var sqlite = Connection.Inner;
			var tx = Transaction?.Inner;
			var parts = AccessSql.Split(CommandText);
			if (parts.Count == 1) return RunPlan(AccessSql.Translate(parts[0], sqlite, tx), sqlite, tx, main);
			// "ALTER TABLE t ADD a ..., b ...": one statement per column, all or none.
			Execute(sqlite, tx, "SAVEPOINT " + CommandSavepoint);
			try
			{
				var result = default(T);
				foreach (var part in parts)
					result = RunPlan(AccessSql.Translate(part, sqlite, tx), sqlite, tx, main);
				Execute(sqlite, tx, "RELEASE " + CommandSavepoint);
				return result;
			}
			catch
			{
				Execute(sqlite, tx, "ROLLBACK TO " + CommandSavepoint);
				Execute(sqlite, tx, "RELEASE " + CommandSavepoint);
				throw;
			}
		}

		private T RunPlan<T>(SqlPlan plan, SqliteConnection sqlite, SqliteTransaction tx, Func<SqliteCommand, T> main)
		{
			if (plan.Atomic) Execute(sqlite, tx, "SAVEPOINT " + Savepoint);
			try
			{
				var result = default(T);
				for (var i = 0; i < plan.Statements.Count; i++)
				{
					using (var cmd = sqlite.CreateCommand())
					{
						cmd.CommandText = plan.Statements[i];
						cmd.Transaction = tx;
						cmd.CommandTimeout = CommandTimeout;
						if (i != plan.Main)
						{
							cmd.ExecuteNonQuery();
							continue;
						}
						// Too few values throws InvalidOperationException here, where the OleDb
						// class reports this Access engine error as an OleDbException. Extra
						// parameters are left unbound without error.
						if (_parameters.Count < plan.ParameterTargets.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
						for (var k = 0; k < plan.ParameterTargets.Count; k++)
						{
							// Only Value is read: DbType, Size and Direction are ignored, while
							// the OleDb class uses them when binding.
							var value = ((OleDbParameter)_parameters[k]).Value;
							cmd.Parameters.AddWithValue("@__" + k.ToString(CultureInfo.InvariantCulture), AccessValues.ToStored(value, plan.ParameterTargets[k]));
						}
						result = main(cmd);
					}
				}
				if (plan.Atomic) Execute(sqlite, tx, "RELEASE " + Savepoint);
				return result;
			}
			catch
			{
				if (plan.Atomic)
				{
					Execute(sqlite, tx, "ROLLBACK TO " + Savepoint);
					Execute(sqlite, tx, "RELEASE " + Savepoint);
				}
				throw;
			}
			finally
			{
				if (plan.Cleanup != null) Execute(sqlite, tx, plan.Cleanup);
			}
		}

		private static void Execute(SqliteConnection sqlite, SqliteTransaction tx, string sql)
		{
			using (var cmd = sqlite.CreateCommand())
			{
				cmd.CommandText = sql;
				cmd.Transaction = tx;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>Runs a query and keeps all its rows, so each column's Access type can be settled first.</summary>
		private static OleDbDataReader ReadAll(SqliteCommand cmd)
		{
			using (var r = cmd.ExecuteReader())
			{
				var names = new string[r.FieldCount];
				for (var i = 0; i < names.Length; i++) names[i] = r.GetName(i);
				var rows = new List<object[]>();
				while (r.Read())
				{
					var row = new object[names.Length];
					r.GetValues(row);
					rows.Add(row);
				}
				return new OleDbDataReader(names, DeclaredTypes(cmd, names.Length), rows, r.RecordsAffected);
			}
		}

		/// <summary>The declared type of each result column (null for expressions), as SQLite keeps it.</summary>
		private static string[] DeclaredTypes(SqliteCommand cmd, int count)
		{
			var declared = new string[count];
			if (count == 0) return declared;
			SQLitePCL.sqlite3_stmt stmt;
			if (SQLitePCL.raw.sqlite3_prepare_v2(cmd.Connection.Handle, cmd.CommandText, out stmt) != SQLitePCL.raw.SQLITE_OK) return declared;
			using (stmt)
				for (var i = 0; i < count && i < SQLitePCL.raw.sqlite3_column_count(stmt); i++)
					declared[i] = SQLitePCL.raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
			return declared;
		}
	}
}
