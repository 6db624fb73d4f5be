/*
 * Shows the PDF comment files attached to one document and lets the user tick which of them to
 * merge onto the document's main PDF. FillGrid fills oDsConsFiles with two tables: table 0 holds
 * the candidate comment files and is bound to the grid, and table 1 holds the main-file row.
 * Nearly every other method reads FILE_ID, names and revision labels from those two tables, so
 * FillGrid must have run first; it runs on Load and again when "Show all revisions" changes. View
 * and Attach send the main file and the ticked files to a gateway consolidation service. View also
 * opens the merged PDF and keeps its path in sConsolidatedFile for the later attach steps. The
 * pdftron-based methods do the merge locally instead: they extract annotations as XFDF, edit them
 * as a DataSet (rewriting authors or dropping rejected comments), and merge the result back into a
 * copy of the main file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Shared;
using Nucleus_GateWay;
using WSecurity;      
using Utilities;
using FileManager;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.Data;
using WMsg;
using DevExpress.XtraEditors;
namespace Document
{
    public partial class frmConsolidatedComment : System.Windows.Forms.Form
    {

        #region Variable Decleration
        /// <summary>
        /// Shared tools instance handed in by the constructor. It provides the database calls
        /// (GetData and ExecuteSQL against oTools.Native), the login and user names, the
        /// application path, message lookup and error logging.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Id of the document whose comments are consolidated. It is set through DocID before the
        /// form loads, or overwritten by the CommentRejectionServer and CommentRejection overloads
        /// that take an id. While it is zero, Load hides the View button.
        /// </summary>
        private int iDocId = 0;
        /// <summary>
        /// Internal revision that the second FillGrid query uses to pick the main file;
        /// ConsCommentsInPdfServer also writes it into the request row. AddComment declares a local
        /// with the same name, so inside that method this field is not the one read.
        /// </summary>
        public int iDocRevNo = 0;
        /// <summary>
        /// Write-only entry point for the document id; nothing on the form reads it back through
        /// the property.
        /// </summary>
        public int DocID
        {
            set
            {
                iDocId = value;
            }
        }
        /// <summary>
        /// Write-only property that stores a caller-supplied DataSet in oDsConsComent.
        /// </summary>
        public System.Data.DataSet ConsComent
        {
            set
            {
                oDsConsComent = value;
            }
        }
        private System.Data.DataSet oDsConsComent = new DataSet();
        /// <summary>
        /// Filled by FillGrid. Table 0 is the grid's data source, and its ICHK column holds "1" or
        /// "0" for each tick. Table 1 holds the main-file row or rows. Several methods index
        /// Tables[1] directly after checking only Tables.Count &gt; 0, so they expect both result
        /// sets to be present.
        /// </summary>
        private System.Data.DataSet oDsConsFiles = new DataSet();
        public System.Data.DataSet oDsReturn = new DataSet();
        /// <summary>
        /// Path of the consolidated PDF that the last successful View downloaded. btnAttach_Click
        /// takes it and clears it, and btnAttachReviewedFile_Click and CommentRejection() need it
        /// to be non-empty. The button handlers declare locals with the same name, so only
        /// this.-qualified accesses reach the field.
        /// </summary>
        private String sConsolidatedFile = string.Empty;
        #endregion
        #region Constructors
        /// <summary>
        /// The tools object must be stored before Load fires, because FillGrid uses it straight
        /// away.
        /// </summary>
        public frmConsolidatedComment(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion
        #region Events
        #region Button events
        /// <summary>
        /// Closing is the only action; the empty catch keeps a close-time exception from reaching
        /// the user.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }
        /// <summary>
        /// View handler. It reads the document's current version, checks View permission, has the
        /// service build a preview PDF, opens it, and records its path against the current login in
        /// DOCUMENT_REVIEW_COMMENTING.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sConsolidatedFile = string.Empty;
            string[] saValues = new string[1];
            string sErr = string.Empty;
            string[] saVal = new string[1];
            string sMachineIp = string.Empty;
            string sMachinename = string.Empty;
            System.Data.DataSet ds = new DataSet();
            int iRef = -1;
            int iDocVersionNo = 0;
            try
            {

                // Reads the document's current VERSION_NO so it can be stored with the review row
                // written below. If no row comes back, iDocVersionNo stays 0.
                saValues[0] = "*,SELECT VERSION_NO FROM     DOC_INFO  WHERE   IDOC_ID =" + iDocId.ToString();
                iRef = oTools.GetData(oTools.Native, saValues, ref ds, ref sErr);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                { iDocVersionNo = oTools.ConvertToInt(ds.Tables[0].Rows[0]["VERSION_NO"].ToString()); }

                // The consolidation runs only when the current login has View access to this
                // document. Otherwise the security message in sErr is thrown and shown by the
                // outer catch.
                CSecurity PSecurity = new CSecurity(ref oTools);
                if (PSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocId,
             oTools.LoginName, CSecurity.SecurityAccess.View,
              ref sErr))
                {              
                       // CommentGenerationByPDFTronService catches its own exceptions and reports
                       // them only through sErr, so this non-empty check is what turns a service
                       // failure into an exception here.
                       CommentGenerationByPDFTronService(NucleusEnumerators.Document.ConsolidationPurpose.Preview, ref sConsolidatedFile, ref sErr);
                       if (sErr != string.Empty)
                       {
                           throw new Exception(sErr);
                       }
                       if (sConsolidatedFile != string.Empty)
                       {
                           // Keeping the path in the field is what later lets Attach and Attach
                           // Reviewed File work on the same file. The local of the same name would
                           // otherwise be lost when the handler returns.
                           this.sConsolidatedFile = sConsolidatedFile;
                           // Hands the downloaded PDF path to Process.Start so the file opens
                           // outside the application.
                           System.Diagnostics.Process p = new System.Diagnostics.Process();
                           p.StartInfo.FileName = sConsolidatedFile;
                           p.Start();
                       }
                }
                else
                    throw new Exception(sErr);

                // Machine name and IP are optional extras. A failed lookup or an exception blanks
                // them and does not stop the handler. The IP, not the name, is what ends up in the
                // MACHINE_NAME column below.
                try
                {
                    if (oTools.GetMachineNameAndIp(ref sMachinename, ref sMachineIp, ref sErr) != (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                    {
                        sMachinename = "";
                        sMachineIp = "";
                    }


                }
                catch
                { }
                // The review row is written only when the downloaded file really exists. The
                // DELETE runs before the INSERT in the same batch, so each login and document
                // keeps a single row pointing at its latest preview. Text values go through
                // oTools.CompileSQL before being placed in quotes.
                if (System.IO.File.Exists(sConsolidatedFile))
                {
                     saValues[0] = "DELETE FROM DOCUMENT_REVIEW_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocId.ToString() + " " +
                                "INSERT INTO DOCUMENT_REVIEW_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO)  VALUES(  N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + oTools.CompileSQL(sConsolidatedFile) + "'," + iDocId.ToString() + ", N'" + oTools.CompileSQL(sMachineIp) + "'," + iDocVersionNo.ToString() + "  )";

                                iRef = oTools.ExecuteSQL(oTools.Native, saValues, ref saVal, ref sErr);
                }
            }
            catch
            {
                // Any exception ends here and shows whatever sErr holds at that moment. When sErr
                // is empty, the message box is empty too.
                MessageBox.Show(sErr , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message
            }
        }
        /// <summary>
        /// Order matters: FillGrid binds the grid and sets the button states first. Only then is
        /// View hidden for a zero document id, and the Content column is taken off screen with
        /// VisibleIndex -1. Errors are swallowed, so the form still opens with an empty grid.
        /// </summary>
        private void frmConsolidatedComment_Load(object sender, EventArgs e)
        {

            try
            {
                FillGrid();
                if (iDocId == 0)
                    this.btnOK.Visible = false;
                gcContent.VisibleIndex = -1;
            }
            catch
            {
            }
        }
        #region Methods
        #region FillGrid()
        /// <summary>
        /// Runs both queries into oDsConsFiles, settles table 1 down to a single main-file row
        /// (asking the user when there are several), then binds table 0 to the grid. Every
        /// exception is swallowed, so a failed load leaves the grid as it was.
        /// </summary>
        private void FillGrid()
        {
            try
            {

                string[] saValues = new string[2];
                string sError = string.Empty;
                // When an earlier fill already left exactly one main-file row, a copy is kept. A
                // refill, for example after toggling Show all revisions, then reuses that choice
                // and does not ask the user again.
                DataTable dtDuplicateFile= new DataTable();



                    if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 1 && oDsConsFiles.Tables[1].Rows.Count == 1)
                    {
                        dtDuplicateFile = oDsConsFiles.Tables[1].Copy();
                    }



                // The first query lists comment PDFs attached to the document with
                // ASSOCIATION_TYPE=1, leaving out files whose purpose is 'Consolidated File' or
                // 'Reviewed File'. ICHK is precomputed as '1' when the file was linked at the
                // document's current version and internal revision. For example, with the document
                // at version 3, revision 2, a file linked at 3/2 starts ticked and one linked at
                // 2/2 does not. The derived table D supplies the revision label REV_NO_VALUE,
                // which is aliased as LINK_OBJECT_INT_REV_NO and so becomes the grid's "Internal
                // Revision Number" column.
                saValues[0] = "*,SELECT DIA.DOC_ID_ASSO,DI.INT_REV_NO,FI.ORIGINAL_F_NAME,UPPER(FI.ORIGINAL_F_NAME) AS ORIGINAL_F_NAME_UPPER,DIA.FILE_ID,CASE WHEN DI.VERSION_NO=DIA.LINK_OBJECT_VER_NO AND DI.INT_REV_NO=DIA.LINK_OBJECT_INT_REV_NO THEN '1' ELSE '0' END AS ICHK,DIA.CREATED_BY,\r\n                           DIA.DESCRIPTION,D.REV_NO_VALUE AS LINK_OBJECT_INT_REV_NO,DIA.LINK_OBJECT_VER_NO,DI.REV_NO_VALUE,UM.USER_NAME \r\n                            FROM DOC_INFO DI INNER JOIN DOC_INFO_ASSO  DIA ON DI.IDOC_ID=DIA.LINK_OBJECT_ID \r\n                            INNER JOIN FILE_INDEX FI ON DIA.FILE_ID=FI.FILE_ID \r\n                            INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=DIA.CREATED_BY \r\n                            INNER JOIN\r\n                            (SELECT IDOC_ID,INT_REV_NO,REV_NO_VALUE FROM DOC_INFO ";

                // Without this UNION, D holds only DOC_INFO's current INT_REV_NO, so only comments
                // linked to the current internal revision can join. Adding DOC_INFO_REV lets
                // comments linked to earlier revisions appear as well.
                if (this.chkShowRevs.CheckState == CheckState.Checked)
                    saValues[0] += "     UNION\r\n                            SELECT IDOC_ID,INT_REV_NO,REV_NO_VALUE FROM DOC_INFO_REV ";
                // Closes D, restricts to this document, association type 1, the excluded purposes
                // and the .PDF/.pdf file type, then orders the rows by internal revision and
                // version.
                saValues[0] += " ) D ON DIA.LINK_OBJECT_ID = D.IDOC_ID AND DIA.LINK_OBJECT_INT_REV_NO = D.INT_REV_NO\r\n                            WHERE  DIA.LINK_OBJECT_ID=" + iDocId.ToString() + " AND DIA.ASSOCIATION_TYPE=1  \r\n                            AND (DIA.ASSOC_PURPOSE IS NULL OR  DIA.ASSOC_PURPOSE NOT IN('Consolidated File','Reviewed File')) \r\n                            AND (FI.FILE_TYPE='.PDF' OR FI.FILE_TYPE='.pdf') ORDER BY INT_REV_NO,LINK_OBJECT_VER_NO";
                // The second query fills table 1 with ASSOCIATION_TYPE=4 PDFs linked to this
                // document at revision iDocRevNo. The join also requires the link version and
                // revision to equal the document's current ones, so ICHK is always '1' in this
                // table. P_FILE_NAME carries the document's own file name in upper case.
                saValues[1] = "*,SELECT DIA.DOC_ID_ASSO,FI.ORIGINAL_F_NAME,UPPER(FI.ORIGINAL_F_NAME) AS ORIGINAL_F_NAME_UPPER,DIA.FILE_ID,CASE WHEN DI.VERSION_NO=DIA.LINK_OBJECT_VER_NO AND DI.INT_REV_NO=DIA.LINK_OBJECT_INT_REV_NO THEN '1' ELSE '0' END AS ICHK,DIA.CREATED_BY,DI.REV_NO_VALUE,\r\n                           DIA.DESCRIPTION,DIA.LINK_OBJECT_ID,DIA.LINK_OBJECT_INT_REV_NO,DIA.LINK_OBJECT_VER_NO,DIA.AUTO_ATTACH ,UPPER( F2.ORIGINAL_F_NAME) AS P_FILE_NAME,UPPER(FI.ORIGINAL_F_NAME) AS ORIGINAL_F_NAME_UPPER  \r\n                            FROM DOC_INFO DI INNER JOIN  DOC_INFO_ASSO DIA ON DI.IDOC_ID=DIA.LINK_OBJECT_ID AND DIA.LINK_OBJECT_INT_REV_NO=DI.INT_REV_NO AND DIA.LINK_OBJECT_VER_NO =DI.VERSION_NO\r\n                            INNER JOIN FILE_INDEX FI ON DIA.FILE_ID=FI.FILE_ID\r\n                            INNER JOIN FILE_INDEX F2 ON di.FILE_ID=F2.FILE_ID \r\n                            WHERE FI.FILE_TYPE='.PDF' AND \r\n                           DIA.LINK_OBJECT_ID=" + iDocId.ToString() + " AND DIA.LINK_OBJECT_INT_REV_NO=" + iDocRevNo.ToString() + " AND DIA.ASSOCIATION_TYPE=4";
                // The return code is ignored; the table and row counts below decide what happens
                // next.
                oTools.GetData(oTools.Native, saValues, ref oDsConsFiles, ref sError);
                if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 0)
                {
                    // The three action buttons are enabled only when at least one candidate
                    // comment file came back.
                    if (oDsConsFiles.Tables[0].Rows.Count > 0)
                    {
                        btnOK.Enabled = true;
                        btnAttach.Enabled = true;
                        btnAttachReviewedFile.Enabled = true;
                    }
                    else if (oDsConsFiles.Tables[0].Rows.Count == 0)
                    {
                        btnOK.Enabled = false;
                        btnAttach.Enabled = false;
                        btnAttachReviewedFile.Enabled = false;
                    }

                    // When more than one main-file row is found, one has to be chosen, because
                    // later methods always read Rows[0]. A single earlier choice is reused;
                    // otherwise ViewSpecter shows a copy of the rows to the user.
                    if (oDsConsFiles.Tables.Count > 0 && oDsConsFiles.Tables[1].Rows.Count > 1)
                    {
                        if (dtDuplicateFile == null || dtDuplicateFile.Rows.Count !=1)
                        {
                            System.Data.DataSet ds = new System.Data.DataSet();
                            bool bReturn = false;
                            ds.Tables.Add(oDsConsFiles.Tables[1].Copy());
                            oTools.oIShowObj.ViewSpecter(ref ds, ref bReturn);

                            // If the user cancels, the method returns before the grid is rebound,
                            // so the grid keeps whatever data source it had before.
                            if (!bReturn)
                                return;

                            // Only a pick of exactly one row replaces table 1. Clearing first and
                            // then merging keeps the table's columns and leaves the picked row as
                            // Rows[0].
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 1)
                            {
                                oDsConsFiles.Tables[1].Rows.Clear();
                                oDsConsFiles.Tables[1].Merge(ds.Tables[0]);
                            }

                        }
                        else
                        {
                            // The previously kept single row replaces the freshly queried
                            // candidates.
                            oDsConsFiles.Tables[1].Rows.Clear();
                            oDsConsFiles.Tables[1].Merge(dtDuplicateFile);
                        }

                       
                    }

                    // Binding table 0 is what makes grid ticks and chkSelectAll edits go straight
                    // into the rows that the consolidation code reads. ExpandGroupRow(-1, true)
                    // expands the first group row, since group rows use negative handles, together
                    // with its nested groups.
                    grdConsComent.DataSource = oDsConsFiles.Tables[0];
                    gvcConsComment.ExpandGroupRow(-1, true);
                }
            }
            catch
            {
            }

        }
        #endregion
        #region CommentGenerationByPDFTronService()
        /// <summary>
        /// Builds a relayer DataSet for the gateway. It holds one INPUT_MAIN row with the purpose
        /// and the main file id, and one INPUT_COMMENTS row for each ticked grid row. It then calls
        /// CommentConsolidation, and for Preview downloads the resulting FILE_URL into
        /// sConsFileName. Every failure is caught, logged and returned in sErr, so callers must
        /// test sErr rather than rely on exceptions.
        /// </summary>
        private void CommentGenerationByPDFTronService(NucleusEnumerators.Document.ConsolidationPurpose eConsolidationPurpose, ref string sConsFileName,ref string sErr)
        {
            int iRetVal = -1;
            int iMainFileId = 0;
            int iRfId = -1;
            List<int> iIds = new List<int>();
            string sMainFileName = string.Empty;
            string sFileName = string.Empty;
            string sXfdfName = string.Empty;
            string sLinkObjectVer = string.Empty;
            string sFileUrl = string.Empty;
            System.Data.DataSet oDsInputRelayer = new DataSet();
            System.Data.DataRow oDr = null;
            // The wait cursor is restored both on the success path and in finally.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Nucleus_GateWay.cDocument oGateWayDocument = new Nucleus_GateWay.cDocument(ref oTools);
                Nucleus_GateWay.cFileManager oGateWayFileManager = new Nucleus_GateWay.cFileManager(ref oTools);


                // Working folder under the application path. It is deleted and recreated on every
                // call, so any file an earlier call saved there is removed, including an earlier
                // preview. If the delete throws, the catch reports the error through sErr.
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                if (!Directory.Exists(sFilePath))
                {
                    Directory.CreateDirectory(sFilePath);
                }
                else
                {
                    Directory.Delete(sFilePath, true);
                    Directory.CreateDirectory(sFilePath);
                }

                //Selecting Master Document to add annotations to.
                if (oGateWayDocument.GetSchemaCommentConsolidation(ref oDsInputRelayer, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    // A schema failure returns without throwing, leaving only whatever sErr the
                    // gateway set for the caller to check.
                    return;
                }
                // The folder was just created, so this branch runs, and the INPUT_MAIN row is
                // filled and added inside it.
                if (Directory.Exists(sFilePath))
                {
                    // PROCESS_ID 1 is shared by the INPUT_MAIN row and every INPUT_COMMENTS row
                    // added below, which ties them to one request.
                    oDr = oDsInputRelayer.Tables["INPUT_MAIN"].NewRow();
                    oDr["PROCESS_ID"] = 1;
                    oDr["PURPOSE"] = (int)eConsolidationPurpose;
                    // The main file comes from table 1, row 0. The output name is the main file
                    // name without its extension, followed by _Consolidated_, the login, the
                    // revision label and the version, with .pdf added. For example, Plan.pdf with
                    // login user1, revision B and version 2 gives
                    // Comments\Plan_Consolidated_user1.B.2.pdf.
                    if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 0 && oDsConsFiles.Tables[1].Rows.Count > 0)
                    {
                        iMainFileId = int.Parse(oDsConsFiles.Tables[1].Rows[0]["FILE_ID"].ToString());
                        oDr["FILE_ID"] = iMainFileId;
                        sMainFileName = oDsConsFiles.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        sFileName = Path.Combine(sFilePath, sMainFileName);
                        sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                        sLinkObjectVer = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName) + ".xfdf");
                        sConsFileName = sXfdfName + "_Consolidated_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";
                    }
                    else
                    {
                        // With no main-file row, CreateSpecter supplies the document's file
                        // instead. A matching row is added to table 1 so that later calls find a
                        // main file. Its REV_NO_VALUE comes from table 0, row 0, which exists
                        // because the buttons that lead here are enabled only when table 0 has
                        // rows.
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        DataSet ds = new DataSet();
                        iRetVal = oDocumentTools.CreateSpecter(iDocId, ref ds, ref  sErr);
                        if (iRetVal == (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                        {
                            if (oDsConsFiles.Tables[1].Rows.Count == 0)
                            {
                                DataRow dr = oDsConsFiles.Tables[1].NewRow();
                                dr["FILE_ID"] = int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                                dr["ORIGINAL_F_NAME"]= ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                dr["REV_NO_VALUE"] = oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                                dr["LINK_OBJECT_VER_NO"]= ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString();
                                oDsConsFiles.Tables[1].Rows.Add(dr);
                            }
                            iMainFileId = int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                            oDr["FILE_ID"] = iMainFileId;
                            sMainFileName = ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                            sFileName = Path.Combine(sFilePath, sMainFileName);
                            sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                            sLinkObjectVer = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName) + ".xfdf");
                            sConsFileName = sXfdfName + "_Consolidated_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "." + ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";


                        }
                        else
                            throw new Exception(sErr);
                    }
                    // The main row is added only after FILE_ID has been set in one of the two
                    // branches above.
                    oDsInputRelayer.Tables["INPUT_MAIN"].Rows.Add(oDr);
                }
                // Each grid row whose ICHK parses to 1 adds its FILE_ID as one comment input.
                // Unticked rows are skipped, and if no row is ticked the service receives no
                // comment files.
                for (int k = 0; k < oDsConsFiles.Tables[0].Rows.Count; k++)
                {
                    if (int.Parse(oDsConsFiles.Tables[0].Rows[k]["ICHK"].ToString()) == 1)
                    {                       
                        iRfId = int.Parse(oDsConsFiles.Tables[0].Rows[k]["FILE_ID"].ToString());
                        oDr = oDsInputRelayer.Tables["INPUT_COMMENTS"].NewRow();
                        oDr["PROCESS_ID"] = 1;                      
                        oDr["FILE_ID"] = iRfId;                       
                        oDsInputRelayer.Tables["INPUT_COMMENTS"].Rows.Add(oDr);
                    }                
                }           
                int[] iRFileIds = iIds.ToArray();             
                // The relayer is passed by reference, so the service writes its results, including
                // FILE_URL, back into these same tables.
                if (oGateWayDocument.CommentConsolidation(ref oDsInputRelayer, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sErr);
                }
                // Only Preview downloads a result. For AttachToDocument the method returns after
                // the service call, without fetching a file.
                if (eConsolidationPurpose == NucleusEnumerators.Document.ConsolidationPurpose.Preview)
                {
                    sFileUrl = oDsInputRelayer.Tables["INPUT_MAIN"].Rows[0]["FILE_URL"].ToString();
                    sFileUrl = sFileUrl.Replace("\0", "");
                    if (sFileUrl.Contains(@"http:\\"))
                    {
                        sFileUrl = sFileUrl.Replace(@"\", @"/");
                    }
                    oGateWayFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                    // Downloads the file to the local name computed above. A non-success code
                    // throws with the downloader's sErr.
                    if (oGateWayFileManager.DownloadFile(sFileUrl.Trim(), sConsFileName, ref sErr, -1, null) !=
                        (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                    {
                        throw new Exception(sErr);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch(Exception ex)
            {
                // The full exception is logged and only its message goes back to the caller.
                // sConsFileName may already hold a computed path even though the call failed.
                oTools.ErrorLog(ex.ToString(), ex.Message, "CommentGenerationByPDFTronService", this.Name, "Document");
                sErr = ex.Message;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        /// <summary>
        /// Local pdftron version of the consolidation. It copies the main file, then handles each
        /// ticked comment file in turn. It extracts that file's annotations to XFDF, loads them as
        /// a DataSet, sets each annotation's Title to the uploader's USER_NAME, duplicates freetext
        /// and sound entries that have Contents, writes the XFDF back, and merges it into the main
        /// document. The result is saved to sConsFileName.
        /// </summary>
        private void CommentGenerationByPDFTron(ref string sConsFileName)
        {
            int iFileId = 0;
            string sMessage = string.Empty;
            string sUrl = string.Empty;
            // PDFNet must be initialised before any PDFDoc is created; the matching Terminate runs
            // in finally.
            pdftron.PDFNet.Initialize();
            pdftron.PDF.PDFDoc mainFile = null, rfFile = null, consFile = null;
            string sMainFileName = string.Empty;
            string sFileName = string.Empty;
            string sXfdfName = string.Empty;
            string sXfdfFile = string.Empty;
            DataSet oDsMerge;
            int iRetVal = -1;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);


                // Same wipe-and-recreate of the working folder as in the service version, so files
                // from earlier runs are gone.
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                if (!Directory.Exists(sFilePath))
                {
                    Directory.CreateDirectory(sFilePath);
                }
                else
                {
                    Directory.Delete(sFilePath, true);
                    Directory.CreateDirectory(sFilePath);
                }

                //Selecting Master Document to add annotations to.
                if (Directory.Exists(sFilePath))
                {
                    if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 0 && oDsConsFiles.Tables[1].Rows.Count > 0)
                    {
                        iFileId = int.Parse(oDsConsFiles.Tables[1].Rows[0]["FILE_ID"].ToString());
                        sMainFileName = oDsConsFiles.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        sFileName = Path.Combine(sFilePath, sMainFileName);
                        // Copies the stored main file into the working folder under its original
                        // name, and stops with the copy message if one is returned.
                        oFileManager.Copy(iFileId, sFileName, ref sMessage);
                        if (sMessage != string.Empty)
                            throw new Exception(sMessage);
                        // InitSecurityHandler is called before the document is read, so an
                        // encrypted PDF can be opened.
                        mainFile = new pdftron.PDF.PDFDoc(sFileName);
                        mainFile.InitSecurityHandler();
                        sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                        sXfdfFile = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName) + ".xfdf");
                        // Output name follows the same pattern as in the service version:
                        // <main>_Consolidated_<login>.<revision>.<version>.pdf.
                        sConsFileName = sXfdfName + "_Consolidated_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";
                    }
                    else
                    {
                        // Fallback used when no main file is attached, mirroring the service
                        // version: CreateSpecter supplies the file and a row is added to table 1.
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        DataSet ds = new DataSet();
                        iRetVal = oDocumentTools.CreateSpecter(iDocId, ref ds, ref  sMessage);
                        if (iRetVal == (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                        {

                            if (oDsConsFiles.Tables[1].Rows.Count == 0)
                            {
                                DataRow dr = oDsConsFiles.Tables[1].NewRow();
                                dr["FILE_ID"]= int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                                dr["ORIGINAL_F_NAME"] = ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                dr["REV_NO_VALUE"] = oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                                dr["LINK_OBJECT_VER_NO"] = ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString();
                                oDsConsFiles.Tables[1].Rows.Add(dr);
                            }
                            iFileId = int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                            sMainFileName = ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                            sFileName = Path.Combine(sFilePath, sMainFileName);
                            oFileManager.Copy(iFileId, sFileName, ref sMessage);
                            if (sMessage != string.Empty)
                                throw new Exception(sMessage);
                            mainFile = new pdftron.PDF.PDFDoc(sFileName);
                            mainFile.InitSecurityHandler();
                            sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                            sXfdfFile = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName) + ".xfdf");
                            sConsFileName = sXfdfName + "_Consolidated_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "." + ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";

                        }
                        else
                            throw new Exception(sMessage);

                    }
                }
                // Processes the comment files in grid order, and only the rows whose ICHK is 1.
                for (int k = 0; k < oDsConsFiles.Tables[0].Rows.Count; k++)
                {
                    if (int.Parse(oDsConsFiles.Tables[0].Rows[k]["ICHK"].ToString()) == 1)
                    {
                        iFileId = int.Parse(oDsConsFiles.Tables[0].Rows[k]["FILE_ID"].ToString());
                        // The temp copy is named after FILE_ID, so two comment files with the same
                        // original name do not overwrite each other.
                        sUrl = Path.Combine(sFilePath, iFileId.ToString() + ".PDF");
                        oFileManager.Copy(iFileId, sUrl, ref sMessage);
                        rfFile = new pdftron.PDF.PDFDoc(sUrl);
                        rfFile.InitSecurityHandler();
                        // Only annotations are extracted. The same sXfdfFile path is overwritten
                        // on every pass, so each merge carries just the current comment file's
                        // annotations.
                        using (pdftron.FDF.FDFDoc torig111 = rfFile.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only))
                        {
                            torig111.SaveAsXFDF(sXfdfFile);

                        }
                        oDsMerge = new DataSet();
                        // ReadXml infers one table per XML element name, for example text or
                        // freetext, with attributes as columns. Nested elements such as
                        // contents-richtext are linked back through inferred id columns like
                        // freetext_id and sound_id.
                        oDsMerge.ReadXml(sXfdfFile);

                        int count1 = 0;
                        int fcount1 = 0;
                        // Annotation tables whose rows get only their Title rewritten. freetext
                        // and sound are handled separately below, because their rows may also be
                        // duplicated.
                        string[] stables = new string[] { "text",  "stamp", "strikeout", "underline", "circle", "fileattachment", "line", "polygon" , "Sound", "Highlight", "ink", "polyline", "square" };

                        for (int x = 0; x < stables.Length; x++)
                        {
                            if (oDsMerge.Tables.Contains(stables[x]))
                            {

                                for (int y = 0; y < oDsMerge.Tables[stables[x]].Rows.Count; y++)
                                {
                                    // The Title attribute is replaced with the USER_NAME of the
                                    // grid row that owns this comment file, so merged comments
                                    // show who made them.
                                    oDsMerge.Tables[stables[x]].Rows[y]["Title"] = oDsConsFiles.Tables[0].Rows[k]["USER_NAME"].ToString();
                                }
                            }
                        }
                        {
                            // count1 is taken before the loop, so the copies appended during the
                            // loop are never visited again. Each freetext row with non-empty
                            // Contents is copied, and the copy gets freetext_id equal to the row
                            // count before it was added. The next contents-richtext row at or
                            // after fcount1 that has a freetext_id is then pointed at the copy.
                            // For example, with rows 0 and 1 and two rich-text rows, the copies
                            // get ids 2 and 3, and rich-text rows 0 and 1 are moved to 2 and 3.
                            if (oDsMerge.Tables.Contains("freetext"))
                            {
                                count1 = oDsMerge.Tables["freetext"].Rows.Count;
                                for (int x = 0; x < count1; x++)
                                {
                                    oDsMerge.Tables["freetext"].Rows[x]["Title"] = oDsConsFiles.Tables[0].Rows[k]["USER_NAME"].ToString();
                                    if (oDsMerge.Tables["freetext"].Columns.Contains("Contents") && oDsMerge.Tables["freetext"].Rows[x]["Contents"].ToString() != string.Empty)
                                    {
                                        DataRow dr = oDsMerge.Tables["freetext"].NewRow();
                                        for (int y = 0; y < oDsMerge.Tables["freetext"].Columns.Count; y++)
                                        {
                                            dr[oDsMerge.Tables["freetext"].Columns[y]] = oDsMerge.Tables["freetext"].Rows[x][oDsMerge.Tables["freetext"].Columns[y]];
                                        }

                                        if (oDsMerge.Tables["freetext"].Columns.Contains("freetext_id") == false)
                                        {
                                            // Without a freetext_id column there is no way to link
                                            // rich text to a copy, so duplication stops for this
                                            // table.
                                            break;
                                        }

                                        dr["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count;
                                        oDsMerge.Tables["freetext"].Rows.Add(dr);
                                        for (int y = fcount1; y < oDsMerge.Tables["contents-richtext"].Rows.Count; y++)
                                        {
                                            if (oDsMerge.Tables["contents-richtext"].Rows[y]["freetext_id"].ToString() != string.Empty)
                                            {
                                                fcount1 = y;
                                                break;
                                            }
                                        }
                                        if (oDsMerge.Tables.Contains("contents-richtext"))
                                        {
                                            oDsMerge.Tables["contents-richtext"].Rows[fcount1]["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count - 1;
                                        }
                                        fcount1++;
                                    }
                                }
                            }
                        }
                        {
                            // Same copy-and-relink steps as for freetext, applied to sound
                            // annotations through the sound_id column.
                            if (oDsMerge.Tables.Contains("sound"))
                            {
                                count1 = oDsMerge.Tables["sound"].Rows.Count;
                                for (int x = 0; x < count1; x++)
                                {
                                    oDsMerge.Tables["sound"].Rows[x]["Title"] = (oDsConsFiles.Tables[0].Rows[k]["USER_NAME"]).ToString();
                                    if (oDsMerge.Tables["sound"].Columns.Contains("Contents") && oDsMerge.Tables["sound"].Rows[x]["Contents"].ToString() != string.Empty)
                                    {
                                        DataRow dr = oDsMerge.Tables["sound"].NewRow();
                                        for (int y = 0; y < oDsMerge.Tables["sound"].Columns.Count; y++)
                                        {
                                            dr[oDsMerge.Tables["sound"].Columns[y]] = oDsMerge.Tables["sound"].Rows[x][oDsMerge.Tables["sound"].Columns[y]];
                                        }

                                        if (oDsMerge.Tables["sound"].Columns.Contains("sound_id") == false)
                                        {
                                            break;
                                        }

                                        dr["sound_id"] = oDsMerge.Tables["sound"].Rows.Count;
                                        oDsMerge.Tables["sound"].Rows.Add(dr);
                                        for (int y = fcount1; y < oDsMerge.Tables["contents-richtext"].Rows.Count; y++)
                                        {
                                            if (oDsMerge.Tables["contents-richtext"].Rows[y]["sound_id"].ToString() != string.Empty)
                                            {
                                                fcount1 = y;
                                                break;
                                            }
                                        }
                                        if (oDsMerge.Tables.Contains("contents-richtext"))
                                        {
                                            oDsMerge.Tables["contents-richtext"].Rows[fcount1]["sound_id"] = oDsMerge.Tables["sound"].Rows.Count - 1;
                                        }
                                        fcount1++;
                                    }
                                }
                            }
                        }
                        // Writes the edited DataSet back over the XFDF file. PDFNet then reads
                        // that file into an FDF document and merges it into the main document.
                        oDsMerge.WriteXml(sXfdfFile);

                        using (pdftron.FDF.FDFDoc torig1 = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(sXfdfFile)))
                        {
                            mainFile.FDFMerge(torig1);
                        }
                        // The main document is saved after every comment file, so the output on
                        // disk already contains all merges so far. The save after the loop also
                        // covers the case of no ticked rows, where the output is just the main
                        // file copy.
                        rfFile.Close();
                        mainFile.Save(sConsFileName, pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
                    }
                }
                mainFile.Save(sConsFileName, pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user. finally always closes the open documents and
                // terminates PDFNet.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                if (mainFile != null)
                    mainFile.Close();

                if (rfFile != null)
                    rfFile.Close();

                if (consFile != null)
                    consFile.Close();
                pdftron.PDFNet.Terminate();
            }
        }
        /// <summary>
        /// Collects the document's revision details and its workflow run and routing ids, then
        /// validates an add-association request through the gateway. Finally it opens
        /// frmAddAssoicated modally with sFileName, so the user can finish attaching the file.
        /// iAssoicatedType chooses the association type and its default share type; sFileType sets
        /// the dialog's consolidated or reviewed flag.
        /// </summary>
        private void AddComment(int iAssoicatedType,string sFileName,string sFileType)
        {
            bool bTableExists = false;
            int iRetVal = -1;
            int iDocRevNo = 0;
            int iVersionNo = 0;
            int iRunId = 0;
            int iRoutingId = 0;
            int iRoutingSubId = 0;
            int iRetValIndex = -1;
            string sFilePath = string.Empty;
            string sLinkFileName = String.Empty;
            string sErrMsg = string.Empty;

            string sDocNumber = string.Empty;
            string sDocVerNo = string.Empty;
            string[] saValues = new string[2];

            System.Data.DataSet oDs = new DataSet();
            System.Data.DataSet oDataSet = new DataSet();
            System.Data.DataSet oDsTskCheck = new DataSet();
            System.Data.DataSet oDsWorkspaceData = new DataSet();
            System.Data.DataSet oDsTskWorkFolwData = new DataSet();

            DocumentTools oDocTools = new DocumentTools(ref oTools);
            Nucleus_GateWay.cDocument oGateWayDocument;

            DataSet ds = null;
            string sMessage = string.Empty;
            DataRow dr = null;
            // Status message shown while the lookups run.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;

            // Loads the document's version, revision label, user revision label and internal
            // revision. A failed query shows the error and returns before anything else happens.
            saValues[0] = " *, " +
                             "SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO,DI.REV_NO_VALUE,DI.USER_REV_NO_VALUE,DI.INT_REV_NO " +
                              " FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocId.ToString();
            iRetVal = oTools.GetData(oTools.Native, saValues, ref oDs, ref sErrMsg);
            if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
            {
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
            {
                // These values feed the frmAddAssoicated constructor: sDocNumber receives
                // REV_NO_VALUE and sDocVerNo receives USER_REV_NO_VALUE. If no row came back they
                // stay empty or 0.
                iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
                sDocNumber = oDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                sDocVerNo = oDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                iDocRevNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
            }
            try
            {
                frmAddAssoicated frmObj;
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // If the document no longer exists, message M_6185 is shown and this form closes
                // as well, since there is nothing left to attach to.
                iRetVal = oDocTools.IsDocumentExists(iDocId, ref bTableExists, ref sErrMsg);

                if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                {

                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!bTableExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708040, true), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                    return;
                }

                // The first query finds workflow runs either on the document itself (OBJECT_TYPE
                // 'DOC') or on a task that the document is linked to through WBS_OBJECTS
                // (OBJECT_TYPE 'TSK').
                saValues[0] = "*, " +
                              "SELECT WR.OBJECT_ID,WR.OBJECT_TYPE,WR.RUN_ID,WR.WF_TEAM_ID ,DI.DOC_NO,DI.DOC_DESCRIPTION ,DI.SHEET_NO " +
                              " FROM WF_RUN WR " +
                              " INNER JOIN DOC_INFO DI ON DI.IDOC_ID=WR.OBJECT_ID " +
                              "  WHERE WR.OBJECT_ID=" + iDocId.ToString() + " AND WR.OBJECT_TYPE='DOC'" +
                              "  UNION " +
                              "  SELECT  WR.OBJECT_ID,WR.OBJECT_TYPE,WR.RUN_ID,WR.WF_TEAM_ID ,WD.TASK_NAME AS DOC_NO,'' DOC_DESCRIPTION ,'' SHEET_NO  " +
                              "  FROM WF_RUN WR " +
                              "  INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WR.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 " +
                              "  INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                              "  WHERE WO.OBJECT_ID=" + iDocId.ToString() + "  AND WR.OBJECT_TYPE='TSK' ";

                // The second query lists the document and its linked tasks with RUN_ID 0, whether
                // or not any workflow run exists for them.
                saValues[1] = "*, " +
                              "SELECT IDOC_ID AS OBJECT_ID, DI.DOC_WF_TEAM_ID WF_TEAM_ID,'DOC' AS OBJECT_TYPE,0 as RUN_ID,DI.DOC_NO,DI.DOC_DESCRIPTION ,DI.SHEET_NO  " +
                              " FROM DOC_INFO DI  WHERE DI.IDOC_ID=" + iDocId.ToString() + " " +
                              " UNION " +
                              " SELECT WD.TASK_ID AS OBJECT_ID ,WD.WF_TEAM_ID,'TSK' AS OBJECT_TYPE,0 as RUN_ID,WD.TASK_NAME,'' DOC_DESCRIPTION ,'' SHEET_NO   " +
                              "   FROM WBS_DETAILS WD " +
                              "   INNER JOIN WBS_OBJECTS WO ON WO.OBJECT_ID=WD.TASK_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 " +
                              "   WHERE WO.OBJECT_ID= " + iDocId.ToString();
                iRetVal = oTools.GetData(oTools.Native, saValues, ref oDsTskCheck, ref sErrMsg);
                int iOffset = 0, iTskId = -1;
                string sOType = string.Empty;
                // iOffset selects table 1 only when the first query found no runs but the second
                // found objects. The read below, however, runs only when table 0 has rows.
                if (oDsTskCheck != null && oDsTskCheck.Tables.Count > 1 && oDsTskCheck.Tables[0].Rows.Count == 0 && oDsTskCheck.Tables[1].Rows.Count > 0)
                {
                    iOffset = 1;
                }
                if (oDsTskCheck != null && oDsTskCheck.Tables.Count > 0 && oDsTskCheck.Tables[0].Rows.Count > 0)
                {
                    // TryParse sets iTskId to 0 when OBJECT_ID does not parse, replacing the -1 it
                    // started with.
                    int.TryParse(oDsTskCheck.Tables[iOffset].Rows[0]["OBJECT_ID"].ToString(), out iTskId);
                    sOType = oDsTskCheck.Tables[iOffset].Rows[0]["OBJECT_TYPE"].ToString();

                }


                Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                DocumentTools ODocument = new DocumentTools(ref oTools);
                // A result below 1 counts as failure and goes to the catch, which shows and logs
                // the message.
                if (ODocument.GetDocumentWorkspaceData(iDocId, ref oDsWorkspaceData, ref sErrMsg) < 1)
                {
                    throw new Exception(sErrMsg);
                }
                // When the document has no workspace rows and the object found is a task, the
                // task's workflow details are fetched and copied in their place.
                if (oDsWorkspaceData == null || oDsWorkspaceData.Tables.Count == 0 || (oDsWorkspaceData.Tables[0].Rows.Count == 0 && sOType == "TSK"))
                {

                    if (ODocument.GetTskWorkFolwDetails(iTskId, ref oDsTskWorkFolwData, ref sErrMsg) < 1)
                    {
                        throw new Exception(sErrMsg);
                    }

                    if (oDsTskWorkFolwData != null && oDsTskWorkFolwData.Tables.Count > 0 && oDsTskWorkFolwData.Tables[0].Rows.Count > 0)
                    {
                        oDsWorkspaceData = oDsTskWorkFolwData.Copy();
                    }
                }
                // RUN_ID, ROUTING_ID and ROUTING_SUB_ID come from the first workspace row. Without
                // one they stay 0 and the attachment is not tied to a routing step.
                if (oDsWorkspaceData != null)
                {
                    if (oDsWorkspaceData.Tables.Count > 0)
                    {
                        if (oDsWorkspaceData.Tables[0].Rows.Count > 0)
                        {
                            iRunId = oTools.ConvertToInt(oDsWorkspaceData.Tables[0].Rows[0]["RUN_ID"].ToString());
                            iRoutingId = oTools.ConvertToInt(oDsWorkspaceData.Tables[0].Rows[0]["ROUTING_ID"].ToString());
                            iRoutingSubId = oTools.ConvertToInt(oDsWorkspaceData.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString());
                        }
                    }
                }
                oGateWayDocument = new Nucleus_GateWay.cDocument(ref oTools);
                // Gets the gateway's empty input schema, then fills one INPUT_MAIN row with the
                // main document id and revision. AcceptChanges marks the added row as unchanged
                // before the next table is filled.
                if (oGateWayDocument.GetSchemaAddAssoDocument(ref ds, ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                {
                    throw new Exception(sMessage);
                }
                dr = null;
                dr = ds.Tables["INPUT_MAIN"].NewRow();
                dr["PROCESS_ID"] = 1;
                dr["MAIN_DOC_ID"] = iDocId;
                dr["MAIN_DOC_REV_NO"] = iDocRevNo;
                ds.Tables["INPUT_MAIN"].Rows.Add(dr);
                ds.AcceptChanges();

                // The attachment row carries the association type, its default share type and the
                // routing ids for validation. FILE_NAME is sLinkFileName and FILE_ID is
                // iRetValIndex, still empty and -1 at this point; the real file path reaches
                // frmAddAssoicated through its constructor instead.
                dr = ds.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                dr["PROCESS_ID"] = 1;

                dr["ASSO_TYPE"] = iAssoicatedType;
                dr["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoicatedType);

                dr["FILE_NAME"] = sLinkFileName;

                dr["FILE_ID"] = iRetValIndex;
                dr["RUN_ID"] = iRunId;
                dr["ROUTING_ID"] = iRoutingId;
                dr["ROUTING_SUB_ID"] = iRoutingSubId;

                ds.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(dr);
                ds.AcceptChanges();

                // Validation runs before the dialog is opened, so the user is never asked to
                // attach into a request the gateway would reject.
                if (oGateWayDocument.ValidateAddAssoDocument(ref ds, true, ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                {
                    throw new Exception(sMessage);
                }

                sFilePath = sFileName;
                // The dialog gets the document's identity, the routing ids, the true flag and the
                // file path.
                frmObj = new frmAddAssoicated(iAssoicatedType, iDocId, iDocRevNo, sDocNumber, sDocVerNo, iVersionNo, iRunId, iRoutingId, iRoutingSubId,
                                                          true, ref oTools, sFilePath);

                frmObj.oDs = oDataSet;
                // Exact string matches set the dialog's flags. Any other sFileType leaves both
                // flags at the dialog's own defaults.
                if (sFileType == "Consolidated File")
                {
                    frmObj.isConsFile = true;
                    frmObj.isReviewFile = false;
                }
                else if (sFileType == "Reviewed File")
                {
                    frmObj.isReviewFile = true;
                    frmObj.isConsFile = false;
                }
                // The dialog is shown only when a file path was given.
                if (sFilePath != string.Empty)
                {
                    frmObj.ShowDialog();
                }

                oDataSet = null;
                // The dialog's DataSet is copied back before the dialog is disposed. Exceptions,
                // including one from this copy, are shown and logged by the catch.
                oDataSet = frmObj.oDs.Copy();

                frmObj.Dispose();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try 
                { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document"); } 
                catch
                { }
            }
            if (oDataSet == null)
            {
                return;
            }
            else if (oDataSet != null && oDataSet.Tables.Count == 0)
            {
                return;
            }
        }
        #region Button Events

        /// <summary>
        /// Attach handler. It needs AttachComment permission and asks the service to consolidate
        /// with the AttachToDocument purpose, then closes the form on success.
        /// </summary>
        private void btnAttach_Click(object sender, EventArgs e)
        {

            string sConsolidatedFile = string.Empty;
            string sErr=string.Empty;
            CSecurity PSecurity;
            try
            {
                PSecurity = new CSecurity(ref oTools);
                if (PSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocId,
                                                oTools.LoginName, CSecurity.SecurityAccess.AttachComment,
                                                 ref sErr))
                {
                    FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                    string sTempPath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                    if (Directory.Exists(sTempPath))
                    {                     
                        // The stored preview path is taken and the field cleared, so a second
                        // Attach or Attach Reviewed File does not reuse it.
                        // CommentGenerationByPDFTronService assigns its own computed name to this
                        // ref value before calling the gateway.
                        sConsolidatedFile = this.sConsolidatedFile;
                        this.sConsolidatedFile = string.Empty;
                    }                 
                    CommentGenerationByPDFTronService(NucleusEnumerators.Document.ConsolidationPurpose.AttachToDocument, ref sConsolidatedFile, ref sErr);
                    if (sErr != string.Empty)
                    {
                        throw new Exception(sErr);
                    }
                    // The form closes only when the service reported no error.
                    this.Close();
                }
                else
                    throw new Exception(sErr);                 
                
            }
            catch
            {
                // Security failures and service errors both land here and show sErr.
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
            }
        }

        /// <summary>
        /// Queues a consolidation instead of performing it. It inserts one
        /// PDF_CONSOLIDATION_REQUEST row for the main file and one PDF_CONSOLIDATION_DETAILS row
        /// for each ticked comment file, all sent as a single ExecuteSQL batch.
        /// </summary>
        private void ConsCommentsInPdfServer()
        {
            string[] sSql = new string[2];
            string sMessage = string.Empty;
            string[] sSqlFormat = new string[2];
            int iResult = 0;
            int iFileId = 0;
            int iCommentFileId = 0;
            List<string> saValLogs = new List<string>();
            try
            {
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);


                // This method wipes and recreates a folder named Comment, separate from the
                // Comments folder used by the other methods.
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comment");
                if (!Directory.Exists(sFilePath))
                {
                    Directory.CreateDirectory(sFilePath);
                }
                else
                {
                    Directory.Delete(sFilePath, true);
                    Directory.CreateDirectory(sFilePath);
                }

                //Selecting Master Document to add annotations to.
                if (Directory.Exists(sFilePath))
                {
                    // QUEVE_ID is computed in SQL as MAX(QUEVE_ID)+1, or 1 for an empty table.
                    // STATUS starts at 0. Placeholders {4} to {6} carry the revision label, the
                    // original file name and the main row's CREATED_BY, all passed through
                    // CompileSQL. Without a main-file row, message M_17269 is thrown.
                    if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 0 && oDsConsFiles.Tables[1].Rows.Count > 0)
                    {
                        iFileId = int.Parse(oDsConsFiles.Tables[1].Rows[0]["FILE_ID"].ToString());
                        saValLogs.Add(string.Format(@"INSERT INTO PDF_CONSOLIDATION_REQUEST (QUEVE_ID,FILE_ID,DOC_ID,REV_NO,VER_NO,CONS_BY,
                                     ORIGINAL_FILE_NAME,STATUS,REMARKS,REV_NO_VALUE) VALUES((SELECT ISNULL(MAX(QUEVE_ID),0)+1 FROM PDF_CONSOLIDATION_REQUEST)
                                     ,{0},{1},{2},{3},N'{6}',N'{5}',0,'',N'{4}')",iFileId,iDocId,iDocRevNo,int.Parse(oDsConsFiles.Tables[1].Rows[0]["LINK_OBJECT_VER_NO"].ToString()),oTools.CompileSQL(oDsConsFiles.Tables[1].Rows[0]["REV_NO_VALUE"].ToString()),oTools.CompileSQL(oDsConsFiles.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString()),oTools.CompileSQL(oDsConsFiles.Tables[1].Rows[0]["CREATED_BY"].ToString())));
                    }
                    else
                        throw new Exception(WMsg.MsgManager.GetMessage("M_17269"));
                }
                for (int k = 0; k < oDsConsFiles.Tables[0].Rows.Count; k++)
                {
                    // Each detail row reads MAX(QUEVE_ID) at run time. Because the request INSERT
                    // comes first in the batch, they attach to the request just added: if the old
                    // maximum was 41, the request gets 42 and every detail row gets 42.
                    if (int.Parse(oDsConsFiles.Tables[0].Rows[k]["ICHK"].ToString()) == 1)
                    {
                        iCommentFileId = int.Parse(oDsConsFiles.Tables[0].Rows[k]["FILE_ID"].ToString());
                        saValLogs.Add(string.Format(@"INSERT INTO PDF_CONSOLIDATION_DETAILS (QUEVE_ID,MAIN_FILE_ID,COMMENT_FILE_ID,CONS_BY) VALUES ((SELECT 
                                          ISNULL(MAX(QUEVE_ID),0) FROM PDF_CONSOLIDATION_REQUEST),{0},{1},N'{2}')",iFileId,iCommentFileId,oTools.CompileSQL(oDsConsFiles.Tables[0].Rows[k]["CREATED_BY"].ToString())));
                    }

                }
                // Moves the collected statements into the array passed to ExecuteSQL. sSqlFormat
                // is sized to match and is passed by reference.
                if (saValLogs.Count > 0)
                {
                    sSql = new string[saValLogs.Count];
                    sSqlFormat = new string[saValLogs.Count];
                    saValLogs.CopyTo(sSql);
                    saValLogs.Clear();
                }
                iResult = oTools.ExecuteSQL(oTools.Native, sSql, ref sSqlFormat, ref sMessage);
                // Success is confirmed with message M_17267. Otherwise the database message is
                // thrown and shown by the catch.
                if (iResult == (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17267"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message
                else
                    throw new Exception(sMessage);
            }
            catch
            {
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message
            }
        }
        /// <summary>
        /// Public entry point that uploads a reviewed consolidated PDF and hands it to the gateway
        /// as a 'Reviewed File' for the matching main file. It sets the form's document id from
        /// iDId. The only failure report is sErr, since the final catch swallows every exception.
        /// </summary>
        public void CommentRejectionServer(string sConsolidatedFile, System.Data.DataSet oDsFind,int iDId, ref string sErr)
        {
            int iFileIdFind = -1;
            int iRetValIndex = -1;
          
            string sMessage = string.Empty;
            string sUrl = string.Empty;

            Cursor.Current = Cursors.WaitCursor;
            System.Data.DataSet oDsInputRelayer = new DataSet();
            System.Data.DataSet oDsTskCheck = new DataSet();
            System.Data.DataRow oDr = null;
            string sCurrTime = string.Empty;
            string[] stemp1 = new string[1];
            int iRef = -1;
            int iRunId = -1;
            int iRoutingId = -1;
            int iRouteId = -1;

            iDocId = iDId;
            try
            {
                Nucleus_GateWay.cFileManager oGateWayFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                Nucleus_GateWay.cDocument oGateWayDocument = new Nucleus_GateWay.cDocument(ref oTools);

                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                if (oGateWayDocument.GetSchemaReviewedComments(ref oDsInputRelayer, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    return;
                }


                // Works out which row of oDsFind is the main file. With a single row that row is
                // used; with several, the main file's name is recovered from the consolidated file
                // name.
                if (oDsFind != null && oDsFind.Tables.Count > 0 && oDsFind.Tables[0].Rows.Count > 0)
                {
                    if (oDsFind.Tables[0].Rows.Count > 1)
                    {

                        string sFileonly = string.Empty;
                        // Takes the file name without its extension and cuts it at the last
                        // "_CONSOLIDATED_". For example, PLAN_CONSOLIDATED_USER1.B.2.pdf gives
                        // PLAN, which is matched as PLAN.PDF. The search is case-sensitive, so
                        // only the upper-case marker matches, and Ifind > 0 also rejects a name
                        // that starts with it.
                        sFileonly = Path.GetFileNameWithoutExtension(sConsolidatedFile);
                        int Ifind = sFileonly.LastIndexOf("_CONSOLIDATED_");
                        if (Ifind > 0)
                        {
                            sFileonly = sFileonly.Substring(0, Ifind);
                            try
                            {
                                System.Data.DataRow[] dr = null;

                                // The upper-case column allows one case-insensitive match. Without
                                // it, three common spellings of the .pdf extension are tried in
                                // turn against ORIGINAL_F_NAME. CompileSQL is applied to the name
                                // before it goes into the Select filter.
                                if (oDsFind.Tables[0].Columns.Contains("ORIGINAL_F_NAME_UPPER"))
                                    dr = oDsFind.Tables[0].Select("ORIGINAL_F_NAME_UPPER='" + oTools.CompileSQL(sFileonly).ToUpper() + ".PDF'");
                                else
                                {
                                    dr = oDsFind.Tables[0].Select("ORIGINAL_F_NAME='" + oTools.CompileSQL(sFileonly) + ".PDF'");
                                    if (dr.Length == 0)
                                    {
                                        dr = oDsFind.Tables[0].Select("ORIGINAL_F_NAME='" + oTools.CompileSQL(sFileonly) + ".pdf'");
                                    }

                                    if (dr.Length == 0)
                                    {
                                        dr = oDsFind.Tables[0].Select("ORIGINAL_F_NAME='" + oTools.CompileSQL(sFileonly) + ".Pdf'");
                                    }
                                }

                                if (dr.Length != 0)
                                {
                                    iFileIdFind = oTools.ConvertToInt(dr[0]["FILE_ID"].ToString());
                                }
                            }
                            catch { }
                        }
                    }
                    // When no name matched or the search threw, the first row of oDsFind is used
                    // as the main file.
                    if (iFileIdFind <= 0)
                        iFileIdFind = int.Parse(oDsFind.Tables[0].Rows[0]["FILE_ID"].ToString());
                }

                // The reviewed file must exist locally. If it does not, message M_17259 is placed
                // in sErr before throwing, so the caller still receives it.
                if (!File.Exists(sConsolidatedFile))
                {
                    sErr = WMsg.MsgManager.GetMessage("M_17259");
                    throw new Exception(sErr);
                }

                // The upload returns the stored URL in sUrl and an index in iRetValIndex. A result
                // below 1 counts as failure.
                if (oGateWayFileManager.UploadFile(sConsolidatedFile, ref sUrl, ref iRetValIndex, ref sErr, -1, null) < 1)
                {
                    sMessage = sErr.ToString();
                    throw new Exception(sMessage);
                }
                if (iFileIdFind > 0)
                {
                    // Looks for an active routing-history entry of sub-type Add that was sent to
                    // the current login. It searches the document's own workflow and the workflow
                    // of any task linked to the document, and the first row gives the run and
                    // routing ids.
                    stemp1[0] = "*,  SELECT WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.ROUTING_SUB_ID " +
                                 "FROM WF_RUN WR " +
                                 "INNER JOIN DOC_INFO DI ON DI.IDOC_ID=WR.OBJECT_ID " +
                                 "INNER JOIN WF_RUN_ROUTING_HISTORY WRRH ON WRRH.RUN_ID = WR.RUN_ID AND WRRH.ROUTE_SUB_TYPE = " + (int)NucleusEnumerators.WBS.WBSRouteSubType.Add +
                                 " AND WRRH.STATUS = " + (int)NucleusEnumerators.DMS.WorkFlowStatus.Active + " WHERE WR.OBJECT_TYPE = N'DOC' AND WRRH.SENT_TO = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND DI.IDOC_ID =" + iDocId.ToString() + " " +
                                 "UNION " +
                                 "SELECT  WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.ROUTING_SUB_ID  " +
                                 "FROM WF_RUN WR " +
                                 "INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WR.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 " +
                                 "INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                                 "INNER JOIN WF_RUN_ROUTING_HISTORY WRRH ON WRRH.RUN_ID = WR.RUN_ID AND WRRH.ROUTE_SUB_TYPE = " + (int)NucleusEnumerators.WBS.WBSRouteSubType.Add +
                                 " AND WRRH.STATUS = " + (int)NucleusEnumerators.DMS.WorkFlowStatus.Active + " WHERE WR.OBJECT_TYPE = N'TSK' AND WRRH.SENT_TO = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND WO.OBJECT_ID =" + iDocId.ToString();
                    iRef = oTools.GetData(oTools.Native, stemp1, ref oDsTskCheck, ref sErr);
                    if (iRef != (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // A failed lookup shows the error and returns without processing the
                        // reviewed file.
                        return;
                    }

                    if (oDsTskCheck != null && oDsTskCheck.Tables.Count > 0 && oDsTskCheck.Tables[0].Rows.Count > 0)
                    {
                        iRunId = oTools.ConvertToInt(oDsTskCheck.Tables[0].Rows[0]["RUN_ID"].ToString());
                        iRoutingId = oTools.ConvertToInt(oDsTskCheck.Tables[0].Rows[0]["ROUTING_ID"].ToString());
                        iRouteId = oTools.ConvertToInt(oDsTskCheck.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString());
                    }
                    iRef = oTools.GetDate(ref sCurrTime, ref sErr);
                    // One INPUT_MAIN row links the uploaded URL to the main file id with purpose
                    // 'Reviewed File'. Routing ids are added only when an active routing entry was
                    // found.
                    oDr = oDsInputRelayer.Tables["INPUT_MAIN"].NewRow();
                    oDr["PROCESS_ID"] = 1;
                    oDr["FILE_ID"] = iFileIdFind;
                    oDr["REVIEWED_FILE_URL"] = sUrl;
                    oDr["DESCRIPTION"] = "Attached by " + oTools.UserName;
                    oDr["ASSO_PURPOSE"] = "Reviewed File";
                    if (iRunId > 0)
                    {
                        oDr["RUN_ID"] = iRunId;
                        oDr["ROUTING_ID"] = iRoutingId;
                        oDr["ROUTING_SUB_ID"] = iRouteId;
                    }
                    oDsInputRelayer.Tables["INPUT_MAIN"].Rows.Add(oDr);
                    if (oGateWayDocument.ProcessReviewedComments(ref oDsInputRelayer, ref  sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sErr);
                    }
                }
                // An sErr left by an earlier step, such as the date lookup, is turned into an
                // exception here. The empty catch then returns it to the caller through the ref
                // parameter.
                if (sErr != string.Empty)
                    throw new Exception(sErr);

                Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a reviewed PDF locally. It copies the main file, takes the annotations of
        /// sConsolidatedFile, removes every annotation that a reply marks as Rejected, relinks
        /// freetext rich text, merges the rest into the main copy, and saves it as
        /// &lt;main&gt;_Consolidated_Reviewed_&lt;login&gt;.&lt;revision&gt;.&lt;version&gt;.pdf.
        /// AddComment then opens the attach dialog for that file as a 'Reviewed File'.
        /// </summary>
        private void CommentRejection(string sConsolidatedFile, System.Data.DataSet oDsFind, int iDId,ref System.Data.DataSet oDs)
        {
            int iRetVal = -1;
            int iFileIdFind = -1;
            string sMessage = string.Empty;
            string sMainFileName = string.Empty;
            string sFileName = string.Empty;
            string sXfdfName = string.Empty;
            string sXfdfFile = string.Empty;
            string sErr = string.Empty;
            // PDFNet is initialised here and terminated in finally, whatever happens in between.
            pdftron.PDFNet.Initialize();
            pdftron.PDF.PDFDoc mainFile = null, consFile = null;
            iDocId = iDId;
            DataSet oDsMerge;
            // Tables searched for annotations that a rejected reply points to. Unlike the
            // generation list, it includes freetext, so rejected freetext notes are removed too.
            string[] stables = new string[] { "text", "stamp", "strikeout", "underline", "circle", "fileattachment", "line", "polygon", "freetext","Sound","Highlight", "ink","square" };
            try
            {
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // The Comments folder is not wiped here, unlike in the generation methods, so a
                // consolidated file previously saved there can still be opened below.
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                DataSet ds = new DataSet();
                // CreateSpecter is always called. Its row is used only when oDsFind's first table
                // is empty, and then REV_NO_VALUE is taken from oDsConsFiles table 0, row 0.
                iRetVal = oDocumentTools.CreateSpecter(iDocId, ref ds, ref  sErr);
                if (iRetVal == (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                {

                    if (oDsFind != null && oDsFind.Tables.Count > 0 && oDsFind.Tables[0].Rows.Count == 0)
                    {
                        System.Data.DataRow dr = oDsFind.Tables[0].NewRow();
                        dr["FILE_ID"] = int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                        dr["ORIGINAL_F_NAME"] = ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        dr["REV_NO_VALUE"] = oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                        dr["LINK_OBJECT_VER_NO"]= ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString();
                        oDsFind.Tables[0].Rows.Add(dr);
                    }
                }

                // Main file copy, XFDF path and output name are all built from oDsFind's first
                // row. For example, Plan.pdf with login user1, revision B and version 2 gives
                // Plan.xfdf and Plan_Consolidated_Reviewed_user1.B.2.pdf in the Comments folder.
                if (oDsFind != null && oDsFind.Tables.Count > 0 && oDsFind.Tables[0].Rows.Count > 0)
                {
                    iFileIdFind = int.Parse(oDsFind.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sMainFileName = oDsFind.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sFileName = Path.Combine(sFilePath, sMainFileName);
                    oFileManager.Copy(iFileIdFind, sFileName, ref sMessage);
                    mainFile = new pdftron.PDF.PDFDoc(sFileName);
                    mainFile.InitSecurityHandler();
                    sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                    sXfdfFile = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName)) + ".xfdf";
                    sFileName = sXfdfName + "_Consolidated_Reviewed_" + oTools.LoginName.ToString() + "." + oDsFind.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsFind.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";
                }


                consFile = new pdftron.PDF.PDFDoc(sConsolidatedFile);
                consFile.InitSecurityHandler();
                // Annotations come from the consolidated file, not from the main file. They are
                // saved under the main file's base name with the .xfdf extension.
                using (pdftron.FDF.FDFDoc torig1 = consFile.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only))
                {
                    torig1.SaveAsXFDF(sXfdfFile);

                }
                oDsMerge = new DataSet();
                oDsMerge.ReadXml(sXfdfFile);

                // For each annotation table, every text row whose state is "Rejected" causes
                // removal of all rows whose name equals that row's inreplyto, that is, the
                // annotation it answers. The outer test needs the text table to have both the
                // state and inreplyto columns.
                for (int x = 0; x < stables.Length; x++)
                {
                    if (oDsMerge.Tables.Contains("text") && oDsMerge.Tables["text"].Columns.Contains("state") && oDsMerge.Tables["text"].Columns.Contains("inreplyto"))
                    {
                        if (oDsMerge.Tables.Contains(stables[x]))
                        {

                            for (int y = 0; y < oDsMerge.Tables["text"].Rows.Count; y++)
                            {
                                if (oDsMerge.Tables["text"].Rows[y]["state"].ToString() == "Rejected")
                                {
                                    for (int k = 0; k < oDsMerge.Tables[stables[x]].Rows.Count; k++)
                                    {

                                        if (oDsMerge.Tables["text"].Rows[y]["inreplyto"].ToString() == oDsMerge.Tables[stables[x]].Rows[k]["name"].ToString())
                                        {
                                            // k-- re-examines the index that has just been
                                            // refilled. When removing from the text table itself
                                            // at an index below y, y-- keeps y on the same reply.
                                            // For example, with text rows [A named a, R rejecting
                                            // a], y=1 finds R, A at k=0 is removed, y becomes 0
                                            // (still R), and k returns to 0 to check R.
                                            oDsMerge.Tables[stables[x]].Rows.RemoveAt(k);
                                            if (stables[x] == "text" && k < y) y--;
                                            k--;
                                        }

                                    }

                                }

                            }
                        }
                    }
                }
                {
                    // Same freetext duplication as in the generation method, with extra guards.
                    // Rich-text rows are relinked only when the freetext_id column exists, fcount1
                    // is still in range, and the row's text_id is empty, so rich text that belongs
                    // to a text note is left alone.
                    int count1 = 0;
                    int fcount1 = 0;
                    if (oDsMerge.Tables.Contains("freetext"))
                    {
                        count1 = oDsMerge.Tables["freetext"].Rows.Count;
                        for (int x = 0; x < count1; x++)
                        {
                            if (oDsMerge.Tables["freetext"].Columns.Contains("Contents") && oDsMerge.Tables["freetext"].Rows[x]["Contents"].ToString() != string.Empty)
                            {
                                if (oDsMerge.Tables["freetext"].Columns.Contains("freetext_id"))
                                {
                                    DataRow dr = oDsMerge.Tables["freetext"].NewRow();
                                    for (int y = 0; y < oDsMerge.Tables["freetext"].Columns.Count; y++)
                                    {
                                        dr[oDsMerge.Tables["freetext"].Columns[y]] = oDsMerge.Tables["freetext"].Rows[x][oDsMerge.Tables["freetext"].Columns[y]];
                                    }

                                    dr["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count;
                                    oDsMerge.Tables["freetext"].Rows.Add(dr);
                                    for (int y = fcount1; y < oDsMerge.Tables["contents-richtext"].Rows.Count; y++)
                                    {
                                        if (oDsMerge.Tables["contents-richtext"].Columns.Contains("freetext_id"))
                                            if (oDsMerge.Tables["contents-richtext"].Rows[y]["freetext_id"].ToString() != string.Empty)
                                            {
                                                fcount1 = y;
                                                break;
                                            }
                                    }
                                    if (oDsMerge.Tables.Contains("contents-richtext"))
                                    {
                                        if (oDsMerge.Tables["contents-richtext"].Columns.Contains("freetext_id") && fcount1 < oDsMerge.Tables["contents-richtext"].Rows.Count)
                                            if (oDsMerge.Tables["contents-richtext"].Columns.Contains("text_id") && oDsMerge.Tables["contents-richtext"].Rows[fcount1]["text_id"].ToString() == string.Empty)
                                                oDsMerge.Tables["contents-richtext"].Rows[fcount1]["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count - 1;
                                    }
                                    fcount1++;
                                }
                            }
                        }
                    }
                }

                // The filtered XFDF replaces the extracted file before it is merged into the main
                // copy.
                oDsMerge.WriteXml(sXfdfFile);

                using (pdftron.FDF.FDFDoc torig1 = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(sXfdfFile)))
                {
                    mainFile.FDFMerge(torig1);
                }
                consFile.Close();
                mainFile.Save(sFileName, pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
                // The saved reviewed PDF goes to the attach dialog with association type 1.
                AddComment(1, sFileName, "Reviewed File");

            }
            catch (Exception e)
            {
                // Any failure is shown to the user, and finally closes both documents and
                // terminates PDFNet.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message
            }
            finally
            {
                if (mainFile != null)
                    mainFile.Close();

                if (consFile != null)
                    consFile.Close();
                pdftron.PDFNet.Terminate();
            }
        }

        /// <summary>
        /// Variant used by Attach Reviewed File. The main file comes from oDsConsFiles table 1, or
        /// from CreateSpecter when table 1 is empty, and the annotations come from the form's
        /// stored sConsolidatedFile. Rejection filtering, freetext relinking, saving and the
        /// AddComment call are the same as in the overload above.
        /// </summary>
        private void CommentRejection()
        {
            int iFileId = -1;
            string sMessage = string.Empty;
            string sMainFileName = string.Empty;
            string sFileName = string.Empty;
            string sXfdfName = string.Empty;
            string sXfdfFile = string.Empty;
            pdftron.PDFNet.Initialize();
            pdftron.PDF.PDFDoc mainFile = null, consFile = null;

            DataSet oDsMerge;
            string[] stables = new string[] { "text",  "stamp", "strikeout", "underline", "circle", "fileattachment", "line", "polygon", "freetext" , "Sound","Highlight", "ink","square" };
            try
            {
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // This folder is not cleared here, so the preview saved by View, which
                // CommentGenerationByPDFTronService writes into it, is still in place to be read.
                string sFilePath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                //Selecting Master Document to add annotations to.

                if (oDsConsFiles != null && oDsConsFiles.Tables.Count > 0 && oDsConsFiles.Tables[1].Rows.Count > 0)
                {
                    // With a main-file row, the XFDF is named after the main file. For example,
                    // Plan.pdf gives Plan.xfdf, and the output is
                    // Plan_Consolidated_Reviewed_<login>.<revision>.<version>.pdf.
                    iFileId = int.Parse(oDsConsFiles.Tables[1].Rows[0]["FILE_ID"].ToString());
                    sMainFileName = oDsConsFiles.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sFileName = Path.Combine(sFilePath, sMainFileName);
                    oFileManager.Copy(iFileId, sFileName, ref sMessage);
                    mainFile = new pdftron.PDF.PDFDoc(sFileName);
                    mainFile.InitSecurityHandler();
                    sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                    sXfdfFile = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName) + ".xfdf");
                    sFileName = sXfdfName + "_Consolidated_Reviewed_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsConsFiles.Tables[1].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";

                }
                else
                {
                    // In the fallback, a CreateSpecter failure throws its message. The XFDF path
                    // here is derived from the consolidated file's name and folder instead of the
                    // main file's.
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    DataSet ds = new DataSet();
                    if (oDocumentTools.CreateSpecter(iDocId, ref ds, ref sMessage) != (int)NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                        throw new Exception(sMessage);
                    iFileId = int.Parse(ds.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sMainFileName = ds.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sFileName = Path.Combine(sFilePath, sMainFileName);
                    oFileManager.Copy(iFileId, sFileName, ref sMessage);
                    mainFile = new pdftron.PDF.PDFDoc(sFileName);
                    mainFile.InitSecurityHandler();
                    sXfdfFile = Path.Combine(Path.GetDirectoryName(sConsolidatedFile), Path.GetFileNameWithoutExtension(sConsolidatedFile)) + ".xfdf";
                    sXfdfName = Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileNameWithoutExtension(sFileName));
                    sFileName = sXfdfName + "_Consolidated_Reviewed_" + oTools.LoginName.ToString() + "." + oDsConsFiles.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "." + ds.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString() + ".pdf";
                }
                // sConsolidatedFile is the form field, since this overload has no parameter or
                // local of that name.
                consFile = new pdftron.PDF.PDFDoc(sConsolidatedFile);
                consFile.InitSecurityHandler();
                using (pdftron.FDF.FDFDoc torig1 = consFile.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only))
                {
                    torig1.SaveAsXFDF(sXfdfFile);

                }
                oDsMerge = new DataSet();
                oDsMerge.ReadXml(sXfdfFile);

                // Same rejection filtering as the overload above: annotations answered by a reply
                // with state "Rejected" are removed, with k and y adjusted after each RemoveAt.
                for (int x = 0; x < stables.Length; x++)
                {
                    if (oDsMerge.Tables.Contains("text") && oDsMerge.Tables["text"].Columns.Contains("state") && oDsMerge.Tables["text"].Columns.Contains("inreplyto"))
                    {
                        if (oDsMerge.Tables.Contains(stables[x]))
                        {

                            for (int y = 0; y < oDsMerge.Tables["text"].Rows.Count; y++)
                            {
                                if (oDsMerge.Tables["text"].Rows[y]["state"].ToString() == "Rejected")
                                {
                                    for (int k = 0; k < oDsMerge.Tables[stables[x]].Rows.Count; k++)
                                    {

                                        if (oDsMerge.Tables["text"].Rows[y]["inreplyto"].ToString() == oDsMerge.Tables[stables[x]].Rows[k]["name"].ToString())
                                        {
                                            oDsMerge.Tables[stables[x]].Rows.RemoveAt(k);
                                            if (stables[x] == "text" && k < y) y--;
                                            k--;
                                        }

                                    }

                                }

                            }
                        }
                    }
                }
                {
                    // Freetext rows with Contents are duplicated and the following rich-text entry
                    // is moved to the copy. The guards are the same as in the overload above.
                    int count1 = 0;
                    int fcount1 = 0;
                    if (oDsMerge.Tables.Contains("freetext"))
                    {
                        count1 = oDsMerge.Tables["freetext"].Rows.Count;
                        for (int x = 0; x < count1; x++)
                        {
                            if (oDsMerge.Tables["freetext"].Columns.Contains("Contents") && oDsMerge.Tables["freetext"].Rows[x]["Contents"].ToString() != string.Empty)
                            {
                                if (oDsMerge.Tables["freetext"].Columns.Contains("freetext_id"))
                                {
                                    DataRow dr = oDsMerge.Tables["freetext"].NewRow();
                                    for (int y = 0; y < oDsMerge.Tables["freetext"].Columns.Count; y++)
                                    {
                                        dr[oDsMerge.Tables["freetext"].Columns[y]] = oDsMerge.Tables["freetext"].Rows[x][oDsMerge.Tables["freetext"].Columns[y]];
                                    }

                                    dr["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count;
                                    oDsMerge.Tables["freetext"].Rows.Add(dr);
                                    for (int y = fcount1; y < oDsMerge.Tables["contents-richtext"].Rows.Count; y++)
                                    {
                                        if (oDsMerge.Tables["contents-richtext"].Columns.Contains("freetext_id"))
                                            if (oDsMerge.Tables["contents-richtext"].Rows[y]["freetext_id"].ToString() != string.Empty)
                                            {
                                                fcount1 = y;
                                                break;
                                            }
                                    }
                                    if (oDsMerge.Tables.Contains("contents-richtext"))
                                    {
                                        if (oDsMerge.Tables["contents-richtext"].Columns.Contains("freetext_id") && fcount1 < oDsMerge.Tables["contents-richtext"].Rows.Count)
                                            if (oDsMerge.Tables["contents-richtext"].Columns.Contains("text_id") && oDsMerge.Tables["contents-richtext"].Rows[fcount1]["text_id"].ToString() == string.Empty)
                                                oDsMerge.Tables["contents-richtext"].Rows[fcount1]["freetext_id"] = oDsMerge.Tables["freetext"].Rows.Count - 1;
                                    }
                                    fcount1++;
                                }
                            }
                        }
                    }
                }

                oDsMerge.WriteXml(sXfdfFile);

                using (pdftron.FDF.FDFDoc torig1 = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(sXfdfFile)))
                {
                    mainFile.FDFMerge(torig1);
                }
                consFile.Close();
                mainFile.Save(sFileName, pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
                // Hands the reviewed PDF to the attach dialog as association type 1, 'Reviewed
                // File'.
                AddComment(1, sFileName, "Reviewed File");
            }
            
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message
            }
            finally
            {
                if (mainFile != null)
                    mainFile.Close();

                if (consFile != null)
                    consFile.Close();
                pdftron.PDFNet.Terminate();

            }
        }
        /// <summary>
        /// Attach Reviewed File handler. It uses the preview path that View stored and runs
        /// CommentRejection(), which reads the field directly. The designer hides this button, and
        /// FillGrid enables or disables it along with the others.
        /// </summary>
        private void btnAttachReviewedFile_Click(object sender, EventArgs e)
        {
            CSecurity oSecurity;
            string sConsolidatedFile = string.Empty;
            try
            {
                oSecurity = new CSecurity(ref oTools);
                {
                    string sTempPath = Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                    // The path is taken only while the Comments folder exists. Without a stored
                    // preview, message M_17268 is raised, so View must succeed before this handler
                    // can do any work.
                    if (Directory.Exists(sTempPath))
                    {
                        sConsolidatedFile = this.sConsolidatedFile;
                    }
                    if(sConsolidatedFile != string.Empty)
                        CommentRejection();
                    else if (sConsolidatedFile == string.Empty)
                     throw new Exception(WMsg.MsgManager.GetMessage("M_17268"));
                }
            }
            catch (Exception exc)
            {

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message

            }
        }
        #endregion

        #region Checkbox Events
        /// <summary>
        /// Writes 1 or 0 into ICHK for every row of table 0, the grid's data source. The
        /// consolidation loops read ICHK with int.Parse, so the values must stay parseable as 1 or
        /// 0. gvcConsComment_ValidateRow detaches this handler while it updates the box, so that
        /// update does not overwrite individual ticks.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSelectAll.Checked)
                {
                    foreach (System.Data.DataRow itempRow in oDsConsFiles.Tables[0].Rows)
                    {
                        itempRow["ICHK"] = 1;
                    }
                }
                else if (!chkSelectAll.Checked)
                {
                    foreach (System.Data.DataRow itempRow in oDsConsFiles.Tables[0].Rows)
                    {
                        itempRow["ICHK"] = 0;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//FeedBack Message

            }
        }

        /// <summary>
        /// Keeps the Select All box in step with individual ticks. It posts the cell editor into
        /// the row, accepts the changes, then sets the box to checked only when no row has ICHK =
        /// 0. An empty table leaves the box unchecked.
        /// </summary>
        private void gvcConsComment_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {

            DataRow[] foundRows = null;
            try
            {

                gvcConsComment.PostEditor();
                oDsConsFiles.Tables[0].AcceptChanges();
                // The CheckedChanged handler is detached before Checked is set, otherwise
                // chkSelectAll_CheckedChanged would run and force every row to the new value.
                chkSelectAll.CheckedChanged -= new System.EventHandler(this.chkSelectAll_CheckedChanged);
                if (oDsConsFiles == null || oDsConsFiles.Tables.Count == 0 || oDsConsFiles.Tables[0].Rows.Count == 0)
                {
                    chkSelectAll.Checked = false;
                    return;
                }
                foundRows = oDsConsFiles.Tables[0].Select("ICHK=0");
                if (foundRows.Length != 0)
                {
                    chkSelectAll.Checked = false;
                }
                else if (foundRows.Length == 0)
                {
                    chkSelectAll.Checked = true;
                }
            }
            catch
            {
            }
            finally
            {
                // Reattaching in finally means the handler comes back even after the early return
                // for an empty table or an exception.
                chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);

            }
        }
        #endregion

        /// <summary>
        /// Reloads the candidate list with or without older revisions. ICHK values are recomputed
        /// by the query, so the user's earlier ticks are replaced by its defaults, while a single
        /// chosen main-file row is kept.
        /// </summary>
        private void chkShowRevs_CheckStateChanged(object sender, EventArgs e)
        {
            FillGrid();
        }
    }
}
#endregion
#endregion
#endregion
