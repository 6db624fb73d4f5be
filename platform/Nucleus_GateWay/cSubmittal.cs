using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Submittal packages (SUBMITTAL_HEADER) and the document files they carry (SUBMITTAL_FILES).
    public class cSubmittal : GwBase
    {
        public cSubmittal(ref Tools oApp) : base(oApp, "cSubmittal") { }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchema(NucleusEnumerators.Submittal.Operations eOperation, ref DataSet roDs, ref string rsErr) { return Schema("GetSchema", ref roDs, ref rsErr); }

        // ReplaceFile: the package's file (SUBMITTAL_FILE_ID) takes the new file; Add_Edit_SubmittalPackageDocument: the documents join the package.
        public NucleusEnumerators.ReturnCode_Nucleus SubmittalOperations(NucleusEnumerators.Submittal.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = roDs;
                string sFirstErr = string.Empty;
                DataTable oDt = eOperation == NucleusEnumerators.Submittal.Operations.ReplaceFile && oDs.Tables.Contains("INPUT_REPLACE_FILE_DETAILS") && oDs.Tables["INPUT_REPLACE_FILE_DETAILS"].Rows.Count > 0
                    ? oDs.Tables["INPUT_REPLACE_FILE_DETAILS"] : (oDs.Tables.Contains("SUBMITTAL_DETAILS") && oDs.Tables["SUBMITTAL_DETAILS"].Rows.Count > 0 ? oDs.Tables["SUBMITTAL_DETAILS"] : Main(oDs));
                DataRow oMain = Main(oDs).Rows.Count > 0 ? Main(oDs).Rows[0] : null;
                foreach (DataRow oDr in oDt.Rows)
                {
                    try
                    {
                        oData.InTransaction(() =>
                        {
                            int iSubmittalId = GwData.Int(oDr, "SUBMITTAL_ID", GwData.Int(oMain, "SUBMITTAL_ID"));
                            if (eOperation == NucleusEnumerators.Submittal.Operations.ReplaceFile)
                            {
                                int iSubFileId = GwData.Int(oDr, "SUBMITTAL_FILE_ID", GwData.Int(oMain, "SUBMITTAL_FILE_ID"));
                                if (oData.Exec("UPDATE SUBMITTAL_FILES SET FILE_ID = @p1 WHERE SUBMITTAL_FILE_ID = @p0", iSubFileId, GwData.Int(oDr, "NEW_FILE_ID")) == 0)
                                    throw new Exception("Submittal file " + iSubFileId + " does not exist.");
                            }
                            else
                            {
                                int iDocId = GwData.Int(oDr, "IDOC_ID");
                                object oFile = oData.Scalar("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
                                if (oFile == null) throw new Exception("Document " + iDocId + " does not exist.");
                                oData.Exec("DELETE FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @p0 AND IDOC_ID = @p1", iSubmittalId, iDocId);
                                oData.Insert("SUBMITTAL_FILES", new Dictionary<string, object> { { "SUBMITTAL_FILE_ID", oData.NextID("NEXT_SUBMITTAL_FILE_ID") },
                                    { "SUBMITTAL_ID", iSubmittalId }, { "IDOC_ID", iDocId }, { "INT_REV_NO", GwData.Value(oDr, "INT_REV_NO") }, { "FILE_ID", oFile } });
                            }
                        });
                        Status(oDr, 1, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        Status(oDr, -1, ex.Message);
                        if (sFirstErr.Length == 0) sFirstErr = ex.Message;
                    }
                }
                if (sFirstErr.Length > 0) { rsErr = sFirstErr; return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "SubmittalOperations", ref rsErr); }
        }

        // The package (SUBMITTAL_HEADER, with its project) and its files (FILE_DETAILS).
        public NucleusEnumerators.ReturnCode_Nucleus GetSubmittalDetails(int iSubmittalId, List<NucleusEnumerators.Submittal.SubmittalProperties> lProperties, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = oData.Fill("SELECT SH.*, OM.ORDER_NO FROM SUBMITTAL_HEADER SH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = SH.ORDER_ID WHERE SH.SUBMITTAL_ID = @p0;" +
                    " SELECT SF.SUBMITTAL_FILE_ID, SF.IDOC_ID, SF.INT_REV_NO, SF.FILE_ID, FI.ORIGINAL_F_NAME, DI.DOC_NO, DI.SHEET_NO FROM SUBMITTAL_FILES SF LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = SF.FILE_ID" +
                    " LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = SF.IDOC_ID WHERE SF.SUBMITTAL_ID = @p0 ORDER BY SF.SUBMITTAL_FILE_ID", iSubmittalId);
                oDs.Tables[0].TableName = "SUBMITTAL_HEADER";
                oDs.Tables[1].TableName = "FILE_DETAILS";
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetSubmittalDetails", ref rsErr); }
        }

        // The packages (Tables[0]) that the condition (the module's text) selects.
        public NucleusEnumerators.ReturnCode_Nucleus GetSubmittalWorkspace(string sLoginName, int iPageRecords, string sColumns, string sWhere, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                string sFilter = GwData.Condition(sWhere);
                roDs = oData.Fill("SELECT * FROM (SELECT SH.*, OM.ORDER_NO, (SELECT COUNT(*) FROM SUBMITTAL_FILES SF WHERE SF.SUBMITTAL_ID = SH.SUBMITTAL_ID) AS FILE_COUNT" +
                    " FROM SUBMITTAL_HEADER SH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = SH.ORDER_ID) Q WHERE 1 = 1 " + sFilter + " ORDER BY SUBMITTAL_ID DESC" + (iPageRecords > 0 ? " LIMIT " + iPageRecords : ""));
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetSubmittalWorkspace", ref rsErr); }
        }
    }
}
