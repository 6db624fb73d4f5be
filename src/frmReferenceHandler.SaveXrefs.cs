/*
 * Saves the externally referenced files of a document into the store and records how they link to
 * each other, working on the form's oDsXrefs dataset with its FILES and XREFVIEW tables. It first
 * copies circular-reference and REQUIRED flags from XREFVIEW onto FILES. Required references that
 * are not yet stored are then selected, uploaded, saved and written back with their new document
 * ids. Parts are linked to the saved documents, and a parent-child relation is created for each
 * required reference. When the creation mode is 1, stored references checked out by the current
 * user are checked in. Remaining first-level leaf files are passed to default-property creation.
 * The method reads and writes the form fields oDsXrefs, oDsDocDetials, iOrderID, iLevel,
 * bClearXrefPath and oDsWF_Users, and shows every failure in a message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using Shared;

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        /// <summary>
        /// Returns 1 when every stage completes. Other exits return whatever status the last
        /// completed call left in iRetVal: -1 when XREFVIEW cannot be created, or a GetChildFiles
        /// or CheckIn-stage value when those stages stop early.
        /// </summary>
        private int SaveXrefs()
        {
            // oDsCheckin, oDrTemp and oDrFailed are used only to build the status window that
            // lists documents whose save reported a failure.
            DataSet oDsCheckin = new DataSet();
            DataRow oDrTemp = null;
            string sErrMsg = String.Empty;
            DataRow[] oDrFailed;

            // dsProcessData receives the parent-to-child file report that is shown when no
            // document rows can be selected for saving.
            DataSet dsProcessData = new DataSet();
            string sError = string.Empty;
            // iRetVal is overwritten by many calls along the way, so the value returned depends on
            // which exit is taken.
            int iRetVal = -1;
            int iRetCreator = -1;

            try
            {

                // These columns are added before anything assigns to them, because writing to a
                // missing column of a DataRow throws.
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("FILE_ID")) oDsXrefs.Tables["FILES"].Columns.Add("FILE_ID", typeof(int));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("ORDER_ID")) oDsXrefs.Tables["FILES"].Columns.Add("ORDER_ID", typeof(int));
                if (!oDsXrefs.Tables["XREFVIEW"].Columns.Contains("ORDER_ID")) oDsXrefs.Tables["XREFVIEW"].Columns.Add("ORDER_ID", typeof(int));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("CIRCULAR_REF")) oDsXrefs.Tables["FILES"].Columns.Add("CIRCULAR_REF", typeof(int));
                // The circular flags are copied only when the dataset holds more than two tables.
                // Any exception in this block is swallowed, so the save continues without the
                // flags.
                if (oDsXrefs.Tables.Count > 2)
                {
                    if (oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                    {
                        foreach (DataRow oDr2 in oDsXrefs.Tables["XREFVIEW"].Rows)
                        {
                            int ICircularRef = -1;
                            try
                            {
                                // TryParse sets ICircularRef to 0 whenever parsing fails, for
                                // example on DBNull, which ToString turns into "". The initial -1
                                // is therefore always replaced, and only a parsed value of 1 marks
                                // a file.
                                int.TryParse(oDr2["CIRCULAR_REF"].ToString(), out ICircularRef);
                            }
                            catch
                            {
                            }
                            if (ICircularRef == 1)
                            {
                                // Every FILES row with the same file name is flagged, so one
                                // circular reference marks all copies of that file. The name goes
                                // through oTools.CompileSQL before it is quoted into the filter.
                                DataRow[] oDrs = oDsXrefs.Tables["FILES"].Select("FILE_NAME = '" + oTools.CompileSQL(oDr2["FILE_NAME"].ToString()) + "'");
                                foreach (DataRow oDr3 in oDrs)
                                {
                                    oDr3["CIRCULAR_REF"] = 1;
                                }
                            }
                        }

                    }
                }
                // Committing the edits leaves the rows Unchanged before the save logic reads them.
                oDsXrefs.AcceptChanges();
            }
            catch
            {
            }
            // bCheckCirDep records whether any unsaved required file carries a circular reference.
            // This later decides which message is shown when nothing can be selected.
            bool bCheckCirDep = false;
            string sMsg = string.Empty;
            try
            {
                // The wait cursor is reset at the EndofMethod label, which both the normal path
                // and every goto reach.
                Cursor.Current = Cursors.WaitCursor;
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                DataTable oDaFilestoSend = null;
                DataSet oDsSaveXref = null;
                DataSet oDsGetSRTLinks = new DataSet();
                DataSet oDsDidAddedSRTLinks = new DataSet();
                DataSet oDsSelectedFiles = new DataSet();
                DataRow[] oDrGetLinkedFiles = null;
                DataRow[] oDrReferredFiles = null;
                string sContent = "";
                string sSlNos = "";


                // XREFVIEW is built on demand. If building it does not return 1, the method
                // returns -1 immediately.
                if (!oDsXrefs.Tables.Contains("XREFVIEW"))
                {
                    if (!(CreateXrefViewTable(ref oDsXrefs) == 1)) return iRetVal;
                }
                // oStrRequired holds the CHILD_SL_NO strings already marked required, so that a
                // later reference row with REQUIRED 0 cannot clear the flag.
                List<string> oStrRequired = new List<string>();
                foreach (DataRow oDrxrefRow in oDsXrefs.Tables["XREFVIEW"].Rows)
                {

                    // Convert.ToInt32 throws when CHILD_SL_NO is empty or DBNull, and the outer
                    // catch then reports the error.
                    oDrReferredFiles = oDsXrefs.Tables["FILES"].Select("SL_NO =" + Convert.ToInt32(oDrxrefRow["CHILD_SL_NO"].ToString()).ToString());
                    if (oDrReferredFiles.Length > 0)
                    {
                        if (!oStrRequired.Contains(oDrxrefRow["CHILD_SL_NO"].ToString()))
                        {
                            // A child referenced twice, first with REQUIRED 0 and then with 1,
                            // ends up as 1. When the order is reversed, the second row is skipped
                            // because the child is already in the list, so the flag stays 1.
                            oDrReferredFiles[0]["REQUIRED"] = Convert.ToInt32(oDrxrefRow["REQUIRED"].ToString());
                        }
                       
                        if (Convert.ToInt32(oDrxrefRow["REQUIRED"].ToString()) == 1)
                        {
                            oStrRequired.Add(oDrxrefRow["CHILD_SL_NO"].ToString());
                        }
                    }
                    oDsXrefs.Tables["FILES"].AcceptChanges();
                }


                DataSet oDs_Xrefs = null;
                // The filter is applied to a copy so that oDsXrefs's own view is not changed by
                // this step.
                oDs_Xrefs = oDsXrefs.Copy();
               
                // The files to send are the non-root references that are not yet stored
                // (WRENCH_STATUS 0) and are marked required.
                oDs_Xrefs.Tables["XREFVIEW"].DefaultView.RowFilter = "IS_ROOT = 0  AND  WRENCH_STATUS = 0  AND REQUIRED = 1 ";

                oDaFilestoSend = oDs_Xrefs.Tables["XREFVIEW"].DefaultView.ToTable();
                // This is checked before any saving happens, because the flag is needed only when
                // the files cannot be selected for saving.
                if (oDaFilestoSend.Select("CIRCULAR_REF = 1").Length > 0)
                {
                    bCheckCirDep = true;
                }

                // When no unsaved required files exist, control skips straight to the check-in and
                // default-creation stages below.
                if (oDaFilestoSend != null & oDaFilestoSend.Rows.Count > 0)
                {
                    string[] sSql = new string[1];
                    string[] sParam1 = new string[1];


                    // The result of CreateSaveXrefDataset becomes the return value when selection
                    // yields no rows and no circular reference is found.
                    iRetVal = oDocTools.CreateSaveXrefDataset(ref oDsSaveXref, ref sMsg);

                    // SelectFiles fills oDsSaveXref from the unsaved required files. Whether any
                    // document rows result decides between the save branch and the report branch.
                    SelectFiles(oDaFilestoSend, ref oDsSaveXref);


                    // The link data fetched here with -1 is passed unchanged to SaveDoc.
                    oDocTools.Get_Link_Revisionseries_TransmittalNeeded(ref oDsGetSRTLinks, -1);

                    if (oDsSaveXref != null && oDsSaveXref.Tables.Count > 0 && oDsSaveXref.Tables[1].Rows.Count > 0)
                    {
                        DataSet oDsDocuments = new DataSet();
                        // The order matters here. The documents are copied first, the table is
                        // then cleared, and RemoveDuplicateRows refills it from the copy in mode
                        // 1. Clearing before copying would lose the rows.
                        oDsDocuments = oDsSaveXref.Copy();

                        oDsSaveXref.Tables[1].Rows.Clear();

                        RemoveDuplicateRows(oDsDocuments, ref oDsSaveXref, 1, false);

                        DataSet oDsSRTLinksTable = null;
                        DataSet oDsDummyInwardDataSet = new DataSet();
                        List<string> oStrRevSer = new List<string>();

                        if (oDsSaveXref != null && oDsSaveXref.Tables.Count > 0 && oDsSaveXref.Tables[1].Rows.Count > 0)
                        {
                            string filePath = string.Empty;
                            string strFileUrl = string.Empty;
                            int IsEncrypt = -1;
                            float fltPercentage = 1;
                            int iDocTypeId = -1;

                            // One cFileManager is used to upload every document's source file.
                            Nucleus_GateWay.cFileManager FM = new Nucleus_GateWay.cFileManager(ref oTools);

                            // The upload results are written into FILE_URL, SOURCE_FILE_LOCATION
                            // and IS_ENCRYPTED, so these columns must exist before the loop.
                            if(!oDsSaveXref.Tables["Documents"].Columns.Contains("FILE_URL")) oDsSaveXref.Tables["Documents"].Columns.Add("FILE_URL", typeof(string));
                            if (!oDsSaveXref.Tables["Documents"].Columns.Contains("SOURCE_FILE_LOCATION")) oDsSaveXref.Tables["Documents"].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                            if (!oDsSaveXref.Tables["Documents"].Columns.Contains("IS_ENCRYPTED")) oDsSaveXref.Tables["Documents"].Columns.Add("IS_ENCRYPTED", typeof(string));
                            if (oDsSaveXref != null && oDsSaveXref.Tables.Count > 0 && oDsSaveXref.Tables["Documents"].Rows.Count > 0)
                            {
                                for (int i = 0; i < oDsSaveXref.Tables["Documents"].Rows.Count; ++i)
                                {


                                    filePath = oDsSaveXref.Tables["Documents"].Rows[i]["FILE_PATH"].ToString();
                                    // Rows with an empty FILE_PATH are not uploaded and keep no
                                    // URL.
                                    if (filePath != string.Empty)
                                    {
                                        if (FM.UploadFile(filePath, ref strFileUrl, ref IsEncrypt, ref sErrMsg, iDocTypeId) != 1)
                                        {
                                            // A failed upload leaves its error text in COMMENTS,
                                            // which is the column the failure filter after SaveDoc
                                            // inspects.
                                            oDsSaveXref.Tables["Documents"].Rows[i]["COMMENTS"] = sErrMsg;

                                        }
                                        else
                                        {

                                            oDsSaveXref.Tables["Documents"].Rows[i]["FILE_URL"] = strFileUrl;
                                            // FILE_NAME is replaced by the bare file name taken
                                            // from the path. The write-back step below matches
                                            // xref rows on this name.
                                            oDsSaveXref.Tables["Documents"].Rows[i]["FILE_NAME"] = Path.GetFileName(filePath);
                                            oDsSaveXref.Tables["Documents"].Rows[i]["SOURCE_FILE_LOCATION"] = filePath;
                                            oDsSaveXref.Tables["Documents"].Rows[i]["IS_ENCRYPTED"] = 0;
                                        }
                                    }
                                    fltPercentage = fltPercentage + 1;
                                }


                            }
                            // SaveDoc stores every row in the Documents table. Per-row results are
                            // expected in IS_SUCCESS and COMMENTS.
                            iRetVal = oDocTools.SaveDoc(true, ref oDsSaveXref, ref oDsGetSRTLinks, ref oDsWF_Users, ref oDsDidAddedSRTLinks, ref oDsDummyInwardDataSet, ref oStrRevSer, ref sMsg, ref oDsSRTLinksTable);
                            if (oDsSaveXref.Tables["DOCUMENTS"].Columns.Contains("IS_SUCCESS"))
                            {
                                // A row counts as a reportable failure only when it did not
                                // succeed and also carries a non-empty comment.
                                oDrFailed = oDsSaveXref.Tables["DOCUMENTS"].Select("IS_SUCCESS <> 1 AND LEN(COMMENTS) > 0");
                                if (oDrFailed != null && oDrFailed.Length > 0)
                                {
                                    Nucleus_GateWay.cUtilities oUtil = new Nucleus_GateWay.cUtilities(ref oTools);
                                    oUtil.CreateHelpDataSet(ref oDsCheckin, ref sMsg);
                                    int iRetCode = 0;
                                    for (int i = 0; i < oDrFailed.Length; ++i)
                                    {
                                        // Each failure becomes one row in the help dataset,
                                        // holding its process id, document number, a "Failure"
                                        // status and the comment as the error text.
                                        oDrTemp = oDsCheckin.Tables[0].NewRow();
                                        oDrTemp["PROCESS_ID"] = oDrFailed[i]["PROCESS_ID"];
                                        oDrTemp["OBJECT_NAME"] = oDrFailed[i]["DOCUMENT_NO"];
                                        oDrTemp["_PROCESS_STATUS_DESC_"] = "Failure";
                                        oDrTemp["_NUCLEUS_ERROR_MESSAGE_"] = oDrFailed[i]["COMMENTS"];
                                        oDsCheckin.Tables[0].Rows.Add(oDrTemp);
                                    }
                                    oUtil.ShowHelpWindow(oDsCheckin, "Status of document addition", 0, ref iRetCode);
                                }
                            }
                        }


                        try
                        {
                            // The FocusedNodeChanged handler is detached while the reference
                            // tables are rewritten. The finally block re-attaches it, even when a
                            // step throws or jumps to EndofMethod.
                            xtlXrefs.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlXrefs_FocusedNodeChanged);
                            if (oDsSaveXref != null && oDsSaveXref.Tables.Count > 0 && oDsSaveXref.Tables["Documents"].Rows.Count > 0)
                            {
                                DataRow[] oDrFilterRefFiles = null;
                                DataRow[] oDrFilterFiles = null;
                                // PARENT_SL_NO is copied into a new Int32 column. Later that
                                // column replaces the original under the same name, so
                                // PARENT_SL_NO ends up as an Int32 column in last position. The
                                // lookup of "TEST_PARENT" finds "Test_Parent" because
                                // DataColumnCollection falls back to a case-insensitive match.
                                oDsXrefs.Tables["XREFVIEW"].Columns.Add("Test_Parent", Type.GetType("System.Int32"));
                                for (int iCounter = 0; iCounter < oDsXrefs.Tables["XREFVIEW"].Rows.Count; iCounter++)
                                {
                                    oDsXrefs.Tables["XREFVIEW"].Rows[iCounter]["TEST_PARENT"] = oDsXrefs.Tables["XREFVIEW"].Rows[iCounter]["PARENT_SL_NO"];
                                }
                                oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                                foreach (DataRow oRow in oDsSaveXref.Tables["Documents"].Rows)
                                {
                                    // Rows are matched by file name only. Every unsaved reference
                                    // to the same file, for example under two parents, receives
                                    // the same document id.
                                    oDrFilterRefFiles = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" + oTools.CompileSQL(oRow["FILE_NAME"].ToString()) + "' AND WRENCH_STATUS = 0");
                                    if (oDrFilterRefFiles != null && oDrFilterRefFiles.Length > 0)
                                    {
                                        foreach (DataRow oDr in oDrFilterRefFiles)
                                        {
                                            oDr["WRENCH_STATUS"] = 1;
                                            oDr["IDOC_ID"] = oRow["IDOC_ID"];
                                            // PROJECT_ID of the saved document is stored as
                                            // ORDER_ID on the reference.
                                            oDr["ORDER_ID"] = oRow["PROJECT_ID"];
                                        }
                                        oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                                    }

                                    // FILES rows also receive the document number, description and
                                    // file id, so the grid shows the saved document's properties.
                                    oDrFilterFiles = oDsXrefs.Tables["FILES"].Select("FILE_NAME = '" + oTools.CompileSQL(oRow["FILE_NAME"].ToString()) + "' AND WRENCH_STATUS = 0");
                                    if (oDrFilterFiles.Length > 0)
                                    {
                                        foreach (DataRow oDr in oDrFilterFiles)
                                        {
                                            oDr["WRENCH_STATUS"] = 1;
                                            oDr["DOC_NO"] = oRow["DOCUMENT_NO"];
                                            oDr["DOC_DESC"] = oRow["DOCUMENT_DESC"];
                                            oDr["IDOC_ID"] = oRow["IDOC_ID"];
                                            oDr["FILE_ID"] = oRow["FILE_ID"];
                                            oDr["ORDER_ID"] = oRow["PROJECT_ID"];

                                        }
                                        oDsXrefs.Tables["FILES"].AcceptChanges();
                                    }
                                }

                                DataRow[] oDrReferFile = null;
                                DataRow[] oDrXrefFiles = null;
                                DataRow[] oDrfilteredFiles = null;

                                //in the very first time xrefs will call from this.Addon, at that time there is no orderid so that it wont enter below loop. In that case we are adding orderid from here. (03/09/15)
                                if (iOrderID > 0)
                                {
                                    // in SaveXref assigns order id if its saving from an order. This section of code is for attachment save. if we are saving a file from an order, all the file referred by this file should be assigned with orderid. 
                                    oDrfilteredFiles = oDsSaveXref.Tables["Documents"].Select("PROJECT_ID = " + iOrderID.ToString());
                                    // Example: with three saved documents that all have PROJECT_ID
                                    // equal to iOrderID, three rows match, and the order id is
                                    // stamped onto the references. If one document has another
                                    // project, the counts are 2 and 3 and nothing is stamped.
                                    if (oDsSaveXref.Tables["Documents"].Rows.Count == oDrfilteredFiles.Length)
                                    {
                                        // ISNULL(ORDER_ID,0) = 0 catches both null and zero order
                                        // ids. In FILES, only rows that already carry an ORDER_NO
                                        // are included.
                                        oDrReferFile = oDsXrefs.Tables["FILES"].Select("ORDER_NO IS NOT NULL AND IS_ROOT = 0 AND ISNULL(ORDER_ID,0) = 0 AND WRENCH_STATUS = 1");
                                        oDrXrefFiles = oDsXrefs.Tables["XREFVIEW"].Select("IS_ROOT = 0 AND ISNULL(ORDER_ID,0) = 0 AND WRENCH_STATUS = 1");
                                        foreach (DataRow dr in oDrReferFile)
                                        {
                                            dr["ORDER_ID"] = iOrderID; ;
                                        }
                                        foreach (DataRow dr in oDrXrefFiles)
                                        {
                                            dr["ORDER_ID"] = iOrderID; ;
                                        }
                                    }
                                }

                                // Every FILES row is marked stored and takes the workflow team of
                                // the first XREFVIEW row. That row exists because the files to
                                // send were drawn from XREFVIEW.
                                foreach (DataRow oRow in oDsXrefs.Tables["FILES"].Rows)
                                {
                                    oRow["WRENCH_STATUS"] = 1;
                                    oRow["WF_TEAM_ID"] = oDsXrefs.Tables["XREFVIEW"].Rows[0]["WF_TEAM_ID"];
                                    oRow["WF_TEAM_NAME"] = oDsXrefs.Tables["XREFVIEW"].Rows[0]["WF_TEAM_NAME"];
                                }
                                oDsXrefs.AcceptChanges();
                                oDsXrefs.Tables["XREFVIEW"].Columns.Remove("PARENT_SL_NO");
                                oDsXrefs.Tables["XREFVIEW"].Columns["TEST_PARENT"].ColumnName = "PARENT_SL_NO";
                                oDsXrefs.AcceptChanges();
                                // The copy carries a PART_ID filter on its view, and
                                // RemoveDuplicateRows in mode 2 fills an empty schema clone with
                                // the rows used for part links.
                                DataSet oDs_Xrefs1 = oDsXrefs.Copy();

                                oDs_Xrefs1.Tables["XREFVIEW"].DefaultView.RowFilter = "PART_ID IS NOT NULL";
                                DataSet oDsXMLData = oDsXrefs.Clone();
                                RemoveDuplicateRows(oDs_Xrefs1, ref oDsXMLData, 2, false);


                                if (oDsXMLData != null && oDsXMLData.Tables.Count > 0 && oDsXMLData.Tables["XREFVIEW"].Rows.Count > 0)
                                {
                                    int iPartId = -1;
                                    sSql = new string[2];
                                    foreach (DataRow oDr in oDsXMLData.Tables["XREFVIEW"].Rows)
                                    {
                                        // Root rows are skipped, so only referenced documents are
                                        // linked to parts.
                                        if (Convert.ToInt32(oDr["IS_ROOT"].ToString()) != 1)
                                        {
                                            // A PART_ID that does not parse leaves iPartId at 0,
                                            // so that row is skipped.
                                            int.TryParse(oDr["PART_ID"].ToString(), out iPartId);
                                            if (iPartId > 0)
                                            {
                                                // The ids and revision are converted to int and
                                                // back, so only digits enter the statement. An empty
                                                // IDOC_ID or REVISION_NO makes Convert.ToInt32
                                                // throw.
                                                sSql[0] = "INSERT INTO PART_DOCUMENTS (IDOC_ID,PART_ID,LINK_TYPE,LINKED_REFERED_DESC,DOC_REVNO) VALUES(" + Convert.ToInt32(oDr["IDOC_ID"].ToString()).ToString() + "," + iPartId.ToString() + ",0,''," + Convert.ToInt32(oDr["REVISION_NO"].ToString()).ToString() + ")";
                                                // Each link row is inserted by its own call. iRetVal
                                                // is overwritten again by later stages.
                                                iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref sParam1, ref sMsg);
                                            }
                                        }
                                    }

                                }
                            }

                    DataTable oDtDistinctValues = new DataTable();
                    // These clones have the schema of oDsXrefs but no rows. They act as per-file
                    // scratch tables for the traversal below. oDsDocCreationDataset is a full copy
                    // of the creation parameters, which are then overwritten for each parent.
                    DataSet oDsXrefClone = oDsXrefs.Clone();
                    DataSet oDsDocCheckInDataset = oDsXrefs.Clone();
                    DataSet oDsDataRetrieval = oDsXrefs.Clone();
                   
                     DataSet oDsDocCreationDataset = oDsDocDetials.Copy();
         
                            // This filter is set on oDsXrefs's own view. It selects every required
                            // non-root reference, including those just saved.
                            oDsXrefs.Tables["XREFVIEW"].DefaultView.RowFilter = " IS_ROOT = 0 AND REQUIRED = 1 ";

                    oDtDistinctValues = oDsXrefs.Tables["XREFVIEW"].DefaultView.ToTable();
                            if (oDtDistinctValues != null && oDtDistinctValues.Rows.Count > 0)
                    {



                        // IS_TRAVERSED and PARENT_FILE are added to both traversal tables.
                        // PARENT_SL_NO and CHILD_SL_NO are added to oDsDataRetrieval's FILES
                        // table, because ImportRow keeps only the values of columns that exist in
                        // the target table.
                        oDsDocCheckInDataset.Tables["XREFVIEW"].Columns.Add("IS_TRAVERSED", typeof(int));
                        oDsXrefClone.Tables["XREFVIEW"].Columns.Add("IS_TRAVERSED", typeof(int));
                        oDsDocCheckInDataset.Tables["XREFVIEW"].Columns.Add("PARENT_FILE", typeof(string));
                        oDsXrefClone.Tables["XREFVIEW"].Columns.Add("PARENT_FILE", typeof(string));
                        oDsDataRetrieval.Tables["FILES"].Columns.Add("PARENT_SL_NO", typeof(string));
                        oDsDataRetrieval.Tables["FILES"].Columns.Add("CHILD_SL_NO", typeof(string));

                        

                        foreach (DataRow oDr in oDtDistinctValues.Rows)
                        {
                            // iLevel is a form field and is reset to 1 before each traversal
                            // starts.
                            iLevel = 1;

                            // The per-iteration tables are cleared at the end of the loop, so the
                            // imported row is always Rows[0]. It is then marked as an untraversed
                            // root.
                            oDsXrefClone.Tables["XREFVIEW"].ImportRow(oDr);

                            oDsXrefClone.Tables["XREFVIEW"].Rows[0]["IS_TRAVERSED"] = 0;
                            oDsXrefClone.Tables["XREFVIEW"].Rows[0]["IS_FIRST_LEVEL"] = 0;
                            oDsXrefClone.Tables["XREFVIEW"].Rows[0]["IS_ROOT"] = 1;
                            oDsXrefClone.AcceptChanges();

                            // A GetChildFiles result of 1 or 0 lets the loop continue. Any other
                            // value ends the method and becomes the return value.
                            iRetVal = GetChildFiles(oDsXrefClone, ref oDsDocCheckInDataset);
                            if (iRetVal != 1 && iRetVal != 0)
                            {
                                goto EndofMethod;
                            }

                            // Rows[0] is treated as the parent. More than one row means at least
                            // one child came back, and only then is a relation created.
                            if (oDsDocCheckInDataset != null && oDsDocCheckInDataset.Tables.Count > 0 && oDsDocCheckInDataset.Tables["XREFVIEW"].Rows.Count > 1)
                            {
                                foreach (DataRow oDr1 in oDsDocCheckInDataset.Tables["XREFVIEW"].Rows)
                                {
                                    // Each collected row is marked stored before it is imported as
                                    // a FILES row for the relation call.
                                    oDr1["WRENCH_STATUS"] = 1;
                                    oDsDataRetrieval.Tables["FILES"].ImportRow(oDr1);
                                    oDsDataRetrieval.AcceptChanges();
                                }
                                if (oDsDocCreationDataset != null && oDsDocCreationDataset.Tables.Count > 0 && oDsDocCreationDataset.Tables[0].Rows.Count > 0)
                                {
                                    // SOURCE_DATA row 0 is refilled with the parent's document id,
                                    // path, key, number, description and sheet size before each
                                    // relation call.
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["IDOC_ID"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["FILE_PATH"];

                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["GENO_KEY"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["DOC_NO"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["DOC_NO"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["DOC_DESC"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["DOC_DESC"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["SHEET_SIZE"];
                                    // MAIN_IDOC_ID is set only in creation mode 1, as read from
                                    // the original oDsDocDetials.
                                    if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                                    {
                                        oDsDocCreationDataset.Tables["CREATION_DATA"].Rows[0]["MAIN_IDOC_ID"] = oDsDocCheckInDataset.Tables["XREFVIEW"].Rows[0]["IDOC_ID"];
                                    }
                                    oDsDocCreationDataset.AcceptChanges();
                                }
                                // If the relation call fails, its message is thrown. The outer
                                // catch shows it and ends the method.
                                if (!(oDocTools.CreateXRef_Relation(ref oDsDocCreationDataset, ref oDsDataRetrieval, bClearXrefPath, ref sMsg) == 1))
                                {
                                    throw new Exception(sMsg);
                                }
                                // The retrieval rows are cleared so that each parent's relation is
                                // built only from its own children.
                                oDsDataRetrieval.Clear();
                            }
                            oDsXrefClone.Tables["XREFVIEW"].Rows.Clear();
                            oDsDocCheckInDataset.Tables["XREFVIEW"].Rows.Clear();

                        }
                    }
                        }
                        finally
                        {
                            // This runs on every exit from the try block, including the goto jumps
                            // out of it.
                            xtlXrefs.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlXrefs_FocusedNodeChanged);
                        }
                      
                         
                    }
                    else
                    {

                        // The table produced by ToTable belongs to no DataSet, so it can be added
                        // here.
                        oDsSelectedFiles.Tables.Add(oDaFilestoSend);

                        oDsSelectedFiles.AcceptChanges();

                        // The report table has one row per parent-child pair.
                        dsProcessData.Tables.Add();
                        dsProcessData.Tables[0].Columns.Add("PARENT_FILE", typeof(string));
                        dsProcessData.Tables[0].Columns.Add("CHILD_FILE", typeof(string));
                        dsProcessData.Tables[0].Columns.Add("CHILD_FILE_PATH", typeof(string));

                        dsProcessData.AcceptChanges();
                        DataRow oDatRow = null;
                        DataRow[] oDrChildFilePath = null;



                        foreach (DataRow oDr in oDsSelectedFiles.Tables[0].Rows)
                        {
                            // GENEALOGY supplies the links. Each unsaved file is matched by its
                            // SL_NO as the parent.
                            oDrGetLinkedFiles = oDsXrefs.Tables["GENEALOGY"].Select("PARENT_SL_NO = " + Convert.ToInt32(oDr["SL_NO"].ToString()).ToString());
                            if (oDrGetLinkedFiles.Length > 0)
                            {
                                foreach(DataRow oDr1 in oDrGetLinkedFiles) { 
                                  oDatRow = dsProcessData.Tables[0].NewRow();
                                    oDatRow["PARENT_FILE"] = oDr["FILE_NAME"].ToString();
                                    // The child's name and path are looked up by SL_NO in the
                                    // first table of oDsXrefs. When no row matches, the pair row
                                    // is still added with only the parent filled in.
                                    oDrChildFilePath = oDsXrefs.Tables[0].Select("SL_NO = " + Convert.ToInt32(oDr1["CHILD_SL_NO"].ToString()).ToString());
                                    if (oDrChildFilePath.Length > 0)
                                    {
                                        oDatRow["CHILD_FILE"] = oDrChildFilePath[0]["FILE_NAME"].ToString();
                                        oDatRow["CHILD_FILE_PATH"] = oDrChildFilePath[0]["FILE_PATH"].ToString();
                                    }
                                    dsProcessData.Tables[0].Rows.Add(oDatRow);
                                    dsProcessData.AcceptChanges();
                                }
                            }
                        }


                        // The columns are renamed to bracketed display headers for the help grid.
                        dsProcessData.Tables[0].Columns["PARENT_FILE"].ColumnName = "[External Link File]";
                        dsProcessData.Tables[0].Columns["CHILD_FILE"].ColumnName = "[Connected Link File]";
                        dsProcessData.Tables[0].Columns["CHILD_FILE_PATH"].ColumnName = "[Full File Name]";
                        dsProcessData.AcceptChanges();
                        // When a circular reference was found, an informational message is shown
                        // and the method returns 1.
                        if (bCheckCirDep)
                        {
                            string sMessage = "Some of the externally referred documents are having circular reference and not yet saved in WRENCH.";
                            iRetVal = 1;
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            string sMessage = "Some of the externally referred documents which are not yet saved in WRENCH got further external reference, and you cannot save the document.  Please try to save the new externally referred document first.";
                            // Otherwise the user is asked a Yes/No question whose default is No.
                            // Only Yes opens the grid of parent-child pairs.
                            if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid("List of documents, those are not saved and having further external links are given below. 'External Link file' represents the non-saved external links and 'Connect Link file' is the second level external link files.", dsProcessData, "[External Link FilE]");
                                oFrmHelpGrid.ShowDialog();
                            }
                        }

                        // This branch always ends the method here, skipping the check-in and
                        // default-creation stages.
                        goto EndofMethod;
                    }

                }
                //save interdependent files listed to attach and save
                int iRootId = -1;

                // Check-in runs only in creation mode 1. An exception is thrown, and then caught,
                // when FILES has no row with IS_ROOT '1'.
                if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                {
                    int.TryParse(oDsXrefs.Tables["FILES"].Select("IS_ROOT = '1'")[0]["IDOC_ID"].ToString(), out iRootId);
                    // References are selected in two cases. The first is a stored, non-root
                    // reference checked out by the current login and flagged CHECK_IN. The second
                    // is a stored, non-root reference flagged REPLACE.
                    DataRow[] oDrCheckIn = oDsXrefs.Tables["XREFVIEW"].Select("(COUT_BY =  '" + oTools.CompileSQL(oTools.LoginName) + "' AND CHECK_IN = 1 AND WRENCH_STATUS = 1 AND IS_ROOT = 0 ) OR (REPLACE=1 AND WRENCH_STATUS = 1 AND IS_ROOT = 0 ) ");
                    if (oDrCheckIn.Length > 0) // if (filtered data is not null)
                    {

                        DataSet oDsGetVersionHistory = new DataSet();
                        sMsg = String.Empty;
                        int iDocumentIDforCheckIn = 0;
                        foreach (DataRow oDrCheckInRow in oDrCheckIn)
                        {
                            int.TryParse(oDrCheckInRow["IDOC_ID"].ToString(), out iDocumentIDforCheckIn);

                            // The current document details are fetched by IDOC_ID. If no row comes
                            // back, that reference is skipped without a message.
                            oDocTools.Get_DocumentDetails(iDocumentIDforCheckIn, ref oDsGetVersionHistory, ref sMsg);
                            if (oDsGetVersionHistory != null && oDsGetVersionHistory.Tables.Count > 0 && oDsGetVersionHistory.Tables[0].Rows.Count > 0)
                            {

                                // The columns that CheckIn reads and writes are added if missing.
                                // Every version row is then selected (ICHK 1) with
                                // KEEP_CHECKED_OUT 0.
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("ICHK")) oDsGetVersionHistory.Tables[0].Columns.Add(new DataColumn("ICHK", typeof(int)));
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("KEEP_CHECKED_OUT")) oDsGetVersionHistory.Tables[0].Columns.Add(new DataColumn("KEEP_CHECKED_OUT", typeof(int)));
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("CAN_CHECKIN")) oDsGetVersionHistory.Tables[0].Columns.Add(new DataColumn("CAN_CHECKIN", typeof(int)));
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("REASON")) oDsGetVersionHistory.Tables[0].Columns.Add(new DataColumn("REASON", typeof(string)));                                
                               
                                foreach (DataRow oDr in oDsGetVersionHistory.Tables[0].Rows)
                                {
                                    oDr["ICHK"] = 1;
                                    oDr["KEEP_CHECKED_OUT"] = 0;

                                }

                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("CHCKIN_SELECT")) oDsGetVersionHistory.Tables[0].Columns.Add("CHCKIN_SELECT", typeof(int));
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("LINK_TYPE")) oDsGetVersionHistory.Tables[0].Columns.Add("LINK_TYPE", typeof(string));
                                if (!oDsGetVersionHistory.Tables[0].Columns.Contains("TASK_NAME")) oDsGetVersionHistory.Tables[0].Columns.Add("TASK_NAME", typeof(string));

                                
                                sContent = null;
                                //Update the data table with name and mc id
                                sContent = oTools.CompileSQL(oTools.LoginName);
                                // sSlNos holds the machine name, which is recorded as COUT_MCID.
                                sSlNos = System.Windows.Forms.SystemInformation.ComputerName;

                                try
                                {
                                    // The date comes from oTools.GetDate. When that call fails or
                                    // throws, the local time is used instead. The result is
                                    // reformatted with the en-US culture as a 24-hour
                                    // year/month/day hour:minute string.
                                    iRetVal = oTools.GetDate(ref sError, ref sMsg);
                                    if (!(iRetVal == 1))
                                    {
                                        sError = System.DateTime.Now.ToString();

                                    }
                                }
                                catch
                                {
                                    sError = System.DateTime.Now.ToString();
                                }
                                sError = Convert.ToDateTime(sError).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                // Every version row is stamped with the checkout time, user,
                                // machine and the reference's file path before check-in.
                                foreach (DataRow dr in oDsGetVersionHistory.Tables[0].Rows)
                                {
                                    dr["COUT_ON"] = sError;
                                    dr["COUT_BY"] = oTools.CompileSQL(sContent);
                                    dr["COUT_MCID"] = oTools.CompileSQL(sSlNos);
                                    dr["COUT_PATH"] = oDrCheckInRow["FILE_PATH"].ToString();

                                }
                                oDsGetVersionHistory.AcceptChanges();
                                bool bKeepChecked = true;
                                // CheckIn is called with keep-checked set to true.
                                if (oDocTools.CheckIn(ref oDsGetVersionHistory, ref sMsg, bKeepChecked) == 1)
                                {
                                    // The internal revision number returned by CheckIn is stored
                                    // on the reference row. The part-link step reads REVISION_NO
                                    // in the same way.
                                    oDrCheckInRow["REVISION_NO"] = oDsGetVersionHistory.Tables[0].Rows[0]["INT_REV_NO"];
                                    oDsXrefs.AcceptChanges();
                                    // Even when CheckIn succeeds, CAN_CHECKIN other than 1 stops
                                    // the method. The row's REASON is shown if present, otherwise
                                    // message M_1182 from the message manager.
                                    if ((int)oDsGetVersionHistory.Tables[0].Rows[0]["CAN_CHECKIN"] != 1)
                                    {
                                        if (oDsGetVersionHistory.Tables[0].Rows[0]["REASON"].ToString() != String.Empty)
                                        {
                                            MessageBox.Show(oDsGetVersionHistory.Tables[0].Rows[0]["REASON"].ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1182"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        goto EndofMethod;
                                    }
                                }
                                else
                                {
                                    // A failed CheckIn shows its message and ends the method with
                                    // the status GetDate left.
                                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    goto EndofMethod;
                                }
                            }
                        }

                        // The same per-file traversal is repeated for the references just checked
                        // in. Its relation table also carries a CHECK_IN column.
                        DataSet oDsCreationDataset = oDsXrefs.Clone();
                        DataSet oDsCheckInDataset = oDsXrefs.Clone();
                        DataSet oDsCheckInDataset1 = oDsXrefs.Clone();
                        DataSet oDsDocCreationDataset = oDsDocDetials.Copy();
                        oDsCheckInDataset.Tables["XREFVIEW"].Columns.Add("IS_TRAVERSED", typeof(int));
                        oDsCreationDataset.Tables["XREFVIEW"].Columns.Add("IS_TRAVERSED", typeof(int));
                        oDsCheckInDataset.Tables["XREFVIEW"].Columns.Add("PARENT_FILE", typeof(string));
                        oDsCreationDataset.Tables["XREFVIEW"].Columns.Add("PARENT_FILE", typeof(string));
                        oDsCheckInDataset1.Tables["FILES"].Columns.Add("PARENT_SL_NO", typeof(string));
                        oDsCheckInDataset1.Tables["FILES"].Columns.Add("CHILD_SL_NO", typeof(string));
                        oDsCheckInDataset1.Tables["FILES"].Columns.Add("CHECK_IN", typeof(int));

                        foreach (DataRow oDr in oDrCheckIn)
                        {
                            iLevel = 1;

                            oDsCreationDataset.Tables["XREFVIEW"].ImportRow(oDr);

                            oDsCreationDataset.Tables["XREFVIEW"].Rows[0]["IS_TRAVERSED"] = 0;
                            oDsCreationDataset.Tables["XREFVIEW"].Rows[0]["IS_FIRST_LEVEL"] = 0;
                            oDsCreationDataset.Tables["XREFVIEW"].Rows[0]["IS_ROOT"] = 1;
                            oDsCreationDataset.AcceptChanges();

                            // The same rule applies as in the earlier traversal: 1 or 0 continues,
                            // and any other value ends the method.
                            iRetVal = GetChildFiles(oDsCreationDataset, ref oDsCheckInDataset);

                            if (iRetVal != 1 && iRetVal != 0)
                            {
                                goto EndofMethod;
                            }

                            if (oDsCheckInDataset != null && oDsCheckInDataset.Tables.Count > 0 && oDsCheckInDataset.Tables["XREFVIEW"].Rows.Count > 1)
                            {
                                foreach (DataRow oDr1 in oDsCheckInDataset.Tables["XREFVIEW"].Rows)
                                {
                                    oDr1["WRENCH_STATUS"] = 1;
                                    oDsCheckInDataset1.Tables["FILES"].ImportRow(oDr1);
                                    oDsCheckInDataset1.AcceptChanges();
                                }
                                if (oDsDocCreationDataset != null && oDsDocCreationDataset.Tables.Count > 0 && oDsDocCreationDataset.Tables[0].Rows.Count > 0)
                                {
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["IDOC_ID"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["FILE_PATH"];

                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["GENO_KEY"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["DOC_NO"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["DOC_NO"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["DOC_DESC"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["DOC_DESC"];
                                    oDsDocCreationDataset.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["SHEET_SIZE"];
                                    if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                                    {
                                        oDsDocCreationDataset.Tables["CREATION_DATA"].Rows[0]["MAIN_IDOC_ID"] = oDsCheckInDataset.Tables["XREFVIEW"].Rows[0]["IDOC_ID"];
                                    }
                                    oDsDocCreationDataset.AcceptChanges();
                                }
                                // The relations for checked-in files are created with the same
                                // bClearXrefPath setting as for new files.
                                if (!(oDocTools.CreateXRef_Relation(ref oDsDocCreationDataset, ref oDsCheckInDataset1, bClearXrefPath, ref sMsg) == 1))
                                {
                                    throw new Exception(sMsg);
                                }
                                oDsCheckInDataset1.Clear();
                            }
                            // The scratch tables are emptied so that the next checked-in reference
                            // imports into Rows[0].
                            oDsCreationDataset.Tables["XREFVIEW"].Rows.Clear();
                            oDsCheckInDataset.Tables["XREFVIEW"].Rows.Clear();

                        }
                    }
                }

                // What remains are unsaved required first-level references with no children. These
                // are left to SaveXrefsWithDefaults.
                oDrGetLinkedFiles = oDsXrefs.Tables["FILES"].Select("IS_ROOT = 0 AND IS_FIRST_LEVEL = 1 AND  WRENCH_STATUS = 0 AND HAS_CHILD = 0 AND REQUIRED = 1");
                if (oDrGetLinkedFiles.Length > 0)
                {
                    iRetCreator = oDocTools.SaveXrefsWithDefaults(oDsDocDetials, oDsXrefs, ref sMsg);
                    // Example: a return of 2 with an empty sMsg throws the fixed guidance text,
                    // and with a non-empty sMsg it throws sMsg instead. Any value other than 1 or
                    // 2 also throws the guidance text.
                    if (iRetCreator == 2)
                    {
                        if (sMsg.Length > 0)
                        {
                            throw new Exception(sMsg);
                        }
                        else
                        {
                            throw new Exception("Component files those are not saved in WRENCH are linked to the assembly file you selected to save. Please save the linked files first." + Environment.NewLine + Environment.NewLine + "WRENCH can automatically add these files by assigning default properties, but the defaut properties are not yet created. An administrative user can create default properties by selecting the Configuration Wizard --> Control Pannel --> Document --> Configure default properties for linked components.");
                        }
                    }
                    else if (iRetCreator != 1)
                    {
                        throw new Exception("Component files those are not saved in WRENCH are linked to the assembly file you selected to save. Please save the linked files first." + Environment.NewLine + Environment.NewLine + "WRENCH can automatically add these files by assigning default properties, but the defaut properties are not yet created. An administrative user can create default properties by selecting the Configuration Wizard --> Control Pannel --> Document --> Configure default properties for linked components.");
                    }
                }
                // 1 is reached only when no stage threw or jumped to EndofMethod.
                iRetVal = 1;

            }
            catch (Exception ex)
            {
                // The progress bar is hidden while the message box is open. ShowProgressBar ends
                // true whatever its value was before.
                if (oTools.ShowProgressBar) oTools.ShowProgressBar = false;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (!oTools.ShowProgressBar) oTools.ShowProgressBar = true;
                try
                {
                    // A failure to write the error log is ignored, so the method still returns.
                    // iRetVal is not reset here, so the caller receives whatever status the last
                    // completed step left.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        // Every goto lands here, so the cursor is always restored before the status is returned.
        EndofMethod:
            Cursor.Current = Cursors.Default;
            return iRetVal;

        }
    }
}
