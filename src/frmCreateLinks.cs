/*
 * Shows the files a drawing refers to externally, for a drawing being saved new or being checked
 * in, and lets the user act on each file through context menus. HandleLoad or ShowXrefs asks
 * DocumentTools to fill the shared oDsLinks data set from oDsXrefs. It binds the first table to
 * the link list and, in check-in mode, the second table to the removed-links list, and then
 * SortTree orders each list and selects its first row. Menu handlers read columns of the selected
 * row and pass document ID and revision to DocumentTools. Closing only hides the form, so its data
 * and settings stay for the next showing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class frmCreateLinks : Form
    {
        /// <summary>
        /// Helper received by reference in the constructor; used for the status-bar message, the
        /// application name in message boxes and error logging, and handed on to every
        /// DocumentTools created here.
        /// </summary>
        private Tools oTools = null;
        private DataSet oDsLinksLocal = new DataSet();
        /// <summary>
        /// Filled by DocumentTools through a ref argument, so the instance may be replaced. Table 0
        /// feeds xtlLinks and table 1 feeds xtlDeletedLinks in check-in mode; rebinding after each
        /// fill keeps the lists in step with it.
        /// </summary>
        public DataSet oDsLinks = null;
        /// <summary>
        /// Input for CreateLinkTable and CreateXref_Detail_Table; the caller must set it before
        /// either list is built.
        /// </summary>
        public DataSet oDsXrefs = null;

        /// <summary>
        /// Order attached to documents created from this form; only values above 0 are passed on,
        /// so the default -1 means no order.
        /// </summary>
        public int SelectedOrderID = -1;
        public string SelectedOrderDesc = string.Empty;

        /// <summary>
        /// Chooses check-in versus new-document link creation, whether the removed-links panel is
        /// shown, and whether that list is sorted.
        /// </summary>
        public bool IsCheckInMode = false;
        
        /// <summary>
        /// Main document ID and revision, read only in check-in mode; new mode sends -1 for both
        /// instead. ShowProperties, Copy and View declare locals of the same names, which hide
        /// these fields and leave them unchanged.
        /// </summary>
        public int iDocID = -1;
        public int iRevNo = -1;

        /// <summary>
        /// The Tools instance is stored but never reassigned, so all later calls share the caller's
        /// object.
        /// </summary>
        public frmCreateLinks(ref Tools roTools)
        {
            InitializeComponent();

            oTools = roTools;           
        }

        private void frmLinks_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// btnClose is also the form's CancelButton, so pressing Escape ends here too; the form is
        /// hidden, not closed.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Hide();
            }
            catch { }
        }

        /// <summary>
        /// Cancelling the close keeps the instance and its bound data sets alive so the owner can
        /// show it again; only the Dispose calls in this class end it.
        /// </summary>
        private void frmLinks_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                e.Cancel = true;
                this.Hide();
            }
            catch { }
        }

        /// <summary>
        /// All four items are enabled first so each opening starts from a known state before the
        /// rules below switch some off.
        /// </summary>
        private void cmnuLinks_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                newToolStripMenuItem.Enabled = true;
                propertiesToolStripMenuItem.Enabled = true;
                copyToolStripMenuItem.Enabled = true;
                viewToolStripMenuItem.Enabled = true;

                // With an empty list or no selection every item is disabled, so the handlers' own
                // empty-list checks only matter when they are reached another way.
                if (xtlLinks.Nodes.Count == 0 || xtlLinks.Selection.Count == 0)
                {
                    newToolStripMenuItem.Enabled = false;
                    propertiesToolStripMenuItem.Enabled = false;
                    copyToolStripMenuItem.Enabled = false;
                    viewToolStripMenuItem.Enabled = false;
                }
                else
                {
                    // WRENCH_STATUS 1 means already saved, so only New is blocked; any other value
                    // leaves only New. If the value cannot be parsed, the empty catch leaves all
                    // four items enabled.
                    if (Convert.ToInt32(xtlLinks.Selection[0]["WRENCH_STATUS"].ToString()) == 1)
                    {
                        newToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        propertiesToolStripMenuItem.Enabled = false;
                        copyToolStripMenuItem.Enabled = false;
                        viewToolStripMenuItem.Enabled = false;
                    }
                }
            }
            catch { }
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddDocument();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowProperties();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            View();
        }

        /// <summary>
        /// The removed-links list has no New item and no saved-status rule; its items depend only
        /// on there being a selected row.
        /// </summary>
        private void cmnuDeletedLinks_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                propertiesDToolStripMenuItem.Enabled = true;
                copyToolStripDMenuItem.Enabled = true;
                viewToolDStripMenuItem.Enabled = true;

                if (xtlDeletedLinks.Nodes.Count == 0 || xtlDeletedLinks.Selection.Count == 0)
                {
                    propertiesDToolStripMenuItem.Enabled = false;
                    copyToolStripDMenuItem.Enabled = false;
                    viewToolDStripMenuItem.Enabled = false;
                }               
            }
            catch { }
        }

        private void propertiesDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPropertiesD();
        }

        private void copyToolStripDMenuItem_Click(object sender, EventArgs e)
        {
            CopyD();
        }

        private void viewToolDStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewD();
        }

        #region Methods

        /// <summary>
        /// Builds both lists for the first showing: chooses the creation mode, asks DocumentTools
        /// for the link table, warns about unsaved referenced files that have references of their
        /// own, then binds and sorts the lists.
        /// </summary>
        private void HandleLoad()
        {        
            try
            {
                string sSQL = string.Empty;

                // The removed-links panel exists only for check-in, so it is hidden for new
                // documents.
                pnlDeletedList.Visible = IsCheckInMode;
            
                DocumentTools.LinkCreationModeData oLinkData = new DocumentTools.LinkCreationModeData();

                // Check-in passes the main document's ID and revision; new mode sends -1 for both,
                // since nothing is stored yet.
                if (IsCheckInMode)
                {
                    oLinkData.eLinkCreationMode = DocumentTools.LinkCreationMode.CheckIn;
                    oLinkData.MainDocumentID = iDocID;
                    oLinkData.MainDocumentRevNo = iRevNo;
                }
                else
                {
                    oLinkData.eLinkCreationMode = DocumentTools.LinkCreationMode.New;
                    oLinkData.MainDocumentID = -1;
                    oLinkData.MainDocumentRevNo = -1;
                }

                oTools.Msg("Initilising...");
                // Wait cursor is set before the DocumentTools calls and reset in the finally
                // block, even when loading fails.
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // A result below 1 means failure, and the ref string then holds the text thrown as
                // the error message.
                if (oDocumentTools.CreateLinkTable(oDsXrefs, ref oDsLinks, oLinkData, ref sSQL) < 1)
                    throw new Exception(sSQL);

                string sMsg = string.Empty;
                // Asks whether any referenced file not yet saved has external references of its
                // own. The user may view details, but the form is disposed whichever answer is
                // given.
                if (oDocumentTools.IsNonSavedXrefsGotXrefs(oDsXrefs, oDsLinks))
                {
                    sMsg = "Some of the externally referred documents which are not yet saved in WRENCH got further external reference, and you cannot save the document.  Please try to save the new externally referred document first.";
                    sMsg = sMsg + Environment.NewLine + Environment.NewLine + "Do you want to see the details?";

                    if (MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        oDocumentTools.ShowNonSavedXrefsGotXrefFailureHelp(oDsXrefs, oDsLinks);
                    }

                    Dispose();
                }
                               
                xtlLinks.KeyFieldName = "FileNamE";
                xtlLinks.DataSource = oDsLinks.Tables[0].DefaultView;
                
                // Table 1 of oDsLinks holds links dropped since the last check-out and is bound
                // only in check-in mode.
                if (oLinkData.eLinkCreationMode == DocumentTools.LinkCreationMode.CheckIn)
                {
                    xtlDeletedLinks.KeyFieldName = "IDOC_Id";
                    xtlDeletedLinks.DataSource = oDsLinks.Tables[1].DefaultView;

                    sMsg = "There are some external links removed on the last check out and will be automatically removed on the check in process.";

                    // With removed links but no current links the note replaces the message text;
                    // with both it is appended on a new line after the existing text; with no
                    // removed links the text is left as it is.
                    if (xtlDeletedLinks.Nodes.Count > 0 && xtlLinks.Nodes.Count == 0)
                        txtMessage.Text = sMsg;
                    else if (xtlDeletedLinks.Nodes.Count > 0 && xtlLinks.Nodes.Count > 0)
                        txtMessage.Text = txtMessage.Text.ToString() + Environment.NewLine + sMsg;
                }                

                SortTree();
            }
            catch (Exception err)
            {
                // On any failure the user sees the message, logging is tried and its own failure
                // ignored, and the form is disposed; the finally block still clears the status
                // message.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "HandleLoad", this.Name, "Document"); }
                catch { }

                Dispose();               
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the details of the selected linked file; it must already be saved, as the status
        /// check below enforces.
        /// </summary>
        private void ShowProperties()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                // Status 0 is rejected here, so a file not yet saved never reaches
                // DocumentTools.Show with an ID it lacks.
                if (Convert.ToInt32(xtlLinks.Selection[0]["WRENCH_STATUS"].ToString()) == 0)
                    throw new Exception("The selected file is not yet saved in WRENCH");

                int iDocID = Convert.ToInt32(xtlLinks.Selection[0]["IDOC_ID"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.Show(iDocID, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "ShowProperties", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Creates a document from the selected unsaved linked file and, if one is created,
        /// rebuilds the lists so the file's new saved status appears.
        /// </summary>
        private void AddDocument()
        {
            try
            {
                oTools.Msg("Initilising...");

                int iNewDocID = -1;
                string sSQL = string.Empty;

                if (xtlLinks.Nodes.Count == 0)
                    throw new Exception("No file is selected to create a document in WRENCH");

                if (xtlLinks.Selection.Count == 0)
                    throw new Exception("Please select a file to create a document in WRENCH");

                // Checks run in order: an empty list, no selection, an already-saved file, then
                // the root row; the first one that fails becomes the message shown.
                if (Convert.ToInt32(xtlLinks.Selection[0]["WRENCH_STATUS"].ToString()) == 1)
                    throw new Exception("The selected file is already saved in WRENCH");

                // The IS_ROOT row is the drawing whose links are being listed, and it cannot be
                // saved from here.
                if (Convert.ToInt32(xtlLinks.Selection[0]["IS_ROOT"].ToString()) == 1)
                    throw new Exception("Cannot save the main drawing.");

                DocumentTools.LinkCreationData oCreationData = new DocumentTools.LinkCreationData();
                // FILE_PATH gives the full file name, which is the only field always set on the
                // creation data.
                oCreationData.FullFileName = xtlLinks.Selection[0]["FILE_PATH"].ToString();

                if (SelectedOrderID > 0)
                {
                    oCreationData.iOrderID = SelectedOrderID;
                    oCreationData.OrderNo = SelectedOrderDesc;
                }

                // Extra details are filled only when the row has a DOC_NO. A parse failure is
                // swallowed: fields assigned before it keep their values and later ones keep
                // defaults, so an empty GENO_KEY, for example, leaves iGenoKey unset after the
                // sheet fields are copied.
                try
                {
                    if (xtlLinks.Nodes.Count > 0 && xtlLinks.Selection.Count > 0 && !xtlLinks.Selection[0]["DOC_NO"].ToString().Equals(string.Empty))
                    {
                        // FILE_NAME is copied into both the document number and the description.
                        oCreationData.DocumentNumber = xtlLinks.Selection[0]["FILE_NAME"].ToString();
                        oCreationData.DocumentDesc = xtlLinks.Selection[0]["FILE_NAME"].ToString();

                        // An empty SHT_SIZE is skipped so that Convert.ToInt32 does not throw and
                        // stop GENO_KEY from being read.
                        if (xtlLinks.Selection[0]["SHT_SIZE"].ToString() != "")
                        {
                            oCreationData.SheetSizeCode = Convert.ToInt32(xtlLinks.Selection[0]["SHT_SIZE"].ToString());
                        }

                        oCreationData.SheetSizeDesc = xtlLinks.Selection[0]["SHT_DESC"].ToString();

                        oCreationData.iGenoKey = Convert.ToInt32(xtlLinks.Selection[0]["GENO_KEY"].ToString());
                    }
                }
                catch { }

                // No extra data set is passed to Add; the null is handed over as is.
                DataSet dsDataSet = null;

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.Add(ref oCreationData, ref iNewDocID, dsDataSet, ref sSQL) < 1)
                    throw new Exception(sSQL);

                // Only an ID above 0 counts as a new document, so a successful Add that returns no
                // ID leaves the lists unchanged.
                if (iNewDocID > 0)
                    ShowXrefs();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "AddDocument", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Asks DocumentTools to copy the selected saved document at the revision shown in its row.
        /// </summary>
        private void Copy()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                // Saved status is read from the SAVED_IN_WRENCH column here, not from
                // WRENCH_STATUS as in the menu rule and ShowProperties; a 0 stops the copy.
                if (Convert.ToInt32(xtlLinks.Selection[0]["SAVED_IN_WRENCH"].ToString()) == 0)
                    throw new Exception("The selected file is not yet saved in WRENCH");

                int iDocID = Convert.ToInt32(xtlLinks.Selection[0]["IDOC_ID"].ToString());
                int iRevNo = Convert.ToInt32(xtlLinks.Selection[0]["REVISION_NO"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.Copy(iDocID, iRevNo, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "Copy", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Opens the selected saved document at the row's revision through DocumentTools.View, with
        /// the same checks as Copy.
        /// </summary>
        private void View()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                // Like Copy, this reads SAVED_IN_WRENCH and rejects 0 before any document ID is
                // parsed.
                if (Convert.ToInt32(xtlLinks.Selection[0]["SAVED_IN_WRENCH"].ToString()) == 0)
                    throw new Exception("The selected file is not yet saved in WRENCH");

                int iDocID = Convert.ToInt32(xtlLinks.Selection[0]["IDOC_ID"].ToString());
                int iRevNo = Convert.ToInt32(xtlLinks.Selection[0]["REVISION_NO"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.View(iDocID, iRevNo, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "View", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Removed links already refer to stored documents, so the D variants skip the saved-status
        /// check and go straight to IDOC_ID.
        /// </summary>
        private void ShowPropertiesD()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlDeletedLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlDeletedLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                int iDocID = Convert.ToInt32(xtlDeletedLinks.Selection[0]["IDOC_ID"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.Show(iDocID, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "ShowPropertiesD", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Copies the selected removed link's document at its REVISION_NO, using the same
        /// DocumentTools call as Copy.
        /// </summary>
        private void CopyD()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlDeletedLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlDeletedLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                int iDocID = Convert.ToInt32(xtlDeletedLinks.Selection[0]["IDOC_ID"].ToString());
                int iRevNo = Convert.ToInt32(xtlDeletedLinks.Selection[0]["REVISION_NO"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.Copy(iDocID, iRevNo, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "CopyD", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Views the selected removed link's document at its REVISION_NO, using the same
        /// DocumentTools call as View.
        /// </summary>
        private void ViewD()
        {
            try
            {
                oTools.Msg("Initilising...");

                string sSQL = string.Empty;

                if (xtlDeletedLinks.Nodes.Count == 0)
                    throw new Exception("No document exists to show its details");

                if (xtlDeletedLinks.Selection.Count == 0)
                    throw new Exception("Please select a document to show its details");

                int iDocID = Convert.ToInt32(xtlDeletedLinks.Selection[0]["IDOC_ID"].ToString());
                int iRevNo = Convert.ToInt32(xtlDeletedLinks.Selection[0]["REVISION_NO"].ToString());

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.View(iDocID, iRevNo, ref sSQL) < 1)
                    throw new Exception(sSQL);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "ViewD", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>
        /// Expands every node, sorts by file name and moves selection and focus to the first node
        /// so the menus and handlers have a row to act on; any exception is ignored.
        /// </summary>
        private void SortTree()
        {
            try
            {
                xtlLinks.ExpandAll();
                // Sorting is cleared first so only the file-name column orders the list after each
                // rebind.
                xtlLinks.ClearSorting();
                xtlLinks.Columns["FILE_NAME"].SortOrder = SortOrder.Ascending;

                if (xtlLinks.Nodes.FirstNode != null)
                {
                    // Focus is cleared and selection emptied before the first node is chosen, so
                    // exactly that node ends up both selected and focused.
                    xtlLinks.FocusedNode = null;
                    xtlLinks.Selection.Clear();
                    xtlLinks.Nodes.FirstNode.Selected = true;
                    xtlLinks.FocusedNode = xtlLinks.Nodes.FirstNode;
                }

                xtlLinks.Refresh();

                if (IsCheckInMode)
                {
                    xtlDeletedLinks.ExpandAll();
                    xtlDeletedLinks.ClearSorting();
                    // Removed links are ordered by their ORIGINAL_F_NAME column instead of the
                    // current file name.
                    xtlDeletedLinks.Columns["ORIGINAL_F_NAME"].SortOrder = SortOrder.Ascending;

                    if (xtlDeletedLinks.Nodes.FirstNode != null)
                    {
                        xtlDeletedLinks.FocusedNode = null;
                        xtlDeletedLinks.Selection.Clear();
                        xtlDeletedLinks.Nodes.FirstNode.Selected = true;
                        xtlDeletedLinks.FocusedNode = xtlDeletedLinks.Nodes.FirstNode;
                    }

                    xtlDeletedLinks.Refresh();
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds both lists after a document is added, passing mode and main document through a
        /// one-row CREATION_DATA table instead of LinkCreationModeData.
        /// </summary>
        private void ShowXrefs()
        {
            DataTable dtTable = null;
            DataRow dtrow = null;
            DataSet dsInput = new DataSet();
            string sSQL = string.Empty;

            try
            {
                // Panel visibility is reapplied so it matches IsCheckInMode even if the flag
                // changed after loading.
                pnlDeletedList.Visible = IsCheckInMode;

                //Creating additional data requirement
                dtTable = dsInput.Tables.Add("CREATION_DATA");
                dtTable.Columns.Add("MAIN_IDOC_ID", typeof(Int32));
                dtTable.Columns.Add("MAIN_IREV_NO", typeof(Int32));
                // MODE is 1 for check-in and 0 for new; the value set below is read back later to
                // decide whether to rebind the removed-links list.
                dtTable.Columns.Add("MODE", typeof(Int32));
                dsInput.AcceptChanges();

                dtrow = null;
                dtrow = dsInput.Tables["CREATION_DATA"].NewRow();

                if (IsCheckInMode)
                {
                    dtrow["MAIN_IDOC_ID"] = iDocID;
                    dtrow["MAIN_IREV_NO"] = iRevNo;
                    dtrow["MODE"] = 1;
                }
                else
                {
                    dtrow["MAIN_IDOC_ID"] = -1;
                    dtrow["MAIN_IREV_NO"] = -1;
                    dtrow["MODE"] = 0;
                }

                dsInput.Tables["CREATION_DATA"].Rows.Add(dtrow);
                // Accepting changes marks the added row as unchanged before the table is handed to
                // DocumentTools.
                dsInput.AcceptChanges();

                //Fetching data
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // oDsLinks is refreshed in place through the ref argument, so both lists must be
                // rebound afterwards to show the new rows.
                if (oDocumentTools.CreateXref_Detail_Table(oDsXrefs, ref oDsLinks, dsInput, ref sSQL) < 1)
                    throw new Exception(sSQL);

                // Nodes are cleared before the data source is reset, so rows from the earlier
                // binding are not kept.
                xtlLinks.ClearNodes();                
                xtlLinks.DataSource = oDsLinks.Tables[0].DefaultView;
                xtlLinks.KeyFieldName = "FILE_NAMe";

                // Mode comes from the input row, which matches IsCheckInMode because the row was
                // built from that flag above.
                if (Convert.ToInt32(dsInput.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                {
                    xtlDeletedLinks.ClearNodes();
                    xtlDeletedLinks.DataSource = oDsLinks.Tables[1].DefaultView;
                    xtlDeletedLinks.KeyFieldName = "IDOC_Id";

                    string sMsg = "There are some external links removed on the last check out and will be automatically removed on the check in process.";

                    if (xtlDeletedLinks.Nodes.Count > 0 && xtlLinks.Nodes.Count == 0)
                        txtMessage.Text = sMsg;
                    else if (xtlDeletedLinks.Nodes.Count > 0 && xtlLinks.Nodes.Count > 0)
                        txtMessage.Text = txtMessage.Text.ToString() + Environment.NewLine + sMsg;
                }

                SortTree();
            }
            catch (Exception err)
            {
                // A blank message shows no box, so a failed call with an empty ref string is only
                // logged before the form is disposed.
                if (!err.Message.Equals(""))
                {
                    MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }                    

                try { oTools.ErrorLog(err.ToString(), err.Message, "ShowXrefs", this.Name, "Document"); }                
                catch { }

                // Unlike the menu handlers, a failure here disposes the whole form, and no status
                // message is cleared in this method.
                Dispose();                
            }
        }

        #endregion
    }
}
