using System;
using System.Data;
using Npgsql;

namespace Shared
{
    // The data methods of Tools: the module's SQL runs against the PostgreSQL database of ConnectionString.
    public partial class Tools
    {
        /// <summary>Selects the program's own database (the first argument of GetData and ExecuteSQL).</summary>
        public string Native { get { return "NATIVE"; } }

        /// <summary>Strips the "*," prefix that the module puts before each statement.</summary>
        private static string StripPrefix(string sSql)
        {
            sSql = sSql.TrimStart();
            return sSql.StartsWith("*,") ? sSql.Substring(2) : sSql;
        }

        /// <summary>Runs each element as one command; its result sets are appended to roDs in order. Returns 1, or less than 1 with the error.</summary>
        public int GetData(string vAppName, string[] savSql, ref DataSet oDs, ref string sErrMsg)
        {
            try
            {
                if (oDs == null) oDs = new DataSet();
                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    foreach (string sSql in savSql)
                    {
                        if (sSql == null) continue;
                        using (var oCmd = new NpgsqlCommand(StripPrefix(sSql), oConn))
                        using (var oRdr = oCmd.ExecuteReader())
                        {
                            do
                            {
                                if (oRdr.FieldCount == 0) continue;
                                DataTable oDt = new DataTable(oDs.Tables.Count == 0 ? "Table" : "Table" + oDs.Tables.Count);
                                oDt.Load(new SingleResultReader(oRdr));
                                oDs.Tables.Add(oDt);
                            } while (!oRdr.IsClosed && oRdr.NextResult());
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>Runs all statements in one transaction. Returns 1, or less than 1 with the error (nothing is kept then).</summary>
        public int ExecuteSQL(string vAppName, string[] savSql, ref string[] rsResults, ref string sErrMsg)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    using (var oTrans = oConn.BeginTransaction())
                    {
                        foreach (string sSql in savSql)
                        {
                            if (sSql == null) continue;
                            using (var oCmd = new NpgsqlCommand(StripPrefix(sSql), oConn, oTrans))
                                oCmd.ExecuteNonQuery();
                        }
                        oTrans.Commit();
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>The first column of the first row of the statement's result.</summary>
        public int GetFieldValue(string sSql, ref string rsValue, ref string sErrMsg)
        {
            DataSet oDs = new DataSet();
            int iRet = GetData(Native, new string[] { sSql }, ref oDs, ref sErrMsg);
            if (iRet < 1) return iRet;
            rsValue = oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? Convert.ToString(oDs.Tables[0].Rows[0][0]) : "";
            return 1;
        }

        /// <summary>Escapes a value that the caller puts between quotes in its SQL.</summary>
        public string CompileSQL(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>Reads one result set of a reader that holds several (DataTable.Load would read them all).</summary>
        private sealed class SingleResultReader : System.Data.Common.DbDataReader
        {
            private readonly NpgsqlDataReader oRdr;
            public SingleResultReader(NpgsqlDataReader roRdr) { oRdr = roRdr; }
            public override bool NextResult() { return false; }
            public override bool Read() { return oRdr.Read(); }
            public override void Close() { }
            public override DataTable GetSchemaTable() { return oRdr.GetSchemaTable(); }
            public override int FieldCount => oRdr.FieldCount;
            public override object this[int i] => oRdr[i];
            public override object this[string s] => oRdr[s];
            public override int Depth => 0;
            public override bool HasRows => oRdr.HasRows;
            public override bool IsClosed => false;
            public override int RecordsAffected => oRdr.RecordsAffected;
            public override bool GetBoolean(int i) => oRdr.GetBoolean(i);
            public override byte GetByte(int i) => oRdr.GetByte(i);
            public override long GetBytes(int i, long o, byte[] b, int bo, int l) => oRdr.GetBytes(i, o, b, bo, l);
            public override char GetChar(int i) => oRdr.GetChar(i);
            public override long GetChars(int i, long o, char[] b, int bo, int l) => oRdr.GetChars(i, o, b, bo, l);
            public override string GetDataTypeName(int i) => oRdr.GetDataTypeName(i);
            public override DateTime GetDateTime(int i) => oRdr.GetDateTime(i);
            public override decimal GetDecimal(int i) => oRdr.GetDecimal(i);
            public override double GetDouble(int i) => oRdr.GetDouble(i);
            public override Type GetFieldType(int i) => oRdr.GetFieldType(i);
            public override float GetFloat(int i) => oRdr.GetFloat(i);
            public override Guid GetGuid(int i) => oRdr.GetGuid(i);
            public override short GetInt16(int i) => oRdr.GetInt16(i);
            public override int GetInt32(int i) => oRdr.GetInt32(i);
            public override long GetInt64(int i) => oRdr.GetInt64(i);
            public override string GetName(int i) => oRdr.GetName(i);
            public override int GetOrdinal(string s) => oRdr.GetOrdinal(s);
            public override string GetString(int i) => oRdr.GetString(i);
            public override object GetValue(int i) => oRdr.GetValue(i);
            public override int GetValues(object[] a) => oRdr.GetValues(a);
            public override bool IsDBNull(int i) => oRdr.IsDBNull(i);
            public override System.Collections.IEnumerator GetEnumerator() { while (Read()) yield return this; }
        }
    }
}
