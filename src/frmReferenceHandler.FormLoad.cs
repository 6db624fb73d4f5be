/*
 * Prepares the reference-handler form when it loads. It fills the file-icon lists and binds the
 * xtlXrefs tree to an "XREFVIEW" table, built in one of three ways: the normal flow reads
 * cross-references from the source file or the database, the IsFromBOM flow reuses a supplied
 * view, and the ShowBOM flow builds a document structure and downloads the root file to a temp
 * folder. The main file's extension (sMFileExt) then decides which BOM, clear/reset, audit and
 * purge controls are shown. The fetch mode and option are read from per-user, per-document or
 * per-extension settings, shown as labels, and written back into oDsDocDetials. Errors go to a
 * single catch that either closes the form or shows a message, and always logs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Microsoft.Win32;
namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region  " Events."

        /// <summary>
        /// Runs in three exclusive branches chosen by IsFromBOM and ShowBOM, followed by steps
        /// shared by all of them. sMFileExt is the value that links the branches to the shared
        /// part: each branch sets it from the main file, and everything after the branches uses it
        /// to choose controls and fetch settings.
        /// </summary>
        private void frmReferenceHandler_Load(System.Object sender, System.EventArgs e)
        {
            // The check-out-by column is hidden (index -1) unless the form is for check-out. The
            // check-in test runs after it, so when IsForCheckIN is true the column ends up at
            // index 8 either way.
            if (IsForCheckOut == false)
                tcCOUT_BY.VisibleIndex = -1;
            if (IsForCheckIN)
                tcCOUT_BY.VisibleIndex = 8;
            DataRow[] dRow = null;

            string sMFileExt = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsTemp = new DataSet();
            string sErrMsg = string.Empty;
            int iResult = -1;
            chkPurgeAll.Visible = false;
            chkAudit.Visible = false;
            // This helper form is only used to set igpbFetchOptions when fetching is disabled. The
            // finally block disposes it, so it is released on every exit, including the early
            // returns.
            frmFetchOptions frm_Fetch_Options = new frmFetchOptions(ref oTools);
            WBizLogics.CBom objBomMgr = new WBizLogics.CBom();
            try
            {
                // The icon tables are cached on oTools, so LoadFilesIcons runs only when either
                // table is still missing. Every later load of the form reuses the cached tables.
                if (oTools.objIconArray == null || oTools.objAListIcon == null)
                {
                    oTools.LoadFilesIcons(this.imgImages32);
                }
             
                    CheckResetControlSettings();
                GetPartialSearchWidth();

                int CurrentFileID = Convert.ToInt32(-1);

                // Each pass adds the icon from column 2 to imlFileIcons and a combo item with
                // image index i whose value is the upper-cased text from column 1. The index i
                // matches the icon added in the same pass only if imlFileIcons starts the loop
                // empty.
                if (oTools.objIconArray != null && oTools.objAListIcon != null)
                {
                    objIconArray = oTools.objIconArray; 
                    objAListIcon = oTools.objAListIcon;                    
             
                    for (int i = 0; i < objAListIcon.Count; i++)
                    {
                        imlFileIcons.Images.Add((Icon)objIconArray[0, i, 2]);
                        ricboIcon.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", objIconArray[0, i, 1].ToString().ToUpper(), i));
                    }


                }
             
                // Registers the icon combo editor with the tree list so that its columns can show
                // file icons.
                this.xtlXrefs.RepositoryItems.Add(ricboIcon);
                // iOrderID is read only when the first details table has an IORDER_ID column and
                // at least one row. If the value cannot be parsed, TryParse leaves iOrderID at 0.
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0 && oDsDocDetials.Tables[0].Columns.Contains("IORDER_ID"))
                {
                    Int32.TryParse(Convert.ToString(oDsDocDetials.Tables[0].Rows[0]["IORDER_ID"]), out this.iOrderID);
                }

                // Normal flow, used when the form is neither opened from a BOM nor showing one.
                // The main file, its order id and its workflow team come from the SOURCE_DATA
                // table.
                if (this.IsFromBOM == false && this.ShowBOM == false)
                {
                    if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 &&
                        oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0)
                    {
                        txtMainFilename.Text = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                        CurrentFileID = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());
                        // The workflow team id and name are assigned only when non-empty, so a
                        // blank value keeps whatever the fields held before.
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            iWFteamId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["WF_TEAM_ID"].ToString());
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                            sWfTeamName = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["WF_TEAM_NAME"].ToString();
                        // isFirstTimeLoad is read only when the column exists. Otherwise the field
                        // keeps its prior value.
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Columns.Contains("IS_FIRSTTIME_LOAD"))
                        {
                            Int32.TryParse(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IS_FIRSTTIME_LOAD"].ToString(), out isFirstTimeLoad);
                        }
                    }


                    // This first takes the extension from the path text. When the file exists on
                    // disk, GetOriginalFileName replaces sMFileExt through its out parameter, so
                    // later extension checks use that value.
                    sMFileExt = System.IO.Path.GetExtension(txtMainFilename.Text).ToUpper();
                    string sSTELLENT_NAME = string.Empty;
                    string sVERSION_NO = string.Empty;
                    DocumentTools oDocUtility = new DocumentTools(ref oTools);
                    if (this.txtMainFilename.Text != string.Empty)
                    {
                        if (File.Exists(this.txtMainFilename.Text))
                            oDocUtility.GetOriginalFileName(this.txtMainFilename.Text, out sSTELLENT_NAME, out sMFileExt, out sVERSION_NO);
                    }
                    #region " Get the x-refs."
                    // With bFetchXref set, cross-references come either from a preloaded oDsXrefs
                    // or from the native application. Without it, they are built from the main
                    // file and matched against the database.
                    if (this.bFetchXref == true)
                    {
                        // For any extension other than .ASM, .SLDASM, .SLDPRT, .IAM and .IPT, the
                        // FETCH_RASTER_XREF setting is read into iSAddRasterImages. GetData
                        // returning 1 is treated as success.
                        if (sMFileExt.ToUpper() != ".ASM" && sMFileExt.ToUpper() != ".SLDASM" && sMFileExt.ToUpper() != ".SLDPRT"
                               && sMFileExt.ToUpper() != ".IAM" && sMFileExt.ToUpper() != ".IPT")
                        {
                            sSql = new string[1];
                            sSql[0] = "*, SELECT FETCH_RASTER_XREF FROM CONFIG_DOC ";

                            iResult = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sErrMsg);
                            if (iResult == 1)
                            {
                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {

                                    Int32.TryParse(oDsTemp.Tables[0].Rows[0]["FETCH_RASTER_XREF"].ToString(), out iSAddRasterImages);
                                }
                            }
                        }
                       
                        // If oDsXrefs already holds rows, the tree is bound to its XREFVIEW table
                        // and Fetch is disabled. Otherwise GetXrefsFromNativeApplication is asked
                        // to produce the references.
                        if (this.oDsXrefs != null &&
                            this.oDsXrefs.Tables.Count > 0 && this.oDsXrefs.Tables[0].Rows.Count > 0)
                        {
                            this.btnFetch.Enabled = false;
                            this.xtlXrefs.DataSource = this.oDsXrefs.Tables["XREFVIEW"].DefaultView;
                            this.xtlXrefs.KeyFieldName = "SL_No";
                            this.xtlXrefs.ParentFieldName = "SL_No";
                            this.xtlXrefs.ExpandAll();
                        }
                        else
                        {
                            
                            GetXrefsFromNativeApplication();
                        }

                       
                        // Marks the fetch as done for this load, whichever source supplied the
                        // references.
                        this.bFetchClicked = true;


                    }
                    #endregion
                    else
                    {
                        AppLink.AppLinkTools oAppTools = new AppLink.AppLinkTools();
                        string ErrStatus = string.Empty;
                        // MakeXrefDataSet returning 1 means an empty cross-reference dataset was
                        // built into oDsXrefs. Add_MainFile must also return 1 before any database
                        // matching or tree binding is done.
                        if (oAppTools.MakeXrefDataSet(ref this.oDsXrefs, ref ErrStatus) == 1)
                        {
                            if (Add_MainFile(ref this.oDsXrefs, txtMainFilename.Text) == 1)
                            {
                                sSql = new string[1];
                                // The assembly types .ASM, .SLDASM and .IAM are matched by file
                                // name alone. Any other extension also filters on ORDER_ID =
                                // CurrentFileID and appends a second statement for
                                // FETCH_RASTER_XREF, which is read from Tables[1] further down.
                                // CurrentFileID stays -1 unless SOURCE_DATA supplied an IORDER_ID.
                                if (sMFileExt.ToUpper() == ".ASM" || sMFileExt.ToUpper() == ".SLDASM"
                                    || sMFileExt.ToUpper() == ".IAM")
                                    sSql[0] = @"*,SELECT ORIGINAL_F_NAME,IDOC_ID,INT_REV_NO as REVISION_NO FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE FILE_INDEX.ORIGINAL_F_NAME =  N'" + EscapeSqlLiteral(System.IO.Path.GetFileName(txtMainFilename.Text.ToUpper())) + "'";
                                else
                                    sSql[0] = @"*,SELECT ORIGINAL_F_NAME,IDOC_ID,INT_REV_NO as REVISION_NO, IS_DEPENDENT FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE FILE_INDEX.ORIGINAL_F_NAME =  N'" + EscapeSqlLiteral(System.IO.Path.GetFileName(txtMainFilename.Text.ToUpper())) + "' AND ORDER_ID =" + CurrentFileID.ToString() + " ; SELECT FETCH_RASTER_XREF FROM CONFIG_DOC ";

                                iResult = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sErrMsg);
                                if (iResult == 1)
                                {
                                    if (oDsTemp != null && oDsTemp.Tables.Count > 0)
                                    {
                                        DataRow drRow = null;
                                        for (int i = 0; i < oDsTemp.Tables[0].Rows.Count; i++)
                                        {
                                            drRow = oDsTemp.Tables[0].Rows[i];
                                            // Each document returned by the database is matched to
                                            // the FILES row with the same upper-cased name. A
                                            // match is marked Linked and given the document id and
                                            // revision. IS_DEPENDENT is copied only when both
                                            // tables have that column.
                                            dRow = this.oDsXrefs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(drRow["ORIGINAL_F_NAME"].ToString().ToUpper()) + "'");
                                            if (dRow.Length > 0)
                                            {
                                                dRow[0]["WRENCH_STATUS"] = (int)IPStatus.Linked;
                                                dRow[0]["IDOC_ID"] = drRow["IDOC_ID"];
                                                dRow[0]["REVISION_NO"] = drRow["REVISION_NO"];
                                                if (oDsTemp.Tables[0].Columns.Contains("IS_DEPENDENT") && this.oDsXrefs.Tables[0].Columns.Contains("IS_DEPENDENT"))
                                                    dRow[0]["IS_DEPENDENT"] = drRow["IS_DEPENDENT"];
                                                // Accepting each edited row, and then the whole
                                                // dataset, keeps these database values from showing
                                                // as pending changes.
                                                dRow[0].AcceptChanges();
                                            }
                                        }

                                        this.oDsXrefs.AcceptChanges();
                                        // Only the non-assembly query returns a second table. For
                                        // assemblies this check fails and iSAddRasterImages keeps
                                        // its previous value.
                                        if (oDsTemp != null && oDsTemp.Tables.Count > 1 && oDsTemp.Tables[1].Rows.Count > 0)
                                        {
                                            Int32.TryParse(oDsTemp.Tables[1].Rows[0]["FETCH_RASTER_XREF"].ToString(),out iSAddRasterImages);
                                        }
                                    }
                                }

                                this.xtlXrefs.ClearNodes();
                                // Old nodes are cleared first. The tree is rebound only when
                                // CreateXrefViewTable reports 1 after deriving XREFVIEW from the
                                // updated tables.
                                if (this.CreateXrefViewTable(ref this.oDsXrefs) == 1)
                                {
                                    this.xtlXrefs.DataSource = this.oDsXrefs.Tables["XREFVIEW"].DefaultView;
                                    this.xtlXrefs.KeyFieldName = "SL_No";
                                    this.xtlXrefs.ParentFieldName = "SL_No";
                                    this.xtlXrefs.ExpandAll();
                                }
                             

                            }
                        }
                        else
                        {
                            #region " Get the x-refs."
                            if (sMFileExt.ToUpper() != ".ASM" || sMFileExt.ToUpper() != ".SLDASM" && sMFileExt.ToUpper() != ".SLDPRT"
                               && sMFileExt.ToUpper() != ".IAM" && sMFileExt.ToUpper() != ".IPT")
                            {
                                sSql = new string[1];
                                sSql[0] = "*, SELECT FETCH_RASTER_XREF FROM CONFIG_DOC ";

                                iResult = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sErrMsg);
                                if (iResult == 1)
                                {
                                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                    {
                                        Int32.TryParse(oDsTemp.Tables[0].Rows[0]["FETCH_RASTER_XREF"].ToString(),out iSAddRasterImages);
                                    }
                                }
                            }
                            #endregion
                        }
                        this.xtlXrefs.Refresh();

                    }

                }
                else if (this.IsFromBOM == true)
                {

                    if ((this.oDsXrefs != null &&
                    this.oDsXrefs.Tables.Count > 0 && this.oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0))
                    {
                        dRow = this.oDsXrefs.Tables["XREFVIEW"].Select("IS_ROOT=1");
                        // When no root row exists, the main file name and extension stay as they
                        // were, but the tree is still bound to the supplied view.
                        if (dRow.Length > 0)
                        {
                            this.txtMainFilename.Text = dRow[0]["FILE_PATH"].ToString();
                            sMFileExt = System.IO.Path.GetExtension(txtMainFilename.Text).ToUpper();
                            string sSTELLENT_NAME = string.Empty;
                            string sVERSION_NO = string.Empty;

                            DocumentTools oDocUtility = new DocumentTools(ref oTools);
                            if (this.txtMainFilename.Text != string.Empty)
                            {
                                if (File.Exists(this.txtMainFilename.Text))
                                    oDocUtility.GetOriginalFileName(this.txtMainFilename.Text, out sSTELLENT_NAME, out sMFileExt, out sVERSION_NO);
                            }
                        }

                        this.xtlXrefs.ClearNodes();
                        this.xtlXrefs.DataSource = this.oDsXrefs.Tables["XREFVIEW"].DefaultView;
                        this.xtlXrefs.KeyFieldName = "SL_No";
                        this.xtlXrefs.ParentFieldName = "SL_No";
                        this.xtlXrefs.ExpandAll();
                        this.xtlXrefs.Refresh();
                    }
                }
                else if (this.ShowBOM == true)
                {


                    if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 &&
                         oDsDocDetials.Tables[0].Rows.Count > 0)
                    {
                        txtMainFilename.Text = oDsDocDetials.Tables[0].Rows[0]["SOURCE_FILE"].ToString();
                        CurrentFileID = -2;
                    }




                    DataSet dsDocumentProperties = null;
                    // dsDocumentProperties is passed in as null and filled by DocumentStructure.
                    // Its first row must carry FILE_ID, which the download step uses further down.
                    objBomMgr.DocumentStructure(iBOM_DOCID, iBOM_DocRevNo, ref dsDocumentProperties, ref sErrMsg);

                    Create3DViewTable(dsDocumentProperties, ref this.oDsXrefs);
                    DataTable dtDocHierarchy = this.oDsXrefs.Tables["XREFVIEW"];
                    DataView dView = dtDocHierarchy.DefaultView;
                    dView.Sort = "IDOC_ID";
                    DataSet dsMULTIPLE_DOCS = new DataSet();
                    dsMULTIPLE_DOCS.Tables.Add("XREFS");
                    dsMULTIPLE_DOCS.Tables["XREFS"].Columns.Add("DOC_NO", typeof(string));
                    dsMULTIPLE_DOCS.Tables["XREFS"].Columns.Add("FILE_NAME", typeof(string));
                    dsMULTIPLE_DOCS.Tables["XREFS"].Columns.Add("PART_NO", typeof(string));
                    
                        // A row is collected when any other row shares its IDOC_ID. For example,
                        // if document 7 appears in rows 2 and 5, both rows are added to the
                        // details list.
                        for (int index = 0; index < dView.Table.Rows.Count; index++)
                        {
                            if (dView.Table.Select("IDOC_ID = '" + dView.Table.Rows[index]["IDOC_ID"].ToString() + "'").Length > 1)
                            {
                                DataRow drNew = dsMULTIPLE_DOCS.Tables["XREFS"].NewRow();
                                drNew["DOC_NO"] = dView.Table.Rows[index]["DOC_NO"].ToString();
                                drNew["FILE_NAME"] = dView.Table.Rows[index]["FILE_NAME"].ToString();
                                drNew["PART_NO"] = dView.Table.Rows[index]["PART_NO"].ToString();
                                dsMULTIPLE_DOCS.Tables["XREFS"].Rows.Add(drNew);
                                dsMULTIPLE_DOCS.AcceptChanges();
                            }
                        }
                        // If any document is linked to more than one part, the details dialog is
                        // shown modally. The thrown message is then matched in the catch block,
                        // which closes the form without showing a second message.
                        if (dsMULTIPLE_DOCS.Tables["XREFS"].Rows.Count > 0)
                        {
                            frmMessageDetails fMsgDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            fMsgDetails.sShowMessage = "Some of the files/documents in this Assembly seem to be linked to multiple parts due to which \nsystem is unable to Build the BOM. Please click here for more information.";
                            fMsgDetails.UIFrom = "frmReferenceHandler";
                            fMsgDetails.oDsDetails = dsMULTIPLE_DOCS;
                            fMsgDetails.ShowDialog();
                            throw new Exception("linked with more than one Part.");
                        }

                    this.xtlXrefs.ClearNodes();
                    this.xtlXrefs.DataSource = this.oDsXrefs.Tables["XREFVIEW"].DefaultView;
                    this.xtlXrefs.KeyFieldName = "SL_No";
                    this.xtlXrefs.ParentFieldName = "SL_No";
                    // Check-in and replace columns are hidden because this view only shows the BOM
                    // structure.
                    this.xtlXrefs.Columns["CHECK_IN"].Visible = false;
                    this.xtlXrefs.Columns["REPLACE"].Visible = false;
                    this.xtlXrefs.ExpandAll();
                    this.xtlXrefs.Refresh();

                    sMFileExt = System.IO.Path.GetExtension(txtMainFilename.Text).ToUpper();

                    if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 &&
                       oDsDocDetials.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1 &&
                            this.ShowBOM == false)
                            this.chkCheckIn.Visible = true;
                        else
                            this.chkCheckIn.Visible = false;
                    }
                    else
                    {
                        this.chkCheckIn.Visible = false;
                    }

                    string fName = System.IO.Path.GetFileName(txtMainFilename.Text);
                    Utilities.DocumentTools oDocMngr = new Utilities.DocumentTools(ref oTools);
                    WSecurity.Tools oWSecurity = new WSecurity.Tools(ref oTools);
                    // The download target is the system temp path plus "WRENCHTEMP" with a
                    // trailing backslash. Spaces in the file name become underscores. For example,
                    // "main part.asm" becomes "...\WRENCHTEMP\main_part.asm".
                    string sDestFilePathWthPrefix = System.IO.Path.GetTempPath() + "WRENCHTEMP";
                    string sDestFilePath = string.Empty;
                    // Create a folder as System Defaults\Application Data\Temporary Files 
                    if (!Directory.Exists(sDestFilePathWthPrefix))
                        Directory.CreateDirectory(sDestFilePathWthPrefix);
                    if (sDestFilePathWthPrefix[sDestFilePathWthPrefix.Length - 1].ToString().Equals("\\") == false)
                    {
                        sDestFilePathWthPrefix += "\\";
                    }

                    sDestFilePath = sDestFilePathWthPrefix;
                    if (fName.Contains(" "))
                    {
                        fName = fName.Replace(" ", "_");
                    }
                    sDestFilePathWthPrefix += fName;

                    // DownloadFile receives a one-row request table. The existence and overwrite
                    // flags are all set to 1, and the row holds the root's FILE_ID and the full
                    // target path.
                    DataTable dtXref = new DataTable("DOWNLOAD");

                    dtXref.Columns.Add("TARGET_FILE_EXISTS", typeof(string));
                    dtXref.Columns.Add("CAN_OVER_WRITE", typeof(string));
                    dtXref.Columns.Add("NEEDS_OVER_WRITE", typeof(string));
                    dtXref.Columns.Add("FILE_ID", typeof(string));
                    dtXref.Columns.Add("TARGET_LOCATION", typeof(string));
                    DataRow dRowInputXrefs = dtXref.NewRow();

                    dRowInputXrefs["TARGET_FILE_EXISTS"] = 1;
                    dRowInputXrefs["CAN_OVER_WRITE"] = 1;
                    dRowInputXrefs["NEEDS_OVER_WRITE"] = 1;
                    dRowInputXrefs["FILE_ID"] = dsDocumentProperties.Tables[0].Rows[0]["FILE_ID"];
                    dRowInputXrefs["TARGET_LOCATION"] = sDestFilePathWthPrefix;
                    dtXref.Rows.Add(dRowInputXrefs);

                    dtXref.AcceptChanges();

                    int returnStatus = Int32.MinValue;

                    returnStatus = oDocMngr.DownloadFile(dtXref, ref sErrMsg);
                    // Any status other than -1 counts as a download. When the downloaded file
                    // exists, the extension is replaced from it through GetOriginalFileName.
                    if (returnStatus != -1)
                    {
                        string sFileName = string.Empty;
                        string strVers = string.Empty;
                        DocumentTools oDocUtils = new DocumentTools(ref oTools);
                        if (sDestFilePathWthPrefix != string.Empty)
                        {
                            if (File.Exists(sDestFilePathWthPrefix))
                                oDocUtils.GetOriginalFileName(sDestFilePathWthPrefix, out sFileName, out sMFileExt, out strVers);
                        }
                    }
                }
                // With BOM integration on and a CAD extension (.ASM, .PAR, .PSM, .SLDASM, .SLDPRT,
                // .IAM, .IPT), clear/reset is forced on and hidden, and the part number and
                // quantity columns are placed at indexes 2 and 3. The Build BOM button shows only
                // in the two BOM flows.
                if (oTools.IntegrateBOM == 1)
                {
                    if (sMFileExt.ToUpper() == ".ASM" || sMFileExt.ToUpper() == ".PAR" || sMFileExt.ToUpper() == ".PSM"
                               || sMFileExt.ToUpper() == ".SLDASM" || sMFileExt.ToUpper() == ".SLDPRT" || sMFileExt.ToUpper() == ".IAM"
                               || sMFileExt.ToUpper() == ".IPT")
                    {
                        chkClearReset.Visible = false;
                        chkClearReset.Checked = true;
                        tcPart_no.VisibleIndex = 2;
                        tcQuantity.VisibleIndex = 3;
                        if (IsFromBOM || ShowBOM)
                            btnBuildBom.Visible = true;
                        else
                            btnBuildBom.Visible = false;
                    }
                    else
                    {
                        chkClearReset.Visible = true;
                        tcPart_no.VisibleIndex = -1;
                        tcQuantity.VisibleIndex = -1;
                        btnBuildBom.Visible = false;
                    }
                }
                else
                    btnBuildBom.Visible = false;

                // This runs whether or not BOM integration is on. For the same CAD extensions,
                // clear/reset is always checked and hidden. For other extensions it is shown, and
                // its checked state is left as it is.
                if (sMFileExt.ToUpper() == ".ASM" || sMFileExt.ToUpper() == ".PAR" 
                    || sMFileExt.ToUpper() == ".PSM" || sMFileExt.ToUpper() == ".SLDASM" 
                    || sMFileExt.ToUpper() == ".SLDPRT" || sMFileExt.ToUpper() == ".IAM"
                               || sMFileExt.ToUpper() == ".IPT")
                {
                    chkClearReset.Visible = false;
                    chkClearReset.Checked = true;

                }
                else
                {
                    chkClearReset.Visible = true;
                }

                // For .DGN files the audit and purge navigation items are disabled.
                if (sMFileExt.ToUpper() == ".DGN")
                {
                    this.navBarAudit.Enabled = false;
                    this.navBarPurge.Enabled = false;

                }
                // The purge and audit checkboxes, hidden at the start, are shown only when the
                // extension maps to AutoCAD.
                this.iApplicationType= GetApplicationType(sMFileExt);
                if (iApplicationType == (int)DocumentTools.LinkApplication.AutoCAD)
                {
                    chkPurgeAll.Visible = true;
                    chkAudit.Visible = true;
                    SetPurgeCheckBox();
                }
                iResult = -1;

                sSql = new string[1];

                // A new table is added on each load. All reads below use Tables[0], so they refer
                // to the table just added only when oDsFetchOptions has no tables beforehand.
                oDsFetchOptions.Tables.Add();
                oDsFetchOptions.Tables[0].Columns.Add("FETCH_OPTION", typeof(Int32));
                oDsFetchOptions.Tables[0].Columns.Add("FETCH_MODE", typeof(Int32));
                oDsFetchOptions.Tables[0].Columns.Add("FILE_PATH");
                DataSet oDsFetchMode = new DataSet();
                // By default the fetch settings come from the current user's row for this
                // extension. For check-in, the query is replaced by the document's own settings in
                // DOC_INFO. If IDOC_ID cannot be parsed, that query uses IDOC_ID = 0.
                sSql[0] = "*,SELECT FETCH_MODE, FETCH_OPTION,FILE_TYPE FROM USER_FETCH_MODE_SETTINGS  WHERE LOGIN_NAME=  N'" + EscapeSqlLiteral(oTools.LoginName) + "' and FILE_TYPE=   N'" + EscapeSqlLiteral(sMFileExt) + "'";
                if (IsForCheckIN)
                {
                    if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables.Contains("SOURCE_DATA"))
                    {
                        int idocID = 0;
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows[0] != null)
                        {
                            Int32.TryParse(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString(), out idocID);
                            sSql[0] = "*, SELECT FETCH_MODE, FETCH_OPTION from DOC_INFO WHERE IDOC_ID = " + idocID;
                        }
                    }
                }
                iResult = oTools.GetData(oTools.Native, sSql, ref oDsFetchMode, ref sErrMsg);
                // A failed query ends the load here. The finally block still disposes the helper
                // form, but the check-in, sort and notification steps below are skipped.
                if (iResult == -1)
                    return;
                if (oDsFetchMode != null && oDsFetchMode.Tables.Count > 0 && oDsFetchMode.Tables[0].Rows.Count > 0)
                {
                    DataRow dRowFetchOptions = oDsFetchOptions.Tables[0].NewRow();
                    // Blank FETCH_OPTION or FETCH_MODE values fall back to 0. Mode 0 is labelled
                    // Automatic; mode 1 is labelled Express, with options 0 to 3 each given a
                    // description. Any other value leaves the labels unchanged.
                    if (oDsFetchMode.Tables[0].Rows[0]["FETCH_OPTION"].ToString().Length > 0)
                        dRowFetchOptions["FETCH_OPTION"] = oDsFetchMode.Tables[0].Rows[0]["FETCH_OPTION"];
                    else
                        dRowFetchOptions["FETCH_OPTION"] = 0;
                    if (oDsFetchMode.Tables[0].Rows[0]["FETCH_MODE"].ToString().Length > 0)
                        dRowFetchOptions["FETCH_MODE"] = oDsFetchMode.Tables[0].Rows[0]["FETCH_MODE"];
                    else
                        dRowFetchOptions["FETCH_MODE"] = 0;
                    dRowFetchOptions["FILE_PATH"] = txtMainFilename.Text;
                    oDsFetchOptions.Tables[0].Rows.Add(dRowFetchOptions);
                    if (Convert.ToInt32(dRowFetchOptions["FETCH_MODE"].ToString()) == 0)
                    {
                        lblFetchModeDesc.Text = "Automatic";
                        lblFetchOptionDesc.Text = "";
                    }
                    else if (Convert.ToInt32(dRowFetchOptions["FETCH_MODE"].ToString()) == 1)
                    {
                        this.lblFetchModeDesc.Text = "Express";
                        if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 0)
                        {
                            this.lblFetchOptionDesc.Text = "Consider files from the same folder only";
                        }
                        else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 1)
                        {
                            this.lblFetchOptionDesc.Text = "Consider files from the same folder and all its sub folders";
                        }
                        else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 2)
                        {
                            this.lblFetchOptionDesc.Text = "Consider files and folders from the same folder";

                        }
                        else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 3)
                        {
                            this.lblFetchOptionDesc.Text = "Auto link sub folder contents to its parent file based on the same name";

                        }
                    }


                }
                else
                {
                    // When no user or document setting exists, the mode falls back to the default
                    // for the extension in DOC_LINK_TYPES, with the option fixed at 0. For
                    // example, mode 1 shows "Express" and "Consider files from the same folder
                    // only".
                    sSql[0] = "*,SELECT FETCH_MODE FROM DOC_LINK_TYPES WHERE EXTENSION =  N'" + EscapeSqlLiteral(sMFileExt) + "'";

                    iResult = oTools.GetData(oTools.Native, sSql, ref oDsFetchMode, ref sErrMsg);
                    if (iResult == -1)
                        return;
                    if (oDsFetchMode != null && oDsFetchMode.Tables.Count > 0 && oDsFetchMode.Tables[0].Rows.Count > 0)
                    {
                        DataRow dRowFetchOptions = oDsFetchOptions.Tables[0].NewRow();
                        dRowFetchOptions["FETCH_OPTION"] = 0;
                        dRowFetchOptions["FETCH_MODE"] = oDsFetchMode.Tables[0].Rows[0]["FETCH_MODE"];
                        dRowFetchOptions["FILE_PATH"] = txtMainFilename.Text;
                        oDsFetchOptions.Tables[0].Rows.Add(dRowFetchOptions);
                        if (Convert.ToInt32(dRowFetchOptions["FETCH_MODE"].ToString()) == 0)
                        {
                            lblFetchModeDesc.Text = "Automatic";
                            lblFetchOptionDesc.Text = "";
                        }
                        else if (Convert.ToInt32(dRowFetchOptions["FETCH_MODE"].ToString()) == 1)
                        {
                            this.lblFetchModeDesc.Text = "Express";
                            if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 0)
                            {
                                this.lblFetchOptionDesc.Text = "Consider files from the same folder only";
                            }
                            else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 1)
                            {
                                this.lblFetchOptionDesc.Text = "Consider files from the same folder and all its sub folders";
                            }
                            else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 2)
                            {
                                this.lblFetchOptionDesc.Text = "Consider files and folders from the same folder";

                            }
                            else if (Convert.ToInt32(dRowFetchOptions["FETCH_OPTION"].ToString()) == 3)
                            {
                                this.lblFetchOptionDesc.Text = "Auto link sub folder contents to its parent file based on the same name";

                            }

                        }
                    }
                }
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                {
                    // DISABLE_FETCH = 1 disables the link options and marks the fetch-options
                    // form. If the column is missing, the link options are also disabled.
                    if (oDsDocDetials.Tables[0].Columns.Contains("DISABLE_FETCH"))
                    {
                        if (Convert.ToInt32(oDsDocDetials.Tables[0].Rows[0]["DISABLE_FETCH"]) == 1)
                        {
                            frm_Fetch_Options.igpbFetchOptions = 1;
                            this.lnklblLinkOptions.Enabled = false;
                        }
                        else
                        {
                            this.lnklblLinkOptions.Enabled = true;
                        }
                    }
                    else
                        this.lnklblLinkOptions.Enabled = false;

                    // The chosen mode and option are copied into the first details row and
                    // accepted, so later code reads them from oDsDocDetials without them appearing
                    // as edits.
                    if (oDsFetchOptions != null && oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                    {
                        if (oDsDocDetials.Tables[0].Columns.Contains("FETCH_MODE") && oDsDocDetials.Tables[0].Columns.Contains("FETCH_OPTION"))
                        {
                            oDsDocDetials.Tables[0].Rows[0]["FETCH_MODE"] = oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"];
                            oDsDocDetials.Tables[0].Rows[0]["FETCH_OPTION"] = oDsFetchOptions.Tables[0].Rows[0]["FETCH_OPTION"];
                            oDsDocDetials.AcceptChanges();
                        }
                    }
                }
                // The check-in box is pre-ticked from CheckInCache.xml in the application folder.
                // Only a non-zero first cell of the first row ticks it, and a missing file or
                // unparsable value leaves it unticked.
                if (this.chkCheckIn.Visible == true)
                {
                    
                        string sChkInfilePath = System.IO.Path.Combine(oTools.ApplicationPath + @"\", "CheckInCache.xml");
                        DataSet dsChkin = new DataSet();
                        if (File.Exists(sChkInfilePath))
                        {
                            dsChkin.ReadXml(sChkInfilePath);
                            if (dsChkin != null && dsChkin.Tables.Count > 0 && dsChkin.Tables[0].Rows.Count > 0)
                            {
                                int iFlag = 0;
                                Int32.TryParse(dsChkin.Tables[0].Rows[0][0].ToString(), out iFlag);
                                if (iFlag != 0)
                                {
                                    this.chkCheckIn.Checked = true;
                                }
                            }
                        }

                    


                }
                // The DataSource is cast to DataView, so one of the earlier bindings must have set
                // it. A null DataSource throws here and is handled by the catch block.
                if (((DataView)this.xtlXrefs.DataSource).ToTable().Columns.Contains("IS_COUT"))
                    this.xtlXrefs.Columns["IS_COUT"].SortOrder = SortOrder.Ascending;
                object oObject = null;

                Shared.CWEIManager oCWEIManager = null;

                // The notification manager is initialised with the executing assembly's module
                // name, this form's name and a reference to the form itself.
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oObject = this;
                string sAlertMessagePath = string.Empty;


                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                    this.Name, ref oObject, ref sAlertMessagePath) != (int)WEI.RemindersModified)
                {

                }
            }
            catch (Exception ex)
            {
                // An exception with an empty message shows nothing. The multi-part-link exception
                // closes the form, and any other message is shown in a dialog. Every exception is
                // then logged, and a failure while logging is swallowed.
                if (ex.Message.Trim().Length > 0)
                {
                    if (ex.Message.Contains("linked with more than one Part."))
                    {
                        Close();
                    }
                    else
                        MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                }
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
                frm_Fetch_Options.Dispose();
                objBomMgr = null;
            }

        }

        #endregion

        // Doubles single quotes so a value can sit inside an SQL string literal
        private static string EscapeSqlLiteral(string sValue)
        {
            // A null value is returned as null. Otherwise each quote is doubled, so "O'Neil"
            // becomes "O''Neil" inside the N'...' literals built above.
            if (sValue == null)
                return sValue;
            return sValue.Replace("'", "''");
        }

    }
}
