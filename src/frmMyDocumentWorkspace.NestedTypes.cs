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

        /// <summary>Lists of the details window opened from the workspace (as Shared.Document.Attachment.FormName).</summary>
        private static class RT_Assoicated_Display_Mode
        {
            public const int ATTACHMENTS = (int)Shared.Document.Attachment.FormName.AttachmentSpector;
            public const int SPECTER = (int)Shared.Document.Attachment.FormName.SpectorFile;
            public const int COMMENTS = (int)Shared.Document.Attachment.FormName.Comments;
            public const int MARKUPS = (int)Shared.Document.Attachment.FormName.Markup;
            public const int SQUADCHECK = (int)Shared.Document.Attachment.FormName.SquardCheck;
        }

        /// <summary>WS_VIEWS.IS_PUBLIC, as the document workspace writes it.</summary>
        private enum WS_Views_IsPublic { PUBLIC = (int)Shared.Enumerators.ViewType.PUBLIC, PRIVATE = (int)Shared.Enumerators.ViewType.PRIVATE }

        /// <summary>WS_VIEWS.TYPE of the document views.</summary>
        private enum View_Type { DOCUMENT = (int)Shared.Enumerators.WorkspaceType.DOCS }
    }
}
