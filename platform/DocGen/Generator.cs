/*
 * Generates a document number through NumberGen. The project id is read from the first DOC_INFO
 * row. When the project has numbering templates, the one with the lowest template id is used;
 * otherwise the document module's numbering is used. The out overload only sets its outputs to
 * defaults and calls the ref one.
 */
using System;
using System.Data;
using NumberGenerator;
using Search;
using Shared;

namespace DocGen
{
    // Document numbers for the row of DOC_INFO of the map (its project): from the project's numbering template, else the documents' one.
    public class Generator
    {
        private Tools oTools;

        public Generator(ref Tools roTools)
        {
            oTools = roTools;
        }

        // The numbering templates of the project (TMPL_ID, TMPL_DESC).
        internal static DataTable ProjectTemplates(Tools oTools, int iOrderId)
        {
            // Also used by frmDocGen, so both offer the same templates in the same order.
            return SmallDb.Query(oTools,
                "SELECT T.TEMPLATE_ID AS TMPL_ID, COALESCE(T.TEMPLATE_DESC, T.TEMPLATE_CODE) AS TMPL_DESC, T.TEMPLATE_CODE AS TMPL_CODE FROM ORDER_DOC_NUM_TEMPLATE O JOIN NGEN_TEMPLATE_MASTER T ON T.TEMPLATE_ID = O.DOC_NUM_TEMPLATE_ID WHERE O.ORDER_ID = @p0 ORDER BY T.TEMPLATE_ID",
                iOrderId).Tables[0];
        }

        public int Generate(DataSet oDsMap, ref string rsNumber, ref string rsErr, DataSet oDsMapFields, ref DataSet roDsUpdateFlag, ref int riTemplateId)
        {
            try
            {
                int iOrderId = -1;
                // Without a DOC_INFO row, or with a null ORDER_ID, -1 is used as the project id.
                if (oDsMap != null && oDsMap.Tables.Contains("DOC_INFO") && oDsMap.Tables["DOC_INFO"].Rows.Count > 0 && oDsMap.Tables["DOC_INFO"].Rows[0]["ORDER_ID"] != DBNull.Value)
                    iOrderId = Convert.ToInt32(oDsMap.Tables["DOC_INFO"].Rows[0]["ORDER_ID"]);
                DataTable oDt = ProjectTemplates(oTools, iOrderId);
                NumberGen oNumGen = new NumberGen(ref oTools);
                // Only the first template row is used, even when the project has several.
                if (oDt.Rows.Count > 0)
                    return oNumGen.Generate(Convert.ToInt32(oDt.Rows[0]["TMPL_ID"]), "TEMPLATE", Type.Missing, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, true);
                return oNumGen.Generate((int)NucleusEnumerators.Nucleus_Objects.Document_Module, "MODULE", Type.Missing, ref rsNumber, ref rsErr, oDsMapFields, ref roDsUpdateFlag, ref riTemplateId, true);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Generate", "Generator", " DocGen");
                return -1;
            }
        }

        public int Generate(DataSet oDsMap, out string rsNumber, out string rsErr, object oDsMapFields, out DataSet roDsUpdateFlag, out int riTemplateId)
        {
            // Outputs get defaults first because out parameters must be assigned; a map-fields
            // value that is not a DataSet is passed on as null.
            rsNumber = string.Empty; rsErr = string.Empty; roDsUpdateFlag = null; riTemplateId = -1;
            return Generate(oDsMap, ref rsNumber, ref rsErr, oDsMapFields as DataSet, ref roDsUpdateFlag, ref riTemplateId);
        }
    }
}
