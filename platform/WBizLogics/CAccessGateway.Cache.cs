using System;
using System.Collections;
using Npgsql;
using Workflow;

namespace WBizLogics
{
    public static partial class CAccessGateway
    {
        /// <summary>The remembered answers of the user ("don't ask again"), kept per module.</summary>
        public enum SearhModule { QuickView, SELECT_ALL_LINKED_DOCUMENTS }

        /// <summary>The transaction that DBTransaction("B") opened; the BOM writes run inside it until "C" or "R".</summary>
        internal static cWFData oTransData;

        /// <summary>"B" begins a transaction (Pending), "C" commits it, "R" rolls it back (SUCCESS); ERROR with the message.</summary>
        public static CEnum.ReturnCodes DBTransaction(string sMode, ref string rsErr)
        {
            try
            {
                if (sMode == "B")
                {
                    oTransData = new cWFData(oTools);
                    oTransData.Begin();
                    return CEnum.ReturnCodes.Pending;
                }
                cWFData oData = oTransData;
                oTransData = null;
                if (oData != null && sMode == "C") oData.Commit();
                else if (oData != null) oData.RollBack();
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return CEnum.ReturnCodes.ERROR;
            }
        }

        /// <summary>The values the user saved for the module (USER_OPERATION_CACHE).</summary>
        public static ArrayList Get_SearchValueFromCache(SearhModule eModule)
        {
            ArrayList oValues = new ArrayList();
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oCmd = new NpgsqlCommand("SELECT CACHE_VALUE FROM USER_OPERATION_CACHE WHERE LOGIN_NAME = CAST(@l AS citext) AND CACHE_KEY = CAST(@k AS citext)", oConn))
            {
                oCmd.Parameters.AddWithValue("l", oTools.LoginName ?? "");
                oCmd.Parameters.AddWithValue("k", "SEARCH_" + eModule);
                oConn.Open();
                object oValue = oCmd.ExecuteScalar();
                if (oValue != null && oValue != DBNull.Value) oValues.Add(oValue.ToString());
            }
            return oValues;
        }

        /// <summary>Saves the user's value for the module.</summary>
        public static void Save_SearchValueToCache(string sValue, SearhModule eModule)
        {
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oCmd = new NpgsqlCommand("INSERT INTO USER_OPERATION_CACHE (LOGIN_NAME, CACHE_KEY, CACHE_VALUE) VALUES (@l, @k, @v)" +
                " ON CONFLICT (LOGIN_NAME, CACHE_KEY) DO UPDATE SET CACHE_VALUE = EXCLUDED.CACHE_VALUE", oConn))
            {
                oCmd.Parameters.AddWithValue("l", oTools.LoginName ?? "");
                oCmd.Parameters.AddWithValue("k", "SEARCH_" + eModule);
                oCmd.Parameters.AddWithValue("v", sValue ?? "");
                oConn.Open();
                oCmd.ExecuteNonQuery();
            }
        }
    }
}
