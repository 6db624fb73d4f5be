/*
 * Declares the form's nested status codes, enums and delegates, drives the wrench button editor
 * used for document property values in the grid, builds an empty reference-document DataSet, and
 * replaces an associated document. The wrench editor takes no typed input and never opens its
 * drop-down. Its glyph button opens the value list, and its plus button clears the property row
 * named by sPropertyFieldName. ReplaceAssosiationDoc takes a gateway schema and fills it from the
 * first INPUT_MAIN row supplied by the caller. It then runs the check-out prerequisites and calls
 * the replace, followed by mail and next-stage validation or by error display.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Shared;
using WMsg;
using System.Xml.Serialization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
using System.Net.Mail;
using Microsoft.Win32;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        #region Global Declarations

        /// <summary>
        /// Integer scan-state codes. Release12.eScanStatus reuses Attach (2) and Approve (3), so
        /// values cast between the two stay equal.
        /// </summary>
        public static class ScanStatus
        {
            public const int Raised = 0;
            public const int Authorise = 1;
            public const int Attach = 2;

            public const int Approve = 3;
            public const int Reject = 4;
        }
        public delegate void DocRev();
        /// <summary>
        /// Explicit values 0 and 1 keep the enum usable as a stored integer code.
        /// </summary>
        public enum SignatureType
        {
            DigitalSignature = 0,
            ElectronicSignature = 1

        }
        // Codes of the libraries that only this screen names.
        private enum RETURN_STATUS_NUSOAP { NS_Failure = -1, NS_Success = 1 }
        /// <summary>
        /// REFERENCE_DOCUMENTS uses -1, which lies outside the association types. The other two
        /// members equal the shared association-type values, so an AssociationType cast to int maps
        /// directly onto them.
        /// </summary>
        private enum eAttachmentType { REFERENCE_DOCUMENTS = -1, ASSOCIATED_SQUAD_CHECKED = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK, ASSOCIATED_CLIENT_COMMENT = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT }
        private enum WorkQualityStatus { NoRevisionRequired = 0, RequiresRevision = 1 }
        private enum ADMIN_ACTIVITY { VIEW_REFERENCE = -1 }
        private enum DocumentVersionAction { Revise = 1 }
        private enum AssociatedDocDisplayMode { Grid = 3 }
        private static class Enums
        {
            /// <summary>
            /// SQUAD_CHECK_COMMENT and CLIENT_COMMENT carry the same shared association values as
            /// the matching eAttachmentType members, so either enum can be compared with the same
            /// integer.
            /// </summary>
            public enum ActivityIds { MARKUP = 0, COMMENT = 1, SPECTER = 4, ATTACHMENT = 6, SQUAD_CHECK_COMMENT = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK, CLIENT_COMMENT = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT }
        }
        private static class Release12
        {
            public enum eScanStatus { Attached = ScanStatus.Attach, Approved = ScanStatus.Approve }
        }
        private static class WNumbering
        {
            public enum DocType { Drawing = 0, Document = 1 }
        }
        #endregion
        #region ***** GRID EVENTS *****

        #region WRENCH CELL EDITOR EVENTS

        /// <summary>
        /// Handles only two button kinds. Glyph opens the list of values, and Plus clears the
        /// current property's value. Any other button kind does nothing.
        /// </summary>
        private void rpiComboWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
                {
                    ShowWrenchLovValues();
                }
                else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                {
                    // The field name goes through oTools.CompileSQL before being placed in the
                    // quoted Select filter. If no row matches, Select returns an empty array and
                    // nothing is cleared.
                    DataRow[] Dr = oDsProperties.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                    if (Dr != null && Dr.Length > 0)
                    {
                        // Only the first matching property row is cleared, even if the filter
                        // matches several.
                        Dr[0]["VALUE"] = string.Empty;
                        // Clearing the active editor's text as well makes the grid cell show the
                        // empty value at once instead of waiting for the row to refresh.
                        grdviewDoc.ActiveEditor.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging sits in its own try so that a failure while writing the log cannot stop
                // the warning below from being shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                // The warning box appears only when the exception message has visible text.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Any key pressed in the cell switches the editor to hide its text box, so the value
        /// cannot be typed and can only be changed through the buttons.
        /// </summary>
        private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ((RepositoryItemButtonEdit)rpiComboWrench).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Cancelling every popup request means the drop-down list never opens. Values are chosen
        /// only through ShowWrenchLovValues on the glyph button.
        /// </summary>
        private void rpiComboWrench_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void rpiComboWrench_SelectedValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        private void panelCheckList_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region ***** PRIVATE METHODS *****
        /// <summary>
        /// Replaces whatever the caller's reference held with a new DataSet of one table and six
        /// columns: ids, sheet, number, revision and version. AcceptChanges on the still-empty
        /// table leaves no pending changes. Any exception is swallowed, so the caller receives
        /// whatever had been built before the failure.
        /// </summary>
        private void CreateReferenceDocumentDataset(ref DataSet oDsRefDtls)
        {
            try
            {
                oDsRefDtls = new DataSet();
                oDsRefDtls.Tables.Add();
                oDsRefDtls.Tables[0].Columns.Add("IDOC_ID", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("SHEET_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("DOC_NO", typeof(string));
                oDsRefDtls.Tables[0].Columns.Add("INT_REV_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("VERSION_NO", typeof(Int32));
                oDsRefDtls.Tables[0].Columns.Add("REF_IDOC_ID", typeof(Int32));
                oDsRefDtls.Tables[0].AcceptChanges();
            }
            catch (Exception)
            {
            }
        }

        public delegate void HandleCheckedOutMenuItems(DataTable oDtDocID);

        #endregion

        #region Replace Reference document
        /// <summary>
        /// Returns -1 unless the replace succeeds. After a successful replace it returns
        /// ValidateOnSendToNextStage's result, and on a listed failure it returns
        /// CreateErrorTable's result. Messages are shown here and sErr carries error text back.
        /// Exceptions are swallowed and the current RetStatus is returned.
        /// </summary>
        private int ReplaceAssosiationDoc(int iDocId, DataSet oDsReplaceDetails, ref string sErr)
        {
            int RetStatus = -1;
            try
            {
                string oError = string.Empty;
                string sMessage = string.Empty;

                int iModifiedRow = -1;
                int iFileId = -1;
                int iUserRevNo = -1;
                int iUserRevSeriesId = -1;

                string sUserRevValue = string.Empty;
                string sDocRevVal = string.Empty;
                string sMessageRes = string.Empty;
                DataSet oMaincreateDataSet = new DataSet();
                DataSet oErrDataSet = new DataSet();
                DataRow oDataRow = null;

                Nucleus_GateWay.cDocument core_mth = new Nucleus_GateWay.cDocument(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus Status = NucleusEnumerators.ReturnCode_Nucleus.UnHandledException;

                Nucleus_GateWay.cUtilities oUtilities;
                DocumentTools oDocMan = new DocumentTools(ref oTools);
                // The gateway supplies the empty schema whose INPUT_MAIN table is filled below. A
                // failure throws, which lands in the final catch and returns -1.
                if (core_mth.GetSchemaReplaceAssoDocument(ref oMaincreateDataSet, ref oError) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(oError);
                }

                // Only row 0 of the caller's INPUT_MAIN table is read, so the caller must supply
                // at least one row. Extra rows are ignored.
                oDataRow = oMaincreateDataSet.Tables["INPUT_MAIN"].NewRow();
                oDataRow["PROCESS_ID"] = 1;
                oDataRow["REV_NO_INDEX"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["REV_NO_INDEX"];
                oDataRow["USER_REV_NO_VALUE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"];
                oDataRow["USER_REV_NO_INDEX"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"];

                oDataRow["TEMP_FILE_URL"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["TEMP_FILE_URL"];
                oDataRow["COMMENTS"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["COMMENTS"];
                oDataRow["SOURCE_LOCATION"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"];
                oDataRow["FILE_COMPOSITION"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_COMPOSITION"];
                oDataRow["ORIGINAL_F_NAME"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["ORIGINAL_F_NAME"];
                oDataRow["FILE_LAST_MODIFIED_ON"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_LAST_MODIFIED_ON"];
                oDataRow["FILE_TYPE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_TYPE"];
                oDataRow["USER_REV_SERIES_ID"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"];
                oDataRow["LCS_CODE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["LCS_CODE"];

                // The parent id comes from the form's iDocID field, while the check-out and mail
                // steps below use the iDocId parameter.
                oDataRow["PARENT_IDOC_ID"] = iDocID;
                // The associated document id is read from column 1 of the first selected node in
                // xtlAD, so a node must be selected.
                oDataRow["ASSO_IDOC_ID"] = oTools.ConvertToInt(xtlAD.Selection[0].GetValue(1).ToString());
                // Association type 13 is the same code passed to GetDefaultCommentShareType below,
                // keeping the row and its share type consistent.
                oDataRow["ASSO_TYPE"] = 13;

                // Comment sharing permission
                if (oDataRow.Table.Columns.Contains("SHARE_TYPE"))
                {
                    // SHARE_TYPE is filled only when the gateway schema includes that column.
                    oDataRow["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(13);
                }

                // A DBNull index or series id leaves the -1 default. A non-numeric value is
                // overwritten with 0 by TryParse, so "abc" yields 0, not -1.
                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] != DBNull.Value)
                    Int32.TryParse(oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"].ToString(), out iUserRevNo);
                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] != DBNull.Value)
                    sUserRevValue = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"].ToString();
                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] != DBNull.Value)
                    Int32.TryParse(oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iUserRevSeriesId);
                // No DBNull check here, because DBNull.ToString() returns an empty string and the
                // prerequisite check receives "".
                sDocRevVal = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["REV_NO_VALUE"].ToString();
                int iWorkspaceId = 0, iLifecycleStageId = -1;
                // The prerequisite check may rewrite sDocRevVal, iFileId and sErr by reference.
                // The workspace and lifecycle outputs are not used afterwards. Only a result of 1
                // lets the replace go ahead.
                int retval = oDocMan.CheckOutPreRequsites(iDocId, iUserRevNo, sUserRevValue, iUserRevSeriesId, ref sDocRevVal, ref iFileId, ref sErr, ref iWorkspaceId, ref iLifecycleStageId, false);
                if (retval != 1)
                {
                    // When the check fails, its message is shown only if sErr has text, and
                    // RetStatus stays -1.
                    if (sErr != string.Empty)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The file id and revision value come from the prerequisite check rather than
                    // the caller's data. The row is added only after every field is set, so
                    // INPUT_MAIN holds exactly this one row.
                    oDataRow["FILE_ID"] = iFileId;
                    oDataRow["REV_NO_VALUE"] = sDocRevVal;
                    oDataRow["REV_REQUIRED"] = 1;
                    oMaincreateDataSet.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                    oMaincreateDataSet.AcceptChanges();

                    // The dataset is passed by reference. The gateway can write back NEW_FILE_ID
                    // into INPUT_MAIN and per-document results into Tables[1], which the branches
                    // below read.
                    Status = core_mth.ReplaceAssoDocument(ref oMaincreateDataSet, ref oError);
                    if (Status == NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // When the upload manager is on (value 1), two messages are joined with a
                        // line break. Otherwise a single completion message is shown.
                        if (oTools.ShowUploadManager == 1)
                            sMessageRes = MsgManager.GetMessage("M_9245") + "\r\n" + MsgManager.GetMessage("M_9239");
                        else
                            sMessageRes = MsgManager.GetMessage("M_5628");
                        MessageBox.Show(sMessageRes, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        RetStatus = 1;

                        Utilities.DocumentTools oAssoc = new Utilities.DocumentTools(ref oTools);
                        // The mail call's return value is not checked. Any error text it writes
                        // into sErr reaches the caller.
                        oAssoc.SendMailForDocumentModification(iDocId, Utilities.DocumentTools.DocumentModificationType.UploadFile, true, ref sErr);

                        // A FILE_COMPOSITION of "1" means the source file at SOURCE_LOCATION is
                        // deleted from local disk once the replace succeeds, but only if it still
                        // exists.
                        if (oMaincreateDataSet.Tables["INPUT_MAIN"].Rows[0]["FILE_COMPOSITION"].ToString() == "1")
                        {
                            if (File.Exists(oMaincreateDataSet.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"].ToString()))
                            {
                                File.Delete(oMaincreateDataSet.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"].ToString());
                            }
                        }
                        if (oMaincreateDataSet != null && oMaincreateDataSet.Tables.Contains("INPUT_MAIN") && oMaincreateDataSet.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            Int32 ino_updatedfileId = -1;
                            Int32.TryParse(oMaincreateDataSet.Tables["INPUT_MAIN"].Rows[0]["NEW_FILE_ID"].ToString(), out ino_updatedfileId);

                            if (core_mth == null)
                            {
                                core_mth = new Nucleus_GateWay.cDocument(ref oTools);
                            }
                        }
                        // This overwrites the earlier 1, so a successful replace reports whatever
                        // the next-stage validation returns.
                        RetStatus = oDocMan.ValidateOnSendToNextStage(iDocId, 1, ref sErr);
                    }
                    else
                    {
                        oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                        if (Status == NucleusEnumerators.ReturnCode_Nucleus.UnHandledException)
                        {
                            // This branch needs at least two rows in Tables[1], while the
                            // partial-success branch needs one. An UnHandledException with zero or
                            // one result row therefore falls through to the plain message further
                            // down.
                            if (oMaincreateDataSet != null && oMaincreateDataSet.Tables.Count > 1 && oMaincreateDataSet.Tables[1].Rows.Count > 1)
                            {

                                oErrDataSet = new DataSet();//merge to this dataset and pass it.
                                oErrDataSet.Merge(oMaincreateDataSet.Tables[1]);
                                sMessage = "Replace operation failed for the following documents";

                                // CreateErrorTable reshapes the merged rows for display. A -1
                                // result with error text shows that text and returns -1.
                                RetStatus = oUtilities.CreateErrorTable(ref oErrDataSet, ref sErr);

                                if (RetStatus == -1 && sErr.Length > 0)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return RetStatus;
                                }
                                if (oErrDataSet != null && oErrDataSet.Tables.Count > 0 && oErrDataSet.Tables[0].Rows.Count > 0)
                                {
                                    // Only when rows remain after reshaping are they listed in the
                                    // help window. RetStatus then carries CreateErrorTable's
                                    // result.
                                    oUtilities.ShowHelpWindow(oErrDataSet, sMessage, 0, ref iModifiedRow);
                                }
                                return RetStatus;
                            }
                        }
                        if (Status == NucleusEnumerators.ReturnCode_Nucleus.PartialSuccess)
                        {
                            // For a partial success, a single result row is enough to list the
                            // per-document outcome.
                            if (oMaincreateDataSet != null && oMaincreateDataSet.Tables.Count > 1 && oMaincreateDataSet.Tables[1].Rows.Count > 0)
                            {
                                oErrDataSet = new DataSet();//merge to this dataset and pass it.
                                oErrDataSet.Merge(oMaincreateDataSet.Tables[1]);
                                sMessage = "Replace operation status for the following documents.";

                                RetStatus = oUtilities.CreateErrorTable(ref oErrDataSet, ref sErr);

                                if (RetStatus == -1 && sErr.Length > 0)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return RetStatus;
                                }
                                if (oErrDataSet != null && oErrDataSet.Tables.Count > 0 && oErrDataSet.Tables[0].Rows.Count > 0)
                                {
                                    oUtilities.ShowHelpWindow(oErrDataSet, sMessage, 0, ref iModifiedRow);
                                }
                                return RetStatus;
                            }
                        }
                        // This is reached for an UnHandledException without enough result rows for
                        // the error grid.
                        if (Status == NucleusEnumerators.ReturnCode_Nucleus.UnHandledException)//error message
                        {
                            if (oError.Length > 0)
                            {
                                // Error text containing "File does not exists." is replaced by a
                                // friendlier replication hint. Any other text is shown as
                                // returned.
                                if (oError.Contains("File does not exists."))
                                {
                                    MessageBox.Show("Latest file is not available in the logged in server. Please replicate the file and try again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show(oError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                // RetStatus is still -1 on this path, because no error table was
                                // built.
                                return RetStatus;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // This is reached when the prerequisites fail, after a successful replace, for a
            // failure code with no listed rows or text, or after an exception.
            return RetStatus;
        }
        #endregion
    }

}
