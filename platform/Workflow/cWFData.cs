/*
 * Runs the workflow's SQL against PostgreSQL through Npgsql. Begin opens a connection with a
 * transaction, and every later Exec, Table and Int on the same instance joins it until Commit or
 * RollBack ends it and Dispose drops both. Without Begin, each call opens and disposes a
 * connection of its own. Run is the single path for all statements: it binds the name/value pairs
 * as parameters and hands the command to a delegate that chooses how to execute it.
 */
using System;
using System.Data;
using Npgsql;
using Shared;

namespace Workflow
{
    // The workflow's own SQL: values as parameters, inside the open transaction when BeginTrans started one.
    internal class cWFData : IDisposable
    {
        private readonly Tools oTools;
        private NpgsqlConnection oConn;
        private NpgsqlTransaction oTrans;

        public cWFData(Tools roTools) { oTools = roTools; }

        /// <summary>The error log of the workflow classes.</summary>
        public static void Log(Tools roTools, Exception ex, string sClass)
        {
            roTools.ErrorLog(ex.ToString(), ex.Message, " ", sClass, " Workflow");
        }

        public bool InTransaction { get { return oTrans != null; } }

        public void Begin()
        {
            // A second Begin while a transaction is open does nothing, so nested callers share the
            // outer transaction.
            if (oTrans != null) return;
            oConn = new NpgsqlConnection(oTools.ConnectionString);
            oConn.Open();
            oTrans = oConn.BeginTransaction();
        }

        public void Commit()
        {
            if (oTrans == null) return;
            oTrans.Commit();
            // Dispose sets both fields to null, so InTransaction turns false and the next Begin
            // opens a new connection.
            Dispose();
        }

        public void RollBack()
        {
            if (oTrans == null) return;
            // The finally releases the connection even when the rollback itself throws.
            try { oTrans.Rollback(); } finally { Dispose(); }
        }

        public void Dispose()
        {
            if (oTrans != null) oTrans.Dispose();
            if (oConn != null) oConn.Dispose();
            oTrans = null; oConn = null;
        }

        private T Run<T>(string sSql, object[] aoArgs, Func<NpgsqlCommand, T> fnRun)
        {
            NpgsqlConnection oOwn = null;
            try
            {
                NpgsqlConnection oUse = oConn;
                // Without Begin the statement gets its own connection, disposed in the finally;
                // with Begin, oTrans is passed and the command joins the transaction.
                if (oUse == null) { oOwn = new NpgsqlConnection(oTools.ConnectionString); oOwn.Open(); oUse = oOwn; }
                using (var oCmd = new NpgsqlCommand(sSql, oUse, oTrans))
                {
                    // Arguments come in name/value pairs: ("g", 5, "l", "x") binds @g to 5 and @l
                    // to 'x'. A trailing name without a value is skipped, and a null value is
                    // bound as DBNull.
                    for (int i = 0; i + 1 < aoArgs.Length; i += 2)
                        oCmd.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1] ?? DBNull.Value);
                    return fnRun(oCmd);
                }
            }
            finally { if (oOwn != null) oOwn.Dispose(); }
        }

        /// <summary>Runs a statement with its values as parameters (name, value, ...); returns the rows it touched.</summary>
        public int Exec(string sSql, params object[] aoArgs)
        {
            return Run(sSql, aoArgs, c => c.ExecuteNonQuery());
        }

        public DataTable Table(string sSql, params object[] aoArgs)
        {
            return Run(sSql, aoArgs, c =>
            {
                DataTable oDt = new DataTable("Table");
                using (var oRdr = c.ExecuteReader()) oDt.Load(oRdr);
                return oDt;
            });
        }

        public int Int(string sSql, params object[] aoArgs)
        {
            object oVal = Run(sSql, aoArgs, c => c.ExecuteScalar());
            int iVal;
            // Returns -1 when the scalar is null, DBNull (which converts to an empty string) or
            // not an integer, for example MAX over no rows.
            return oVal != null && int.TryParse(Convert.ToString(oVal), out iVal) ? iVal : -1;
        }

        /// <summary>The next number of a counter of SYS_COUNTERS (NEXT_RUN_ID, NEXT_ROUTING_ID).</summary>
        public int NextCounter(string sCounter)
        {
            int iId = 0;
            string sErr = "";
            // A GetNextID result below 1 becomes an exception carrying its message.
            if (oTools.GetNextID(sCounter, "SYS_COUNTERS", ref iId, ref sErr) < 1) throw new Exception(sErr);
            return iId;
        }

        /// <summary>The next free number of a key column.</summary>
        public int NextId(string sTable, string sColumn)
        {
            // COALESCE makes an empty table start at 1; with values 1 to 7 the result is 8.
            return Int("SELECT COALESCE(MAX(" + sColumn + "),0)+1 FROM " + sTable);
        }
    }
}
