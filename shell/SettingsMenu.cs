/*
 * Builds the Settings drop-down. Each item opens one settings form as a modal dialog owned by the
 * main window through Show, which reports and logs exceptions and disposes the form in every case.
 * The template and correspondence items first let the user pick a database row through PickRow,
 * then copy its values onto the form before showing it. Document settings come as a page without
 * buttons, so ShowDocumentSettings hosts it in a built form whose OK runs SaveDocumentSettings and
 * closes only when that returns 1.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using Shared;
using Document;

namespace Shell
{
    /// <summary>The Settings menu: the module's settings windows, each shown as a dialog on the logged-in Tools.</summary>
    public static class SettingsMenu
    {
        /// <summary>Adds the settings windows to mnuSettings; frmMain calls it once when it builds its menu.</summary>
        public static void AddItems(ToolStripMenuItem mnuSettings, Tools oTools, Form oOwner)
        {
            // Every click builds a new form, and Show disposes it when the dialog closes, so no
            // settings form lives beyond one opening.
            mnuSettings.DropDownItems.Add("&Document Settings...", null, (s, e) => ShowDocumentSettings(oOwner, oTools));
            mnuSettings.DropDownItems.Add("&Viewer Defaults...", null, (s, e) => Show(oOwner, oTools, new frmViewerDefaults(ref oTools)));
            mnuSettings.DropDownItems.Add("&Advanced Viewer Settings...", null, (s, e) => Show(oOwner, oTools, new frmAdvanceViewerSettings(ref oTools)));
            mnuSettings.DropDownItems.Add("&Watermark...", null, (s, e) => Show(oOwner, oTools, new frmWaterMark(ref oTools)));
            // Header and footer share one form class; isHeader is set in the object initializer,
            // so it is in place before the dialog is shown.
            mnuSettings.DropDownItems.Add("Preview &Header...", null, (s, e) => Show(oOwner, oTools, new frmHeaderSettings(ref oTools) { isHeader = true }));
            mnuSettings.DropDownItems.Add("Preview &Footer...", null, (s, e) => Show(oOwner, oTools, new frmHeaderSettings(ref oTools) { isHeader = false }));
            mnuSettings.DropDownItems.Add("&Link File Types...", null, (s, e) => Show(oOwner, oTools, new frmLinkFileTypes(ref oTools)));
            mnuSettings.DropDownItems.Add("&Pen Settings...", null, (s, e) => Show(oOwner, oTools, new frmConfigurepensettings(ref oTools)));
            mnuSettings.DropDownItems.Add("&Template Mapping...", null, (s, e) =>
            {
                // PickRow upper-cases the column names, which is why the values below can be read
                // by their upper-case names.
                DataRow oRow = PickRow(oOwner, oTools, "Template", "SELECT TEMPLATE_ID, TEMPLATE_NAME, FILE_ID, TEMPLATE_TYPE, GENO_KEY FROM TEMPLATE_HDR ORDER BY TEMPLATE_NAME", "TEMPLATE_NAME");
                if (oRow == null) return;
                frmTemplateCharMapDetails oFrm = new frmTemplateCharMapDetails(ref oTools);
                oFrm.TemplateID = Convert.ToInt32(oRow["TEMPLATE_ID"]);
                oFrm.TemplateName = oRow["TEMPLATE_NAME"].ToString();
                oFrm.TemplateFileType = oRow["TEMPLATE_TYPE"].ToString();
                // A NULL FILE_ID is passed as 0, while a NULL GENO_KEY leaves DocumentGenealogy at
                // whatever the form sets by itself.
                oFrm.TemplateFileID = oRow["FILE_ID"] == DBNull.Value ? 0 : Convert.ToInt32(oRow["FILE_ID"]);
                if (oRow["GENO_KEY"] != DBNull.Value) oFrm.DocumentGenealogy = Convert.ToInt32(oRow["GENO_KEY"]);
                Show(oOwner, oTools, oFrm);
            });
            mnuSettings.DropDownItems.Add("&Correspondence Group Header...", null, (s, e) =>
            {
                // Empty or NULL group captions are left out, and ORDER BY 3 sorts on the built
                // CAPTION, so order "P-100" with caption "Letters" is listed as "P-100 - Letters".
                DataRow oRow = PickRow(oOwner, oTools, "Correspondence group", "SELECT DISTINCT OD.ORDER_ID, OD.GROUP_CAPTION, OM.ORDER_NO || ' - ' || OD.GROUP_CAPTION AS CAPTION FROM ORDER_DOCUMENTS OD INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID = OD.ORDER_ID WHERE COALESCE(OD.GROUP_CAPTION, '') <> '' ORDER BY 3", "CAPTION");
                if (oRow == null) return;
                frmEditCorrGroupHeader oFrm = new frmEditCorrGroupHeader(ref oTools);
                // The group is given to the form as a PROJECT object identified by its ORDER_ID.
                oFrm.iObjectType = (int)NucleusEnumerators.ObjectType.PROJECT;
                oFrm.iObjectId = Convert.ToInt32(oRow["ORDER_ID"]);
                oFrm.sHeaderCaption = oRow["GROUP_CAPTION"].ToString();
                Show(oOwner, oTools, oFrm);
            });
        }

        /// <summary>frmDocumentSettings is a settings page: it is hosted here with OK and Cancel, and OK saves what it shows.</summary>
        private static void ShowDocumentSettings(Form oOwner, Tools oTools)
        {
            // The page is made a child control of the host below, so it is disposed together with
            // the host and needs no using of its own.
            frmDocumentSettings oPage = new frmDocumentSettings(ref oTools);
            using (Form oHost = new Form { Name = "frmDocumentSettingsHost", Text = "Document Settings", StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                Button btnOK = new Button { Name = "btnOK", Text = "OK" };
                // Cancel carries DialogResult.Cancel and closes without saving; OK carries none,
                // so only its click handler decides whether the dialog closes.
                Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
                FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                // In a right-to-left flow the first control added sits rightmost, so Cancel ends
                // up on the right and OK to its left.
                pnlButtons.Controls.Add(btnCancel);
                pnlButtons.Controls.Add(btnOK);
                // A Form can only be added as a child control when TopLevel is false; without a
                // border it looks like part of the host.
                oPage.TopLevel = false;
                oPage.FormBorderStyle = FormBorderStyle.None;
                // The size is taken before the page is docked, so the host fits the page's
                // designed size plus the button strip: a 500 by 400 page gives a 500 by 434 client
                // area.
                oHost.ClientSize = new System.Drawing.Size(oPage.Width, oPage.Height + pnlButtons.Height);
                oPage.Dock = DockStyle.Fill;
                oHost.Controls.Add(oPage);
                oHost.Controls.Add(pnlButtons);
                oHost.CancelButton = btnCancel;
                btnOK.Click += (s, e) =>
                {
                    string sErr = string.Empty;
                    // Only a return of 1 sets DialogResult.OK, which closes the modal host; on any
                    // other result the warning is shown and the dialog stays open with the user's
                    // input.
                    if (SaveDocumentSettings(oPage, oTools, ref sErr) == 1)
                        oHost.DialogResult = DialogResult.OK;
                    else
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                // A child form that is not top-level stays invisible until Show is called on it.
                oPage.Show();
                // Mono disables every other open form, the hosted page too, while the host is shown as a dialog
                oHost.Shown += (s, e) => oPage.Enabled = true;
                // Show disposes the host when the dialog ends, and with it the hosted page.
                Show(oOwner, oTools, oHost);
            }
        }

        /// <summary>Runs the statements the page builds (SYS_CONFIG, CONFIG_DOC, USER_MSTR), then lets it drop the released
        /// transmittal versions it no longer keeps. Returns 1, or -1 with the error.</summary>
        public static int SaveDocumentSettings(frmDocumentSettings oPage, Tools oTools, ref string rsErr)
        {
            // The page fills the list with its statements, and all of them go to ExecuteSQL in one
            // call on the Native connection.
            ArrayList oArLstSQL = new ArrayList();
            string[] asResults = null;
            if (oPage.GetQueryForExecution(ref oArLstSQL, ref rsErr) != 1) return -1;
            if (oTools.ExecuteSQL(oTools.Native, (string[])oArLstSQL.ToArray(typeof(string)), ref asResults, ref rsErr) != 1) return -1;
            // rsErr is cleared first, so after the delete step a non-empty rsErr can only come
            // from that step.
            rsErr = string.Empty;
            // A false return counts as failure only when it leaves a message; false with an empty
            // rsErr still gives 1. The settings statements have already run when this step fails.
            if (!oPage.DeleteReleasedTransVersion(ref rsErr) && rsErr != string.Empty) return -1;
            return 1;
        }

        /// <summary>
        /// Shows oFrm modally, centred on oOwner. Exceptions raised while the dialog runs are shown
        /// and logged instead of reaching the menu handler, and the finally disposes the form in
        /// every case.
        /// </summary>
        private static void Show(Form oOwner, Tools oTools, Form oFrm)
        {
            try
            {
                oFrm.StartPosition = FormStartPosition.CenterParent;
                oFrm.ShowDialog(oOwner);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "SettingsMenu", " Shell");
            }
            finally
            {
                oFrm.Dispose();
            }
        }

        /// <summary>The row the user picks from the rows of sSql, shown by sDisplay; null when none is picked.</summary>
        private static DataRow PickRow(Form oOwner, Tools oTools, string sTitle, string sSql, string sDisplay)
        {
            // The rows are read and the connection disposed before the dialog opens, so no
            // connection stays open while the user chooses.
            DataTable oDt = new DataTable();
            try
            {
                using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
                using (NpgsqlDataAdapter oAdp = new NpgsqlDataAdapter(sSql, oConn))
                    oAdp.Fill(oDt);
                // Column names are upper-cased so they match the upper-case names that callers and
                // sDisplay use.
                foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // An empty result shows a message built from the lower-cased title, for example "There
            // is no template to choose.", and returns null without opening the list.
            if (oDt.Rows.Count == 0)
            {
                MessageBox.Show("There is no " + sTitle.ToLower() + " to choose.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            using (Form oFrm = new Form { Text = sTitle, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(360, 300), MinimizeBox = false, MaximizeBox = false })
            {
                ListBox lstRows = new ListBox { Dock = DockStyle.Fill, DataSource = oDt, DisplayMember = sDisplay };
                Button btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // A double-click confirms the highlighted row the same way as the OK button.
                lstRows.DoubleClick += (s, e) => oFrm.DialogResult = DialogResult.OK;
                oFrm.Controls.Add(lstRows);
                oFrm.Controls.Add(btnOk);
                oFrm.AcceptButton = btnOk;
                // Closing the window without OK, or confirming with nothing selected, returns
                // null.
                if (oFrm.ShowDialog(oOwner) != DialogResult.OK || lstRows.SelectedIndex < 0) return null;
                // The list is bound to the unsorted table, so its selected index is also the row
                // index in oDt.
                return oDt.Rows[lstRows.SelectedIndex];
            }
        }
    }
}
