/*
 * Builds the MDI main window in code: the title and status bar show the user and login that
 * Login.LogIn stored in the shared Tools, and the menu strip holds Documents, Settings and Window.
 * The constructor adds Exit first and calls AddWorkspaces last, which fills in the module's
 * entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Shell
{
    /// <summary>The main window: an MDI container whose menu opens the module's entry screens.</summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The logged-in Tools shared with every workspace and dialog this window opens.
        /// </summary>
        private Tools oTools;
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuDocuments;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuWindow;
        private StatusStrip ssMain;

        public frmMain(ref Tools roTools)
        {
            oTools = roTools;
            IsMdiContainer = true;
            Text = oTools.ApplicationName + " - " + oTools.UserName + " (" + oTools.LoginName + ")";
            ClientSize = new Size(1200, 800);
            mnuMain = new MenuStrip();
            mnuDocuments = new ToolStripMenuItem("&Documents");
            mnuSettings = new ToolStripMenuItem("&Settings");
            mnuWindow = new ToolStripMenuItem("&Window");
            mnuMain.Items.AddRange(new ToolStripItem[] { mnuDocuments, mnuSettings, mnuWindow });
            // The Window menu lists the open MDI children and lets the user switch between them.
            mnuMain.MdiWindowListItem = mnuWindow;
            mnuDocuments.DropDownItems.Add("E&xit", null, (s, e) => Close());
            ssMain = new StatusStrip();
            ssMain.Items.Add("Logged in as " + oTools.UserName + " (" + oTools.LoginName + ")");
            MainMenuStrip = mnuMain;
            Controls.Add(mnuMain);
            Controls.Add(ssMain);
            // Called last because it inserts into mnuDocuments and mnuSettings, which must already
            // exist.
            AddWorkspaces();
        }

        /// <summary>The module's menu items, the start into the document workspace and the workspaces' refresh (frmMain.Workspaces.cs).</summary>
        partial void AddWorkspaces();
    }
}
