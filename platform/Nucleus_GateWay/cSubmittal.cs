/*
 * Registers the files of submittal packages as documents and reads packages back.
 * SubmittalOperations handles each INPUT_MAIN row on its own: it finds the unregistered file and
 * pairs the row with its document row by PROCESS_ID. It then either adds a new document through
 * cDocument or makes the file a new version of an existing one. Finally it records the document on
 * SUBMITTAL_FILES and writes the outcome back onto the row. The readers return one package's
 * header and files, or a filtered list of packages with their total count.
 */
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

        // Each package file (INPUT_MAIN: SUBMITTAL_FILE_ID, PROCESS_ID) is registered as a document, which SUBMITTAL_FILES then names.
        // ReplaceFile: the file becomes the new version of the document matched to it (INPUT_REPLACE_FILE_DETAILS, the same PROCESS_ID);
        // Add_Edit_SubmittalPackageDocument: the document described for it (INPUT_DOC_DETAILS, the same PROCESS_ID) is added with the file.
        public NucleusEnumerators.ReturnCode_Nucleus SubmittalOperations(NucleusEnumerators.Submittal.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = roDs;
                string sFirstErr = string.Empty;
                bool bReplace = eOperation == NucleusEnumerators.Submittal.Operations.ReplaceFile;
                // Looking up a missing table by name gives null, and every row then fails with "No
                // document is given".
                DataTable oDocs = oDs.Tables[bReplace ? "INPUT_REPLACE_FILE_DETAILS" : "INPUT_DOC_DETAILS"];
                foreach (DataRow oDr in Main(oDs).Rows)
                {
                    try
                    {
                        int iSubFileId = GwData.Int(oDr, "SUBMITTAL_FILE_ID");
                        // IDOC_ID IS NULL selects only unregistered files, so a registered file
                        // finds nothing here, which is why the message covers both cases.
                        object oFile = oData.Scalar("SELECT FILE_ID FROM SUBMITTAL_FILES WHERE SUBMITTAL_FILE_ID = @p0 AND IDOC_ID IS NULL", iSubFileId);
                        if (oFile == null || oFile == DBNull.Value) throw new Exception("Submittal file " + iSubFileId + " does not exist or is registered.");
                        DataRow oDoc = null;
                        // Rows are matched on PROCESS_ID as text; with several matches the last
                        // one wins.
                        if (oDocs != null) foreach (DataRow oD in oDocs.Rows) if (GwData.Text(oD, "PROCESS_ID") == GwData.Text(oDr, "PROCESS_ID")) oDoc = oD;
                        if (oDoc == null) throw new Exception("No document is given for submittal file " + iSubFileId + ".");
                        int iDocId = GwData.Int(oDoc, "IDOC_ID");
                        if (!bReplace)
                        {
                            DataSet oDsAdd = new DataSet();
                            // Clone copies only the columns, so the new DataSet holds just this
                            // one document row, named INPUT_MAIN, with the package file as its
                            // FILE_ID.
                            oDsAdd.Tables.Add(oDocs.Clone());
                            oDsAdd.Tables[0].TableName = "INPUT_MAIN";
                            oDsAdd.Tables[0].ImportRow(oDoc);
                            oDsAdd.Tables[0].Rows[0]["FILE_ID"] = oFile;
                            string sErr = string.Empty;
                            Tools oTl = oTools;
                            // The document is added by this call before the transaction below
                            // opens, and its id is then read back from the row.
                            if (new cDocument(ref oTl).AddDocument(ref oDsAdd, ref sErr, true, true) != NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);
                            iDocId = GwData.Int(oDsAdd.Tables[0].Rows[0], "IDOC_ID");
                        }
                        oData.InTransaction(() =>
                        {
                            DataTable oDt = oData.Table("SELECT INT_REV_NO, VERSION_NO FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
                            if (oDt.Rows.Count == 0) throw new Exception("Document " + iDocId + " does not exist.");
                            if (bReplace)
                            {
                                // The version is one past the document's current one, so 3 becomes
                                // 4. The same values go to DOC_INFO and to the DOC_INFO_REV row of
                                // the current INT_REV_NO, and DOC_INFO_VER gets a row for the new
                                // version.
                                Dictionary<string, object> d = new Dictionary<string, object> { { "FILE_ID", oFile }, { "VERSION_NO", GwData.Int(oDt.Rows[0], "VERSION_NO") + 1 },
                                    { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } };
                                oData.Update("DOC_INFO", d, "IDOC_ID", iDocId);
                                oData.Update("DOC_INFO_REV", d, "IDOC_ID", iDocId, "INT_REV_NO", oDt.Rows[0]["INT_REV_NO"]);
                                oData.Insert("DOC_INFO_VER", new Dictionary<string, object> { { "IDOC_ID", iDocId }, { "INT_REV_NO", oDt.Rows[0]["INT_REV_NO"] }, { "VERSION_NO", d["VERSION_NO"] },
                                    { "FILE_ID", oFile }, { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
                            }
                            // Setting IDOC_ID marks the file as registered, so the query above
                            // rejects it on any later call.
                            oData.Exec("UPDATE SUBMITTAL_FILES SET IDOC_ID = @p1, INT_REV_NO = @p2 WHERE SUBMITTAL_FILE_ID = @p0", iSubFileId, iDocId, oDt.Rows[0]["INT_REV_NO"]);
                        });
                        // The result columns are added as string columns, so the ids come back as
                        // text.
                        foreach (string sCol in new[] { "IDOC_ID", "NEW_FILE_ID" }) if (!oDr.Table.Columns.Contains(sCol)) oDr.Table.Columns.Add(sCol, typeof(string));
                        oDr["IDOC_ID"] = iDocId;
                        oDr["NEW_FILE_ID"] = oFile;
                        Status(oDr, 1, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        Status(oDr, -1, ex.Message);
                        // Every row is tried; the first error becomes rsErr, and each failed row
                        // carries its own message.
                        if (sFirstErr.Length == 0) sFirstErr = ex.Message;
                    }
                }
                if (sFirstErr.Length > 0) { rsErr = sFirstErr; return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "SubmittalOperations", ref rsErr); }
        }

        // The package (SUBMITTAL_HEADER, with its project) and its files (FILE_DETAILS; FILE_ID only once the file is registered as a document, IDOC_ID).
        public NucleusEnumerators.ReturnCode_Nucleus GetSubmittalDetails(int iSubmittalId, List<NucleusEnumerators.Submittal.SubmittalProperties> lProperties, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = oData.Fill("SELECT SH.*, OM.ORDER_NO FROM SUBMITTAL_HEADER SH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = SH.ORDER_ID WHERE SH.SUBMITTAL_ID = @p0;" +
                    " SELECT SF.SUBMITTAL_FILE_ID, SF.IDOC_ID, SF.INT_REV_NO, CASE WHEN SF.IDOC_ID IS NULL THEN NULL ELSE SF.FILE_ID END AS FILE_ID, FI.ORIGINAL_F_NAME, DI.DOC_NO, DI.SHEET_NO FROM SUBMITTAL_FILES SF LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = SF.FILE_ID" +
                    " LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = SF.IDOC_ID WHERE SF.SUBMITTAL_ID = @p0 ORDER BY SF.SUBMITTAL_FILE_ID", iSubmittalId);
                oDs.Tables[0].TableName = "SUBMITTAL_HEADER";
                oDs.Tables[1].TableName = "FILE_DETAILS";
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetSubmittalDetails", ref rsErr); }
        }

        // The packages (Tables[0]) that the condition (the module's text) selects, and their count (Tables[1]).
        public NucleusEnumerators.ReturnCode_Nucleus GetSubmittalWorkspace(string sLoginName, int iPageRecords, string sColumns, string sWhere, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The condition is appended to an outer query, so it can use FILE_COUNT and
                // ORDER_NO as well as the header's columns.
                string sQuery = "SELECT * FROM (SELECT SH.*, OM.ORDER_NO, (SELECT COUNT(*) FROM SUBMITTAL_FILES SF WHERE SF.SUBMITTAL_ID = SH.SUBMITTAL_ID) AS FILE_COUNT" +
                    " FROM SUBMITTAL_HEADER SH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = SH.ORDER_ID) Q WHERE 1 = 1 " + GwData.Condition(sWhere);
                // The count query repeats the filtered query without ORDER BY or LIMIT, so
                // TOTAL_COUNT counts every match: with 57 matches and iPageRecords 20, Tables[0]
                // holds 20 rows and TOTAL_COUNT is 57. A value of 0 or less returns all rows.
                roDs = oData.Fill(sQuery + " ORDER BY SUBMITTAL_ID DESC" + (iPageRecords > 0 ? " LIMIT " + iPageRecords : "") + "; SELECT COUNT(*) AS TOTAL_COUNT FROM (" + sQuery + ") C");
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetSubmittalWorkspace", ref rsErr); }
        }
    }
}
