/*
 * Collects the rows a user has picked in a DevExpress grid and files the objects they hold into
 * the user's personal folders. SendToPersonalFolder drives the flow: it gathers the picked rows
 * through GetGridsSelectedObjectsAndGroupedObjects, loads the user's folders, lets
 * frmSelectPersonalFolder return a folder id, then calls UpdateInPersonalFolder once per object.
 * Object_Link_Delink_To_SmartFolder reuses UpdateInPersonalFolder for a table of object ids and
 * gathers the ids that failed. The selection method also leaves the handles of the rows it kept in
 * SelectedDataRowHandles, which it resets on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;

namespace Utilities
{
    // Grid selection and the personal folders.
    public partial class DocumentTools
    {
        /// <summary>
        /// Shorthand for the filtered overload with an empty filter, so every picked object is
        /// returned.
        /// </summary>
        public int GetGridsSelectedObjectsAndGroupedObjects(GridView oView, string sIdColumn, ref DataSet roDs)
        {
            return GetGridsSelectedObjectsAndGroupedObjects(oView, sIdColumn, ref roDs, "");
        }

        /// <summary>The rows of the selected objects (or the focused one) in roDs.Tables[0], one row per object; the handles in SelectedDataRowHandles.</summary>
        public int GetGridsSelectedObjectsAndGroupedObjects(GridView oView, string sIdColumn, ref DataSet roDs, string sFilter)
        {
            try
            {
                // Reset first, so an early return never leaves handles from a previous call
                // behind; roDs is replaced too, so on a result of 0 it holds no table.
                SelectedDataRowHandles = new List<int>();
                roDs = new DataSet();
                if (oView == null) return 0;
                List<int> lstHandles = new List<int>(oView.GetSelectedRows());
                // With nothing selected, the focused row stands in, so a single clicked row still
                // counts; a negative focused handle adds nothing.
                if (lstHandles.Count == 0 && oView.FocusedRowHandle >= 0)
                    lstHandles.Add(oView.FocusedRowHandle);
                DataTable oDtOut = null;
                HashSet<string> setIds = new HashSet<string>();
                foreach (int iHandle in lstHandles)
                {
                    // Negative handles are group rows in a DevExpress grid and have no DataRow to
                    // copy.
                    if (iHandle < 0) continue;
                    DataRow oDr = oView.GetDataRow(iHandle);
                    if (oDr == null) continue;
                    // The output takes the schema of the first real row's table, and ImportRow
                    // copies each later row into that schema by column name.
                    if (oDtOut == null) oDtOut = oDr.Table.Clone();
                    // Duplicate ids are dropped and the first occurrence wins: handles 3, 5 and 7,
                    // where 5 and 7 both carry id 42, give rows for 3 and 5 and a result of 2.
                    // Without the id column no row is dropped.
                    if (oDr.Table.Columns.Contains(sIdColumn) && !setIds.Add(Convert.ToString(oDr[sIdColumn]))) continue;
                    oDtOut.ImportRow(oDr);
                    SelectedDataRowHandles.Add(iHandle);
                }
                if (oDtOut == null) return 0;
                if (!string.IsNullOrEmpty(sFilter))
                {
                    // The filter is a DataView row filter expression applied after de-duplication;
                    // SelectedDataRowHandles keeps every imported handle, including those of rows
                    // the filter removes.
                    oDtOut = new DataView(oDtOut, sFilter, "", DataViewRowState.CurrentRows).ToTable();
                }
                roDs.Tables.Add(oDtOut);
                // Count after filtering, which is 0 when the filter matches nothing; -1 comes only
                // from the catch below.
                return oDtOut.Rows.Count;
            }
            catch (Exception ex)
            {
                LogError(ex, "GetGridsSelectedObjectsAndGroupedObjects");
                return -1;
            }
        }

        /// <summary>Asks for one of the user's personal folders and sends the selected objects there. False with no error when there is nothing to do (the user is told).</summary>
        public bool SendToPersonalFolder(GridView oView, int iObjectType, string sIdColumn, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Zero (nothing picked) and -1 (failure) both end here with the same prompt, and
                // rsErr is left as it was.
                if (GetGridsSelectedObjectsAndGroupedObjects(oView, sIdColumn, ref oDs, "") <= 0)
                {
                    MessageBox.Show("Select the objects to send to the personal folder.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Only folders created by the logged-in user are offered, sorted by name for the
                // list box.
                DataTable oDtFolders = UtilData.Query(oTools,
                    "SELECT FOLDER_ID, FOLDER_NAME FROM PERSONAL_FOLDER WHERE CREATED_USER_ID = dbo.fnGETUSERID(@login) ORDER BY FOLDER_NAME",
                    "login", oTools.LoginName);
                if (oDtFolders.Rows.Count == 0)
                {
                    MessageBox.Show("You have no personal folder. Create one first.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                int iFolderId;
                using (frmSelectPersonalFolder oFrm = new frmSelectPersonalFolder(oDtFolders))
                {
                    // Cancel or closing the dialog returns false without changing any folder.
                    if (oFrm.ShowDialog() != DialogResult.OK) return false;
                    iFolderId = oFrm.iFolderId;
                }
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                {
                    // The object type goes in as the folder type; the first failure stops the
                    // loop, so objects filed before it stay filed.
                    if (UpdateInPersonalFolder(iFolderId, UtilData.ToInt(oDr[sIdColumn]), ref rsErr, iObjectType, -1, false) < 1)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "SendToPersonalFolder");
                return false;
            }
        }

        /// <summary>Puts the object into the personal folder (or takes it out when bRemove), once.</summary>
        public int UpdateInPersonalFolder(int iFolderId, int iObjectId, ref string rsErr, int iFolderType, int iFolderSubType, bool bRemove)
        {
            try
            {
                // Negative folder types are stored as 0.
                if (iFolderType < 0) iFolderType = 0;
                // Deleting any existing link first makes the insert idempotent: two calls still
                // leave one row, and with bRemove the delete alone is the removal.
                UtilData.Execute(oTools, "DELETE FROM EXPLORER_PF_SEND_TO WHERE FOLDER_ID = @f AND OBJECT_ID = @o AND FOLDER_TYPE = @t",
                    "f", iFolderId, "o", iObjectId, "t", iFolderType);
                if (!bRemove)
                    UtilData.Execute(oTools, "INSERT INTO EXPLORER_PF_SEND_TO (OBJECT_ID, FOLDER_ID, FOLDER_TYPE) VALUES (@o, @f, @t)",
                        "f", iFolderId, "o", iObjectId, "t", iFolderType);
                // Returns 1 whether or not a row existed to delete.
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "UpdateInPersonalFolder");
                return -1;
            }
        }

        /// <summary>Delinks (bDelink, as RemoveFromPF asks) or links the objects of oDtObjects (OBJECT_ID) in the personal folder; failures are listed in rsObjectIds.</summary>
        public int Object_Link_Delink_To_SmartFolder(int iFolderId, DataTable oDtObjects, int iObjectType, ref string rsObjectIds, bool bDelink, bool bShowMessage)
        {
            int iDone = 0;
            foreach (DataRow oDr in oDtObjects.Rows)
            {
                string sErr = string.Empty;
                // Each object goes in with folder type 0; UpdateInPersonalFolder returns only 1 or
                // -1, so a -1 counts as a failure and the id is appended, comma separated, as in
                // "12,40".
                if (UpdateInPersonalFolder(iFolderId, UtilData.ToInt(oDr["OBJECT_ID"]), ref sErr, 0, iObjectType, bDelink) == 1)
                    iDone++;
                else
                    rsObjectIds += (rsObjectIds.Length > 0 ? "," : "") + Convert.ToString(oDr["OBJECT_ID"]);
            }
            if (bShowMessage && rsObjectIds.Length > 0)
                MessageBox.Show("Failed to link: " + rsObjectIds, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The result is judged on rsObjectIds as a whole, so a caller passing a non-empty
            // string in gets 0 even if every object here succeeded.
            return rsObjectIds.Length > 0 ? 0 : 1;
        }
    }

    /// <summary>Lists the user's personal folders; OK gives the chosen one.</summary>
    internal class frmSelectPersonalFolder : Form
    {
        public ListBox lstFolders;
        public Button btnOk;
        public Button btnCancel;
        /// <summary>
        /// Stays -1 unless OK is pressed with a folder selected.
        /// </summary>
        public int iFolderId = -1;

        public frmSelectPersonalFolder(DataTable oDtFolders)
        {
            Text = "Send to Personal Folder";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 260);
            // Bound to the folder table, so SelectedValue yields FOLDER_ID while the user sees
            // FOLDER_NAME.
            lstFolders = new ListBox { Left = 10, Top = 10, Width = 300, Height = 200, DataSource = oDtFolders, DisplayMember = "FOLDER_NAME", ValueMember = "FOLDER_ID" };
            btnOk = new Button { Text = "OK", Left = 150, Top = 220, Width = 75 };
            // Cancel carries its own DialogResult and closes the modal form without a handler; OK
            // has none, so it closes only when the handler below sets one.
            btnCancel = new Button { Text = "Cancel", Left = 235, Top = 220, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                // With no folder chosen the click is ignored and the dialog stays open.
                if (lstFolders.SelectedValue == null) return;
                iFolderId = Convert.ToInt32(lstFolders.SelectedValue);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lstFolders, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
