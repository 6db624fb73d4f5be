/*
 * Adds the Documents menu entries that open the module's workspaces. Each workspace lives in one
 * frmWorkspaceHost field that is reused while both the host and its workspace are undisposed,
 * while the search window is created anew on every click. AddWorkspaces runs from the frmMain
 * constructor, so it also hooks Load to open the document workspace at start and subscribes
 * RefreshWorkspaces to Tools.RefreshWorkspace until the window closes. RefreshWorkspaces maps the
 * refresh kinds to reloads of whichever workspaces are open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Document;
using Shared;

namespace Shell
{
    /// <summary>The module's workspaces in the main window: the Documents menu opens each in a host, the program starts
    /// into the document workspace, and open workspaces are refreshed when another one reports changed documents.</summary>
    public partial class frmMain
    {
        /// <summary>
        /// Null until first opened, and replaced by a new host whenever IsOpen finds it or its
        /// workspace disposed.
        /// </summary>
        private frmWorkspaceHost oDocHost;
        private frmWorkspaceHost oMyDocHost;
        private frmWorkspaceHost oSubmittalHost;

        partial void AddWorkspaces()
        {
            // Inserted at positions 0 to 4, so these entries and a separator sit above Exit, which
            // the constructor added first.
            mnuDocuments.DropDownItems.Insert(0, new ToolStripMenuItem("&Document workspace", null, (s, e) => OpenDocumentWorkspace()));
            mnuDocuments.DropDownItems.Insert(1, new ToolStripMenuItem("&My documents", null, (s, e) => OpenMyDocuments()));
            mnuDocuments.DropDownItems.Insert(2, new ToolStripMenuItem("&Submittals", null, (s, e) => OpenSubmittals()));
            mnuDocuments.DropDownItems.Insert(3, new ToolStripMenuItem("S&earch documents", null, (s, e) => OpenSearch()));
            mnuDocuments.DropDownItems.Insert(4, new ToolStripSeparator());
            // The settings items get this window as owner, so their dialogs centre on it.
            SettingsMenu.AddItems(mnuSettings, oTools, this);
            // Load fires once, when the window is first shown, so the program starts in the
            // document workspace.
            Load += (s, e) => OpenDocumentWorkspace();
            oTools.RefreshWorkspace += RefreshWorkspaces;
            // Unsubscribing on close keeps Tools from calling and holding on to a closed window.
            FormClosed += (s, e) => oTools.RefreshWorkspace -= RefreshWorkspaces;
        }

        private static bool IsOpen(frmWorkspaceHost oHost)
        {
            // Both the host and the workspace it holds must be alive; if either is disposed, the
            // caller builds a new pair.
            return oHost != null && !oHost.IsDisposed && oHost.Workspace != null && !oHost.Workspace.IsDisposed;
        }

        public frmDocumentWorkspace OpenDocumentWorkspace()
        {
            if (!IsOpen(oDocHost))
            {
                oDocHost = new frmWorkspaceHost(this, "Document workspace");
                // The workspace takes the host's nbcModule and nbcContainer fields by ref, so the
                // host must exist before the workspace is built.
                frmDocumentWorkspace oWorkspace = new frmDocumentWorkspace(-1, ref oTools, ref oDocHost.nbcModule, ref oDocHost.nbcContainer);
                oWorkspace.AddMenuItem();
                oDocHost.Host(oWorkspace);
            }
            oDocHost.Activate();
            // The cast holds because only this method fills oDocHost, always with a
            // frmDocumentWorkspace.
            return (frmDocumentWorkspace)oDocHost.Workspace;
        }

        public frmAdvancedSearch OpenSearch()
        {
            try
            {
                // No instance is kept: each call opens another search window as an MDI child. A
                // failure is logged and shown, and null is returned.
                frmAdvancedSearch oSearch = new frmAdvancedSearch(ref oTools);
                oSearch.MdiParent = this;
                oSearch.Show();
                return oSearch;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmMain", " Shell");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        public frmMyDocumentWorkspace OpenMyDocuments()
        {
            if (!IsOpen(oMyDocHost))
            {
                oMyDocHost = new frmWorkspaceHost(this, "My documents");
                frmMyDocumentWorkspace oWorkspace = new frmMyDocumentWorkspace(-1, ref oTools, ref oMyDocHost.nbcModule, ref oMyDocHost.nbcContainer);
                oWorkspace.AddMenuItem();
                oMyDocHost.Host(oWorkspace);
            }
            oMyDocHost.Activate();
            return (frmMyDocumentWorkspace)oMyDocHost.Workspace;
        }

        public frmSubmittalWorkspace OpenSubmittals()
        {
            if (!IsOpen(oSubmittalHost))
            {
                oSubmittalHost = new frmWorkspaceHost(this, "Submittals");
                // Only the submittal host gets these module items, given as name and caption pairs
                // such as "nbiNewSubmittal" with "New submittal".
                oSubmittalHost.AddModuleItems("Submittals", "nbiNewSubmittal", "New submittal", "nbiSBTShowDetails", "Show details",
                    "nbiRegisterAsNew", "Register as new documents", "nbiRegisterAsExisting", "Register as existing documents",
                    "nbiSendToPFolderSubmittal", "Send to personal folder", "nbiSBTRefresh", "Refresh");
                frmSubmittalWorkspace oWorkspace = new frmSubmittalWorkspace(-1, ref oTools, ref oSubmittalHost.nbcModule, ref oSubmittalHost.nbcContainer);
                oWorkspace.AddMenuItem();
                oSubmittalHost.Host(oWorkspace);
            }
            oSubmittalHost.Activate();
            return (frmSubmittalWorkspace)oSubmittalHost.Workspace;
        }

        /// <summary>Documents changed in one workspace are read again in the others (the document workspace itself is
        /// refreshed by the hooks on Document and RecordModified).</summary>
        private void RefreshWorkspaces(Tools.RefreshWS eKind, int iValue1, int iValue2, int iValue3, bool bFlag)
        {
            try
            {
                // RecordModified and DontShowMessage_Or_DontMonitor reload the open My documents
                // and Submittals workspaces; REF_MY_DOCUMENT reloads the open document workspace.
                // Other kinds, and the three values and flag, are not used.
                if (eKind == Tools.RefreshWS.RecordModified || eKind == Tools.RefreshWS.DontShowMessage_Or_DontMonitor)
                {
                    if (IsOpen(oMyDocHost)) ((frmMyDocumentWorkspace)oMyDocHost.Workspace).DisplayMyDocumentDetails();
                    if (IsOpen(oSubmittalHost)) ((frmSubmittalWorkspace)oSubmittalHost.Workspace).DisplaySubmittalWS();
                }
                else if (eKind == Tools.RefreshWS.REF_MY_DOCUMENT && IsOpen(oDocHost))
                    ((IDocumentWorkspace)oDocHost.Workspace).AutoRefreshWS();
            }
            catch (Exception ex)
            {
                // A failing reload is only logged, so no exception goes back to the code that
                // raised the event.
                oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshWorkspaces", "frmMain", "Shell");
            }
        }
    }
}
