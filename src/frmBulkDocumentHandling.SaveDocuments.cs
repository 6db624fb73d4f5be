/*
 * Saves the rows of the bulk document grid and then links the saved documents to whatever the form
 * was opened for. It first clears per-row flags left from an earlier run and validates the
 * selection. It then calls AddDocuments and, depending on eCallFrom, iLineItemID and
 * iMailDragDropOption, builds Nucleus_GateWay schema DataSets and submits them to attach rows to
 * tasks, orders, transmittals, WBS sets or order line items. Most steps after AddDocuments act
 * only on rows that come back with DOCUMENT_ADDED=1, and IS_LINKED marks rows already linked so
 * later passes skip them. It then picks a result message from the row flags, offers
 * custom-property follow-up when rows failed, and rebinds the grid. Any exception thrown along the
 * way reaches one catch that logs it, rebinds and shows a generic warning.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using FileManager;
using Utilities;
using DevExpress.XtraGrid.Views.Card;
using PDFNet = pdftron;
using System.Linq;
using DevExpress.Utils;
using System.Xml.Linq;
using Shared;
using WBizLogics;
using FXParameterNames = Shared.NucleusEnumerators.FileXchange.ParameterNames;
using FXClassTypes = Shared.NucleusEnumerators.FileXchange.ConnectionClasses;
using FXMappingTypes = Shared.NucleusEnumerators.FileXchange.MappingTypes;
using FXCloneRights = Shared.NucleusEnumerators.FileXchange.CloneRightsTypes;
using System.Diagnostics;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region " Save documents "
        /// <summary>
        /// Saves the documents of the grid and links them to tasks, orders and line items
        /// </summary>
        private void SaveDocuments()
        {
            // Holds the AddDocuments result; 1 enables local-file cleanup, a negative value is
            // turned into an exception before any linking starts, and AddReferenceForMail can
            // later overwrite it.
            int iStatusCode = -1;
            int i = 0;
            // Set from the RELATION text in the AttachToTask pass: "Refer" gives 1 (LINK_TYPE 1,
            // WEIGHTAGE 0), any other non-empty text gives 0; when RELATION is empty it keeps the
            // value from the previous row.
            int iRevIsId = 0;
            int iTaskRevNumber = 0;
            int iRevIdNo = 0;
            int iTaskId = 0;
            // Nothing in this method assigns it, so every OBJECT_TYPE written in the AttachToTask
            // pass is 0.
            int iObjectType = 0;
            // Return code of oTools.GetDate in the AttachToTask pass; 1 means the date was read.
            int iDateStatus = -1;
            // Document id passed to the number generator; stays -1 when the row has no IDOC_ID
            // column or an empty value.
            int iDocId = -1;
            string sMessage = string.Empty;
            string[] sOutPut = null;
            string sClientDocNo = string.Empty;
            string sVendorDocNo = string.Empty;
            string sApprovalCode = string.Empty;
            string sLogggedUser = string.Empty;
            // Shared by two blocks: the reference-list block fetches it once and reuses it for
            // every row, and the AttachToTask block fetches and reformats it again for each task.
            string sDate = string.Empty;
            string[] sFilter = new string[2];
            DataRow[] drArray = null;
            DataRow[] drDocs, drArr, drFilter, drArrNoTask;
            ArrayList arrData = new ArrayList();
            DataSet oDsTasks = new DataSet();
            DataSet oDsTaskApproval = null;

            // Number generator used after saving to update the deleted status of the client and
            // vendor numbers written on each added row.
            NumberGenerator.NumberGen oNumberDLL = new NumberGenerator.NumberGen(ref oTools);

            frmBulkcustompropetiesoption frmControl;

            // These four are used only by the line-item linking block near the end.
            Nucleus_GateWay.cProject oCPMV_Project = default(Nucleus_GateWay.cProject);
            DataSet oDSCPMVProject = new DataSet();
            DataRow oCPMV_DrLineItem = null;
            string oCPMV_sErr = string.Empty;
            int[] oArrProjectOps = null;

            try
            {
                //Task-791 Loading the Process message while adding the documents
                oTools.Msg("Adding Documents...");

                // When opened from task details, row j of the mail table gives its Link_Type to
                // row j of grid table 1, so the grid table must have at least as many rows; a
                // non-numeric Link_Type makes int.Parse throw into the outer catch.
                if (this.iIsFromTaskDetails == 1 && iAttach != 1)
                {
                    for (int j = 0; j < oDsMails.Tables[0].Rows.Count; j++)
                    {
                        oDsGrid.Tables[1].Rows[j]["Relation"] = int.Parse(oDsMails.Tables[0].Rows[j]["Link_Type"].ToString());
                    }
                }
                // Runs the same copy loop as the branch above for the attach case, so with
                // iIsFromTaskDetails equal to 1 the Relation column is refreshed whatever iAttach
                // is.
                if (this.iIsFromTaskDetails == 1 && iAttach == 1)
                {
                    for (int j = 0; j < oDsMails.Tables[0].Rows.Count; j++)
                    {
                        oDsGrid.Tables[1].Rows[j]["Relation"] = int.Parse(oDsMails.Tables[0].Rows[j]["Link_Type"].ToString());
                    }
                }
                #region " Reset values for iLink, DOCUMENT_ADDED for the rows selected "

                // Clears flags left from an earlier save on this form, so that later selects on
                // DOCUMENT_ADDED=1 and IS_LINKED only see what this run sets.
                if (oDsGrid != null && oDsGrid.Tables.Count > 1 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                {
                    // Rows added in an earlier run lose both their added and linked flags.
                    drArr = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");
                    if (drArr.Length > 0)
                    {
                        for (i = 0; i < drArr.Length; i++)
                        {
                            drArr[i]["DOCUMENT_ADDED"] = 0;
                            drArr[i]["IS_LINKED"] = 0;
                        }
                    }

                    // Outside multi-task mode every linked row is unlinked; in multi-task mode
                    // only the rows cleared just above lose IS_LINKED, so other linked rows keep
                    // it.
                    if (bBulkAttachDocsToMultyTasks == false)
                    {
                        drArr = oDsGrid.Tables["Documents"].Select("IS_LINKED=1");
                        if (drArr.Length > 0)
                        {
                            for (i = 0; i < drArr.Length; i++)
                            {
                                drArr[i]["IS_LINKED"] = 0;
                            }
                        }
                    }

                    // IS_LCS is cleared on every row in every mode.
                    drArr = oDsGrid.Tables["Documents"].Select("IS_LCS=1");
                    if (drArr.Length > 0)
                    {
                        for (i = 0; i < drArr.Length; i++)
                        {
                            drArr[i]["IS_LCS"] = 0;
                        }
                    }

                    // Commits the resets so they are not left as pending row changes before
                    // AddDocuments reads the DataSet.
                    oDsGrid.AcceptChanges();
                }

                #endregion

                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // The genealogy check applies only to single-target saves.
                if (bBulkAttachDocsToMultyTasks == false)
                {
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.WBSDocs)
                    { 
                        // In WBS mode every grid row must share one DOCUMENT_GENEALOGYID;
                        // Field<int> throws on a DBNull value, which the outer catch handles.
                        var query = from row in oDsGrid.Tables["Documents"].AsEnumerable()
                                    select row.Field<int>("DOCUMENT_GENEALOGYID");
                        // Example: genealogies 5, 5, 5 give a distinct count of 1 and pass; 5 and
                        // 7 give 2 and stop the save; an empty table gives 0 and also stops it.
                        int totalCount = query.Distinct().Count();
                        int iStatus = -1;
                        // iStatus ends up equal to totalCount.
                        iStatus = Convert.ToInt32(totalCount.ToString());
                        if (iStatus != 1)
                        {
                            MessageBox.Show("Failed to add document. The genealogy of the related items should be same",
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                // Add Documents

                #region " Add Documents "

                if (bBulkAttachDocsToMultyTasks)
                {
                    // Related to Task, get Only Checked Docs from the Grid

                    DataRow[] drGetChkDocs = oDsGrid.Tables["Documents"].Select("ICHK=1");

                    // Multi-task mode works on a copy that holds only the checked rows, so the
                    // grid rows themselves are not removed.
                    if (drGetChkDocs.Length > 0)
                    {
                        // Copy includes schema and data, so unchecked rows can be deleted from it
                        // without touching oDsGrid.
                        oDsTasks = oDsGrid.Copy();

                        int iChkStatus = 0;
                        int iChkTaskId = 0;
                        int iDocIDNew = 0;

                        // Walks backwards so removing a row does not shift the index of rows not
                        // yet visited.
                        for (int irow = oDsTasks.Tables["Documents"].Rows.Count - 1; irow >= 0; irow--)
                        {
                            // TryParse leaves 0 for empty or non-numeric values, so an unchecked
                            // or unassigned row reads as 0.
                            int.TryParse(oDsTasks.Tables["Documents"].Rows[irow]["ICHK"].ToString(), out iChkStatus);
                            int.TryParse(oDsTasks.Tables["Documents"].Rows[irow]["TASK_ID"].ToString(), out iChkTaskId);

                            if (iChkStatus == 1)
                            {
                                // A single checked row without a task aborts the whole save before
                                // AddDocuments runs, so nothing is saved.
                                if (iChkTaskId == 0)
                                {
                                    MessageBox.Show("\u00A0Failed to add documents. Task name is mandatory for attaching documents.",
                                     oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            else
                            {
                                // Unchecked rows are dropped from the copy only.
                                oDsTasks.Tables["Documents"].Rows.Remove(oDsTasks.Tables["Documents"].Rows[irow]);
                            }
                        }
                    }
                    else
                    {
                        // Nothing is checked, so the save stops without calling AddDocuments.
                        MessageBox.Show("There are no files selected for adding",
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (bBulkAttachDocsToMultyTasks)
                {
                    // Saves only the checked copy, then merges its rows back into the grid table
                    // so the ids and flags AddDocuments wrote reach the grid; Merge matches rows
                    // on the table's primary key and appends them when there is none.
                    iStatusCode = AddDocuments(ref oDsTasks, ref sMessage);

                    oDsGrid.Tables["Documents"].Merge(oDsTasks.Tables["Documents"]);
                }
                else
                {
                    // Single-target mode saves the whole grid DataSet in place.
                    iStatusCode = AddDocuments(ref oDsGrid, ref sMessage);
                }

                // Local-file cleanup runs only when AddDocuments reported full success.
                if (iStatusCode == 1)
                {
                    if (oDsGrid != null && oDsGrid.Tables.Count > 1 && oDsGrid.Tables[1].Rows.Count > 0)
                    {
                        for (int k = 0; k < oDsGrid.Tables[1].Rows.Count; k++)
                        {
                            // Rows without a FILE_ID column value are not touched.
                            if (oDsGrid.Tables[1].Columns.Contains("FILE_ID") && oDsGrid.Tables[1].Rows[k]["FILE_ID"].ToString().Length > 0)
                            {
                                int _iResult = -1;
                                string[] _sFilter = new string[2];
                                string _sMessage = string.Empty;
                                DataSet _dsGetUpLdstatus = new DataSet();
                                int _iStatus = -1;
                                int _iClearLocalCopy = -1;
                                string _sFilePath = string.Empty;
                                long _lFileId = 0;
                                _sFilePath = oDsGrid.Tables[1].Rows[k]["FILE_PATH"].ToString();
                                // FILE_ID is parsed to a long before it is put into the query
                                // text, so only a number reaches the SQL; a non-numeric value
                                // becomes 0.
                                long.TryParse(oDsGrid.Tables[1].Rows[k]["FILE_ID"].ToString(), out _lFileId);
                                // Two statements go in one GetData call; result table 0 holds the
                                // file's upload status and table 1 the current user's
                                // delete-after-adding setting.
                                _sFilter[0] = "*,SELECT UPLOAD_STATUS FROM FILE_INDEX WHERE FILE_ID =" + _lFileId.ToString();
                                _sFilter[1] = "*,SELECT ON_ADDING_DELETE_LOCAL_FILE FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'"; ;
                                // A failed query leaves the local file in place.
                                if (oTools.GetData(oTools.Native, _sFilter, ref _dsGetUpLdstatus, ref _sMessage) < 1)
                                {
                                }
                                else
                                {
                                    if (_dsGetUpLdstatus != null && _dsGetUpLdstatus.Tables.Count > 1 && _dsGetUpLdstatus.Tables[0].Rows.Count > 0 && _dsGetUpLdstatus.Tables[1].Rows.Count > 0)
                                    {
                                        int.TryParse(_dsGetUpLdstatus.Tables[0].Rows[0]["UPLOAD_STATUS"].ToString(), out _iStatus);
                                        int.TryParse(_dsGetUpLdstatus.Tables[1].Rows[0]["ON_ADDING_DELETE_LOCAL_FILE"].ToString(), out _iClearLocalCopy);
                                        // The local copy is deleted only when the upload status is
                                        // 2 and the user setting is 1; for example status 1 keeps
                                        // the file. File.Delete does not throw for a missing file,
                                        // but other IO errors reach the outer catch.
                                        if (_iStatus == 2 && _iClearLocalCopy == 1)
                                            File.Delete(_sFilePath);
                                    }
                                }
                            }

                        }
                    }
                }

                #endregion

                #region " Add saved documents to the reference list "

                // Only callers from document details or the WS path receive the new references.
                if (iCalledFromDocDetails == 1 || iCalledFromWS == 1)
                {
                    if (oDsRef != null && oDsRef.Tables.Count > 0)
                    {
                        DataRow newRow = null;

                        if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables[1].Rows.Count > 0)
                        {
                            // One reference row is built for every row of grid table 1, whether or
                            // not that row saved.
                            for (int k = 0; k < oDsGrid.Tables[1].Rows.Count; k++)
                            {
                                newRow = null;
                                newRow = oDsRef.Tables[0].NewRow();

                                // Each value is copied only when the reference table has the
                                // column and the source text is non-empty; otherwise the new row
                                // keeps its default.
                                if (oDsRef.Tables[0].Columns.Contains("IDOC_ID"))
                                    if (oDsGrid.Tables[1].Rows[k]["DOCUMENT_ID"].ToString() != "")
                                    {
                                        newRow["IDOC_ID"] = oDsGrid.Tables[1].Rows[k]["DOCUMENT_ID"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("DOC_NO"))
                                    if (oDsGrid.Tables[1].Rows[k]["DOCUMENT_NO"].ToString() != "")
                                    {
                                        newRow["DOC_NO"] = oDsGrid.Tables[1].Rows[k]["DOCUMENT_NO"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("DESCRIPTION"))
                                    if (oDsGrid.Tables[1].Rows[k]["DOCUMENT_DESC"].ToString() != "")
                                    {
                                        newRow["DESCRIPTION"] = oDsGrid.Tables[1].Rows[k]["DOCUMENT_DESC"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("REVISION_NO"))
                                    if (oDsGrid.Tables[1].Rows[k]["REV_NO"].ToString() != "")
                                    {
                                        newRow["REVISION_NO"] = oDsGrid.Tables[1].Rows[k]["REV_NO"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("USER_REV_NO"))
                                    if (oDsGrid.Tables[1].Rows[k]["USER_REV_NO"].ToString() != "")
                                    {
                                        newRow["USER_REV_NO"] = oDsGrid.Tables[1].Rows[k]["USER_REV_NO"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("SHEET_NO"))
                                    if (oDsGrid.Tables[1].Rows[k]["SHEET_NO"].ToString() != "")
                                    {
                                        newRow["SHEET_NO"] = oDsGrid.Tables[1].Rows[k]["SHEET_NO"];
                                    }

                                if (oDsRef.Tables[0].Columns.Contains("LAST_EDITED_BY"))
                                {
                                    newRow["LAST_EDITED_BY"] = oTools.LoginName.ToString();
                                }

                                if (oDsRef.Tables[0].Columns.Contains("LAST_EDITED_ON"))
                                {
                                    // The server date is fetched once and reused; if GetDate fails
                                    // sDate stays empty, so the next row tries again and this row
                                    // gets no LAST_EDITED_ON.
                                    if (string.IsNullOrEmpty(sDate))
                                    {
                                        string sDateMsg = string.Empty;
                                        if (oTools.GetDate(ref sDate, ref sDateMsg) != 1)
                                            sDate = string.Empty;
                                    }
                                    if (!string.IsNullOrEmpty(sDate))
                                        newRow["LAST_EDITED_ON"] = sDate;
                                }

                                if (oDsRef.Tables[0].Columns.Contains("FILE_ID"))
                                    if (oDsGrid.Tables[1].Rows[k]["FILE_ID"].ToString() != "")
                                    {
                                        newRow["FILE_ID"] = oDsGrid.Tables[1].Rows[k]["FILE_ID"];
                                    }

                                oDsRef.Tables[0].Rows.Add(newRow);
                            }
                        }

                        oDsRef.AcceptChanges();

                        // If any grid row has IS_SUCCESS 0, every table of the reference DataSet
                        // is emptied, including rows that were there before this call.
                        if (oDsGrid.Tables[1].Columns.Contains("IS_SUCCESS"))
                        {
                            DataRow[] drSuccessRes = oDsGrid.Tables[1].Select("IS_SUCCESS = 0");
                            if (drSuccessRes.Length > 0)
                            {
                                oDsRef.Clear();
                            }
                        }
                    }
                }

                #endregion

                // Restores the cursor before a failure is thrown or any message box appears.
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Only negative codes fail here; a status of 0 continues into the linking steps.
                if (iStatusCode < 0)
                    throw new Exception(sMessage);

                #region " Update generated numbers and approval codes of added documents "

                // Number and approval-code updates apply only outside multi-task mode, and the
                // branch depends on the first Tasks row.
                if (bBulkAttachDocsToMultyTasks == false)
                {
                    if (oDsGrid != null && oDsGrid.Tables.Count > 1 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // First branch: the first Tasks row has a task id, so task rows are looked
                        // up in the grid's own TASKS table.
                        if (oDsGrid.Tables["Tasks"].Rows.Count > 0 && oDsGrid.Tables["Tasks"].Rows[0]["Task_id"].ToString() != "")
                        {
                            // Only rows that AddDocuments marked as added get their numbers and
                            // approval codes updated.
                            drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                            if (drDocs.Length > 0)
                            {
                                for (i = 0; i < drDocs.Length; i++)
                                {
                                    // For each added document a schema-only clone receives that
                                    // document row and its task row, forming the input for
                                    // Update_ApprovalCodes.
                                    oDsTaskApproval = oDsGrid.Clone();

                                    // Turned off so importing a single row into the clone cannot
                                    // fail on keys or relations the clone carries.
                                    oDsTaskApproval.EnforceConstraints = false;

                                    oDsTaskApproval.Tables[1].ImportRow(drDocs[i]);

                                    // An empty TASK_ID makes the filter text invalid and Select
                                    // throws, which the outer catch handles; with no match, the
                                    // clone's task table stays empty.
                                    drArray = oDsGrid.Tables["TASKS"].Select("TASK_ID=" + drDocs[i]["TASK_ID"].ToString());
                                    if (drArray.Length > 0)
                                    {
                                        oDsTaskApproval.Tables[0].ImportRow(drArray[0]);

                                        // The task row gets the document's IDOC_ID only when the
                                        // column is missing; if it already exists, the imported
                                        // task row keeps its own value.
                                        if (!oDsTaskApproval.Tables[0].Columns.Contains("IDOC_ID"))
                                        {
                                            oDsTaskApproval.Tables[0].Columns.Add("IDOC_ID");

                                            oDsTaskApproval.Tables[0].Rows[0]["IDOC_ID"] = oDsTaskApproval.Tables[1].Rows[0]["IDOC_ID"];
                                        }

                                        if (!oDsTaskApproval.Tables[0].Columns.Contains("LINK_TYPE"))
                                        {
                                            oDsTaskApproval.Tables[0].Columns.Add("LINK_TYPE");
                                            // Case-sensitive text test: RELATION "LINK" gives 1,
                                            // any other text, including "Link", gives 0.
                                            oDsTaskApproval.Tables[0].Rows[0]["LINK_TYPE"] = (oDsTaskApproval.Tables[1].Rows[0]["RELATION"].ToString() == "LINK") ? 1 : 0;
                                        }
                                    }

                                    // Cleared per row so a value from the previous document cannot
                                    // carry over.
                                    sClientDocNo = string.Empty;
                                    sVendorDocNo = string.Empty;
                                    sApprovalCode = string.Empty;
                                    iDocId = -1;
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("CLIENT_DOC_NO"))
                                        sClientDocNo = drDocs[i]["CLIENT_DOC_NO"].ToString();
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("VENDOR_DOC_NO"))
                                        sVendorDocNo = drDocs[i]["VENDOR_DOC_NO"].ToString();
                                    // Convert.ToInt32 throws on a non-numeric IDOC_ID, which ends
                                    // the save in the outer catch.
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("IDOC_ID") && drDocs[i]["IDOC_ID"].ToString().Length > 0)
                                        iDocId = Convert.ToInt32(drDocs[i]["IDOC_ID"].ToString());
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_CODE") && drDocs[i]["APR_REQ_CODE"].ToString().Length > 0)
                                        sApprovalCode = drDocs[i]["APR_REQ_CODE"].ToString();

                                    // Passes the trimmed client number with 0 as the status
                                    // argument and the document id; a non-1 return is only logged
                                    // and the loop goes on.
                                    if (sClientDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Doc_Number, sClientDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            // Logging is wrapped so a failing error log cannot
                                            // stop the remaining rows.
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }
                                    // Same update for the vendor number, using the vendor number
                                    // type.
                                    if (sVendorDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Vendor_Number, sVendorDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }
                                    // Approval codes are updated only for rows that carry a code;
                                    // the clone is released afterwards and rebuilt for the next
                                    // row.
                                    if (sApprovalCode.Trim().Length > 0)
                                    {
                                        DocumentTools otool = new DocumentTools(ref oTools);
                                        otool.Update_ApprovalCodes(oDsTaskApproval, sApprovalCode, Type.Missing, Type.Missing, Type.Missing, 0, ref sMessage, false);

                                        oDsTaskApproval = null;
                                    }
                                }
                            }
                        }
                        else if (oDsGrid.Tables["Tasks"].Rows.Count > 0)
                        {
                            drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                            if (drDocs.Length > 0)
                            {
                                for (i = 0; i < drDocs.Length; i++)
                                {
                                    oDsTaskApproval = oDsGrid.Clone();

                                    oDsTaskApproval.EnforceConstraints = false;

                                    oDsTaskApproval.Tables[1].ImportRow(drDocs[i]);

                                    // Same filter as the first branch, but against oDsGobal.TASKS;
                                    // an empty TASK_ID again makes Select throw.
                                    drArray = oDsGobal.Tables["TASKS"].Select("TASK_ID=" + drDocs[i]["TASK_ID"].ToString());
                                    if (drArray.Length > 0)
                                    {
                                        oDsTaskApproval.Tables[0].ImportRow(drArray[0]);

                                        if (!oDsTaskApproval.Tables[0].Columns.Contains("IDOC_ID"))
                                        {
                                            oDsTaskApproval.Tables[0].Columns.Add("IDOC_ID");

                                            oDsTaskApproval.Tables[0].Rows[0]["IDOC_ID"] = oDsTaskApproval.Tables[1].Rows[0]["IDOC_ID"];
                                        }

                                        if (!oDsTaskApproval.Tables[0].Columns.Contains("LINK_TYPE"))
                                        {
                                            oDsTaskApproval.Tables[0].Columns.Add("LINK_TYPE");
                                            oDsTaskApproval.Tables[0].Rows[0]["LINK_TYPE"] = (oDsTaskApproval.Tables[1].Rows[0]["RELATION"].ToString() == "LINK") ? 1 : 0;
                                        }
                                    }


                                    sClientDocNo = string.Empty;
                                    sVendorDocNo = string.Empty;
                                    sApprovalCode = string.Empty;
                                    iDocId = -1;
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("CLIENT_DOC_NO"))
                                        sClientDocNo = drDocs[i]["CLIENT_DOC_NO"].ToString();
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("VENDOR_DOC_NO"))
                                        sVendorDocNo = drDocs[i]["VENDOR_DOC_NO"].ToString();
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("IDOC_ID") && drDocs[i]["IDOC_ID"].ToString().Length > 0)
                                        iDocId = Convert.ToInt32(drDocs[i]["IDOC_ID"].ToString());
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_CODE") && drDocs[i]["APR_REQ_CODE"].ToString().Length > 0)
                                        sApprovalCode = drDocs[i]["APR_REQ_CODE"].ToString();

                                    if (sClientDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Doc_Number, sClientDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }
                                    if (sVendorDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Vendor_Number, sVendorDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }
                                    if (sApprovalCode.Trim().Length > 0)
                                    {
                                        DocumentTools otool = new DocumentTools(ref oTools);
                                        otool.Update_ApprovalCodes(oDsTaskApproval, sApprovalCode, Type.Missing, Type.Missing, Type.Missing, 0, ref sMessage, false);

                                        oDsTaskApproval = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                            if (drDocs.Length > 0)
                            {
                                for (i = 0; i < drDocs.Length; i++)
                                {
                                    sClientDocNo = string.Empty;
                                    sVendorDocNo = string.Empty;
                                    sApprovalCode = string.Empty;
                                    iDocId = -1;
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("CLIENT_DOC_NO"))
                                        sClientDocNo = drDocs[i]["CLIENT_DOC_NO"].ToString();
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("VENDOR_DOC_NO"))
                                        sVendorDocNo = drDocs[i]["VENDOR_DOC_NO"].ToString();
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("IDOC_ID") && drDocs[i]["IDOC_ID"].ToString().Length > 0)
                                        iDocId = Convert.ToInt32(drDocs[i]["IDOC_ID"].ToString());
                                    if (oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_CODE") && drDocs[i]["APR_REQ_CODE"].ToString().Length > 0)
                                        sApprovalCode = drDocs[i]["APR_REQ_CODE"].ToString();

                                    if (sClientDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Doc_Number, sClientDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }
                                    if (sVendorDocNo.Trim().Length > 0)
                                    {
                                        if (oNumberDLL.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Vendor_Number, sVendorDocNo.Trim(), 0, iDocId, ref sMessage) != 1)
                                        {
                                            try { oTools.ErrorLog(sMessage, sMessage, "SaveDocuemnts", this.Name, "Document"); }
                                            catch { }
                                        }
                                    }


                                }
                            }
                        }
                    }
                }

                #endregion

                #region " Update cross docs to Transfer docs array "

                #region " Code to Add to explorer Data "

                // Browser mode only sets a flag; the refresh itself happens elsewhere.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.FromBrowser)
                {
                    bRefreshExplorerData = true;
                }

                #endregion

                #region " For Transmittals "

                // Transmittal mode collects the added rows into oDsTransDocs, which is created on
                // first use as an empty schema copy of the grid.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.TransmitalDocs)
                {
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        if (oDsTransDocs == null)
                            oDsTransDocs = oDsGrid.Clone();

                        drFilter = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");
                        if (drFilter.Length > 0)
                        {
                            // With the primary key removed, ImportRow cannot throw a duplicate-key
                            // error when the same document is collected again in a later save.
                            oDsTransDocs.Tables["Documents"].PrimaryKey = null;

                            for (i = 0; i < drFilter.Length; i++)
                            {
                                oDsTransDocs.Tables["Documents"].ImportRow(drFilter[i]);
                            }

                            // Commits the imported rows so they are not left as pending additions.
                            oDsTransDocs.Tables["Documents"].AcceptChanges();
                        }
                    }
                }
                #endregion

                #region " For Transfer Docs from Drawing Register - related to order - CPMV "

                // WBS mode adds the saved documents to oDsWbs without duplicating an IDOC_ID
                // already present there.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.WBSDocs)
                {
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                        if (drDocs.Length > 0)
                        {
                            // Update Primary Key
                            oDsWbs.Tables["Documents"].PrimaryKey = null;

                            if (oDsWbs != null && oDsWbs.Tables.Count > 1 && oDsWbs.Tables["Documents"].Rows.Count > 0)
                            {
                                for (i = 0; i < drDocs.Length; i++)
                                {
                                    // IDOC_ID is converted to int and back so the filter holds a
                                    // plain number; an empty value throws into the outer catch.
                                    drArray = oDsWbs.Tables["Documents"].Select("IDOC_ID=" + Convert.ToInt32(drDocs[i]["IDOC_ID"].ToString()).ToString());

                                    if (drArray.Length == 0)
                                    {
                                        oDsWbs.Tables["Documents"].ImportRow(drDocs[i]);
                                    }
                                }

                                oDsWbs.AcceptChanges();
                            }
                            else
                            {
                                // With no existing rows there is nothing to compare against, so
                                // every added row is imported.
                                for (i = 0; i < drDocs.Length; i++)
                                {
                                    oDsWbs.Tables["Documents"].ImportRow(drDocs[i]);
                                }

                                oDsWbs.AcceptChanges();
                            }
                        }
                    }
                }

                #endregion

                #region " Attach to Task CPMV "

                // AttachToTask mode builds one AttachDocuments request covering every distinct
                // task in the grid, then submits it in one ManageTask call.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.AttachToTask)
                {
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        System.Data.DataTable drUniqueTask = new DataTable();
                        // ToTable(true, ...) keeps one row per distinct TASK_ID as seen through
                        // the default view, so any active row filter applies.
                        drUniqueTask = oDsGrid.Tables["Documents"].DefaultView.ToTable(true, new string[] { "TASK_ID" });
                        int i2 = 0;

                        #region " Get Schema "
                        string oCPMV_Errmsg = string.Empty;
                        DataSet oDsTask = null;
                        DataRow oTaskDrParameters = null;

                        Nucleus_GateWay.cWorkBreakdownStructure oCPMV_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        // The schema is fetched once; failure throws before any row is built.
                        if (oCPMV_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.AttachDocuments, ref oDsTask, ref oCPMV_Errmsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(oCPMV_Errmsg);
                        }
                        #endregion

                        if (drUniqueTask != null && drUniqueTask.Rows.Count > 0)
                        {
                            for (i2 = 0; i2 < drUniqueTask.Rows.Count; i2++)
                            {
                                // An empty TASK_ID leaves iTaskId at the value from the previous
                                // task, or 0 for the first.
                                if (drUniqueTask.Rows[i2]["TASK_ID"].ToString() != string.Empty)
                                    iTaskId = Convert.ToInt32(drUniqueTask.Rows[i2]["TASK_ID"].ToString());

                                #region " Main "

                                oTaskDrParameters = oDsTask.Tables["INPUT_MAIN"].NewRow();
                                // Tasks are numbered from 1, e.g. tasks 40 and 41 get PROCESS_ID 1
                                // and 2, and their related-item rows carry the same number so the
                                // gateway can pair them.
                                oTaskDrParameters["PROCESS_ID"] = i2 + 1;
                                oTaskDrParameters["TASK_ID"] = iTaskId;
                                oDsTask.Tables["INPUT_MAIN"].Rows.Add(oTaskDrParameters);
                                oDsTask.AcceptChanges();

                                #endregion

                                #region " Child Relations "

                                // Only rows added in this run and belonging to the current task
                                // are linked.
                                drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1 AND TASK_ID =" + iTaskId.ToString());
                                if (drDocs.Length > 0)
                                {
                                    sLogggedUser = oTools.LoginName;

                                    // A failed date read shows the message but does not stop; an
                                    // unparseable sDate then makes Convert.ToDateTime throw into
                                    // the outer catch.
                                    iDateStatus = oTools.GetDate(ref sDate, ref sMessage);
                                    if (iDateStatus != 1)
                                    {
                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    // Reformats the date with a fixed en-US pattern, e.g.
                                    // 2024/03/05 14:30, independent of the user's locale.
                                    sDate = Convert.ToDateTime(sDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                                    for (i = 0; i < drDocs.Length; i++)
                                    {
                                        // Rows linked earlier in this run are skipped;
                                        // Convert.ToInt32 throws on an empty IS_LINKED value.
                                        if (Convert.ToInt32(drDocs[i]["IS_LINKED"].ToString()) == 1)
                                        {
                                            continue;
                                        }

                                        if (drDocs[i]["RELATION"].ToString() != string.Empty)
                                        {
                                            if (drDocs[i]["RELATION"].ToString() == "Refer")
                                                iRevIsId = 1;
                                            else
                                                iRevIsId = 0;
                                        }

                                        if (drDocs[i]["TASK_REV_NO"].ToString() != string.Empty)
                                            iTaskRevNumber = Convert.ToInt32(drDocs[i]["TASK_REV_NO"].ToString());

                                        if (drDocs[i]["REV_NO_ID"].ToString() != string.Empty)
                                            iRevIdNo = Convert.ToInt32(drDocs[i]["REV_NO_ID"].ToString());

                                        // A link row is built only for a positive task id, a
                                        // present IDOC_ID and a positive DOCUMENT_ID; int.Parse
                                        // throws on an empty DOCUMENT_ID.
                                        if (iTaskId > 0 && drDocs[i]["IDOC_ID"].ToString() != string.Empty && int.Parse(drDocs[i]["DOCUMENT_ID"].ToString()) > 0)
                                        {
                                            oTaskDrParameters = oDsTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                                            oTaskDrParameters["PROCESS_ID"] = i2 + 1;

                                            // Example: RELATION "Refer" gives LINK_TYPE 1 and
                                            // WEIGHTAGE 0; any other non-empty text gives
                                            // LINK_TYPE 0 and the row's WEIGHTAGE, e.g. 30.
                                            if (iRevIsId == 0)
                                            {
                                                oTaskDrParameters["LINK_TYPE"] = 0;
                                                oTaskDrParameters["WEIGHTAGE"] = Convert.ToInt32(drDocs[i]["WEIGHTAGE"].ToString());
                                            }
                                            else
                                            {
                                                oTaskDrParameters["LINK_TYPE"] = 1;
                                                oTaskDrParameters["WEIGHTAGE"] = 0;
                                            }

                                            oTaskDrParameters["OBJECT_ID"] = Convert.ToInt32(drDocs[i]["IDOC_ID"].ToString());
                                            oTaskDrParameters["OBJECT_TYPE"] = iObjectType;

                                            oDsTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(oTaskDrParameters);
                                            oDsTask.AcceptChanges();

                                            // Marked linked as soon as it is queued, before
                                            // ManageTask runs, so a failing ManageTask still
                                            // leaves these rows flagged.
                                            drDocs[i]["IS_LINKED"] = 1;
                                        }
                                    }
                                }

                                #endregion
                            }
                        }

                        // One call submits the INPUT_MAIN rows and all related-item rows for every
                        // task; any non-success code throws.
                        if (oCPMV_Task.ManageTask(NucleusEnumerators.Task.Operations.AttachDocuments, ref oDsTask, ref oCPMV_Errmsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(oCPMV_Errmsg);
                        }

                        /* Update genealogy */
                        IShowObjects _Obj = oTools.oIShowObj;

                        // The genealogy is assigned to each distinct task.
                        for (i2 = 0; i2 < drUniqueTask.Rows.Count; i2++)
                        {
                            // Empty task ids are skipped here instead of reusing the previous id.
                            if (drUniqueTask.Rows[i2]["TASK_ID"].ToString() == string.Empty)
                                continue;
                            iTaskId = Convert.ToInt32(drUniqueTask.Rows[i2]["TASK_ID"].ToString());
                            _Obj.AssignDocumentGenealogyintoTask(iTaskId, ref sMessage);
                        }

                        // Runs RouteCallTasks only when the grid carries a TASKS table with rows.
                        if (oDsGrid.Tables.Contains("TASKS") && oDsGrid.Tables["TASKS"].Rows.Count > 0)
                        {
                            RouteCallTasks();
                        }
                    }
                }

                #endregion

                #region " Attach to corr CPMV "

                // AttachToCorr mode links added documents to the order in iOrderId, skipping any
                // already attached.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.AttachToCorr)
                {
                    Nucleus_GateWay.cProject oCPMV_NProject = null;
                    NucleusEnumerators.ReturnCode_Nucleus oReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                    DataSet oDsCPMVProject = null;
                    DataSet dsCheckOrder = null;
                    DataRow oCPMV_DrProject = null;

                    int iFocusedDocId = -1;
                    int iDocAttachCount = -1;
                    int[] oOpArr = new int[1];
                    string oCPMV_Err = string.Empty;
                    string[] sFilterQuery;
                    string oCPMV_ErrProject = string.Empty;

                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // Mail drag-drop options 3 and 4 skip this block; those cases are handled
                        // by AddReferenceForMail near the end.
                        if (iMailDragDropOption != 4 && iMailDragDropOption != 3)
                        {
                            drFilter = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                            if (drFilter.Length > 0)
                            {
                                oCPMV_NProject = new Nucleus_GateWay.cProject(ref oTools);

                                // Requests the project schema for operation code 20; the call
                                // fills oDsCPMVProject.
                                oOpArr[0] = 20;
                                if (oCPMV_NProject.GetSchemaUpdateProject(ref oDsCPMVProject, oOpArr, ref oCPMV_ErrProject) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(oCPMV_ErrProject);
                                }

                                oCPMV_DrProject = null;
                                oCPMV_DrProject = oDsCPMVProject.Tables["INPUT_MAIN"].NewRow();
                                oCPMV_DrProject["PROCESS_ID"] = 1;
                                // A single INPUT_MAIN row for the order; every ATTACH_DOCUMENT row
                                // shares its PROCESS_ID 1.
                                oCPMV_DrProject["ORDER_ID"] = iOrderId;
                                oDsCPMVProject.Tables["INPUT_MAIN"].Rows.Add(oCPMV_DrProject);
                                oDsCPMVProject.AcceptChanges();

                                for (i = 0; i < drFilter.Length; i++)
                                {
                                    if (Convert.ToInt32(drFilter[i]["IS_LINKED"].ToString()) == 1)
                                    {
                                        continue;
                                    }

                                    // TryParse leaves 0 for a non-numeric IDOC_ID.
                                    int.TryParse(drFilter[i]["IDOC_ID"].ToString(), out iFocusedDocId);

                                    // For avoiding duplication of document while adding into Order
                                    iDocAttachCount = -1;
                                    sFilterQuery = new string[1];
                                    dsCheckOrder = new DataSet();
                                    // Both ids are integers, so the query text holds only numbers;
                                    // ISNULL keeps the count at 0 when nothing matches.
                                    sFilterQuery[0] = "*,SELECT ISNULL(COUNT(IDOC_ID),0) AS COUNT FROM ORDER_DOCUMENTS WHERE ORDER_ID = " + iOrderId.ToString() + " AND IDOC_ID = " + iFocusedDocId.ToString();
                                    if (oTools.GetData(oTools.Native, sFilterQuery, ref dsCheckOrder, ref sMessage) == 1)
                                    {
                                        if (dsCheckOrder != null && dsCheckOrder.Tables.Count > 0 && dsCheckOrder.Tables[0].Rows.Count > 0)
                                        {
                                            int.TryParse(dsCheckOrder.Tables[0].Rows[0]["COUNT"].ToString(), out iDocAttachCount);
                                        }

                                        // A count above 0 means the order already has this
                                        // document, so it is not attached again.
                                        if (iDocAttachCount > 0)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // If the duplicate check cannot run, the row is skipped
                                        // instead of attached.
                                        continue;
                                    }

                                    #region " Linking To Order In Main "

                                    // Flagged before the attach row is queued, so later passes in
                                    // this save treat it as linked.
                                    drFilter[i]["IS_LINKED"] = 1;

                                    oCPMV_DrProject = null;
                                    oCPMV_DrProject = oDsCPMVProject.Tables["ATTACH_DOCUMENT"].NewRow();

                                    oCPMV_DrProject["PROCESS_ID"] = 1;
                                    oCPMV_DrProject["IDOC_ID"] = drFilter[i]["IDOC_ID"];

                                    oDsCPMVProject.Tables["ATTACH_DOCUMENT"].Rows.Add(oCPMV_DrProject);
                                    oDsCPMVProject.AcceptChanges();

                                    #endregion
                                }

                                // UpdateProject is called only when the first two schema tables
                                // both have rows, so an order with no new documents is not sent.
                                if (oDsCPMVProject != null && oDsCPMVProject.Tables[0].Rows.Count > 0 && oDsCPMVProject.Tables[1].Rows.Count > 0)
                                {
                                    oReturnCode = oCPMV_NProject.UpdateProject(ref oDsCPMVProject, ref oCPMV_ErrProject);
                                    // Only an explicit Failure code throws; any other return code
                                    // is accepted.
                                    if (oReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                                    {
                                        throw new Exception(oCPMV_ErrProject);
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                #region " Attach to transmittal CPMV "

                // AttachToTransmittal mode sends added rows with GENO_TYPE 1 to the order as
                // correspondence, using operation code 23.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.AttachToTransmittal)
                {
                    Nucleus_GateWay.cProject oCPMV_NProject = null;
                    NucleusEnumerators.ReturnCode_Nucleus oReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;

                    DataSet oDsCPMVProject = null;
                    DataRow oCPMV_DrProject = null;
                    int[] oOpArr = new int[1];
                    string oCPMV_Err = string.Empty;
                    string oCPMV_ErrProject = string.Empty;
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1 AND GENO_TYPE = 1");

                        if (drDocs.Length > 0)
                        {
                            oCPMV_NProject = new Nucleus_GateWay.cProject(ref oTools);

                            oOpArr[0] = 23;
                            if (oCPMV_NProject.GetSchemaUpdateProject(ref oDsCPMVProject, oOpArr, ref oCPMV_ErrProject) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(oCPMV_ErrProject);
                            }

                            oCPMV_DrProject = null;
                            oCPMV_DrProject = oDsCPMVProject.Tables["INPUT_MAIN"].NewRow();

                            oCPMV_DrProject["PROCESS_ID"] = 1;
                            oCPMV_DrProject["ORDER_ID"] = iOrderId;

                            oDsCPMVProject.Tables["INPUT_MAIN"].Rows.Add(oCPMV_DrProject);
                            oDsCPMVProject.AcceptChanges();

                            for (i = 0; i < drDocs.Length; i++)
                            {
                                // Rows already linked in this save are left out of the request.
                                if (Convert.ToInt32(drDocs[i]["IS_LINKED"].ToString()) == 1)
                                {
                                    continue;
                                }

                                oCPMV_DrProject = null;
                                oCPMV_DrProject = oDsCPMVProject.Tables["ATTACH_CORRESPONDENCE"].NewRow();

                                oCPMV_DrProject["PROCESS_ID"] = 1;
                                // Uses CORR_ID, not IDOC_ID, as the identifier sent for each row.
                                oCPMV_DrProject["CORR_ID"] = drDocs[i]["CORR_ID"];

                                oDsCPMVProject.Tables["ATTACH_CORRESPONDENCE"].Rows.Add(oCPMV_DrProject);
                                oDsCPMVProject.AcceptChanges();

                                drDocs[i]["IS_LINKED"] = 1;
                            }

                            // UpdateProject runs even if every row was skipped as already linked,
                            // in which case only the INPUT_MAIN row is sent.
                            oReturnCode = oCPMV_NProject.UpdateProject(ref oDsCPMVProject, ref oCPMV_ErrProject);
                            if (oReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                throw new Exception(oCPMV_ErrProject);
                            }
                        }
                    }
                }

                #endregion

                #region " Attach to Task CPMV from Explorer"

                // FromHomeTab mode attaches added GENO_TYPE 1 rows as correspondence to one task.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.FromHomeTab)
                {
                    Nucleus_GateWay.cWorkBreakdownStructure oCPMV_Task = null;
                    NucleusEnumerators.ReturnCode_Nucleus oReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                    DataSet oDsTask = null;
                    DataRow oCPMV_DrProject = null;
                    int[] oOpArr = new int[1];
                    string oCPMV_Err = string.Empty;
                    string oCPMV_ErrProject = string.Empty;
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1 AND GENO_TYPE = 1");

                        // The task id comes from the first grid row, even if that row was not
                        // added; every queued row goes to that task.
                        if (oDsGrid.Tables["Documents"].Rows[0]["TASK_ID"].ToString() != string.Empty)
                            iTaskId = Convert.ToInt32(oDsGrid.Tables["Documents"].Rows[0]["TASK_ID"].ToString());


                        if (drDocs.Length > 0)
                        {
                            oCPMV_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                            oOpArr[0] = 23;

                            if (oCPMV_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.AttachDocuments, ref oDsTask, ref oCPMV_ErrProject) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(oCPMV_ErrProject);
                            }

                            oCPMV_DrProject = null;
                            oCPMV_DrProject = oDsTask.Tables["INPUT_MAIN"].NewRow();

                            oCPMV_DrProject["PROCESS_ID"] = 1;
                            oCPMV_DrProject["TASK_ID"] = iTaskId;

                            oDsTask.Tables["INPUT_MAIN"].Rows.Add(oCPMV_DrProject);
                            oDsTask.AcceptChanges();

                            // Unlike the other passes, this loop neither skips nor marks IS_LINKED
                            // rows.
                            for (i = 0; i < drDocs.Length; i++)
                            {
                                oCPMV_DrProject = null;
                                oCPMV_DrProject = oDsTask.Tables["ATTACH_CORRESPONDENCE"].NewRow();

                                oCPMV_DrProject["PROCESS_ID"] = 1;
                                oCPMV_DrProject["CORR_ID"] = drDocs[i]["CORR_ID"];

                                oDsTask.Tables["ATTACH_CORRESPONDENCE"].Rows.Add(oCPMV_DrProject);
                                oDsTask.AcceptChanges();
                            }

                            // Only an explicit Failure code throws.
                            oReturnCode = oCPMV_Task.ManageTask(NucleusEnumerators.Task.Operations.AttachDocuments, ref oDsTask, ref oCPMV_ErrProject);
                            if (oReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                throw new Exception(oCPMV_ErrProject);
                            }
                        }
                    }
                }
                #endregion
                #endregion

                #region " Attch Line Items to Documents "

                // A positive iLineItemID links every added document to that line item of order
                // iOrderId, using operation code 17.
                if (iLineItemID > 0)
                {
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        drDocs = oDsGrid.Tables["Documents"].Select("DOCUMENT_ADDED=1");

                        if (drDocs.Length > 0)
                        {
                            oCPMV_Project = new Nucleus_GateWay.cProject(ref oTools);
                            oArrProjectOps = new int[1];
                            oArrProjectOps[0] = 17;

                            if (oCPMV_Project.GetSchemaUpdateProject(ref oDSCPMVProject, oArrProjectOps, ref oCPMV_sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(oCPMV_sErr);
                            }

                            oCPMV_DrLineItem = null;
                            oCPMV_DrLineItem = oDSCPMVProject.Tables["INPUT_MAIN"].NewRow();
                            oCPMV_DrLineItem["PROCESS_ID"] = 1;
                            oCPMV_DrLineItem["ORDER_ID"] = iOrderId;
                            oDSCPMVProject.Tables["INPUT_MAIN"].Rows.Add(oCPMV_DrLineItem);
                            oDSCPMVProject.AcceptChanges();

                            for (i = 0; i < drDocs.Length; i++)
                            {
                                oCPMV_DrLineItem = null;
                                oCPMV_DrLineItem = oDSCPMVProject.Tables["LINK_LINE_ITEMS_DOCS"].NewRow();
                                oCPMV_DrLineItem["PROCESS_ID"] = 1;

                                // Every row gets the same line item id; only IDOC_ID differs.
                                oCPMV_DrLineItem["ORD_LINE_ITEM_ID"] = iLineItemID;

                                // Convert.ToInt32 throws on a DBNull IDOC_ID, which ends the save
                                // in the outer catch.
                                oCPMV_DrLineItem["IDOC_ID"] = Convert.ToInt32(drDocs[i]["IDOC_ID"]);

                                oDSCPMVProject.Tables["LINK_LINE_ITEMS_DOCS"].Rows.Add(oCPMV_DrLineItem);
                            }

                            if (oDSCPMVProject != null && oDSCPMVProject.Tables.Count > 0 && oDSCPMVProject.Tables.Contains("INPUT_MAIN") && oDSCPMVProject.Tables["INPUT_MAIN"].Rows.Count > 0)
                            {
                                // Here any code other than Success throws.
                                if (oCPMV_Project.UpdateProject(ref oDSCPMVProject, ref oCPMV_sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(oCPMV_sErr);
                                }
                            }
                        }
                    }
                }

                #endregion

                // Mail drag-drop options 3 and 4 add references through AddReferenceForMail; its
                // result replaces iStatusCode.
                if (iMailDragDropOption == 4 || iMailDragDropOption == 3)
                {
                    iStatusCode = AddReferenceForMail();
                }

                if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                {
                    // Refreshes row status before the message is chosen from the row flags.
                    UpdateStatus();
                    // Counts as success when no row has IS_SUCCESS, DOCUMENT_ADDED and
                    // IS_ATTACHMENT_ADDED all 0; a row with IS_SUCCESS 0 but DOCUMENT_ADDED 1 does
                    // not count as a failure.
                    if (oDsGrid.Tables["Documents"].Select("IS_SUCCESS=0 AND DOCUMENT_ADDED =0 AND IS_ATTACHMENT_ADDED=0").Length == 0)
                    {
                        // Workflow path: at least one unrouted row has a workflow team,
                        // IS_WORKFLOW 1 and no _ADD_REVISION_ value other than '0'; requires the
                        // _ADD_REVISION_ column.
                        if (oDsGrid.Tables["Documents"].Columns.Contains("_ADD_REVISION_") && (oDsGrid.Tables["Documents"].Select("DOCUMENT_ROUTED=0 AND WF_TEAM_ID>0 AND IS_WORKFLOW = 1 AND (_ADD_REVISION_='0' or _ADD_REVISION_ is null)").Length > 0))
                        {
                            // When every grid row is unrouted with a team, the start-workflow
                            // messages are shown; otherwise a mixed result message.
                            if (oDsGrid.Tables["Documents"].Select("DOCUMENT_ROUTED=0 AND WF_TEAM_ID>0").Length == oDsGrid.Tables["Documents"].Rows.Count)
                            {
                                // Submittal callers get message-key texts instead of the
                                // upload-manager wording.
                                if (iCallFromSubmittal == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9002"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    // The wording depends on whether the upload manager is shown.
                                    if (oTools.ShowUploadManager == 1)
                                        MessageBox.Show("Document details saved successfully.Start workflow and file upload processing..", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show("Documents added successfully.Processing start workflow asynchronously.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                if (iCallFromSubmittal == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_876"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    if (oTools.ShowUploadManager == 1)
                                    {
                                        // M_9239 is appended only when some successful row has
                                        // IS_ADD_PHY_DOC 0.
                                        if (oDsGrid.Tables["Documents"].Select("IS_SUCCESS=1 AND is_add_PHY_DOC =0").Length == 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9244") + "\r\n", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9244") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_876"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        else if (oDsGrid.Tables["Documents"].Select("DOCUMENT_ROUTED=1").Length > 0)
                        {
                            if (iCallFromSubmittal == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (oTools.ShowUploadManager == 1)
                                {
                                    // Same M_9239 rule as above: appended when a successful row
                                    // has is_add_PHY_DOC 0.
                                    if (oDsGrid.Tables["Documents"].Select("IS_SUCCESS=1 AND is_add_PHY_DOC =0").Length == 0)
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9243") + "\r\n", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9243") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            if (iCallFromSubmittal == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (oTools.ShowUploadManager == 1)
                                {
                                    // In this branch M_9239 is appended when some successful row
                                    // has IS_ADD_PHY_DOC 1, and M6_3730 when any row has
                                    // IS_ATTACHMENT_ADDED 1 or 2.
                                    if (oDsGrid.Tables["Documents"].Select("IS_SUCCESS=1 AND IS_ADD_PHY_DOC =1").Length == 0)
                                        if (oDsGrid.Tables["Documents"].Select("IS_ATTACHMENT_ADDED IN(1,2)").Length == 0)
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9241") + "\r\n", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        else
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9241") + "\r\n" + WMsg.MsgManager.GetMessage("M6_3730"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else if (oDsGrid.Tables["Documents"].Select("IS_ATTACHMENT_ADDED IN(1,2)").Length == 0)
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9241") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9241") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239") + "\r\n" + WMsg.MsgManager.GetMessage("M6_3730"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (oDsGrid.Tables["Documents"].Select("IS_ATTACHMENT_ADDED IN(1,2)").Length == 0)
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9003") + "\r\n" + WMsg.MsgManager.GetMessage("M6_3730"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        // Failure path: at least one row neither saved, nor added, nor had an
                        // attachment added.
                        int iMtnFormDisp = -1;
                        drArrNoTask = oDsGrid.Tables["Documents"].Select("IS_CUST_FAIL=0");
                        // No row passed its custom properties, so custom-property handling is
                        // offered.
                        if (drArrNoTask.Length == 0)
                        {
                            #region " Update Custom Properties Only "

                            // Update-custom mode warns, focuses the comments column of whichever
                            // grid view is active and returns, skipping the flag reset and
                            // rebinding below; finally still runs.
                            if (iUpdateCustomMode == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3541"),
                                       oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                if (eCallFrom != CEnum.MultipleDocumentAccessMode.AttachToTask)
                                    gvDocuments.FocusedColumn = COMMENTS;
                                else
                                    gvTaskrelDocuments.FocusedColumn = gcComments;

                                oDsGrid.Tables["Documents"].DefaultView.RowFilter = "IS_SUCCESS=1 AND DOCUMENT_ADDED =1";

                                oDsGrid.Tables["Documents"].DefaultView.RowFilter = null;

                                return;
                            }
                            #endregion

                            else
                            {
                                #region " For Bulk "

                                // Bulk mode asks how to continue; iViewType 1 generates a
                                // custom-properties template, 0 runs ViewCreation, and closing the
                                // dialog does neither.
                                bool blncancel = false;
                                frmControl = new frmBulkcustompropetiesoption(ref oTools);
                                frmControl.StartPosition = FormStartPosition.CenterScreen;
                                frmControl.ShowDialog();
                                iMtnFormDisp = frmControl.iViewType;
                                blncancel = frmControl.bClose;
                                if (blncancel == false)
                                {

                                    if (iMtnFormDisp == 1)
                                    {
                                        GenerateCustomPropertiesTemplate(string.Empty);
                                    }

                                    else if (iMtnFormDisp == 0)
                                    {
                                        ViewCreation();
                                    }
                                }


                                #endregion
                            }
                        }
                        else
                        {
                            // Some rows passed their custom properties, so only a warning is shown
                            // and the grid is refocused.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3541"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            BindGridFocusColum(0);
                        }
                    }

                    #region " Reset FILE_URL and IS_ADD_PHY_DOC columns "
                    try
                    {
                        // The reset runs only when all three columns exist, and every row then
                        // gets FILE_URL cleared and IS_ADD_PHY_DOC set to 1.
                        if (oDsGrid.Tables["Documents"].Columns.Contains("IS_SUCCESS")
                            && oDsGrid.Tables["Documents"].Columns.Contains("DOCUMENT_ADDED")
                            && oDsGrid.Tables["Documents"].Columns.Contains("_ADD_REVISION_"))
                        {
                            foreach (DataRow dr in oDsGrid.Tables["Documents"].Rows)
                            {
                                dr["FILE_URL"] = DBNull.Value;
                                dr["IS_ADD_PHY_DOC"] = 1;
                            }

                            // Commits the reset so the rows show no pending changes.
                            oDsGrid.AcceptChanges();
                        }
                    }
                    catch (Exception)
                    { 
                    
                    }
                    #endregion
                }

                // AttachToTask mode uses the task-related grid view, so the main grid is rebound
                // only in other modes.
                if (eCallFrom != CEnum.MultipleDocumentAccessMode.AttachToTask)
                {
                    BindGrid(0);
                }

                System.Windows.Forms.Cursor.Current = Cursors.Default;

                if (eCallFrom != CEnum.MultipleDocumentAccessMode.AttachToTask)
                {
                    BindGrid(0);
                }
            }
            catch (Exception ex)
            {
                // The log call is wrapped so a logging failure cannot keep the grid from being
                // rebound or the warning from showing.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }

                try
                {
                    // Multi-task mode rebinds with 1, every other mode with 0.
                    if (bBulkAttachDocsToMultyTasks)
                    {
                        BindGrid(1);
                    }
                    else
                    {
                        BindGrid(0);
                    }
                }
                catch { }

                // Every failure ends with the same generic warning text; the details go only to
                // the error log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_869"),
                   oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Every exit passes through here, including the early returns for a genealogy
                // mismatch, a missing task, no checked rows and custom update
                // mode. That is why the wait cursor and the progress text from the opening Msg
                // call are always reset.
                oTools.Msg();
                // Releases the references to the strings, row arrays and helper objects used
                // above.
                sMessage = null;
                sOutPut = null;
                sClientDocNo = null;
                sVendorDocNo = null;
                sApprovalCode = null;
                sLogggedUser = null;
                sDate = null;
                sFilter = null;
                drArray = null;
                drDocs = null;
                drArr = null;
                drFilter = null;
                drArrNoTask = null;
                arrData = null;
                oNumberDLL = null;
                frmControl = null;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        #endregion

    }
}
