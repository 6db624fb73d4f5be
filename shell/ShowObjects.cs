/*
 * Answers the document module's requests to show objects. Document requests go to
 * Document.DocumentTools, built anew for each call on the shared Tools; requests for tasks,
 * projects, change notes, correspondence, origins and personal folders only show an information
 * message naming the object. Document names come from DOC_INFO through DocumentName, which
 * Documents also uses to list the documents of a DataSet. Methods that report a result return
 * success after the message (1, or true for ViewSpecter), except ShowInheritRulePF, which returns
 * false.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Shared;

namespace Shell
{
    /// <summary>The shell's side of IShowObjects and of the correspondence screen. Documents are shown through the module;
    /// other modules' objects are not part of this program, so a message names the object.</summary>
    public class ShellShowObjects : IShowObjects, ICorrespondence
    {
        /// <summary>
        /// The Tools given at construction; every call uses it and hands it by ref to a new
        /// DocumentTools.
        /// </summary>
        private Tools oTools;

        /// <summary>
        /// Only the reference is stored, so a later reassignment of the caller's variable is not
        /// seen here.
        /// </summary>
        public ShellShowObjects(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>"document DOC_NO (id n)" from DOC_INFO, or the id alone when the document is unknown.</summary>
        public string DocumentName(int iDocId)
        {
            // A failing query is logged and the id-only text returned, so a lookup error never
            // stops the message that uses the name.
            try
            {
                using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = @id", oConn))
                {
                    oCmd.Parameters.AddWithValue("id", iDocId);
                    oConn.Open();
                    object oNo = oCmd.ExecuteScalar();
                    // No row gives null and a NULL DOC_NO gives DBNull; both fall through to the
                    // id-only text. DOC_NO "D-1" with id 7 gives "document D-1 (id 7)".
                    if (oNo != null && !(oNo is DBNull)) return "document " + oNo + " (id " + iDocId + ")";
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentName", "ShellShowObjects", "Shell");
            }
            return "document id " + iDocId;
        }

        private void Say(string sText)
        {
            MessageBox.Show(sText, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string Documents(DataSet oDs)
        {
            // A null set, a set without tables or a first table without IDOC_ID all give "no
            // documents".
            if (oDs == null || oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains("IDOC_ID")) return "no documents";
            // Each row costs one DocumentName query, and Distinct drops repeated names: rows with
            // ids 5, 5 and 9 list two documents.
            return string.Join(", ", oDs.Tables[0].Rows.Cast<DataRow>().Select(r => DocumentName(oTools.ConvertToInt(r["IDOC_ID"]))).Distinct());
        }

        #region Documents (the module)
        /// <summary>
        /// A new DocumentTools is built per call; its status and message are passed back unchanged.
        /// </summary>
        public int Show(int iDocId, ref string rsErrMsg) { return new Document.DocumentTools(ref oTools).Show(iDocId, ref rsErrMsg); }
        public void View(int iDocId, ref string rsErrMsg, int iRevNo, int iVersionNo) { new Document.DocumentTools(ref oTools).View(iDocId, ref rsErrMsg, iRevNo, iVersionNo); }
        /// <summary>
        /// A message appears only when Show returns below 1 and set a text; a failure with an empty
        /// message shows nothing.
        /// </summary>
        public void ShowDocumentDetails(int iDocId) { string sErr = ""; if (Show(iDocId, ref sErr) < 1 && sErr.Length > 0) Say(sErr); }
        public void ShowDownload(ref Tools roTools, DataSet oDsFileTransport) { Say("Download of " + Documents(oDsFileTransport) + "."); }
        /// <summary>
        /// rbResult is set to true after the message, whatever the data set holds.
        /// </summary>
        public void ViewSpecter(ref DataSet roDsDocuments, ref bool rbResult) { Say("View the spectre files of " + Documents(roDsDocuments) + "."); rbResult = true; }
        public void SendDocsByMail(DataSet oDsDocuments, string sTo, string sMailText) { Say("Send " + Documents(oDsDocuments) + " by mail to " + sTo + "."); }
        public void ShowDocSubmittal(int iSubmittalId, int iMode) { Say("Submittal " + iSubmittalId + "."); }
        #endregion

        #region Correspondence
        public void ShowCorrespondence(int iDocId) { Say("Correspondence " + DocumentName(iDocId) + "."); }
        /// <summary>
        /// iValue is not read and riValue is left unchanged.
        /// </summary>
        public void ShowCorrespondence(DataSet oDsData, int iValue, ref int riValue) { Say("Correspondence of " + Documents(oDsData) + "."); }
        public void ShowNewCorrespondence(int iFolderId, int iGenoKey, int iMailDirection, bool bNew, int iOrderId, string sOrderNo, bool bShowDialog, int iMode, StringCollection scFileList)
        {
            // Attached file names are listed after the order number: a list of "a.pdf" and "b.pdf"
            // adds " with a.pdf, b.pdf"; a null or empty list adds nothing.
            Say("New correspondence in project " + sOrderNo + " (genealogy " + iGenoKey + ")" + (scFileList != null && scFileList.Count > 0 ? " with " + string.Join(", ", scFileList.Cast<string>()) : "") + ".");
        }
        /// <summary>
        /// Returns 1 after the message; riInternalRevNo and rsMsg keep the values the caller
        /// passed.
        /// </summary>
        public int LoadCorrespondenceDetails(int iDocId, int iMode, DataSet oDsDocument, ref int riInternalRevNo, int iRevisionNo, ref string rsMsg)
        {
            Say("Correspondence details of " + DocumentName(iDocId) + ".");
            return 1;
        }
        #endregion

        #region Other modules' objects
        /// <summary>
        /// These only show a message naming the object; any ref argument keeps the value it came
        /// with.
        /// </summary>
        public void ShowTaskDetails(int iTaskId, int iMode) { Say("Task " + iTaskId + "."); }
        public void ShowProjectDetails(int iProjectId, string sProject, ref string rsErrMsg) { Say("Project " + sProject + " (id " + iProjectId + ")."); }
        public void ShowPartDetails(int iPartId) { Say("Part " + iPartId + "."); }
        public void ShowMOM(int iMomId, ref Tools roTools, ref string rsErrMsg) { Say("Minutes of meeting " + iMomId + "."); }
        public void ShowCNDetails(int iCNId) { Say("Change note " + iCNId + "."); }
        public void ShowCRFromDocUsageInfo(int iCRId, string sRefNo, ref Tools roTools) { Say("Change request " + sRefNo + " (id " + iCRId + ")."); }
        public void ShowCNFromDocUsageInfo(int iCNId, string sRefNo, ref Tools roTools) { Say("Change note " + sRefNo + " (id " + iCNId + ")."); }
        /// <summary>
        /// Both return 1 after the message, so the caller carries on as if the step had succeeded.
        /// </summary>
        public int SentTask(int iTaskId, ref string rsErrMsg) { Say("Send task " + iTaskId + "."); return 1; }
        public int AssignDocumentGenealogyintoTask(int iTaskId, ref string rsErrMsg) { Say("Assign the document genealogy to task " + iTaskId + "."); return 1; }

        /// <summary>The origins (client, vendor ...) are kept by another module: none can be chosen here.</summary>
        public void SelectOriginName(int iOriginType, ref string rsOriginName, ref int riOriginCode) { Say("Origins of type " + iOriginType + " are chosen in their own module."); }
        /// <summary>
        /// The overload with a string code behaves the same: rsOriginName and rsOriginCode keep
        /// their values.
        /// </summary>
        public void SelectOriginName(int iOriginType, ref string rsOriginName, ref string rsOriginCode) { Say("Origins of type " + iOriginType + " are chosen in their own module."); }

        /// <summary>Personal folders belong to another module: nothing is inherited.</summary>
        public bool ShowInheritRulePF(int iFolderId, ref int riRule, ref int riOrderId, ref string rsOrderNo, ref DataSet roDsFolder, ref string rsErrMsg) { Say("Personal folder " + iFolderId + "."); return false; }
        /// <summary>
        /// Leaves every ref argument unchanged, so nothing is prepared for inheriting.
        /// </summary>
        public void Prepare_PFPropertiesToInherit_New(int iFolderId, int iFolderType, ref DataSet roDsProperties, ref int riRule, ref int riOrderId, ref string rsOrderNo) { }
        #endregion
    }
}
