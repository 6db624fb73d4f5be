/*
 * Copies stored document files out of the system into a folder on disk, and builds the list of
 * referenced documents to copy. BulkCopyRefDoc queries the documents referenced by a set of input
 * documents. Depending on a config flag and the user's answer, it can replace each reference's
 * stored file with the one in LATEST_FILE_ID, and it adds a placeholder row for each input without
 * references. Its rows carry the LINK_OBJECT_ID, FILE_ID and ORIGINAL_F_NAME columns that the
 * three copy methods read. Each copy method asks for a folder when none is valid, checks view
 * permission per row, copies the file through FileManager, and records IS_COPIED and TARGET_PATH
 * in a copy of its input. ViewPermission runs the same permission check in advance, marks refused
 * rows and lets the user decide whether to continue; it and the copy methods share the lazily
 * created oCsecurity field.
 */
#region Using directives

using System;
using System.Data;
using Shared;
using Nucleus_GateWay;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace Document
{
    #region Document Tools
    public partial class DocumentTools : IDisposable
    {// ****************************************************************************************************************************//
        #region Document Tools Methods

		/// <summary>
		/// Loads the documents referenced by the rows of oDsAsso into oDsAssoDoc. It can swap in
		/// each referenced document's latest file. It then appends a placeholder row for each input
		/// document that has no references. It returns the GetData code, or -1 when the user
		/// cancels or an error occurs.
		/// </summary>
		public int BulkCopyRefDoc(DataSet oDsAsso, Int32 iAttachment_Type, ref DataSet oDsAssoDoc)
        {
            // Holds the GetData result of the main query. After a successful run it is 1, because
            // any other value returns early at the check after that query.
            int iReturnCode = 0;
            int i = -1;
            int iIDOC_ID = -1;
            int iINT_REV_NO = -1;
            int iVERSION_NO = -1;
            string[] saUpdateResource = new string[1];
            string strQry = string.Empty;
            StringBuilder strBldSQLQry = new StringBuilder();
            string sSQLErr = string.Empty;
            // Config flag read from CONFIG_DOC. It stays 0 when the table has no row or the value
            // does not parse, and 0 selects the current-revision query.
            int iLatestVersion = 0;
            try
            {
                #region Fetch Revision Config

                string[] oQuery = new string[1];
                string sState = "";
                DataSet ods = new DataSet();
                // The query reads a single flag, and isnull turns a missing value into 0.
                oQuery[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";

                // A -1 from GetData becomes an exception, so the catch below logs it and the
                // method returns -1.
                if (oTools.GetData(oTools.Native, oQuery, ref ods, ref sSQLErr) == -1)
                {
                    throw new Exception(sSQLErr);
                }
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    Int32.TryParse(ods.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iLatestVersion);
                }

                #endregion

                #region Select Refdoc query based on config values

                // With the flag at 0, DOC_INFO is joined directly on the referenced document id,
                // so DI.FILE_ID is that document's current file. IS_LATEST_FILE is 1 when it
                // equals the file stored on the reference and 0 otherwise.
                if (iLatestVersion == 0)
                {
                    strBldSQLQry.Append("*, SELECT DRD.REF_IDOC_ID as DOC_ID_ASSO ,DRD.IDOC_ID AS LINK_OBJECT_ID,DI.FILE_ID AS LATEST_FILE_ID, ");
                    strBldSQLQry.Append(" FI_LATEST.ORIGINAL_F_NAME AS ORIGINAL_F_NAME_LATEST,DRD.REF_FILE_ID AS FILE_ID, ");
                    strBldSQLQry.Append(" FI.ORIGINAL_F_NAME,CASE WHEN DI.FILE_ID<>DRD.REF_FILE_ID THEN 0 ELSE 1 END AS IS_LATEST_FILE, ");
                    strBldSQLQry.Append(" G.GENEALOGY_STRING ,DI.DOC_NO,DI.DOC_DESCRIPTION from DOC_REF_DOC DRD  ");
                    strBldSQLQry.Append(" INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DRD.REF_IDOC_ID ");
                    strBldSQLQry.Append(" INNER JOIN FILE_INDEX FI_LATEST ON FI_LATEST.FILE_ID=DI.FILE_ID ");
                    strBldSQLQry.Append(" INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DRD.REF_FILE_ID ");
                    strBldSQLQry.Append(" INNER JOIN GENEALOGY G ON G.GENO_KEY=DI.GENO_KEY ");
                    // The -999 clause gives every OR term appended in the loop a first operand, so
                    // the statement stays well-formed when oDsAsso has no rows. The closing
                    // parenthesis is added after the loop.
                    strBldSQLQry.Append(" WHERE  (REF_IDOC_ID = -999 AND REF_INT_REV_NO =-999 ");
                }
                else
                {
                    // For any nonzero flag, CROSS APPLY takes the document row at the referenced
                    // internal revision from DOC_INFO or DOC_INFO_REV. DI.FILE_ID, and the
                    // LATEST_FILE_ID derived from it, is then the file of that revision.
                    strBldSQLQry.Append("*, SELECT DRD.REF_IDOC_ID as DOC_ID_ASSO ,DRD.IDOC_ID AS LINK_OBJECT_ID,DI.FILE_ID AS LATEST_FILE_ID, ");
                    strBldSQLQry.Append(" FI_LATEST.ORIGINAL_F_NAME AS ORIGINAL_F_NAME_LATEST,DRD.REF_FILE_ID AS FILE_ID, ");
                    strBldSQLQry.Append(" FI.ORIGINAL_F_NAME,CASE WHEN DI.FILE_ID<>DRD.REF_FILE_ID THEN 0 ELSE 1 END AS IS_LATEST_FILE, ");
                    strBldSQLQry.Append(" G.GENEALOGY_STRING ,DI.DOC_NO,DI.DOC_DESCRIPTION from DOC_REF_DOC DRD  ");
                    strBldSQLQry.Append(" CROSS APPLY (SELECT DIO.DOC_NO,DIO.DOC_DESCRIPTION,DIO.FILE_ID,DIO.GENO_KEY FROM DOC_INFO DIO WHERE DIO.IDOC_ID=DRD.REF_IDOC_ID AND DIO.INT_REV_NO=DRD.REF_INT_REV_NO ");
                    strBldSQLQry.Append(" UNION SELECT DIR.DOC_NO,DIR.DOC_DESCRIPTION,DIR.FILE_ID,DIR.GENO_KEY FROM DOC_INFO_REV DIR WHERE DIR.IDOC_ID=DRD.REF_IDOC_ID AND DIR.INT_REV_NO=DRD.REF_INT_REV_NO ) DI ");
                    strBldSQLQry.Append(" INNER JOIN FILE_INDEX FI_LATEST ON FI_LATEST.FILE_ID=DI.FILE_ID ");
                    strBldSQLQry.Append(" INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DRD.REF_FILE_ID ");
                    strBldSQLQry.Append(" INNER JOIN GENEALOGY G ON G.GENO_KEY=DI.GENO_KEY ");
                    strBldSQLQry.Append(" WHERE  (REF_IDOC_ID = -999 AND REF_INT_REV_NO =-999 ");
                }

                // Each input document adds one term. AND binds tighter than OR in SQL, so each
                // id/revision pair stays grouped: rows (10, 2) and (11, empty) give ' OR
                // DRD.IDOC_ID =10 AND DRD.DOC_INT_REV_NO =2 OR DRD.IDOC_ID =11 AND
                // DRD.DOC_INT_REV_NO =0'.
                for (i = 0; i < oDsAsso.Tables[0].Rows.Count; i++)
                {
                    iIDOC_ID = -1; iINT_REV_NO = -1; iVERSION_NO = -1;
                    // int.TryParse sets the out value to 0 on failure, so the -1 defaults never
                    // reach the query; an empty or non-numeric cell becomes 0.
                    int.TryParse(oDsAsso.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iIDOC_ID);
                    int.TryParse(oDsAsso.Tables[0].Rows[i]["INT_REV_NO"].ToString(), out iINT_REV_NO);
                    int.TryParse(oDsAsso.Tables[0].Rows[i]["VERSION_NO"].ToString(), out iVERSION_NO);
                    strBldSQLQry.Append(" OR DRD.IDOC_ID =" + iIDOC_ID + " ");
                    if (oDsAsso.Tables[0].Rows[i]["INT_REV_NO"].ToString().Length > 0)
                        strBldSQLQry.Append(" AND DRD.DOC_INT_REV_NO =" + iINT_REV_NO + "");
                    else
                        strBldSQLQry.Append(" AND DRD.DOC_INT_REV_NO =" + iINT_REV_NO + "");
                }

                strBldSQLQry.Append(")");

                saUpdateResource[0] = strBldSQLQry.ToString();
                #endregion

                #region Query to get asso doc data

                // GetData fills the caller's oDsAssoDoc. Any result other than 1 is shown to the
                // user and returned unchanged.
                iReturnCode = oTools.GetData(oTools.Native, saUpdateResource, ref oDsAssoDoc, ref sSQLErr);
                if (iReturnCode != 1)
                {
                    MessageBox.Show(sSQLErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return iReturnCode;
                }

                #endregion

                #region Fix offline copy of asso document to move association

                // Builds a filter such as 'IDOC_ID not in (-999,10,11)' from the documents that
                // returned references. The -999 keeps the list non-empty when the query returned
                // nothing.
                string sLinkObjId = "IDOC_ID not in (-999";
                foreach (DataRow docrow in oDsAssoDoc.Tables[0].Rows)
                {
                    sLinkObjId = sLinkObjId + "," + docrow["LINK_OBJECT_ID"]?.ToString();
                }
                sLinkObjId += ")";
                // Only rows returned by the reference query are adjusted here; the placeholder
                // rows are added afterwards.
                if (oDsAssoDoc != null && oDsAssoDoc.Tables[0].Rows.Count > 0 && oDsAssoDoc.Tables.Count > 0)
                {
                    // Only the value 1 replaces files without asking, giving every row its LATEST
                    // file id and name. Any other nonzero flag also used the revision query, but
                    // it falls through to the prompt below.
                    if (iLatestVersion == 1)
                    {
                        for (int k = 0; k < oDsAssoDoc.Tables[0].Rows.Count; k++)
                        {
                            oDsAssoDoc.Tables[0].Rows[k]["FILE_ID"] = oDsAssoDoc.Tables[0].Rows[k]["LATEST_FILE_ID"];
                            oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME"] = oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME_LATEST"];
                        }
                    }
                    else
                    {
                        // Rows whose stored file differs from LATEST_FILE_ID. One message is shown
                        // when every row differs and another when only some do, and both offer the
                        // same three choices.
                        DataRow[] drrlatest = oDsAssoDoc.Tables[0].Select("IS_LATEST_FILE = 0");
                        if (drrlatest != null && drrlatest.Length != 0)
                        {
                            if (drrlatest.Length == oDsAssoDoc.Tables[0].Rows.Count)
                            {
                                DialogResult dr = MessageBox.Show(WMsg.MsgManager.GetMessage("M_9553"), oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                                // No keeps the stored files as loaded.
                                if (dr == DialogResult.No)
                                {
                                }
                                else if (dr == DialogResult.Yes)
                                {
                                    // Yes rewrites every row. For rows already current, FILE_ID
                                    // already equals LATEST_FILE_ID, so only the differing rows
                                    // change.
                                    for (int k = 0; k < oDsAssoDoc.Tables[0].Rows.Count; k++)
                                    {
                                        oDsAssoDoc.Tables[0].Rows[k]["FILE_ID"] = oDsAssoDoc.Tables[0].Rows[k]["LATEST_FILE_ID"];
                                        oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME"] = oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME_LATEST"];
                                    }
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    // Cancel abandons the operation with -1, and oDsAssoDoc keeps
                                    // the rows already loaded.
                                    return -1;
                                }
                            }
                            else if (drrlatest.Length != oDsAssoDoc.Tables[0].Rows.Count)
                            {
                                DialogResult dr = MessageBox.Show(WMsg.MsgManager.GetMessage("M_9552"), oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                                if (dr == DialogResult.No)
                                {
                                }
                                else if (dr == DialogResult.Yes)
                                {
                                    for (int k = 0; k < oDsAssoDoc.Tables[0].Rows.Count; k++)
                                    {
                                        oDsAssoDoc.Tables[0].Rows[k]["FILE_ID"] = oDsAssoDoc.Tables[0].Rows[k]["LATEST_FILE_ID"];
                                        oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME"] = oDsAssoDoc.Tables[0].Rows[k]["ORIGINAL_F_NAME_LATEST"];
                                    }
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    return -1;
                                }
                            }
                        }
                    }
                }

                // Input documents whose IDOC_ID matches no LINK_OBJECT_ID of the returned rows,
                // that is, inputs with no references. The filter needs oDsAsso to have an IDOC_ID
                // column.
                DataRow[] drr = oDsAsso.Tables[0].Select(sLinkObjId);
                oDsAssoDoc.AcceptChanges();
                // NO_ASSO_DOC is 1 on the placeholder rows added below and DBNull on the loaded
                // rows, which tells the two kinds apart. Adding the column throws if the table
                // already has it, and the catch then returns -1.
                oDsAssoDoc.Tables[0].Columns.Add("NO_ASSO_DOC", typeof(int));
                oDsAssoDoc.AcceptChanges();
                if (drr.Length != 0)
                {
                    foreach (DataRow drrow in drr)
                    {
                        // Each placeholder carries the input document's own details, with
                        // DOC_ID_ASSO and FILE_ID set to 0. oDsAsso must have DOC_NO,
                        // DOC_DESCRIPTION, GENEALOGY_STRING and ORIGINAL_F_NAME columns, and
                        // Convert.ToInt32 throws on an empty IDOC_ID; either failure reaches the
                        // catch.
                        DataRow drAssoDoc = oDsAssoDoc.Tables[0].NewRow();
                        drAssoDoc["LINK_OBJECT_ID"] = Convert.ToInt32(drrow["IDOC_ID"].ToString());
                        drAssoDoc["DOC_ID_ASSO"] = 0;
                        drAssoDoc["DOC_NO"] = drrow["DOC_NO"].ToString();
                        drAssoDoc["DOC_DESCRIPTION"] = drrow["DOC_DESCRIPTION"].ToString();
                        drAssoDoc["GENEALOGY_STRING"] = drrow["GENEALOGY_STRING"].ToString();
                        drAssoDoc["ORIGINAL_F_NAME"] = drrow["ORIGINAL_F_NAME"].ToString();
                        drAssoDoc["NO_ASSO_DOC"] = 1;
                        drAssoDoc["FILE_ID"] = 0;
                        oDsAssoDoc.Tables[0].Rows.Add(drAssoDoc);
                        oDsAssoDoc.AcceptChanges();
                    }
                }
                #endregion
            }
            catch (Exception Ex)
            {
                // Errors are logged and -1 is returned after the cleanup below.
                iReturnCode = -1;
                // Failures while logging are swallowed, so the method still returns -1.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "BulkCopyRefDoc", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            // Runs on normal completion and after the catch, but not after the early returns
            // above.
            oTools.Msg();
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            return iReturnCode;
        }

        /// <summary>
        /// Copies each row's file, under its ORIGINAL_F_NAME, into one folder and records the
        /// outcome of each row in roDsCopyInfo. Returns 1 when done or when the folder dialog is
        /// cancelled, and -1 on an exception or the TCP/IP refusal described after the loop.
        /// </summary>
        public int Copy_Bulk_Specter(DataSet oDsSpec, ref string rsBulkCopyLocation, ref DataSet roDsCopyInfo, ref string rsErr)
        {
            int iRet = -1;
            int iErr = -1;
            int iCounter = 0;
            int iRows = 0;
            int iCopySuccess = 1;
            int iCopyError = -1;
            int iLINK_OBJECT_ID = 0;
            string sOutputText = "";
            string sTargetFileName = "";
            string[] saUpdateResource = new string[1];
            DataSet odsTmp = new DataSet();
            try
            {
                #region Copy Specter Check Out Of System

                // A missing or nonexistent folder prompts the user. Cancelling returns 1, the same
                // code as success, and roDsCopyInfo is left unassigned.
                if (rsBulkCopyLocation.Equals("") || !Directory.Exists(rsBulkCopyLocation))
                {
                    FolderBrowserDialog oFolderBrowser = new FolderBrowserDialog();
                    oFolderBrowser.ShowNewFolderButton = true;
                    oFolderBrowser.Description = "Specify a location (folder) to copy out the files selected";

                    if (oFolderBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        iRet = 1;
                        return iRet;
                    }
                    rsBulkCopyLocation = oFolderBrowser.SelectedPath;
                    oFolderBrowser.Dispose();
                }

                // A trailing backslash is added so the file name can be appended directly.
                if (!rsBulkCopyLocation.Equals(""))
                {
                    if (!rsBulkCopyLocation[rsBulkCopyLocation.Length - 1].ToString().Equals("\\"))
                    {
                        rsBulkCopyLocation = rsBulkCopyLocation + "\\";
                    }
                }
                else
                {
                    // Reached only when the dialog returns an empty path: the message goes to
                    // rsErr and -1 is returned.
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5938"), 700083, true);
                    return iRet;
                }

                // The copy keeps the input row order, so index iCounter addresses the same
                // document in both datasets. The added columns have no type given, so they hold
                // strings: success is stored as "1" and failure as "-1", and rows never reached
                // keep DBNull.
                roDsCopyInfo = oDsSpec.Copy();
                roDsCopyInfo.Tables[0].Columns.Add("IS_COPIED");
                roDsCopyInfo.Tables[0].Columns.Add("TARGET_PATH");
                roDsCopyInfo.AcceptChanges();

                WSecurity.Tools oWToolSecurity = new WSecurity.Tools(ref oTools);
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                iRows = oDsSpec.Tables[0].Rows.Count;
                for (iCounter = 0; iCounter < iRows; iCounter++)
                {

                    // Convert.ToInt32 throws on an empty or non-numeric value. That aborts the
                    // remaining rows through the outer catch, leaving roDsCopyInfo partly filled.
                    iLINK_OBJECT_ID = Convert.ToInt32(oDsSpec.Tables[0].Rows[iCounter]["LINK_OBJECT_ID"].ToString());
                    int iFILE_ID = Convert.ToInt32(oDsSpec.Tables[0].Rows[iCounter]["FILE_ID"].ToString());
                    string sOriginalFName = oDsSpec.Tables[0].Rows[iCounter]["ORIGINAL_F_NAME"].ToString();

                    #region Security Check

                    // oCsecurity is a class field created on first use and reused by the other
                    // methods of this class.
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);

                    this.bSecurity = false;

                    // rsErr is also the check's output, so it carries the latest message into the
                    // following rows and into the test after the loop.
                    this.bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iLINK_OBJECT_ID, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.View, ref rsErr);

                    // A row is skipped only when access is refused and a message was set. A false
                    // result with an empty rsErr still goes on to the copy.
                    if (!bSecurity && rsErr != string.Empty)
                    {
                        iErr = -1;
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                        if (roDsCopyInfo.Tables[0].Columns.Contains("NO_SPECTER"))
                            roDsCopyInfo.Tables[0].Rows[iCounter]["NO_SPECTER"] = DBNull.Value;
                        continue;
                    }

                    #endregion

                    // The target is the chosen folder plus the stored original name. ResolvePath's
                    // result is both recorded and used for the copy.
                    sTargetFileName = rsBulkCopyLocation + sOriginalFName;
                    sTargetFileName = ResolvePath(sTargetFileName);
                    roDsCopyInfo.Tables[0].Rows[iCounter]["TARGET_PATH"] = sTargetFileName;

                    try
                    {
                        // A -1 from the copy marks the row as failed, and any other value counts
                        // as success. An exception from the copy is caught for that row only, so
                        // the loop continues.
                        iErr = oFM.Copy(iFILE_ID, sTargetFileName, ref rsErr, 0);
                        if (iErr == -1)
                        {
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                            continue;
                        }
                        else
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopySuccess;
                    }
                    catch
                    {
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                    }
                }
                // iErr holds the result of the last row processed, so -1 comes back only when that
                // row failed and rsErr holds this exact text. Example: row 1 copies (iErr 1) and
                // row 2 is refused with the text, giving -1. In the reverse order, row 2's success
                // resets iErr to 1 and the method returns 1.
                if (iErr == -1 && rsErr.ToString() == "File operation is not permitted from this TCP/IP address.")
                    iRet = -1;
                else
                    iRet = 1;
                roDsCopyInfo.AcceptChanges();
                #endregion
            }
            catch (Exception Ex)
            {
                // iRet is still -1 here, because it is only set after the loop.
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            return iRet;
        }

        /// <summary>
        /// Same folder selection, per-row permission check and copy as Copy_Bulk_Specter, without
        /// the NO_SPECTER handling.
        /// </summary>
        public int CopyRefDocument_Bulk(DataSet oDs, ref string rsBulkCopyLocation, ref DataSet roDsCopyInfo, ref string rsErr)
        {
            int iRet = -1;
            int iErr = -1;
            int iCounter = 0;
            int iRows = 0;
            int iCopySuccess = 1;
            int iCopyError = -1;
            int iLINK_OBJECT_ID = 0;
            string sOutputText = "";
            string sTargetFileName = "";
            string[] saUpdateResource = new string[1];
            try
            {
                #region File Copy Out Of System

                if (rsBulkCopyLocation.Equals("") || !Directory.Exists(rsBulkCopyLocation))
                {
                    FolderBrowserDialog oFolderBrowser = new FolderBrowserDialog();
                    oFolderBrowser.ShowNewFolderButton = true;
                    oFolderBrowser.Description = "Specify a location (folder) to copy out the files selected";

                    if (oFolderBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        iRet = 1;
                        return iRet;
                    }
                    rsBulkCopyLocation = oFolderBrowser.SelectedPath;
                    oFolderBrowser.Dispose();
                }

                if (!rsBulkCopyLocation.Equals(""))
                {
                    if (!rsBulkCopyLocation[rsBulkCopyLocation.Length - 1].ToString().Equals("\\"))
                    {
                        rsBulkCopyLocation = rsBulkCopyLocation + "\\";
                    }
                }
                else
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5938"), 700083, true);
                    return iRet;
                }

                // As in Copy_Bulk_Specter, the untyped added columns hold "1" or "-1" per row.
                roDsCopyInfo = oDs.Copy();
                roDsCopyInfo.Tables[0].Columns.Add("IS_COPIED");
                roDsCopyInfo.Tables[0].Columns.Add("TARGET_PATH");
                roDsCopyInfo.AcceptChanges();

                WSecurity.Tools oWToolSecurity = new WSecurity.Tools(ref oTools);
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                iRows = oDs.Tables[0].Rows.Count;
                for (iCounter = 0; iCounter < iRows; iCounter++)
                {

                    iLINK_OBJECT_ID = Convert.ToInt32(oDs.Tables[0].Rows[iCounter]["LINK_OBJECT_ID"].ToString());
                    int iFILE_ID = Convert.ToInt32(oDs.Tables[0].Rows[iCounter]["FILE_ID"].ToString());
                    string sOriginalFName = oDs.Tables[0].Rows[iCounter]["ORIGINAL_F_NAME"].ToString();

                    #region Security Check

                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);

                    this.bSecurity = false;

                    this.bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iLINK_OBJECT_ID, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.View, ref rsErr);

                    if (!bSecurity && rsErr != string.Empty)
                    {
                        iErr = -1;
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                        continue;
                    }

                    #endregion

                    sTargetFileName = rsBulkCopyLocation + sOriginalFName;
                    sTargetFileName = ResolvePath(sTargetFileName);
                    roDsCopyInfo.Tables[0].Rows[iCounter]["TARGET_PATH"] = sTargetFileName;

                    try
                    {
                        iErr = oFM.Copy(iFILE_ID, sTargetFileName, ref rsErr, 0);
                        if (iErr == -1)
                        {
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                            continue;
                        }
                        else
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopySuccess;
                    }
                    catch
                    {
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                    }
                }
                // Returns 1 whenever the loop completes, whatever the per-row results, so callers
                // find failures only in IS_COPIED.
                iRet = 1;
                roDsCopyInfo.AcceptChanges();
                #endregion
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            return iRet;
        }

        /// <summary>
        /// Same as Copy_Bulk_Specter, except that the loop stops at the first copy failure whose
        /// message is the TCP/IP refusal text.
        /// </summary>
        public int Copy_Bulk(DataSet oDs, ref string rsBulkCopyLocation, ref DataSet roDsCopyInfo, ref string rsErr)
        {
            int iRet = -1;
            int iErr = -1;
            int iCounter = 0;
            int iRows = 0;
            int iCopySuccess = 1;
            int iCopyError = -1;
            int iLINK_OBJECT_ID = 0;
            string sOutputText = "";
            string sTargetFileName = "";
            string[] saUpdateResource = new string[1];
            try
            {
                #region File Copy Out Of System

                if (rsBulkCopyLocation.Equals("") || !Directory.Exists(rsBulkCopyLocation))
                {
                    FolderBrowserDialog oFolderBrowser = new FolderBrowserDialog();
                    oFolderBrowser.ShowNewFolderButton = true;
                    oFolderBrowser.Description = "Specify a location (folder) to copy out the files selected";

                    if (oFolderBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        iRet = 1;
                        return iRet;
                    }
                    rsBulkCopyLocation = oFolderBrowser.SelectedPath;
                    oFolderBrowser.Dispose();
                }

                if (!rsBulkCopyLocation.Equals(""))
                {
                    if (!rsBulkCopyLocation[rsBulkCopyLocation.Length - 1].ToString().Equals("\\"))
                    {
                        rsBulkCopyLocation = rsBulkCopyLocation + "\\";
                    }
                }
                else
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5938"), 700083, true);
                    return iRet;
                }

                roDsCopyInfo = oDs.Copy();
                roDsCopyInfo.Tables[0].Columns.Add("IS_COPIED");
                roDsCopyInfo.Tables[0].Columns.Add("TARGET_PATH");
                roDsCopyInfo.AcceptChanges();

                WSecurity.Tools oWToolSecurity = new WSecurity.Tools(ref oTools);
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                iRows = oDs.Tables[0].Rows.Count;
                for (iCounter = 0; iCounter < iRows; iCounter++)
                {

                    iLINK_OBJECT_ID = Convert.ToInt32(oDs.Tables[0].Rows[iCounter]["LINK_OBJECT_ID"].ToString());
                    int iFILE_ID = Convert.ToInt32(oDs.Tables[0].Rows[iCounter]["FILE_ID"].ToString());
                    string sOriginalFName = oDs.Tables[0].Rows[iCounter]["ORIGINAL_F_NAME"].ToString();

                    #region Security Check

                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);

                    this.bSecurity = false;

                    this.bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iLINK_OBJECT_ID, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.View, ref rsErr);

                    if (!bSecurity && rsErr != string.Empty)
                    {
                        iErr = -1;
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                        continue;
                    }

                    #endregion

                    sTargetFileName = rsBulkCopyLocation + sOriginalFName;
                    sTargetFileName = ResolvePath(sTargetFileName);
                    roDsCopyInfo.Tables[0].Rows[iCounter]["TARGET_PATH"] = sTargetFileName;

                    try
                    {
                        iErr = oFM.Copy(iFILE_ID, sTargetFileName, ref rsErr, 0);
                        if (iErr == -1)
                        {
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                            // Breaking here leaves later rows with DBNull IS_COPIED and
                            // TARGET_PATH. It also keeps iErr at -1 and rsErr at that text for the
                            // check after the loop.
                            if (rsErr.ToString() == "File operation is not permitted from this TCP/IP address.")
                            {
                                break;
                            }
                            continue;
                        }
                        else
                            roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopySuccess;
                    }
                    catch
                    {
                        roDsCopyInfo.Tables[0].Rows[iCounter]["IS_COPIED"] = iCopyError.ToString();
                    }
                }
                // Because the loop stops at the refusal, any copy refused with that text yields
                // -1, while failures with other messages yield 1.
                if (iErr == -1 && rsErr.ToString() == "File operation is not permitted from this TCP/IP address.")
                    iRet = -1;
                else
                    iRet = 1;
                roDsCopyInfo.AcceptChanges();
                #endregion
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            return iRet;
        }

        /// <summary>
        /// Checks view permission for each document row, lists the refused ones to the user and
        /// asks whether to go on. Returns 1 when no row is refused or the user continues, and -1
        /// when the user declines, when the check below finds every row refused, or on error.
        /// </summary>
        public int ViewPermission(DataSet oDsSpec, ref DataSet oDsTmp, ref bool breturn, ref string rsErr)
        {
            int iret = -1;
            int iErr = -1;
            bool bcheck = false;
            rsErr = string.Empty;
            DataRow[] drr = null;
            DataTable odttemp = new DataTable();
            WSecurity.Tools wTool = new WSecurity.Tools(ref oTools);
            try
            {
                // Null or empty input skips the checks and returns 1, leaving oDsTmp and breturn
                // untouched.
                if (oDsSpec != null && oDsSpec.Tables.Count > 0 && oDsSpec.Tables[0].Rows.Count > 0)
                {
                    // The two columns are added to the caller's own table, so the marks stay there
                    // after the call.
                    if (!oDsSpec.Tables[0].Columns.Contains("VIEW_PERMISSION")) oDsSpec.Tables[0].Columns.Add("VIEW_PERMISSION", typeof(Int32));
                    if (!oDsSpec.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) oDsSpec.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(String));
                    for (int k = 0; k < oDsSpec.Tables[0].Rows.Count; k++)
                    {
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bcheck = false;
                        // iErr is reused as the document id, and a non-numeric IDOC_ID parses to
                        // 0.
                        int.TryParse(oDsSpec.Tables[0].Rows[k]["IDOC_ID"].ToString(), out iErr);
                        bcheck = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iErr, oTools.LoginName,
                            WSecurity.CSecurity.SecurityAccess.View, ref rsErr);
                        // Rows the check allows keep DBNull in both columns; only refusals that
                        // come with a message are marked -1.
                        if (!bcheck && rsErr != string.Empty)
                        {
                            oDsSpec.Tables[0].Rows[k]["VIEW_PERMISSION"] = -1;
                            oDsSpec.Tables[0].Rows[k]["REASON_FOR_FAILURE"] = rsErr;
                        }
                    }
                    // ToTable with distinct set to true keeps one row per distinct combination of
                    // the five columns, so oDsSpec must have DOC_NO, GENEALOGY_STRING and
                    // REV_NO_VALUE. Two input rows for the same document number, genealogy and
                    // revision with the same outcome become one row.
                    odttemp = oDsSpec.Tables[0].DefaultView.ToTable(true, new string[] { "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE", "VIEW_PERMISSION", "REASON_FOR_FAILURE" });
                    oDsTmp = new DataSet();
                    oDsTmp.Tables.Add(odttemp);
                    // Renaming gives the message grid readable headers. VIEW_PERMISSION keeps its
                    // name so the filter and column removal below still find it.
                    if (oDsTmp.Tables[0].Columns.Contains("DOC_NO")) oDsTmp.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                    if (oDsTmp.Tables[0].Columns.Contains("GENEALOGY_STRING")) oDsTmp.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                    if (oDsTmp.Tables[0].Columns.Contains("REV_NO_VALUE")) oDsTmp.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                    if (oDsTmp.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) oDsTmp.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                    drr = oDsTmp.Tables[0].Select("VIEW_PERMISSION=-1");
                    // When every row is refused, the exception carries the last refusal message to
                    // the catch, which returns -1. The test compares input rows with distinct
                    // rows, so if distinct merging shrank the refused list, the dialog below is
                    // shown instead.
                    if (drr != null && drr.Length > 0 && oDsSpec.Tables[0].Rows.Count == drr.Length) throw new Exception(rsErr);
                    if (drr != null && drr.Length > 0)
                    {
                        // The dialog lists only the refused rows, without the VIEW_PERMISSION
                        // marker.
                        odttemp = drr.CopyToDataTable();
                        if (odttemp == null || odttemp.Rows.Count == 0) return iret;
                        if (odttemp.Columns.Contains("VIEW_PERMISSION")) odttemp.Columns.Remove("VIEW_PERMISSION");
                        oDsTmp = new DataSet();
                        oDsTmp.Tables.Add(odttemp);
                        Utilities.frmMessageDetails frmMsgDet = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                        frmMsgDet.sShowMessage = WMsg.MsgManager.GetMessage("M_9182");
                        frmMsgDet.UIFrom = "Documents with specter";
                        frmMsgDet.oDsValues = oDsTmp;
                        frmMsgDet.BringToFront();
                        frmMsgDet.ShowDialog();
                        // bNoclick set by the form means the user declined, so breturn becomes
                        // false and -1 is returned. In every other path breturn keeps the caller's
                        // value.
                        if (frmMsgDet.bNoclick)
                        {
                            breturn = false;
                            return iret;
                        }
                    }
                }
                // Reached when no row was refused or the user chose to continue past the list.
                iret = 1;
                return iret;
            }
            catch (Exception Ex)
            {
                // rsErr gets the exception message, which in the all-refused case is the last
                // refusal text.
                iret = -1;
                rsErr = Ex.Message.ToString();
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ViewPermission", "DocumentTools", " Document");
                }
                catch { };
                return iret;
            }
        }
        #endregion
    }
    #endregion
}
