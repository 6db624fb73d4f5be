using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace Shell
{
    /// <summary>An MDI child of the main window that holds a workspace: the navigator pane (nbcContainer) with the
    /// module's navigator bar (nbcModule) in it on the left, and the workspace form, not top-level, filling the rest.
    /// The workspaces open their own windows as children of ParentForm.MdiParent, i.e. of the main window.</summary>
    public class frmWorkspaceHost : Form
    {
        public NavBarControl nbcContainer;
        public NavBarControl nbcModule;
        private Panel pnlWorkspace;

        public frmWorkspaceHost(Form oMdiParent, string sCaption)
        {
            Text = sCaption;
            MdiParent = oMdiParent;
            nbcContainer = new NavBarControl();
            nbcContainer.Dock = DockStyle.Left;
            nbcContainer.Width = 220;
            nbcContainer.OptionsNavPane.ExpandedWidth = 220;
            nbcModule = new NavBarControl();
            nbcModule.Dock = DockStyle.Fill;
            nbcContainer.Controls.Add(nbcModule);
            pnlWorkspace = new Panel();
            pnlWorkspace.Dock = DockStyle.Fill;
            Controls.Add(pnlWorkspace);
            Controls.Add(nbcContainer);
        }

        /// <summary>The workspace hosted, or null before Host.</summary>
        public Form Workspace { get; private set; }

        /// <summary>Puts the workspace inside the host and shows both; closing the one closes the other.</summary>
        public void Host(Form oWorkspace)
        {
            Workspace = oWorkspace;
            oWorkspace.TopLevel = false;
            oWorkspace.FormBorderStyle = FormBorderStyle.None;
            oWorkspace.Dock = DockStyle.Fill;
            pnlWorkspace.Controls.Add(oWorkspace);
            oWorkspace.FormClosed += (s, e) => { if (!IsDisposed) Close(); };
            FormClosing += (s, e) => { if (!oWorkspace.IsDisposed) oWorkspace.Close(); };
            WindowState = FormWindowState.Maximized;
            Show();
            oWorkspace.Show();
        }

        /// <summary>A group of named items in the module bar, for a workspace that wires the shell's items by name
        /// (the submittal workspace's AddMenuItem).</summary>
        public void AddModuleItems(string sGroupCaption, params string[] asNameAndCaption)
        {
            NavBarGroup oGroup = new NavBarGroup();
            oGroup.Caption = sGroupCaption;
            List<NavBarItemLink> lLinks = new List<NavBarItemLink>();
            for (int i = 0; i + 1 < asNameAndCaption.Length; i += 2)
            {
                NavBarItem oItem = new NavBarItem();
                oItem.Name = asNameAndCaption[i];
                oItem.Caption = asNameAndCaption[i + 1];
                nbcModule.Items.Add(oItem);
                lLinks.Add(new NavBarItemLink(oItem));
            }
            oGroup.ItemLinks.AddRange(lLinks.ToArray());
            nbcModule.Groups.Add(oGroup);
            oGroup.Expanded = true;
        }
    }
}
