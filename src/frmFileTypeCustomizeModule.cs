/*
 * Lets a user choose a module (Document, Correspondence or Checklist), a genealogy tree node and
 * attachment sub-types, then view and save which file types are restricted for that choice.
 * Changing the module runs cboObjectType_SelectedIndexChanged, which loads the tree through
 * FillDocumentGenealogy or, for Checklist, loads the file types directly. The tree and grid
 * selection handlers join the selected sub-type IDs into a comma list and call FillFileTypes,
 * which fills the shared oDsFileType and binds the checkbox list. btnApply_Click writes the
 * decided rows of oDsFileType to RESTRICTED_FILE_TYPE_DTLS, can run the extend-to-child and
 * apply-to-all procedures, and reloads. Fields such as iObject_id, iObjectType and sAttachmentType
 * carry the latest selection between handlers and into the copy-settings popup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;


namespace Document
{
    public partial class frmFileTypeCustomizeModule : Form
    {
        /// <summary>
        /// Shared helper used here for every query, SQL batch, status message and error log; it is
        /// also passed by reference to FileManager and to the copy-settings popup.
        /// </summary>
        private Shared.Tools oTools;
        private Dictionary<int, string> ObjectSubType;
        /// <summary>
        /// Keeps the caller's Tools object; InitializeComponent runs first so the designer controls
        /// exist before any handler uses them.
        /// </summary>
        public frmFileTypeCustomizeModule(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #region Variables
        //DataSets for GRIDS
        DataSet oDsClassAssignedTonode = new DataSet();
        DataSet oDsWorkFlowLink = new DataSet();
        /// <summary>
        /// Holds the file-type rows last loaded by FillFileTypes; btnApply_Click saves the
        /// IS_RESTRICTED values of its first table, including edits made in the tree since it was
        /// bound.
        /// </summary>
        DataSet oDsFileType = new DataSet();
        DataSet oDsWF = null;
        /// <summary>
        /// Filled by FillDocumentGenealogy: table 0 holds the tree nodes and table 1 the level
        /// icons, each with an added IMAGE_INDEX column.
        /// </summary>
        DataSet oDsGenealogy = null;
        /// <summary>
        /// GENO_KEY of the last selected tree node, set by the tree and grid handlers and passed to
        /// the copy-settings popup.
        /// </summary>
        int iObject_id = -1;
        /// <summary>
        /// Set to the module's enum value on a module change and overwritten with the stored object
        /// type (10 for Document and Correspondence) by btnApply_Click and
        /// gvClasses_SelectionChanged.
        /// </summary>
        int iObjectType = -1;
        /// <summary>
        /// Sub-type parsed from sAttachmentType when the copy-settings popup opens.
        /// </summary>
        int iObjectSubType = -1;
        /// <summary>
        /// Comma list of sub-type IDs last selected in the attachment grid, built by
        /// gvClasses_SelectionChanged and read by tsmCopySettingsTo_Click.
        /// </summary>
        private string sAttachmentType = string.Empty;
        private int iStatus = 0;
        int iEditGenKey = 0;
        int iCalledForEdit = 0;
        #endregion


        private int? iCboSelectedIndex = null;

        #region Accessors

        public int EditGenKey
        {
            set { iEditGenKey = value; }
        }

        private string sEditObject = string.Empty;
        public string EditObject
        {
            get { return sEditObject; }
            set { sEditObject = value; }
        }

        public int CalledForEdit
        {
            set { iCalledForEdit = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Runs three queries in one GetData call, caches and registers the level icons, gives each
        /// tree row an IMAGE_INDEX and binds the result to xtlExplorer. A failing query is shown in
        /// a message box and logged; when no genealogy rows come back the tree keeps its previous
        /// data.
        /// </summary>
        private void FillDocumentGenealogy(Shared.NucleusEnumerators.Document.Objects iObjectType)
        {
            int iReturn = -1;
            string sError = "";
            string[] sActions = new string[3];
            int isDocument = -1;
            try
            {
                // Correspondence (MOM) loads nodes whose GENO_CORRES and CORR_SOURCE are 1; every
                // other module uses 0, and this flag fills both {0} placeholders of the query
                // below.
                if (iObjectType == Shared.NucleusEnumerators.Document.Objects.MOM) isDocument = 1; else isDocument = 0;
                #region GET DOCUMENT GENEALOGY
                // Recursive CTE: the anchor takes childless GENEALOGY nodes with a DP_LEVEL_DOC
                // row matching the flag, marked IS_LEAF_LEVEL 1, and the recursive part climbs to
                // each parent with OBJECT 0, marked 0. DISTINCT removes ancestors reached from
                // several leaves. The final inner joins drop any node without a LEVEL_MASTER match
                // or without its own DP_LEVEL_DOC row, and add the correspondence columns that
                // btnApply_Click checks later.
                sActions[0] = string.Format("*,;with cte" +
                                "\r\n                                as" +
                                "\r\n                                (select G.GENO_KEY,PARENT_GENO_KEY,1 AS IS_LEAF_LEVEL from GENEALOGY g" +
                                "\r\n                                inner join dp_level_doc dld on g.GENO_KEY=dld.GENO_KEY" +
                                "\r\n                                where dld.GENO_CORRES={0} AND dld.CORR_SOURCE={0}" +
                                "\r\n                                AND NOT EXISTS(SELECT 1 FROM GENEALOGY G1 WHERE G1.PARENT_GENO_KEY=G.GENO_KEY ) " +
                                "\r\n                                UNION ALL" +
                                "\r\n                                SELECT G.GENO_KEY,G.PARENT_GENO_KEY,0 AS IS_LEAF_LEVEL FROM" +
                                "\r\n                                GENEALOGY G " +
                                "\r\n                                INNER JOIN CTE C ON G.GENO_KEY=C.PARENT_GENO_KEY" +
                                "\r\n                                WHERE G.OBJECT=0" +
                                "\r\n                                )" +
                                "\r\n                                SELECT DISTINCT C.GENO_KEY,C.PARENT_GENO_KEY,G.LEVEL_CODE,G.LEVEL_DESCRIPTION,C.IS_LEAF_LEVEL," +
                                "\r\n\t                            G.LEVEL_NUMBER,G.GENEALOGY_STRING,G.OBJECT,LM.LARGE_ICON_FILE_ID AS LARGE_ICON,LM.SMALL_ICON_FILE_ID AS SMALL_ICON," +
                                "\r\n                                LVL_CODE_DISP_STRING,DLD.GENO_CORRES,DLD.CORR_SOURCE  FROM CTE C " +
                                "\r\n\t                            INNER JOIN GENEALOGY G ON C.GENO_KEY=G.GENO_KEY" +
                                "\r\n\t                            INNER JOIN LEVEL_MASTER LM ON LM.OBJECT=G.OBJECT AND LM.LEVEL_NUMBER=G.LEVEL_NUMBER" +
                                "\r\n                                INNER JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY=C.GENO_KEY" +
                            "\r\n\t                            ORDER BY GENO_KEY", isDocument);
                // Second result set, Tables[1]: each LEVEL_MASTER level above -1 that has both a
                // large and a small icon file ID; the icon loop downloads from it and the level
                // loop looks rows up in it.
                sActions[1] = "*, " +
                              "SELECT " +
                              "OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID " +
                              "FROM LEVEL_MASTER " +
                              " WHERE LEVEL_NUMBER > -1 " +
                              "AND LARGE_ICON_FILE_ID IS NOT NULL " +
                              "AND SMALL_ICON_FILE_ID IS NOT NULL ";
                // Third result set: the current login's shortcuts; single quotes in the login name
                // are doubled so the value stays inside the N'...' literal.
                sActions[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR " +
                                 "FROM SHORTCUTS " +
                                 " WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                // GetData fills oDsGenealogy with one table per query in array order; a return
                // other than 1 becomes an exception carrying sError, which the outer catch
                // reports.
                iReturn = oTools.GetData(oTools.Native, sActions, ref oDsGenealogy, ref sError);
                if (iReturn != 1) throw (new Exception(sError));
                // With no genealogy rows the method returns before binding, so xtlExplorer keeps
                // whatever it showed for the previous module.
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0)
                    return;
                // IMAGE_INDEX goes on both tables: Tables[1] records where each level's icon
                // landed in the image lists, and Tables[0] copies that value per node for the
                // tree's ImageIndexFieldName.
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager ofm = new FileManager.FileManager(ref oTools);
                // Each icon is cached under ApplicationPath\Cache with its file ID as the file
                // name and is fetched through FileManager only when that file is missing, so later
                // loads read from disk. The empty catch means a row whose download or image load
                // fails keeps a null IMAGE_INDEX while the loop goes on.
                foreach (DataRow odr in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {
                        if (!odr["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileToDownload = Convert.ToInt32(odr["LARGE_ICON_FILE_ID"].ToString());
                            // The Cache directory is created here, in the large-icon branch,
                            // before any path under it is built.
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                                System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sFileToDownload = oTools.ApplicationPath + "\\Cache\\" + odr["LARGE_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sFileToDownload))
                            {
                                ofm.Copy(iFileToDownload, sFileToDownload, ref sError);
                            }
                            if (System.IO.File.Exists(sFileToDownload))
                            {
                                // Icons are appended after the designer images (keys 0 to 19), so
                                // with exactly those 20 images the first large icon gets index 20;
                                // each later call appends again rather than replacing.
                                imgImages32.Images.Add(System.Drawing.Image.FromFile(sFileToDownload));
                                odr["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }
                        }
                        if (!odr["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileToDownload = Convert.ToInt32(odr["SMALL_ICON_FILE_ID"].ToString());
                            string sFileToDownload = oTools.ApplicationPath + "\\Cache\\" + odr["SMALL_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sFileToDownload))
                            {
                                ofm.Copy(iFileToDownload, sFileToDownload, ref sError);
                            }
                            if (System.IO.File.Exists(sFileToDownload))
                            {
                                // The small icon goes into imgImages16 and overwrites the index
                                // set from the large icon, so the stored value is the imgImages16
                                // position whenever a small icon loads, which is the list the tree
                                // draws from. Example: a list of 20 images gives the first small
                                // icon index 20.
                                imgImages16.Images.Add(System.Drawing.Image.FromFile(sFileToDownload));
                                odr["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch
                    { }
                }
                oTools.Msg("Setting image details...");
                // Picks each node's image by LEVEL_NUMBER: -2 and -1 use fixed positions among the
                // designer images, and any other level reuses the index stored for its LARGE_ICON
                // file ID in Tables[1].
                foreach (DataRow odr in oDsGenealogy.Tables[0].Rows)
                {
                    int iLevelNumber = Convert.ToInt32(odr["LEVEL_NUMBER"]);
                    int iObject = Convert.ToInt32(odr["OBJECT"]);
                    switch (iLevelNumber)
                    {
                        case -2:
                            odr["IMAGE_INDEX"] = 0;
                            break;
                        case -1:
                            // Level -1 is offset by its OBJECT value; for example OBJECT 0 gives
                            // index 1 and OBJECT 3 gives index 4.
                            odr["IMAGE_INDEX"] = iObject + 1;
                            break;
                        default:
                            if (odr["LARGE_ICON"].ToString() != "")
                            {
                                // Tables[1] rows carry both icon IDs, so the match on
                                // LARGE_ICON_FILE_ID finds the row whose IMAGE_INDEX was set by
                                // the icon loop; with no match, IMAGE_INDEX stays null.
                                DataRow[] arrodr = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + odr["LARGE_ICON"].ToString());
                                if (arrodr != null && arrodr.Length > 0)
                                    odr["IMAGE_INDEX"] = arrodr[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                // Levels without a large icon ID fall back to the fixed designer
                                // image at index 11.
                                odr["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }
                    // Accepting each row leaves no pending changes on the table before it is bound
                    // to the tree.
                    odr.AcceptChanges();
                }
                oTools.Msg("Loading explorer view...");
                try
                {
                    // The tree builds its hierarchy from the key and parent columns and draws node
                    // images from IMAGE_INDEX against imgImages16; errors in this block are
                    // ignored, so the tree may stay as it was.
                    xtlExplorer.KeyFieldName = "GENO_KEy";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEy";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    xtlExplorer.DataSource = oDsGenealogy.Tables[0].DefaultView;

                }
                catch
                {
                }
                finally
                {
                }
                #endregion
            }
            catch (Exception exp)
            {
                // Query and processing failures end here: the message is shown with the
                // Information icon and then logged, and a failing log call is ignored.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            return;
        }
        
        #endregion

        /// <summary>
        /// Runs on form load: initialises the CWEIManager for this form, binds the module list,
        /// starts on Document, then loads the default file-type list and the attachment grid. Every
        /// exception is swallowed, so a failing step stops the later ones and the form opens partly
        /// filled.
        /// </summary>
        private void frmFileTypeCustomizeModule_Load(object sender, EventArgs e)
        {
            try
            {
                Shared.CWEIManager oCWEIManager = null;
                object ovar = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                ovar = this;
                string sErr = string.Empty;
                // The Initialise result is not acted on; only the call itself, with this form
                // passed as ovar, matters here.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref ovar, ref sErr) == 1)
                {
                }

                FillModules();
                // 0 is the OBJECT_TYPE_ID of the Document row added by FillModules, so the form
                // opens on Document.
                cboObjectType.SelectedValue = 0;
                // Mono, unlike .NET, raises no SelectedIndexChanged when DisplayMember is set after the DataSource.
                if (iObjectType == -1) cboObjectType_SelectedIndexChanged(cboObjectType, EventArgs.Empty);
                // With no arguments FillFileTypes loads every master file type as grayed (2),
                // replacing any list the module change above loaded.
                FillFileTypes();
                FillAttachments();

            }
            catch
            {


            }
        }

        /// <summary>
        /// Switches the form to the module named by the combo text: sets iObjectType to the
        /// module's enum value, shows or hides the tree and the Document options, resizes the form,
        /// and loads the tree or, for Checklist, the file types. Text matching none of the cases
        /// changes nothing but still runs the steps after the switch. Errors are logged without a
        /// message.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            int i = -1;
            string error = string.Empty;
           
            try
            {
                
                    // The match is on the display text set by FillModules, trimmed and
                    // upper-cased, so renaming a module there also means changing these case
                    // labels.
                    switch (cboObjectType.Text.Trim().ToUpper())
                    {
                        case "DOCUMENT":
                            iObjectType = (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT;
                            xtlExplorer.Visible = true;
                            xtlObjectType.Visible = false;
                            // Loading the genealogy rebinds xtlExplorer, which can raise its focus
                            // and selection handlers and reload the file types for the newly
                            // focused node.
                            FillDocumentGenealogy(Shared.NucleusEnumerators.Document.Objects.DOCUMENT);
                            // Only Document shows the sub-type name column; Correspondence hides
                            // it and is saved under the fixed sub-type 22.
                            grdAttachmentType.Visible = true;
                            chkApplySettingsToAllObject.Visible = true;
                            chkExtendToChild.Visible = true;
                            btnInheritFromParent.Visible = true;
                            // Each module sets its own fixed width: 886 for Document, 654 for
                            // Correspondence and 375 for Checklist, which shows neither the tree
                            // nor the options.
                            this.Width = 886;
                            break;
                        case "CORRESPONDENCE":
                            iObjectType = (int)Shared.NucleusEnumerators.Document.Objects.MOM;
                            xtlExplorer.Visible = true;
                            xtlObjectType.Visible = false;
                            FillDocumentGenealogy(Shared.NucleusEnumerators.Document.Objects.MOM);
                            grdAttachmentType.Visible = false;
                            chkApplySettingsToAllObject.Visible = true;
                            chkExtendToChild.Visible = true;
                            btnInheritFromParent.Visible = true;
                            this.Width = 654;
                            break;
                        case "CHECKLIST":
                            iObjectType = (int)Shared.NucleusEnumerators.Document.Objects.CHECKLIST_INSTANCE;
                            xtlExplorer.Visible = false;
                            xtlObjectType.Visible = false;
                            // Checklist has no tree node or sub-type, so it loads object ID -1 and
                            // sub-type "-1", the same values btnApply_Click writes for Checklist;
                            // the single value takes FillFileTypes' per-object query.
                            FillFileTypes(iObjectType, -1, "-1");
                            grdAttachmentType.Visible = false;
                            chkApplySettingsToAllObject.Visible = false;
                            chkExtendToChild.Visible = false;
                            btnInheritFromParent.Visible = false;
                            this.Width = 375;
                            break;
                    }
                    // xtlObjectType is hidden in each case above; if it holds nodes and none is
                    // selected, focus moves to its first node.
                    if (xtlObjectType.Nodes.Count > 0 && xtlObjectType.Selection.Count == 0)
                    {
                        xtlObjectType.MoveFirst();
                    }

                    //expand first node in explorer view
                    if (xtlExplorer.Nodes.Count > 0 && xtlExplorer.Nodes.FirstNode.Selected)
                    {
                        // Expands only when the first root node is the selected one, so another
                        // selection is left as it is.
                        xtlExplorer.Nodes.FirstNode.Expanded = true;
                    }
               
            }
            catch (Exception exp)
            {
                error = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles a newly focused tree node: records its GENO_KEY, labels the apply-to-all
        /// checkbox with the node's level description, resets the attachment grid to its first row,
        /// builds the sub-type list and reloads the file types. Exceptions, such as an empty
        /// selection, are ignored.
        /// </summary>
        private void xtlExplorer_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            string error = string.Empty;
            int iObjectType;
            string sSubObjectTypeID = string.Empty;
            int iStandardType = -1;
            try
            {
                // Reads the first selected node rather than e.Node, so it relies on the selection
                // already following focus.
                iObject_id = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                chkApplySettingsToAllObject.Text = "Apply these settings to all '" + xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString() + "'";
                iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                // Unselects only the focused row, then focuses and selects row 0; other rows
                // selected in the multi-select grid stay selected, and the change can fire
                // gvClasses_SelectionChanged, which reloads the list as well.
                gvClasses.UnselectRow(gvClasses.FocusedRowHandle);
                gvClasses.FocusedRowHandle = 0;
                gvClasses.SelectRow(0);
                GridView view = (GridView)grdAttachmentTypes.FocusedView;
                // For Document the list is the comma-joined OBJECT_SUB_TYPE_ID of every selected
                // row, e.g. rows 18 and 12 give "18,12"; Correspondence uses the fixed sub-type 22
                // and Checklist leaves it empty.
                if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT)
                {
                    for (int iCtr = 0; iCtr < view.SelectedRowsCount; iCtr++)
                        sSubObjectTypeID = sSubObjectTypeID + view.GetDataRow(view.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString() + ",";
                    sSubObjectTypeID = sSubObjectTypeID.TrimEnd(',');
                }
                else if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.MOM)
                    sSubObjectTypeID = 22.ToString();
                // Document and Correspondence are both loaded under object type 10 in the
                // restriction table; any other module passes -1.
                switch (Convert.ToInt32(cboObjectType.SelectedValue.ToString()))
                {
                    case (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT:
                        iStandardType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.MOM:
                        iStandardType = 10;
                        break;
                }
                FillFileTypes(iStandardType, iObject_id,sSubObjectTypeID);
                // Both propagation options are cleared so a choice made for the previous node does
                // not carry into the next Apply.
                chkApplySettingsToAllObject.Checked = false;
                chkExtendToChild.Checked = false;
            }
            catch
            { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        
        /// <summary>
        /// Saves through btnApply_Click and closes. btnApply_Click catches its own exceptions,
        /// including its validation stops, so Close runs even when nothing was saved.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string error = string.Empty;
            try
            {
                 btnApply_Click(sender, e);
                Close();
            }
            catch (Exception exp)
            {
                error = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Binds the attachment grid to a fixed in-memory list of seven sub-types; these IDs are
        /// what the selection handlers join into lists and what btnApply_Click writes as
        /// OBJECT_SUB_TYPE.
        /// </summary>
        private void FillAttachments()
        {
            string[] sSql = new string[1];
            string sError = string.Empty;
            int iRetVal = -1;
            DataSet dsAttachments = new DataSet();
            try
            {
                dsAttachments.Tables.Add("OBJECT_SUB_TYPES");
                dsAttachments.Tables[0].Columns.Add("OBJECT_SUB_TYPE_ID", typeof(int));
                dsAttachments.Tables[0].Columns.Add("OBJECT_SUB_TYPE", typeof(string));
                // ID 10 is also the sub-type rpiChk_EditValueChanging checks when .PDF is being
                // restricted.
                dsAttachments.Tables[0].Rows.Add(new object[] { 18, "Main Document" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 14, "Client Comments" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 12, "Comments" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 13, "Markups" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 11, "Related Files" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 10, "Specter files" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 15, "Squad check comments" });
                dsAttachments.AcceptChanges();
                if (dsAttachments == null || dsAttachments.Tables.Count == 0) return;
                if (dsAttachments != null && dsAttachments.Tables.Count > 0 && dsAttachments.Tables[0].Rows.Count > 0)
                {
                    // The primary key keeps each ID unique, so a grid selection lists any sub-type
                    // at most once.
                    dsAttachments.Tables[0].PrimaryKey = new DataColumn[] { dsAttachments.Tables[0].Columns["OBJECT_SUB_TYPE_ID"] };
                    dsAttachments.Tables[0].AcceptChanges();
                    // Binding makes gvClasses show these rows; row 0 is the one the tree handlers
                    // reselect.
                    grdAttachmentTypes.DataSource = dsAttachments.Tables[0];
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                {
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "FillAttachments", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                return;
            }
            finally
            {
                sSql = null;
            }
        }

        /// <summary>
        /// Fills the module combo from a fixed table of three entries: OBJECT_TYPE_ID becomes
        /// SelectedValue, which handlers compare with the enum values, and the description becomes
        /// the text cboObjectType_SelectedIndexChanged switches on.
        /// </summary>
        private void FillModules()
        {
            string sError = string.Empty;
            int iRetVal = -1;
            DataSet dsAttachments = new DataSet();

            try
            {
                dsAttachments.Tables.Add();
                dsAttachments.Tables[0].Columns.Add("OBJECT_TYPE_ID", typeof(int));
                dsAttachments.Tables[0].Columns.Add("OBJECT_TYPE_DESC", typeof(string));
                // The IDs 0, 19 and 59 are the SelectedValue each handler converts to int.
                dsAttachments.Tables[0].Rows.Add(new object[] { 0, "Document" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 19, "Correspondence" });
                dsAttachments.Tables[0].Rows.Add(new object[] { 59, "Checklist" });
                dsAttachments.AcceptChanges();
                if (dsAttachments == null || dsAttachments.Tables.Count == 0) return;
                if (dsAttachments != null && dsAttachments.Tables.Count > 0 && dsAttachments.Tables[0].Rows.Count > 0)
                {
                    dsAttachments.Tables[0].PrimaryKey = new DataColumn[] { dsAttachments.Tables[0].Columns["OBJECT_TYPE_ID"] };
                    dsAttachments.Tables[0].AcceptChanges();
                    cboObjectType.DataSource = dsAttachments.Tables[0];
                    cboObjectType.DisplayMember = "OBJECT_TYPE_DESC";
                    cboObjectType.ValueMember = "OBJECT_TYPE_ID";
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                {
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "FillAttachments", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                return;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Loads the file types for an object type, genealogy key and comma list of sub-types into
        /// the shared oDsFileType and binds them to xtlResitrictedFileTypes. IS_RESTRICTED drives
        /// rpiChk: 1 checked, 0 unchecked, 2 grayed for a file type with no stored row. A GetData
        /// result of -1 or an empty table leaves the tree bound as before.
        /// </summary>
        private void FillFileTypes(int iObjectType = -1,int iGeno_key = -1,string sAtachmentType = "")
        {
            string[] sSql = new string[1];
            int iRetVal = -1; 
            string sError = string.Empty;
            try
            {
                // All defaults: every master file type, each grayed (2), without a DEFAULTVALUE
                // column.
                if(iGeno_key == -1 && iObjectType == -1 && sAtachmentType == "")
                {
                    sSql[0] = "*,SELECT 2 IS_RESTRICTED,FILE_TYPE_ID FILE_TYPE_ID, FILE_TYPE, DESCRIPTION\r\n                                FROM WRENCH_FILE_TYPE_MASTER WFTM ";
                }
                else
                {
                    // More than one sub-type: stored settings can differ between sub-types, so the
                    // plain master list is shown, all grayed. Example: "18,12" splits into two
                    // parts and takes this branch, while "18" or an empty string splits into one
                    // and takes the next.
                    if (sAtachmentType.Split(',').Length > 1)
                    {
                        sSql[0] = "*,SELECT 2 IS_RESTRICTED,FILE_TYPE_ID FILE_TYPE_ID, FILE_TYPE, DESCRIPTION\r\n                                FROM WRENCH_FILE_TYPE_MASTER WFTM\r\n                                ";
                    }
                    else
                    {
                        // One sub-type: the stored rows for this object type, key and sub-type
                        // with their IS_RESTRICTED, plus, through UNION ALL, every master file
                        // type without a stored row as grayed (2); both halves carry DEFAULTVALUE
                        // 0.
                        sSql[0] = string.Format("*,SELECT DISTINCT RMT.IS_RESTRICTED,RMT.FILE_TYPE_ID FILE_TYPE_ID, WFM.FILE_TYPE,WFM.DESCRIPTION,0 AS DEFAULTVALUE\r\n                                FROM RESTRICTED_FILE_TYPE_DTLS RMT \r\n                                INNER JOIN WRENCH_FILE_TYPE_MASTER WFM ON RMT.FILE_TYPE_ID=WFM.FILE_TYPE_ID \r\n                                WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE IN(select item from FN_PARAM_SPLIT('{2}',','))\r\n                                 UNION ALL                                \r\n                                SELECT 2 IS_RESTRICTED ,FILE_TYPE_ID,FILE_TYPE,WFTM.DESCRIPTION,0 AS DEFAULTVALUE\r\n                                FROM WRENCH_FILE_TYPE_MASTER WFTM \r\n                                WHERE NOT EXISTS(SELECT 1 FROM RESTRICTED_FILE_TYPE_DTLS RMT\r\n\t\t\t\t\t\t\t                                WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE in(select item from FN_PARAM_SPLIT('{2}',','))\r\n\t\t\t\t\t\t\t                                AND  RMT.FILE_TYPE_ID=WFTM.FILE_TYPE_ID)\t\r\n                                ", iObjectType, iGeno_key, sAtachmentType);
                    }
                }
                // oDsFileType is the field btnApply_Click reads later, so the list on screen and
                // the rows saved come from the same table.
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsFileType, ref sError);
                if (iRetVal == -1)
                {
                    return;
                }
                if (oDsFileType == null || oDsFileType.Tables.Count == 0) return;
                // FILE_TYPE_ID is the node key; no parent field is set here.
                if(oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                {
                    xtlResitrictedFileTypes.DataSource = oDsFileType.Tables[0];
                    xtlResitrictedFileTypes.KeyFieldName = "FILE_TYPE_ID";
                    xtlResitrictedFileTypes.Refresh();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                {
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "FillFileTypes", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                return;
            }
            finally
            {
                sSql = null;
            }
        }

        /// <summary>
        /// Saves the decided restrictions for the focused node and module: validates the selection,
        /// writes the rows to RESTRICTED_FILE_TYPE_DTLS in one batch, can run the extend-to-child
        /// and apply-to-all procedures, then shows M_530 and reloads. Validation stops show a
        /// message and throw an empty exception that the catch only logs, so callers see no error.
        /// Sets the iObjectType field to the stored object type as well.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            int iReturnVal = -1;
            string error = string.Empty;
         
            string[] sActions = new string[2];
            string[] sOutParam = new string[1];
            // The grid's focused view supplies the selected sub-type rows used in every step
            // below.
            GridView oView = (GridView)grdAttachmentTypes.FocusedView;

            int iRowCount = -1;
            int iObjectSubTypeID = -1;
            int iGeno_Corres = -1;
            int iCorr_source = -1;
            StringBuilder sbSql = new StringBuilder();            
            DataRow[] drRestrictedFileTypes = null;
            try
            {
                iRowCount = Convert.ToInt32(oView.SelectedRowsCount.ToString());
                // A tree node must be selected; its GENO_KEY, GENO_CORRES and CORR_SOURCE are read
                // below for every module, Checklist included.
                if(xtlExplorer.Selection.Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17643"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    throw (new Exception());
                }
                // Document also needs at least one attachment sub-type row selected.
                if (cboObjectType.Text.ToString().ToUpper() == "DOCUMENT" && iRowCount <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    throw (new Exception());
                }
                
                // Only decided rows (1 restricted, 0 allowed) are saved; grayed rows (2) are
                // skipped, so the delete-then-insert paths below leave them with no stored row.
                drRestrictedFileTypes = oDsFileType.Tables[0].Select("IS_RESTRICTED=1 OR IS_RESTRICTED =0");
                // Document and Correspondence map to stored object type 10 and Checklist keeps its
                // enum value; any other value leaves the field as it was.
                switch(Convert.ToInt32(cboObjectType.SelectedValue.ToString()))
                {
                    case (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT:
                        iObjectType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.MOM:
                        iObjectType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.CHECKLIST_INSTANCE:
                        iObjectType = (int)Shared.NucleusEnumerators.Document.Objects.CHECKLIST_INSTANCE;
                        break;
                }
                int iGenoKey;
                // TryParse gives 0 when a value is empty or not a number, so a node with a null
                // GENO_CORRES counts as 0 in the checks below.
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGenoKey);
                int.TryParse(xtlExplorer.Selection[0]["GENO_CORRES"].ToString(), out iGeno_Corres);
                int.TryParse(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString(), out iCorr_source);

                // Correspondence is refused only when neither GENO_CORRES nor CORR_SOURCE is 1;
                // for example 1 and 0 passes, 0 and 0 shows M_17650.
                if (cboObjectType.Text.Trim().ToUpper() == "CORRESPONDENCE" && iGeno_Corres != 1 && iCorr_source != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17650"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    throw (new Exception());
                }
                // Document is refused only when neither value is 0; for example 1 and 1 shows
                // M_17651, 0 and 1 passes.
                if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" && iGeno_Corres != 0 && iCorr_source != 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17651"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    throw (new Exception());
                }
                
                if (cboObjectType.Text.ToString().ToUpper() == "DOCUMENT")
                {
                    // Several sub-types: one update-or-insert block per sub-type and decided file
                    // type, so stored rows of grayed file types stay as they were. Example: 2
                    // selected sub-types and 3 decided file types give 6 blocks in one batch.
                    if(oView.SelectedRowsCount > 1)
                    {
                        for (int iCtr = 0; iCtr < oView.SelectedRowsCount; iCtr++)
                        {
                            iObjectSubTypeID = Convert.ToInt32(oView.GetDataRow(oView.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString());
                            for (int iRowNum = 0; iRowNum < drRestrictedFileTypes.Length; iRowNum++)
                            {
                                sbSql.Append(string.Format(" IF EXISTS(SELECT 1 FROM RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_ID={1} AND OBJECT_TYPE={0} AND OBJECT_SUB_TYPE={2} AND FILE_TYPE_ID={3})" +
                                                        "\r\n                                                        BEGIN" +
                                                        "\r\n                                                            UPDATE RESTRICTED_FILE_TYPE_DTLS SET IS_RESTRICTED={4} WHERE OBJECT_ID={1} AND OBJECT_TYPE={0} AND OBJECT_SUB_TYPE={2} AND FILE_TYPE_ID={3}" +
                                                        "\r\n                                                        END" +
                                                        "\r\n                                                        ELSE" +
                                                        "\r\n                                                        BEGIN" +
                                                        "\r\n                                                           INSERT INTO RESTRICTED_FILE_TYPE_DTLS(OBJECT_TYPE,OBJECT_ID,OBJECT_SUB_TYPE,FILE_TYPE_ID,IS_RESTRICTED) " +
                                                                "\r\n                                                                VALUES({0},{1},{2},{3},{4});" +
                                                        "\r\n                                                        END" +
                                                        "\r\n                                                        ", iObjectType, iGenoKey,iObjectSubTypeID, drRestrictedFileTypes[iRowNum]["FILE_TYPE_ID"].ToString(), drRestrictedFileTypes[iRowNum]["IS_RESTRICTED"].ToString()));
                            }
                        }
                    }
                    else
                    {
                        // One sub-type: every stored row for this object, type and sub-type is
                        // deleted and the decided rows are inserted again, so the table ends up
                        // matching the list.
                        iObjectSubTypeID = Convert.ToInt32(oView.GetDataRow(oView.GetSelectedRows()[0])["OBJECT_SUB_TYPE_ID"].ToString());
                        //directly insert
                        sbSql.Append(string.Format("\r\n                                                 DELETE FROM RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE={2};", iObjectType, iGenoKey,iObjectSubTypeID));
                        for (int iRowNum = 0; iRowNum < drRestrictedFileTypes.Length; iRowNum++)
                        {
                            sbSql.Append(string.Format("\r\n                                                       INSERT INTO RESTRICTED_FILE_TYPE_DTLS(OBJECT_TYPE,OBJECT_ID,OBJECT_SUB_TYPE,FILE_TYPE_ID,IS_RESTRICTED) " +
                                                            "\r\n                                                            VALUES({0},{1},{2},{3},{4});", iObjectType, iGenoKey,iObjectSubTypeID, drRestrictedFileTypes[iRowNum]["FILE_TYPE_ID"].ToString(), drRestrictedFileTypes[iRowNum]["IS_RESTRICTED"].ToString()));
                        }
                    }
                    // The whole batch goes as one ExecuteSQL action; a return other than 1 throws
                    // with the returned error, which is logged and skips every later step.
                    sActions[0] = sbSql.ToString();
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref error);
                    if (iReturnVal != 1)
                    {
                        throw (new Exception(error));
                    }
                }
                else if (cboObjectType.Text.ToString().ToUpper() == "CHECKLIST")
                {
                    // Checklist has no node or sub-type, so both are saved as -1, matching what
                    // cboObjectType_SelectedIndexChanged loads for Checklist.
                    iGenoKey = -1;
                    iObjectSubTypeID = -1;
                    sbSql.Append(string.Format("\r\n                                                 DELETE FROM RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE={2};", iObjectType, iGenoKey, iObjectSubTypeID));
                    for (int iRowNum = 0; iRowNum < drRestrictedFileTypes.Length; iRowNum++)
                    {
                        sbSql.Append(string.Format("\r\n                                                       INSERT INTO RESTRICTED_FILE_TYPE_DTLS(OBJECT_TYPE,OBJECT_ID,OBJECT_SUB_TYPE,FILE_TYPE_ID,IS_RESTRICTED) " +
                                                        "\r\n                                                            VALUES({0},{1},{2},{3},{4});", iObjectType, iGenoKey, iObjectSubTypeID, drRestrictedFileTypes[iRowNum]["FILE_TYPE_ID"].ToString(), drRestrictedFileTypes[iRowNum]["IS_RESTRICTED"].ToString()));
                    }
                    sActions[0] = sbSql.ToString();
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref error);
                    if (iReturnVal != 1)
                    {
                        throw (new Exception(error));
                    }
                }
                else
                {
                    // This branch covers Correspondence, saved under sub-type 22; any other text
                    // leaves the sub-type at -1.
                    if (cboObjectType.Text.ToString().ToUpper() == "CORRESPONDENCE")
                        iObjectSubTypeID = 22;
                    sbSql.Append(string.Format("\r\n                                            DELETE FROM RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_TYPE={0} AND OBJECT_ID={1} AND OBJECT_SUB_TYPE={2};", iObjectType, iGenoKey,iObjectSubTypeID));
                    for (int iRowNum = 0; iRowNum < drRestrictedFileTypes.Length; iRowNum++)
                    {
                        sbSql.Append(string.Format("\r\n                                                 INSERT INTO RESTRICTED_FILE_TYPE_DTLS(OBJECT_TYPE,OBJECT_ID,OBJECT_SUB_TYPE,FILE_TYPE_ID,IS_RESTRICTED) " +
                                                        "\r\n                                                            VALUES({0},{1},{2},{3},{4});", iObjectType, iGenoKey, iObjectSubTypeID,drRestrictedFileTypes[iRowNum]["FILE_TYPE_ID"].ToString(), drRestrictedFileTypes[iRowNum]["IS_RESTRICTED"].ToString()));
                    }
                    sActions[0] =sbSql.ToString();
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref error);
                    if (iReturnVal != 1)
                    {
                        throw (new Exception(error));
                    }
                }
                #region set sub object
                // Rebuilds the sub-type list for the procedures and the reload: the selected IDs
                // for Document, 22 for Correspondence, otherwise -1.
                string sSubObjectTypeID = "-1";
                if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT)
                {
                    sSubObjectTypeID = string.Empty;
                    for (int iCtr = 0; iCtr < oView.SelectedRowsCount; iCtr++)
                        sSubObjectTypeID = sSubObjectTypeID + Convert.ToInt32(oView.GetDataRow(oView.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString()).ToString() + ",";
                    sSubObjectTypeID = sSubObjectTypeID.TrimEnd(',');
                }
                else if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.MOM)
                    sSubObjectTypeID = 22.ToString();
                #endregion
                // The extend-to-child procedure gets the node, object type and quoted sub-type
                // list; a failure shows the error and returns, skipping apply-to-all, the success
                // message and the reload, although the batch above is already saved.
                if (chkExtendToChild.Checked)
                {
                    sActions[0] = string.Format("EXEC SP_SET_EXTEND_TO_CHILD_RESTRICTED_FILE_TYPE_DTLS @OBJECT_ID={0},@OBJECT_TYPE={1},@OBJECT_SUB_TYPE='{2}'", iGenoKey, iObjectType, sSubObjectTypeID);
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref error);
                    if (iReturnVal != 1)
                    {
                        MessageBox.Show(error, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // When both options are checked, apply-to-all runs after extend-to-child with the
                // same arguments.
                if (chkApplySettingsToAllObject.Checked)
                {
                    sActions[0] = string.Format("EXEC SP_SET_APPLY_FOR_ALL_OBJECT_RESTRICTED_FILE_TYPE_DTLS @OBJECT_ID={0},@OBJECT_TYPE={1},@OBJECT_SUB_TYPE='{2}'", iGenoKey, iObjectType, sSubObjectTypeID);
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref error);
                    if (iReturnVal != 1)
                    {
                        MessageBox.Show(error, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // Appends whatever text the last ExecuteSQL left in error to the M_530 message.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_530") + error, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Reloading with the saved values shows the stored settings; with several
                // sub-types the grayed master list comes back.
                FillFileTypes(iObjectType, iGenoKey, sSubObjectTypeID);
            }
            catch (Exception exp)
            {
                error = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Rebuilds sAttachmentType from the grid's selected rows and reloads the file types for
        /// the selected node, setting iObjectType to 10 for Document and Correspondence while other
        /// modules keep its current value. Errors, including an empty tree selection, are ignored.
        /// </summary>
        private void gvClasses_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            string error = string.Empty;
            try
            {
                // Commits any open grid editor before the selection is read.
                gvClasses.PostEditor();
                sAttachmentType = string.Empty;
                iObject_id = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                int iObject = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                GridView view = (GridView)grdAttachmentTypes.FocusedView;
                for (int iCtr = 0; iCtr < view.SelectedRowsCount; iCtr++)
                    sAttachmentType = sAttachmentType + view.GetDataRow(view.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString() + ",";
                sAttachmentType = sAttachmentType.TrimEnd(',');
                switch (Convert.ToInt32(cboObjectType.SelectedValue.ToString()))
                {
                    case (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT:
                        iObjectType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.MOM:
                        iObjectType = 10;
                        break;
                }
                FillFileTypes(iObjectType, iObject_id, sAttachmentType);
            }
            catch
            { }
        }

        /// <summary>
        /// Same reload as xtlExplorer_FocusedNodeChanged for selection changes, without the label
        /// and checkbox reset; here Correspondence uses 22 and every other module, Checklist
        /// included, uses the selected grid IDs.
        /// </summary>
        private void xtlExplorer_SelectionChanged(object sender, EventArgs e)
        {
            string error = string.Empty;
            int iObjectType;
            string sSubObjectTypeID = string.Empty;
            int iStandardType = -1;
            try
            {
                iObject_id = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                gvClasses.UnselectRow(gvClasses.FocusedRowHandle);
                gvClasses.FocusedRowHandle = 0;
                gvClasses.SelectRow(0);
                GridView view = (GridView)grdAttachmentTypes.FocusedView;

                if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.MOM)
                    sSubObjectTypeID = 22.ToString();
                else
                {
                    for (int iCtr = 0; iCtr < view.SelectedRowsCount; iCtr++)
                        sSubObjectTypeID = sSubObjectTypeID + view.GetDataRow(view.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString() + ",";
                    sSubObjectTypeID = sSubObjectTypeID.TrimEnd(',');
                }
                switch (Convert.ToInt32(cboObjectType.SelectedValue.ToString()))
                {
                    case (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT:
                        iStandardType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.MOM:
                        iStandardType = 10;
                        break;
                }
                FillFileTypes(iStandardType, iObject_id,sSubObjectTypeID);
            }
            catch
            { }
        }

        private void rpiChk_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void grdAttachmentTypes_MouseClick(object sender, MouseEventArgs e)
        {
           
        }

        /// <summary>
        /// Opens frmPopupAttachmentTypes with the node, object type and sub-type held in the fields
        /// from the last selection. Only one sub-type is accepted: a comma list shows M_2663, and
        /// the thrown exception is only logged.
        /// </summary>
        private void tsmCopySettingsTo_Click(object sender, EventArgs e)
        {
            string error = string.Empty;
            try
            {
                if (sAttachmentType.Split(',').Length > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663") + error, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    throw (new Exception());
                }
                // TryParse leaves iObjectSubType at 0 when sAttachmentType is empty, e.g. before
                // any grid selection.
                int.TryParse(sAttachmentType, out iObjectSubType);
                // The popup is modal, so this form waits until it closes.
                frmPopupAttachmentTypes frmPopAttach = new frmPopupAttachmentTypes(ref oTools, iObject_id, iObjectType, iObjectSubType);
                frmPopAttach.ShowDialog();
            }
            catch (Exception exp)
            {
                error = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void xtlResitrictedFileTypes_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            string error = string.Empty;
            try
            {
            }
            catch (Exception exp)
            {
                error = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Adjusts a checkbox change in the file-type list before it is applied, acting on the
        /// first selected file-type node. Writing IS_RESTRICTED into the node and cancelling the
        /// edit replaces the value the user clicked to. Errors are logged without a message.
        /// </summary>
        private void rpiChk_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                CheckEdit cCheckEdit = sender as CheckEdit;
                GridView view = (GridView)grdAttachmentTypes.FocusedView;

                // Restricting .PDF while sub-type 10 is among the selected rows is refused and the
                // node is set back to grayed (2); the grid's primary key allows one matching row
                // at most, so the message shows once.
                for (int iCtr = 0; iCtr < view.SelectedRowsCount; iCtr++)
                    if (view.GetDataRow(view.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString() == Convert.ToString(10)
                     && xtlResitrictedFileTypes.Selection[0]["FILE_TYPE"].ToString() == ".PDF" && e.NewValue.ToString() == "1")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17646"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        xtlResitrictedFileTypes.Selection[0]["IS_RESTRICTED"] = 2;
                        xtlResitrictedFileTypes.RefreshDataSource();
                        e.Cancel = true;
                    }

                // For a row with DEFAULTVALUE 1, a click that would go to grayed (2) is turned
                // into 0, so the box moves only between checked and unchecked.
                if (xtlResitrictedFileTypes.Selection[0]["DEFAULTVALUE"].ToString() == "1")
                {
                    if (e.NewValue.ToString() == "2")
                    {
                        xtlResitrictedFileTypes.Selection[0]["IS_RESTRICTED"] = 0;
                        xtlResitrictedFileTypes.RefreshDataSource();
                        e.Cancel = true;
                    }
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs SP_SET_INHERIT_FROM_PARENT_RESTRICTED_FILE_TYPE_DTLS for the focused node and
        /// reloads the list. Object type is 10 for Document and Correspondence and -1 otherwise;
        /// the sub-type list is the selected IDs for Document, 22 for Correspondence and empty for
        /// Checklist. A failed call shows the error and leaves the list unchanged; exceptions are
        /// logged.
        /// </summary>
        private void btnInheritFromParent_Click(object sender, EventArgs e)
        {
            string[] sActions = new string[1];
            int iRetVal = -1;
            string[] sOutParam = new string[1];
            string sError = string.Empty;

            int iStandardType = -1;

            GridView oView = (GridView)grdAttachmentTypes.FocusedView;

            try
            {
                switch (Convert.ToInt32(cboObjectType.SelectedValue.ToString()))
                {
                    case (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT:
                        iStandardType = 10;
                        break;
                    case (int)Shared.NucleusEnumerators.Document.Objects.MOM:
                        iStandardType = 10;
                        break;
                }
                int iSource_Object_ID = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                string sSubObjectTypeIDs = string.Empty;
                if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.DOCUMENT)
                {
                    for (int iCtr = 0; iCtr < oView.SelectedRowsCount; iCtr++)
                        sSubObjectTypeIDs = sSubObjectTypeIDs + Convert.ToInt32(oView.GetDataRow(oView.GetSelectedRows()[iCtr])["OBJECT_SUB_TYPE_ID"].ToString()).ToString() + ",";
                    sSubObjectTypeIDs = sSubObjectTypeIDs.TrimEnd(',');
                }
                else if (Convert.ToInt32(cboObjectType.SelectedValue.ToString()) == (int)Shared.NucleusEnumerators.Document.Objects.MOM)
                    sSubObjectTypeIDs = 22.ToString();

                // The sub-type list is passed as a quoted string, in the same form the save
                // procedures receive.
                sActions[0] = string.Format("EXEC SP_SET_INHERIT_FROM_PARENT_RESTRICTED_FILE_TYPE_DTLS @OBJECT_ID={0},@OBJECT_TYPE={1},@OBJECT_SUB_TYPE='{2}'", iSource_Object_ID, iStandardType,sSubObjectTypeIDs);
                iRetVal = oTools.ExecuteSQL(oTools.Native, sActions, ref sOutParam, ref sError);

                if (iRetVal != 1)
                {
                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                FillFileTypes(iStandardType, iSource_Object_ID, sSubObjectTypeIDs);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Hooks the mouse wheel of the active editor each time an editor opens in the file-type
        /// list; a new subscription is added on every ShownEditor, to whichever editor instance is
        /// active.
        /// </summary>
        private void xtlResitrictedFileTypes_ShownEditor(object sender, EventArgs e)
        {
            //closes the editor on mouse wheel so the list keeps scrolling
            TreeList xTlist = sender as TreeList;
            xTlist.ActiveEditor.MouseWheel += new MouseEventHandler(ActiveEditor_MouseWheel);
        }

        /// <summary>
        /// CloseEditor ends the in-place checkbox edit on xtlResitrictedFileTypes, whichever editor
        /// raised the wheel event.
        /// </summary>
        private void ActiveEditor_MouseWheel(object sender, MouseEventArgs e)
        {
            xtlResitrictedFileTypes.CloseEditor();
        }
    }
}
