/*
 * Runs parameterised SQL against the database named by Tools.ConnectionString. Cmd builds every
 * command and binds its arguments. Query, Exec and InTransaction each open and close their own
 * connection. Scalar instead uses a connection and transaction the caller already holds, so it
 * fits inside an InTransaction callback.
 */
using System;
using System.Data;
using Npgsql;
using Shared;

// DocGen (its own DocGen.dll) reads through SmallDb and frmPickList.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DocGen")]

namespace Search
{
    // Parameterised SQL for the small libraries: @p0, @p1 ... take the arguments in order.
    internal static class SmallDb
    {
        private static NpgsqlCommand Cmd(NpgsqlConnection oConn, NpgsqlTransaction oTrans, string sSql, object[] aoArgs)
        {
            NpgsqlCommand oCmd = new NpgsqlCommand(sSql, oConn, oTrans);
            for (int i = 0; i < aoArgs.Length; i++)
                oCmd.Parameters.AddWithValue("p" + i, aoArgs[i] ?? DBNull.Value);
            return oCmd;
        }

        public static DataSet Query(Tools oTools, string sSql, params object[] aoArgs)
        {
            DataSet oDs = new DataSet();
            using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                using (NpgsqlDataAdapter oDa = new NpgsqlDataAdapter(Cmd(oConn, null, sSql, aoArgs)))
                    oDa.Fill(oDs);
            }
            // PostgreSQL returns unquoted column names in lower case, so upper-casing them lets
            // callers index columns such as GENO_KEY.
            foreach (DataTable oDt in oDs.Tables)
                foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
            return oDs;
        }

        public static int Exec(Tools oTools, string sSql, params object[] aoArgs)
        {
            using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                return Cmd(oConn, null, sSql, aoArgs).ExecuteNonQuery();
            }
        }

        public static object Scalar(NpgsqlConnection oConn, NpgsqlTransaction oTrans, string sSql, params object[] aoArgs)
        {
            object o = Cmd(oConn, oTrans, sSql, aoArgs).ExecuteScalar();
            // A NULL result and an empty result both reach the caller as null.
            return o == DBNull.Value ? null : o;
        }

        public static void InTransaction(Tools oTools, Action<NpgsqlConnection, NpgsqlTransaction> oWork)
        {
            using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                using (NpgsqlTransaction oTrans = oConn.BeginTransaction())
                {
                    // If oWork throws, Commit is skipped and the transaction is disposed without
                    // being committed.
                    oWork(oConn, oTrans);
                    oTrans.Commit();
                }
            }
        }
    }
}
