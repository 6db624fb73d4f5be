using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using Shared;

namespace Nucleus_GateWay
{
    // Runs the gateway's own SQL with its values as parameters ("@p0", "@p1", ... in the order given).
    internal class GwData
    {
        private readonly Tools oTools;
        private NpgsqlConnection oConn;
        private NpgsqlTransaction oTrans;

        internal GwData(Tools roTools) { oTools = roTools; }

        private static NpgsqlCommand Command(string sSql, NpgsqlConnection oCon, NpgsqlTransaction oTr, object[] aoValues)
        {
            NpgsqlCommand oCmd = new NpgsqlCommand(sSql, oCon, oTr);
            for (int i = 0; aoValues != null && i < aoValues.Length; i++)
                oCmd.Parameters.Add(new NpgsqlParameter("p" + i, aoValues[i] ?? DBNull.Value));
            return oCmd;
        }

        // One result set per statement of the batch, appended to roDs as Tables[n].
        internal DataSet Fill(string sSql, params object[] aoValues)
        {
            DataSet oDs = new DataSet();
            Fill(ref oDs, sSql, aoValues);
            return oDs;
        }

        internal void Fill(ref DataSet roDs, string sSql, params object[] aoValues)
        {
            if (roDs == null) roDs = new DataSet();
            bool bOwn = oConn == null;
            NpgsqlConnection oCon = bOwn ? new NpgsqlConnection(oTools.ConnectionString) : oConn;
            try
            {
                if (bOwn) oCon.Open();
                using (NpgsqlCommand oCmd = Command(sSql, oCon, oTrans, aoValues))
                using (NpgsqlDataAdapter oDa = new NpgsqlDataAdapter(oCmd))
                {
                    DataSet oDsRead = new DataSet();
                    oDa.Fill(oDsRead);
                    while (oDsRead.Tables.Count > 0)
                    {
                        DataTable oDt = oDsRead.Tables[0];
                        oDsRead.Tables.Remove(oDt);
                        oDt.TableName = roDs.Tables.Count == 0 ? "Table" : "Table" + roDs.Tables.Count;
                        foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
                        // a copy: Mono's Merge still matches a renamed column by its old name (a merged row then fills added duplicates)
                        roDs.Tables.Add(oDt.Copy());
                    }
                }
            }
            finally
            {
                if (bOwn) oCon.Dispose();
            }
        }

        internal DataTable Table(string sSql, params object[] aoValues)
        {
            DataSet oDs = Fill(sSql, aoValues);
            if (oDs.Tables.Count == 0) return new DataTable();
            DataTable oDt = oDs.Tables[0];
            oDs.Tables.Remove(oDt);
            return oDt;
        }

        internal object Scalar(string sSql, params object[] aoValues)
        {
            DataTable oDt = Table(sSql, aoValues);
            return oDt.Rows.Count > 0 && oDt.Columns.Count > 0 ? oDt.Rows[0][0] : null;
        }

        internal int Exec(string sSql, params object[] aoValues)
        {
            if (oConn == null)
            {
                using (NpgsqlConnection oCon = new NpgsqlConnection(oTools.ConnectionString))
                {
                    oCon.Open();
                    using (NpgsqlCommand oCmd = Command(sSql, oCon, null, aoValues)) return oCmd.ExecuteNonQuery();
                }
            }
            using (NpgsqlCommand oCmd = Command(sSql, oConn, oTrans, aoValues)) return oCmd.ExecuteNonQuery();
        }

        // Runs the work in one transaction: all of it is kept or none.
        internal void InTransaction(Action aWork)
        {
            try
            {
                using (oConn = new NpgsqlConnection(oTools.ConnectionString))
                {
                    oConn.Open();
                    using (oTrans = oConn.BeginTransaction())
                    {
                        aWork();
                        oTrans.Commit();
                    }
                }
            }
            finally
            {
                oTrans = null;
                oConn = null;
            }
        }

        // The next id from its counter column of SYS_COUNTERS.
        internal int NextID(string sCounter)
        {
            int iId = 0;
            string sErr = string.Empty;
            if (oTools.GetNextID(sCounter, "SYS_COUNTERS", ref iId, ref sErr) < 1) throw new Exception(sErr);
            return iId;
        }

        // The columns of a table as the schema has them (name -> type), for rows written from the input tables.
        internal Dictionary<string, string> Columns(string sTable)
        {
            Dictionary<string, string> dCols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            DataTable oDt = Table("SELECT upper(column_name), CASE WHEN data_type = 'USER-DEFINED' THEN udt_name ELSE data_type END FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = lower(@p0)", sTable);
            foreach (DataRow oDr in oDt.Rows) dCols[Convert.ToString(oDr[0])] = Convert.ToString(oDr[1]);
            return dCols;
        }

