/*
 * Looks up the drive application configured for a genealogy and reports through ref arguments
 * whether it exists and is enabled. It returns 1 on success, and -1 with status -1 on error.
 */
using System;
using System.Data;
using Search;
using Shared;

namespace WrenchDrive
{
    // The drive application a genealogy is published to (DRIVE_APP_CONFIG).
    public class WrenchDrive
    {
        private Tools oTools;

        public WrenchDrive(ref Tools roTools)
        {
            oTools = roTools;
        }

        // riStatus: 0 no drive application for the genealogy, 1 one that is switched off, 2 one in use.
        public int CheckWrenchDriveConfigured(int iGenoKey, ref int riStatus, ref int riDriveAppId, ref string rsAppName)
        {
            try
            {
                // With several configurations an enabled one is taken first. A null IS_ENABLED
                // reads as 0.
                DataTable oDt = SmallDb.Query(oTools, "SELECT DRIVE_APP_ID, APP_NAME, COALESCE(IS_ENABLED, 0) AS IS_ENABLED FROM DRIVE_APP_CONFIG WHERE GENO_KEY = @p0 ORDER BY IS_ENABLED DESC LIMIT 1", iGenoKey).Tables[0];
                // The id and name keep their old values.
                if (oDt.Rows.Count == 0) { riStatus = 0; return 1; }
                riDriveAppId = Convert.ToInt32(oDt.Rows[0]["DRIVE_APP_ID"]);
                rsAppName = Convert.ToString(oDt.Rows[0]["APP_NAME"]);
                // Only IS_ENABLED 1 gives status 2; 0 or any other value gives 1.
                riStatus = Convert.ToInt32(oDt.Rows[0]["IS_ENABLED"]) == 1 ? 2 : 1;
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckWrenchDriveConfigured", "WrenchDrive", " WrenchDrive");
                riStatus = -1;
                return -1;
            }
        }
    }
}
