/*
 * Declares delegate signatures and small enumerations nested in the workspace form, with no
 * fields, methods or shared state.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;

namespace Document
{
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        /// <summary>
        /// Both strings are passed by ref, so the target can replace either value and the caller
        /// sees the new text after the call.
        /// </summary>
        public delegate void delReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery);
        public delegate void delRemoveCustomCharFields();
        public delegate void delgridView1RefreshHelper(string sFilePath);
        private enum SearchType
        {
            Next,
            Previous
        }
        /// <summary>
        /// Failed is -1, apart from the two positive outcomes, so a cast integer can be checked by
        /// sign.
        /// </summary>
        private enum ConversionStatus
        {
            Failed = -1,
            ConvertedAndAttached = 1,
            RequestPosted = 2
        }
        public enum TransMode
        {
            Tasks,
            Documents,
            MoM,
            CR,
            CN,
            MyDocuments,
            Mail
        }
        public delegate void delDisplayAdvancedViewColumns();
        /// <summary>
        /// Both parameters have defaults, so invoking the delegate with no arguments passes null
        /// and false.
        /// </summary>
        public delegate void delDisplayWorkspaceDetails( DataTable oDtDocuments = null, bool bForRefresh = false);
        public delegate void delHideAdvancedViewColumns();
        public delegate void ChangeCheckINIcon(DataTable oDtDocID);
        /// <summary>
        /// The lists are passed by ref, so the target may replace the list objects themselves, not
        /// only their contents.
        /// </summary>
        public delegate void KeepaExpand(GridView oGrid, ref ArrayList oLidtId, ref ArrayList oListHandle, string sFieldName);
    }
}
