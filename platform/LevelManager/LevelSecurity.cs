using System;
using System.Data;
using Search;
using Shared;

namespace LevelManager
{
    // Administration rights on the genealogy levels.
    public class LevelSecurity
    {
        private Tools oTools;

        public LevelSecurity(ref Tools roTools)
        {
            oTools = roTools;
        }

        // 1 when the user, or a group of the user (given back in rsSecCode), holds every right on every object; 0 otherwise.
        public int GetAdminAccess(string sLoginName, ref string rsSecCode)
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools,
                    "SELECT COALESCE(R.GROUP_CODE, R.LOGIN_NAME) FROM SEC_OBJECT_RIGHTS R WHERE R.OBJECT_TYPE = -1 AND R.OBJECT_ID = -1 AND R.RIGHTS = -1 " +
                    "AND (R.LOGIN_NAME = @p0 OR R.GROUP_CODE IN (SELECT GROUP_CODE FROM USERS_IN_GROUP WHERE LOGIN_NAME = @p0)) LIMIT 1", sLoginName).Tables[0];
                if (oDt.Rows.Count == 0) return 0;
                rsSecCode = Convert.ToString(oDt.Rows[0][0]);
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetAdminAccess", "LevelSecurity", " LevelManager");
                return -1;
            }
        }
    }
}
