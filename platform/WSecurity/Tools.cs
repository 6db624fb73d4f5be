using System;
using Npgsql;

namespace WSecurity
{
    /// <summary>The security services of the session: whether the user is an administrator.</summary>
    public class Tools
    {
        private Shared.Tools oTools;

        public Tools(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>1 when the user belongs to the administrators' group (USERS_IN_GROUP, GROUP_CODE ADMIN), 0 when not, -1 on error.</summary>
        public int GetAdminAccess(string sLoginName, ref string rsErr)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT COUNT(*) FROM USERS_IN_GROUP WHERE LOGIN_NAME = CAST(@login AS citext) AND GROUP_CODE = CAST(@group AS citext)", oConn))
                {
                    oCmd.Parameters.AddWithValue("login", sLoginName ?? "");
                    oCmd.Parameters.AddWithValue("group", AdminGroup);
                    oConn.Open();
                    return Convert.ToInt32(oCmd.ExecuteScalar()) > 0 ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetAdminAccess", "Tools", "WSecurity");
                return -1;
            }
        }

        public const string AdminGroup = "ADMIN";
    }

    public enum CalledFrom { WorkSpace = 1 }
}

// A namespace, so that `using WSecurity;` brings no second Enumerators beside Shared.Enumerators.
namespace WSecurity.Enumerators
{
    public enum Security { Read = 1 }
    public enum GeneralSecurity { Revise = 1, SendCommNotification = 2 }
    public enum ReceiverType { Users = 1 }
}
