using System;
using System.Data;
using Search;
using Shared;

namespace LevelManager
{
    // The genealogy tree (GENEALOGY): the string of a genealogy, its combinations, the genealogy of an object type.
    public class LevelTools
    {
        private Tools oTools;

        public LevelTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        // The OBJECT code of GENEALOGY rows for an object type (documents 0, parts 2, product structures 8, as the module's SQL reads them).
        internal static int ObjectCode(Enumerators.Objects eObject)
        {
            switch (eObject)
            {
                case Enumerators.Objects.Parts: return 2;
                case Enumerators.Objects.PLM: return 8;
                case Enumerators.Objects.Project: return (int)NucleusEnumerators.Nucleus_Objects.Project;
                case Enumerators.Objects.Task: return (int)NucleusEnumerators.Nucleus_Objects.TASK;
                case Enumerators.Objects.Transmittal: return (int)NucleusEnumerators.Nucleus_Objects.TRANSMITTAL;
                case Enumerators.Objects.Preferences: return 18;
                default: return 0;
            }
        }

        private int Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "LevelTools", " LevelManager");
            return -1;
        }

        // The genealogy string of the key; rsErr gets the error. Returns 1, 0 when the key is unknown.
        public int Get_Genealogy_String(Enumerators.Objects eObject, int iGenoKey, ref string rsGenealogy, ref string rsErr)
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools, "SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = @p0", iGenoKey).Tables[0];
                if (oDt.Rows.Count == 0) { rsGenealogy = string.Empty; return 0; }
                rsGenealogy = Convert.ToString(oDt.Rows[0][0]);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "Get_Genealogy_String", ref rsErr); }
        }

        public int Get_Genealogy_String(Enumerators.Objects eObject, int iGenoKey, out string rsGenealogy, out string rsErr, bool bOut = true)
        {
            rsGenealogy = string.Empty; rsErr = string.Empty;
            return Get_Genealogy_String(eObject, iGenoKey, ref rsGenealogy, ref rsErr);
        }

        // The single genealogy of an object type that has no tree of its own (the first of the type).
        public int GetObjectGenokey(Enumerators.Objects eObject, ref int riGenoKey, ref string rsErr)
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools, "SELECT GENO_KEY FROM GENEALOGY WHERE OBJECT = @p0 ORDER BY GENO_KEY LIMIT 1", ObjectCode(eObject)).Tables[0];
                riGenoKey = oDt.Rows.Count > 0 ? Convert.ToInt32(oDt.Rows[0][0]) : -1;
                return riGenoKey > 0 ? 1 : 0;
            }
            catch (Exception ex) { return Fail(ex, "GetObjectGenokey", ref rsErr); }
        }

        // The genealogy and the levels above it (GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION), top first.
        public int GetSelectedGenealogy(Enumerators.Objects eObject, int iGenoKey, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                roDt = SmallDb.Query(oTools,
                    "WITH RECURSIVE UP AS (SELECT GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING, 0 AS DEPTH FROM GENEALOGY WHERE GENO_KEY = @p0 " +
                    "UNION ALL SELECT G.GENO_KEY, G.PARENT_GENO_KEY, G.LEVEL_NUMBER, G.LEVEL_CODE, G.LEVEL_DESCRIPTION, G.GENEALOGY_STRING, UP.DEPTH + 1 FROM GENEALOGY G JOIN UP ON G.GENO_KEY = UP.PARENT_GENO_KEY WHERE UP.DEPTH < 50) " +
                    "SELECT GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING FROM UP ORDER BY DEPTH DESC", iGenoKey).Tables[0];
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "GetSelectedGenealogy", ref rsErr); }
        }
    }
}
