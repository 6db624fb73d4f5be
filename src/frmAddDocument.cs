using System;
using System.IO;
using System.Data;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Draw = System.Drawing;

using DevExpress;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WSecurity;
using WBizLogics;
using Utilities;
using CreatePS;
using DevExpress.Data;
using System.IO.Compression;
using HtmlAgilityPack;

using Microsoft.Win32;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region Variable Declaration
        private int iObjID;
        private Shared.Enumerators.WorkBreakdown.ObjectType eObject;
        private Shared.Tools oTools;

        /// <summary>
        /// A field initializer, so this runs once when the form is constructed, before the
        /// constructor body. Every read gets that same moment rather than the current time, which
        /// keeps all documents added in one session on one timestamp.
        /// </summary>
        public DateTime odttime = common.DateTimeOnlyNow();

        /// <summary>
        /// Each DataSet below is held per form instance, and a null value means that data has not
        /// been loaded yet.
        /// </summary>
        private DataSet oDsStartupData;
        private DataSet oDsMFUsers;
        private DataSet oDsBlankFiles;
        private DataSet oDsCategoryList;
        private DataSet oDsOutlookMail;
        private DataSet oDsRevisionSeriesMapping;
        private DataSet oDsLinksTypes;
        private DataSet oDsPreUsers;
        private DataSet oDsMail;
        private DataSet oDsNotification;
        /// <summary>
        /// These two selection fields hold the chosen rows as DataRow references and as integer
        /// positions. The positions go stale if the underlying table is re-sorted or reloaded,
        /// while the row references do not.
        /// </summary>
        private DataRow[] oSelectedDataRows;
        private Int32[] oSelectedRow;
        /// <summary>
        /// Public flag that callers can read or set from outside the form.
        /// </summary>
        public bool bIsDocumentTask;

        /// <summary>
        /// Public so that code outside the form can set or read the link data before or after the
        /// dialog runs.
        /// </summary>
        public DocumentTools.LinkCreationData oLinkCreationData;
        /// <summary>
        /// Public for the same reason as the link data above. It is a separate struct from the link
        /// data, so filling one does not fill the other.
        /// </summary>
        public DocumentTools.DocumentTaskRevsionData structDocumentTaskRevisionData;

        /// <summary>
        /// The form exposes two distinct file-option types. This one is declared without a
        /// namespace, while the next is qualified with WBizLogics.CEnum, so they must not be
        /// assigned or compared to each other.
        /// </summary>
        public FileOptions SelectedOption;
        public WBizLogics.CEnum.FileOptions USelectedFileOption;
        #endregion

        #region Controls
        private System.Windows.Forms.Panel pnlBasicButtons;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOKClose;
        private DevExpress.XtraNavBar.NavBarControl nbcDocuments;
        private DevExpress.XtraNavBar.NavBarGroup xnbgFileOptions;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer7;
        private System.Windows.Forms.Panel pnlfileOptions;
        private System.Windows.Forms.SplitContainer splconFileOptions;
        private System.Windows.Forms.Panel pnlFileandFolders;
        private System.Windows.Forms.TextBox txtFN;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.Button btnFDPreview;
        private System.Windows.Forms.Panel pnlAttachment;
        private DevExpress.XtraTreeList.TreeList xtlAttachment;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn19;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn20;
        private System.Windows.Forms.GroupBox grpCorrOptions;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.CheckBox chkSelectMail;
        private System.Windows.Forms.Label lblShowAttachment;
        private System.Windows.Forms.Label lblSenderName1;
        private System.Windows.Forms.Label lblSentOn;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer8;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer nbgccLinkProperties;
        private System.Windows.Forms.Panel pnlDocProperties;
        private DevExpress.XtraGrid.GridControl grdDocProperties;
        private DevExpress.XtraGrid.Views.Grid.GridView grdviewDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboAuto;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbYesNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicboPublish;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiIncomingOutgoin;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.GroupBox groupBox4;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer nbgWorkflow;
        private System.Windows.Forms.Panel pnlWorkflow;
        private System.Windows.Forms.CheckBox chkAddAsReleased;
        private System.Windows.Forms.LinkLabel lblGuidedAssign;
        private System.Windows.Forms.CheckBox chkStartWorkflow;
        private System.Windows.Forms.GroupBox groupBox7;
        private DevExpress.XtraNavBar.NavBarGroup xnbgDocumentProperties;
        private DevExpress.XtraNavBar.NavBarGroup xnbgLinkProperties;
        private DevExpress.XtraNavBar.NavBarGroup xnbgWorkflowOptions;
        private DevExpress.XtraNavBar.NavBarControl nbrDocumentProperties;
        private DevExpress.XtraNavBar.NavBarGroup nbrGDocProperties;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ComboBox cmbGenealogySearch;
        private System.Windows.Forms.Panel pnlPartGeno;
        private System.Windows.Forms.CheckBox chkPartBasedGenealogys;
        private DevExpress.XtraTreeList.TreeList xtlGenealogy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentgenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlclevelNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlclevelcode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcleveldesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIshidden;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSelectItem;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer12;
        private DevExpress.XtraNavBar.NavBarControl navBarViewOptions;
        private DevExpress.XtraNavBar.NavBarGroup navBarNotifcation;
        private DevExpress.XtraNavBar.NavBarItem navItNotification;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupFileOptions;
        private DevExpress.XtraNavBar.NavBarItem navItfileorfolder;
        private DevExpress.XtraNavBar.NavBarItem navItOutlook;
        private DevExpress.XtraNavBar.NavBarItem navItTemplates;
        private DevExpress.XtraNavBar.NavBarItem navItWrenchDocument;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupViewOptions;
        private DevExpress.XtraNavBar.NavBarGroup nbgOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiBasicOptions;
        private DevExpress.XtraNavBar.NavBarItem navItCorrespondence;
        private DevExpress.XtraNavBar.NavBarItem nbiTemplates;
        private DevExpress.XtraNavBar.NavBarItem nbiWrenchDocument;
        private DevExpress.XtraEditors.SplitterControl splDocuments;
        private System.Windows.Forms.Panel pnlNavBar;
        /// <summary>
        /// Public image lists, so code outside the form can reuse the same 16 and 32 pixel icons.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages16;
        /// <summary>
        /// Designer-owned container. Components added to it are disposed with it, so anything
        /// created outside the designer has to be disposed separately.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpDocLevels;
        private System.Windows.Forms.Label lblDocLev;
        public System.Windows.Forms.ImageList imgImages32;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navFileoptions;
        private DevExpress.XtraEditors.CheckEdit chkTemplates;
        private DevExpress.XtraEditors.CheckEdit chkOutlook;
        private DevExpress.XtraEditors.CheckEdit chkWDocs;
        private DevExpress.XtraEditors.CheckEdit chkSelectFile;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navViewOptions;
        private DevExpress.Utils.ToolTipController tlpfilePath;
        private System.Windows.Forms.ToolTip ttDocument;
        private System.Windows.Forms.Button btnFileClear;
        private DevExpress.XtraNavBar.NavBarItem nbiPersonalizeView;
        private DevExpress.XtraEditors.CheckEdit chkSelectFolder;
        private System.Windows.Forms.Label lblTransmittalNeededforWIPDocumnets;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMainDoc;
        private System.Windows.Forms.TextBox txtSheetNo;
        private System.Windows.Forms.Button btnBrowseDocNo;
        private System.Windows.Forms.TextBox txtMainDocNo;
        private System.Windows.Forms.Label lblSheetNo;
        private System.Windows.Forms.Label lblMainDocument;
        private System.Windows.Forms.Button btnSearchGenealogy;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtPersonalFolder;
        private System.Windows.Forms.Button btnPersonalFolder;
        private System.Windows.Forms.CheckBox chkPersonalFolder;
        private System.Windows.Forms.Button btnPersonalFolderClear;
        private System.Windows.Forms.Button btnInherit;
        private DevExpress.XtraNavBar.NavBarItem navitMatchingTasks;
        /// <summary>
        /// A separate combo editor from rpiCombo and rpiComboAuto, so the grid can give a column
        /// its own item list without changing the others.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboWrench;
        #endregion

        #region Native
        /// <summary>
        /// Declares the urlmon export that guesses a content type from a file's leading bytes, with
        /// an optional name and proposed type as hints. The uint return carries the call's HRESULT,
        /// so a non-zero value means the out parameter is not to be read.
        /// </summary>
        [DllImport("urlmon.dll", EntryPoint = "FindMimeFromData", CharSet = CharSet.Auto)]
        private static extern uint FindMimeFromData(uint pBC,
            [MarshalAs(UnmanagedType.LPStr)] string pwzUrl,
            [MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer,
            uint cbSize,
            [MarshalAs(UnmanagedType.LPStr)] string pwzMimeProposed,
            uint dwMimeFlags,
            out uint ppwzMimeOut,
            uint dwReserverd);
        #endregion
    }
}
