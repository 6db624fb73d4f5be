/*
 * Declares delegate types nested in the form: one public delegate returning an int, and four
 * private void ones that take nothing, a message string or a visibility flag.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        public delegate int Mydelegate();

        #region UI Delegates

        delegate void CompletedUpdateDelegate();

        delegate void ShowProgressDelegate(String sProgressMessage);

        delegate void StartUpdateDelegate();

        delegate void delShowProgress(bool bVisible);

        #endregion
    }
}
