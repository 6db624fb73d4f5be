/*
 * Checks a login name against USER_MSTR with a case-insensitive citext match and, when a row
 * exists and is not disabled, copies the stored login and user name into the shared Tools, which
 * the main window title and the document code read later.
 */
using System;
using Npgsql;
using Shared;

namespace Shell
{
    /// <summary>Logs a user in: the login must be a row of USER_MSTR that is not disabled.</summary>
    public static class Login
    {
        /// <summary>
        /// Returns 1 on success, -1 when no row matches, -2 when the row is disabled and -3 with
        /// the exception text on any failure; roTools is changed only on success.
        /// </summary>
        public static int LogIn(ref Tools roTools, string sLoginName, ref string sErrMsg)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(roTools.ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT LOGIN_NAME, USER_NAME, USERDISABLED FROM USER_MSTR WHERE LOGIN_NAME = CAST(@login AS citext)", oConn))
                {
                    // A null name is sent as an empty string, so the parameter value is never
                    // null.
                    oCmd.Parameters.AddWithValue("login", sLoginName ?? "");
                    oConn.Open();
                    using (var oRdr = oCmd.ExecuteReader())
                    {
                        if (!oRdr.Read())
                        {
                            sErrMsg = "The user '" + sLoginName + "' is not known.";
                            return -1;
                        }
                        // Any non-zero USERDISABLED refuses the login; only the first matching row
                        // is read.
                        if (Convert.ToInt32(oRdr["USERDISABLED"]) != 0)
                        {
                            sErrMsg = "The user '" + sLoginName + "' is disabled.";
                            return -2;
                        }
                        // The stored spelling is kept, not the typed one, because the citext cast
                        // ignores case: typing "USER1" for a stored "user1" sets LoginName to
                        // "user1".
                        roTools.LoginName = oRdr["LOGIN_NAME"].ToString();
                        roTools.sLogin_ID = roTools.LoginName;
                        roTools.UserName = oRdr["USER_NAME"].ToString();
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -3;
            }
        }
    }
}
