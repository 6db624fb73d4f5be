using System;
using System.Windows.Forms;

namespace Shell
{
    /// <summary>A dialog that ends by Hide() ends ShowDialog, and .NET then enables the windows the dialog disabled;
    /// Mono leaves them disabled. When the program is idle, the topmost shown dialog (or, with none, every shown window)
    /// is enabled again (an MDI child as well: Mono disables each open form).</summary>
    public static class HiddenDialogs
    {
        public static void Watch()
        {
            Application.Idle += (s, e) =>
            {
                Form oTop = null;
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Visible && oFrm.Modal) oTop = oFrm;
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Visible && !oFrm.Enabled && (oTop == null || oFrm == oTop)) oFrm.Enabled = true;
            };
        }
    }
}
