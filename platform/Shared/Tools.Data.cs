using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;
using SqlServer;

namespace Shared
{
    // The data methods of Tools: the module's SQL runs, translated by SqlServer.Translator, against the PostgreSQL database of ConnectionString.
    public partial class Tools
    {
        /// <summary>Selects the program's own database (the first argument of GetData and ExecuteSQL).</summary>
        public string Native { get { return "NATIVE"; } }

        /// <summary>Strips the "*," prefix that the module puts before each statement.</summary>
        private static string StripPrefix(string sSql)
        {
            return Regex.Replace(sSql.TrimStart(), @"^\*\s*,", "");
        }

        /// <summary>Runs each element as one command; oDs gets a new set holding their result sets in order (callers reuse one set and read Tables[0] as the last call's first result). Returns 1, or less than 1 with the error.</summary>
        public int GetData(string vAppName, string[] savSql, ref DataSet oDs, ref string sErrMsg)
        {
            try
            {
                oDs = new DataSet();
                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    foreach (string sSql in savSql)
                    {
                        if (sSql == null) continue;
                        RunSteps(oConn, null, Translator.Translate(StripPrefix(sSql)), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), oDs, null);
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

        public int GetData(string vAppName, string[] savSql, ref DataSet oDs, out string sErrMsg, bool bOutError = true)
        {
            sErrMsg = "";
            return GetData(vAppName, savSql, ref oDs, ref sErrMsg);
        }

        public int GetData(string vAppName, string[] savSql, out DataSet oDs, out string sErrMsg, int iOutForm = 0)
        {
            oDs = new DataSet();
            sErrMsg = "";
            return GetData(vAppName, savSql, ref oDs, ref sErrMsg);
        }

        /// <summary>Runs all statements in one transaction; rsResults gets each statement's row count. Returns 1, or less than 1 with the error (nothing is kept then).</summary>
        public int ExecuteSQL(string vAppName, string[] savSql, ref string[] rsResults, ref string sErrMsg)
        {
            try
            {
                List<string> asCounts = new List<string>();
                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    using (var oTrans = oConn.BeginTransaction())
                    {
                        foreach (string sSql in savSql)
                        {
                            if (sSql == null) continue;
                            int[] aiCount = { 0 };
                            RunSteps(oConn, oTrans, Translator.Translate(StripPrefix(sSql)), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), new DataSet(), aiCount);
                            asCounts.Add(aiCount[0].ToString());
                        }
                        oTrans.Commit();
                    }
                }
                rsResults = asCounts.ToArray();
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>The first column of the first row of the statement's result ("" when there is none).</summary>
        public Enumerators.ReturnCodes GetFieldValue(string sSql, ref string rsValue, ref string sErrMsg)
        {
            DataSet oDs = new DataSet();
            if (GetData(Native, new string[] { sSql }, ref oDs, ref sErrMsg) < 1) return Enumerators.ReturnCodes.Failure;
            rsValue = oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? Convert.ToString(oDs.Tables[0].Rows[0][0]) : "";
            return Enumerators.ReturnCodes.Success;
        }

        /// <summary>The value of sField in the first row of sTable that meets sWhere (all rows when sWhere is empty).</summary>
        public Enumerators.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref string rsValue, ref string sErrMsg)
        {
            string sSql = "SELECT " + sField + " FROM " + sTable + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere);
            return GetFieldValue(sSql, ref rsValue, ref sErrMsg);
        }

