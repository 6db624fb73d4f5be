/*
 * Opens the modal advanced document search form in several set-ups and hands its selection back
 * through a DataSet, opens a document's customer workspace, shows a document with its markup files
 * in the configured viewer, and writes approval codes to documents. Each search overload builds a
 * new frmAdvancedSearch, sets its options, blocks on ShowDialog, copies coDs out when it is not
 * null and disposes the form. Both ViewMarkups overloads ask FileManager which viewer the document
 * uses. They then either hand off to the web viewer, or check existence, security and watermark,
 * copy the main and markup files into the temp folder and launch the local viewer. All methods
 * share the class's oTools object for data access, messages and error logging, and report success
 * as 1 and failure as -1 or a callee's code, with the error text in rsErr.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Shared;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using WMsg;

namespace Document
{
    /// <summary>
    /// Class generally for the Utility functions.
    /// </summary>
    public partial class DocumentTools : IDisposable
    {

        /// <summary>Overloaded function that opens a search interface to search a document based on the criteria on parameters passed. This method uses the DataSet object  
        /// as a parameter to pass out the result of the search.</summary>
        /// <param name="eCorrespondanceDisplayMode">Correspondence Display Mode that indicates which field value in the Document information tables to be used as a value.</param>
        /// <param name="sGenealogyString">Document Genealogy used as a search criteria to search documents. Use '-1' to search all.</param>
        /// <param name="iDocGen">Document Type to be used as a search criteria to search for documents.</param>
        /// <param name="iSelectedIndex">Documents to retrieve within the date range. This value is based on the values in the Document Recipient.</param>
        /// <param name="oDsDoc">This object is a return value of this function. Contains the result of the search.</param>
        /// <param name="bIsMultiple">Enables, disables the multiple selection of documents.</param>
        /// <param name="rsErr">returns what is wrong</param>
        /// <returns>1 - if succesful, -1 if error</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, string sGenealogyString, int iDocGen, int iSelectedIndex, ref DataSet roDsDoc, bool vbIsMultiple, ref string rsErr)
        {
            // iRetVal starts at -1 and becomes 1 only when the try block finishes; the goto in the
            // catch jumps past that assignment, so any exception returns -1.
            int iRetVal = -1;
            frmAdvancedSearch frmAdvancedSearch;
            try
            {
                // A new form is built on every call and receives the shared oTools by reference,
                // so no search criteria carry over from one call to the next.
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                frmAdvancedSearch.Height = 600;
                frmAdvancedSearch.Width = 900;
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;            
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                //BugID:17049.
               if (bFromTaskRelatedItem)
                    frmAdvancedSearch.bFromTaskRealtedItem = true;
               else
                   frmAdvancedSearch.bFromTaskRealtedItem = false;
                
                // Genealogy and document type reach the form only when iSelectedIndex is 0; for
                // any other index only SelectedIndex is passed and sGenealogyString and iDocGen
                // are ignored. Example: iSelectedIndex 2 leaves DocumentGen and GenealogyString at
                // the form's own values.
                if(iSelectedIndex==0)
                {
                    frmAdvancedSearch.DocumentGen = iDocGen;
                    frmAdvancedSearch.GenealogyString = sGenealogyString;
                }
                frmAdvancedSearch.SelectedIndex = iSelectedIndex;
                frmAdvancedSearch.bIsMultiple = vbIsMultiple;
                // ShowDialog blocks until the user closes the form, so coDs is read only after the
                // selection is final.
                frmAdvancedSearch.ShowDialog();
                // When the form leaves coDs null, for example because nothing was chosen, roDsDoc
                // keeps whatever the caller passed in and the method still returns 1. Callers must
                // therefore inspect the DataSet, not only the return value.
                if (frmAdvancedSearch.coDs != null)
                {
                    roDsDoc = frmAdvancedSearch.coDs;
                }

                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                // The message is stored in rsErr before logging, so the caller gets the reason
                // even when ErrorLog itself throws; that second exception is swallowed by the
                // empty catch.
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>Overloaded function that opens a search interface to search a document based on the criteria on parameters passed. This method uses the DataSet object  
        /// as a parameter to pass out the result of the search.</summary>
        /// <param name="eCorrespondanceDisplayMode">Correspondence Display Mode that indicates which field value in the Document information tables to be used as a value.</param>
        /// <param name="sDocNo">Document number that specifies a document number. For internal setting use empty value to search all.</param> 
        /// <param name="iPFSetting">Type of the Document Number.</param>
        /// <param name="oDsDoc">This object is a return value of this function. Contains the result of the search.</param>
        /// <param name="bIsMultiple">Enables, disables the multiple selection of documents.</param>
        /// <param name="rsErr">returns what is wrong</param> 
        /// <returns>1 - if succesful, -1 if error</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, string sDocNo, int iPFSetting, ref DataSet roDsDoc,bool vbIsMultiple, int iCalledFromAddAsso, ref string rsErr)
        {
            // Same return rule as the genealogy overload: -1 unless the whole try block completes.
            int iRetVal = -1;
            frmAdvancedSearch frmAdvancedSearch;
            try
            {
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                frmAdvancedSearch.Height = 600;
                frmAdvancedSearch.Width = 900;
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;              
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                frmAdvancedSearch.bIsMultiple = vbIsMultiple;
                // iCalledFromAddAsso is handed to the form unchanged, and the form decides what
                // its values mean.
                frmAdvancedSearch.iCalledFromAddAsso = iCalledFromAddAsso;
                // iPFSetting chooses which of the form's three number fields receives sDocNo. Any
                // value other than the three tested leaves all of them unset, but sDocNo still
                // decides SDefaultSearch below.
                if (iPFSetting == (int)Shared.Enumerators.Array.PartFormatSettings.PF_NUMBER)
                {
                    frmAdvancedSearch.DocumentNumber = sDocNo;
                }
                else if (iPFSetting == (int)Shared.Enumerators.Array.PartFormatSettings.PF_CLIENT_DOC_NO)
                {
                    frmAdvancedSearch.sClientDocNumber = sDocNo;
                }
                else if (iPFSetting == (int)Shared.Enumerators.Array.PartFormatSettings.PF_VENDOR_DOC_NO)
                {
                    frmAdvancedSearch.SVendorDocNumber = sDocNo;
                }
                // A non-empty sDocNo sets SDefaultSearch to "Y" and an empty one clears it. A null
                // sDocNo throws here, lands in the catch and the method returns -1.
                if (sDocNo.Length > 0)
                {
                    frmAdvancedSearch.SDefaultSearch = "Y";
                }
                else
                {
                    frmAdvancedSearch.SDefaultSearch = string.Empty;
                }
                frmAdvancedSearch.ShowDialog();
                if (frmAdvancedSearch.coDs != null)
                {
                    roDsDoc = frmAdvancedSearch.coDs;
                }
                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>Overloaded function that opens a search interface to search a document based on the criteria on parameters passed. This method uses the DataSet object  
        /// as a parameter to pass out the result of the search.</summary>
        /// <param name="eCorrespondanceDisplayMode">Correspondence Display Mode that indicates which field value in the Document information tables to be used as a value.</param>
        /// <param name="roDs">This object is a return value of this function. Contains the result of the search.</param>
        /// <param name="rsErr">returns what is wrong</param>
        /// <returns>1 - if succesful, -1 if error</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, ref DataSet roDs, ref string rsErr)
        {
            // Only the display mode is preset in this overload, so the form opens with no criteria
            // and its selection mode at the form's own value.
            int iRetVal = -1;
            frmAdvancedSearch frmAdvancedSearch;
            try
            {
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                frmAdvancedSearch.Height = 600;
                frmAdvancedSearch.Width = 900;
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;                
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                frmAdvancedSearch.ShowDialog();
                if (frmAdvancedSearch.coDs != null)
                {
                    roDs = frmAdvancedSearch.coDs;
                }
                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>Overloaded function that opens a search interface to search a document based on the criteria on parameters passed. This method uses the DataSet object  
        /// as a parameter to pass out the result of the search.</summary>
        /// <param name="eCorrespondanceDisplayMode">Correspondence Display Mode that indicates which field value in the Document information tables to be used as a value.</param>
        /// <param name="roDs">This object is a return value of this function. Contains the result of the search.</param>
        /// <param name="rsErr">returns what is wrong</param>
        /// <returns>1 - if succesful, -1 if error</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, ref DataSet roDs, ref string rsErr,string sFromMod)
        {
            int iRetVal = -1;
            frmAdvancedSearch frmAdvancedSearch;
            try
            {
                // Identical to the previous overload except that sFromMod goes to the form's
                // two-argument constructor; nothing else in this method reads it.
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools,sFromMod);
                frmAdvancedSearch.Height = 600;
                frmAdvancedSearch.Width = 900;
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;                
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode; 
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                frmAdvancedSearch.ShowDialog();
                if (frmAdvancedSearch.coDs != null)
                {
                    roDs = frmAdvancedSearch.coDs;
                }
                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>
        /// Enables to search data for correspondences on specified order
        /// </summary>
        /// <param name="ssOrderNumber">order number to be search for documents</param>
        /// <param name="roDs">contains search result</param>
        /// <param name="rsErr">returns what is wrong</param>
        /// <returns>1 if succesful, -1 on error</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode,string vsOrderNumber,ref DataSet roDs, ref string rsErr, bool bCalledFromTransmital)
        {
            int iRetVal =-1;
            frmAdvancedSearch frmAdvancedSearch;
            try
            {
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                // The order number is handed to the form untouched before it is shown.
                frmAdvancedSearch.OrderNumber_Supplied = vsOrderNumber;
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.Height =600;
                frmAdvancedSearch.Width = 900;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;
                // These two flags come from fields of this class rather than parameters, so the
                // values they hold at call time are what the form receives; callers must set
                // bCalledForNoDepdency and bCalledForTransDocAdd on the instance beforehand.
                frmAdvancedSearch.IsCalledForNonWFDocs = bCalledForNoDepdency;
                frmAdvancedSearch.IsCalledForAddToTrans = bCalledForTransDocAdd;
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                // Multiple selection is forced on here whatever the caller wants.
                frmAdvancedSearch.bIsMultiple = true;
                // The transmittal flag is only ever switched on; when bCalledFromTransmital is
                // false the form keeps its own bFromTransmittal value.
                if (bCalledFromTransmital)
                    frmAdvancedSearch.bFromTransmittal = true;
                frmAdvancedSearch.ShowDialog();
                if (frmAdvancedSearch.coDs != null)
                {
                    roDs = frmAdvancedSearch.coDs;
                }
                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>
        /// Enables to search & Select Documents in Multiple Mode with given Filter Criteria 
        /// </summary>
        /// <param name="bCalledFromtransmittal">boolean true if called from Transmittal</param>
        /// <param name="vsOrderNumber">Order Number</param>
        /// <param name="voDsDocumentFilterList">DataSet. Filter Criteria IDOC_ID Column holds the Document ID to be filtered</param>
        /// <param name="roDsDocuments">Out Parameter DataSet, Returns the Selected Document list</param>
        /// <param name="rsErr">Out Parameter, Error Description</param>
        /// <returns>1 if Successfull else -1</returns>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, bool bCalledFromtransmittal, string vsOrderNumber, ref DataSet voDsDocumentFilterList, ref DataSet roDsDocuments, ref string rsErr)
        {
            int iRetVal = -1;
            // sFilter starts empty so that no filter is handed to the form when no ID qualifies.
            string sFilter = "";
            try
            {
                // The exclusion list is built only when the DataSet exists, its first table has
                // rows and that table has an IDOC_ID column; in every other case the search opens
                // unfiltered.
                if (voDsDocumentFilterList != null && voDsDocumentFilterList.Tables.Count != 0 && voDsDocumentFilterList.Tables[0].Rows.Count != 0  && voDsDocumentFilterList.Tables[0].Columns.Contains("IDOC_ID"))
                {
                    foreach (DataRow dtRow in voDsDocumentFilterList.Tables[0].Rows)
                    {
                        long lDocID;
                        // Each IDOC_ID that parses as a long adds one exclusion clause, and values
                        // that do not parse, including DBNull, whose ToString is empty, are
                        // skipped. Example: rows 12 and 40 give " AND DOC_INFO.IDOC_ID <> 12  AND
                        // DOC_INFO.IDOC_ID <> 40 ". A duplicate ID only repeats its clause.
                        if (long.TryParse(dtRow["IDOC_ID"].ToString(), out lDocID))
                            sFilter = sFilter + " AND DOC_INFO.IDOC_ID <> " + lDocID.ToString() + " ";
                    }
                }
                frmAdvancedSearch frmAdvancedSearch;
                frmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                frmAdvancedSearch.OrderNumber_Supplied = vsOrderNumber;
                // Height and Width are not set in this overload, so the form keeps its own size.
                frmAdvancedSearch.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frmAdvancedSearch.MaximizeBox = false;
                frmAdvancedSearch.MinimizeBox = false;
                frmAdvancedSearch.MDI_ChildMode = (int)Shared.Enumerators.Nucleus.Nucleus_MDIChildMode.Nucleus_MDIChild_Modeless;
                frmAdvancedSearch.iCalledForSerachAndSelect = 1;
                frmAdvancedSearch.IsCalledForNonWFDocs = bCalledForNoDepdency;
                frmAdvancedSearch.IsCalledForAddToTrans = bCalledForTransDocAdd;
                frmAdvancedSearch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                frmAdvancedSearch.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                frmAdvancedSearch.bIsMultiple = true;
                // FilterList is assigned only when at least one ID parsed; otherwise the form's
                // filter is left as it is.
                if (!sFilter.Equals(""))
                {
                    frmAdvancedSearch.FilterList = sFilter;
                }
                if (bCalledFromtransmittal)
                {
                    frmAdvancedSearch.bFromTransmittal = true;
                }
                frmAdvancedSearch.ShowDialog();
                if (frmAdvancedSearch.coDs != null)
                {
                    roDsDocuments = frmAdvancedSearch.coDs;
                }
                frmAdvancedSearch.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
                goto Err_Handler;
            }
            iRetVal = 1;
        Err_Handler:
            return iRetVal;
        }

        /// <summary>Opens the Document Workspace. Refer Document Control documentation for requirements of setting as related docs on Document workspace.</summary>
        /// <param name="DocID">Document ID is primary key in the "Document" table. It is used to identify a unique document.</param>
        /// <param name="oDsWorkSpaceDetails">This object is a return value of this function. Contains the result of the search.</param>
        /// <param name="iIsInCustomerWorkspace">Dertermines whether the document is in the customer workspace.</param>
        /// <returns>One if successful, otherwise -1 in case of error.</returns>
        public int UpdateApprovalStatusCode(int iDocID, DataSet oDsWorkSpaceDetails, int iIsInCustomerWorkspace, int iCalledForTask)
        {
            // iRetVal holds the data fetch result, while iStatus is what the method returns.
            // iStatus stays -1 on every early exit and otherwise takes the workspace call's
            // result.
            int iRetVal = -1;
            string sErr = "";
            bool bIsDocument = false;
            string[] saDocSelectSql = new string[1];
            System.Data.DataSet oDsDocument = new DataSet();
            int iStatus = -1;
            try 
            {
                // Reads the document's DOC_INFO row; only whether a row comes back is checked
                // below, so the query serves as an existence test for iDocID. The leading "*, "
                // belongs to the statement format that oTools.GetData is given here and in
                // ViewMarkups.
                saDocSelectSql[0] = "*, Select DOC_STATUS From DOC_INFO Where IDOC_ID = " + iDocID.ToString();
                iRetVal = oTools.GetData(oTools.Native, saDocSelectSql, ref oDsDocument, ref sErr);
                // A failed fetch shows the data layer's own error text as a warning and returns -1
                // without opening anything.
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStatus;
                }
                // The three checks below show the same message with different numeric codes,
                // 708001 to 708003, so the code shown tells which stage failed: no DataSet, no
                // tables, or no row.
                if (oDsDocument == null)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1344"), 708001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStatus;
                }
                if (oDsDocument.Tables.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1344"), 708002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStatus;
                }
                if (oDsDocument.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1344"), 708003, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStatus;
                }
                // bIsDocument records whether the caller supplied workspace details with at least
                // one row; it feeds the customer workspace decision below.
                if (oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count != 0 && oDsWorkSpaceDetails.Tables[0].Rows.Count != 0)
                {
                    bIsDocument = true;
                }
                else
                {
                    bIsDocument = false;
                }
                WorkspaceCustomer.CWTools oCWTools = new WorkspaceCustomer.CWTools(ref oTools);
                bool IsInCustomerWorkspace = false;
                // The customer workspace is chosen when iIsInCustomerWorkspace is 1 and either
                // iCalledForTask is 0 or no workspace details were supplied. Example: 1 with
                // detail rows and iCalledForTask 1 gives false; the same with empty details gives
                // true. Any iIsInCustomerWorkspace other than 1 gives false.
                if ((iIsInCustomerWorkspace == 1) & (iCalledForTask ==0 ))
                    IsInCustomerWorkspace = true;
                if (iIsInCustomerWorkspace == 1 && !bIsDocument)
                    IsInCustomerWorkspace = true;
                /*BugID:109536*/
                iStatus = oCWTools.ShowDocumentWorkspace(iDocID, oDsWorkSpaceDetails, IsInCustomerWorkspace, ref sErr);
                // A non-1 status is returned unchanged. A warning appears only when the helper
                // filled sErr, so a non-1 return can happen without any message.
                if (iStatus != 1)
                {
                    if (sErr.Length > 0) 
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStatus;
                }
                /*EndBugID*/
            }
            catch (Exception oEx)
            {
                // Exceptions are shown to the user and logged; the method then returns iStatus,
                // which is -1 unless the workspace call had already set it.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
            }
            return iStatus;
        }
        /// <summary>Opens the markups file in AutoVue. Refer Document Control documentation for requirements of setting as related docs on Document workspace.</summary>
        /// <param name="viDocID">Document ID is primary key in the "Document" table. It is used to identify a unique markup document.</param>
        /// <param name="viMarkupID">Markup Document ID is primary key in the "Document" table. It is used to identify a unique markup document. BugID:98944</param>
        /// <param name="rsErr">This object is a return value of this function. Contains description of processing error</param>
        /// <returns> - 1 if successful, -1 if error</returns>
        public int ViewMarkups(int viDocID, int[] viMarkupID, ref string rsErr)
        {
            // iStatus is the return value of the local viewer path and reaches 1 only after the
            // viewer launch succeeds; every goto Err_Handler before that returns -1. iRetVal holds
            // each step's own result.
            int iRetVal = -1;
            int iStatus = -1;
            string sSql = string.Empty;
            string sOutValue = string.Empty;
            string sError =string.Empty;
            Shared.Enumerators.ControlSettings.ViewerSettings eVwrSetting;
            FileManager.FileManager oFMgr = new FileManager.FileManager(ref oTools);
            // eVwrSetting is preset to the local DocuVision viewer and passed by reference to
            // GetViewer, which may replace it with the setting for this document.
            eVwrSetting = Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision;

            #region Declaring Rev9 entities (BugID:43803, 43804)

            bool bDocExists = false;
            int iIndex = 0;
            int iRevCount = 0;
            string sFullPath = "";
            string sTempPath = "";
            string[] saSql = new string[2];
            System.Data.DataSet oDsFilesDetail = new DataSet();
            System.Data.DataSet oDsAssoFilesDetail = new DataSet();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            WSecurity.Tools oWtools = new WSecurity.Tools(ref oTools);

            #endregion

            
            try
            {
                #region BugID:17292, 17293
                // Looks up the file behind the first markup in the array only; later markups are
                // not checked here. When the FILE_ID is positive, CanCopyFileToLocalServer must
                // return 1, or its result is returned at once with its text in rsErr.
                sSql = "SELECT FI.FILE_ID from DOC_INFO_ASSO DIA INNER JOIN FILE_INDEX FI ON  DIA.FILE_ID = FI.FILE_ID WHERE DOC_ID_ASSO=" + viMarkupID[0].ToString();
                oTools.GetFieldValue(sSql, ref sOutValue,ref  sError);

                if (oTools.ConvertToInt(sOutValue) > 0)
                {
                    iRetVal = oTools.CanCopyFileToLocalServer(oTools.ConvertToInt(sOutValue), ref rsErr);
                    if (iRetVal != 1)
                    {
                        iStatus = iRetVal;
                        return iRetVal;
                    }
                }
                #endregion
            }
            catch { }
            // Any exception in the check above, such as from an empty markup array or a failed
            // lookup, is discarded by the empty catch and processing goes on as if the check had
            // passed.
            iRetVal = -1;
            // GetViewer reports which viewer this document uses in read-only mode; a non-1 result
            // is returned unchanged, with GetViewer's text in rsErr.
            iRetVal = oFMgr.GetViewer(viDocID, -1, -1, Shared.Enumerators.ControlSettings.ViewMode.Nucleus_ViewMode_ReadOnly, ref eVwrSetting, ref rsErr);
            if (iRetVal != 1)
            {
                iStatus = iRetVal;
                return iRetVal;
            }
            else
            {

                //Start BugID:60428

                if (eVwrSetting == Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision_WebEnabled)
                {
                    // The web-enabled viewer takes over completely: the local security, watermark
                    // and copy steps are skipped and its result and rsErr are returned directly.
                    // An exception there becomes -1 with the exception message.
                    Utilities.DocumentTools oUtDoc = new Utilities.DocumentTools(ref oTools);
                    try
                    {
                        iRetVal = oUtDoc.ViewMarkupsInWebViewer(viDocID, -1, viMarkupID,ref rsErr);
                        return iRetVal;
                    }
                    catch (Exception oEx)
                    {
                        iRetVal = -1;
                        rsErr = oEx.Message;
                        return iRetVal;
                    }
                    finally
                    {
                        oUtDoc = null;
                    }
                }
                else if (eVwrSetting == Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision)
                {

                //End BugID:60428

                #region Step One : Check for Security

                    try
                    {

                        // Two outcomes are checked: a non-1 return means the lookup itself failed
                        // and rsErr holds its text, while 1 with bDocExists false means the
                        // document is absent and gets its own message.
                        iRetVal = IsDocumentExists(viDocID, ref bDocExists, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;

                        }
                        if (bDocExists == false)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_17289"), 700109, true);
                            goto Err_Handler;
                        }

                        // The security object is a class field created on first use and reused by
                        // later calls on this instance.
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);

                        bSecurity = false;
                        // bSecurity is also a class field, so its last value outlives the call.
                        // Access is refused only when SM_CheckSecurity returns false and leaves
                        // text in rsErr; false with an empty rsErr lets the view go on.
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SA_DOC_REV, ref rsErr);
                        if (bSecurity == false && rsErr != string.Empty)
                        {
                            // The text from SM_CheckSecurity is put in front of the standard
                            // message and wrapped with code 700110.
                            rsErr = oTools.GetMessage(rsErr + MsgManager.GetMessage("M_6638"), 700110, true);
                            goto Err_Handler;
                        }
                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion

                #region Step Two : Set Watermark
                    try
                    {
                        Utilities.DocumentTools oUtilsDoc = new Utilities.DocumentTools(ref oTools);

                        // Set_WaterMarkBasedOnDocumentStatus must return 1 before any file is
                        // copied; otherwise the view stops with its rsErr.
                        iRetVal = oUtilsDoc.Set_WaterMarkBasedOnDocumentStatus(viDocID, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }

                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion
                
                #region Step Three : Copying required markups

                    try
                    {
                        // The first statement fetches FILE_ID and original name of the document's
                        // main file; the second fetches the same two fields for the markup
                        // associations.
                        saSql[0] = "*, Select FI.FILE_ID, ORIGINAL_F_NAME From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = " + viDocID.ToString();
                        saSql[1] = "*, Select FILE_INDEX.FILE_ID, FILE_INDEX.ORIGINAL_F_NAME From DOC_INFO_ASSO INNER JOIN FILE_INDEX on FILE_INDEX.FILE_ID= DOC_INFO_ASSO.FILE_ID Where DOC_ID_ASSO = -999 "; 

                        // BugID:98944, Getting File id and File name for each selected redline document version and not ass latest version.
                        foreach (int iMarkupID in viMarkupID)
                        {
                            // Each markup ID appends an OR clause after the fixed first condition.
                            // Example: IDs 5 and 9 give "Where DOC_ID_ASSO = -999 OR DOC_ID_ASSO =
                            // 5 OR DOC_ID_ASSO = 9 "; the trailing space keeps each clause apart.
                            // Duplicate IDs only repeat a clause.
                            saSql[1] = saSql[1] + "OR DOC_ID_ASSO = " + iMarkupID.ToString() + " ";
                        }

                        // Both results arrive in one DataSet in the order of saSql: table 0 for
                        // the main file, table 1 for the markups.
                        iRetVal = oTools.GetData(oTools.Native, saSql, ref oDsFilesDetail, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }
                        else if (oDsFilesDetail.Tables.Count < 1)
                        {
                            // Missing tables and a missing main-file row share one message but get
                            // different codes, 700111 and 700112, and no markup rows gives its own
                            // message with 700113. All three stop before anything is written to
                            // disk.
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6053"), 700111, true);
                            goto Err_Handler;
                        }
                        else if (oDsFilesDetail.Tables[0].Rows.Count < 1)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6053"), 700112, true);
                            goto Err_Handler;
                        } 
                        else if (oDsFilesDetail.Tables[1].Rows.Count < 1)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6062"), 700113, true);
                            goto Err_Handler;
                        }

                        // A trailing backslash is added if the temp path lacks one, so names can
                        // be appended directly. Example: "C:\Temp" becomes "C:\Temp\", the markup
                        // folder is "C:\Temp\avred" and a main file named plan.dwg goes to
                        // "C:\Temp\plan.dwg".
                        sFullPath = Path.GetTempPath();
                        if (!sFullPath[sFullPath.Length - 1].ToString().Equals("\\"))
                        {
                            sFullPath = sFullPath + "\\";
                        }
                        sTempPath = sFullPath + "avred";
                        sFullPath = sFullPath + oDsFilesDetail.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        // The avred folder is recreated empty on every call, deleted recursively
                        // first if present, so markup files from an earlier view never mix with
                        // the current set. A file still open in that folder makes Delete throw,
                        // and the view ends with that message.
                        if (!Directory.Exists(sTempPath))
                        {
                            Directory.CreateDirectory(sTempPath);
                        }
                        else
                        {
                            Directory.Delete(sTempPath, true);
                            Directory.CreateDirectory(sTempPath);
                        }
                        sTempPath = sTempPath + "\\";
                       
                        int iRetVal_Ext;
                        // External links are copied into the main file's directory, the temp
                        // folder itself, before the main file. A result below 1 throws with the
                        // callee's text appended, and a result of 2 is kept so the reference paths
                        // in the copied main file are cleared once it exists.
                        iRetVal_Ext = Copy_ExternalLinks(viDocID, Type.Missing, -1, Path.GetDirectoryName(sFullPath), CopyPurpose.View, false, ref rsErr);
                        if (iRetVal_Ext < 1)
                            throw new Exception(MsgManager.GetMessage("M_17298") + rsErr);
                        
                        // FILE_ID is read as text and converted, so a non-numeric value throws
                        // into the catch; a Copy result below 1 stops the view.
                        iRetVal = oFMgr.Copy(Convert.ToInt32(oDsFilesDetail.Tables[0].Rows[0]["FILE_ID"].ToString()), sFullPath, ref rsErr, 0);
                        if (iRetVal < 1)
                            goto Err_Handler;
                        // ClearXrefPath has to run after the main file copy because it works on
                        // that copied file; any result other than 1 throws.
                        if(iRetVal_Ext == 2)
                        {
                            
                            var xIDocID = viDocID;
                            if (oDocTools.ClearXrefPath(sFullPath,xIDocID) != 1)
                                throw new Exception(MsgManager.GetMessage("M_6083"));
                        }

                        iRevCount = oDsFilesDetail.Tables[1].Rows.Count;
                        // Each markup row is copied into avred with its row index appended to the
                        // name, so two rows with the same original name do not overwrite each
                        // other. Example: two markups named plan.mk become avred\plan.mk_0 and
                        // avred\plan.mk_1. A failed markup copy does not stop the loop.
                        for (iIndex = 0; iIndex < iRevCount; iIndex++)
                        {
                            string sOrgFileName = sTempPath + oDsFilesDetail.Tables[1].Rows[iIndex]["ORIGINAL_F_NAME"].ToString()
                                + "_" + iIndex.ToString(); //BugID:98944, Overwrite issue when mulltiple redlines are into avred directory.
                            oFMgr.Copy(Convert.ToInt32(oDsFilesDetail.Tables[1].Rows[iIndex]["FILE_ID"].ToString()), sOrgFileName, ref rsErr, 0);
                        }

                        #region Step Four : Calling AutoVue

                        // The viewer receives the main file path and the avred folder path with
                        // its trailing backslash; its result decides whether iStatus becomes 1.
                        iRetVal = oDocTools.ViewMarkups(sFullPath, sTempPath, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }

                        #endregion

                    }
                    catch (Exception oEx)
                    {
                        // Any exception from the copy or launch steps, including the ones thrown
                        // above, ends here: the message goes to rsErr, it is logged, and the
                        // method returns -1.
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion
                    
                    
                    // Reached only when every step above returned 1.
                    iStatus = 1;
                }
                else
                {
                    // A viewer setting that is neither web-enabled nor local DocuVision is
                    // rejected with -1 and a fixed message.
                    iStatus = -1;
                    rsErr = MsgManager.GetMessage("M_7052");
                    return iStatus;
                }

            }
        // Every goto lands here with iStatus still -1; only the full local path leaves it at 1.
        Err_Handler:

            return iStatus;

        }

        /// <summary>Opens the markups file in AutoVue. Refer Document Control documentation for requirements of setting as related docs on Document workspace.</summary>
        /// <param name="viDocID">Document ID is primary key in the "Document" table. It is used to identify a unique markup document.</param>
        /// <param name="viMarkupID">Markup Document ID is primary key in the "Document" table. BugID:98944. It is used to identify a unique markup document.</param>
        /// <param name="iAssoVerNo">Association version number.</param>
        /// <param name="rsErr">This object is a return value of this function. Contains description of processing error</param>
        /// <returns> - 1 if successful, -1 if error</returns>
        public int ViewMarkups(int viDocID, int viMarkupID, int iAssoVerNo, ref string rsErr)
        {
            // Shows one markup association at a given version. Unlike the array overload there is
            // no local-server copy check before the viewer lookup, and the markup files come from
            // the versioned association table.
            int iRetVal = -1;
            int iStatus = -1;
            Shared.Enumerators.ControlSettings.ViewerSettings eVwrSetting;
            FileManager.FileManager oFMgr = new FileManager.FileManager(ref oTools);
            eVwrSetting = Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision;


            #region Declaring Rev9 entities (BugID:43803, 43804)

            bool bDocExists = false;
            int iIndex = 0;
            int iRevCount = 0;
            string sFullPath = "";
            string sTempPath = "";
            string[] saSql = new string[2];
            System.Data.DataSet oDsFilesDetail = new DataSet();
            System.Data.DataSet oDsAssoFilesDetail = new DataSet();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            WSecurity.Tools oWtools = new WSecurity.Tools(ref oTools);

            #endregion

            iRetVal = -1;
            // Same viewer lookup as the array overload; a non-1 result is returned unchanged.
            iRetVal = oFMgr.GetViewer(viDocID, -1, -1, Shared.Enumerators.ControlSettings.ViewMode.Nucleus_ViewMode_ReadOnly, ref eVwrSetting, ref rsErr);
            if (iRetVal != 1)
            {
                iStatus = iRetVal;
                return iRetVal;
            }
            else
            {

                //Start BugID:60428

                if (eVwrSetting == Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision_WebEnabled)
                {
                    Utilities.DocumentTools oUtDoc = new Utilities.DocumentTools(ref oTools);
                    try
                    {
                        // The web viewer call also receives iAssoVerNo, so the web path gets the
                        // requested markup version.
                        iRetVal = oUtDoc.ViewMarkupsInWebViewer(viDocID, -1, iAssoVerNo, viMarkupID, ref rsErr);
                        return iRetVal;
                    }
                    catch (Exception oEx)
                    {
                        iRetVal = -1;
                        rsErr = oEx.Message;
                        return iRetVal;
                    }
                    finally
                    {
                        oUtDoc = null;
                    }
                }
                else if (eVwrSetting == Shared.Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision)
                {

                //End BugID:60428

                #region Step One : Check for Security

                    try
                    {

                        // Existence and security are checked as in the array overload: a failed
                        // lookup, an absent document or a refusal with text in rsErr all return
                        // -1.
                        iRetVal = IsDocumentExists(viDocID, ref bDocExists, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;

                        }
                        if (bDocExists == false)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_17289"), 700109, true);
                            goto Err_Handler;
                        }

                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);

                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SA_DOC_REV, ref rsErr);
                        if (bSecurity == false && rsErr != string.Empty)
                        {
                            rsErr = oTools.GetMessage(rsErr + MsgManager.GetMessage("M_6638"), 700110, true);
                            goto Err_Handler;
                        }
                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion

                #region Step Two : Set Watermark
                    try
                    {
                        Utilities.DocumentTools oUtilsDoc = new Utilities.DocumentTools(ref oTools);

                        // The watermark step must return 1 before any file is copied.
                        iRetVal = oUtilsDoc.Set_WaterMarkBasedOnDocumentStatus(viDocID, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }

                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion
                
                #region Step Three : Copying required markups

                    try
                    {
                        saSql[0] = "*, Select FI.FILE_ID, FI.ORIGINAL_F_NAME From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = " + viDocID.ToString();
                        // The markup query filters on both association ID and version number, so
                        // table 1 holds only the files of that association version; if none match,
                        // the method returns -1 with the no-markup message below.
                        saSql[1] = "*, Select FILE_INDEX.FILE_ID,FILE_INDEX.ORIGINAL_F_NAME From DOC_INFO_ASSO_VER INNER JOIN FILE_INDEX ON  FILE_INDEX.FILE_ID = DOC_INFO_ASSO_VER.FILE_ID  Where  DOC_ID_ASSO = " + viMarkupID.ToString() + "AND ASSO_VER_NO =" + iAssoVerNo.ToString();  //BugID:72397 


                        iRetVal = oTools.GetData(oTools.Native, saSql, ref oDsFilesDetail, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }
                        else if (oDsFilesDetail.Tables.Count < 1)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6053"), 700111, true);
                            goto Err_Handler;
                        }
                        else if (oDsFilesDetail.Tables[0].Rows.Count < 1)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6053"), 700112, true);
                            goto Err_Handler;
                        }
                        else if (oDsFilesDetail.Tables[1].Rows.Count < 1)
                        {
                            rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6062"), 700113, true);
                            goto Err_Handler;
                        }

                        // Paths are built as in the array overload: the main file at the temp
                        // root, markups in a freshly emptied avred subfolder.
                        sFullPath = Path.GetTempPath();
                        if (!sFullPath[sFullPath.Length - 1].ToString().Equals("\\"))
                        {
                            sFullPath = sFullPath + "\\";
                        }
                        sTempPath = sFullPath + "avred";
                        sFullPath = sFullPath + oDsFilesDetail.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        if (!Directory.Exists(sTempPath))
                        {
                            Directory.CreateDirectory(sTempPath);
                        }
                        else
                        {
                            Directory.Delete(sTempPath, true);
                            Directory.CreateDirectory(sTempPath);
                        }
                        sTempPath = sTempPath + "\\";

                        int iRetVal_Ext;
                        // External links are copied before the main file; a result of 2 leads to
                        // clearing reference paths in the copied main file once it has been
                        // copied.
                        iRetVal_Ext = Copy_ExternalLinks(viDocID, Type.Missing, -1, Path.GetDirectoryName(sFullPath), CopyPurpose.View, false, ref rsErr);
                        if (iRetVal_Ext < 1)
                            throw new Exception(MsgManager.GetMessage("M_17298") + rsErr);

                        iRetVal = oFMgr.Copy(Convert.ToInt32(oDsFilesDetail.Tables[0].Rows[0]["FILE_ID"].ToString()), sFullPath, ref rsErr, 0);
                        if (iRetVal < 1)
                            goto Err_Handler;
                        if (iRetVal_Ext == 2)
                        {

                            var xIDocID = viDocID;
                            if (oDocTools.ClearXrefPath(sFullPath, xIDocID) != 1)
                                throw new Exception(MsgManager.GetMessage("M_6083"));
                        }

                        iRevCount = oDsFilesDetail.Tables[1].Rows.Count;
                        // The index suffix is kept even for a single version, so names in avred
                        // follow the array overload's pattern; one row named plan.mk becomes
                        // avred\plan.mk_0.
                        for (iIndex = 0; iIndex < iRevCount; iIndex++)
                        {
                            string sOrgFileName = sTempPath + oDsFilesDetail.Tables[1].Rows[iIndex]["ORIGINAL_F_NAME"].ToString()
                                + "_" + iIndex.ToString(); //BugID:98944, Overwrite issue when mulltiple redlines are into avred directory.
                            oFMgr.Copy(Convert.ToInt32(oDsFilesDetail.Tables[1].Rows[iIndex]["FILE_ID"].ToString()), sOrgFileName, ref rsErr, 0);
                        }

                        #region Step Four : Calling AutoVue

                        // Launch gets the same two paths as in the array overload.
                        iRetVal = oDocTools.ViewMarkups(sFullPath, sTempPath, ref rsErr);
                        if (iRetVal != 1)
                        {
                            goto Err_Handler;
                        }

                        #endregion

                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        { 
                        }
                        goto Err_Handler;
                    }

                #endregion

                    // Set to 1 only when the whole local path succeeded.
                    iStatus = 1;
                }
                else
                {
                    // Any other viewer setting is rejected with -1 and a fixed message.
                    iStatus = -1;
                    rsErr = MsgManager.GetMessage("M_7052");
                    return iStatus;
                }

            }
        Err_Handler:

            return iStatus;

        }
        /// <summary>
        /// Fills every blank ERROR_MSG cell of oDtAssigns with sErr and leaves cells that already
        /// hold text alone. A null or empty table does nothing, and a table without an ERROR_MSG
        /// column throws into the catch, which logs it.
        /// </summary>
        private void UpdateDataSet(ref DataTable oDtAssigns,string sErr)
        {
            try
            {
                if (oDtAssigns != null && oDtAssigns.Rows.Count > 0)
                {
                    foreach (DataRow dt in oDtAssigns.Rows)
                    {
                        // Whitespace-only and DBNull cells count as blank because of ToString and
                        // Trim. Example: cells "", "  " and "Locked" with sErr "Timeout" end as
                        // "Timeout", "Timeout" and "Locked".
                        if(dt["ERROR_MSG"].ToString().Trim().Length <=0)
                            dt["ERROR_MSG"] =sErr ;
                    }
                    // AcceptChanges marks the edited rows as unchanged, so a later data adapter
                    // update would not see these messages as pending changes.
                    oDtAssigns.AcceptChanges();
                }

            }
            catch (Exception oEx)
            {
                sErr= oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                { 
                }
            }
        } 



        /// <summary>
        /// Sets the approval requirement code sApprovalCode on the documents of oDsDocs (IDOC_ID
        /// of its last table), and, where given, the approval status, the approver and the date
        /// of approval. 1 = success, -1 = failure.
        /// </summary>
        public int Update_ApprovalCodes(DataSet oDsDocs, string sApprovalCode, object oApprovalStatus, object oApprovedBy, object oApprovedOn, int iCalledFrom, ref string rsErr, bool bShowMessage)
        {
            DataSet oDs = null;
            try
            {
                // Only the last table of oDsDocs is read. A null DataSet, or one with no tables,
                // throws here and the method returns -1 through the catch.
                DataTable oDt = oDsDocs.Tables[oDsDocs.Tables.Count - 1];
                foreach (DataRow oDr in oDt.Rows)
                {
                    int iDocId = oTools.ConvertToInt(oDr["IDOC_ID"].ToString());
                    // Rows whose IDOC_ID does not convert to a positive integer are skipped
                    // without error.
                    if (iDocId <= 0) continue;
                    string sSet = "APR_REQ_CODE = @p1";
                    // The SET list always writes APR_REQ_CODE and adds a column for each optional
                    // argument that is neither null nor Type.Missing. Example: status "A",
                    // approver null and a date give "APR_REQ_CODE = @p1, APP_STAT_CODE = @p2,
                    // APPROVED_ON = CAST(@p4 AS timestamp)".
                    if (oApprovalStatus != null && oApprovalStatus != Type.Missing) sSet += ", APP_STAT_CODE = @p2";
                    if (oApprovedBy != null && oApprovedBy != Type.Missing) sSet += ", APPROVED_BY = @p3";
                    if (oApprovedOn != null && oApprovedOn != Type.Missing) sSet += ", APPROVED_ON = CAST(@p4 AS timestamp)";
                    // Parameter positions are fixed, @p0 document ID, @p1 approval code, @p2
                    // status, @p3 approver and @p4 date, and all five are passed whether or not
                    // the SET list uses them. Convert.ToString turns a null argument into an empty
                    // string, which the revision update relies on for @p2.
                    object[] aoValues = { iDocId, sApprovalCode, Convert.ToString(oApprovalStatus), Convert.ToString(oApprovedBy), Convert.ToString(oApprovedOn) };
                    // oDs is reset before each RunSql so every statement starts without the
                    // previous statement's result DataSet.
                    oDs = null;
                    // RunSql must return 1; otherwise its rsErr is thrown, which stops the loop so
                    // the remaining documents are not touched and the method returns -1.
                    if (RunSql("UPDATE DOC_INFO SET " + sSet + " WHERE IDOC_ID = @p0 RETURNING IDOC_ID", ref oDs, ref rsErr, aoValues) != 1) throw new Exception(rsErr);
                    oDs = null;
                    // Copies the status onto the document's current revision row, found through
                    // DOC_INFO.INT_REV_NO. NULLIF turns an empty @p2 into NULL and COALESCE then
                    // keeps the existing APP_STAT_CODE, so a null oApprovalStatus leaves the
                    // revision status as it was. Example: @p2 "A" writes A, while @p2 "" writes
                    // the current value back.
                    if (RunSql("UPDATE DOC_INFO_REV SET APP_STAT_CODE = COALESCE(NULLIF(@p2, ''), APP_STAT_CODE) WHERE IDOC_ID = @p0 AND INT_REV_NO = (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @p0) RETURNING IDOC_ID",
                               ref oDs, ref rsErr, aoValues) != 1) throw new Exception(rsErr);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // The message box appears only when bShowMessage is true; rsErr and the error log
                // are written either way.
                if (bShowMessage) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }
}
