// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbTransaction is a SQLite transaction on the connection's database file; as with Access, a
// connection has at most one, and every command run on the connection meanwhile must name it.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbTransaction : DbTransaction
	{
		private OleDbConnection _connection;
		private SqliteTransaction _inner;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
		{
			_connection = connection;
			_inner = inner;
		}

		internal SqliteTransaction Inner
		{
			get { return _inner; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return IsolationLevel.ReadCommitted; }
		}

		public override void Commit()
		{
			if (_inner == null) throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
			_inner.Commit();
			Finish();
		}

		public override void Rollback()
		{
			if (_inner == null) throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
			_inner.Rollback();
			Finish();
		}

		/// <summary>Ends the transaction (rolling back what was not committed) and frees the connection for another.</summary>
		internal void Finish()
		{
			if (_connection != null && _connection.CurrentTransaction == this) _connection.CurrentTransaction = null;
			_inner?.Dispose();
			_inner = null;
			_connection = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Finish();
			base.Dispose(disposing);
		}
	}
}
