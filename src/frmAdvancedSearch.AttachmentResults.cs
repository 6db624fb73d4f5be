/*
 * Handles the attachment results grid and the document results grid of the advanced search form.
 * It covers the context-menu actions on attachments, the custom-view toggle, and handing the
 * selected documents back to the caller. Viewing an association reads the first selected row,
 * checks the user's rights through CSecurity according to the association type, and then opens the
 * item through DocumentTools. Copying out splits the selection into reference rows and other
 * associations and builds one SQL text from both to read the uploaded files. It then asks for a
 * folder, gets download URLs from CopyDocument and downloads each file. The detail, replace and
 * original-document actions all start from the row returned by GetFocusedAssoRow, while document
 * selection fills coDs, sIEditdIdocID and sEditedDocNo and closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Shared;
using WSecurity;
using Utilities;
using Nucleus_GateWay;

using System.Data.SqlClient;
using WMsg;
namespace Document
{
    public partial class frmAdvancedSearch : Form, IDocumentSearch
    {
        #region Grid Or xTabSearchResults Event
        /// <summary>
        /// This meathod used to fetch Associated details
        /// </summary>
        private void tsmViewAsso_Click(object sender, EventArgs e)
        {
            // Only the branches that call View or View_Associated set iResult. In the
            // referenced-document branch it stays -1, and because sReturn_Message also stays empty
            // there, the final check returns without showing anything.
            int iResult = -1;
            int iIDocId = -1;
            string sReturn_Message = "";
            // -1 marks a value not read from the row. An iAssoDocId still at -1 after the reads
            // stops the method silently.
            int iAssoDocId = -1, iLinkObjId=-1,iVersionNo=-1,iIntRevNo=-1;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            string sAssoType = string.Empty;
            // docTools serves the View_Associated calls, while oDocTool opens the document itself
            // in the squad check and client comments branches.
            Utilities.DocumentTools docTools = new Utilities.DocumentTools(ref oTools);
            DocumentTools oDocTool = new DocumentTools(ref oTools);
            // If the default view is not a GridView this is null, and the RowCount access below
            // throws into the outer catch, which shows and logs the error.
            GridView xGridViewAssociation = grdAttachement.DefaultView as GridView;
            CSecurity oCSecurity = new CSecurity(ref oTools);
            bool bReturn=false; 
            try
            {
                // An empty grid returns with no message, while rows with none selected get the
                // warning below.
                if (xGridViewAssociation.RowCount == 0)
                {
                    return;
                }
                if (xGridViewAssociation.SelectedRowsCount == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2747"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only the first selected handle is read. The multi-selection check below runs
                // after the reads, so it can still reject the action.
                int[] iSelectedRows = xGridViewAssociation.GetSelectedRows();
                // Any failure here is swallowed and stops the remaining reads, so later fields
                // keep their defaults. For example, a DOC_ID_ASSO of "abc" makes Convert.ToInt32
                // throw, leaving iAssoDocId at -1, so the method returns at the -1 check.
                try
                {
                    if (xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "DOC_ID_ASSO").ToString() != string.Empty)
                        iAssoDocId = Convert.ToInt32(xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "DOC_ID_ASSO").ToString());
                    if (xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "IDOC_ID").ToString() != string.Empty)
                    {
                        // TryParse keeps these reads from throwing. A value that does not parse
                        // sets the target to 0, not -1.
                        int.TryParse(xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "IDOC_ID").ToString(), out iIDocId);
                    }
                    sAssoType = xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "ASSOCIATION_TYPE").ToString();
                    if (xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "LINK_OBJECT_ID").ToString() != string.Empty)
                    {
                        int.TryParse(xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "LINK_OBJECT_ID").ToString(), out iLinkObjId);
                    }
                    if (xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "VERSION_NO").ToString() != string.Empty)
                    {
                        int.TryParse(xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "VERSION_NO").ToString(), out iVersionNo);
                    }
                    if (xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "INT_REV_NO").ToString() != string.Empty)
                    {
                        int.TryParse(xGridViewAssociation.GetRowCellValue(iSelectedRows[0], "INT_REV_NO").ToString(), out iIntRevNo);
                    }
                }
                catch
                {
                }
                try
                {
                    // A single group row passes the outer test but fails the inner one, so it is
                    // not rejected here. Only a selection of more than one row stops the action.
                    if ((xGridViewAssociation.IsGroupRow(iSelectedRows[0]) || iSelectedRows.Length > 1) || xGridViewAssociation.SelectedRowsCount > 1)
                    {
                        if (xGridViewAssociation.SelectedRowsCount > 1 || (iSelectedRows.Length > 1))
                        {
                            MessageBox.Show("Select single item and try again", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch
                {
                }
                if (iAssoDocId == -1)
                    return;
                // The type is compared trimmed and upper-cased, so " markups " matches "MARKUPS".
                // Each branch checks one or two rights before opening, and the first denial
                // returns, with its message shown only if CSecurity gave one.
                if (sAssoType.ToUpper().Trim() == "SQUAD CHECK")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Squad check items are checked for View on the associated document itself
                    // (iAssoDocId), not on the parent IDOC_ID.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iAssoDocId, oTools.LoginName, CSecurity.SecurityAccess.View, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The two -1 arguments are passed as given to DocumentTools.View. A return
                    // other than 1 is reported after the branches.
                    iResult = oDocTool.View(iAssoDocId, ref sReturn_Message,-1,-1);

                }
                else if (sAssoType.ToUpper().Trim() == "SPECTER")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Specter items need two rights on the parent document, checked in order:
                    // Clone_Revise first, then List. Failing the first skips the second.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.Clone_Revise, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    bReturn = false;
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.List, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = docTools.View_Associated(iAssoDocId, ref sReturn_Message);
                }
                else if (sAssoType.ToUpper().Trim() == "CLIENT COMMENTS")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Client comments, like squad check, are checked for View on the associated
                    // document and opened with View rather than View_Associated.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iAssoDocId, oTools.LoginName, CSecurity.SecurityAccess.View, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = oDocTool.View(iAssoDocId, ref sReturn_Message,-1,-1);
                }
                else if (sAssoType.ToUpper().Trim() == "ATTACHMENTS" || sAssoType.ToUpper().Trim() == "COMMENTS")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Attachments and comments need only List rights on the parent document before
                    // the associated file is opened.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.List, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = docTools.View_Associated(iAssoDocId, ref sReturn_Message);
                }
                else if (sAssoType.ToUpper().Trim() == "MARKUPS")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Markups need View rather than List on the parent document.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.View, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = docTools.View_Associated(iAssoDocId, ref sReturn_Message);
                }
                else if (sAssoType.ToUpper().Trim() == "COMMENTS")
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.List, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = docTools.View_Associated(iAssoDocId, ref sReturn_Message);
                }
                else if (sAssoType.ToUpper().Trim() == "REFERENCED DOCUMENTS" || sAssoType.ToUpper().Trim() == "13")
                {
                    // Reference rows skip the security checks in this method and open the linking
                    // object at its internal revision through ViewReferencedDocument. Their type
                    // may arrive as the text or as the code 13.
                    ViewReferencedDocument(iAssoDocId, iLinkObjId, iIntRevNo);

                }
                else
                {
                    oCSecurity = new CSecurity(ref oTools);
                    bReturn = false;
                    // Any type not matched above falls back to a View check on the parent and
                    // opens through View_Associated.
                    bReturn = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iIDocId, oTools.LoginName, CSecurity.SecurityAccess.View, ref sReturn_Message);
                    if (!bReturn)
                    {
                        if (sReturn_Message.Length > 0)
                            MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iResult = docTools.View_Associated(iAssoDocId, ref sReturn_Message);
                }
                // 1 is the success code of View and View_Associated. On any other value a
                // non-blank message is shown, otherwise nothing is.
                if (iResult != 1)
                {
                    if (sReturn_Message.Trim().Length > 0)
                        MessageBox.Show(sReturn_Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            catch (Exception ex)
            {
                // The message is shown before logging so the user sees it even if ErrorLog itself
                // throws, which the inner catch swallows.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                // The finally block clears the status text and restores the cursor on every exit,
                // including the early returns above.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                docTools = null;
            }

        }
        private void tsmGoToOriginalDoc_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowOriginalDocument reports its own DocumentTools failures. Anything thrown is
                // swallowed here.
                ShowOriginalDocument();
            }
            catch
            { }
        }
        private void BulkCopyAssoDocs()
        {
           
            // dsCopy first holds every selected association. The reference rows are taken out of
            // it below, so afterwards it holds only the other associations.
            DataSet dsCopy = new DataSet();
            DataRow[] drReference = null;
            DataTable dtbRification = new DataTable();
            
            // Only sQuery[0] is built. It becomes one SQL text holding the reference query, the
            // association query, or both joined by UNION ALL.
            string[] sQuery = new string[2];
            string sReturn_Message = string.Empty;
            string sQRefrence = string.Empty;
            string sQAsso =string.Empty;
            int iCount = 0;
            DataSet dsDetails = new DataSet();
            int iSelectedCount = 0;
            int iCopiedRecord = 0;
            try
            {
                GridView xGridViewAssociation = grdAttachement.DefaultView as GridView;
                if (xGridViewAssociation.RowCount == 0)
                {
                    return;
                }
                if (xGridViewAssociation.SelectedRowsCount == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2747"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Utilities.DocumentTools docTools = new Utilities.DocumentTools(ref oTools);
                // Fills dsCopy's first table with the grid's selected objects, identified by
                // DOC_ID_ASSO, from the focused view.
                docTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdAttachement.FocusedView, "DOC_ID_ASSO", ref dsCopy, "");
                if (dsCopy == null || dsCopy.Tables.Count == 0)
                    return;
                if (dsCopy.Tables[0].Rows.Count == 0)
                    return;
                // The selection size is taken before the reference rows are removed. It is later
                // compared with the number of file rows returned to detect files that are not
                // uploaded.
                iSelectedCount = dsCopy.Tables[0].Rows.Count;
                // To Get Refrence Details
                if (dsCopy != null && dsCopy.Tables.Count > 0 && dsCopy.Tables[0].Rows.Count > 0)
                {
                    // Rows with ASSOCIATION_TYPE 13 are the ones the reference query returns with
                    // type 13 and the text REFERENCE.
                    drReference = dsCopy.Tables[0].Select("ASSOCIATION_TYPE=13");
                    if (drReference != null && drReference.Length > 0)
                    {
                        dtbRification = drReference.CopyToDataTable();

                        // Each reference row adds one bracketed condition and is then removed from
                        // dsCopy. For example, rows with links 10→20 and 11→21 give "(DRD.IDOC_ID=
                        // 11 AND DRD.REF_IDOC_ID = 21 ) OR (DRD.IDOC_ID= 10 AND DRD.REF_IDOC_ID =
                        // 20 )", the last row first.
                        for (int z = drReference.Length - 1; z >= 0; z--)
                        {
                            if (sQRefrence.Length > 0)
                                sQRefrence += " OR ";
                            long lLinkObjId, lRefDocId;
                            // Parsing to long means only numbers reach the SQL text. A value that
                            // fails to parse becomes 0 in the condition.
                            long.TryParse(drReference[z]["LINK_OBJECT_ID"].ToString(), out lLinkObjId);
                            long.TryParse(drReference[z]["DOC_ID_ASSO"].ToString(), out lRefDocId);
                            sQRefrence = string.Format(" {0} (DRD.IDOC_ID= {1} AND DRD.REF_IDOC_ID = {2} )", sQRefrence, lLinkObjId, lRefDocId);
                            dsCopy.Tables[0].Rows.Remove(drReference[z]);
                        }
                    }
                    //To Get Other Files
                    if (dsCopy.Tables[0].Rows.Count > 0)
                    {
                        // Each remaining row adds "DIA.DOC_ID_ASSO = id", OR-joined. For example,
                        // ids 7 and 8 give "DIA.DOC_ID_ASSO = 7 OR DIA.DOC_ID_ASSO = 8" with extra
                        // spaces.
                        for (int i = 0; i < dsCopy.Tables[0].Rows.Count; i++)
                        {
                            if (sQAsso.Length > 0)
                                sQAsso += " OR ";
                            long lAssoDocId;
                            long.TryParse(dsCopy.Tables[0].Rows[i]["DOC_ID_ASSO"].ToString(), out lAssoDocId);
                            sQAsso = string.Format(" {0} DIA.DOC_ID_ASSO  = {1}  ", sQAsso, lAssoDocId);
                        }
                    }
                }
                else
                    return;
                // The setting is read only when there are references. When it stays 0, the
                // old-file prompt further down is offered.
                int iShowRefDocLatestVer = 0;
                if (sQRefrence.Length > 0)
                {
                    string[] sCQry = new string[1];
                    DataSet dsCOnfigDoc = new DataSet();
                    // ISNULL turns a missing setting into 0. Only the first row of CONFIG_DOC is
                    // used.
                    sCQry[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
                    // A -1 from GetData is a failure. Throwing sends its message to the catch at
                    // the end of this method.
                    if (oTools.GetData(oTools.Native, sCQry, ref dsCOnfigDoc, ref sReturn_Message) == -1)
                    {
                        throw new Exception(sReturn_Message);
                    }
                    if (dsCOnfigDoc != null && dsCOnfigDoc.Tables.Count > 0 && dsCOnfigDoc.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(dsCOnfigDoc.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iShowRefDocLatestVer);
                    }
                    // In the default mode, the referenced document is joined on IDOC_ID alone, so
                    // FILE_ID is its current file. IS_OLD_FILE is 1 when the reference stored a
                    // REF_FILE_ID that differs from it, and REF_ORIGINAL_F_NAME falls back to the
                    // current name when no stored file matches.
                    if (iShowRefDocLatestVer == 0)
                    {
                        sQuery[0] = string.Format(@"
                            SELECT 13 as ASSOCIATION_TYPE,'REFERENCE' AS ASSOCIATION_TYPE_STR,DI.DOC_NO,DI_REF.DOC_NO AS REF_DOC_NO, REF_IDOC_ID,DRD.REF_FILE_ID,DI_REF.FILE_ID AS FILE_ID
                            ,CASE WHEN ISNULL( DRD.REF_FILE_ID,DI_REF.FILE_ID)=DI_REF.FILE_ID THEN 0 ELSE 1 END AS IS_OLD_FILE
                            ,ISNULL(FI_REF.ORIGINAL_F_NAME,FI_DOC.ORIGINAL_F_NAME) AS REF_ORIGINAL_F_NAME ,FI_DOC.ORIGINAL_F_NAME
                             FROM DOC_REF_DOC DRD
                            INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DRD.IDOC_ID AND DI.INT_REV_NO=DRD.DOC_INT_REV_NO
                            INNER JOIN  DOC_INFO DI_REF ON DI_REF.IDOC_ID=DRD.REF_IDOC_ID 
                            inner JOIN FILE_INDEX FI_DOC ON 	FI_DOC.FILE_ID=DI_REF.FILE_ID AND FI_DOC.UPLOAD_STATUS>0
                            LEFT JOIN FILE_INDEX FI_REF ON 	FI_REF.FILE_ID=DRD.REF_FILE_ID
                            WHERE  {0} ", sQRefrence);
                    }
                    else
                    {
                        // Latest-version mode. Both documents are looked up in DOC_INFO and
                        // DOC_INFO_REV, so revisions kept only in the revision table are still
                        // found. The referencing document is looked up at DOC_INT_REV_NO and the
                        // referenced one at REF_INT_REV_NO. UNION drops a row that appears with the
                        // same DOC_NO and FILE_ID in both tables.
                        sQuery[0] = string.Format(@"
                            SELECT 13 as ASSOCIATION_TYPE,'REFERENCE' AS ASSOCIATION_TYPE_STR,DI.DOC_NO,DI_REF.DOC_NO AS REF_DOC_NO, REF_IDOC_ID,DRD.REF_FILE_ID,DI_REF.FILE_ID AS FILE_ID
                            ,CASE WHEN ISNULL( DRD.REF_FILE_ID,DI_REF.FILE_ID)=DI_REF.FILE_ID THEN 0 ELSE 1 END AS IS_OLD_FILE
                            ,ISNULL(FI_REF.ORIGINAL_F_NAME,FI_DOC.ORIGINAL_F_NAME) AS REF_ORIGINAL_F_NAME ,FI_DOC.ORIGINAL_F_NAME
                             FROM DOC_REF_DOC DRD
                             CROSS APPLY ( SELECT DIO.DOC_NO,DIO.FILE_ID FROM DOC_INFO DIO WHERE DIO.IDOC_ID=DRD.IDOC_ID AND DIO.INT_REV_NO=DRD.DOC_INT_REV_NO
                                  UNION 
                                     SELECT DIR.DOC_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR WHERE DIR.IDOC_ID=DRD.IDOC_ID AND DIR.INT_REV_NO=DRD.DOC_INT_REV_NO
                                    ) DI
                            
                            CROSS APPLY ( SELECT DI_REF1.DOC_NO,DI_REF1.FILE_ID  FROM DOC_INFO DI_REF1 WHERE DI_REF1.IDOC_ID=DRD.REF_IDOC_ID AND DI_REF1.INT_REV_NO=DRD.REF_INT_REV_NO 
                                        UNION
                                        SELECT DI_REF_REV.DOC_NO,DI_REF_REV.FILE_ID  FROM DOC_INFO_REV DI_REF_REV WHERE DI_REF_REV.IDOC_ID=DRD.REF_IDOC_ID AND DI_REF_REV.INT_REV_NO=DRD.REF_INT_REV_NO 

                                ) DI_REF
                            inner JOIN FILE_INDEX FI_DOC ON 	FI_DOC.FILE_ID=DI_REF.FILE_ID AND FI_DOC.UPLOAD_STATUS>0
                            LEFT JOIN FILE_INDEX FI_REF ON 	FI_REF.FILE_ID=DRD.REF_FILE_ID
                            WHERE  {0} ", sQRefrence);
                    }
                }
                // With no references, sQuery[0] is still null, so string.Format renders it empty
                // and leaves out UNION ALL. The text then starts directly with the association
                // SELECT.
                if (sQAsso.Length > 0)
                {
                    // The other associations give their own file, in the columns of the reference
                    // query and with the same upload filter; UNION ALL adds them to the references.
                    sQuery[0] = string.Format(@"{0} {1}
                            SELECT DIA.ASSOCIATION_TYPE,NULL AS ASSOCIATION_TYPE_STR,NULL AS DOC_NO,NULL AS REF_DOC_NO,NULL AS REF_IDOC_ID,NULL AS REF_FILE_ID,DIA.FILE_ID
                            ,0 AS IS_OLD_FILE,NULL AS REF_ORIGINAL_F_NAME,FI_DOC.ORIGINAL_F_NAME
                             FROM DOC_INFO_ASSO DIA
                            inner JOIN FILE_INDEX FI_DOC ON 	FI_DOC.FILE_ID=DIA.FILE_ID AND FI_DOC.UPLOAD_STATUS>0
                            WHERE  {2} ", sQuery[0], sQRefrence.Length > 0 ? "UNION ALL" : "", sQAsso);
                }
                if (sQRefrence.Length > 0 || sQAsso.Length > 0)
                {
                    // The finished SQL gets the same "*," prefix that the CONFIG_DOC query above
                    // is given before it is passed to GetData.
                    sQuery[0] = string.Format(@" *, {0} ", sQuery[0]);
                }
                if (sQuery[0].ToString().Length == 0)
                {
                    return;
                }
                oTools.GetData(oTools.Native, sQuery, ref dsDetails, ref sReturn_Message);
                // Only files with UPLOAD_STATUS above 0 are returned, so no rows at all means
                // nothing can be copied. The thrown message is shown by the catch below.
                if (dsDetails != null && dsDetails.Tables.Count>0 && dsDetails.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("Physical file not yet uploaded.");
                }
                // The folder is asked for only after at least one uploaded file was found.
                // Cancelling the dialog or getting an empty path ends the method without copying.
                FolderBrowserDialog xFolderBrowserDialog = new FolderBrowserDialog();
                string sFolderFullPath = string.Empty;
                if (xFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    sFolderFullPath = xFolderBrowserDialog.SelectedPath;
                }
                else
                    return;
                if (sFolderFullPath.Length == 0) return;

                DialogResult xRresult = DialogResult.None;
                if (dsDetails != null && dsDetails.Tables.Count > 0 && dsDetails.Tables[0].Rows.Count > 0)
                {
                    // For example, 5 selected items with 3 file rows returned means some files are
                    // missing, and the user may go on with the 3 or stop.
                    if (iSelectedCount != dsDetails.Tables[0].Rows.Count)
                    {
                        xRresult = MessageBox.Show("Some of the files are not yet uploaded. Do you want to copy other files?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (xRresult == DialogResult.No)
                        {
                            return;
                        }
                    }
                    // Only the default mode can produce stale references, so only there is the
                    // user asked. Yes keeps the current files, No swaps in the file the reference
                    // stored, and Cancel stops.
                    if (iShowRefDocLatestVer == 0)
                    {
                        DataRow[] drOldFiles = dsDetails.Tables[0].Select("REF_FILE_ID>0 AND IS_OLD_FILE=1");
                        if (drOldFiles.Length > 0)
                        {
                            xRresult = MessageBox.Show("Some of the selected reference files are old one. Do you want to copy out the latest files?", oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                            if (xRresult == DialogResult.No)
                            {
                                for (int i = 0; i < drOldFiles.Length; i++)
                                {
                                    // Every row sharing that REF_FILE_ID is switched to the stored
                                    // file and its original name, including rows not flagged as
                                    // old.
                                    DataRow[] drLatestFiles = dsDetails.Tables[0].Select("REF_FILE_ID=" + drOldFiles[i]["REF_FILE_ID"]?.ToString());
                                    foreach (DataRow drF in drLatestFiles)
                                    {
                                        drF["FILE_ID"] = drOldFiles[i]["REF_FILE_ID"];
                                        drF["ORIGINAL_F_NAME"] = drOldFiles[i]["REF_ORIGINAL_F_NAME"];
                                    }
                                }
                            }
                            else if (xRresult == DialogResult.Yes)
                            {
                            }
                            else if (xRresult == DialogResult.Cancel)
                                return;
                            // Commits the swapped values so the table no longer carries pending
                            // edits when its rows are copied into the request below.
                            dsDetails.Tables[0].AcceptChanges();
                        }
                    }
                    int iCanView = -1;
                    int iCanCopy = -1;
                    DataSet dsOutPut = new DataSet();
                    DataSet dsReturn = new DataSet();
                    DataRow drNew = null;
                    string sUrlDecrypted = string.Empty;
                    string sUrl = string.Empty;
                    cDocument cDocument = new cDocument(ref oTools);
                    NucleusEnumerators.ReturnCode_Nucleus xResult = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                    string sFinalUrl = string.Empty;
                    // The CopyDocuments schema supplies the INPUT_MAIN table that CopyDocument
                    // reads its file list from and writes its results back into.
                    if (cDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.CopyDocuments, ref dsOutPut, ref sReturn_Message) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sReturn_Message);
                    }


                    // ORIGINAL_F_NAME is added when the schema lacks it, so each row keeps the
                    // name used for the downloaded file.
                    if (!dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("ORIGINAL_F_NAME")) dsOutPut.Tables["INPUT_MAIN"].Columns.Add("ORIGINAL_F_NAME", typeof(string));

                    sReturn_Message = string.Empty;
                    // PROCESS_ID numbers the request rows from 1 in dsDetails order. For example,
                    // three files get 1, 2 and 3.
                    int intProcId = 1;
                    for (int i = 0; i < dsDetails.Tables[0].Rows.Count; i++)
                    {
                        drNew = dsOutPut.Tables["INPUT_MAIN"].NewRow();
                        drNew["PROCESS_ID"] = intProcId;
                        drNew["FILE_ID"] = dsDetails.Tables[0].Rows[i]["FILE_ID"];
                        drNew["ORIGINAL_F_NAME"] = dsDetails.Tables[0].Rows[i]["ORIGINAL_F_NAME"];
                        dsOutPut.Tables["INPUT_MAIN"].Rows.Add(drNew);
                        intProcId++;
                    }


                    dsOutPut.AcceptChanges();

                    // Only Failure stops the copy. Other return codes continue with whatever
                    // FILE_URL, CAN_COPY and CAN_VIEW values came back.
                    xResult = cDocument.CopyDocument(ref dsOutPut, ref sReturn_Message);
                    if (xResult == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    {
                        throw new Exception(sReturn_Message);
                    }
                    int iReadOnlyFilesCount = 0;
                    string sFirstFailureMsg = string.Empty;
                    int iReadOnlyFileCount = 0;
                    string sO_File_Name = string.Empty;
                    string sPhysicalFilePath = string.Empty;
                    int iFILE_ID=0;
                    if (dsOutPut != null && dsOutPut.Tables.Count > 0 && dsOutPut.Tables.Contains("INPUT_MAIN") && dsOutPut.Tables["INPUT_MAIN"].Rows.Count > 0)
                    {
                        // ERROR is added so per-row decrypt or download messages can be stored on
                        // the row that failed.
                        if (!dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("ERROR")) dsOutPut.Tables["INPUT_MAIN"].Columns.Add("ERROR", typeof(string));

                        for (int i = 0; i < dsOutPut.Tables["INPUT_MAIN"].Rows.Count; i++)
                        {
                            sUrl = string.Empty;
                            sO_File_Name = string.Empty;
                            iFILE_ID = 0;
                            // Rows returned without a URL are skipped and are not counted as
                            // copied or failed.
                            if (dsOutPut.Tables["INPUT_MAIN"].Rows[i]["FILE_URL"].ToString().Trim().Length > 0)
                            {
                                sUrl = dsOutPut.Tables["INPUT_MAIN"].Rows[i]["FILE_URL"].ToString();
                              
                                sO_File_Name = dsOutPut.Tables["INPUT_MAIN"].Rows[i]["ORIGINAL_F_NAME"].ToString();
                                // The target is the chosen folder joined with the file's original
                                // name, e.g. "C:\Out" and "a.pdf" give "C:\Out\a.pdf".
                                sO_File_Name = System.IO.Path.Combine(sFolderFullPath, sO_File_Name);
                                // The permission values are read only when both columns exist.
                                // Otherwise the URL is used exactly as returned.
                                if (dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("CAN_COPY") && dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("CAN_VIEW"))
                                {
                                    iCanCopy = oTools.ConvertToInt(dsOutPut.Tables["INPUT_MAIN"].Rows[i]["CAN_COPY"].ToString());
                                    iCanView = oTools.ConvertToInt(dsOutPut.Tables["INPUT_MAIN"].Rows[i]["CAN_VIEW"].ToString());
                                    iFILE_ID= oTools.ConvertToInt(dsOutPut.Tables["INPUT_MAIN"].Rows[i]["FILE_ID"].ToString());
                                    // Only view-but-not-copy rows have their URL decrypted in
                                    // place. A decrypt failure records the message in ERROR, and
                                    // the download is still tried with whatever sUrl then holds.
                                    if (iCanCopy == 0 && iCanView == 1)
                                    {
                                       if(Shared.Cryptography.Decrypt_String(sUrl, ref sUrl,ref sReturn_Message)!= 1)
                                        {
                                            dsOutPut.Tables["INPUT_MAIN"].Rows[i]["ERROR"]= sReturn_Message;
                                        }
                                        sUrl = sUrl.Replace("\0", "");
                                        if (sUrl.Contains("http:\\\\"))
                                        {
                                            sUrl = sUrl.Replace("\\", "/");
                                        }
                                    }
                                    else
                                    {

                                    }
                                    if (iCanView == 0)
                                    {
                                        iReadOnlyFilesCount++;
                                    }

                                }
                                // A URL that is empty at this point is not downloaded.
                                if (sUrl.Length > 0)
                                {
                                    sReturn_Message = string.Empty;
                                    cFileManager cFileManager = new cFileManager(ref oTools);
                                    // DownloadFile returns 1 on success. Only the first failure
                                    // message is kept for the final report, while each failing row
                                    // still gets its own ERROR text.
                                    if (cFileManager.DownloadFile(sUrl.Trim(), sO_File_Name, ref sReturn_Message, iFILE_ID, null) != 1)
                                    {
                                        if (sFirstFailureMsg.Length == 0) sFirstFailureMsg = sReturn_Message;
                                        dsOutPut.Tables["INPUT_MAIN"].Rows[i]["ERROR"] = sReturn_Message;
                                    }
                                    else
                                    {
                                        iCopiedRecord++;
                                    }
                                }
                            }
                        }
                        // A success message is shown when at least one file was copied; with none
                        // copied the first failure message is shown, if any.
                        if (iCopiedRecord > 1)
                        {
                            MessageBox.Show(iCopiedRecord.ToString() + " Files successfully copied out.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (iCopiedRecord == 1 )
                        {
                            MessageBox.Show("File successfully copied out.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (sFirstFailureMsg.Length > 0)
                        {
                            MessageBox.Show(sFirstFailureMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown above, including the ones raised deliberately for failures,
                // end here. Each is shown and then logged under this method's name.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkCopyAssoDocs ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void tsmCopyOutAsso_Click(object sender, EventArgs e)
        {
            try
            {
                // BulkCopyAssoDocs catches its own exceptions. This catch also resets the status
                // text and the cursor.
                BulkCopyAssoDocs();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        private void tsmReplaceAsso_Click(object sender, EventArgs e)
        {
            try
            {
                // ReplaceAsso reports its own DocumentTools failures. Anything thrown is swallowed
                // here.
                ReplaceAsso();
            }
            catch
            {
            }
        }
        private void tsmShowDetAsso_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowAssoDetails reports its own failures. Anything thrown is swallowed.
                ShowAssoDetails();
            }
            catch
            {
            }
        }

        
        #endregion
        #region gridSearch Event
        /// <summary>
        /// This event used to show or hide custom view of result tables
        /// </summary>
        private void chkShowCustomView_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                // When checked, the grid is chosen by isAttachSearch. When unchecked, it is chosen
                // by the selected tab's text instead, and grouping is cleared as well as hidden.
                if (chkShowCustomView.Checked)
                {

                    if (!isAttachSearch)
                    {
                        grdSR.Visible = true;
                        grdSR.BringToFront();
                        gridViewSR.OptionsView.ShowGroupPanel = true;
                        btnSelect.Enabled = true;
                    }
                    else
                    {
                        grdAttachement.Visible = true;
                        grdAttachement.BringToFront();
                        // On the attachment grid, btnSelect is disabled because SelectDocuments
                        // reads only the document grid. A hidden button is left untouched.
                        gridAssoResultView.OptionsView.ShowGroupPanel = true;
                        if (btnSelect.Visible)
                        {
                            btnSelect.Enabled = false;
                        }
                    }
                }
                else
                {
                    if (xTabSearchResults.SelectedTabPage.Text != "Attachments")
                    {
                        grdSR.Visible = true;
                        grdSR.BringToFront();
                        gridViewSR.OptionsView.ShowGroupPanel = false;
                        // Setting GroupCount to 0 ungroups the rows, so turning the view off also
                        // drops any grouping the user made.
                        gridViewSR.GroupCount = 0;
                        btnSelect.Enabled = true;
                    }
                    else
                    {
                        grdAttachement.Visible = true;
                        grdAttachement.BringToFront();
                        gridAssoResultView.OptionsView.ShowGroupPanel = false;
                        gridAssoResultView.GroupCount = 0;
                        if (btnSelect.Visible)
                        {
                            btnSelect.Enabled = false;
                        }
                    }
                }
            }
            catch { }
        }
       
        #endregion
        #region Select Document

        /// <summary>
        /// This event used to select the document
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // bIsMultiple is only ever set to true here, never back to false. It is set from
                // the focused view's selection before SelectDocuments runs.
                if ((grdSR.FocusedView as ColumnView).GetSelectedRows().Length > 1)
                    bIsMultiple = true;
                SelectDocuments();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Hands the selected result rows to the caller in coDs (one table with the grid's
        /// columns) and closes the picker. A single-selection picker takes the first row only.
        /// </summary>
        private void SelectDocuments()
        {
            DataTable oDtSource = null;
            DataTable oDtSelected = null;
            int[] iRows = null;
            try
            {
                oDtSource = grdSR.DataSource as DataTable;
                // The grid must be bound to a DataTable, since its schema is cloned for the
                // result.
                if (oDtSource == null || gridViewSR.RowCount == 0) return;

                iRows = gridViewSR.GetSelectedRows();
                // With nothing selected, the focused row is used if it is a data row. A focused
                // group row gives the warning below.
                if (iRows.Length == 0 && gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle))
                    iRows = new int[] { gridViewSR.FocusedRowHandle };
                if (iRows.Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2580"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A single-selection picker keeps only the first selected handle, whatever else is
                // selected.
                if (bIsSingle || !bAllowMultiSelection)
                    iRows = new int[] { iRows[0] };

                // Clone copies only the columns, so the caller gets the grid's columns with just
                // the chosen rows.
                oDtSelected = oDtSource.Clone();
                // Both lists are rebuilt from scratch. For example, rows with IDOC_ID 5 and 9 give
                // "5,9", with DOC_NO joined the same way.
                sIEditdIdocID = string.Empty;
                sEditedDocNo = string.Empty;
                foreach (int iRow in iRows)
                {
                    DataRow oDr = gridViewSR.GetDataRow(iRow);
                    // Handles with no data row, such as group rows, are skipped.
                    if (oDr == null) continue;
                    oDtSelected.ImportRow(oDr);
                    sIEditdIdocID += (sIEditdIdocID.Length > 0 ? "," : "") + oDr["IDOC_ID"].ToString();
                    sEditedDocNo += (sEditedDocNo.Length > 0 ? "," : "") + oDr["DOC_NO"].ToString();
                }
                coDs = new DataSet();
                coDs.Tables.Add(oDtSelected);
                // Setting OK before Close lets a caller that showed the form as a dialog know that
                // coDs holds a selection.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectDocuments", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The focused row of the attachment results, or null.
        /// </summary>
        private DataRow GetFocusedAssoRow()
        {
            GridView oView = grdAttachement.DefaultView as GridView;
            // Returns null when the view is not a GridView, has no rows, or has a group row
            // focused. Every caller then does nothing.
            if (oView == null || oView.RowCount == 0 || !oView.IsDataRow(oView.FocusedRowHandle)) return null;
            return oView.GetFocusedDataRow();
        }

        /// <summary>
        /// Opens the linking object iLinkObjId at internal revision iIntRevNo. A negative result is
        /// reported only when DocumentTools returned a message.
        /// </summary>
        private void ViewReferencedDocument(int iAssoDocId, int iLinkObjId, int iIntRevNo)
        {
            string sErr = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            if (oDocTools.View(iLinkObjId, iIntRevNo, ref sErr) < 0 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Opens the details of the document the focused attachment belongs to.
        /// </summary>
        private void ShowOriginalDocument()
        {
            string sErr = string.Empty;
            DataRow oDr = GetFocusedAssoRow();
            if (oDr == null) return;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // IDOC_ID is the parent document of the attachment, so this opens the document the
            // attachment belongs to.
            if (oDocTools.Show(oTools.ConvertToInt(oDr["IDOC_ID"].ToString()), ref sErr) < 0 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Opens the details of the focused attachment itself.
        /// </summary>
        private void ShowAssoDetails()
        {
            string sErr = string.Empty;
            DataRow oDr = GetFocusedAssoRow();
            if (oDr == null) return;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // DOC_ID_ASSO identifies the attachment itself, unlike the IDOC_ID used by
            // ShowOriginalDocument.
            if (oDocTools.Show(oTools.ConvertToInt(oDr["DOC_ID_ASSO"].ToString()), ref sErr) < 0 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Replaces the file of the focused attachment with one the user picks.
        /// </summary>
        private void ReplaceAsso()
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            DataRow oDr = GetFocusedAssoRow();
            if (oDr == null) return;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // Replace_Doc receives the attachment's DOC_ID_ASSO. As with the other actions, only a
            // negative result that has a message is shown to the user.
            if (oDocTools.Replace_Doc(oTools.ConvertToInt(oDr["DOC_ID_ASSO"].ToString()), ref oDs, ref sErr) < 0 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
