/*
 * Compares two selected entries of the current document from one of three history tabs on the
 * details form: revision history, version history or lifecycle history. It first checks the user's
 * access and that exactly two rows are selected, then checks that the document still exists. It
 * reads the revision and version numbers of both rows and asks the file manager which viewer
 * applies to the first one. With the default viewer, both entries go to a document comparison as a
 * two-row table. With the checkout viewer, both stored files are copied to the temp folder and
 * compared as files.
 */
#region [ References ]
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Nucleus_GateWay;

using DevExpress.Utils;
using DevExpress.XtraTreeList;

using WMsg;
#endregion
namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Runs on the UI thread and reports every failure through a message box rather than a
        /// return value. The tab selected in tcDoc decides which tree list is read and which SQL is
        /// built. Most failures before the try block return early. Failures inside the try block
        /// are shown, logged, and then cleaned up by its finally block.
        /// </summary>
        private void CompareVersions()
        {
            #region [ Global Variables ]
            // Filled by IsDocumentExists below; stays false unless that call reports that the
            // document is present.
            bool bExists = false;
            int iStatus = -1;
            // The four numbers below hold the internal revision and version numbers of the first
            // and second selected rows. They are read from INT_REV_NO and VERSION_NO once
            // validation has passed.
            int iRevNoOne = 0;
            int iRevTwo = 0;
            int ivrevNoOne = 0;
            int iVRevTwo = 0;
            // Display text of each row's revision, taken from REV_NO_VALUE. The mismatched-type
            // messages use it on the revision and lifecycle tabs.
            string sRevNoValueOne = string.Empty;
            string sRevNoValueTwo = string.Empty;
            string sErr = "";
            string sTmp = "";
            string sOriName1 = "";
            string sOriName2 = "";
            string sPath1 = "";
            string sPath2 = "";
            // Noun inserted into the "details" messages when the file query returns nothing; it is
            // set per tab during validation.
            string sName = string.Empty;
            string[] ssql = null;
            DataSet dsData = new DataSet();
            DataSet dsFiles = new DataSet();
            DataSet dsViewDet = new DataSet();
            DataSet dsExData = new DataSet();
            DataSet dsIsSecure = new DataSet();
            // Passed to CompareDocument. The lifecycle tab never assigns it, so that tab sends the
            // initial true.
            bool bIsRevision = true;
            #endregion
            // Shows a busy message and a wait cursor. The finally block at the end clears both,
            // but only for paths that reach the try block.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WSecurity.Tools objScr = new WSecurity.Tools(ref oTools);
            FileManager.FileManager objFile = new FileManager.FileManager(ref oTools);

            // oCsecurity is set to null in the finally block, so each call that reaches the try
            // block creates a fresh instance here on the next run.
            if (oCsecurity == null)
                oCsecurity = new WSecurity.CSecurity(ref oTools);
            Boolean bIsSecure = false;
            // The three access flags are OR-ed into one mask and checked against the current login
            // for this document. On refusal, a message appears only if sErr was filled; otherwise
            // the method returns silently.
            bIsSecure = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT_DETAILS, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.USER_VIEW | WSecurity.CSecurity.SecurityAccess.USER_MODIFY | WSecurity.CSecurity.SecurityAccess.USER_VIEW_ATTRIBUTE, ref sErr);
            if (!bIsSecure)
            {
                if (sErr.Length > 0)
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // Each tab runs the same ladder of checks. An empty tree returns silently. One node
            // means there is nothing to compare against. Exactly two selected rows are required,
            // so selecting 0, 1 or 3 rows gives three different messages.
            if (tcDoc.SelectedTab == tpRH)
            {
                sName = "revision";
                if (xtlOR.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlOR.Nodes.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4933"), 708075, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOR.Selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2922"), 708076, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOR.Selection.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2859"), 708077, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOR.Selection.Count > 2)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4642"), 708078, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                // A selected row with a blank IDOC_ID stops the comparison before any numbers are
                // converted.
                for (int iCnt = 0; iCnt < xtlOR.Selection.Count; iCnt++)
                {
                    if (xtlOR.Selection[iCnt]["IDOC_ID"].ToString() == "")
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2920"), 708035, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }

            }
            else if (tcDoc.SelectedTab == tpVH)
            {
                // The version tab takes its noun from a caption lookup, while the other two tabs
                // use the literal text "revision".
                sName = WMsg.MsgManager.GetCaptions("M_573");
                if (xtlOV.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlOV.Nodes.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4934"), 708075, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOV.Selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2919"), 708076, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOV.Selection.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2860"), 708077, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlOV.Selection.Count > 2)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4643"), 708078, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                for (int iCnt = 0; iCnt < xtlOV.Selection.Count; iCnt++)
                {
                    if (xtlOV.Selection[iCnt]["IDOC_ID"].ToString() == "")
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2921"), 708035, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }
            else if (tcDoc.SelectedTab == tpLH)
            {
                // The lifecycle tab reuses the revision tab's messages, but it reads from
                // xtlLcsRev.
                sName = "revision";
                if (xtlLcsRev.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlLcsRev.Nodes.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4933"), 708075, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlLcsRev.Selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2922"), 708076, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlLcsRev.Selection.Count == 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2859"), 708077, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (xtlLcsRev.Selection.Count > 2)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4642"), 708078, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                for (int iCnt = 0; iCnt < xtlLcsRev.Selection.Count; iCnt++)
                {
                    if (xtlLcsRev.Selection[iCnt]["IDOC_ID"].ToString() == "")
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2920"), 708035, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }
            try
            {
                #region [ General Validations ]
                //Check if Document object is deleted

                DocumentTools objO = new DocumentTools(ref oTools);
                // A status other than 1 means the existence check itself failed. A status of 1
                // with bExists false means the document was removed, so the form is closed as
                // well.
                iStatus = objO.IsDocumentExists(iDocID, ref bExists, ref sErr);
                if (!(iStatus == 1))
                {
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (!bExists)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708079, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    Close();
                    return;
                }
                #endregion
                #region [ Selection of Revision No and Version No ]
                // Selection[0] becomes the first side and Selection[1] the second, in selection
                // order. Convert.ToInt32 throws on non-numeric text, and the outer catch reports
                // that throw.
                if (tcDoc.SelectedTab == tpRH)
                {
                    iRevNoOne = Convert.ToInt32(xtlOR.Selection[0]["INT_REV_NO"].ToString());
                    ivrevNoOne = Convert.ToInt32(xtlOR.Selection[0]["VERSION_NO"].ToString());
                    sRevNoValueOne = xtlOR.Selection[0]["REV_NO_VALUE"].ToString();
                    iRevTwo = Convert.ToInt32(xtlOR.Selection[1]["INT_REV_NO"].ToString());
                    iVRevTwo = Convert.ToInt32(xtlOR.Selection[1]["VERSION_NO"].ToString());
                    sRevNoValueTwo = xtlOR.Selection[1]["REV_NO_VALUE"].ToString();
                    bIsRevision = true;
                }
                else if (tcDoc.SelectedTab == tpVH)
                {
                    iRevNoOne = Convert.ToInt32(xtlOV.Selection[0]["INT_REV_NO"].ToString());
                    ivrevNoOne = Convert.ToInt32(xtlOV.Selection[0]["VERSION_NO"].ToString());
                    sRevNoValueOne = xtlOV.Selection[0]["REV_NO_VALUE"].ToString();
                    iRevTwo = Convert.ToInt32(xtlOV.Selection[1]["INT_REV_NO"].ToString());
                    iVRevTwo = Convert.ToInt32(xtlOV.Selection[1]["VERSION_NO"].ToString());
                    sRevNoValueTwo = xtlOV.Selection[1]["REV_NO_VALUE"].ToString();
                    bIsRevision = false;
                }
                else if (tcDoc.SelectedTab == tpLH)
                {
                    iRevNoOne = Convert.ToInt32(xtlLcsRev.Selection[0]["INT_REV_NO"].ToString());
                    ivrevNoOne = Convert.ToInt32(xtlLcsRev.Selection[0]["VERSION_NO"].ToString());
                    sRevNoValueOne = xtlLcsRev.Selection[0]["REV_NO_VALUE"].ToString();
                    iRevTwo = Convert.ToInt32(xtlLcsRev.Selection[1]["INT_REV_NO"].ToString());
                    iVRevTwo = Convert.ToInt32(xtlLcsRev.Selection[1]["VERSION_NO"].ToString());
                    sRevNoValueTwo = xtlLcsRev.Selection[1]["REV_NO_VALUE"].ToString();
                }
                #endregion
                Utilities.DocumentTools objFileTools = new Utilities.DocumentTools(ref oTools);
                Shared.Enumerators.ControlSettings.ViewerSettings enumViewerType = Shared.Enumerators.ControlSettings.ViewerSettings.VueCheckout;
                // The viewer type is chosen from the first selected row only. The second row is
                // assumed to open in the same viewer.
                iStatus = objFile.GetViewer(iDocID, iRevNoOne, ivrevNoOne, Shared.Enumerators.ControlSettings.ViewMode.Compare, ref enumViewerType, ref sErr);
                if (!(iStatus == 1))
                {
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                // Default viewer: both entries are described in a DOC_DETAILS table of IDOC_ID,
                // INT_REV_NO and VERSION_NO, and passed to CompareDocument in a single call.
                if (enumViewerType == Shared.Enumerators.ControlSettings.ViewerSettings.Default)
                {
                    #region [ Wrench Hybrid ]
                    try
                    {
                        dsViewDet = new DataSet();

                        // Row order matters: row 0 is the first selection and row 1 the second,
                        // matching the order used in the other branch.
                        dsViewDet.Tables.Add("DOC_DETAILS");
                        dsViewDet.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                        dsViewDet.Tables[0].Columns.Add("INT_REV_NO", typeof(int));
                        dsViewDet.Tables[0].Columns.Add("VERSION_NO", typeof(int));
                        DataRow drViewRow = dsViewDet.Tables[0].NewRow();
                        drViewRow["IDOC_ID"] = iDocID;
                        drViewRow["INT_REV_NO"] = iRevNoOne;
                        drViewRow["VERSION_NO"] = ivrevNoOne;
                        dsViewDet.Tables[0].Rows.Add(drViewRow);
                        drViewRow = dsViewDet.Tables[0].NewRow();
                        drViewRow["IDOC_ID"] = iDocID;
                        drViewRow["INT_REV_NO"] = iRevTwo;
                        drViewRow["VERSION_NO"] = iVRevTwo;
                        dsViewDet.Tables[0].Rows.Add(drViewRow);

                        // Any status below 1 counts as failure here, unlike the checks elsewhere,
                        // which require exactly 1.
                        iStatus = objFileTools.CompareDocument(dsViewDet, false, bIsRevision, ref sErr);
                        if (iStatus < 1)
                        {
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // This inner catch shows and logs the error without rethrowing, so the
                        // outer catch does not run for it. The outer finally still runs.
                        sErr = ex.Message;
                        System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        // Logging is wrapped in its own empty catch so that a failing logger
                        // cannot replace the original error.
                        try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document"); }
                        catch { }
                    }
                    finally { }
                    #endregion
                }
                else if (enumViewerType == Shared.Enumerators.ControlSettings.ViewerSettings.VueCheckout)
                {
                    #region [ VUE Checkout ]
                    // Checkout viewer: one query per selected row, each returning the FILE_ID and
                    // original file name of that revision or version.
                    ssql = null;
                    ssql = new string[2];
                    if (tcDoc.SelectedTab == tpRH)
                    {
                        // Revision rows are looked up in DOC_INFO_REV, matched on document,
                        // internal revision number and version number.
                        ssql[0] = "*, Select DR.FILE_ID, FI.ORIGINAL_F_NAME From DOC_INFO_REV DR INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DR.FILE_ID Where DR.IDOC_ID = " + iDocID.ToString() + " And DR.INT_REV_NO = " + iRevNoOne.ToString() + " And DR.VERSION_NO = " + ivrevNoOne.ToString();
                        ssql[1] = "*, Select DR.FILE_ID, FI.ORIGINAL_F_NAME From DOC_INFO_REV DR INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DR.FILE_ID Where DR.IDOC_ID = " + iDocID.ToString() + " And DR.INT_REV_NO = " + iRevTwo.ToString() + " And DR.VERSION_NO = " + iVRevTwo.ToString();
                    }
                    else if (tcDoc.SelectedTab == tpVH)
                    {
                        // Version rows are looked up in DOC_INFO_VER with the same three keys.
                        ssql[0] = "*, Select FILE_INDEX.FILE_ID, ORIGINAL_F_NAME From DOC_INFO_VER  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_VER.FILE_ID   Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iRevNoOne.ToString() + " And VERSION_NO = " + ivrevNoOne.ToString();
                        ssql[1] = "*, Select FILE_INDEX.FILE_ID, ORIGINAL_F_NAME From DOC_INFO_VER  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_VER.FILE_ID   Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iRevTwo.ToString() + " And VERSION_NO = " + iVRevTwo.ToString();
                    }
                    if (tcDoc.SelectedTab == tpLH)
                    {
                        // Lifecycle history rows carry only the revision number. The version
                        // number is therefore found by joining, on document and file, a union of
                        // DOC_INFO, DOC_INFO_VER and DOC_INFO_REV. Because the WHERE clause
                        // filters on D.VERSION_NO, history rows without a match in that union drop
                        // out.
                        ssql[0] = "*, Select DLH.FILE_ID, FI.ORIGINAL_F_NAME From DOC_LCS_HISTORY DLH INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DLH.FILE_ID LEFT JOIN (SELECT VERSION_NO, IDOC_ID,FILE_ID FROM DOC_INFO UNION ALL SELECT VERSION_NO,IDOC_ID,FILE_ID FROM DOC_INFO_VER UNION ALL SELECT VERSION_NO,IDOC_ID,FILE_ID FROM DOC_INFO_REV)D ON D.IDOC_ID = DLH.IDOC_ID AND D.FILE_ID = DLH.FILE_ID Where DLH.IDOC_ID = " + iDocID.ToString() + " And DLH.INT_REV_NO = " + iRevNoOne.ToString() + " And D.VERSION_NO = " + ivrevNoOne.ToString();
                        ssql[1] = "*, Select DLH.FILE_ID, FI.ORIGINAL_F_NAME From DOC_LCS_HISTORY DLH INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DLH.FILE_ID LEFT JOIN (SELECT VERSION_NO, IDOC_ID,FILE_ID FROM DOC_INFO UNION ALL SELECT VERSION_NO,IDOC_ID,FILE_ID FROM DOC_INFO_VER UNION ALL SELECT VERSION_NO,IDOC_ID,FILE_ID FROM DOC_INFO_REV)D ON D.IDOC_ID = DLH.IDOC_ID AND D.FILE_ID = DLH.FILE_ID Where DLH.IDOC_ID = " + iDocID.ToString() + " And DLH.INT_REV_NO = " + iRevTwo.ToString() + " And D.VERSION_NO = " + iVRevTwo.ToString();
                    }
                    // Both queries are sent together. The checks that follow expect table 0 to
                    // answer the first query and table 1 the second.
                    iStatus = oTools.GetData(oTools.Native, ssql, ref dsData, ref sErr);
                    if (!(iStatus == 1))
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    // A null result, fewer than two tables, or an empty table each end the
                    // comparison with the same "details" message built from sName.
                    if (dsData == null)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1326") + sName + " details", 708080, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (dsData.Tables.Count < 2)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1326") + sName + " details", 708080, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (dsData.Tables[0].Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1326") + sName + " details", 708080, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (dsData.Tables[1].Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1326") + sName + " details", 708081, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Only the first row of each table is used. If a query matched several files,
                    // the rest are ignored.
                    int iFileId1 = Convert.ToInt32(dsData.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sOriName1 = dsData.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    int iFileId2 = Convert.ToInt32(dsData.Tables[1].Rows[0]["FILE_ID"].ToString());
                    sOriName2 = dsData.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString();

                    // GetTempPath gives the folder where both files are written before comparing.
                    sTmp = System.IO.Path.GetTempPath();
                    if (sTmp.Equals(""))
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1385"), 708082, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The folder gets a trailing backslash if missing, so that plain concatenation
                    // works. For example, "C:\Temp" becomes "C:\Temp\" and then
                    // "C:\Temp\File1_a.docx".
                    if (!sTmp[sTmp.Length - 1].ToString().Equals("\\"))
                    {
                        sTmp += "\\";
                    }
                    // The File1_ and File2_ prefixes keep the two copies apart even when both
                    // originals share a name. For example, two files named a.docx become
                    // File1_a.docx and File2_a.docx.
                    sPath1 = sTmp + "File1_" + sOriName1;
                    sPath2 = sTmp + "File2_" + sOriName2;

                    // A copy status below 1 is turned into an exception, so the outer catch shows
                    // and logs sErr. The second copy is not attempted if the first one fails.
                    if (objFile.Copy(iFileId1, sPath1, ref sErr, 0) < 1)
                        throw new Exception(sErr);
                    if (objFile.Copy(iFileId2, sPath2, ref sErr, 0) < 1)
                        throw new Exception(sErr);

                    // Extensions are compared in upper case, so ".docx" and ".DOCX" match, while
                    // ".docx" and ".pdf" stop the comparison. The version tab names the rows by
                    // version number; the other tabs use the revision display text.
                    if (System.IO.Path.GetExtension(sPath1).ToUpper() != System.IO.Path.GetExtension(sPath2).ToUpper())
                    {
                        if (tcDoc.SelectedTab == tpRH)
                            throw new Exception("Revision " + sRevNoValueOne.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath1).ToUpper() + " and " +
                                " Revision " + sRevNoValueTwo.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath2).ToUpper() + ". Cannot compare different file types.");
                        else if (tcDoc.SelectedTab == tpVH)
                            throw new Exception("Version " + ivrevNoOne.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath1).ToUpper() + " and " +
                                " Version " + iVRevTwo.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath2).ToUpper() + ". Cannot compare different file types.");
                        else if (tcDoc.SelectedTab == tpLH)
                            throw new Exception("Revision " + sRevNoValueOne.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath1).ToUpper() + " and " +
                                " Revision " + sRevNoValueTwo.ToString().Trim() + " is " +
                                System.IO.Path.GetExtension(sPath2).ToUpper() + ". Cannot compare different file types.");
                        
                    }

                    // A second DocumentTools instance runs the file comparison on the two temp
                    // copies. Only a status of exactly 1 counts as success.
                    Utilities.DocumentTools objFilTools = new Utilities.DocumentTools(ref oTools);
                    iStatus = objFilTools.CompareFiles(sPath1, sPath2, ref sErr);

                    if (!(iStatus == 1))
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    #endregion

                }
                else
                {
                    // Any viewer type other than Default or VueCheckout is reported as
                    // unsupported, and nothing is compared.
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3976"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Catches conversion errors, thrown copy or type-mismatch exceptions, and any
                // other failure after validation. Each is shown to the user and logged under the
                // form's name.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                // Runs on every path that entered the try block: it clears the busy message,
                // restores the cursor and drops the security object.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                oCsecurity = null;
            }
        }
    }
}
