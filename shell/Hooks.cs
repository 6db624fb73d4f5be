/*
 * Connects a Tools session to the shell. One ShellShowObjects serves both object interfaces, and
 * the status, help and refresh events get shell handlers. The remaining show events display a
 * message box. Set subscribes with +=, so calling it twice on one Tools adds every handler twice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Shell
{
    /// <summary>Sets the shell's hooks on the session: the objects it shows and the events the module raises.</summary>
    public static class Hooks
    {
        public static void Set(ref Tools roTools)
        {
            // Lambdas cannot capture a ref parameter, so the handlers use this copy.
            Tools oTools = roTools;
            ShellShowObjects oShow = new ShellShowObjects(ref roTools);
            oTools.oIShowObj = oShow;
            oTools.oICorrObj = oShow;
            oTools.StatusMessage += s => Status(s);
            oTools.ShowHelp += (s, e) => MessageBox.Show("Help for " + (Form.ActiveForm != null ? Form.ActiveForm.Text : oTools.ApplicationName) + " is not installed.", oTools.ApplicationName);
            oTools.RefreshWorkspace += (eKind, i1, i2, i3, b) =>
            {
                // Only document and record-modified refreshes reach the document workspace, and
                // only while one is open.
                if (oTools.oDocWKSpace != null && (eKind == Tools.RefreshWS.Document || eKind == Tools.RefreshWS.RecordModified)) oTools.oDocWKSpace.AutoRefreshWS();
            };
            oTools.ShowProject += (iId, sName) => Say(oTools, "Project " + sName + " (id " + iId + ").");
            oTools.ShowChangeNote += (iId, iRev, iMode) => Say(oTools, "Change note of " + oShow.DocumentName(iId) + ", revision " + iRev + ".");
            oTools.ShowChangeRequest += (iId, iRev, iMode) => Say(oTools, "Change request of " + oShow.DocumentName(iId) + ", revision " + iRev + ".");
            oTools.ShowDocument += iId => oShow.ShowDocumentDetails(iId);
            oTools.ShowPart += iId => Say(oTools, "Part " + iId + ".");
            oTools.ShowTask += iId => Say(oTools, "Task " + iId + ".");
            oTools.ShowBOM += (o, iGeno, iId, iMode) => Say(oTools, "Bill of materials of object " + iId + ".");
            oTools.ShowTransmittal += (iId, eObject) => Say(oTools, "Transmittal " + iId + ".");
            oTools.oRelogin = sLogin =>
            {
                string sErr = "";
                // LogIn takes the session by ref, so any reassignment lands on this copy, not on
                // the captured oTools.
                Tools oMe = oTools;
                return Login.LogIn(ref oMe, sLogin, ref sErr);
            };
        }

        private static void Say(Tools oTools, string sText)
        {
            MessageBox.Show(sText, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>The text goes to the main window's status bar (a second label beside the user).</summary>
        private static void Status(string sText)
        {
            // The first MDI container is taken as the main window. Without it, or without a status
            // bar, the text is dropped.
            Form oMain = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsMdiContainer);
            StatusStrip oBar = oMain == null ? null : oMain.Controls.OfType<StatusStrip>().FirstOrDefault();
            if (oBar == null) return;
            // The message label is created on first use and reused afterwards. Refresh repaints
            // the bar at once.
            ToolStripItem oLabel = oBar.Items["lblMsg"] ?? oBar.Items.Add("");
            oLabel.Name = "lblMsg";
            oLabel.Text = sText ?? "";
            oBar.Refresh();
        }
    }
}
