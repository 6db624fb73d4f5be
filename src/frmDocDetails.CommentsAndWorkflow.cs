/*
 * Attaches comment files to a document and shows the document's workflow on the details form.
 * AddComment reads the document's revision data and builds and validates the association input
 * set. For comments it reuses a cached comment file recorded for the current login, then runs the
 * add dialog and appends the returned association to the comment tree node. Load_WF finds the
 * running or configured workflow of the document or of a task linked to it. Depending on the team
 * id, it draws a manual routing history on the flow-diagram control afWFPreview or embeds a guided
 * preview form in pnlWF, and it sets isGuided, which the legend code reads to choose its labels.
 * Zoom changes go to whichever preview is active and are saved in oTools.WFZoomLevel; most methods
 * log errors through oTools.ErrorLog and ignore failures of the logging itself.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WSecurity;
using System.IO;
using DevExpress.XtraTreeList.Nodes;
using Utilities;
using Shared;
using WMsg;
using Nucleus_GateWay;
using System.Drawing;
using Lassalle.Flow;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;
using System.Linq;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        //This function is used for Attaching comments.

        public void AddComment(int iAssoicatedType, int iID_DOC)
        {
            // Attaches a file of association type iAssoicatedType to document iID_DOC. It reads
            // the current revision, confirms the document still exists, builds and validates the
            // association input rows, resolves a file path (cached or picked), runs the add dialog
            // and appends the new association as a tree row. Type 1 is the only value that gets
            // the cached-file check and the comment node as parent.
            bool bExist = false;
            int iReturn = -1;
            int iRevNo = 0;
            int revVer = 0;
            int iFileID = -1;
            int iRunId = 0;
            int iRoutingId = 0;
            int iRoutingSubId = 0;
            // When the DOC_INFO lookup returns no row, iGeno_Key stays -1 and the revision fields
            // keep these defaults; ShowPickFile then receives -1.
            int iGeno_Key = -1;
            string sRevNoValue = "";
            string sUserRevNoValue = "";
            string sFileName = "";
            string sError = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            bool bLoadFromCache = false;

            // One slot per tree column; indexes up to 9 are filled below, so iXTLAD_NO_COLUMNS has
            // to be at least 10.
            object[] oRowCommentHere = new object[iXTLAD_NO_COLUMNS];
            // oDs starts empty, is handed to the add dialog and afterwards holds the association
            // rows the dialog returns.
            DataSet oDs = new DataSet();
            DataSet oDs_DocDWG = new DataSet();
            DataSet oDsSchema = null;
            string sSchemaError = string.Empty;

            // The wait message and cursor set here are cleared in the finally block at the end of
            // the method.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;

            RecreateDefaultDocumentDetails();

            // To get old revno of Auto Linked Doc
            string[] SQL = { "" };
            int i;

            // The inner join to FILE_INDEX means a document without a file row yields no row,
            // leaving the defaults above in place.
            SQL[0] = " *, SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO, DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE,DI.INT_REV_NO,DI.GENO_KEY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID " +
                        "WHERE DI.IDOC_ID =" + iID_DOC.ToString();

            // GetData signals success with 1; any other value carries the reason in sError and
            // stops the method after a warning.
            i = oTools.GetData(oTools.Native, SQL, ref oDs_DocDWG, ref sError);
            if (i != 1)
            {
                MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only the first row is used; each number is parsed from the column's string form.
            if (oDs_DocDWG != null && oDs_DocDWG.Tables.Count > 0 && oDs_DocDWG.Tables[0].Rows.Count > 0)
            {
                // revVer is compared below with the version stored beside a cached comment file,
                // and iRevNo becomes MAIN_DOC_REV_NO in the association input.
                revVer = Convert.ToInt32(oDs_DocDWG.Tables[0].Rows[0]["VERSION_NO"].ToString());
                sRevNoValue = oDs_DocDWG.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                sUserRevNoValue = oDs_DocDWG.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                iRevNo = Convert.ToInt32(oDs_DocDWG.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                iGeno_Key = Convert.ToInt32(oDs_DocDWG.Tables[0].Rows[0]["GENO_KEY"].ToString());
            }

            try
            {
                var dh = new DocumentTools(ref oTools);

                // A return of 1 means the check itself ran, and bExist then says whether the
                // document is still there. A missing document shows a warning and closes the whole
                // details form.
                iReturn = dh.IsDocumentExists(iID_DOC, ref bExist, ref sError);
                if (iReturn != 1)
                {
                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!(bExist))
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708040), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }

                var dc = new cDocument(ref oTools);

                // Fetches an empty dataset with the INPUT_MAIN and INPUT_DOC_ATTACHMENTS tables;
                // both rows written below use the same PROCESS_ID, 1. A failure throws with
                // sSchemaError, which the catch below shows and logs.
                if (dc.GetSchemaAddAssoDocument(ref oDsSchema, ref sSchemaError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(sSchemaError);

                DataRow rw;
                rw = null;

                // The main row names the document and the revision the association is added to.
                rw = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                rw["PROCESS_ID"] = 1;
                rw["MAIN_DOC_ID"] = iID_DOC;
                rw["MAIN_DOC_REV_NO"] = iRevNo;

                oDsSchema.Tables["INPUT_MAIN"].Rows.Add(rw);
                // AcceptChanges marks the added rows as Unchanged, so the set is validated as
                // current data rather than pending inserts.
                oDsSchema.AcceptChanges();


                // With the local values as they stand, FILE_NAME is empty, FILE_ID is -1, and
                // RUN_ID, ROUTING_ID and ROUTING_SUB_ID are 0. SHARE_TYPE is the default share
                // type oTools gives for this association type.
                rw = oDsSchema.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                rw["PROCESS_ID"] = 1;
                rw["ASSO_TYPE"] = iAssoicatedType;
                rw["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoicatedType);
                rw["FILE_NAME"] = sFileName;
                rw["FILE_ID"] = iFileID;
                string sOriginalFileName = string.Empty;
                // GetOriginalFileName splits a stored file name; only its second out value is kept
                // and written as FILE_TYPE, which stays empty when no name is set.
                if (sFileName.Length > 0)
                {
                    string sFname = "";
                    string sType = "";
                    oDocTools.GetOriginalFileName(sFileName, out sFname, out sOriginalFileName, out sType);
                }
                rw["FILE_TYPE"] = sOriginalFileName;
                rw["RUN_ID"] = iRunId;
                rw["ROUTING_ID"] = iRoutingId;
                rw["ROUTING_SUB_ID"] = iRoutingSubId;

                oDsSchema.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(rw);
                oDsSchema.AcceptChanges();

                //We want to validate the mandatory types of the objects
                if (dc.ValidateAddAssoDocument(ref oDsSchema, true, ref sSchemaError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(sSchemaError);

                // sPath records the cached comment file found below; the path the dialog actually
                // receives is the form field sBrowsed.
                string sPath = string.Empty;

                //Check for local comment files (only for AttachComments at this time)
                if (iAssoicatedType == 1)
                {
                    // iFromSendWindow stays 1 for the rest of this call and is reset to 0 in the
                    // closing finally block.
                    oTools.iFromSendWindow = 1;

                    DataSet oDsComments = new DataSet();
                    string[] SQL1 = { "" };
                    // Looks for a comment file this login has already recorded for the document,
                    // with the document version it was made against and its path.
                    SQL1[0] = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO FROM     DOCUMENT_COMMENTING " +
                              " WHERE   LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                " AND IDOC_ID=" + iID_DOC.ToString();

                    iReturn = oTools.GetData(oTools.Native, SQL1, ref oDsComments, ref sError);

                    // Only the first matching row is used. If the versions differ and the user
                    // answers No, the old file is reused if it still exists. If they differ and
                    // the user answers Yes, the record is deleted and no cached path is taken. If
                    // they match, the file is reused if it exists.
                    if (oDsComments != null && oDsComments.Tables.Count > 0 && oDsComments.Tables[0].Rows.Count > 0)
                    {
                        // Example: revVer 3 against a stored 2 leads to the question, while 3
                        // against 3 skips it.
                        if (revVer != oTools.ConvertToInt(oDsComments.Tables[0].Rows[0]["VERSION_NO"].ToString()))
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_9009"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // If the recorded file is gone, nothing is taken and sBrowsed
                                // stays empty, so the file picker runs below.
                                if (System.IO.File.Exists(oDsComments.Tables[0].Rows[0]["PATH"].ToString()))
                                {
                                    sBrowsed = string.Empty;
                                    sPath = oDsComments.Tables[0].Rows[0]["PATH"].ToString();
                                    sBrowsed = sPath;
                                    // bLoadFromCache is passed to the add dialog along with the
                                    // cached path.
                                    bLoadFromCache = true;
                                }
                            }

                            else
                            {

                                string[] strDelete = new string[1];
                                string[] strDeleteResult = new string[1];

                                // Deletes this login's DOCUMENT_COMMENTING record for iDocID, so
                                // the older cached file is not offered again.
                                strDelete[0] = "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                    " AND IDOC_ID=" + iDocID.ToString();

                                iReturn = oTools.ExecuteSQL(oTools.Native, strDelete, ref strDeleteResult, ref sError);
                            }
                        }

                        else
                        {

                            if (System.IO.File.Exists(oDsComments.Tables[0].Rows[0]["PATH"].ToString()))
                            {
                                sPath = oDsComments.Tables[0].Rows[0]["PATH"].ToString();

                                sBrowsed = sPath;
                                bLoadFromCache = true;
                            }
                        }
                    }
                }

                // When no cached path was taken, ShowPickFile is called. The same empty test is
                // repeated before ShowDialog, so the dialog opens only if a path is set by then.
                if (sBrowsed.Equals(string.Empty))
                    ShowPickFile(iGeno_Key, iAssoicatedType, iID_DOC);

                // The dialog receives the revision data read at the start, the routing ids (all 0
                // here), the cache flag and the chosen path.
                var frmAdd = new Document.frmAddAssoicated(iAssoicatedType, iID_DOC, iRevNo, sRevNoValue
                        , sUserRevNoValue, revVer, iRunId, iRoutingId, iRoutingSubId, bLoadFromCache, ref oTools, sBrowsed);
                frmAdd.oDs = oDs;
                if (!sBrowsed.Equals(string.Empty))
                {
                    frmAdd.ShowDialog();
                }
                oDs = null;

                sBrowsed = string.Empty;
                // The returned set is copied before Dispose so its rows stay usable after the
                // dialog is released; sBrowsed is cleared first so the next call starts without a
                // path.
                oDs = frmAdd.oDs.Copy();
                frmAdd.Dispose();
            }
            catch (Exception excep)
            {
                // Any failure above, including a failed schema fetch or validation, is shown and
                // logged. An exception inside ErrorLog is ignored so it cannot replace the
                // original message.
                MessageBox.Show(excep.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, "Document");
                }
                catch { }
            }

            // The tree is left unchanged unless the returned set has a first row with a non-empty
            // DOC_ID_ASSO.
            if (oDs == null) return;
            if (oDs.Tables.Count == 0 ) return;
            if (oDs.Tables[0].Rows.Count == 0) return;
            if (oDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
                return;


            // To get CreatedOn value for Comment

            TreeListNode oNodeHere = null;

            // Only type 1 maps to a parent node; any other type leaves oNodeHere null when the row
            // is appended.
            switch (iAssoicatedType)
            {
                case 1:
                    oNodeHere = oNode_Comment;
                    break;
            }

            string sCreatedOn = "";
            // GetDate fills sCreatedOn. On failure the message is shown and sCreatedOn stays
            // empty; on success it is reformatted below.
            i = oTools.GetDate(ref sCreatedOn, ref sError);
            if (i != 1)
            {

                MessageBox.Show(sError, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                sCreatedOn = Convert.ToDateTime(sCreatedOn).ToString(oTools.sLocalDateTimeFormat); // To convert DateTime format according to local culture
            }

            // The tree row is filled by column index: 0 and 3 both hold the description, 1 the
            // association id, 2 its type, 5 the original file name, 6 the purpose, 7 the linked
            // revision and 9 the user. Slots not set stay null.
            oRowCommentHere[0] = oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            oRowCommentHere[1] = oDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
            oRowCommentHere[2] = oDs.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString();
            oRowCommentHere[3] = oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            oRowCommentHere[5] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
            oRowCommentHere[6] = oDs.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();

            // A CREATED_ON column in the returned set takes precedence; the date fetched above is
            // only the fallback.
            if ((oDs.Tables[0].Columns.Contains("CREATED_ON")))
                oRowCommentHere[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oDs.Tables[0].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
            else
                oRowCommentHere[iXTLAD_LAST_MODIFIED_ON] = sCreatedOn;

            oRowCommentHere[9] = oTools.UserName;


            if ((oDs.Tables[0].Columns.Contains("LINK_OBJECT_INT_REV_NO")))
            {
                oRowCommentHere[7] = oDs.Tables[0].Rows[0]["LINK_OBJECT_INT_REV_NO"].ToString();
            }
            // Adds the filled row as a child of oNodeHere.
            xtlAD.AppendNode(oRowCommentHere, oNodeHere);

            // The empty try exists to run the finally block, which resets the state this call
            // changed: the send-window flag, the security object, the status message, the cursor
            // and sBrowsed.
            try
            {

            }
            finally
            {
                oTools.iFromSendWindow = 0;

                oCsecurity = null;

                oTools.Msg();
                Cursor.Current = Cursors.Default;

                sBrowsed = string.Empty;
            }

        }

        private void nbiOpenDocument_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Errors from opening the document are shown and logged under the
            // OpenDocumentForCommenting label.
            try
            {
                OpenDocumentForCommenting();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "OpenDocumentForCommenting", this.Name, "Document");
                }
                catch { }
            }
        }

        private void nbiAttachComments_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Passes association type 1, the value that the two-argument AddComment treats as
                // a comment.
                AddComment(1);

            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "AttachComments", this.Name, "Document");
                }
                catch { }
            }
        }

        private void ztZoom_ValueChanged(object sender, EventArgs e)
        {
            // Applies the trackbar value to the active preview. iGuidedUnguided 1 targets the
            // embedded guided preview form, 0 targets the flow-diagram control afWFPreview, and
            // any other value targets whichever of the two exists.
            try
            {
                object objZoomValue = ((DevExpress.XtraEditors.TrackBarControl)(this.ztZoom)).Value;
                if (iGuidedUnguided == 1)
                {
                    ofPreview.ZoomAddFlow(objZoomValue);
                    oTools.WFZoomLevel = Convert.ToInt32(objZoomValue);
                }
                else if (iGuidedUnguided == 0)
                {
                    if (objZoomValue != null)
                    {
                        // The trackbar value is a percentage scaled to a factor for the diagram
                        // control; for example, 150 gives 1.5 on both axes. The guided preview
                        // receives the raw value instead.
                        float dZoomValue = (float)((Convert.ToDecimal(objZoomValue)) / 100);
                        Zoom zm = new Zoom(dZoomValue, dZoomValue);
                        afWFPreview.Zoom = zm;

                        oTools.WFZoomLevel = Convert.ToInt32(objZoomValue);
                    }
                    // Refresh repaints the diagram at the new zoom, even when no value was read.
                    afWFPreview.Refresh();
                }
                else
                {
                    // ofPreview is checked here because in this mode it may not have been created
                    // yet.
                    if (ofPreview != null)
                        ofPreview.ZoomAddFlow(objZoomValue);

                    if (afWFPreview != null)
                    {
                        if (objZoomValue != null)
                        {
                            float dZoomValue = (float)((Convert.ToDecimal(objZoomValue)) / 100);
                            Zoom zm = new Zoom(dZoomValue, dZoomValue);
                            afWFPreview.Zoom = zm;

                            oTools.WFZoomLevel = Convert.ToInt32(objZoomValue);
                        }
                        afWFPreview.Refresh();
                    }
                }

            }
            catch (Exception excep)
            {
                // Zoom errors are only logged, never shown, so dragging the trackbar raises no
                // message boxes.
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ztZoom_ValueChanged", this.Name, "frmTaskDetails");
                }
                catch { }
            }
            finally
            {
            }
        }

        private void Load_WF()
        {
            // Finds the workflow to show for iDocID and hands it to the manual or guided preview.
            // One GetData call returns two tables. Table 0 holds workflow runs already started on
            // the document itself or on a task linked to it. Table 1 holds the workflow team
            // configured on the document or its linked tasks, with RUN_ID 0.
            DataSet oDs = new DataSet();
            string sError = string.Empty;
            string[] SQL = new string[2];
            int iWFObjID = 0;
            string sModule = string.Empty;
            string sNo = string.Empty;
            string sSheetNo = string.Empty;
            string sDesc = string.Empty;
            int iWFTeamId = 0;
            int iReturn = 0;
           

            try
            {
                lblWF_Dtls.Text = "";

                //Get Legend color codes
                LoadLegendColors();

                //Get Currently running WorkFlow of DWG
                SQL[0] = "*, SELECT WR.OBJECT_ID,WR.OBJECT_TYPE,WR.RUN_ID,WR.WF_TEAM_ID ,DI.DOC_NO,DI.DOC_DESCRIPTION ,DI.SHEET_NO " +
                                " FROM WF_RUN WR " +
                               " INNER JOIN DOC_INFO DI ON DI.IDOC_ID=WR.OBJECT_ID " +
                               " WHERE WR.OBJECT_ID=" + iDocID.ToString() + " AND WR.OBJECT_TYPE='DOC'" +
                              " UNION " +
                               " SELECT  WR.OBJECT_ID,WR.OBJECT_TYPE,WR.RUN_ID,WR.WF_TEAM_ID ,WD.TASK_NAME AS DOC_NO,'' DOC_DESCRIPTION ,'' SHEET_NO " +
                               " FROM WF_RUN WR " +
                               " INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WR.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 " +
                               " INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID "+
                               " WHERE WO.OBJECT_ID=" + iDocID.ToString() + "  AND WR.OBJECT_TYPE='TSK' ";


                // The task part lists WD.TASK_NAME without an alias; it still comes back as DOC_NO
                // because a UNION takes its column names from the first SELECT.
                SQL[1] = "*, SELECT IDOC_ID AS OBJECT_ID, DI.DOC_WF_TEAM_ID WF_TEAM_ID,'DOC" +
                                "' AS OBJECT_TYPE,0 as RUN_ID,DI.DOC_NO,DI.DOC_DESCRIPTION ,DI.SHEET_NO " +
                                " FROM DOC_INFO DI WHERE DI.IDOC_ID=" + iDocID.ToString() +
                         " UNION " +
                         " SELECT WD.TASK_ID AS OBJECT_ID ,WD.WF_TEAM_ID,'TSK' AS OBJECT_TYPE,0 as RUN_ID,WD.TASK_NAME,'' DOC_DESCRIPTION ,'' SHEET_NO " +
                                " FROM WBS_DETAILS WD "+
                                " INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WD.TASK_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 " +
                                " WHERE WO.OBJECT_ID= " + iDocID.ToString();

                // Success must be 1 and exactly two tables must come back; either failure shows
                // the same warning and stops before anything is drawn.
                iReturn = oTools.GetData(oTools.Native, SQL, ref oDs, ref sError);
                if (iReturn != 1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8045"), 708000) + sError, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (oDs == null || oDs.Tables.Count != 2)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8045"), 708000) + sError, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A started run (table 0) wins over the configured team (table 1), and only the
                // first row of the chosen table is used. With neither, the method returns with the
                // label cleared. iWFObjectID and sWFObjType are form fields that keep the chosen
                // object.
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    sModule = oDs.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                    iWFObjID = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                    sNo = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                    sDesc = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                    sSheetNo = oDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                    iWFTeamId = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                    iWFObjectID = iWFObjID;
                    sWFObjType = oDs.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                }
                else if (oDs.Tables[1].Rows.Count > 0)
                {
                    sModule = oDs.Tables[1].Rows[0]["OBJECT_TYPE"].ToString();
                    iWFObjID = oTools.ConvertToInt(oDs.Tables[1].Rows[0]["OBJECT_ID"].ToString());
                    sNo = oDs.Tables[1].Rows[0]["DOC_NO"].ToString();
                    sDesc = oDs.Tables[1].Rows[0]["DOC_DESCRIPTION"].ToString();
                    sSheetNo = oDs.Tables[1].Rows[0]["SHEET_NO"].ToString();
                    iWFTeamId = oTools.ConvertToInt(oDs.Tables[1].Rows[0]["WF_TEAM_ID"].ToString());

                    iWFObjectID = iWFObjID;
                    sWFObjType = oDs.Tables[1].Rows[0]["OBJECT_TYPE"].ToString();
                }
                else
                    return;

                // WF_TEAM_ID picks the display. 0 shows the M_544 caption and stops without
                // setting bWfLoaded. 1 draws the manual routing history, and any value above 1
                // embeds the guided preview with the whole two-table set. A negative id draws
                // nothing but still sets bWfLoaded.
                if (iWFTeamId == 0)
                {
                    lblWF_Dtls.Text = WMsg.MsgManager.GetCaptions("M_544");
                    return;
                }

                // The caption tells whether the shown workflow comes from a linked task or from
                // the document itself.
                if (sWFObjType == "TSK")
                {
                    lblWF_Dtls.Text = WMsg.MsgManager.GetCaptions("M_542");
                }
                else if (sWFObjType == "DOC")
                {
                    lblWF_Dtls.Text = WMsg.MsgManager.GetCaptions("M_543");
                }
                else
                {
                    lblWF_Dtls.Text = "";
                }

                if (iWFTeamId == 1)
                {
                    // isGuided records which kind was loaded; SetLegendVisibility reads it to pick
                    // the legend labels.
                    isGuided = 0;
                    LoadManualWF(iWFObjID, sModule, sNo, sSheetNo, sDesc);
                }
                else if (iWFTeamId > 1)
                {
                    isGuided = 1;
                    ShowPreview(oDs);
                }

                this.bWfLoaded = true;
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ShowMannualWorkflow", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                oDs = null;
            }
        }

        private void LoadManualWF(int iObjectId, string sObjectType, string sObjectName, string sSheetNo, string sDocDesc)
        {
            // Draws the object's routing history on afWFPreview and brings the control to the
            // front. Nothing is shown when GetRoutHistory returns no rows; a return code other
            // than 1 throws with sErr, which is logged.
            cWorkFlow oWF = null;
            DataSet oDs = new DataSet();
            string sToolTip = string.Empty;
            string sWFDocDesc = string.Empty;
            try
            {
                if (oWF == null)
                    oWF = new cWorkFlow(ref oTools);

                if (oWF.GetRoutHistory(iObjectId, sObjectType, ref oDs, ref sErr) != 1)
                    throw new Exception(sErr);

                if (!(oDs != null && oDs.Tables.Count > 0) || !(oDs.Tables[0].Rows.Count > 0))
                    return;

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // cSendObjects draws the history rows onto afWFPreview.
                    cSendObjects oObj = new cSendObjects(ref oTools);
                    oObj.DrawRoutingHistory(afWFPreview, oDs);

                    // Builds a tooltip from message prefixes and the object details, then shortens
                    // the name to its first 20 characters plus "..."; a 26-character name, for
                    // example, keeps 20. The document tooltip drops the description part when
                    // sDocDesc is empty.
                    if (sObjectType == "TSK")
                    {
                        sToolTip = WMsg.MsgManager.GetMessage("M_9088") + sObjectName;
                        if (sObjectName.Length > 20)
                            sObjectName = sObjectName.Substring(0, 20) + "...";
                    }
                    else if (sObjectType == "DOC")
                    {
                        sWFDocDesc = sObjectName;
                        if (sDocDesc.Length > 0)
                        {
                            sToolTip = WMsg.MsgManager.GetMessage("M_9089") + sObjectName + WMsg.MsgManager.GetMessage("M_9090") + sDocDesc +
                                    WMsg.MsgManager.GetMessage("M_9091") + sSheetNo;
                        }
                        else
                        {
                            sToolTip = WMsg.MsgManager.GetMessage("M_9089") + sObjectName + WMsg.MsgManager.GetMessage("M_9091") + sSheetNo;
                        }
                        if (sObjectName.Length > 20)
                            sObjectName = sObjectName.Substring(0, 20) + "...";
                    }
                    // The options panel and the legend link are made visible only after a history
                    // has been drawn.
                    pnlOptions.Visible = true;
                    lblShowLegends.Visible = true;

                    afWFPreview.BringToFront();
                    afWFPreview.Dock = DockStyle.Fill;
                    afWFPreview.Visible = true;
                    afWFPreview.Show();
                }

            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ShowMannualWorkflow", "frmtaskDetails", "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                oWF = null;
                oDs = null;
            }

        }
        // To show the guided/unguided workflow preview
        private void ShowPreview(DataSet oDsShowWorkflow)
        {
            // Takes the workflow row from table 0 (a started run) when it has rows; otherwise
            // iLocalStage = 1 selects table 1 (the configured team). With both tables empty,
            // nothing happens.
            int iRunID = -1;
            int iObjectID = -1;
            int iWFTemplateId = -1;
            string sObjectType = string.Empty;

            string sObjectName = string.Empty;
            string sSheetNo = string.Empty;
            string sDocDesc = string.Empty;
            int iLocalStage = 0;

            try
            {
                if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 1 && oDsShowWorkflow.Tables[0].Rows.Count == 0 && oDsShowWorkflow.Tables[1].Rows.Count > 0)
                {
                    iLocalStage = 1;
                }
                if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > iLocalStage && oDsShowWorkflow.Tables[iLocalStage].Rows.Count > 0)
                {
                    // TryParse sets the target to 0 when the text is not a number, so an empty
                    // RUN_ID, for example, turns iRunID from -1 into 0.
                    Int32.TryParse(oDsShowWorkflow.Tables[iLocalStage].Rows[0]["RUN_ID"].ToString(), out iRunID);
                    Int32.TryParse(oDsShowWorkflow.Tables[iLocalStage].Rows[0]["OBJECT_ID"].ToString(), out iObjectID);
                    Int32.TryParse(oDsShowWorkflow.Tables[iLocalStage].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTemplateId);
                    sObjectType = oDsShowWorkflow.Tables[iLocalStage].Rows[0]["OBJECT_TYPE"].ToString();

                    // The name fields depend on the tab: iWorkflowTab 1 reads TASK_NAME, otherwise
                    // OBJECT_NAME, SHEET_NO and DOC_DESCRIPTION are read. Each read is guarded by
                    // Columns.Contains, so a missing column leaves that value empty.
                    if (iWorkflowTab == 1)
                    {
                        if (oDsShowWorkflow.Tables[iLocalStage].Columns.Contains("TASK_NAME"))
                            sObjectName = oDsShowWorkflow.Tables[iLocalStage].Rows[0]["TASK_NAME"].ToString();
                    }
                    else
                    {
                        if (oDsShowWorkflow.Tables[iLocalStage].Columns.Contains("OBJECT_NAME"))
                            sObjectName = oDsShowWorkflow.Tables[iLocalStage].Rows[0]["OBJECT_NAME"].ToString();
                        if (oDsShowWorkflow.Tables[iLocalStage].Columns.Contains("SHEET_NO"))
                            sSheetNo = oDsShowWorkflow.Tables[iLocalStage].Rows[0]["SHEET_NO"].ToString();
                        if (oDsShowWorkflow.Tables[iLocalStage].Columns.Contains("DOC_DESCRIPTION"))
                            sDocDesc = oDsShowWorkflow.Tables[iLocalStage].Rows[0]["DOC_DESCRIPTION"].ToString();
                    }
                    // Workspace Changes
                    if ((oDsWorkSpaceDetails == null || oDsWorkSpaceDetails.Tables.Count == 0) && sObjectType == "DOC")
                    {
                        // Workspace details are fetched once and kept in form fields, by iDocID
                        // for a document and by iObjectID for a task. A return below 1 throws; the
                        // exception is logged and the preview is not shown.
                        oDsWorkSpaceDetails = new DataSet();
                        DocumentTools oDoc = new DocumentTools(ref oTools);
                        if (oDoc.GetDocumentWorkspaceData(iDocID, ref oDsWorkSpaceDetails, ref sErr) < 1)
                        {
                            throw new Exception(sErr);
                        }
                    }
                    else if ((oDsTskWorkSpaceDetails == null || oDsTskWorkSpaceDetails.Tables.Count == 0) && sObjectType == "TSK")
                    {
                        oDsTskWorkSpaceDetails = new DataSet();
                        DocumentTools oDoc = new DocumentTools(ref oTools);
                        if (oDoc.GetTskWorkFolwDetails(iObjectID, ref oDsTskWorkSpaceDetails, ref sErr) < 1)
                        {
                            throw new Exception(sErr);
                        }
                    }

                    pnlOptions.Visible = true;
                    // ofPreview is created on first use and reused by later calls, so every
                    // property is reassigned here.
                    if (ofPreview == null)
                        ofPreview = new frmWorklfowPreview(ref oTools);

                    this.ofPreview.StartPosition = FormStartPosition.CenterParent;
                    this.ofPreview.WFTeamId = iWFTemplateId;
                    this.ofPreview.RunID = iRunID;
                    this.ofPreview.ObjectId = iObjectID;
                    this.ofPreview.ObjectType = sObjectType;
                    this.ofPreview.ObjectName = sObjectName;//SheetNo BUG 15291
                    this.ofPreview.SheetNumber = sSheetNo; //BUG 15291
                    this.ofPreview.DocDescription = sDocDesc; //BUG 15291
                    // To Set Work folder
                    if (sObjectType == "DOC")
                    {
                        // WSDetails gets the cached workspace set matching the object type; any
                        // type other than DOC gets the task set.
                        this.ofPreview.WSDetails = oDsWorkSpaceDetails;
                    }
                    else
                    {
                        this.ofPreview.WSDetails = oDsTskWorkSpaceDetails;
                    }

                    this.ofPreview.bShowResGrp = false;
                    this.ofPreview.WFTeamId = iWFTemplateId;
                    this.ofPreview.RunID = iRunID;
                    this.ofPreview.iCalledFrom = 0;
                    this.ofPreview.ObjectId = iObjectID;
                    this.ofPreview.ObjectType = sObjectType;
                    ofPreview.DoubleClickEnabled = 0;
                    // HandleLoad runs only after the ids, names and workspace data have been
                    // assigned; the buttons are hidden afterwards.
                    this.ofPreview.HandleLoad();
                    this.ofPreview.HideButtons();
                    this.ofPreview.DockControl();
                    // The form becomes a child control that fills pnlWF. TopLevel must be false
                    // before a Parent is set, since WinForms does not allow a top-level form
                    // inside a container. Afterwards the zoom trackbar is reset to 100 percent.
                    this.ofPreview.TopLevel = false;
                    this.ofPreview.FormBorderStyle = FormBorderStyle.None;

                    this.ofPreview.Parent = pnlWF;
                    this.ofPreview.Dock = DockStyle.Fill;
                    this.ofPreview.Show();
                    this.ofPreview.BringToFront();
                    this.ofPreview.SetZoomTrackBar(100);
                }


            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ShowPreview", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        private void lblShowLegends_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the legend box; when it becomes visible, its labels are set for the
                // current workflow kind and it is raised above the preview.
                gbLegends.Visible = gbLegends.Visible ? false : true;
                if (gbLegends.Visible)
                {
                    ManageLegendsPosition();
                }

            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "lblShowLegends_Click", this.Name, "Workbreakdown");
                }
                catch { }
            }
        }

        private void ManageLegendsPosition()
        {
            try
            {
                // Nothing is done while the box is hidden; BringToFront keeps it drawn above the
                // docked preview.
                if (gbLegends.Visible)
                {

                    SetLegendVisibility();// To Check whether Grp2 Legend is to be shown or not
                    gbLegends.BringToFront();
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ManageLegendsPosition", this.Name, "Workflow");
                }
                catch { }
            }
        }
        //Load color codes of different status
        private void LoadLegendColors()
        {
            // Reads this server's default stage colours from WF_DEFAULTS and paints the three
            // guided legend swatches with the fill colours for completed, current and unprocessed
            // stages.
            int iRowInserted = -1;
            string sErrMsg = "";
            string[] strsql = new string[1];
            int iCompletedColor;
            int iCurrentColor, iUnprocessedColor;
            try
            {
                DataSet ds = new DataSet();
                strsql[0] = "*,Select WFD.DEFAULT_STAGE_FORECOLOR, WFD.DEFAULT_STAGE_FILLCOLOR, WFD.DRAW_WIDTH, " +
                            " WFD.COMPLETED_STAGE_FORECOLOR, WFD.COMPLETED_STAGE_FILLCOLOR, " +
                            " WFD.CURRENT_STAGE_FORECOLOR, WFD.CURRENT_STAGE_FILLCOLOR, WFD.HOLDED_STAGE_FORECOLOR, WFD.HOLDED_STAGE_FILLCOLOR " +

                            " from WF_DEFAULTS WFD where WFD.SERVER_ID = " + oTools.ServerID.ToString();

                iRowInserted = oTools.GetData(oTools.Native, strsql, ref ds, ref sErrMsg);
                if (iRowInserted != 1)
                {
                    throw new Exception(sErrMsg);
                }

                // With no row for the server, the swatches keep their current colours. An empty or
                // non-numeric value makes Convert.ToInt32 throw, and the exception is logged.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    iCompletedColor = Convert.ToInt32(ds.Tables[0].Rows[0]["COMPLETED_STAGE_FILLCOLOR"].ToString().Trim());
                    iCurrentColor = Convert.ToInt32(ds.Tables[0].Rows[0]["CURRENT_STAGE_FILLCOLOR"].ToString().Trim());
                    iUnprocessedColor = Convert.ToInt32(ds.Tables[0].Rows[0]["DEFAULT_STAGE_FILLCOLOR"].ToString().Trim());

                    // The stored values are OLE colours laid out as 0x00BBGGRR; for example, 255
                    // converts to pure red and 16711680 to pure blue.
                    lblGuidedCompletdImg.BackColor = System.Drawing.ColorTranslator.FromOle(iCompletedColor);
                    lblGuidedCurrImage.BackColor = System.Drawing.ColorTranslator.FromOle(iCurrentColor);
                    lblGuidedUnProcesdImage.BackColor = System.Drawing.ColorTranslator.FromOle(iUnprocessedColor);
                    iRowInserted = 1;
                }
            }
            catch (Exception excep)
            {
                iRowInserted = -1;
                oTools.ErrorLog(excep.ToString(), excep.Message, "LoadLegendColors", this.Name, "Document");
            }

        }

        // To Check whether Grp2 Legend is set to be visible or not
        private void SetLegendVisibility()
        {
            try
            {
                // Sets the box width to 320 and shows, based on isGuided, either the guided
                // text-and-swatch pairs or the unguided open, closed and forward labels. The
                // recall label is hidden in both cases, and any exception is ignored.
                gbLegends.Width = 320;
                if (isGuided == 1)
                {

                    lblUnguidedRecall.Visible = false;
                    lblUnguidedFwd.Visible = false;
                    lblUnguidedClosed.Visible = false;
                    lblUnguidedOpen.Visible = false;

                    this.lblGuidedCurrTxt.Visible = true;
                    this.lblGuidedCurrImage.Visible = true;
                    this.lblGuidedCompletedTxt.Visible = true;
                    this.lblGuidedCompletdImg.Visible = true;
                    this.lblGuidedUnprocsedTxt.Visible = true;
                    this.lblGuidedUnProcesdImage.Visible = true;
                }
                else
                {
                    lblUnguidedRecall.Visible = false;
                    lblUnguidedFwd.Visible = true;
                    lblUnguidedClosed.Visible = true;
                    lblUnguidedOpen.Visible = true;

                    // Docking left makes the visible unguided labels line up side by side inside
                    // the box.
                    this.lblUnguidedOpen.Dock = System.Windows.Forms.DockStyle.Left;
                    this.lblUnguidedClosed.Dock = System.Windows.Forms.DockStyle.Left;
                    this.lblUnguidedFwd.Dock = System.Windows.Forms.DockStyle.Left;
                    this.lblUnguidedRecall.Dock = System.Windows.Forms.DockStyle.Left;

                    this.lblGuidedCurrTxt.Visible = false;
                    this.lblGuidedCurrImage.Visible = false;
                    this.lblGuidedCompletedTxt.Visible = false;
                    this.lblGuidedCompletdImg.Visible = false;
                    this.lblGuidedUnprocsedTxt.Visible = false;
                    this.lblGuidedUnProcesdImage.Visible = false;
                }
            }
            catch { }
        }
    }
}
