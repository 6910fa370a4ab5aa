/*
 * Manages one OleDb connection and at most one open transaction at a time for the schema-update
 * code. Call OpenConnection first. Then read with GetDataTable, or run BeginTrans, then
 * ExecuteTransactionNonQuery as often as needed, then CommitTrans or Rollback, and finish with
 * CloseConnection. Every failure is written through Logger.Error and rethrown as a plain Exception
 * whose message is the original message followed directly by the query text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using WelleNex;

namespace SelsaVan.DBUpdate.UpdateTables
{
    public class OleDbDataAccess
    {
        readonly string _connectionString;

        /// <summary>
        /// OpenConnection replaces _conn, and BeginTrans replaces _trans and _cmdTrans.
        /// CommitTrans, Rollback and CloseConnection leave these references set.
        /// </summary>
        OleDbConnection _conn;
        OleDbTransaction _trans;
        OleDbCommand _cmdTrans;

        public OleDbDataAccess(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Fills a new DataSet through the current _conn, so OpenConnection must have run before
        /// this is called.
        /// </summary>
        DataSet GetDataSet(string query)
        {
            var ds = new DataSet();

            try
            {
                using (OleDbDataAdapter da = new OleDbDataAdapter(query, _conn))
                {
                    da.Fill(ds);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + query);
                throw new Exception(ex.Message + query);
            }

            return ds;
        }

        public DataTable GetDataTable(string Query)
        {
            try
            {
                DataSet ds = GetDataSet(Query);
                // A statement that returns no result set leaves Tables empty, so index 0 throws;
                // that error is logged and rethrown below.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + Query);
                throw new Exception(ex.Message + Query);
            }
        }

        /// <summary>
        /// BeginTrans must run first. The single transaction command is reused, and each call
        /// replaces its text, so statements run in call order within the same transaction.
        /// </summary>
        public void ExecuteTransactionNonQuery(string query)
        {

            try
            {
                _cmdTrans.CommandText = query;
                _cmdTrans.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + query);
                throw new Exception(ex.Message + query);
            }
        }

        public void OpenConnection()
        {
            _conn = new OleDbConnection(_connectionString);
            try
            {
                _conn.Open();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void CloseConnection()
        {
            // If the connection is already closed, Close is skipped; Dispose runs in either case.
            if (_conn!=null)
            {
                if (_conn.State!=ConnectionState.Closed)
                {
                    _conn.Close();
                }

                _conn.Dispose();
            }
        }

        public void BeginTrans()
        {
            // With no connection this does nothing. Later ExecuteTransactionNonQuery calls then
            // fail because no transaction command exists.
            if (_conn != null)
            {
                _trans = _conn.BeginTransaction();

                _cmdTrans = _conn.CreateCommand();
                _cmdTrans.Transaction = _trans;
            }
        }

        public void CommitTrans()
        {
            if (_trans != null)
            {
                _trans.Commit();
            }
        }

        public void Rollback()
        {
            if (_trans != null)
            {
                _trans.Rollback();
            }
        }
    }
}
