/*
 * Sets, each time focus moves in the document grid or the task-related document grid, which editor
 * a column shows and whether the focused cell may be edited; it also turns typed external revision
 * numbers into internal revision ids when their editors lose focus. The focus handlers pick a
 * small Enable helper by the focused column's Name. The gvDocuments helpers pass through
 * EnableFocusedColumn and return 1 or -1 with an error text. A handler shows that text only when
 * the result is not 1 and the text is not empty. The rules read shared form state: eCallFrom,
 * iUpdateCustomMode, bVendorOriginUser, bBulkAttachDocsToMultyTasks, bAddtoWrenchClick and the
 * data sets oDsGrid, oDsCustomChar and oDsRevisionSeriesMapping; only ricboLcsUserRevNo_Leave
 * loads the revision mapping, and riTcmbRevision_Leave reads it only once it holds rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using Nucleus_GateWay;
using Utilities;
using WMsg;
using Lassalle.Flow;
using DevExpress.XtraGrid.Views.Grid;


namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        #region Events

        /// <summary>
        /// Runs when focus moves to another column of gvDocuments and picks exactly one branch by
        /// the column's Name, so at most one helper runs per focus change. It then shows any error
        /// text and, in custom mode, applies the custom property editor last.
        /// </summary>
        private void gvDocuments_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            string strMsg = string.Empty;
            // Stays -1 when no helper runs; the helpers return 1 once they have set AllowEdit.
            int iResult = -1;
            try
            {
                // In bulk attach to many tasks with match option index 1 selected, the cells keep
                // whatever editors and edit state they had, because nothing below runs.
                if (bBulkAttachDocsToMultyTasks && cmbMatch.SelectedIndex == 1)
                    return;

                // Focus moves made while bAddtoWrenchClick is set are ignored entirely.
                if (bAddtoWrenchClick)
                    return;
                // Only the final catch-all branch uses this row; it is null when no data row is
                // focused.
                DataRow dr = gvDocuments.GetFocusedDataRow();
                {
                    if (gvDocuments.FocusedColumn != null)
                    {
                        // The branch is chosen by the column's Name, not its FieldName, so
                        // renaming a grid column makes its string compare fail and the column
                        // drops into the catch-all branch.
                        if (gvDocuments.FocusedColumn.Name == "gcDocNumber")
                        {
                            ShowNumGenButton();
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcRevNo")
                        {
                            // Loads the revisions of the row's REV_ID series into
                            // ricboRevisionNumber and attaches that editor to this column.
                            ShowRevSeries();
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcUserRevNo")
                        {
                            // Same as the revision column, but the series comes from the row's
                            // LCS_REV_ID and the list goes into ricboLcsUserRevNo.
                            ShowLCSRevSeries();
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcreplyedby")
                        {
                            // Many correspondence columns share this call, which opens the column
                            // only when the row's GENO_TYPE text is "1".
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcExpectedDate")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcToreplybyUname")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcWOrkFname")
                        {
                            iResult = EnableWorkflow(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcApprovalRequirementDesc")
                        {
                            // The approval requirement is opened or locked only when the form is
                            // opened from the document screen; in other modes AllowEdit stays as
                            // it was, and iResult stays -1 with no message.
                            if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.DocumentScreen)
                            {
                                iResult = EnableAppReqCode(ref strMsg);
                            }
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcProNo")
                        {
                            // Admin, Deliverables and DocumentScreen all get the same
                            // EnableProject call; any other eCallFrom leaves the column's
                            // AllowEdit untouched.
                            if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Admin || eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Deliverables)
                            {
                                iResult = EnableProject(ref strMsg);
                            }
                            else if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.DocumentScreen)
                            {
                                iResult = EnableProject(ref strMsg);
                            }
                        }
                        //Ticket ID 683194 :correspondence screen ,Reply by User Series not opening
                        else if (gvDocuments.FocusedColumn.Name == "gcreplyExpectedby")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcCorrespondenceType")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcLcsStatus")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcReceiptDate")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcletterdate")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcCorrespondenceRefNo")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcreplyreq")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gCAgeingDaysPriority")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcExpectedReplyDate")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcTobeRepliedBYUserName")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcReceiptDate_new")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcreplyExpectedUsername")
                        {
                            iResult = EnableCorrespondenceProperties(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcExtAgncyRecptDate")
                        {
                            // Both external agency columns are editable only for users whose
                            // bVendorOriginUser flag is false.
                            iResult = EnableVendorDetails(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name == "gcExtAgncyTransmNum")
                        {
                            iResult = EnableVendorDetails(ref strMsg);
                        }
                        else if (gvDocuments.FocusedColumn.Name != "gcAddAsrel")
                        {
                            if (dr != null)
                            {
                                int iGenealogyId = 0;
                                // TryParse leaves 0 for an empty or non-numeric genealogy id, and
                                // then no custom column is created.
                                int.TryParse(dr["DOCUMENT_GENEALOGYID"].ToString(), out iGenealogyId);

                                if (iGenealogyId > 0)
                                {
                                    // The result is not checked here, so any text this call leaves
                                    // in strMsg is shown by the message check below, with iResult
                                    // still -1.
                                    CreateCustomCharColumn(iGenealogyId, dr, ref strMsg);
                                }
                            }
                            // This test checks that FieldName starts with "CHAR_". Only a column
                            // whose field name has that prefix gets the text editor.
                            if (gvDocuments.FocusedColumn.FieldName.ToString().StartsWith("CHAR_"))
                            {
                                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                                {
                                    // The focused field name goes through oTools.CompileSQL before
                                    // it is placed in the quoted filter literal. Only a definition
                                    // with DATA_TYPE 1 and LOV_TYPE 0 matches.
                                    DataRow[] dRow = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(gvDocuments.FocusedColumn.FieldName.ToString()) + "' AND DATA_TYPE=1 AND LOV_TYPE=0 ");
                                    if (dRow.Length > 0)
                                    {
                                        gvDocuments.FocusedColumn.ColumnEdit = rpiText;
                                        // rpiText is one editor object, so the MaxLength set from
                                        // FIELD_SIZE applies to every column using it until the
                                        // next matching CHAR_ column is focused.
                                        rpiText.MaxLength = oTools.ConvertToInt(dRow[0]["FIELD_SIZE"].ToString());
                                    }
                                }
                            }
                        }
                        
                        
                        // A message appears only when a helper did not return 1 and strMsg holds
                        // text. A -1 caused by no focused column carries no text and passes
                        // silently. The return skips the custom editor step below.
                        if (iResult != 1 && strMsg != string.Empty)
                        {
                            MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // In custom update mode this runs last, so for a DATA_TYPE 1, LOV_TYPE 0
                        // field it replaces the rpiText set above with rptCustomText.
                        if (iUpdateCustomMode == 1)
                        {
                            ShowCustomCharacteristics();
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    // Logging has its own try so that a failure while logging cannot stop the
                    // warning below.
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                // The user sees a fixed message from MsgManager rather than the exception text.
                MessageBox.Show(MsgManager.GetMessage("M_4246"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sets the edit state of the related-document columns in the task grid on each column
        /// focus change. It reads the focused row's RELATION, the owning task's numbers in
        /// oDsGrid's Tasks table, ROUTE_REQUIERED and the form modes.
        /// </summary>
        private void gvTaskrelDocuments_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            DataTable dt = new DataTable();
            int[] iWorkflowId = new int[100];
            DevExpress.XtraGrid.Views.Base.ColumnView cv = null;
            try
            {
                // grdTask can have other views in focus; only gvTaskrelDocuments is handled, and
                // any other focused view leaves everything unchanged.
                if (grdTask.FocusedView.Name != "gvTaskrelDocuments")
                {
                    return;
                }
                cv = grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                // ShowRevSeries reads gvDocuments' focused row and sets the editor on gvDocuments'
                // focused column, not on cv.
                if (cv.FocusedColumn.Name == "gcRevisionNumber")
                {
                    ShowRevSeries();
                }
                // PostEditor pushes the value still in the cell editor into the row before it is
                // copied, so the rules below see the value just typed.
                grdTask.FocusedView.PostEditor();
                grdTask.Refresh();
                // ToTable copies the view's rows. Clearing them and importing the focused row
                // leaves a single-row table whose values are read below without touching the grid.
                dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                dt.ImportRow((grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (dt == null || dt.Rows.Count == 0) return;
                if (dt.Rows.Count > 0)
                {
                    // The six document identity columns are re-evaluated together whenever any one
                    // of them gains focus; focus on other columns skips this block.
                    if (cv.FocusedColumn.Name == "gcDocumentGenealogy" || cv.FocusedColumn.Name == "gcDocumentNumber" || cv.FocusedColumn.Name == "gcDocumentDescription" || cv.FocusedColumn.Name == "gcClientDocumentNumber" || cv.FocusedColumn.Name == "gcVendorDocumentNumber" || cv.FocusedColumn.Name == "gcWorkflowName")
                    {
                        // An empty RELATION leaves all six columns with the AllowEdit they already
                        // had.
                        if (dt.Rows[0]["RELATION"].ToString() != string.Empty)
                        {
                            // A Refer relation opens all six columns, including the workflow name,
                            // which every other relation locks.
                            if (dt.Rows[0]["RELATION"].ToString() == "Refer")
                            {
                                gcDocumentGenealogy.OptionsColumn.AllowEdit = true;
                                gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcDocumentDescription.OptionsColumn.AllowEdit = true;
                                gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcWorkflowName.OptionsColumn.AllowEdit = true;
                            }
                            else
                            {
                                bool bIsDocNoBlank = false;
                                bool bIsClientDocNoBlank = false;
                                bool bIsVendorDocNoBlank = false;
                                // For a document task all three of the task's numbers are checked;
                                // for other tasks only DOC_NO is checked, so the client and vendor
                                // flags stay false.
                                if (oDsGrid.Tables["Tasks"].Rows.Count > 0)
                                {
                                    // int.Parse throws on an empty or non-numeric TASK_ID or
                                    // IS_DOCUMENTTASK. The catch then shows its warning and skips
                                    // every later step, including the route and custom mode
                                    // settings.
                                    DataRow[] drTask = oDsGrid.Tables["Tasks"].Select("TASK_ID=" + int.Parse(dt.Rows[0]["TASK_ID"].ToString()).ToString());
                                    if (drTask.Length > 0)
                                    {
                                        if (int.Parse(drTask[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                                        {
                                            if (drTask[0]["DOC_NO"].ToString() == string.Empty)
                                            {
                                                bIsDocNoBlank = true;
                                            }

                                            if (drTask[0]["CLIENT_DOC_NO"].ToString().Length == 0)
                                            {
                                                bIsClientDocNoBlank = true;
                                            }

                                            if (drTask[0]["VENDOR_DOC_NO"].ToString().Length == 0)
                                            {
                                                bIsVendorDocNoBlank = true;
                                            }
                                        }
                                        else
                                        {
                                            if (drTask[0]["DOC_NO"].ToString() == string.Empty)
                                            {
                                                bIsDocNoBlank = true;
                                            }
                                        }
                                    }
                                }

                                // The rule for each number: if the task has no number of that
                                // kind, the column is open. Otherwise it is open only in custom
                                // mode and only while this row's own number is empty. Example:
                                // task DOC_NO "D-100", iUpdateCustomMode 1 and an empty row
                                // DOCUMENT_NO give editable; "D-100-01" in the row, or mode 0,
                                // gives read only.
                                if (!bIsDocNoBlank)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["DOCUMENT_NO"].ToString() == string.Empty)
                                        {
                                            gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }
                                }
                                else
                                {
                                    // A blank task number also opens the description column, which
                                    // the non-blank path never changes.
                                    gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                    gcDocumentDescription.OptionsColumn.AllowEdit = true;
                                }

                                if (!bIsClientDocNoBlank)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["CLIENT_DOC_NO"].ToString().Length == 0)
                                        {
                                            gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcClientDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcClientDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }
                                }
                                else
                                {
                                    gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                }

                                if (!bIsVendorDocNoBlank)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["VENDOR_DOC_NO"].ToString().Length == 0)
                                        {
                                            gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcVendorDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcVendorDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }
                                }
                                else
                                {
                                    gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                }

                                gcWorkflowName.OptionsColumn.AllowEdit = false;
                            }
                        }
                        // Next stage and message are editable only when ROUTE_REQUIERED reads 1,
                        // and an empty value locks them. Non-numeric text makes Convert.ToInt32
                        // throw into the catch. This is set only when one of the six identity
                        // columns has focus.
                        if (dt.Rows[0]["ROUTE_REQUIERED"].ToString() != string.Empty && Convert.ToInt32(dt.Rows[0]["ROUTE_REQUIERED"].ToString()) == 1)
                        {
                            gcNextstageName.OptionsColumn.AllowEdit = true;
                            gcMessage.OptionsColumn.AllowEdit = true;
                        }
                        else
                        {
                            gcNextstageName.OptionsColumn.AllowEdit = false;
                            gcMessage.OptionsColumn.AllowEdit = false;
                        }
                    }

                    // The agency columns in the task grid take the opposite of bVendorOriginUser
                    // as their AllowEdit, whatever the row holds.
                    if (cv.FocusedColumn.Name == "gc_ExtAgncyTransmNum" || cv.FocusedColumn.Name == "gc_ExtAgncyRecptDate")
                    {
                        int iResult = -1;
                        string strMsg = string.Empty;

                        iResult = EnableVendorDetails_grdTask(ref strMsg);
                    }
                }
                // ShowCustomCharacteristics works on gvDocuments' focused row and column, not on
                // this view.
                if (iUpdateCustomMode == 1)
                {
                    ShowCustomCharacteristics();
                }
                // This runs after the Refer branch, so in custom mode gcDocumentGenealogy ends
                // read only even for Refer rows; outside custom mode it ends editable for every
                // relation.
                if (iUpdateCustomMode == 1)
                {
                    gcDocumentGenealogy.OptionsColumn.AllowEdit = false;
                }
                else
                {
                    gcDocumentGenealogy.OptionsColumn.AllowEdit = true;
                }
                // In bulk attach to many tasks, focusing the file path column locks it, and this
                // handler never opens it again.
                if (bBulkAttachDocsToMultyTasks)
                {
                    if (cv.FocusedColumn.Name == "gcFilepath")
                    {
                        gcFilepath.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(MsgManager.GetMessage("M_4327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dt = null;
                iWorkflowId = null;
            }
        }

        /// <summary>
        /// Re-checks the focused column for the newly focused gvDocuments row, because rules such
        /// as those on GENO_TYPE and DOCUMENT_GENEALOGYID depend on the row. Unlike the column
        /// handler, these checks are separate ifs, so one column can trigger several calls.
        /// </summary>
        private void gvDocuments_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string strMsg = string.Empty;
            int iResult = -1;
            try
            {
                if (bBulkAttachDocsToMultyTasks && cmbMatch.SelectedIndex == 1)
                    return;

                if (bAddtoWrenchClick)
                    return;
                if (gvDocuments.FocusedColumn != null)
                {
                    if (gvDocuments.FocusedColumn.Name == "gcRevNo")
                    {
                        ShowRevSeries();
                    }
                    // Ticket ID : 793449 Bulk Edit xmittal Screen error.
                    if (gvDocuments.FocusedColumn.Name == "gcUserRevNo")
                    {
                        // gcUserRevNo gets both the LCS revision list here and the correspondence
                        // rule further down.
                        ShowLCSRevSeries();
                    }
                    // Here the custom property editor is applied before the enable calls and
                    // whatever the message check decides. In the column handler it comes last and
                    // is skipped when a message is shown.
                    if (iUpdateCustomMode == 1)
                    {
                        ShowCustomCharacteristics();
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcWOrkFname")
                    {
                        iResult = EnableWorkflow(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcProNo")
                    {
                        // The three modes get the same call; any other mode leaves the project
                        // column's AllowEdit as it was.
                        if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Admin || eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Deliverables)
                        {
                            iResult = EnableProject(ref strMsg);
                        }
                        else if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.DocumentScreen)
                        {
                            iResult = EnableProject(ref strMsg);
                        }
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcApprovalRequirementDesc")
                    {
                        if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.DocumentScreen)
                        {
                            iResult = EnableAppReqCode(ref strMsg);
                        }
                    }
                    //Ticket ID 683194 :correspondence screen ,Reply by User Series not opening
                    if (gvDocuments.FocusedColumn.Name == "gcreplyedby")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcExpectedDate")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcToreplybyUname")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcreplyExpectedby")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcCorrespondenceType")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcLcsStatus")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    // Ticket ID : 793449 Bulk Edit xmittal Screen error.
                    if (gvDocuments.FocusedColumn.Name == "gcUserRevNo")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcReceiptDate")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcletterdate")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gcCorrespondenceRefNo")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gcreplyreq")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gCAgeingDaysPriority")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gcExpectedReplyDate")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gcTobeRepliedBYUserName")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }

                    if (gvDocuments.FocusedColumn.Name == "gcReceiptDate_new")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcreplyExpectedUsername")
                    {
                        iResult = EnableCorrespondenceProperties(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcExtAgncyRecptDate")
                    {
                        iResult = EnableVendorDetails(ref strMsg);
                    }
                    if (gvDocuments.FocusedColumn.Name == "gcExtAgncyTransmNum")
                    {
                        iResult = EnableVendorDetails(ref strMsg);
                    }

                    // Only the last helper's result is tested (for gcUserRevNo that is
                    // EnableCorrespondenceProperties), while strMsg collects text from every call
                    // made.
                    if (iResult != 1 && strMsg != string.Empty)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                // Same fixed warning as the column handler uses.
                MessageBox.Show(MsgManager.GetMessage("M_4246"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }

        /// <summary>
        /// When the user revision editor loses focus, this looks up the typed external revision
        /// (USER_REV_NO) in the revision series mapping. It stores the internal number in
        /// USER_INT_REV_ID of the matching row in the Documents table.
        /// </summary>
        private void ricboLcsUserRevNo_Leave(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            int[] iWorkflowId = new int[100];
            DataRow[] dr = null;
            int iRevisionID = -1;
            int iSerialNo = 0;
            string[] colNames = new string[1];
            int iRet = 0;

            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lstDetails = null;
            cDocument oDocument = null;
            try
            {
                // PostEditor followed by AcceptChanges commits the typed value into oDsGrid and
                // clears its change state before the row is read.
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                // The focused row is copied into a detached single-row table. Writes into dt stay
                // in that copy, so the real row is found again by SRLNO further down.
                dt = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                dt.ImportRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (dt == null) return;
                if (dt.Rows.Count > 0)
                {
                    // LCS_REV_ID takes priority. REV_ID is used only when LCS_REV_ID is empty, and
                    // with no series or no user revision the last branch runs.
                    if (dt.Rows[0]["LCS_REV_ID"].ToString() != string.Empty && dt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                    {
                        // The mapping is fetched once and kept in oDsRevisionSeriesMapping for
                        // later leaves, including riTcmbRevision_Leave. If a fetch leaves no table
                        // or no rows, the next leave tries again.
                        if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                        {
                            string message = string.Empty;
                            lstDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                            oDocument = new cDocument(ref oTools);
                            oDsRevisionSeriesMapping = new DataSet();
                            lstDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.REV_SERIES_INTERNAL_EXTERNAL_REV_MAPPING);
                            // Only the internal/external revision mapping is requested from
                            // GetDocumentRevisionSeries.
                            if (oDocument.GetDocumentRevisionSeries(lstDetails, ref oDsRevisionSeriesMapping, ref message) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                            {
                                iRet = 1;
                            }
                        }

                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Example: LCS_REV_ID 4 and USER_REV_NO "B" select the mapping row
                            // with REV_SERIES_ID 4 and EXTERNAL_REV_NO "B", and its
                            // INTERNAL_REV_NO (say 2) becomes the internal id. A non-numeric
                            // LCS_REV_ID makes Convert.ToInt32 throw, and the catch only logs it.
                            dr = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dt.Rows[0]["LCS_REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(dt.Rows[0]["USER_REV_NO"].ToString()) + "'");
                            if (dr.Length > 0)
                            {
                                dt.Rows[0]["USER_INT_REV_ID"] = Convert.ToInt32(dr[0]["INTERNAL_REV_NO"].ToString());
                                dt.AcceptChanges();
                                // With no matching mapping row, iRevisionID keeps its starting -1,
                                // and that value is written to the grid row below.
                                int.TryParse(dr[0]["INTERNAL_REV_NO"].ToString(), out iRevisionID);
                            }
                            int.TryParse(dt.Rows[0]["SRLNO"].ToString(), out iSerialNo);
                            // SRLNO identifies the row in oDsGrid's Documents table; 0 or a
                            // non-numeric value means nothing is written back.
                            if (iSerialNo > 0)
                            {
                                dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + iSerialNo.ToString());
                                if (dr.Length > 0)
                                {
                                    dr[0]["USER_INT_REV_ID"] = iRevisionID;
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }
                    else if (dt.Rows[0]["REV_ID"].ToString() != string.Empty && dt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                    {
                        // The same steps as the LCS branch, keyed on the row's REV_ID series
                        // instead.
                        if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                        {
                            string message = string.Empty;
                            lstDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                            oDocument = new cDocument(ref oTools);
                            oDsRevisionSeriesMapping = new DataSet();
                            lstDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.REV_SERIES_INTERNAL_EXTERNAL_REV_MAPPING);
                            if (oDocument.GetDocumentRevisionSeries(lstDetails, ref oDsRevisionSeriesMapping, ref message) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                            {
                                iRet = 1;
                            }
                        }

                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            dr = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dt.Rows[0]["REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(dt.Rows[0]["USER_REV_NO"].ToString()) + "'");
                            if (dr.Length > 0)
                            {
                                dt.Rows[0]["USER_INT_REV_ID"] = Convert.ToInt32(dr[0]["INTERNAL_REV_NO"].ToString());
                                dt.AcceptChanges();
                                int.TryParse(dr[0]["INTERNAL_REV_NO"].ToString(), out iRevisionID);
                            }
                            int.TryParse(dt.Rows[0]["SRLNO"].ToString(), out iSerialNo);
                            if (iSerialNo > 0)
                            {
                                dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + iSerialNo.ToString());
                                if (dr.Length > 0)
                                {
                                    dr[0]["USER_INT_REV_ID"] = iRevisionID;
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a series the internal id cannot be looked up. iRevisionID is
                        // still -1 here, so a typed USER_REV_NO stores -1 and an empty one stores
                        // 0.
                        int.TryParse(dt.Rows[0]["SRLNO"].ToString(), out iSerialNo);
                        if (iSerialNo > 0)
                        {
                            dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + iSerialNo.ToString());
                            if (dr.Length > 0)
                            {
                                if (dt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                                {
                                    dr[0]["USER_INT_REV_ID"] = iRevisionID;
                                }
                                else
                                {
                                    dr[0]["USER_INT_REV_ID"] = 0;
                                }
                                oDsGrid.AcceptChanges();
                            }
                        }
                    }
                }
                // Repeated after the write back so that the grid and oDsGrid show the new
                // USER_INT_REV_ID with no pending changes.
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
            }
            catch (Exception oException)
            {
                // Errors are only logged; the user gets no message when leaving the editor.
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                iWorkflowId = null;
                dt = null;
                oDocument = null;
                lstDetails = null;
            }

        }

        /// <summary>
        /// Task grid counterpart: looks up the focused task row's REV_NO in its REV_ID series and
        /// stores the internal revision in REV_NO_ID. It never loads the mapping, so it does
        /// nothing until oDsRevisionSeriesMapping holds rows.
        /// </summary>
        private void riTcmbRevision_Leave(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            int[] iWorkflowId = new int[100];
            DataRow[] dr = null;
            try
            {
                // No PostEditor runs first, unlike the document handler, so only values already
                // posted to the row are read.
                oDsGrid.AcceptChanges();
                dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                dt.ImportRow((grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (dt == null) return;
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["REV_ID"].ToString() != string.Empty && dt.Rows[0]["REV_NO"].ToString() != string.Empty)
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Single quotes in REV_NO are doubled so the value stays one quoted
                            // literal in the Select filter.
                            dr = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dt.Rows[0]["REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + dt.Rows[0]["REV_NO"].ToString().Replace("'", "''") + "'");
                            if (dr.Length > 0)
                            {
                                // REV_NO_ID is written to the detached single-row copy and to the
                                // focused grid row.
                                dt.Rows[0]["REV_NO_ID"] = Convert.ToInt32(dr[0]["INTERNAL_REV_NO"].ToString());
                                (grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle)["REV_NO_ID"] = dt.Rows[0]["REV_NO_ID"];
                                // This AcceptChanges affects only the detached copy.
                                dt.AcceptChanges();
                            }
                        }
                    }
                }
                oDsGrid.AcceptChanges();
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                iWorkflowId = null;
                dt = null;
            }
        }
        #endregion


        /// <summary>
        /// The gvDocuments Enable helpers and the revision and custom editors read the row through
        /// this. It always reads gvDocuments, even when called from the task grid handler, and
        /// returns null when no data row is focused.
        /// </summary>
        private DataRow FocusedDocRow()
        {
            return gvDocuments.GetFocusedDataRow();
        }

        /// <summary>
        /// Shared end of the gvDocuments Enable helpers: writes bEditable to the focused column's
        /// AllowEdit and returns 1. With no focused column it returns -1 and leaves rsErr
        /// unchanged, so callers show nothing. On an exception it returns -1 with the message in
        /// rsErr, and the focus handlers then show that message.
        /// </summary>
        private int EnableFocusedColumn(bool bEditable, ref string rsErr)
        {
            try
            {
                if (gvDocuments.FocusedColumn == null) return -1;
                gvDocuments.FocusedColumn.OptionsColumn.AllowEdit = bEditable;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return -1;
            }
        }

        /// <summary>
        /// Correspondence columns are edited only on rows whose class is a correspondence (GENO_TYPE = 1).
        /// </summary>
        private int EnableCorrespondenceProperties(ref string rsErr)
        {
            // GENO_TYPE is compared as text, so only "1" opens the column. Values such as "01" or
            // DBNull lock it, and no focused row locks it too.
            DataRow oDr = FocusedDocRow();
            return EnableFocusedColumn(oDr != null && oDr["GENO_TYPE"].ToString() == "1", ref rsErr);
        }

        private int EnableWorkflow(ref string rsErr)
        {
            DataRow oDr = FocusedDocRow();
            // Workflow becomes editable once the row has any DOCUMENT_GENEALOGYID text; an empty
            // value locks it.
            return EnableFocusedColumn(oDr != null && oDr["DOCUMENT_GENEALOGYID"].ToString().Length > 0, ref rsErr);
        }

        private int EnableAppReqCode(ref string rsErr)
        {
            // Opens the column whenever a data row is focused and locks it when none is.
            return EnableFocusedColumn(FocusedDocRow() != null, ref rsErr);
        }

        private int EnableProject(ref string rsErr)
        {
            // Same rule as EnableAppReqCode: editable exactly when a row is focused.
            return EnableFocusedColumn(FocusedDocRow() != null, ref rsErr);
        }

        /// <summary>
        /// Client and vendor numbers are not edited by users of a vendor origin.
        /// </summary>
        private int EnableVendorDetails(ref string rsErr)
        {
            // The column is also locked when no row is focused.
            return EnableFocusedColumn(FocusedDocRow() != null && !bVendorOriginUser, ref rsErr);
        }

        /// <summary>
        /// Task grid version: it acts on gvTaskrelDocuments' focused column and ignores the row. On
        /// an exception it returns -1 with the message but writes no log.
        /// </summary>
        private int EnableVendorDetails_grdTask(ref string rsErr)
        {
            try
            {
                if (gvTaskrelDocuments.FocusedColumn == null) return -1;
                gvTaskrelDocuments.FocusedColumn.OptionsColumn.AllowEdit = !bVendorOriginUser;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Lists the revisions of the row's revision series in the revision column's editor.
        /// </summary>
        private void FillRevisionItems(DevExpress.XtraEditors.Repository.RepositoryItemComboBox oEditor, string sSeriesColumn)
        {
            try
            {
                // The series id comes from sSeriesColumn of gvDocuments' focused row. An empty or
                // non-numeric id returns before Clear, so the editor keeps its previous list and
                // the column keeps its editor.
                DataRow oDr = FocusedDocRow();
                int iSeries = 0;
                if (oDr == null || !int.TryParse(oDr[sSeriesColumn].ToString(), out iSeries)) return;
                oEditor.Items.Clear();
                // The series id is passed to GetParamData as @p0. The external numbers are listed
                // in INTERNAL_REV_NO order, and a series with no detail rows leaves an empty list.
                foreach (DataRow oRev in GetParamData("SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 ORDER BY INTERNAL_REV_NO", iSeries).Rows)
                    oEditor.Items.Add(oRev["EXTERNAL_REV_NO"].ToString());
                // The filled editor is attached to gvDocuments' currently focused column; if no
                // column is focused this throws and the catch logs it.
                gvDocuments.FocusedColumn.ColumnEdit = oEditor;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        private void ShowRevSeries()
        {
            // Fills ricboRevisionNumber from the row's REV_ID series.
            FillRevisionItems(ricboRevisionNumber, "REV_ID");
        }

        private void ShowLCSRevSeries()
        {
            // Fills ricboLcsUserRevNo from the row's LCS_REV_ID series.
            FillRevisionItems(ricboLcsUserRevNo, "LCS_REV_ID");
        }

        /// <summary>
        /// Gives a custom property column the editor of its kind: list of values, date, number or text; obsolete ones are read only.
        /// </summary>
        private void ShowCustomCharacteristics()
        {
            try
            {
                // Returns without change when there is no row, no focused column or no definition
                // table, and when the definitions lack FIELD_NAME.
                DataRow oDr = FocusedDocRow();
                if (oDr == null || gvDocuments.FocusedColumn == null || oDsCustomChar == null || oDsCustomChar.Tables.Count == 0) return;
                if (!oDsCustomChar.Tables[0].Columns.Contains("FIELD_NAME")) return;
                // Columns without a custom definition find no row here and return, keeping their
                // editor and edit state.
                DataRow[] oDrChar = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(gvDocuments.FocusedColumn.FieldName) + "'");
                if (oDrChar.Length == 0) return;
                // A missing DATA_TYPE column counts as empty, which falls through to the text
                // editor.
                string sDataType = oDrChar[0].Table.Columns.Contains("DATA_TYPE") ? oDrChar[0]["DATA_TYPE"].ToString() : string.Empty;
                // LOV_TYPE "1" wins over any data type. After that, DATA_TYPE "3" gets the date
                // editor, "2" or "0" gets the numeric editor, and every other value, including
                // "1", gets the text editor. Example: DATA_TYPE "2" with LOV_TYPE "0" gets
                // riNumericText.
                if (oDrChar[0].Table.Columns.Contains("LOV_TYPE") && oDrChar[0]["LOV_TYPE"].ToString() == "1")
                    gvDocuments.FocusedColumn.ColumnEdit = ribLoVcombo;
                else if (sDataType == "3")
                    gvDocuments.FocusedColumn.ColumnEdit = riCustomDate;
                else if (sDataType == "2" || sDataType == "0")
                    gvDocuments.FocusedColumn.ColumnEdit = riNumericText;
                else
                    gvDocuments.FocusedColumn.ColumnEdit = rptCustomText;
                // This also opens editing for every field that is not obsolete, overriding any
                // earlier lock; only IS_OBSOLETE "1" makes the column read only.
                gvDocuments.FocusedColumn.OptionsColumn.AllowEdit = !(oDrChar[0].Table.Columns.Contains("IS_OBSOLETE") && oDrChar[0]["IS_OBSOLETE"].ToString() == "1");
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }
    }
}
