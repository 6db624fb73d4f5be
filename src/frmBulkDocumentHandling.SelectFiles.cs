/*
 * Turns a file pick, or a requested number of placeholder documents, into new rows of the form's
 * Documents table for bulk handling. Picked files are first screened against blocked file types
 * and the size limit. Next the Documents and Tasks tables get any missing columns, and each
 * accepted entry becomes a row whose values are layered in a fixed order: form-wide defaults, then
 * the project, explorer or task context chosen by eCallFrom, then numbers parsed from the file
 * name, then list-of-value ids for grid columns. The method reads and updates form fields such as
 * oDsGrid, iUniqueID, iFolderID, iExGenoKey and sGenealogyString, so later calls see what earlier
 * calls left. It then prepares the controls and custom properties and, for the insert modes, hands
 * oDsGrid to the upload worker, while InheritPFDocProps supplies personal-folder values in
 * explorer mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using FileManager;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using System.ServiceProcess;
using DevExpress.XtraNavBar;
using System.IO;
using System.Linq;
using Utilities;


using AppLink;
using WBizLogics;
using WMsg;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using System.Xml.Xsl;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using HtmlAgilityPack;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Nucleus_GateWay;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Opens a Browse file dialog and upload the files
        /// </summary>
        private void SelectFiles(int iCalledFor)
        {
            // Picks files, checks them against the blocked file types and the size limit, then
            // adds one row per accepted file to the Documents table with defaults from the calling
            // context. Only Add, Insert and InsertAndClose go on; any other iCalledFor value
            // returns before anything is shown.
            int iCount = 0;

            // Used only when a picked file ends in ".msg", to read the sender, recipients, subject
            // and body of that mail into the new row.
            AppLink.WrenchOutlookLink oOutlookTools = new AppLink.WrenchOutlookLink();
            // Replaced by the reader's result for each .msg file, so only the latest mail's
            // details are held at any time.
            DataSet oDsMailDetails = new DataSet();
            // Set only in My Documents and Assigned modes. In every other mode it stays null, and
            // the whole block that copies task fields checks for null before it reads anything.
            DataRow oDrTaskInfo = null;
            string strErrMsg = string.Empty;
            // Holds the result of GetCustomCharacteristics and later of
            // PrepareCustomCharacteristics. For the second call only a value of 1 counts as
            // success.
            int iCount1 = -1;
            // Created again for each row that ends up with a genealogy id above 0. The finally
            // block clears the reference on every exit from the try.
            DocumentTools oDTools = null;
            // Shared error-text buffer passed by reference to several helper calls. When GetData
            // or PrepareCustomCharacteristics fails, its text becomes the message of the exception
            // that is thrown.
            string test = string.Empty;
            // Receives the FILE_TYPES rows that mark the current path as blocked, and is cleared
            // before each lookup.
            DataRow[] oRowsTasks = null;
            string strSchemaFolder = string.Empty;
            // Starts as an empty DataSet. In the non-Add modes it never gets a FILE_TYPES table,
            // which is harmless because the only lookup into that table runs when strTemp holds a
            // path, and only Add sets a path.
            DataSet oDstSourceFileTypes = new DataSet();

            // Only the three listed modes get past this switch. The cases do no work themselves;
            // they only filter out other values.
            switch (iCalledFor)
            {
                // Add lets the user pick real files, and each accepted file becomes one row.
                case (int)UDTypes.Add:
                    break;

                // Insert builds iNoOFDocs rows that have no file behind them and then starts the
                // upload worker.
                case (int)UDTypes.Insert:
                    break;

                case (int)UDTypes.InsertAndClose:
                    //when you call this fuction for insert and close,the number of documents is taken from bundle document control; iNoOfDocs will contain the total no of documents copied to clipboard
                    break;
                // Any other mode value leaves the method before the try block, so the error
                // handler and the finally block are not involved.
                default:
                    return;
            }

            // Any exception thrown from here on is logged and reported to the user as M_2223. Rows
            // added before the failure remain in the grid.
            try
            {


                // Created in every mode so that the code after this branch can read FileNames
                // without checking the mode first.
                OpenFileDialog oFileDialog = new OpenFileDialog();

                // Only Add shows the file dialog. Insert and InsertAndClose take their count from
                // iNoOFDocs, so the dialog's FileNames stays empty for them and the type and size
                // checks below are skipped.
                if (iCalledFor == (int)UDTypes.Add)
                {
                    // With Multiselect on, the user can pick several files in one dialog, and each
                    // one is handled on its own in the loops below.
                    oFileDialog.Multiselect = true;
                    // The template grid is hidden before the dialog opens, so it stays hidden even
                    // when the user cancels.
                    gcTemplate.Visible = false;
                    // A cancelled dialog leaves the grid as it was, because nothing has been added
                    // yet.
                    if (oFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // For example, picking three files gives iCount = 3. If one of them is a
                    // blocked type, the row loop still makes three passes but skips that file, so
                    // two rows are added.
                    iCount = (oFileDialog.FileNames).Count();
                }
                else
                {
                    // With no documents to insert there is nothing to build, so the method stops
                    // before touching the schema.
                    if (iNoOFDocs <= 0)
                    {
                        return;
                    }
                    // The count is used as given. A value of 4, for example, gives four
                    // placeholder rows, each with IS_ADD_PHY_DOC = 0.
                    iCount = iNoOFDocs;
                }
                /**************************restricted file types check***************************/

                if (((oFileDialog.FileNames).Count()) > 0)
                {
                    // Starts at -1 and receives the status of GetRestrictedFileTypes. That call
                    // fails when it returns -1.
                    Int32 iOutput = -1;
                    DataRow oDRFileTypes = null;
                    string strErrMessage = string.Empty;
                    oDstSourceFileTypes = new DataSet();
                    // One row per picked file, kept in dialog order. It holds the path, the
                    // upper-cased extension, the error text and ERROR_INDEX, and only blocked
                    // files get an ERROR_INDEX value.
                    oDstSourceFileTypes.Tables.Add("FILE_TYPES");

                    oDstSourceFileTypes.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
                    oDstSourceFileTypes.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
                    oDstSourceFileTypes.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
                    oDstSourceFileTypes.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(Int32)));
                    // Commits the empty schema before rows are added. The table is only used for
                    // lookups and is never saved.
                    oDstSourceFileTypes.AcceptChanges();
                    // The loop runs over FileNames in the same order as the row-building loop, but
                    // the two are linked only through the PATH value and not through the index.
                    for (Int32 iFile = 0; iFile < (oFileDialog.FileNames).Length; iFile++)
                    {
                        oDRFileTypes = null;
                        // Cleared and re-created on each pass so that no field carries over from
                        // the previous file.
                        oDRFileTypes = oDstSourceFileTypes.Tables["FILE_TYPES"].NewRow();
                        oDRFileTypes["PATH"] = oFileDialog.FileNames[iFile];
                        // The extension is upper-cased so that, for example, ".pdf" and ".PDF"
                        // match the same FILE_TYPE entry in the blocked list.
                        oDRFileTypes["FILE_TYPE"] = Path.GetExtension(oFileDialog.FileNames[iFile]).ToUpper();
                        oDstSourceFileTypes.Tables["FILE_TYPES"].Rows.Add(oDRFileTypes);
                        // Each row is committed as soon as it is added, so the table never holds
                        // pending changes.
                        oDstSourceFileTypes.Tables["FILE_TYPES"].AcceptChanges();
                    }
                    // Filled by GetRestrictedFileTypes with the blocked extensions for iGeno_Key
                    // and the physical-document subtype. Its first table is expected to have
                    // FILE_TYPE and IS_MODULE_RESTRICTION_EXIST columns.
                    DataSet oDsRestFileTypes = new DataSet();
                    iOutput = oTools.GetRestrictedFileTypes(ref oDsRestFileTypes, iGeno_Key, NucleusEnumerators.Document.Objects.Document, NucleusEnumerators.Document.ObjectSubType.PhysicalDocument, ref strErrMessage);
                    // If the blocked-type lookup fails, the whole selection is dropped and no rows
                    // are added.
                    if (iOutput == -1) return;
                    // Collects each blocked extension followed by a comma, for example "EXE,BAT,".
                    // The trailing comma is trimmed only when the message is built.
                    string strNotallowedTypes = string.Empty;
                    DataRow[] dRowFiles = null;
                    // When the lookup returns no rows, no file gets ERROR_INDEX = -1, so every
                    // picked file goes on to the size check.
                    if (oDsRestFileTypes != null && oDsRestFileTypes.Tables.Count > 0 && oDsRestFileTypes.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDstSourceFileTypes.Tables[0].Rows.Count; i++)
                        {
                            // Only the first match is used. The IS_MODULE_RESTRICTION_EXIST flag
                            // picks which of the two messages goes into ERROR.
                            dRowFiles = oDsRestFileTypes.Tables[0].Select("FILE_TYPE ='" + oDstSourceFileTypes.Tables[0].Rows[i]["FILE_TYPE"].ToString() + "'");
                            // The filter matches the stored FILE_TYPE text exactly, so it depends
                            // on the blocked list using the same upper-case, dot-prefixed form
                            // that Path.GetExtension plus ToUpper gives, such as ".EXE".
                            if (dRowFiles.Length != 0)
                            {
                                strNotallowedTypes = strNotallowedTypes + dRowFiles[0]["FILE_TYPE"].ToString() + ",";
                                // -1 is the marker that the row-building loop filters on to skip
                                // this file. Rows left without a value stay null and are kept.
                                oDstSourceFileTypes.Tables["FILE_TYPES"].Rows[i]["ERROR_INDEX"] = -1;
                                if (dRowFiles[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1") oDstSourceFileTypes.Tables["FILE_TYPES"].Rows[i]["ERROR"] = WMsg.MsgManager.GetMessage("M_17647").ToString();
                                else oDstSourceFileTypes.Tables["FILE_TYPES"].Rows[i]["ERROR"] = WMsg.MsgManager.GetMessage("M_17649").ToString();
                            }
                        }
                    }
                    // Every blocked type found is listed in a single message. A type is listed
                    // once for each file that has it, so two .EXE files show "EXE,EXE".
                    if (strNotallowedTypes.Length > 0) MessageBox.Show("The selected file types (" + strNotallowedTypes.TrimEnd(',') + ") are not allowed in this genealogy/Wrench", Utilities.Helper.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    string strRestFileTypes = string.Empty;

                    #region 3919
                    // strSize receives the text that CheckFileSizeExceedsAllowedSize produces for
                    // a file that is too large. It is reset before each file.
                    string strSize = string.Empty;
                    // Holds the size in bytes of the file being checked, as reported by
                    // FileInfo.Length.
                    long iFileSize = -1;

                    // A single file over the size limit cancels the whole selection, including
                    // files that passed the type check. This check runs after the type check, so
                    // the user can see both messages.
                    for (int iFile = 0; iFile < (oFileDialog.FileNames).Length; iFile++)
                    {

                        strSize = string.Empty;
                        // FileInfo.Length throws FileNotFoundException if the file no longer
                        // exists at this point. That exception reaches the outer handler, which
                        // logs it and shows M_2223.
                        iFileSize = new FileInfo(oFileDialog.FileNames[iFile]).Length;
                        // CheckFileSizeExceedsAllowedSize returns 1 when the size is allowed. Any
                        // other result puts the reason text into strSize.
                        if (oTools.CheckFileSizeExceedsAllowedSize(iFileSize, false, ref strSize) != 1)
                        {
                            // The text from the size check is shown as it is, with no extra
                            // wording, and then the method returns before any row is built.
                            MessageBox.Show(strSize, Utilities.Helper.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iOutput = -1;
                            iCount1 = -1;
                            return;
                        }
                    }
                    #endregion
                }

                // In My Documents mode the task context comes from the row selected in the task
                // grid, not from the TASKS table.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.MyDocuments)
                {
                    // Adding from My Documents needs the task level of the grid to have focus.
                    // Otherwise the focused row is not a task row and cannot supply task defaults.
                    try
                    {
                        // The view's Name must equal the literal "gvTask". A focused detail or
                        // document view of any other name stops the add.
                        if (grdTask.FocusedView.Name != "gvTask")
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2224"), Utilities.Helper.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    catch (Exception oExp)
                    {
                        try
                        {
                            // The error is only logged and the flow goes on to read the selected
                            // row.
                            oSysTools.ErrorLog(oExp.ToString(), oExp.Message, " ", this.Name, " Document");
                        }
                        catch
                        {

                        }
                    }
                    // This uses the first selected row of the focused view. If the check above
                    // threw and the error was only logged, this line can still fail, and the outer
                    // handler then shows M_2223.
                    oDrTaskInfo = (grdTask.FocusedView as GridView).GetDataRow((grdTask.FocusedView as GridView).GetSelectedRows()[0]);
                }
                // For assigned documents the first row of TASKS is the task context. When there
                // are no tasks, oDrTaskInfo stays null and the task defaults are skipped.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.AssignedDocuments)
                {
                    // The TASKS table lookup matches a table named "Tasks" as well, because
                    // DataSet table names are matched without regard to case when only one table
                    // fits.
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["TASKS"].Rows.Count > 0)
                        oDrTaskInfo = oDsGrid.Tables["TASKS"].Rows[0];

                }
                // The row-filling code below writes to these columns. They are added only if
                // missing, so calling this again is harmless and keeps data already there.
                if (oDsGrid.Tables.Contains("Documents"))
                {
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("AREACODE_ID"))
                    {
                        // The column is typed int. Later the task copy assigns text, which the
                        // DataRow converts, so a numeric string such as "12" is stored as 12.
                        oDsGrid.Tables["Documents"].Columns.Add("AREACODE_ID", typeof(int));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("AREA_CODE"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("AREA_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("AREA_DESCRIPTION"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("AREA_DESCRIPTION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("SYSTEM_ID"))
                    {
                        // Also typed int, and filled from the task row's SYSTEM_ID text in the
                        // same way as AREACODE_ID.
                        oDsGrid.Tables["Documents"].Columns.Add("SYSTEM_ID", typeof(int));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("SYSTEM_CODE"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("SYSTEM_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("ORDER_SYSTEM_DESCRIPTION"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("PF_ID"))
                    {
                        // PF_ID and PF_NAME receive the personal folder's id and name further
                        // down, but only when the folder box has a Tag.
                        oDsGrid.Tables["Documents"].Columns.Add("PF_ID", typeof(int));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("PF_NAME"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("PF_NAME", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("FILE_URL"))
                    {
                        // FILE_URL and SOURCE_FILE_LOCATION are only created here. Nothing in this
                        // method writes to them.
                        oDsGrid.Tables["Documents"].Columns.Add("FILE_URL", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("SOURCE_FILE_LOCATION"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("IS_ENCRYPTED"))
                    {
                        // IS_ENCRYPTED is added as a string column, unlike the numeric flag
                        // columns that the row builder sets to 0 or 1.
                        oDsGrid.Tables["Documents"].Columns.Add("IS_ENCRYPTED", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("UNIQUE_ID"))
                    {
                        // Receives the running value of iUniqueID for each new row.
                        oDsGrid.Tables["Documents"].Columns.Add("UNIQUE_ID", typeof(int));
                    }
                }

                // The Tasks table gets the same extra columns. APR_REQ_CODE and APR_REQ_DESC are
                // also added to Documents here, so those two exist in Documents only when a Tasks
                // table is present.
                if (oDsGrid.Tables.Contains("Tasks"))
                {
                    // The same column names are added to Tasks so that both grid levels have
                    // matching columns.
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("AREACODE_ID"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("AREACODE_ID", typeof(int));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("AREA_CODE"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("AREA_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("AREA_DESCRIPTION"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("AREA_DESCRIPTION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("SYSTEM_ID"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("SYSTEM_ID", typeof(int));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("SYSTEM_CODE"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("SYSTEM_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("ORDER_SYSTEM_DESCRIPTION"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("APR_REQ_CODE"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("APR_REQ_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("APR_REQ_DESC"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("APR_REQ_DESC", typeof(string));
                    }
                    // Without this step, the later assignment of APR_REQ_CODE on a new Documents
                    // row would fail whenever the table did not already have that column.
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_CODE"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("APR_REQ_CODE", typeof(string));
                    }
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_DESC"))
                    {
                        oDsGrid.Tables["Documents"].Columns.Add("APR_REQ_DESC", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("FILE_URL"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("FILE_URL", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("SOURCE_FILE_LOCATION"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                    }
                    if (!oDsGrid.Tables["Tasks"].Columns.Contains("IS_ENCRYPTED"))
                    {
                        oDsGrid.Tables["Tasks"].Columns.Add("IS_ENCRYPTED", typeof(string));
                    }
                }
                // Holds the path of the file for the current pass, or stays empty for placeholder
                // rows.
                string strTemp = string.Empty;
               

                // iCount is the number of files picked for Add, or iNoOFDocs for the other modes.
                // In those other modes strTemp stays empty, so each row is a placeholder with no
                // physical file.
                for (Int32 iFile = 0; iFile < iCount; iFile++)
                {
                    // Reset on every pass so that a placeholder row can never pick up the previous
                    // file's path.
                    strTemp = string.Empty;
                    if (iCalledFor == (int)UDTypes.Add)
                    {
                        strTemp = oFileDialog.FileNames[iFile].ToString();
                    }

                    if (strTemp.Trim().Length > 0)
                    {
                        oRowsTasks = null;
                        // The path is passed through CompileSQL before going into the filter,
                        // because a quote in a file name would otherwise break the Select
                        // expression. Rows for blocked files are skipped, and no row is created
                        // for them.
                        oRowsTasks = oDstSourceFileTypes.Tables["FILE_TYPES"].Select("ERROR_INDEX = -1 AND PATH = '" + oSysTools.CompileSQL(oFileDialog.FileNames[iFile].ToString()) + "'");
                        // continue is reached before the SRLNO and UNIQUE_ID values are worked
                        // out, so a blocked file uses up neither number.
                        if (oRowsTasks != null && oRowsTasks.Length > 0)
                            continue;

                    }

                    // NewRow gives a detached row with the table's schema. It is not counted in
                    // Rows until it is added after all its fields are set.
                    DataRow oDataRow = oDsGrid.Tables["Documents"].NewRow();

                    // SRLNO continues after the largest number already in the grid rather than the
                    // row count, so gaps left by deleted rows are not reused. For example, rows
                    // numbered 1, 2 and 5 make the next row 6.
                    int lRowCount = oDsGrid.Tables["Documents"].Rows.Count; int iSRLNO;
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // Compute returns the largest SRLNO among the rows already in the table,
                        // which excludes the detached new row.
                        iSRLNO = Convert.ToInt32(oDsGrid.Tables["Documents"].Compute(" MAX(SRLNO) ", "").ToString());
                    }
                    else
                    {
                        iSRLNO = 0;
                    }
                    // An empty table gives iSRLNO = 0 and SRLNO 1. A largest value of 7 gives
                    // SRLNO 8.
                    if (iSRLNO == 0)
                    {
                        oDataRow["SRLNO"] = 1;
                    }
                    else
                    {
                        oDataRow["SRLNO"] = iSRLNO + 1;
                    }
                    // iUniqueID is a field, so it keeps counting across calls and stays unique
                    // even when SRLNO values are later renumbered. Starting from 0 it gives 1,
                    // then 2, and so on.
                    if (iUniqueID == 0)
                    {
                        oDataRow["UNIQUE_ID"] = 1;
                        iUniqueID = 1;
                    }
                    else
                    {
                        oDataRow["UNIQUE_ID"] = (iUniqueID + 1);
                        iUniqueID = iUniqueID + 1;
                    }


                    // Comments always start empty, whatever the mode or file.
                    oDataRow["COMMENTS"] = DBNull.Value;
                    // IS_ADD_PHY_DOC = 1 marks a row that has a real file behind it. Rows without
                    // a path get 0.
                    if (strTemp.Trim().Length > 0)
                    {
                        oDataRow["FILE_PATH"] = strTemp;
                        // FileInfo.Name drops the folder part, so "C:\Docs\AB-100.pdf" gives
                        // FILE_NAME "AB-100.pdf".
                        FileInfo files = new FileInfo(strTemp.ToString());
                        oDataRow["FILE_NAME"] = files.Name.ToString();
                        oDataRow["IS_ADD_PHY_DOC"] = 1;//AddDocuments() is used to identify physical file uploaded;for physical file only this function has to be called
                    }
                    else
                    {
                        oDataRow["IS_ADD_PHY_DOC"] = 0;
                    }
                    // Genealogy, number and description fields start empty or 0. Each mode branch
                    // and the file-name parse may fill them later.
                    oDataRow["DOCUMENT_GENEALOGY"] = DBNull.Value;
                    oDataRow["DOCUMENT_GENEALOGYID"] = 0;
                    oDataRow["DOCUMENT_ID"] = 0;
                    oDataRow["DOCUMENT_NO"] = DBNull.Value;
                    oDataRow["DOCUMENT_DESC"] = DBNull.Value;
                    oDataRow["CLIENT_DOC_NO"] = DBNull.Value;
                    oDataRow["VENDOR_DOC_NO"] = DBNull.Value;
                    oDataRow["APR_REQ_CODE"] = DBNull.Value;

                    // The folder's id and name are copied only when the folder box has a Tag.
                    // strPFName keeps its previous value when the box text is empty.
                    if (oDsGrid.Tables["Documents"].Columns.Contains("PF_ID"))
                    {
                        if (txtPersonalFolder.Tag != null)
                        {
                            // The Tag text must convert to an integer, otherwise Convert.ToInt32
                            // throws and the outer handler stops the add. The value stays in
                            // iFolderID and decides whether explorer mode inherits folder
                            // properties.
                            iFolderID = Convert.ToInt32(txtPersonalFolder.Tag.ToString());

                            if (txtPersonalFolder.Text != string.Empty)
                            {
                                strPFName = txtPersonalFolder.Text;
                            }



                            // Both values are written for every file in the batch, so all rows
                            // share the same personal folder.
                            oDataRow["PF_ID"] = iFolderID;
                            oDataRow["PF_NAME"] = strPFName;
                        }
                    }
                    // These revision values are the form-wide defaults. The project, explorer and
                    // task branches below may replace them.
                    oDataRow["REV_NO"] = sDefaultRevNo;
                    // The internal revision number and revision id are copied together with
                    // REV_NO. The later branches replace all three together when they replace
                    // them.
                    oDataRow["REV_NO_ID"] = iDefaultInTRevNo;
                    oDataRow["REV_ID"] = iDefaultRevID;
                    oDataRow["LCS_STATUS"] = DBNull.Value;
                    oDataRow["USER_REV_NO"] = DBNull.Value;
                    oDataRow["USER_REV_NO_ID"] = 0;
                    oDataRow["USER_INT_REV_ID"] = 0;
                    // Every new row starts as sheet 1. When the task reserves a document number,
                    // SetAutoSheetNo may renumber sheets after the loop.
                    oDataRow["SHEET_NO"] = 1;
                    oDataRow["SHEET_DESC"] = String.Empty;//equalent of Amend No
                    oDataRow["END_OF_LIFE"] = DBNull.Value;
                    oDataRow["PROJECT_NO"] = DBNull.Value;
                    oDataRow["PROJECT_DESC"] = DBNull.Value;
                    oDataRow["PROJECT_ID"] = 0;
                    oDataRow["WF_TEAM_NAME"] = DBNull.Value;
                    oDataRow["WF_TEAM_ID"] = 0;
                    // Not released by default. The explorer branch and the task copy can set this
                    // to 1.
                    oDataRow["ADD_AS_RELEASED"] = 0;
                    oDataRow["IS_IMPORTED"] = 0;
                    oDataRow["TASK_ID"] = 0;
                    oDataRow["IS_TASKDOCUMENT"] = 0;
                    oDataRow["DOCUMENT_ADDED"] = 0;
                    oDataRow["DOCUMENT_ROUTED"] = 0;
                    oDataRow["ROUTE_REQUIERED"] = 0;
                    oDataRow["WEIGHTAGE"] = 1;//by default weightage will be 1
                    // Copied from the form's iInsideTask value, so every row in the batch gets the
                    // same flag.
                    oDataRow["IS_INSIDE_TASK"] = iInsideTask;
                    oDataRow["IS_LINKED"] = 0;
                    oDataRow["CORRESPONDENCE_TYPE"] = DBNull.Value;
                    oDataRow["EXPECTED_REV_DATE"] = DBNull.Value;
                    oDataRow["REPLY_REQUIRED"] = 0;
                    oDataRow["AGEING_DAYS_PRIORITY"] = 0;
                    oDataRow["TOBEREPLY_BY"] = DBNull.Value;
                    oDataRow["LETTER_DATE"] = DBNull.Value;
                    oDataRow["IS_TASK_RESERVED"] = 0;
                    oDataRow["RECEIPT_DATE"] = DBNull.Value;
                    oDataRow["CORR_ISSUE_DATE"] = DBNull.Value;
                    oDataRow["EXPECTED_REPLY_DATE"] = DBNull.Value;
                    oDataRow["TO_BE_REPLIED_BY"] = DBNull.Value;
                    oDataRow["TO_BE_REPLIED_BY_USERNAME"] = DBNull.Value;
                    oDataRow["CORRESPONDENCE_REF_NO"] = DBNull.Value;
                    // GENO_TYPE 0 is the default document kind. The project, explorer and task
                    // branches replace it with their own value.
                    oDataRow["GENO_TYPE"] = 0;
                    // The .msg check is case-sensitive, so a file named ".MSG" is handled as a
                    // normal file and gets no mail fields. The code reads only row 0 of
                    // MailDetails, so the reader is expected to return exactly one mail for one
                    // file.
                    if (strTemp.Trim().Length > 0 && strTemp.EndsWith(".msg"))
                    {
                        // The mail reader is called with the file path. Only the first row of its
                        // MailDetails table is read, and the mail fields are copied as text.
                        oDsMailDetails = oOutlookTools.Get_SelectedMails(0, AppLink.WrenchOutlookLink.SaveAsType.MSG, 1, false, strTemp, ref strErrMsg);
                        oDataRow["MAIL_FROM"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["SenderEmailAddress"].ToString();
                        oDataRow["MAIL_TO"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["To"].ToString();
                        oDataRow["MAIL_CC"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["CC"].ToString();
                        // The received time is stored in its string form, not as a date value.
                        oDataRow["MAIL_REVD_DATE"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["ReceivedTime"].ToString();
                        oDataRow["MAIL_SUBJECT"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["Subject"].ToString();
                        oDataRow["MAIL_BODY"] = oDsMailDetails.Tables["MailDetails"].Rows[0]["Body"].ToString();
                    }
                    else
                    {
                        // Every file that is not a .msg file, and every placeholder row, gets null
                        // mail fields so that no mail data is left over from an earlier row.
                        oDataRow["MAIL_FROM"] = DBNull.Value;
                        oDataRow["MAIL_TO"] = DBNull.Value;
                        oDataRow["MAIL_CC"] = DBNull.Value;
                        oDataRow["MAIL_REVD_DATE"] = DBNull.Value;
                        oDataRow["MAIL_SUBJECT"] = DBNull.Value;
                        oDataRow["MAIL_BODY"] = DBNull.Value;
                    }
                    oDataRow["HAS_ATTACHMENT"] = 0;
                    oDataRow["REPLY_STATUS"] = 0;
                    oDataRow["REPLAY_RECEIPT_DATE"] = DBNull.Value;
                    oDataRow["REPLY_EXPECTED_FROM_USER_NAME"] = DBNull.Value;
                    oDataRow["TOBEREPLY_BY_USER_NAME"] = DBNull.Value;
                    oDataRow["DOCUMENT_TYPE"] = DBNull.Value;
                    oDataRow["IS_FROM_PROJECT"] = 0;
                    oDataRow["IS_LCS"] = 0;
                    // PRO_INI starts at 0 for every row built here, whether or not a file is
                    // attached.
                    oDataRow["PRO_INI"] = 0;//for the Physical File upload first time hawe to come as 0
                    oDataRow["IS_CUST_FAIL"] = 0;
                    oDataRow["IS_GENO_CHECK"] = 0;
                    oDataRow["DOC_NO_RESERVED"] = 0;
                    oDataRow["CLIENT_DOC_RESERVED"] = 0;
                    oDataRow["VENDOR_DOC_RESERVED"] = 0;
                    // The reserved flag for the approval code starts as null, not 0, unlike the
                    // other *_RESERVED flags.
                    oDataRow["APR_REQ_CODE_RESERVED"] = DBNull.Value;

                    // The order's revision is applied only when iOrderRevID is non-zero.
                    // Correspondence (GENO_TYPE other than 0) has no revision, so REV_NO is
                    // cleared, and the type defaults to OUTGOING.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.ActiveProjectDocuments || eCallFrom == CEnum.MultipleDocumentAccessMode.ActiveProjectApproved)
                    {
                        // Project documents and approved project documents both take the active
                        // order's id and number.
                        oDataRow["PROJECT_ID"] = iOrderId;
                        oDataRow["PROJECT_NO"] = sOrderNo;

                        if (iOrderRevID != 0)
                        {
                            oDataRow["REV_NO"] = sOrderRevNo;
                            oDataRow["REV_ID"] = iOrderRevID;
                            oDataRow["REV_NO_ID"] = iIntRevno;

                        }
                        // iGeno_Type decides the document kind for the whole batch. Only 0 gives a
                        // plain document.
                        oDataRow["GENO_TYPE"] = iGeno_Type;
                        if (iGeno_Type == 0)
                        {
                            oDataRow["DOCUMENT_TYPE"] = "Documents";

                        }
                        else
                        {
                            oDataRow["DOCUMENT_TYPE"] = "Correspondence";
                            oDataRow["REV_NO"] = DBNull.Value;
                            oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";

                            // The default correspondence genealogy text and key are applied
                            // separately, so one can be set without the other.
                            if (sDefaultCorresPondence != string.Empty)
                            {
                                oDataRow["DOCUMENT_GENEALOGY"] = sDefaultCorresPondence;
                            }
                            if (iDefaultGeno_key != 0)
                            {
                                oDataRow["DOCUMENT_GENEALOGYID"] = iDefaultGeno_key;

                            }
                            // A value of 1 means INCOMING and 2 means OUTGOING. Any other value
                            // keeps the OUTGOING set just above.
                            if (iDefaultCorrespondence_type == 1)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "INCOMING";
                            }
                            if (iDefaultCorrespondence_type == 2)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            }


                        }
                    }
                    // The project document list supplies only the project. The revision and type
                    // keep their defaults.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.ActiveProjectDocLst)
                    {
                        // Here the order's id and number are the only changes made to the
                        // defaults.
                        oDataRow["PROJECT_ID"] = iOrderId;
                        oDataRow["PROJECT_NO"] = sOrderNo;
                    }
                    // Explorer mode copies properties from the personal folder first. If the
                    // folder has no genealogy string and its id equals iExGenoKey, the key is
                    // cleared so the row does not take the folder id as its genealogy.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.ExPlorer)
                    {
                        // Folder properties are inherited only when a personal folder id is known.
                        // That id may come from the folder box or remain from earlier use of
                        // iFolderID.
                        if (iFolderID > 0)
                        {
                            // Inherited values for columns that the following lines write, such as
                            // the genealogy, type and, when iExRevId is non-zero, the revision,
                            // are replaced, because those writes come after this call.
                            InheritPFDocProps(ref oDataRow);
                            // iExGenoKey is a form field, so clearing it also affects every later
                            // file in this batch and later calls. It also skips the
                            // numbering-settings query for those files.
                            if (sGenealogyString.Length == 0 && iFolderID == iExGenoKey)
                                iExGenoKey = 0;
                        }
                        // The explorer genealogy text and key are written even when they are empty
                        // or 0, and so replace any defaults set earlier.
                        oDataRow["DOCUMENT_GENEALOGY"] = sGenealogyString;
                        oDataRow["DOCUMENT_GENEALOGYID"] = iExGenoKey;

                        // The explorer revision replaces the defaults only when its revision id is
                        // non-zero.
                        if (iExRevId != 0)
                        {
                            oDataRow["REV_NO"] = sExplExternalRevNo;
                            oDataRow["REV_ID"] = iExRevId;
                            oDataRow["REV_NO_ID"] = iExInternalrevNo;
                        }
                        // Any non-zero explorer genealogy type makes the row correspondence, which
                        // has no revision number.
                        oDataRow["GENO_TYPE"] = iExGeno_Type;
                        if (iExGeno_Type == 0)
                        {
                            oDataRow["DOCUMENT_TYPE"] = "Documents";
                        }
                        else
                        {
                            oDataRow["REV_NO"] = DBNull.Value;
                            oDataRow["DOCUMENT_TYPE"] = "Correspondence";
                            oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            // iExMailDirection is read in the same way as the default
                            // correspondence type: 1 gives INCOMING and 2 gives OUTGOING.
                            if (iExMailDirection == 1)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "INCOMING";
                            }
                            if (iExMailDirection == 2)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            }
                        }
                        // A document added as released does not start a workflow. Otherwise the
                        // workflow team is set only when both its name and its id are given, and
                        // IS_WORKFLOW always follows iExStartWorkFlow.
                        if (iExAddasReleased == 1)
                        {
                            // In this case WF_TEAM_NAME, WF_TEAM_ID and IS_WORKFLOW are not set by
                            // this branch, so they keep their defaults.
                            oDataRow["ADD_AS_RELEASED"] = 1;
                        }
                        else
                        {
                            // A team is recorded only when both its name and its id are present.
                            // With only one of them the row gets just the IS_WORKFLOW flag.
                            if (sExWorkflowname != string.Empty && iExWorkflowid != 0)
                            {
                                oDataRow["WF_TEAM_NAME"] = sExWorkflowname;
                                oDataRow["WF_TEAM_ID"] = iExWorkflowid;
                                oDataRow["IS_WORKFLOW"] = iExStartWorkFlow;
                                // IS_GUIDED is set only on this path and on the task path where a
                                // team id is given.
                                oDataRow["IS_GUIDED"] = 1;
                            }
                            else
                            {
                                //If not start WF --IS_WORKFLOW=0,
                                oDataRow["IS_WORKFLOW"] = iExStartWorkFlow;
                            }
                        }
                    }

                    // The numbering settings come from the explorer genealogy key. When the query
                    // returns no row, both values stay -1.
                    if (iExGenoKey > 0)
                    {
                        // The one-element query array is built by concatenating the integer key
                        // into the SELECT text and is passed to GetData together with
                        // oTools.Native.
                        string[] arrQryLockGeno = new string[1];
                        DataSet oDsDocSetting1 = new DataSet();
                        arrQryLockGeno[0] = "*,SELECT CAN_CHANGE_NUM_LOGIC,DOC_NUM_TMPL_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iExGenoKey;
                        // A failed read throws, which is caught by the outer handler. That handler
                        // logs the error and stops adding any further files.
                        if (oTools.GetData(oTools.Native, arrQryLockGeno, ref oDsDocSetting1, ref test) < 0) throw new Exception(test);

                        // -1 is the value stored when the settings query returns no row.
                        int iCanChangeNumberLogic = -1;
                        int iDocNumberTmplID = -1;
                        if (oDsDocSetting1 != null && oDsDocSetting1.Tables.Count > 0 && oDsDocSetting1.Tables[0].Rows.Count > 0)
                        {
                            try
                            {
                                // int.TryParse sets the output to 0 when the text is empty or not
                                // a number, so a null column gives 0, not -1. For example, a null
                                // DOC_NUM_TMPL_ID is stored as 0.
                                int.TryParse(oDsDocSetting1.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeNumberLogic);
                                int.TryParse(oDsDocSetting1.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iDocNumberTmplID);
                            }
                            catch
                            {
                            }
                        }
                        // These columns are written only when iExGenoKey is above 0. Rows from
                        // other contexts leave them at their column defaults.
                        oDataRow["CAN_CHANGE_NUM_LOGIC"] = iCanChangeNumberLogic;
                        oDataRow["DOC_NUM_TMPL_ID"] = iDocNumberTmplID;
                    }

                    // Active task mode behaves like project mode. The difference is that
                    // correspondence with type 0 defaults to INCOMING here, where project mode
                    // leaves it as OUTGOING.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.ActivetaskDocuments)
                    {
                        // The task's revision goes into TASK_REVNO, a separate column from
                        // TASK_REV_NO, which the task-row copy sets to 0.
                        oDataRow["TASK_ID"] = iTaskID;
                        oDataRow["TASK_REVNO"] = iTaskRevNo;
                        oDataRow["PROJECT_ID"] = iOrderId;
                        oDataRow["PROJECT_NO"] = sOrderNo;
                        if (iOrderRevID != 0)
                        {
                            oDataRow["REV_NO"] = sOrderRevNo;
                            oDataRow["REV_ID"] = iOrderRevID;
                            oDataRow["REV_NO_ID"] = iIntRevno;

                        }
                        // As in project mode, a non-zero iGeno_Type makes the row correspondence
                        // and clears REV_NO.
                        oDataRow["GENO_TYPE"] = iGeno_Type;
                        if (iGeno_Type == 0)
                        {
                            oDataRow["DOCUMENT_TYPE"] = "Documents";
                        }
                        else
                        {
                            oDataRow["REV_NO"] = DBNull.Value;
                            oDataRow["DOCUMENT_TYPE"] = "Correspondence";
                            oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            if (sDefaultCorresPondence != string.Empty)
                            {
                                oDataRow["DOCUMENT_GENEALOGY"] = sDefaultCorresPondence;
                            }
                            if (iDefaultGeno_key != 0)
                            {
                                oDataRow["DOCUMENT_GENEALOGYID"] = iDefaultGeno_key;
                            }
                            // Here a default type of 0 is treated like 1, so a task with no
                            // configured direction files correspondence as INCOMING.
                            if (iDefaultCorrespondence_type == 1 || iDefaultCorrespondence_type == 0)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "INCOMING";
                            }
                            if (iDefaultCorrespondence_type == 2)
                            {
                                oDataRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            }

                        }
                    }

                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.MyDocuments) //This will execute from My tasks 
                    {
                        // IS_GENO_CHECK is set to 0 again here, which is the value it already has
                        // from the defaults above.
                        oDataRow["IS_TASKDOCUMENT"] = 1;
                        oDataRow["IS_GENO_CHECK"] = 0;
                    }

                    // In My Documents and Assigned modes the task row supplies most fields. Each
                    // field is copied only when its column exists and is not empty, so a missing
                    // column keeps the default set above.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.AssignedDocuments || eCallFrom == CEnum.MultipleDocumentAccessMode.MyDocuments) //Workset
                    {

                        // Both task modes mark the row as a task document even when no task row is
                        // available.
                        oDataRow["IS_TASKDOCUMENT"] = 1;
                        if (oDrTaskInfo != null)
                        {
                            // TASK_ID is converted from the task row's text, so a non-numeric
                            // value throws and the outer handler ends the add.
                            if (oDrTaskInfo.Table.Columns.Contains("TASK_ID") && oDrTaskInfo["TASK_ID"].ToString() != string.Empty)
                                oDataRow["TASK_ID"] = Convert.ToInt32(oDrTaskInfo["TASK_ID"].ToString());

                            if (oDrTaskInfo.Table.Columns.Contains("TASK_NAME") && oDrTaskInfo["TASK_NAME"].ToString() != string.Empty)
                                oDataRow["TASK_NAME"] = oDrTaskInfo["TASK_NAME"].ToString();

                            // RELATION 1 becomes "Refer". Every other value, including an empty
                            // value or a missing column, becomes "Link".
                            if (oDrTaskInfo.Table.Columns.Contains("RELATION"))
                            {
                                if (oDrTaskInfo["RELATION"].ToString() != string.Empty)
                                {

                                    // Only the number 1 gives "Refer". For example, 2 gives
                                    // "Link", and non-numeric text makes Convert.ToInt32 throw.
                                    if (Convert.ToInt32(oDrTaskInfo["RELATION"].ToString()) == 1)
                                        oDataRow["RELATION"] = "Refer";
                                    else
                                        oDataRow["RELATION"] = "Link";
                                }
                                else
                                    oDataRow["RELATION"] = "Link";
                            }
                            else
                            {
                                oDataRow["RELATION"] = "Link";
                            }

                            // Task rows always start at task revision 0, whatever revision the
                            // task has.
                            oDataRow["TASK_REV_NO"] = 0;

                            // A document number reserved on the task is locked onto the row. The
                            // matching *_RESERVED flags record which numbers came from the task.
                            if (oDrTaskInfo.Table.Columns.Contains("DOC_NO") && oDrTaskInfo["DOC_NO"].ToString() != string.Empty)
                            {
                                // A reserved document number from the task can still be replaced
                                // later if the file name parses to a document number.
                                oDataRow["DOCUMENT_NO"] = oDrTaskInfo["DOC_NO"].ToString();
                                oDataRow["IS_TASK_RESERVED"] = 1;
                                oDataRow["DOC_NO_RESERVED"] = 1;
                            }

                            // The task name doubles as the document description. A description
                            // parsed from the file name can replace it later.
                            if (oDrTaskInfo.Table.Columns.Contains("TASK_NAME") && oDrTaskInfo["TASK_NAME"].ToString() != string.Empty)
                                oDataRow["DOCUMENT_DESC"] = oDrTaskInfo["TASK_NAME"].ToString();

                            if (oDrTaskInfo.Table.Columns.Contains("CLIENT_DOC_NO"))
                            {
                                if (oDrTaskInfo["CLIENT_DOC_NO"].ToString() != string.Empty)
                                {
                                    oDataRow["CLIENT_DOC_NO"] = oDrTaskInfo["CLIENT_DOC_NO"].ToString();
                                    // The client number is marked as reserved only when the task
                                    // supplied a non-empty value.
                                    oDataRow["CLIENT_DOC_RESERVED"] = 1;
                                }
                            }

                            // The area, system, approval and origin columns are optional on the
                            // task row. Any error while copying them is ignored, so those fields
                            // may stay unset.
                            try
                            {
                                if (oDrTaskInfo.Table.Columns.Contains("AREA_CODE"))
                                {

                                    if (oDrTaskInfo["AREA_CODE"].ToString() != string.Empty)
                                    {
                                        oDataRow["AREA_CODE"] = oDrTaskInfo["AREA_CODE"].ToString();
                                        // The description and id are read without checking that
                                        // their columns exist. A missing column throws inside this
                                        // try, which leaves AREA_CODE set and the other two fields
                                        // unset.
                                        oDataRow["AREA_DESCRIPTION"] = oDrTaskInfo["AREA_DESCRIPTION"].ToString();
                                        // The id text is assigned to the int AREACODE_ID column
                                        // added earlier, and the DataRow converts it. Non-numeric
                                        // text throws here and is ignored.
                                        oDataRow["AREACODE_ID"] = oDrTaskInfo["AREACODE_ID"].ToString();
                                    }

                                }
                                if (oDrTaskInfo.Table.Columns.Contains("SYSTEM_CODE"))
                                {
                                    if (oDrTaskInfo["SYSTEM_CODE"].ToString() != string.Empty)
                                    {
                                        oDataRow["SYSTEM_CODE"] = oDrTaskInfo["SYSTEM_CODE"].ToString();
                                        // As with the area, a missing ORDER_SYSTEM_DESCRIPTION or
                                        // SYSTEM_ID column throws and leaves only SYSTEM_CODE
                                        // copied.
                                        oDataRow["ORDER_SYSTEM_DESCRIPTION"] = oDrTaskInfo["ORDER_SYSTEM_DESCRIPTION"].ToString();
                                        oDataRow["SYSTEM_ID"] = oDrTaskInfo["SYSTEM_ID"].ToString();
                                    }
                                }

                                if (oDrTaskInfo.Table.Columns.Contains("APR_REQ_DESC"))
                                {
                                    if (oDrTaskInfo["APR_REQ_DESC"].ToString() != string.Empty)
                                    {
                                        // The approval description and code are copied together,
                                        // and the code is copied again after this try together
                                        // with the reserved flag.
                                        oDataRow["APR_REQ_DESC"] = oDrTaskInfo["APR_REQ_DESC"].ToString();
                                        oDataRow["APR_REQ_CODE"] = oDrTaskInfo["APR_REQ_CODE"].ToString();
                                    }

                                }

                                if (oDrTaskInfo.Table.Columns.Contains("ORGIN_NAME_CODE") && oDrTaskInfo.Table.Columns.Contains("ORGIN_NAME_DESC"))
                                {
                                    // The origin is copied only when both its code and its
                                    // description have text, so a half-filled origin is left out.
                                    if (oDrTaskInfo["ORGIN_NAME_CODE"].ToString() != string.Empty && oDrTaskInfo["ORGIN_NAME_DESC"].ToString() != string.Empty)
                                    {
                                        oDataRow["DOC_ORIGIN"] = oDrTaskInfo["ORGIN_NAME_CODE"].ToString();
                                        oDataRow["DOC_ORIGIN_NAME"] = oDrTaskInfo["ORGIN_NAME_DESC"].ToString();
                                    }
                                }

                                if (oDrTaskInfo.Table.Columns.Contains("DOC_ORGIN_TYPE") && oDrTaskInfo.Table.Columns.Contains("DOC_ORGIN_TYPE_DESCR"))
                                {
                                    // The origin type is copied only when ConvertToInt gives 0 or
                                    // more and a description exists.
                                    if (oTools.ConvertToInt(oDrTaskInfo["DOC_ORGIN_TYPE"].ToString()) >= 0)
                                    {
                                        if (oDrTaskInfo["DOC_ORGIN_TYPE_DESCR"].ToString() != string.Empty)
                                        {
                                            oDataRow["DOC_ORIGIN_TYPE"] = oDrTaskInfo["DOC_ORGIN_TYPE"].ToString();
                                            oDataRow["DOC_ORIGIN_TYPE_DESCR"] = oDrTaskInfo["DOC_ORGIN_TYPE_DESCR"].ToString();
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            if (oDrTaskInfo.Table.Columns.Contains("APR_REQ_CODE"))
                            {
                                if (oDrTaskInfo["APR_REQ_CODE"].ToString() != string.Empty)
                                {
                                    // Copying the code here also sets APR_REQ_CODE_RESERVED to
                                    // null, the same value it was given by default.
                                    oDataRow["APR_REQ_CODE"] = oDrTaskInfo["APR_REQ_CODE"].ToString();
                                    oDataRow["APR_REQ_CODE_RESERVED"] = DBNull.Value;
                                }
                            }
                            if (oDrTaskInfo.Table.Columns.Contains("VENDOR_DOC_NO"))
                            {
                                if (oDrTaskInfo["VENDOR_DOC_NO"].ToString() != string.Empty)
                                {
                                    oDataRow["VENDOR_DOC_NO"] = oDrTaskInfo["VENDOR_DOC_NO"].ToString();
                                    // Like the client and document numbers, a vendor number from
                                    // the task is flagged as reserved.
                                    oDataRow["VENDOR_DOC_RESERVED"] = 1;
                                }
                            }
                            // My Documents mode does not take the workflow team from the task. The
                            // team is set only when the id is greater than 0, and in that case the
                            // row is also marked as a guided workflow.
                            if (eCallFrom != CEnum.MultipleDocumentAccessMode.MyDocuments)
                            {
                                // The team name can be copied without an id. The workflow flags
                                // are set only by the id check below.
                                if (oDrTaskInfo.Table.Columns.Contains("WF_TEAM_NAME"))
                                    if (oDrTaskInfo["WF_TEAM_NAME"].ToString() != string.Empty)
                                        oDataRow["WF_TEAM_NAME"] = oDrTaskInfo["WF_TEAM_NAME"].ToString();


                                if (oDrTaskInfo.Table.Columns.Contains("WF_TEAM_ID"))
                                {
                                    // An id of 0 or less leaves WF_TEAM_ID, IS_WORKFLOW and
                                    // IS_GUIDED at their earlier values.
                                    if (oDrTaskInfo["WF_TEAM_ID"].ToString() != string.Empty && Convert.ToInt32(oDrTaskInfo["WF_TEAM_ID"].ToString()) > 0)
                                    {
                                        oDataRow["WF_TEAM_ID"] = Convert.ToInt32(oDrTaskInfo["WF_TEAM_ID"].ToString());
                                        oDataRow["IS_WORKFLOW"] = 1;
                                        oDataRow["IS_GUIDED"] = 1;
                                    }
                                }
                            }
                            // IS_DOCUMENTTASK must convert to an integer, otherwise the outer
                            // handler stops the add.
                            if (oDrTaskInfo.Table.Columns.Contains("IS_DOCUMENTTASK"))
                                if (oDrTaskInfo["IS_DOCUMENTTASK"].ToString() != string.Empty)
                                    oDataRow["IS_DOCUMENTTASK"] = Convert.ToInt32(oDrTaskInfo["IS_DOCUMENTTASK"].ToString());

                            // The task's released flag replaces the default 0, but the
                            // release-transmittal rule just below can reset it.
                            if (oDrTaskInfo.Table.Columns.Contains("ADD_AS_RELEASED"))
                                if (oDrTaskInfo["ADD_AS_RELEASED"].ToString() != string.Empty)
                                    oDataRow["ADD_AS_RELEASED"] = Convert.ToInt32(oDrTaskInfo["ADD_AS_RELEASED"].ToString());

                            // A new document made for a release transmittal is never added as
                            // released. This overrides whatever value the task gave.
                            if (bNewDocForReleaseTransmittal)
                            {
                                if (oDataRow.Table.Columns.Contains("ADD_AS_RELEASED"))
                                {
                                    oDataRow["ADD_AS_RELEASED"] = 0;
                                }
                            }
                            // The existence check uses "ORDER_NO" while the read uses "ORDER_No".
                            // This works because DataRow column lookup ignores case when only one
                            // column matches.
                            if (oDrTaskInfo.Table.Columns.Contains("ORDER_NO"))
                                if (oDrTaskInfo["ORDER_NO"].ToString() != string.Empty)
                                    oDataRow["PROJECT_NO"] = oDrTaskInfo["ORDER_No"].ToString();


                            // The task's order id text goes into PROJECT_ID, where the DataRow
                            // converts it to the column's type.
                            if (oDrTaskInfo.Table.Columns.Contains("ORDER_ID"))
                                if (oDrTaskInfo["ORDER_ID"].ToString() != string.Empty)
                                    oDataRow["PROJECT_ID"] = oDrTaskInfo["ORDER_ID"].ToString();

                            // A REV_ID that is 0 or empty sets iRevNoNotformTask. The row then
                            // keeps the default revision, and other code can see that the task
                            // gave none.
                            if (oDrTaskInfo.Table.Columns.Contains("REV_ID"))
                            {
                                // Only a non-zero REV_ID replaces the revision. REV_NO is copied
                                // from the task only in that case, and REV_NO_ID is never copied.
                                if (oDrTaskInfo["REV_ID"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(oDrTaskInfo["REV_ID"].ToString()) != 0)
                                    {
                                        oDataRow["REV_ID"] = Convert.ToInt32(oDrTaskInfo["REV_ID"].ToString());
                                        if (oDrTaskInfo.Table.Columns.Contains("REV_NO"))
                                            if (oDrTaskInfo["REV_NO"].ToString() != string.Empty)
                                                oDataRow["REV_NO"] = oDrTaskInfo["REV_NO"].ToString();
                                    }
                                    else
                                    {
                                        // The method only ever sets iRevNoNotformTask to 1 and
                                        // never clears it, so the flag stays set for later rows
                                        // and calls.
                                        iRevNoNotformTask = 1;
                                    }

                                }
                                else
                                {
                                    iRevNoNotformTask = 1;
                                }
                            }

                            // GENO_TYPE 1 is correspondence and has no revision number. Any other
                            // value is treated as a normal document.
                            if (oDrTaskInfo.Table.Columns.Contains("GENO_TYPE"))
                            {
                                if (oDrTaskInfo["GENO_TYPE"].ToString() != string.Empty)
                                {
                                    // The task's genealogy type replaces the mode default and
                                    // decides the document kind.
                                    oDataRow["GENO_TYPE"] = Convert.ToInt32(oDrTaskInfo["GENO_TYPE"].ToString());

                                    if (Convert.ToInt32(oDrTaskInfo["GENO_TYPE"].ToString()) == 1)
                                    {
                                        oDataRow["DOCUMENT_TYPE"] = "Correspondence";
                                        oDataRow["REV_NO"] = DBNull.Value;

                                    }
                                    else
                                    {
                                        oDataRow["DOCUMENT_TYPE"] = "Documents";
                                    }
                                }
                            }

                            // The task's genealogy text and key replace the defaults when present.
                            // The key then drives the origin-type lookup and the file-name
                            // numbering below.
                            if (oDrTaskInfo.Table.Columns.Contains("DOC_GENEALOGY_STRING"))
                                if (oDrTaskInfo["DOC_GENEALOGY_STRING"].ToString() != string.Empty)
                                    oDataRow["DOCUMENT_GENEALOGY"] = oDrTaskInfo["DOC_GENEALOGY_STRING"].ToString();

                            if (oDrTaskInfo.Table.Columns.Contains("DOC_GENO_KEY"))
                                if (oDrTaskInfo["DOC_GENO_KEY"].ToString() != string.Empty)
                                    oDataRow["DOCUMENT_GENEALOGYID"] = Convert.ToInt32(oDrTaskInfo["DOC_GENO_KEY"].ToString());

                            // OBJECT_TYPE is copied as text, while the id and routing fields that
                            // follow are converted to integers.
                            if (oDrTaskInfo.Table.Columns.Contains("OBJECT_TYPE"))
                                if (oDrTaskInfo["OBJECT_TYPE"].ToString() != string.Empty)
                                    oDataRow["OBJECT_TYPE"] = oDrTaskInfo["OBJECT_TYPE"].ToString();

                            if (oDrTaskInfo.Table.Columns.Contains("OBJECT_ID"))
                                if (oDrTaskInfo["OBJECT_ID"].ToString() != string.Empty)
                                    oDataRow["OBJECT_ID"] = Convert.ToInt32(oDrTaskInfo["OBJECT_ID"].ToString());

                            // Each of these numeric fields must convert cleanly, because a failure
                            // here is not caught locally and ends the whole add.
                            if (oDrTaskInfo.Table.Columns.Contains("RUN_ID"))
                                if (oDrTaskInfo["RUN_ID"].ToString() != string.Empty)
                                    oDataRow["RUN_ID"] = Convert.ToInt32(oDrTaskInfo["RUN_ID"].ToString());

                            if (oDrTaskInfo.Table.Columns.Contains("SENT_TO"))
                                if (oDrTaskInfo["SENT_TO"].ToString() != string.Empty)
                                    oDataRow["SENT_TO"] = oDrTaskInfo["SENT_TO"].ToString();

                            if (oDrTaskInfo.Table.Columns.Contains("FROM_STAGE_ID"))
                                if (oDrTaskInfo["FROM_STAGE_ID"].ToString() != string.Empty)
                                    oDataRow["FROM_STAGE_ID"] = Convert.ToInt32(oDrTaskInfo["FROM_STAGE_ID"].ToString());

                            if (oDrTaskInfo.Table.Columns.Contains("SENT_TO_STAGE_ID"))
                                if (oDrTaskInfo["SENT_TO_STAGE_ID"].ToString() != string.Empty)
                                    oDataRow["SENT_TO_STAGE_ID"] = Convert.ToInt32(oDrTaskInfo["SENT_TO_STAGE_ID"].ToString());

                            if (oDrTaskInfo.Table.Columns.Contains("ROUTING_ID"))
                                if (oDrTaskInfo["ROUTING_ID"].ToString() != string.Empty)
                                    oDataRow["ROUTING_ID"] = Convert.ToInt32(oDrTaskInfo["ROUTING_ID"].ToString());

                            if (oDrTaskInfo.Table.Columns.Contains("ROUTING_SUB_ID"))
                                if (oDrTaskInfo["ROUTING_SUB_ID"].ToString() != string.Empty)
                                    oDataRow["ROUTING_SUB_ID"] = Convert.ToInt32(oDrTaskInfo["ROUTING_SUB_ID"].ToString());

                        }
                    }

                    // The origin type is looked up from the genealogy id the row ended up with.
                    // Numbering from the file name runs only for rows that have a file.
                    int iGenoKey = 0;
                    string strGenoKey = string.Empty;
                    int iDocOriginType = 0;
                    // A null or empty genealogy id parses to 0, which skips the origin lookup and
                    // the file-name numbering for this row.
                    int.TryParse(oDataRow["DOCUMENT_GENEALOGYID"].ToString(), out iGenoKey);
                    if (iGenoKey > 0)
                    {
                        // A new DocumentTools is built over the shared oTools for each row that
                        // qualifies.
                        oDTools = new DocumentTools(ref oTools);
                        // GetDocOriginType fills both the origin type and its description text
                        // through its reference parameters.
                        oDTools.GetDocOriginType(iGenoKey, ref iDocOriginType, ref strGenoKey);
                        oDataRow["DOC_ORIGIN_TYPE"] = iDocOriginType;
                        oDataRow["DOC_ORIGIN_TYPE_DESCR"] = strGenoKey;
                        // iDOcOriginType is a form field, so after the loop it holds the origin
                        // type of the last row that had a genealogy id.
                        iDOcOriginType = iDocOriginType;
                        if (strTemp.Trim().Length > 0)
                        {
                            DataSet oDsFileInfo = new DataSet();
                            // A one-row FILE_INFO table with FILE_ID 1 and the bare file name is
                            // the input that the file-name parser receives and fills.
                            oDsFileInfo.Tables.Add("FILE_INFO");
                            oDsFileInfo.Tables[0].Columns.Add("FILE_ID", typeof(int));
                            oDsFileInfo.Tables[0].Columns.Add("FILE_NAME", typeof(string));

                            DataRow oDrFileInfo = oDsFileInfo.Tables[0].NewRow();
                            oDrFileInfo["FILE_ID"] = 1;
                            if (strTemp.Trim().Length > 0)
                            {
                                FileInfo files = new FileInfo(strTemp.ToString());
                                oDrFileInfo["FILE_NAME"] = files.Name.ToString();
                            }

                            oDsFileInfo.Tables[0].Rows.Add(oDrFileInfo);
                            oDsFileInfo.Tables[0].AcceptChanges();


                            string strNumErrMsg = string.Empty;
                            // The numbering options come from iExGenoKey, not from the row's own
                            // genealogy id. Table 1 is copied into a separate dataset to pass to
                            // the name parser, while table 0 holds the USE_FILE option read below.
                            Get_NumberingOptions(iExGenoKey, ref oDsNumOptions, ref strNumErrMsg);
                            DataSet oDsNumOptions1 = new DataSet();
                            // Copy is needed because a DataTable can belong to only one DataSet.
                            // Adding the original table to a second DataSet throws
                            // ArgumentException.
                            DataTable oDtTemp = oDsNumOptions.Tables[1].Copy();
                            oDsNumOptions1.Tables.Add(oDtTemp);
                            oDsNumOptions1.AcceptChanges();
                            // Only the local reference is dropped. The copy stays in
                            // oDsNumOptions1.
                            oDtTemp = null;

                            // When the file name parses, the document, client and vendor numbers
                            // and the description are each filled only if the parse gave a value.
                            // This lets parsed values overwrite the defaults from the task.
                            if (oDTools.CreateDocPropetiesBasedonFileName(ref oDsFileInfo, oDsNumOptions1, ref test) == 1)
                            {
                                // If the project ids cannot be collected from the parsed name, the
                                // method returns. Rows already added stay in the grid and the rest
                                // of the files are skipped.
                                if (oDTools.CollectProjectIDs(ref oDsFileInfo, ref test) == -1)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_1321"), Utilities.Helper.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                // Only the first parsed row is read, which matches the single
                                // FILE_INFO row built above.
                                if (oDsFileInfo.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsFileInfo.Tables[0].Rows[0]["DOC_NO"].ToString().Length > 0)
                                    {

                                        // The parsed value is assigned as the raw column object,
                                        // not as its text.
                                        oDataRow["DOCUMENT_NO"] = oDsFileInfo.Tables[0].Rows[0]["DOC_NO"];

                                    }
                                    if (oDsFileInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString().Length > 0)
                                    {

                                        oDataRow["CLIENT_DOC_NO"] = oDsFileInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"];

                                    }

                                    if (oDsFileInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString().Length > 0)
                                    {

                                        oDataRow["VENDOR_DOC_NO"] = oDsFileInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"];

                                    }

                                    if (oDsFileInfo.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Length > 0)
                                    {

                                        oDataRow["DOCUMENT_DESC"] = oDsFileInfo.Tables[0].Rows[0]["DOC_DESCRIPTION"];

                                    }
                                }
                            }
                            else
                            {
                                // When the name does not parse and USE_FILE is 1, the file name
                                // without its extension becomes the document number. For example,
                                // "AB-100.pdf" gives "AB-100".
                                int iUseDocName = -1;
                                // USE_FILE is read from the first row of table 0 only. An empty or
                                // non-numeric value leaves iUseDocName at 0 or -1, and no number
                                // is set.
                                if (oDsNumOptions.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsNumOptions.Tables[0].Rows[0]["USE_FILE"].ToString() != string.Empty)
                                    {
                                        int.TryParse(oDsNumOptions.Tables[0].Rows[0]["USE_FILE"].ToString(), out iUseDocName);

                                        if (iUseDocName == 1)
                                        {
                                            if (!oDsFileInfo.Tables[0].Columns.Contains("DOC_NO"))
                                                oDsFileInfo.Tables[0].Columns.Add("DOC_NO", typeof(string));
                                            if (oDsFileInfo.Tables[0].Rows[0]["FILE_NAME"].ToString().Length > 0)
                                            {

                                                // Path.GetFileNameWithoutExtension removes only the
                                                // last extension, so "AB-100.rev.pdf" gives
                                                // "AB-100.rev".
                                                oDataRow["DOCUMENT_NO"] = Path.GetFileNameWithoutExtension(oDsFileInfo.Tables[0].Rows[0]["FILE_NAME"].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // AcceptChanges runs after each row is added, so rows built here never count
                    // as pending additions.
                    oDsGrid.Tables["Documents"].Rows.Add(oDataRow);
                    // AcceptChanges on the whole DataSet also commits any pending edits in the
                    // Tasks table and in the other tables.
                    oDsGrid.AcceptChanges();


                    #region dic
                    // In My Documents mode the custom property editors are set from the genealogy
                    // id of the first Documents row. That id is placed straight into an IN filter,
                    // so it must be a plain number or a comma-separated list of numbers.
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.MyDocuments)
                    {
                        // This block runs once for every row added. Each pass reads the same first
                        // Documents row, so the editors are set again with the same values.
                        DocumentTools oDTls = null;
                        oDTls = new DocumentTools(ref oTools);

                        //Custom property GridView

                        DataSet oDsCust = null;
                        oDsCust = new DataSet();
                        // "DOCUMENTS" matches the "Documents" table because the DataSet lookup
                        // ignores case when only one table fits.
                        if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["DOCUMENTS"].Rows.Count > 0 && oDsGrid.Tables["DOCUMENTS"].Rows[0]["DOCUMENT_GENEALOGYID"].ToString().Length > 0)
                        {
                            // sGenealogyString is a form field, so it now holds this id text, and
                            // the explorer branch in a later call would write that text as the
                            // row's genealogy.
                            sGenealogyString = oDsGrid.Tables["DOCUMENTS"].Rows[0]["DOCUMENT_GENEALOGYID"].ToString();

                            // The custom characteristics for the genealogy id are loaded into
                            // oDsCust. The returned status goes into iCount1 and is not checked
                            // here.
                            iCount1 = oDTls.GetCustomCharacteristics(ref oDsCust, sGenealogyString, 0, ref test);
                            DataRow[] drCust = null;
                            int iIsObsolete = 0;
                            string strField_name = string.Empty;
                            if (oDsCust != null && oDsCust.Tables.Count > 0 && oDsCust.Tables[0].Rows.Count > 0)
                            {
                                // For example, an id of "15" gives the filter "OBJ_TYPE_ID IN
                                // (15)".
                                drCust = oDsCust.Tables[0].Select(("OBJ_TYPE_ID IN (" + sGenealogyString + ")"));
                                if (drCust.Length != 0)
                                {
                                    for (Int32 cust = 0; cust < drCust.Length; cust++)
                                    {
                                        // The field name must match a column of
                                        // gvTaskrelDocuments, because the editor and the edit
                                        // option are set on the column with that name.
                                        strField_name = drCust[cust]["FIELD_NAME"].ToString();
                                        iIsObsolete = 0;
                                        // iIsObsolete is reset for each property, so only an
                                        // obsolete property is made read-only.
                                        if ((drCust[cust]["IS_OBSOLETE"].ToString() != string.Empty))
                                    {
                                        if (Convert.ToInt32(drCust[cust]["IS_OBSOLETE"].ToString()) == 1)
                                        {
                                            iIsObsolete = 1;

                                        }
                                    }
                                        // LOV_TYPE 1 uses the list button editor. Otherwise the
                                        // editor is picked by DATA_TYPE: 0 and 2 are numeric, 3 is
                                        // a date and 1 is text.
                                        if (Convert.ToInt32(drCust[cust]["LOV_TYPE"].ToString()) == 1)
                                        {
                                            // The repository editors are shared. Clearing ReadOnly
                                            // on one affects every column that uses it.
                                            riTbtnCustproperties.ReadOnly = false;
                                            gvTaskrelDocuments.Columns[strField_name].ColumnEdit = this.riTbtnCustproperties;

                                            // The empty checks and the values both use the
                                            // current row.
                                            if (drCust[cust]["CLASS_ID"].ToString() != string.Empty)
                                            {
                                                // iCurClassId and icurCharId are form fields, so
                                                // when several list-type properties exist, the last
                                                // one in the loop sets their values.
                                                iCurClassId = Convert.ToInt32(drCust[cust]["CLASS_ID"].ToString());
                                            }
                                            if (drCust[cust]["CHAR_ID"].ToString() != string.Empty)
                                            {
                                                icurCharId = Convert.ToInt32(drCust[cust]["CHAR_ID"].ToString());
                                            }
                                        }
                                        else if (Convert.ToInt32(drCust[cust]["DATA_TYPE"].ToString()) == 0)
                                        {
                                            ritnumCustProperties.ReadOnly = false;
                                            gvTaskrelDocuments.Columns[strField_name].ColumnEdit = this.ritnumCustProperties;
                                        }
                                        else if (Convert.ToInt32(drCust[cust]["DATA_TYPE"].ToString()) == 2)
                                        {
                                            ritnumCustProperties.ReadOnly = false;
                                            gvTaskrelDocuments.Columns[strField_name].ColumnEdit = this.ritnumCustProperties;
                                        }
                                        else if (Convert.ToInt32(drCust[cust]["DATA_TYPE"].ToString()) == 3)
                                        {
                                            riTdtpCustprperties.ReadOnly = false;
                                            gvTaskrelDocuments.Columns[strField_name].ColumnEdit = this.riTdtpCustprperties;
                                        }
                                        else if (Convert.ToInt32(drCust[cust]["DATA_TYPE"].ToString()) == 1)
                                        {
                                            rptCustomText.ReadOnly = false;
                                            gvTaskrelDocuments.Columns[strField_name].ColumnEdit = this.rptCustomText;
                                        }
                                        // The obsolete flag only controls editing. The editor
                                        // chosen above is still attached to the column.
                                        if (iIsObsolete == 0)
                                        {
                                            gvTaskrelDocuments.Columns[strField_name].OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gvTaskrelDocuments.Columns[strField_name].OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region loop
                    // For each grid column backed by a list of values, the matching LOV_ID is
                    // stored in a "_LOV_ID" column. The column is created the first time it is
                    // needed. Matches for the row's project are tried first, then matches that
                    // ignore the project.
                    for (int i = 0; i < GridColCollection.Count; i++)
                    {
                        // Grid columns with no matching column in Documents are skipped, so no
                        // _LOV_ID column is made for them.
                        if (oDataRow.Table.Columns.Contains(GridColCollection[i].FieldName))
                        {
                            // With no list-of-values master data loaded, no row gets _LOV_ID
                            // columns or values.
                            if (oDsLovMaster != null && oDsLovMaster.Tables.Count > 0 && oDsLovMaster.Tables[0].Rows.Count > 0)
                            {
                                string[] strValue = null;
                                // Only the first master row for the field decides whether the
                                // field is a list type.
                                DataRow[] drLOVMst = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "'");
                                if (drLOVMst.Length != 0)
                                {
                                    // Only LOV_TYPE "1" takes the multi-value and project-aware
                                    // path. Other types use the single exact lookup at the end of
                                    // this block.
                                    if (drLOVMst[0]["LOV_TYPE"].ToString() == "1")
                                    {
                                        // A value containing commas is treated as several choices.
                                        // For example, "A,B" gives strValue = {"A","B"}.
                                        strValue = oDataRow[GridColCollection[i].FieldName].ToString().Split(',');
                                        if (!oDsGrid.Tables["Documents"].Columns.Contains(GridColCollection[i].FieldName + "_LOV_ID"))
                                        {
                                            oDsGrid.Tables["Documents"].Columns.Add(GridColCollection[i].FieldName + "_LOV_ID", typeof(string));
                                        }

                                        // The project-specific lookups run only when the Documents
                                        // table has PROJECT_NO and the row has a project number.
                                        if (oDsGrid.Tables["Documents"].Columns.Contains("PROJECT_NO"))
                                        {
                                            if (oDataRow["PROJECT_NO"].ToString() != "")
                                            {
                                                // Split always returns at least one element, so a
                                                // value without a comma, or an empty value, takes
                                                // the single-value path.
                                                if (strValue != null && strValue.Length > 1)
                                                {
                                                    string strQry1 = string.Empty;
                                                    string strLOVValue = string.Empty;
                                                    string strQry2 = string.Empty;
                                                    string strLOVID = string.Empty;
                                                    // strQry1 builds the quoted IN list and strLOVValue
                                                    // builds the same values without quotes.
                                                    for (int j = 0; j < strValue.Length; j++)
                                                    {

                                                        // Duplicate choices are dropped by a substring test.
                                                        // Because it tests substrings, a value that is part
                                                        // of one already collected (for example "A" after
                                                        // "AB") is also dropped.
                                                        if (strQry1 == "")
                                                        {
                                                            strQry1 = "'" + strValue[j].ToString() + "'";
                                                            strLOVValue = strValue[j].ToString();
                                                        }
                                                        else
                                                        {
                                                            if (!strQry1.ToString().Contains(strValue[j].ToString()))
                                                            {
                                                                strQry1 = strQry1 + ",'" + strValue[j].ToString() + "'";
                                                                strLOVValue = strLOVValue + "," + strValue[j].ToString();
                                                            }

                                                        }
                                                    }
                                                    // For example, project P1 and value "A,B" give the
                                                    // filter ORDER_NO = 'P1' AND LOV_VALUE IN('A','B'),
                                                    // plus the field name.
                                                    DataRow[] drVal1 = oDsLovMaster.Tables[0].Select("ORDER_NO = '" + oDataRow["PROJECT_NO"].ToString() + "' AND FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE IN(" + strQry1 + ")");
                                                    if (drVal1.Length != 0)
                                                    {
                                                        if (drVal1[0].ToString() != "")
                                                        {
                                                            // strQry2 collects the LOV ids and strLOVID collects
                                                            // their values, skipping any value already contained
                                                            // in the list.
                                                            for (int j = 0; j < drVal1.Length; j++)
                                                            {
                                                                if (strQry2 == "")
                                                                {
                                                                    strQry2 = drVal1[j]["LOV_ID"].ToString();
                                                                    strLOVID = drVal1[j]["LOV_VALUE"].ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (!strLOVID.Contains(drVal1[j]["LOV_VALUE"].ToString()))
                                                                    {
                                                                        strQry2 = strQry2 + "," + drVal1[j]["LOV_ID"].ToString();
                                                                        strLOVID = strLOVID + "," + drVal1[j]["LOV_VALUE"].ToString();
                                                                    }
                                                                }
                                                            }
                                                            // When several choices match, the ids and the values
                                                            // are written back in the same order, so the two
                                                            // comma lists line up.
                                                            oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = strQry2;
                                                            // The value column is rewritten from the matches in
                                                            // the order Select returns them. A choice with no
                                                            // master row is dropped, so "A,X" becomes "A" when
                                                            // only A exists.
                                                            oDataRow[GridColCollection[i].FieldName] = strLOVID;
                                                        }
                                                        else
                                                        {

                                                            DataRow[] drVal2 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                            if (drVal2.Length != 0)
                                                            {
                                                                if (drVal2[0].ToString() != "")
                                                                {
                                                                    oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal2[0]["LOV_ID"];
                                                                }

                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // When no choice matches for the project, the whole
                                                        // comma text is tried as one value, first with the
                                                        // project and then without it.
                                                        DataRow[] drVal = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "' AND ORDER_NO='" + oDataRow["PROJECT_NO"].ToString() + "'");
                                                        if (drVal.Length != 0)
                                                        {
                                                            if (drVal[0].ToString() != "")
                                                            {
                                                                oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal[0]["LOV_ID"];
                                                            }
                                                        }
                                                        else
                                                        {

                                                            DataRow[] drVal2 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                            if (drVal2.Length != 0)
                                                            {
                                                                if (drVal2[0].ToString() != "")
                                                                {
                                                                    oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal2[0]["LOV_ID"];
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // A single value is looked up for the row's project
                                                    // first, and any project second. Only the first
                                                    // match's LOV_ID is stored.
                                                    DataRow[] drVal = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "' AND ORDER_NO='" + oDataRow["PROJECT_NO"].ToString() + "'");
                                                    if (drVal.Length != 0)
                                                    {
                                                        if (drVal[0].ToString() != "")
                                                        {
                                                            oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal[0]["LOV_ID"];
                                                        }
                                                    }
                                                    else
                                                    {

                                                        DataRow[] drVal1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                        if (drVal1.Length != 0)
                                                        {
                                                            if (drVal1[0].ToString() != "")
                                                            {
                                                                oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal1[0]["LOV_ID"];
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without a project number the same multi-value
                                                // logic runs, but every lookup ignores ORDER_NO.
                                                if (strValue != null && strValue.Length > 1)
                                                {
                                                    string strQry1 = string.Empty;
                                                    string strLOVValue = string.Empty;
                                                    string strQry2 = string.Empty;
                                                    string strLOVID = string.Empty;
                                                    for (int j = 0; j < strValue.Length; j++)
                                                    {

                                                        if (strQry1 == "")
                                                        {
                                                            strQry1 = "'" + strValue[j].ToString() + "'";
                                                            strLOVValue = strValue[j].ToString();
                                                        }
                                                        else
                                                        {
                                                            if (!strQry1.ToString().Contains(strValue[j].ToString()))
                                                            {
                                                                strQry1 = strQry1 + ",'" + strValue[j].ToString() + "'";
                                                                strLOVValue = strLOVValue + "," + strValue[j].ToString();
                                                            }

                                                        }
                                                    }
                                                    // The IN list matches values from any project, so
                                                    // the first master row for each value wins.
                                                    DataRow[] drVal1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE IN(" + strQry1 + ")");
                                                    if (drVal1.Length != 0)
                                                    {
                                                        if (drVal1[0].ToString() != "")
                                                        {
                                                            for (int j = 0; j < drVal1.Length; j++)
                                                            {
                                                                if (strQry2 == "")
                                                                {
                                                                    strQry2 = drVal1[j]["LOV_ID"].ToString();
                                                                    strLOVID = drVal1[j]["LOV_VALUE"].ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (!strLOVID.Contains(drVal1[j]["LOV_VALUE"].ToString()))
                                                                    {
                                                                        strQry2 = strQry2 + "," + drVal1[j]["LOV_ID"].ToString();
                                                                        strLOVID = strLOVID + "," + drVal1[j]["LOV_VALUE"].ToString();
                                                                    }
                                                                }
                                                            }
                                                            oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = strQry2;
                                                            oDataRow[GridColCollection[i].FieldName] = strLOVID;
                                                        }
                                                        else
                                                        {

                                                            DataRow[] drVal2 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                            if (drVal2.Length != 0)
                                                            {
                                                                if (drVal2[0].ToString() != "")
                                                                {
                                                                    oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal2[0]["LOV_ID"];
                                                                }
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no matches for the list, the whole comma text
                                                        // is looked up as a single value.
                                                        DataRow[] drVal = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                        if (drVal.Length != 0)
                                                        {
                                                            if (drVal[0].ToString() != "")
                                                            {
                                                                oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal[0]["LOV_ID"];
                                                            }
                                                        }
                                                        else
                                                        {

                                                            DataRow[] drVal2 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                            if (drVal2.Length != 0)
                                                            {
                                                                if (drVal2[0].ToString() != "")
                                                                {
                                                                    oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal2[0]["LOV_ID"];
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A single value with no project is matched against
                                                    // the master by field and value alone.
                                                    DataRow[] drVal = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                    if (drVal.Length != 0)
                                                    {
                                                        if (drVal[0].ToString() != "")
                                                        {
                                                            oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal[0]["LOV_ID"];
                                                        }
                                                    }
                                                    else
                                                    {

                                                        DataRow[] drVal1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                                        if (drVal1.Length != 0)
                                                        {
                                                            if (drVal1[0].ToString() != "")
                                                            {
                                                                oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal1[0]["LOV_ID"];
                                                            }
                                                        }

                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Non-list fields get only the id of an exact value
                                            // match. Their displayed value is never rewritten.
                                            DataRow[] drVal = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[i].FieldName + "' AND LOV_VALUE='" + oDataRow[GridColCollection[i].FieldName].ToString() + "'");
                                            if (drVal.Length != 0)
                                            {
                                                if (drVal[0].ToString() != "")
                                                {
                                                    oDataRow[GridColCollection[i].FieldName + "_LOV_ID"] = drVal[0]["LOV_ID"];
                                                }
                                            }


                                        }
                                    }
                                }
                            }

                        }
                    }
                    #endregion

                }
                // A document number reserved on the task causes the sheet numbers to be set
                // automatically across the Documents table.
                if (eCallFrom == CEnum.MultipleDocumentAccessMode.MyDocuments || eCallFrom == CEnum.MultipleDocumentAccessMode.AssignedDocuments)
                {
                    // The sheet renumbering uses the task row chosen before the loop, so it
                    // applies to the whole batch at once.
                    if (oDrTaskInfo != null)
                    {
                       if (oDrTaskInfo.Table.Columns.Contains("DOC_NO"))
                            if (oDrTaskInfo["DOC_NO"].ToString() != string.Empty)
                            {
                                // SetAutoSheetNo receives the entire Documents table, so existing
                                // rows are included along with the new ones.
                                SetAutoSheetNo(oDsGrid.Tables["Documents"]);
                            }
                    }
                }

                // Once the grid has rows, the controls and the custom property columns are
                // prepared. A failure there throws, and the outer handler reports it.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                {
                    // Controls are enabled only when the table holds at least one row. This can
                    // include rows from earlier calls even if this call added none.
                    EnableControls();
                    //Get and Prepare Custome properties
                    iCount1 = PrepareCustomCharacteristics(ref test);
                    if (iCount1 != 1)
                        throw new Exception(test);
                    // Outside My Documents the focused row of the document grid is selected, so
                    // that later actions have a current row.
                    if (eCallFrom != CEnum.MultipleDocumentAccessMode.MyDocuments)
                    {
                        GridView gv = null;
                        // The cast assumes the focused view of grdDocuments is a GridView. A null
                        // view skips the selection.
                        gv = (GridView)grdDocuments.FocusedView;
                        if (gv != null)
                        {
                            int allview = gv.FocusedRowHandle;
                            // The focused row handle is selected in gvDocuments, even when
                            // grdDocuments' focused view is a different view object.
                            gvDocuments.SelectRow(allview);
                        }
                    }

                }

                // Only Insert and InsertAndClose start the upload here. If the worker is already
                // busy, the call returns at once and nothing new is queued, so this batch is not
                // sent in this call.
                if (iCalledFor != (int)UDTypes.Add)
                {
                    while (bgwFileUpload.IsBusy) return;
                    // RunWorkerAsync hands over a reference to the same oDsGrid the grid is bound
                    // to, so the worker reads the rows built here.
                    bgwFileUpload.RunWorkerAsync(oDsGrid);
                }
            }
            catch (Exception oExp)
            {
                // Logging errors are ignored so that the user still sees the message that follows.
                try
                {
                    // The full exception text and its message are logged with the form name before
                    // the user sees the general message.
                    oSysTools.ErrorLog(oExp.ToString(), oExp.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
                // Every failure in the try block shows the same M_2223 message, whatever the
                // cause.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2223"), Utilities.Helper.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The finally block also runs for the early returns inside the try, so oDTools is
                // released on those paths as well.
                oDTools = null;
            }
        }

        /// <summary>
        /// oSysTools is a second name for the same oTools instance, so logging and CompileSQL go
        /// through the object that the other helper calls use.
        /// </summary>
        private Tools oSysTools { get { return oTools; } }

        /// <summary>
        /// Gives the row the properties its personal folder passes on (PROPERTY_COLUMN_NAME = PROPERTY_VALUE).
        /// </summary>
        private void InheritPFDocProps(ref DataRow roDr)
        {
            // Any failure while copying is logged and not rethrown, so the caller continues with
            // whatever properties were applied before the error.
            try
            {
                // With no property set loaded, the row is left exactly as the caller built it.
                if (oDsPFProperties2Inherit == null || oDsPFProperties2Inherit.Tables.Count == 0) return;
                // Rows are applied in table order, so when two rows name the same column the later
                // value wins. For example, FOLDER_TYPE = "A" followed by FOLDER_TYPE = "B" leaves
                // "B".
                foreach (DataRow oProp in oDsPFProperties2Inherit.Tables[0].Rows)
                {
                    // The column name is used as written in the property row. It must match a
                    // column of the target row's table, which the DataTable looks up ignoring
                    // case.
                    string sColumn = oProp["PROPERTY_COLUMN_NAME"].ToString();
                    // Empty names, unknown columns and empty values are skipped. The value is
                    // written as text and converted by the DataRow, so "5" in an int column
                    // becomes 5, and text that will not convert throws and ends the loop.
                    if (sColumn.Length > 0 && roDr.Table.Columns.Contains(sColumn) && oProp["PROPERTY_VALUE"].ToString().Length > 0)
                        roDr[sColumn] = oProp["PROPERTY_VALUE"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The error goes only to the log. Properties already copied remain on the row and
                // later ones are not applied.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }
    }
}