        // Inserts the values whose names are columns of the table; the others are left out.
        internal void Insert(string sTable, Dictionary<string, object> dValues)
        {
            Dictionary<string, string> dCols = Columns(sTable);
            List<string> lNames = new List<string>(), lParams = new List<string>();
            List<object> lValues = new List<object>();
            foreach (KeyValuePair<string, object> kv in dValues)
            {
                if (!dCols.ContainsKey(kv.Key)) continue;
                lNames.Add(kv.Key);
                lParams.Add("CAST(CAST(@p" + lValues.Count + " AS text) AS " + dCols[kv.Key] + ")");
                lValues.Add(kv.Value == null || kv.Value == DBNull.Value ? null : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            Exec("INSERT INTO " + sTable + " (" + string.Join(", ", lNames) + ") VALUES (" + string.Join(", ", lParams) + ")", lValues.ToArray());
        }

        // Updates the named columns of the rows where sKey = oKey (and sKey2 = oKey2 when given).
        internal int Update(string sTable, Dictionary<string, object> dValues, string sKey, object oKey, string sKey2 = null, object oKey2 = null)
        {
            Dictionary<string, string> dCols = Columns(sTable);
            List<string> lSets = new List<string>();
            List<object> lValues = new List<object>();
            foreach (KeyValuePair<string, object> kv in dValues)
            {
                if (!dCols.ContainsKey(kv.Key)) continue;
                lSets.Add(kv.Key + " = CAST(CAST(@p" + lValues.Count + " AS text) AS " + dCols[kv.Key] + ")");
                lValues.Add(kv.Value == null || kv.Value == DBNull.Value ? null : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            if (lSets.Count == 0) return 0;
            string sWhere = " WHERE " + sKey + " = @p" + lValues.Count;
            lValues.Add(oKey);
            if (sKey2 != null) { sWhere += " AND " + sKey2 + " = @p" + lValues.Count; lValues.Add(oKey2); }
            return Exec("UPDATE " + sTable + " SET " + string.Join(", ", lSets) + sWhere, lValues.ToArray());
        }

        // The values of a row of an input table, by column name (empty texts and "NULL" as null). Unset (DBNull) columns are left out;
        // with bEmptied an emptied one (empty text or "NULL") is kept as null, so an update empties the column.
        internal static Dictionary<string, object> Values(DataRow oDr, bool bEmptied = false)
        {
            Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn oCol in oDr.Table.Columns)
            {
                object o = Value(oDr, oCol.ColumnName);
                if (o != DBNull.Value) d[oCol.ColumnName] = o;
                else if (bEmptied && oDr[oCol] != DBNull.Value) d[oCol.ColumnName] = null;
            }
            return d;
        }

        // A condition that the module wrote in T-SQL (" AND X = N'..'"), as the translator makes it runnable here.
        internal static string Condition(string sTsql)
        {
            if (string.IsNullOrWhiteSpace(sTsql)) return string.Empty;
            const string sHead = "SELECT * FROM Q WHERE 1 = 1 ";
            string sSql = SqlServer.Translator.TranslateStatement(sHead + sTsql);
            return sSql.StartsWith(sHead) ? sSql.Substring(sHead.Length) : System.Text.RegularExpressions.Regex.Replace(sTsql, @"(?<![A-Za-z0-9_'])N'", "'");
        }

        internal static object Value(DataRow oDr, string sCol)
        {
            if (oDr == null || !oDr.Table.Columns.Contains(sCol) || oDr[sCol] == DBNull.Value) return DBNull.Value;
            string s = Convert.ToString(oDr[sCol]);
            return s.Length == 0 || s == "NULL" ? (object)DBNull.Value : oDr[sCol];
        }

        internal static string Text(DataRow oDr, string sCol)
        {
            object o = Value(oDr, sCol);
            return o == DBNull.Value ? string.Empty : Convert.ToString(o);
        }

        internal static int Int(DataRow oDr, string sCol, int iDefault = 0)
        {
            int i;
            return int.TryParse(Text(oDr, sCol), out i) ? i : iDefault;
        }

        internal static object IntOrNull(DataRow oDr, string sCol)
        {
            int i;
            return int.TryParse(Text(oDr, sCol), out i) ? (object)i : DBNull.Value;
        }

        internal static object DateOrNull(DataRow oDr, string sCol)
        {
            DateTime d;
            return DateTime.TryParse(Text(oDr, sCol), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? (object)d : DBNull.Value;
        }
    }
}
