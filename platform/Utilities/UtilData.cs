using System;
using System.Data;
using Npgsql;
using Shared;

namespace Utilities
{
    // The new SQL of this library: values go as parameters (name, value, name, value ...).
    internal static class UtilData
    {
        public static DataTable Query(Tools oTools, string sSql, params object[] aoArgs)
        {
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oCmd = new NpgsqlCommand(sSql, oConn))
            {
                AddArgs(oCmd, aoArgs);
                oConn.Open();
                DataTable oDt = new DataTable("Table");
                // Fill, not DataTable.Load: under Mono Load marks every column read-only, and the grids edit these tables
                using (var oAdp = new NpgsqlDataAdapter(oCmd))
                    oAdp.Fill(oDt);
                return oDt;
            }
        }

        public static int Execute(Tools oTools, string sSql, params object[] aoArgs)
        {
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oCmd = new NpgsqlCommand(sSql, oConn))
            {
                AddArgs(oCmd, aoArgs);
                oConn.Open();
                return oCmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(Tools oTools, string sSql, params object[] aoArgs)
        {
            DataTable oDt = Query(oTools, sSql, aoArgs);
            return oDt.Rows.Count > 0 ? oDt.Rows[0][0] : null;
        }

        private static void AddArgs(NpgsqlCommand oCmd, object[] aoArgs)
        {
            for (int i = 0; i + 1 < aoArgs.Length; i += 2)
                oCmd.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1] ?? DBNull.Value);
        }

        /// <summary>The next id from its counter column of SYS_COUNTERS (as the gateway takes them).</summary>
        public static int NextId(Tools oTools, string sCounter)
        {
            int iId = 0;
            string sErr = string.Empty;
            if (oTools.GetNextID(sCounter, "SYS_COUNTERS", ref iId, ref sErr) < 1) throw new ApplicationException(sErr);
            return iId;
        }

        public static int ToInt(object oValue)
        {
            int iValue;
            return oValue != null && int.TryParse(Convert.ToString(oValue), out iValue) ? iValue : -1;
        }
    }
}
