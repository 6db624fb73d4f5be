using System;
using System.Data;
using Search;
using Shared;

namespace ACIS
{
    // The program's base view of its Tools: the captions its result sets use. A Tools converts to it.
    public class BaseTools
    {
        private Tools oTools;

        public BaseTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        public static explicit operator BaseTools(Tools oTools)
        {
            return new BaseTools(ref oTools);
        }

        // The caption of the revision column (DOC_PROPERTIES_DISPLAY of REV_NO_VALUE), "Rev" when none is set.
        public string GetRevisionNameForResultSet()
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools, "SELECT FIELD_DESC FROM DOC_PROPERTIES_DISPLAY WHERE FIELD_NAME = 'REV_NO_VALUE' AND COALESCE(FIELD_DESC, '') <> '' LIMIT 1").Tables[0];
                return oDt.Rows.Count > 0 ? Convert.ToString(oDt.Rows[0][0]) : "Rev";
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetRevisionNameForResultSet", "BaseTools", " ACIS");
                return "Rev";
            }
        }
    }
}
