using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>The open windows of the main window, by title (its Windows menu), and the refresh of its explorer.</summary>
    public class UIOperations
    {
        public enum ExpViewOprTypes { Refresh = 1, RefreshExplorer = 2, RefreshTreeViewNode = 3 }

        private static readonly Dictionary<string, Form> oOpenForms = new Dictionary<string, Form>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Raised when the window list changes; the shell rebuilds its Windows menu.</summary>
        public static event EventHandler WindowsChanged;

        /// <summary>Raised by ExplorerViewOperations; the shell refreshes its explorer.</summary>
        public static event Action<ExpViewOprTypes> ExplorerView;

        public static IEnumerable<Form> OpenForms { get { return oOpenForms.Values; } }

        /// <summary>Records an opened window under its title; rbLoaded tells whether it was recorded.</summary>
        public static void Load(string sTitle, Form oForm, ref bool rbLoaded)
        {
            oOpenForms[sTitle ?? ""] = oForm;
            oForm.FormClosed += (s, e) => Close(oForm.Text, oForm);
            rbLoaded = true;
            WindowsChanged?.Invoke(oForm, EventArgs.Empty);
        }

        public static void Close(string sTitle, Form oForm)
        {
            Form oKnown;
            if (oOpenForms.TryGetValue(sTitle ?? "", out oKnown) && oKnown == oForm) oOpenForms.Remove(sTitle ?? "");
            WindowsChanged?.Invoke(oForm, EventArgs.Empty);
        }

        /// <summary>The window's title changed: it is recorded under the new one.</summary>
        public static void Rename(string sTitle, Form oForm)
        {
            foreach (var oPair in new List<KeyValuePair<string, Form>>(oOpenForms))
                if (oPair.Value == oForm) oOpenForms.Remove(oPair.Key);
            oOpenForms[sTitle ?? ""] = oForm;
            WindowsChanged?.Invoke(oForm, EventArgs.Empty);
        }

        public static void ExplorerViewOperations(ExpViewOprTypes eOperation)
        {
            ExplorerView?.Invoke(eOperation);
        }

        /// <summary>Brings the open window of that title forward: 1, or 0 when none is open.</summary>
        public int ShowExistingForm(string sTitle)
        {
            Form oForm;
            if (!oOpenForms.TryGetValue(sTitle ?? "", out oForm) || oForm.IsDisposed) return 0;
            if (oForm.WindowState == FormWindowState.Minimized) oForm.WindowState = FormWindowState.Normal;
            oForm.Show();
            oForm.BringToFront();
            oForm.Activate();
            return 1;
        }
    }
}
