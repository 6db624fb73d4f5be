/*
 * Handles context-menu actions on the document grid and reacts to check-in status refreshes. The
 * menu handlers read the rows selected in grdMyDoc's focused view, keyed on the IDOC_ID column,
 * and pass them to DocumentTools helpers that either add references to existing documents or send
 * them to a personal folder. HandleEvents subscribes ChangeCheckIn to the refresh event on oTools.
 * ChangeCheckIn passes the event to ChangeCheckINStatus, which moves the work to the UI thread
 * when needed and reloads the grid while keeping its layout. Errors are logged through oTools, and
 * any failure of the logging itself is ignored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using Nucleus_GateWay;

namespace Document
{
    public partial class frmMyDocumentWorkspace : Form
    {
        /// <summary>
        /// Collects the selected and grouped rows into a DataSet and asks AddOrReferDocuments to
        /// reference them as existing documents. Nothing is sent when the DataSet is null, has no
        /// tables, or its first table has no rows.
        /// </summary>
        private void tsmExisDocReference_Click(object sender, EventArgs e)
        {
            int iRowsAffected = -1;
            string sError = string.Empty;
            DataSet dsSelectedDocuments = new DataSet();
            GridView grdSelectView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DocumentTools clsDocs = new DocumentTools(ref oTools);
            Utilities.DocumentTools oDocs = new Utilities.DocumentTools(ref oTools);
            try
            {
                oDocs.GetGridsSelectedObjectsAndGroupedObjects(grdSelectView, "IDOC_ID", ref dsSelectedDocuments, "");
                
                if (dsSelectedDocuments != null)
                {
                    if (dsSelectedDocuments.Tables.Count > 0)
                    {
                        if (dsSelectedDocuments.Tables[0].Rows.Count > 0)
                        {
                            iRowsAffected = clsDocs.AddOrReferDocuments(ref dsSelectedDocuments, DocumentTools.ReferenceAddType.Existing, ref sError);
                            // Only a result of -1 together with a non-empty error message counts
                            // as a failure. A result of -1 with an empty message passes silently.
                            if (iRowsAffected == -1 && sError.Length > 0)
                            {
                                throw new Exception(sError);
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                // The user sees a warning before the error is logged. A failure inside ErrorLog is
                // swallowed, so this handler never throws.
                MessageBox.Show(oEx.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oEx.Message.ToString(), oEx.Message.ToString(), "tsmExisDocReference_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// SendToPersonalFolder catches and logs its own errors, so this catch only sees what
        /// escapes it. Nothing is shown to the user here.
        /// </summary>
        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SendToPersonalFolder();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmSendToPFolder_Click", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

       
        private void SendToPersonalFolder()
        {
            DevExpress.XtraGrid.Views.Grid.GridView grdView = null;
            Utilities.DocumentTools oDocTools = null;
            try
            {
                string sError = string.Empty;
                grdView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // A false result with an empty sError ends silently. Only a result that comes with
                // a message is turned into an exception and logged.
                if (oDocTools.SendToPersonalFolder(grdView, 0, "IDOC_ID", ref sError) == false)
                {
                    if (sError.Length > 0)
                        throw new Exception(sError);
                }
            }
            catch (Exception ex)
            {
                //Write to log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SendToPersonalFolder", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                grdView = null;
                oDocTools = null;
            }
        }

        private void HandleEvents()
        {
            try
            {
                // Each call adds another subscription, so calling this twice would run
                // ChangeCheckIn twice per event. Any exception raised while subscribing is
                // ignored.
                oTools.oRefreshCheckOutStatus += new Shared.Tools.RefreshCheckOutStatus(ChangeCheckIn);
            }
            catch (Exception)
            {
               
            }
        }

        private void ChangeCheckIn(DataTable oDtDocuments)
        {
            try
            {
                ChangeCheckINIcon objUpdateCheckIn = new ChangeCheckINIcon(ChangeCheckINStatus);
                // Calls ChangeCheckINStatus synchronously through the delegate, on whatever thread
                // raised the event.
                objUpdateCheckIn(oDtDocuments);

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //Write to log
                try
                {
                    oTools.ErrorLog(ee.ToString(), ee.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch
                {
                }
            }
        }

        private void ChangeCheckINStatus(DataTable oDtDocuments)
        {
            try
            {
                int iRowHandle = -1;
                DevExpress.XtraGrid.Views.Grid.GridView grdCntrl;
                // The refresh event can arrive off the UI thread. In that case the same method is
                // re-entered on the form's thread through Invoke, which blocks until it finishes.
                if (this.InvokeRequired)
                {
                    ChangeCheckINIcon objenggStatus = new ChangeCheckINIcon(ChangeCheckINStatus);
                    this.Invoke(objenggStatus, oDtDocuments);
                }
                else
                {

                    iRowHandle = -1;
                    iRowHandle = gridView1.FocusedRowHandle;
                    grdCntrl = grdMyDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Saving the layout before DisplayMyDocumentDetails reloads the grid, and
                    // restoring it afterwards, keeps the user's column and grouping setup across
                    // the refresh. The incoming table is not read on this path.
                    SaveTemporaryLayout();

                    DisplayMyDocumentDetails();

                    LoadTemporaryLayout();

                }

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //Write to log
                try
                {
                    oTools.ErrorLog(ee.ToString(), ee.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The designer components are disposed only on an explicit dispose, not during
        /// finalization. The base Form is then always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