        /// <summary>The value of sField in the first row of sTable that meets sWhere, as a number; SQLNoRecordFound when no row meets it.</summary>
        public Enumerators.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref int riValue, ref string sErrMsg)
        {
            DataSet oDs = new DataSet();
            string sSql = "SELECT " + sField + " FROM " + sTable + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere);
            if (GetData(Native, new string[] { sSql }, ref oDs, ref sErrMsg) < 1) return Enumerators.ReturnCodes.Failure;
            if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) return Enumerators.ReturnCodes.SQLNoRecordFound;
            riValue = ConvertToInt(oDs.Tables[0].Rows[0][0]);
            return Enumerators.ReturnCodes.Success;
        }

        /// <summary>Takes the next number of the counter column sField of sTable (SYS_COUNTERS) and advances it.</summary>
        public int GetNextID(string sField, string sTable, ref int riNextID, ref string sErrMsg)
        {
            return NextID(sField, sTable, null, null, ref riNextID, ref sErrMsg);
        }

        /// <summary>As GetNextID, on the row of sTable (MASTER_MST) whose sKeyField equals sKeyValue.</summary>
        public int GetNextID(string sField, string sTable, ref int riNextID, string sKeyField, string sKeyValue, ref string sErrMsg)
        {
            return NextID(sField, sTable, sKeyField, sKeyValue, ref riNextID, ref sErrMsg);
        }

        private int NextID(string sField, string sTable, string sKeyField, string sKeyValue, ref int riNextID, ref string sErrMsg)
        {
            try
            {
                foreach (string sName in new[] { sField, sTable, sKeyField ?? "X" })
                    if (!Regex.IsMatch(sName, @"^\w+$")) throw new ArgumentException("Not a column or table name: " + sName);
                string sSql = "UPDATE " + sTable + " SET " + sField + " = COALESCE(" + sField + ", 1) + 1" +
                              (sKeyField == null ? "" : " WHERE CAST(" + sKeyField + " AS text) = @key") + " RETURNING " + sField + " - 1";
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand(sSql, oConn))
                {
                    if (sKeyField != null) oCmd.Parameters.AddWithValue("key", sKeyValue);
                    oConn.Open();
                    object oValue = oCmd.ExecuteScalar();
                    if (oValue == null || oValue == DBNull.Value) throw new Exception("No counter " + sField + " in " + sTable + ".");
                    riNextID = Convert.ToInt32(oValue);
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>The database server's date and time.</summary>
        public int GetDate(ref string rsDate, ref string sErrMsg)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT localtimestamp(0)", oConn))
                {
                    oConn.Open();
                    rsDate = Convert.ToDateTime(oCmd.ExecuteScalar()).ToString(CultureInfo.CurrentCulture);
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>Escapes a value that the caller puts between quotes in its SQL.</summary>
        public string CompileSQL(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>Makes the LIKE wildcards of a value match literally (the caller adds its own %).</summary>
        public string CompileValueFilter(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        public string HandleWildCharsInWhereClause(string sValue)
        {
            return CompileValueFilter(sValue);
        }

        /// <summary>Makes the wildcards of a value match literally in a DataView RowFilter LIKE.</summary>
        public string CompileRowFilter(string sValue)
        {
            if (sValue == null) return "";
            return Regex.Replace(sValue, @"[\[\]\*%]", m => "[" + m.Value + "]");
        }

        /// <summary>The share type a new comment of the association type starts with: no table names a default, so comments start unshared (0).</summary>
        public int GetDefaultCommentShareType(int iAssociationType)
        {
            return 0;
        }

        /// <summary>The file types restricted for the object (genealogy) and sub type, from the gateway.</summary>
        public int GetRestrictedFileTypes(ref DataSet oDsFileTypes, int iObjectId, NucleusEnumerators.Document.Objects eObject, NucleusEnumerators.Document.ObjectSubType eSubType, ref string sErrMsg)
        {
            Tools oThis = this;
            return (int)new Nucleus_GateWay.cDocument(ref oThis).GetRestrictedFileTypes(iObjectId, eObject, eSubType, ref oDsFileTypes, ref sErrMsg);
        }

        /// <summary>The database is SQL Server's stand-in, so the Oracle branches stay unused.</summary>
        public Enumerators.ControlData.DatabaseType DB_Type
        {
            get { return Enumerators.ControlData.DatabaseType.SqlServer; }
        }

        /// <summary>Checks the FILE_TYPE (".EXT") of each row of the first table against the restricted file types;
        /// a restricted one gets ERROR and ERROR_INDEX and the result is -1. Without bNoMessage the reason is shown.</summary>
        public int GetRestrictedFileTypes(DataSet oDsFileTypes, ref string sErrMsg, bool bNoMessage)
        {
            try
            {
                DataTable oDt = oDsFileTypes.Tables[0];
                int iRet = 1;
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT 1 FROM WRENCH_FILE_TYPE_MASTER WHERE IS_RESTRICTED = 1 AND ltrim(FILE_TYPE, '.') = ltrim(CAST(@type AS citext), '.')", oConn))
                {
                    oCmd.Parameters.Add(new NpgsqlParameter("type", DbType.String));
                    oConn.Open();
                    for (int i = 0; i < oDt.Rows.Count; i++)
                    {
                        string sType = Convert.ToString(oDt.Rows[i]["FILE_TYPE"]);
                        oCmd.Parameters[0].Value = sType;
                        if (oCmd.ExecuteScalar() == null) continue;
                        sErrMsg = "The file type " + sType + " is restricted: " + Convert.ToString(oDt.Rows[i]["PATH"]);
                        oDt.Rows[i]["ERROR"] = sErrMsg;
                        if (oDt.Columns.Contains("ERROR_INDEX")) oDt.Rows[i]["ERROR_INDEX"] = i;
                        iRet = -1;
                    }
                }
                if (iRet == -1 && !bNoMessage)
                    System.Windows.Forms.MessageBox.Show(sErrMsg, ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return iRet;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        private static void RunSteps(NpgsqlConnection oConn, NpgsqlTransaction oTrans, List<Step> aoSteps, Dictionary<string, object> oVars, DataSet oDs, int[] aiCount)
        {
            foreach (Step oStep in aoSteps)
            {
                if (oStep.Condition != null)
                {
                    object oTrue = Scalar(oConn, oTrans, "SELECT CASE WHEN " + Bind(oStep.Condition, oVars) + " THEN 1 ELSE 0 END");
                    RunSteps(oConn, oTrans, Convert.ToInt32(oTrue) == 1 ? oStep.Then : oStep.Else, oVars, oDs, aiCount);
                }
                else if (oStep.Variable != null)
                    oVars[oStep.Variable] = Scalar(oConn, oTrans, Bind(oStep.Sql, oVars));
                else
                    Fill(oConn, oTrans, Bind(oStep.Sql, oVars), oDs, aiCount);
            }
        }

        /// <summary>Puts the values of the batch's @variables into the statement.</summary>
        private static string Bind(string sSql, Dictionary<string, object> oVars)
        {
            if (oVars.Count == 0) return sSql;
            return Regex.Replace(sSql, @"@(\w+)", m =>
            {
                object oValue;
                if (!oVars.TryGetValue(m.Groups[1].Value, out oValue)) return m.Value;
                if (oValue == null || oValue == DBNull.Value) return "NULL";
                if (oValue is string) return "'" + ((string)oValue).Replace("'", "''") + "'";
                return Convert.ToString(oValue, CultureInfo.InvariantCulture);
            });
        }

        private static object Scalar(NpgsqlConnection oConn, NpgsqlTransaction oTrans, string sSql)
        {
            using (var oCmd = new NpgsqlCommand(sSql, oConn, oTrans))
                return oCmd.ExecuteScalar();
        }

        /// <summary>Appends each result set of the statement to oDs as Table, Table1, ... with SQL Server's column names and types.</summary>
        private static void Fill(NpgsqlConnection oConn, NpgsqlTransaction oTrans, string sSql, DataSet oDs, int[] aiCount)
        {
            using (var oCmd = new NpgsqlCommand(sSql, oConn, oTrans))
            using (var oRdr = oCmd.ExecuteReader())
            {
                do
                {
                    if (oRdr.FieldCount == 0) continue;
                    string sTable = "Table";
                    for (int n = oDs.Tables.Count; oDs.Tables.Contains(sTable); n++) sTable = "Table" + n;
                    DataTable oDt = new DataTable(sTable);
                    for (int i = 0; i < oRdr.FieldCount; i++)
                    {
                        string sName = oRdr.GetName(i);
                        if (sName == sName.ToLowerInvariant()) sName = sName.ToUpperInvariant();
                        string sUnique = sName;
                        for (int n = 1; oDt.Columns.Contains(sUnique); n++) sUnique = sName + n;
                        Type oType = oRdr.GetFieldType(i);
                        if (oType == typeof(long)) oType = typeof(int);
                        oDt.Columns.Add(sUnique, oType);
                    }
                    object[] aoValues = new object[oRdr.FieldCount];
                    oDt.BeginLoadData();
                    while (oRdr.Read())
                    {
                        oRdr.GetValues(aoValues);
                        for (int i = 0; i < aoValues.Length; i++)
                            if (aoValues[i] is long) aoValues[i] = Convert.ToInt32(aoValues[i]);
                        oDt.Rows.Add(aoValues);
                    }
                    oDt.EndLoadData();
                    oDs.Tables.Add(oDt);
                } while (oRdr.NextResult());
                if (aiCount != null && oRdr.RecordsAffected > 0) aiCount[0] += oRdr.RecordsAffected;
            }
        }
    }
}
