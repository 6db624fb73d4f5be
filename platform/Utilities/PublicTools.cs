/*
 * Collects helpers for a document's links to tasks, projects and transmittals; each class keeps
 * the Tools it was built with and runs its SQL through UtilData. WBSPublicTools reads and writes
 * WBS_OBJECTS rows with OBJECT_TYPE 0 to tie documents to tasks, reports task completion and shows
 * linked documents. OrderTools reads approval codes for a project or for a document's genealogy
 * and sets a document's project, and TransmittalTools creates a transmittal with its documents in
 * one call. Most methods return 1 on success and -1 after logging, writing the exception text to
 * rsErr when they take one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>The program's name for message captions where no Tools is at hand.</summary>
    public static class Helper
    {
        /// <summary>
        /// Defaults to "Document" until set.
        /// </summary>
        public static string ApplicationName { get; set; } = "Document";
    }

    /// <summary>The work-breakdown (task) side of documents: the tasks a document is linked to.</summary>
    public class WBSPublicTools
    {
        private Tools oTools;

        public WBSPublicTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        private void LogError(Exception ex, string sMethod)
        {
            // Errors while logging are swallowed, so the callers' catch blocks never throw.
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "WBSPublicTools", " Utilities"); } catch { }
        }

        /// <summary>The first task the object is linked to (WBS_OBJECTS); -1 when none.</summary>
        public int Get_Task_ID(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, ref int riTaskId, ref string rsErr)
        {
            try
            {
                // MIN picks the lowest task id when the object is linked to several. The lookup
                // always uses OBJECT_TYPE 0 whatever eObject is, and the method returns 1 even
                // when no link exists.
                riTaskId = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT MIN(TASK_ID) FROM WBS_OBJECTS WHERE OBJECT_ID = @o AND OBJECT_TYPE = 0", "o", iObjectId));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_Task_ID");
                return -1;
            }
        }

        /// <summary>All tasks the document is linked to (Tables[0] TASK_ID, TASK_NAME).</summary>
        public int Get_Task_ID(int iDocId, int iRevNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // The LEFT JOIN keeps links whose task has no WBS_DETAILS row, leaving TASK_NAME
                // empty; the revision is not part of the filter, so every revision returns the
                // same links.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT W.TASK_ID, D.TASK_NAME FROM WBS_OBJECTS W LEFT JOIN WBS_DETAILS D ON D.TASK_ID = W.TASK_ID " +
                    "WHERE W.OBJECT_ID = @o AND W.OBJECT_TYPE = 0 ORDER BY W.TASK_ID", "o", iDocId));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_Task_ID");
                return -1;
            }
        }

        /// <summary>The task an item of the given kind ("DOC") is linked to.</summary>
        public int Get_Task_ID_LinkItem(int iObjectId, ref int riTaskId, string sObjectType, ref string rsErr)
        {
            // Delegates to the object overload as a document, whatever sObjectType holds.
            return Get_Task_ID(iObjectId, NucleusEnumerators.Nucleus_Objects.DOCUMENT, ref riTaskId, ref rsErr);
        }

        /// <summary>1 when a workflow runs on the task, else 0.</summary>
        public int Task_Has_WF(int iTaskId)
        {
            try
            {
                // A returned value means at least one workflow run exists on the task and null
                // means none; -1 comes only from an exception.
                return UtilData.Scalar(oTools, "SELECT 1 FROM WF_RUN WHERE OBJECT_ID = @t AND OBJECT_TYPE = 'TSK'", "t", iTaskId) != null ? 1 : 0;
            }
            catch (Exception ex)
            {
                LogError(ex, "Task_Has_WF");
                return -1;
            }
        }

        /// <summary>Links the documents (IDOC_ID, DOC_NO) to the chosen matching tasks, or to the tasks planned for their numbers.</summary>
        public int Refer_Link_Doc(ref DataTable roDtDocs, DataSet oDsMatchingTasks)
        {
            try
            {
                foreach (DataRow oDr in roDtDocs.Rows)
                {
                    int iDocId = UtilData.ToInt(oDr["IDOC_ID"]);
                    List<int> lstTasks = new List<int>();
                    // A matching-task set with at least one table replaces the DOC_NO lookup for
                    // every document, even when that table has no rows; a row counts when there is
                    // no CHK column or CHK reads "1" or "True".
                    if (oDsMatchingTasks != null && oDsMatchingTasks.Tables.Count > 0)
                    {
                        foreach (DataRow oDrTask in oDsMatchingTasks.Tables[0].Rows)
                            if (!oDrTask.Table.Columns.Contains("CHK") || Convert.ToString(oDrTask["CHK"]) == "1" || Convert.ToString(oDrTask["CHK"]) == "True")
                                lstTasks.Add(UtilData.ToInt(oDrTask["TASK_ID"]));
                    }
                    else
                    {
                        // Otherwise each document gets the tasks whose DOC_NO equals its own.
                        foreach (DataRow oDrTask in UtilData.Query(oTools, "SELECT TASK_ID FROM WBS_DETAILS WHERE DOC_NO = @n", "n", Convert.ToString(oDr["DOC_NO"])).Rows)
                            lstTasks.Add(UtilData.ToInt(oDrTask["TASK_ID"]));
                    }
                    // NOT EXISTS makes the link idempotent, so a rerun adds nothing; a failure
                    // mid-loop returns -1 and keeps the links already made.
                    foreach (int iTaskId in lstTasks)
                        UtilData.Execute(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) SELECT @t, @o, 0, 0 " +
                            "WHERE NOT EXISTS (SELECT 1 FROM WBS_OBJECTS WHERE TASK_ID = @t AND OBJECT_ID = @o AND OBJECT_TYPE = 0)", "t", iTaskId, "o", iDocId);
                }
                return 1;
            }
            catch (Exception ex)
            {
                LogError(ex, "Refer_Link_Doc");
                return -1;
            }
        }

        /// <summary>Links a correspondence to a task.</summary>
        public int LinkCorrespondenceToTask(int iTaskId, int iCorrDocId, string sSubject, ref string rsErr)
        {
            try
            {
                // Same insert as Refer_Link_Doc but with LINK_TYPE 1; the existence check ignores
                // LINK_TYPE, so an object already linked to the task is left as it is.
                UtilData.Execute(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) SELECT @t, @o, 0, 1 " +
                    "WHERE NOT EXISTS (SELECT 1 FROM WBS_OBJECTS WHERE TASK_ID = @t AND OBJECT_ID = @o AND OBJECT_TYPE = 0)", "t", iTaskId, "o", iCorrDocId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "LinkCorrespondenceToTask");
                return -1;
            }
        }

        /// <summary>The share of the document's tasks that are complete (STATUS = 1), and their names.</summary>
        public int CaptureActualPercentage(int iDocId, int iGenoKey, ref string[] rsTaskNames, ref decimal rdPercent, ref string rsErr)
        {
            try
            {
                // The inner join leaves out links whose task is missing from WBS_DETAILS, so they
                // count toward neither total.
                DataTable oDt = UtilData.Query(oTools, "SELECT D.TASK_NAME, D.STATUS FROM WBS_OBJECTS W JOIN WBS_DETAILS D ON D.TASK_ID = W.TASK_ID WHERE W.OBJECT_ID = @o AND W.OBJECT_TYPE = 0", "o", iDocId);
                rsTaskNames = new string[oDt.Rows.Count];
                int iDone = 0;
                for (int i = 0; i < oDt.Rows.Count; i++)
                {
                    rsTaskNames[i] = Convert.ToString(oDt.Rows[i]["TASK_NAME"]);
                    if (UtilData.ToInt(oDt.Rows[i]["STATUS"]) == 1) iDone++;
                }
                // Three tasks with one at STATUS 1 give 100 * 1 / 3 = 33.33; no tasks give 0 and
                // an empty name array.
                rdPercent = oDt.Rows.Count == 0 ? 0 : Math.Round(100m * iDone / oDt.Rows.Count, 2);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CaptureActualPercentage");
                return -1;
            }
        }

        /// <summary>Shows the documents linked to the task; riCount is how many.</summary>
        public void ViewDocuments(int iMode, int iTaskId, ref int riCount)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs.Tables.Add(UtilData.Query(oTools, "SELECT D.IDOC_ID, D.DOC_NO, D.DOC_DESCRIPTION FROM WBS_OBJECTS W JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID " +
                    "WHERE W.TASK_ID = @t AND W.OBJECT_TYPE = 0 ORDER BY D.DOC_NO", "t", iTaskId));
                // The count is set before the modal dialog opens; an exception in the query leaves
                // the caller's value unchanged.
                riCount = oDs.Tables[0].Rows.Count;
                using (frmHelpGrid oFrm = new frmHelpGrid("Documents linked to the task", oDs, "IDOC_ID"))
                    oFrm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the caller is not told of them.
                LogError(ex, "ViewDocuments");
            }
        }
    }

    /// <summary>The project (order) side: approval codes and project links.</summary>
    public class OrderTools
    {
        private Tools oTools;

        public OrderTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        private void LogError(Exception ex, string sMethod)
        {
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "OrderTools", " Utilities"); } catch { }
        }

        /// <summary>The approval codes of the project (Tables[0] APP_STAT_CODE, DESCRIPTION, REVISION_REQUIRED).</summary>
        public int Get_ApprovalCodes(int iOrderId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // The inner join drops project codes missing from APPROV_STAT_MSTR, and a null
                // REVISION_REQUIRED reads as 0.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT O.APP_STAT_CODE, A.DESCRIPTION, COALESCE(A.REVISION_REQUIRED, 0) AS REVISION_REQUIRED " +
                    "FROM ORDER_APP_STATUS_CODES O JOIN APPROV_STAT_MSTR A ON A.APP_STAT_CODE = O.APP_STAT_CODE WHERE O.ORDER_ID = @o ORDER BY O.APP_STAT_CODE", "o", iOrderId));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_ApprovalCodes");
                return -1;
            }
        }

        /// <summary>The approval codes mapped to the document's genealogy.</summary>
        public int Get_ApprovalCodesFromGenealogy(int iDocId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Looks up the document's genealogy key and lets the overload below run the query;
                // each method logs and returns -1 on its own failure.
                int iGenoKey = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId));
                return Get_ApprovalCodesFromGenealogy(iGenoKey, ref roDs, 1, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_ApprovalCodesFromGenealogy");
                return -1;
            }
        }

        /// <summary>The approval codes mapped to the genealogy (iIsGenoKey 1: the first argument is the genealogy).</summary>
        public int Get_ApprovalCodesFromGenealogy(int iGenoKey, ref DataSet roDs, int iIsGenoKey, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // Always filters on GENO_KEY; CLIENT_CODE is the one column this result adds over
                // Get_ApprovalCodes.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT M.APP_STAT_CODE, A.DESCRIPTION, COALESCE(A.REVISION_REQUIRED, 0) AS REVISION_REQUIRED, M.CLIENT_CODE " +
                    "FROM DP_LEVEL_DOC_APPR_MAP M JOIN APPROV_STAT_MSTR A ON A.APP_STAT_CODE = M.APP_STAT_CODE WHERE M.GENO_KEY = @g ORDER BY M.APP_STAT_CODE", "g", iGenoKey));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_ApprovalCodesFromGenealogy");
                return -1;
            }
        }

        /// <summary>Links a correspondence to a project (the document's ORDER_ID).</summary>
        public int LinkCorrespondenceToProject(int iOrderId, int iCorrDocId, string sSubject, ref string rsErr)
        {
            try
            {
                // Overwrites any previous ORDER_ID; an unknown document id updates nothing and
                // still returns 1.
                UtilData.Execute(oTools, "UPDATE DOC_INFO SET ORDER_ID = @o WHERE IDOC_ID = @d", "o", iOrderId, "d", iCorrDocId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "LinkCorrespondenceToProject");
                return -1;
            }
        }
    }

    /// <summary>Adds documents to a new transmittal of the category.</summary>
    public class TransmittalTools
    {
        private Tools oTools;

        public TransmittalTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>Creates the transmittal (TRANSMITTAL_MST) with the documents (TRANS_DOC_DET) of dsDocs.Tables[0] (IDOC_ID).</summary>
        public void AddWSDocsToTransmittal(Enumerators.Transmittal.TransmittalCategory eCategory, DataSet dsDocs, ref bool rbReArrange, Enumerators.Transmittal.UICalledFrom eFrom)
        {
            try
            {
                int iTransId = -1;
                // The new id comes from the NEXT_TRANS_ID counter before any row is written.
                iTransId = UtilData.NextId(oTools, "NEXT_TRANS_ID");
                UtilData.Execute(oTools, "INSERT INTO TRANSMITTAL_MST (TRANS_ID, TRANS_CATEGORY, TRANS_STATUS, CREATED_ON) VALUES (@t, @c, 0, now())", "t", iTransId, "c", (int)eCategory);
                // Each detail copies the document's current INT_REV_NO and VERSION_NO from
                // DOC_INFO; an IDOC_ID missing there adds no row, yet the message below counts
                // every input row.
                foreach (DataRow oDr in dsDocs.Tables[0].Rows)
                    UtilData.Execute(oTools, "INSERT INTO TRANS_DOC_DET (TRANS_ID, IDOC_ID, INT_REV_NO, VERSION_NO) SELECT @t, IDOC_ID, INT_REV_NO, VERSION_NO FROM DOC_INFO WHERE IDOC_ID = @d",
                        "t", iTransId, "d", UtilData.ToInt(oDr["IDOC_ID"]));
                // Set only after every insert has succeeded.
                rbReArrange = true;
                MessageBox.Show("Transmittal " + iTransId + " has been created with " + dsDocs.Tables[0].Rows.Count + " document(s).", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddWSDocsToTransmittal", "TransmittalTools", " Utilities"); } catch { }
                // Failures are logged and shown to the user; the method returns nothing, and
                // rbReArrange keeps the value the caller passed in.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
