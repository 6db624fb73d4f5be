/*
 * Declares the calls between the shell and the document module's screens. IShowObjects opens
 * documents, mail, correspondence and other modules' objects. ICorrespondence loads a
 * correspondence record. IDocumentWorkspace and IDocumentSearch are handed documents or search
 * results. Several methods pair an int or bool result with a ref message string; others report
 * only through the ref string.
 */
using System.Collections.Specialized;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace Shared
{
    /// <summary>What the shell shows for the module: documents through the module, other modules' objects by their own screens.</summary>
    public interface IShowObjects
    {
        /// <summary>
        /// The file transport data set is passed by value, while Tools is passed by ref, as in
        /// ShowMOM and the usage-info methods.
        /// </summary>
        void ShowDownload(ref Tools roTools, DataSet oDsFileTransport);
        void SendDocsByMail(DataSet oDsDocuments, string sTo, string sMailText);
        void ShowCorrespondence(int iDocId);
        /// <summary>Called with (selected documents, genealogy, ref record id) and with (data, level field, ref max level).</summary>
        void ShowCorrespondence(DataSet oDsData, int iValue, ref int riValue);
        /// <summary>
        /// None of these parameters has a default, so every caller passes all nine.
        /// </summary>
        void ShowNewCorrespondence(int iFolderId, int iGenoKey, int iMailDirection, bool bNew, int iOrderId, string sOrderNo, bool bShowDialog, int iMode, StringCollection scFileList);
        /// <summary>
        /// The two overloads differ only in whether the origin code comes back as an int or a
        /// string. Both fill the name and the code through the refs.
        /// </summary>
        void SelectOriginName(int iOriginType, ref string rsOriginName, ref int riOriginCode);
        void SelectOriginName(int iOriginType, ref string rsOriginName, ref string rsOriginCode);
        void ViewSpecter(ref DataSet roDsDocuments, ref bool rbResult);
        void ShowDocSubmittal(int iSubmittalId, int iMode);
        /// <summary>
        /// The bool is the result, while the rule, order id, order number and folder data come back
        /// through the refs, with any error text in rsErrMsg.
        /// </summary>
        bool ShowInheritRulePF(int iFolderId, ref int riRule, ref int riOrderId, ref string rsOrderNo, ref DataSet roDsFolder, ref string rsErrMsg);
        void Prepare_PFPropertiesToInherit_New(int iFolderId, int iFolderType, ref DataSet roDsProperties, ref int riRule, ref int riOrderId, ref string rsOrderNo);
        int SentTask(int iTaskId, ref string rsErrMsg);
        int AssignDocumentGenealogyintoTask(int iTaskId, ref string rsErrMsg);
        int Show(int iDocId, ref string rsErrMsg);
        /// <summary>
        /// Unlike Show, this returns nothing, so the error can only be read from rsErrMsg. It also
        /// takes the revision and version numbers with the document id.
        /// </summary>
        void View(int iDocId, ref string rsErrMsg, int iRevNo, int iVersionNo);
        void ShowTaskDetails(int iTaskId, int iMode);
        void ShowProjectDetails(int iProjectId, string sProject, ref string rsErrMsg);
        void ShowPartDetails(int iPartId);
        void ShowDocumentDetails(int iDocId);
        void ShowMOM(int iMomId, ref Tools roTools, ref string rsErrMsg);
        void ShowCNDetails(int iCNId);
        void ShowCRFromDocUsageInfo(int iCRId, string sRefNo, ref Tools roTools);
        void ShowCNFromDocUsageInfo(int iCNId, string sRefNo, ref Tools roTools);
    }

    /// <summary>The correspondence screen of the shell.</summary>
    public interface ICorrespondence
    {
        int LoadCorrespondenceDetails(int iDocId, int iMode, DataSet oDsDocument, ref int riInternalRevNo, int iRevisionNo, ref string rsMsg);
    }

    /// <summary>The document workspace (frmDocumentWorkspace), called back when its documents arrive.</summary>
    public interface IDocumentWorkspace
    {
        void FillDocWorkSpace(DataSet oDsContent);
        /// <summary>
        /// Both parameters are optional, so a bare call passes null and false.
        /// </summary>
        void DisplayWorkspaceDetails(DataTable oDtDocuments = null, bool bForRefresh = false);
        void AutoRefreshWS();
        void SetSplitterDistance();
        void SetRepositoryForCommaSeperated();
        int GetLocatedHandle(GridView oView);
        /// <summary>
        /// These four properties have both get and set, so callers of the interface can change them
        /// as well as read them.
        /// </summary>
        int SelectedFolderId { get; set; }
        int NewFolderId { get; set; }
        bool OnLoad { get; set; }
        int DisplayWorkflowPane { get; set; }
    }

    /// <summary>The advanced search (frmAdvancedSearch), called back with the results of a search.</summary>
    public interface IDocumentSearch
    {
        /// <summary>
        /// The SearchType tells the implementation which kind of search produced oDsResults, and
        /// sMessage travels with them.
        /// </summary>
        void ShowSearchResultsNuclues(DataSet oDsResults, string sMessage, NucleusEnumerators.Document.SearchType eSearchType);
    }
}
