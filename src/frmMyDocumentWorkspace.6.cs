using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Document
{
    /// <summary>
    /// Class to manage my environment workspace.
    /// </summary>  
    public partial class frmMyDocumentWorkspace : Form
    {
        /// <summary>
        /// Direction used when stepping through search matches.
        /// </summary>
        private enum SearchType { Next, Previous }

        public delegate void ChangeCheckINIcon(DataTable oDtDocID);

        /// <summary>
        /// Rows are tracked by ref lists of ids and grid handles, so the callee can rebuild both
        /// after a refresh.
        /// </summary>
        public delegate void KeepaExpand(DevExpress.XtraGrid.Views.Grid.GridView oGrid, ref ArrayList oLidtId, ref ArrayList oListHandle, string sFieldName);
    }
}
