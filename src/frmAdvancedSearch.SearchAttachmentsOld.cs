/*
 * Builds and starts the attachment search for frmAdvancedSearch. Criteria arrive as FIELD/VALUE
 * rows: on a first search from the checked rows of oDsLocal merged with oDsAttachementOptions, on
 * a follow-up page from the oDsLocalMoreResults snapshot. Each row sets a local filter value and
 * adds a readable label to sWCriteria. Date criteria are then checked, and two SQL texts are built
 * over documents, their DOC_INFO_ASSO links and the linked files: a capped result query ordered by
 * DOC_ID_ASSO, and a COUNT query. Both gain a union over the revision tables and are handed to a
 * MyThread worker on a background thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using Shared;
using WSecurity;
using System.Security;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;


namespace Document
{
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, IDocumentSearch
    {
        #region AttachementsSearch

        /// <summary>
        /// Runs as one long pass: read criteria, check dates, build SQL, start the worker. It
        /// returns nothing. Its visible effects are the UI state, sWCriteria, oDsLocalMoreResults,
        /// newThrd/mt and oDs. Every early return inside the inner try leaves the method before the
        /// closing oTools.Msg(), cursor reset and EnableAll(false) calls that follow the inner
        /// catch. Those returns are the FULLTEXTSEARCH refusal and the date checks; a declined
        /// empty search is not one of them, because it only skips the search block.
        /// </summary>
        private void SearchAttachements()
        {
            // The outer try covers the cleanup calls after the inner try/catch, and any exception
            // thrown by the inner catch itself. Its handler only logs, and a failure of that log
            // call is swallowed as well, so nothing escapes this method.
            try
            {
                // Serves as the loop index over criteria rows in both passes. Later it also
                // receives the return value of GetPersonalFolderRules, so it carries no meaning
                // once the loops end.
                int iFirst = -1;
                // Holds the DOC_STATUS code chosen from the criteria. Work In Progress gives 0,
                // Issued 1, Released 3, Obsolete 4, and <ALL> or empty gives 5. It is reset to 5
                // before the loops, and the WHERE builder adds a status clause only for 0, 1, 3
                // and 4, so 5 means any status.
                int iLast = 0;
                // Holds the DOC_TYPE choice. -1 means no clause. 0 (<ALL>) expands to DOC_TYPE 1,
                // 3, 2 or 5. 1, 2, 3 and the ClientComment enum value each add an equality on
                // FILE_INDEX.DOC_TYPE.
                int iPurpose = -1;
                // Holds the correspondence type. -1 means no clause. 0 and 1 filter MAIL_DIRECTION
                // on that value, and 2 (<ALL>) filters FILE_INDEX.DOC_TYPE = 2 instead. The value
                // 1 also suppresses the TO_BE_REPLIED_BY and receipt-date clauses further down.
                int iCodes = -1;
                // Stays -1 unless an ASSOCIATION_TYPE row names a type. While it is -1, the
                // association filter falls back to iAttachmentType or to the fixed IN list near
                // the end. A value of 10 also switches sDocTypeFilter to DOC_TYPE = 3.
                int iAssociationType = -1;
                // Holds the attachment mode. -1 adds nothing. 0 keeps files whose UPLOAD_STATUS is
                // neither 0 nor 3. 1 keeps UPLOAD_STATUS 0 or 3.
                int iScope = -1;
                // Holds the Replied choice. -1 adds nothing. 1 requires that some
                // DOC_CORRESPONDENCE_DET row names this correspondence as its parent, and 0
                // requires that none does; both also require REPLY_REQUIRED = 1.
                int iReply = -1;
                // Rows is reused: first for the checked rows of oDsLocal, then for the criteria
                // rows of whichever pass runs. Row is the current criteria row inside the loops.
                DataRow[] Rows = null;
                DataRow Row = null;
                // Each string below holds one criterion's value, and empty means not given. The
                // SQL section tests them with Trim().Equals(""), so a value made only of spaces is
                // treated as absent there, even when the loop stored it untrimmed.
                string sDocNo = "";
                string sDescription = "";
                string sDocNoTo = "";
                string sRevNo = "";
                string sGino = "";
                // sWFTeam and sCatDesc are filled from the DESCR and CATE_DESC rows but add no
                // label to sWCriteria. No clause reads them in this method.
                string sWFTeam = "";
                string sCatDesc = "";
                string sStatus = "";
                string sAssoPurpose = "";
                string sCode = "";
                string sDocCategory = "";
                string sDocOrigin = "";
                string sFileType = "";
                // Filled by int.TryParse from FILE_COMPOSITION, so text that does not parse leaves
                // 0. Only the value 1 produces a clause; any other number is shown in sWCriteria
                // but does not filter.
                int iFileCompoistion = 0;
                string sOrgFileName = "";
                string sSHT_SIZE = "";
                string sSHT_NO = "";

                string sOrderNumber = "";
                string sOrderType = "";
                string sAreaCode = "";
                string sSystemCode = "";
                string sCustomerCode = "";
                string sCustomerName = "";
                // The date strings from here on are stored already formatted with en-US culture.
                // They are parsed again later for the year check and then placed inside N'...'
                // literals in range clauses, so their format is what the database receives.
                string sCOUT_BY = "";
                string sCOUT_START = "";
                string sCOUT_END = "";
                string sCOUT_MCID = "";
                string sLASTEDITEDBY = "";
                string sLASTEDITEDON_START = "";
                string sLASTEDITEDON_END = "";
                string sReleasedBy = "";
                // Filled from the WF_TEAM_NAME row, not from RELEASED_BY, and labelled Workflow
                // Team in sWCriteria. No clause in this method reads it.
                string sReleasedBy_Search = "";
                string sReleasedOn_START = "";
                string sReleasedOn_END = "";
                string sTRANSMITTALReleasedOn_START = "";
                // Receives the value already passed through oTools.CompileSQL. When it is
                // non-empty it adds the TRANSMITTAL_ID and TRANSMITTAL_REF_NO columns, the TD/TM
                // joins and an equality on TM.TRANS_REF_NO. All three must stay together, because
                // the columns and the WHERE use the TD and TM aliases.
                string sTransmittalNo = string.Empty;
                string sTRANSMITTALReleasedOn_END = "";
                string sCreatedBy = "";
                string sCreatedOn_START = "";
                string sCreatedOn_END = "";
                // Each CONTAINS flag takes "0" when untouched, "1" for Yes and "2" for No. Only
                // "1" reaches the SQL, through CreateCriteaForAsciationStatus; "2" is recorded and
                // shown in sWCriteria only.
                string sCONTAINS_ATTACHMENT = "0";
                string sCONTAINS_SPECTER = "0";
                string sCONTAINS_COMMENT = "0";
                string sCONTAINS_CLIENTCOMMENT = "0";
                string sCONTAINS_MARKUP = "0";
                string sCONTAINS_SQUADCHECK = "0";
                string sPART_NO = "";
                string sFROM = string.Empty;
                string sTO = string.Empty;
                string sCC = string.Empty;
                string sRECEIVED_DATE = string.Empty;
                string sSUBJECT = string.Empty;
                string sBODY = string.Empty;
                string sCLIENT_DOC_NO = "";
                string sVENDOR_DOC_NO = "";
                string sEXT_AGENCY_TRNO = string.Empty;
                string sEXT_AGENCY_TRN_DATE_FROM = string.Empty;
                string sEXT_AGENCY_TRN_DATE_TO = string.Empty;
                string sOBSOLETE_BY = "";
                string sOBSOLETE_ON_FROM = "";
                string sOBSOLETE_ON_TO = "";
                string sEND_OF_LIFE_FROM = "";
                string sEND_OF_LIFE_TO = "";
                string sREVISION_NO = "";
                // Element 0 becomes the result query, with view fields, the row cap, the ORDER BY
                // and paging. Element 1 becomes the COUNT(*) wrapper. Both receive the same joins
                // and WHERE text, so any clause added to only one makes the count disagree with
                // the rows returned.
                string[] sSQLQuery = new string[2];
                // Holds the single statement passed to oTools.GetData before criteria are read.
                string[] asArray = new string[1];
                // Reused for the three-step text rewrite that turns a query into its
                // revision-table twin before the union.
                string[] asUnionQuery = null;
                // Query pieces: sSQLQuery1 holds the SELECT DISTINCT keyword, sSQLQuery2 the
                // column list, and sSQLQuery3 the FROM clause with all joins. They are kept apart
                // so the count query can reuse the columns and joins without the view fields.
                string sSQLQuery1 = string.Empty;
                string sSQLQuery2 = string.Empty;
                string sSQLQuery3 = string.Empty;
                // sLim is concatenated between SELECT DISTINCT and the column list of the result
                // query. It is empty on every path here. SQL Server caps rows with TOP in the
                // outer wrapper, and Oracle uses sOrc.
                string sLim = "";
                // On Oracle this holds " AND rownum <= N " and is appended only to the result
                // query's WHERE. With nudMaxRecords at 500 it reads " AND rownum <= 500 ". On
                // other databases it is empty.
                string sOrc = "";
                // These three are filled by ValidateAndGenerateCustQuery. sCustomData is appended
                // in the non-advanced views, sAdvSearchCompark in the advanced views, and
                // sPersonalFolderColData at the very end of both queries.
                string sCustomData = string.Empty;
                string sPersonalFolderColData = string.Empty;
                string sAdvSearchCompark = string.Empty;
                // Holds the first condition after WHERE. Every fragment in sMore starts with And,
                // so this condition must always be set before sMore is attached.
                string sDocTypeFilter = string.Empty;
                string sREPLAY_EXPECTED_DATE_FROM = string.Empty;
                string sREPLAY_EXPECTED_DATE_TO = string.Empty;
                string sRPLY_EXP_DATE_FROM = string.Empty;
                string sRPLY_EXP_DATE_TO = string.Empty;
                string sREPLAY_RECEIPT_DATE_FROM = string.Empty;
                string sREPLAY_RECEIPT_DATE_TO = string.Empty;
                // "1" adds REPLY_REQUIRED = 1. "0" adds nothing unless an expected-reply date
                // bound is present, in which case REPLY_REQUIRED = 1 is forced anyway.
                string sREPLY_REQ = string.Empty;
                string sREPLAY_EXPECTED_FROM = string.Empty;
                string sREPLAY_RECEIVED_BY = string.Empty;
                string sLETTER_DATE_FROM = string.Empty;
                string sLETTER_DATE_TO = string.Empty;
                string sISSUE_RECEIPT_DATE_FROM = string.Empty;
                string sISSUE_RECEIPT_DATE_TO = string.Empty;
                string sRECEIPT_DATE_FROM = string.Empty;
                string sRECEIPT_DATE_TO = string.Empty;
                string sPARENT_CORR_ID = string.Empty;
                string sTO_BE_REPLIED_BY = string.Empty;
                string sASSOCIATION_TYPE = "";
                string sASSOC_PURPOSE = "";
                string sFILE_NAME_ATTACH = "";
                string sCREATED_BY_ATTACH = "";
                string sCREATED_ON_ATTACH_FROM = "";
                string sCREATED_ON_ATTACH_TO = "";
                string sLAST_EDITED_BY_ATTACH = "";
                string sLAST_EDITED_ON_ATTACH_FROM = "";
                string sLAST_EDITED_ON_ATTACH_TO = "";
                // sMore collects every And-prefixed WHERE fragment built from the criteria. sMore1
                // holds the DOC_TYPE clause chosen from eCorrespondenceDisplayMode, added to sMore
                // near the end.
                string sMore = string.Empty;
                string sMore1 = string.Empty;
                DataSet dsNew = new DataSet();
                DataSet dsTemp = new DataSet();
                DataSet dsTemp1 = new DataSet();
                DataSet dsAttchTemp = new DataSet();
                dsAttchTemp = new DataSet();

                // AcceptChanges runs before the copy, so dsNew holds the custom properties without
                // pending row states.
                oDsCustomProperties.AcceptChanges();
                dsNew = oDsCustomProperties.Copy();
                // Shows the in-progress status. oTools.Msg() with no argument clears it after the
                // inner try/catch, but only if no early return has left the method first.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_17083"));
                Cursor.Current = Cursors.WaitCursor;
                Shared.Enumerators.Document.DocumentBrand eDocumentBrand;

                eDocumentBrand = Shared.Enumerators.Document.DocumentBrand.ATTACHEDFILES;
                eDocumentBrand = Shared.Enumerators.Document.DocumentBrand.SPECTERDOCS;

                string sSpecterName = string.Empty;
                string sBranded = string.Empty;
                // Cleared before this search starts, so code that checks the flag does not see an
                // earlier document search as still running.
                isDocSearchInProgress = false;
                // Resets the preview pane to a caption, so it does not keep showing a file from
                // the previous result set.
                webPreview.DocumentText = WMsg.MsgManager.GetCaptions("M_8481");
                string sPersonalFolderRules = string.Empty;
                DataRow[] PersonalFolderRows = null;
                string sWFRulesHistoryRules = string.Empty;
                string sObjectCharColData = string.Empty;

                try
                {
                    // Unbinding the attachment grid first keeps rows from the previous search from
                    // showing while the new one runs.
                    grdAttachement.DataSource = null;
                    lblMessage.Text = WMsg.MsgManager.GetMessage("M_17083");
                    lblMessage.Refresh();
                    GCDocProperty.Focus();

                    // Runs before any criteria table is read below, so anything it changes in
                    // those tables is picked up by this search.
                    PostEditor();
                    // Switches the results tab into view before the work starts. If the user
                    // declines an empty search, tab 0 is selected again further down.
                    this.iSearchActive = 1;
                    xTabSearchResults.SelectedTabPageIndex = 1; //Results tab selected
                    // Clone copies only the schema of oDsLocal. The checked rows merged next, plus
                    // the attachment options, become the criteria set for a first search.
                    dsTemp1 = oDsLocal.Clone();

                    if ((this.oDsLocal != null) && (this.oDsLocal.Tables.Count > 0))
                    {
                        // Only rows marked ICHK=1 are taken from oDsLocal. CopyToDataTable throws
                        // on an empty array, which is why it runs only when Rows.Length > 0.
                        Rows = oDsLocal.Tables[0].Select("ICHK=1");
                        DataTable dtLocalTemp = new DataTable();
                        if (Rows.Length > 0)
                        {
                            dtLocalTemp = Rows.CopyToDataTable<DataRow>();
                            dsTemp1.Tables[0].Merge(dtLocalTemp);
                        }
                    }
                    // The dataset-level Merge brings in the attachment option tables and rows. The
                    // table-level Merge below then merges options table 0 into dsTemp1.Tables[0]
                    // again. Whether rows end up twice depends on primary keys: DataTable.Merge
                    // updates matching key rows and appends rows that have no key.
                    dsTemp1.Merge(oDsAttachementOptions);
                    // Both datasets are accepted here so the later Select calls and the Copy into
                    // oDsLocalMoreResults see plain Unchanged rows.
                    dsTemp1.AcceptChanges();
                    oDsAttachementOptions.AcceptChanges();
                    if ((this.oDsAttachementOptions != null) && (this.oDsAttachementOptions.Tables.Count > 0))
                    {
                        // Adds a copy of the options table when dsTemp1 has no table to merge
                        // into; otherwise it merges into the first table. Either way,
                        // dsTemp1.Tables[0] holds the FIELD/VALUE rows that the first-time loop
                        // reads.
                        if (dsTemp1 == null || dsTemp1.Tables.Count == 0)
                            dsTemp1.Tables.Add(oDsAttachementOptions.Tables[0].Copy());
                        else
                            dsTemp1.Tables[0].Merge(oDsAttachementOptions.Tables[0]);

                        dsTemp1.AcceptChanges();

                    }
                    //Stopping search i.e. when search is done with default search performance setting only
                    bool bSearchCancelled = false;
                    // The empty-search confirmation is skipped when iIsCallFromDashboard is 1, so
                    // a dashboard call searches without asking. The document and attachment
                    // filters are disabled before the prompt.
                    if (IsEmptySearch())
                    {
                        if (iIsCallFromDashboard != 1)
                        {
                            DisableFilterForDocSearch();
                            DisableFilterForAttSearch();
                            // The dialog defaults to its second button, No, so pressing Enter
                            // cancels. Answering No selects tab 0 again and marks the search
                            // cancelled.
                            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7670"), 713016, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                xTabSearchResults.SelectedTabPageIndex = 0;
                                bSearchCancelled = true;
                            }
                        }
                    }
                    if (!bSearchCancelled)
                    {
                        // On a "more search" call that is not already marked by ContrlStatus, the
                        // default maximum result count is reloaded. Otherwise ContrlStatus is
                        // cleared, so the next call reloads it again.
                        if (bIsMoreSearch && !ContrlStatus)
                        {
                            Load_DefaultNumberOfSearchResults();  // to load default no of max records refer case 114
                        }
                        else
                        {
                            ContrlStatus = false;
                        }
                        // Sends a trivial statement through oTools.GetData in the same "*,"
                        // prefixed form that the built queries use, with dsAttchTemp as the
                        // target.
                        asArray[0] = "*, SELECT 1";
                        oTools.GetData(oTools.Native, asArray, ref dsAttchTemp, ref sMore);
                        // sMore is passed to GetData by ref, so it is emptied afterwards. From
                        // here on it accumulates only the WHERE fragments built by this method.
                        sMore = string.Empty;
                        //To Seacrh all type or only Main Document type only(Will not work with content search)
                        sMore1 = string.Empty;

                        // In Resources mode sMore1 stays empty. In Documents mode it excludes the
                        // correspondence document type, and in any other mode it keeps only that
                        // type. Example: if CorrespondenceDocument converts to 2, Documents mode
                        // yields " AND DOC_TYPE <> 2 ".
                        if (this.eCorrespondenceDisplayMode != Shared.Enumerators.Document.CorrespondenceDisplayMode.Resources)
                        {
                            if (this.eCorrespondenceDisplayMode == Shared.Enumerators.Document.CorrespondenceDisplayMode.Documents)
                            {
                                sMore1 = " AND DOC_TYPE <> " + Convert.ToInt32(Shared.Enumerators.Document.DocumentType.CorrespondenceDocument).ToString() + " ";
                            }
                            else
                            {
                                sMore1 = " AND DOC_TYPE = " + Convert.ToInt32(Shared.Enumerators.Document.DocumentType.CorrespondenceDocument).ToString() + " ";
                            }
                        }

                        // Oracle gets its row cap inside the WHERE through rownum. Other databases
                        // leave sOrc empty and get a TOP clause around the whole query later.
                        if (oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
                        {
                            sLim = "";
                            sOrc = " AND rownum <= " + Convert.ToInt32(nudMaxRecords.Value).ToString() + " ";

                        }
                        else
                        {

                            sOrc = "";
                        }

                        // Fills the custom-property SQL, the personal-folder column text and the
                        // advanced-view comparison text by ref. It runs before the loops, so those
                        // strings exist before sWCriteria and sMore are built.
                        ValidateAndGenerateCustQuery(ref sCustomData, ref sPersonalFolderColData, ref sAdvSearchCompark, false);


                        // The default of 5 means no DOC_STATUS clause. A DOC_STATUS row processed
                        // in either loop overwrites it.
                        iLast = 5;

                        // On a first search, dsTemp1 is saved as oDsLocalMoreResults. Later pages
                        // rebuild exactly the same criteria from that snapshot even if the form's
                        // tables have changed since. The Clone result is replaced immediately by
                        // the Copy, which carries the rows.
                        if (iMoreresults == 0)
                        {
                            dsTemp1.AcceptChanges();
                            oDsLocalMoreResults = null;
                            oDsLocalMoreResults = dsTemp1.Clone();
                            oDsLocalMoreResults = dsTemp1.Copy();
                            oDsLocalMoreResults.AcceptChanges();
                        }
                        // sWCriteria is a form-level summary built as Label=value; pairs. Example:
                        // DOC_NO "AB" and a Released status give "Document number=AB;Document
                        // Status= Released;". A repeated FIELD adds a second pair, while the
                        // filter variable keeps only the last value.
                        sWCriteria = string.Empty;

                        #region For First time search load

                        if (iMoreresults == 0)
                        {
                            // Only rows with a non-null, non-empty VALUE are read. Rows for fields
                            // the chain below does not list match no branch and are ignored.
                            Rows = dsTemp1.Tables[0].Select("VALUE is not null and VALUE<>'' ");
                            if ((Rows != null) && (Rows.Length > 0))
                            {
                                for (iFirst = 0; iFirst < Rows.Length; iFirst++)
                                {
                                    Row = Rows[iFirst];

                                    // The Select above compares VALUE untrimmed, so a value made
                                    // only of spaces passes it. This trimmed test drops such rows.
                                    if (Row["VALUE"].ToString().Trim() != "")
                                    {
                                        // A full-text criterion is refused on the attachment
                                        // search. The method returns after the message, so the
                                        // status text and cursor set above are left as they are,
                                        // and no query is started.
                                        if (Row["FIELD"].ToString().Trim().Equals("FULLTEXTSEARCH"))
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17325"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                        // Each text criterion below follows the same pattern:
                                        // store the trimmed value and append a labelled pair to
                                        // sWCriteria. The clause itself is built later in the
                                        // sMore section, so this loop only collects values.
                                        if (Row["FIELD"].ToString().Trim().Equals("DOC_NO"))
                                        {
                                            sDocNo = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document number=" + sDocNo + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REV_NO_VALUE"))
                                        {
                                            sRevNo = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Internal Revision Number=" + sRevNo + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_DESCRIPTION"))
                                        {
                                            sDescription = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Description=" + sDescription + ";";
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                                        {
                                            sGino = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Genealogy=" + sGino + ";";

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CATE_DESC"))
                                        {
                                            // CATE_DESC is stored but adds no label to sWCriteria.
                                            sCatDesc = Row["VALUE"].ToString().Trim();
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("STATUS_DESC"))
                                        {
                                            sStatus = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Lifecycle Status=" + sStatus + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DESCR"))
                                        {
                                            sWFTeam = Row["VALUE"].ToString().Trim();
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("WF_TEAM_NAME"))
                                        {
                                            // The WF_TEAM_NAME value goes into sReleasedBy_Search,
                                            // not sWFTeam.
                                            sReleasedBy_Search = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Workflow Team=" + sReleasedBy_Search + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CODE"))
                                        {
                                            sDocOrigin = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Origin=" + sDocOrigin + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_STATUS"))
                                        {
                                            // Maps the status label to the numeric DOC_STATUS code
                                            // used later. Any label not listed leaves iLast
                                            // unchanged, so with no earlier status row it stays at
                                            // the default 5 and no status clause is added.
                                            if (Row["VALUE"].ToString().Trim().Equals("Work In Progress"))
                                            {
                                                iLast = 0;
                                                sWCriteria += "Document Status= Work In Progress;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Issued"))
                                            {
                                                iLast = 1;
                                                sWCriteria += "Document Status= Issued;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Released"))
                                            {
                                                iLast = 3;
                                                sWCriteria += "Document Status= Released;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Obsolete"))
                                            {
                                                iLast = 4;
                                                sWCriteria += "Document Status= Obsolete;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iLast = 5;
                                                sWCriteria += "Document Status= <ALL>;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                iLast = 5;
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_TYPE"))
                                        {
                                            // Maps the document-type label to iPurpose. A label
                                            // not listed leaves iPurpose at -1, and no DOC_TYPE
                                            // clause is added for it.
                                            if (Row["VALUE"].ToString().Trim().Equals("Main Document"))
                                            {
                                                iPurpose = 1;
                                                sWCriteria += "Document Type= Main Document;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Squad Check Comment"))
                                            {
                                                iPurpose = 3;
                                                sWCriteria += "Document Type= Squad Check Comment;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Correspondence"))
                                            {
                                                iPurpose = 2;
                                                sWCriteria += "Document Type= Correspondence;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Client Comment"))
                                            {
                                                // Client Comment takes its number from the
                                                // DocumentType enum, while the other types use
                                                // literals. The later iPurpose test compares against
                                                // the same enum value.
                                                iPurpose = (int)Shared.Enumerators.Document.DocumentType.ClientComment;
                                                sWCriteria += "Document Type= Client Comment;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iPurpose = 0;
                                                sWCriteria += "Document Type= <ALL>;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                iPurpose = -1;
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("FILE_TYPE"))
                                        {
                                            sFileType = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "File Type=" + sFileType + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("FILE_COMPOSITION"))
                                        {
                                            // TryParse leaves 0 on failure, so text such as "yes"
                                            // is shown as "Search For Folders=0" and adds no
                                            // clause.
                                            int.TryParse(Row["VALUE"].ToString(), out iFileCompoistion);
                                            sWCriteria = sWCriteria + "Search For Folders=" + iFileCompoistion.ToString() + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME"))
                                        {
                                            sOrgFileName = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "File Name=" + sOrgFileName + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("SHT_DESC"))
                                        {
                                            // The value is trimmed twice; the second Trim changes
                                            // nothing.
                                            sSHT_SIZE = Row["VALUE"].ToString().Trim().Trim();
                                            sWCriteria = sWCriteria + "Sheet Size=" + sSHT_SIZE + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Equals("SHEET_NO"))
                                        {
                                            sSHT_NO = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Sheet Number=" + sSHT_NO + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Equals("ORDER_NO"))
                                        {
                                            // The Project ID value is also used by
                                            // iCallForAddDocument, which compares ORDER_NO exactly
                                            // when a project is set, in addition to the prefix
                                            // LIKE built in the sMore section.
                                            sOrderNumber = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Project ID=" + sOrderNumber + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORDER_TYPE_DESC"))
                                        {
                                            sOrderType = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Project Type=" + sOrderType + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("AREA_CODE"))
                                        {
                                            sAreaCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Area Code=" + sAreaCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("GROUP_CODE"))
                                        {
                                            sSystemCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "System Code=" + sSystemCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CUSTOMER_CODE"))
                                        {
                                            sCustomerCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Customer Code=" + sCustomerCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("NAME"))
                                        {
                                            sCustomerName = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Customer Name=" + sCustomerName + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_BY"))
                                        {
                                            sCOUT_BY = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Check out by=" + sCOUT_BY + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Equals("COUT_START"))
                                        {
                                            // Each date row is parsed with Convert.ToDateTime
                                            // under the current culture and reformatted with en-US
                                            // as "yyyy/MM/dd HH:mm". The sWCriteria label keeps
                                            // the text as the user entered it, not the reformatted
                                            // value. A value that cannot be parsed throws into the
                                            // inner catch, which logs it and shows the message.
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                // With the hours in 24-hour form, an afternoon time
                                                // such as 2:30 PM is stored as 14:30. This form is
                                                // parsed again by the year check and placed inside
                                                // N'...' in the COUT_ON range clause.
                                                sCOUT_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Check out Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCOUT_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Check out End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_MCID"))
                                        {
                                            sCOUT_MCID = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Check out PC=" + sCOUT_MCID + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_BY"))
                                        {
                                            sLASTEDITEDBY = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Last Edited/Checked in By=" + sLASTEDITEDBY + ";";

                                        }
                                        else if (Row["FIELD"].ToString().Equals("LAST_CHECKED_IN_ON"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLASTEDITEDON_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Edited/Checked in Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLASTEDITEDON_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Edited/Checked in End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_BY"))
                                        {
                                            // RELEASED_BY filters DOC_INFO.RELEASED_BY, while the
                                            // RELEASED_START and RELEASED_END pair below filters
                                            // DOC_INFO.APPROVED_ON.
                                            sReleasedBy = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Last Transmittal Released By=" + sReleasedBy + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sReleasedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Released Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sReleasedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Released End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sTRANSMITTALReleasedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Transmittal Released Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sTRANSMITTALReleasedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Transmittal Released End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_REF_NO"))
                                        {
                                            // The value is passed through oTools.CompileSQL here,
                                            // when it is captured. The later TRANS_REF_NO equality
                                            // inserts sTransmittalNo as it is, so that is the only
                                            // CompileSQL call this value gets.
                                            if (Row["VALUE"].ToString().Trim().Length > 0)
                                            {
                                                sTransmittalNo = oTools.CompileSQL(Row["VALUE"].ToString().Trim());
                                                sWCriteria = sWCriteria + "Transmittal No = " + Row["VALUE"].ToString().Trim() + ";";

                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_BY"))
                                        {
                                            sCreatedBy = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Created By=" + sCreatedBy + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCreatedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Created Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCreatedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Created End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_SPECTER"))
                                        {
                                            // "Yes" becomes "1" and "No" becomes "2". Any other
                                            // text leaves the flag at "0", and no label is added.
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_SPECTER = "1";
                                                sWCriteria += "Contains Specter Files=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_SPECTER = "2";
                                                sWCriteria += "Contains Specter Files=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_ATTACHMENT"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_ATTACHMENT = "1";
                                                sWCriteria += "Contains Attachments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_ATTACHMENT = "2";
                                                sWCriteria += "Contains Attachments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_CLIENT_COMMENT"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_CLIENTCOMMENT = "1";
                                                sWCriteria += "Contains Client Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_CLIENTCOMMENT = "2";
                                                sWCriteria += "Contains Client Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_MARKUP"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_MARKUP = "1";
                                                sWCriteria += "Contains Markups=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_MARKUP = "2";
                                                sWCriteria += "Contains Markups=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_COMMENT"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_COMMENT = "1";
                                                sWCriteria += "Contains Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_COMMENT = "2";
                                                sWCriteria += "Contains Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("PART_NO"))
                                        {
                                            // The part number later filters PM.PART_NO through the
                                            // LEFT JOIN of PART_DOCUMENTS and PART_MASTER. Only
                                            // documents linked to a matching part remain.
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sPART_NO = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Part Number=" + sPART_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_SQUADCHECK"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_SQUADCHECK = "1";
                                                sWCriteria += "Contains Squad Check Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_SQUADCHECK = "2";
                                                sWCriteria += "Contains Squad Check Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("USER_REV_NO_VALUE"))
                                        {
                                            sREVISION_NO = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Revision Number=" + sREVISION_NO + ";";
                                        }
                                        // To Add Search Criteria on Attachment mode(With or without physical file, All types)
                                        else if (Row["FIELD"].ToString().Trim().Equals("ATTACHMENT_MODE"))
                                        {
                                            // The DBNull branch cannot be reached here, because
                                            // the row filter excludes null values. The ToString
                                            // checks handle the remaining cases, and an empty
                                            // value sets iScope to -1 with a label of "-1".
                                            if (Row["VALUE"] != DBNull.Value)
                                            {
                                                if (Row["VALUE"].ToString().Trim().Equals(""))
                                                {
                                                    iScope = -1;
                                                    sWCriteria = sWCriteria + "Attachment Mode=" + iScope.ToString() + ";";
                                                }
                                                else
                                                {
                                                    // Matches the mode constants
                                                    // sATTACHMENT_MODE_ALLTYPES,
                                                    // sATTACHMENT_MODE_ELECTRONIC and
                                                    // sATTACHMENT_MODE_MANUVAL. A value equal to none of
                                                    // them adds no label and leaves iScope as it was.
                                                    switch (Row["VALUE"].ToString().Trim())
                                                    {
                                                        case sATTACHMENT_MODE_ALLTYPES:
                                                            sWCriteria += "Attachment Mode=<ALL Types>;";
                                                            iScope = -1;
                                                            break;
                                                        case sATTACHMENT_MODE_ELECTRONIC:
                                                            sWCriteria += "Attachment Mode=With Physical File;";
                                                            iScope = 0;
                                                            break;
                                                        case sATTACHMENT_MODE_MANUVAL:
                                                            sWCriteria += "Attachment Mode=Without Physical File;";
                                                            iScope = 1;
                                                            break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                iScope = -1;
                                                sWCriteria = sWCriteria + "Attachment Mode=" + iScope.ToString() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                // The mail fields keep the untrimmed value, unlike
                                                // most criteria. Leading spaces therefore stay in
                                                // the LIKE pattern built later.
                                                sFROM = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "From=" + sFROM + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sTO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "To=" + sTO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_CC"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCC = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "CC=" + sCC + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_RECEIPT_DATE"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                // The mail receipt date is parsed without trimming
                                                // and stored as "dd/MMM/yyyy hh:mm tt". Here the
                                                // label shows the reformatted value, and the later
                                                // clause parses it again and compares only the day,
                                                // through CONVERT style 106.
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString());
                                                sRECEIVED_DATE = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Received Date=" + sRECEIVED_DATE + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_SUBJECT"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sSUBJECT = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Subject=" + sSUBJECT + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_BODY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sBODY = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Body=" + sBODY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CLIENT_DOC_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCLIENT_DOC_NO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Client Document Number=" + sCLIENT_DOC_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("VENDOR_DOC_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sVENDOR_DOC_NO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Vendor Document Number=" + sVENDOR_DOC_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sEXT_AGENCY_TRNO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Contractor Transmittal Number=" + sEXT_AGENCY_TRNO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                // The contractor transmittal, letter, issue, receipt
                                                // and actual-reply dates use "yyyy/MMM/dd HH:mm",
                                                // with a month name such as Mar. That text goes
                                                // unchanged into the N'...' range literal.
                                                sEXT_AGENCY_TRN_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Contractor Transmittal Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEXT_AGENCY_TRN_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Contractor Transmittal Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sOBSOLETE_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Obsolete By=" + sOBSOLETE_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sOBSOLETE_ON_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                // The label text "Obsolete Date(From=" is written as
                                                // shown, without a closing parenthesis.
                                                sWCriteria = sWCriteria + "Obsolete Date(From=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sOBSOLETE_ON_TO = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Obsolete Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEND_OF_LIFE_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "End Of Life Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEND_OF_LIFE_TO = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "End Of Life Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_TYPE"))
                                        {
                                            // Maps the direction label to iCodes. An unlisted
                                            // label adds neither a label nor a value, so iCodes
                                            // stays -1.
                                            if (Row["VALUE"].ToString().Trim().Equals("Incoming"))
                                            {
                                                iCodes = 0;
                                                sWCriteria += "Correspondence Type=Incoming ;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Outgoing"))
                                            {
                                                iCodes = 1;
                                                sWCriteria += "Correspondence Type=Outgoing ;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iCodes = 2;
                                                sWCriteria += "Correspondence Type=<ALL> ;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_REQ"))
                                        {
                                            // RPLY_REQ arrives as "1" or "0". Only "1" adds a
                                            // label, and "0" is stored so that the later
                                            // reply-required test sees a non-empty value.
                                            if (Row["VALUE"].ToString().Trim().Equals("1"))
                                            {
                                                sREPLY_REQ = "1";
                                                sWCriteria += "Reply Required=Yes;";

                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("0"))
                                            {
                                                sREPLY_REQ = "0";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                // The receive-back and expected-reply dates are
                                                // formatted as "dd/MMM/yyyy hh:mm tt", a 12-hour
                                                // clock with AM/PM, before being placed in range
                                                // literals.
                                                sRPLY_EXP_DATE_FROM = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receive Back Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRPLY_EXP_DATE_TO = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receive Back Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_EXPECTED_DATE_FROM = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Expected Reply (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_EXPECTED_DATE_TO = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Expected Reply (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_EXPECTED_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sREPLAY_EXPECTED_FROM = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Reply Expected From=" + sREPLAY_EXPECTED_FROM + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLY_RECEIVED_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sREPLAY_RECEIVED_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Reply to be Received By=" + sREPLAY_RECEIVED_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LETTER_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLETTER_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Letter Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LETTER_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLETTER_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Letter Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sISSUE_RECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Issue Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sISSUE_RECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Issue Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receipt Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receipt Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_RECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Actual Reply Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_RECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Actual Reply Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("IS_REPLIED"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Equals("Yes"))
                                            {
                                                iReply = 1;
                                                sWCriteria += "Replied= Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("No"))
                                            {
                                                iReply = 0;
                                                sWCriteria += "Replied= No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_REF_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sPARENT_CORR_ID = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Correspondence Reference Number=" + sPARENT_CORR_ID + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TO_BE_REPLIED_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sTO_BE_REPLIED_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "To Be Replied By=" + sTO_BE_REPLIED_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ASSOCIATION_TYPE"))
                                        {
                                            // The "Attachments" test stands as its own if,
                                            // separate from the else-if chain below. The chain
                                            // then runs on the same value and matches none of its
                                            // labels for "Attachments", so the result is still 6
                                            // with a single label.
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Attachments"))
                                            {
                                                iAssociationType = 6;
                                                sWCriteria += "Attachments Type=Related Files;";
                                            }
                                            if (Row["VALUE"].ToString().Trim().Equals("Comments"))
                                            {
                                                iAssociationType = 1;
                                                sWCriteria += "Attachments Type=Comments;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Markups"))
                                            {
                                                iAssociationType = 0;
                                                sWCriteria += "Attachments Type=Markups;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Squad Check"))
                                            {
                                                iAssociationType = 10;
                                                sWCriteria += "Attachments Type=Squad Check;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Client Comments"))
                                            {
                                                // Client Comments and Specter take their codes from
                                                // the AssociationType enum. The result query's CASE
                                                // column labels the codes 11 and 4, so the enum
                                                // values must match those codes for the text labels
                                                // to line up.
                                                iAssociationType = (int)Shared.Enumerators.Document.AssociationType.ClientComment;
                                                sWCriteria += "Attachments Type=Client Comments;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Specter"))
                                            {
                                                iAssociationType = (int)Shared.Enumerators.Document.AssociationType.Spectre;
                                                sWCriteria += "Attachments Type=Specter;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<All Types>"))
                                            {
                                                iAssociationType = -1;
                                                sWCriteria += "Attachments Type=<All Types>;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ASSOC_PURPOSE"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sASSOC_PURPOSE = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Attachment Purpose=" + sASSOC_PURPOSE + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sFILE_NAME_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "File Name=" + sFILE_NAME_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_BY_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCREATED_BY_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Attached By=" + sCREATED_BY_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_ON_ATTACH"))
                                        {
                                            // The value is parsed before the emptiness check
                                            // below. Rows reaching this loop already have a
                                            // non-empty VALUE, so the parse always runs, and text
                                            // that cannot be parsed throws into the inner catch.
                                            DateTime CreatedfromDate = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                            CreatedfromDate = CreatedfromDate.Date;
                                            // The upper bound is midnight after the chosen day.
                                            // For a value at 14:30 on day D, FROM is "D 14:30" and
                                            // TO is "D+1 00:00". The later BETWEEN therefore
                                            // covers the rest of day D from the given time, not
                                            // the whole day.
                                            DateTime CreatedToDate = CreatedfromDate.AddDays(1);
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCREATED_ON_ATTACH_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sCREATED_ON_ATTACH_TO = CreatedToDate.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Attached On=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_BY_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sLAST_EDITED_BY_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Last Edited By=" + sLAST_EDITED_BY_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_ON_ATTACH"))
                                        {
                                            // Built the same way as CREATED_ON_ATTACH: the entered
                                            // date and time is the lower bound, and the next
                                            // midnight is the upper bound of the BETWEEN on
                                            // DOC_INFO_ASSO.LAST_EDITED_ON.
                                            DateTime LasteditedfromDate = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                            LasteditedfromDate = LasteditedfromDate.Date;
                                            DateTime LasteditedToDate = LasteditedfromDate.AddDays(1);
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLAST_EDITED_ON_ATTACH_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sLAST_EDITED_ON_ATTACH_TO = LasteditedToDate.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Edited On=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                                        {
                                            // The row's own value only gates this branch. The
                                            // folder is identified by the form's
                                            // sPersonalFolderId, not by the value.
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                // An empty list or the single id "0" skips the
                                                // lookup. sPersonalFolderId is placed inside IN
                                                // (...) both here and in the PF subquery, so it must
                                                // be a comma list of numbers.
                                                if (sPersonalFolderId.Trim().Length > 0 && !(sPersonalFolderId.Trim() == "0"))
                                                {
                                                    // Only the first matching folder row is used. Its
                                                    // RULE_DESC feeds GetPersonalFolderRules, and its
                                                    // FOLDER_NAME goes into sDocPersonalFolder, which
                                                    // decides later whether the PF subquery is built.
                                                    PersonalFolderRows = oDsPersonalFolder.Tables[0].Select("FOLDER_ID IN  (" + sPersonalFolderId + ")");
                                                    if (PersonalFolderRows.Length > 0)
                                                    {
                                                        sPersonalFolderRules = PersonalFolderRows[0]["RULE_DESC"].ToString();
                                                        sDocPersonalFolder = PersonalFolderRows[0]["FOLDER_NAME"].ToString();
                                                    }
                                                }
                                                // sDocPersonalFolder is a form field and can already
                                                // hold a name when the lookup above finds no rows,
                                                // in which case that name is the one shown in the
                                                // label.
                                                if (sDocPersonalFolder.Length > 0)
                                                    sWCriteria = sWCriteria + "Smart Folders=" + sDocPersonalFolder + ";";
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        #endregion

                        #region For more search

                        else
                        {
                            // A follow-up page reads the criteria snapshot taken on the first
                            // search rather than the form's current tables, so paging keeps the
                            // original filters. This pass has no FULLTEXTSEARCH refusal and no
                            // PERSONAL_FOLDERS branch, so sPersonalFolderRules stays empty on
                            // follow-up pages.
                            Rows = oDsLocalMoreResults.Tables[0].Select("VALUE is not null and VALUE<>'' ");
                            if ((Rows != null) && (Rows.Length > 0))
                            {
                                for (iFirst = 0; iFirst < Rows.Length; iFirst++)
                                {
                                    Row = Rows[iFirst];

                                    // As in the first pass, rows whose trimmed value is empty are
                                    // skipped even though the Select admitted them.
                                    if (Row["VALUE"].ToString().Trim() != "")
                                    {

                                        if (Row["FIELD"].ToString().Trim().Equals("DOC_NO"))
                                        {
                                            sDocNo = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document number=" + sDocNo + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REV_NO_VALUE"))
                                        {
                                            sRevNo = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Internal Revision Number=" + sRevNo + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_DESCRIPTION"))
                                        {
                                            sDescription = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Description=" + sDescription + ";";
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                                        {
                                            sGino = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Genealogy=" + sGino + ";";

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CATE_DESC"))
                                        {
                                            sCatDesc = Row["VALUE"].ToString().Trim();
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("STATUS_DESC"))
                                        {
                                            sStatus = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Lifecycle Status=" + sStatus + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DESCR"))
                                        {
                                            sWFTeam = Row["VALUE"].ToString().Trim();
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("WF_TEAM_NAME"))
                                        {
                                            sReleasedBy_Search = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Workflow Team=" + sReleasedBy_Search + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CODE"))
                                        {
                                            sDocOrigin = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Document Origin=" + sDocOrigin + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_STATUS"))
                                        {
                                            // Same status mapping as the first pass. The
                                            // difference is that Obsolete sets iLast to 4 without
                                            // adding a label, so a follow-up page's sWCriteria
                                            // shows no status for it.
                                            if (Row["VALUE"].ToString().Trim().Equals("Work In Progress"))
                                            {
                                                iLast = 0;
                                                sWCriteria += "Document Status= Work In Progress;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Issued"))
                                            {
                                                iLast = 1;
                                                sWCriteria += "Document Status= Issued;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Released"))
                                            {
                                                iLast = 3;
                                                sWCriteria += "Document Status= Released;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Obsolete"))
                                            {
                                                iLast = 4;
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iLast = 5;
                                                sWCriteria += "Document Status= <ALL>;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                iLast = 5;
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("FILE_TYPE"))
                                        {
                                            sFileType = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "File Type=" + sFileType + ";";
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("FILE_COMPOSITION"))
                                        {
                                            // A value that does not parse becomes 0 here too, and
                                            // only 1 adds the FILE_COMPOSITION clause.
                                            int.TryParse(Row["VALUE"].ToString(), out iFileCompoistion);
                                            sWCriteria = sWCriteria + "Search For Folders=" + iFileCompoistion.ToString() + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME"))
                                        {
                                            sOrgFileName = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "File Name=" + sOrgFileName + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("SHT_DESC"))
                                        {
                                            sSHT_SIZE = Row["VALUE"].ToString().Trim().Trim();
                                            sWCriteria = sWCriteria + "Sheet Size=" + sSHT_SIZE + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Equals("SHEET_NO"))
                                        {
                                            sSHT_NO = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Sheet Number=" + sSHT_NO + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Equals("ORDER_NO"))
                                        {
                                            sOrderNumber = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Project ID=" + sOrderNumber + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORDER_TYPE_DESC"))
                                        {
                                            sOrderType = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Project Type=" + sOrderType + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("AREA_CODE"))
                                        {
                                            sAreaCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Area Code=" + sAreaCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("GROUP_CODE"))
                                        {
                                            sSystemCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "System Code=" + sSystemCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CUSTOMER_CODE"))
                                        {
                                            sCustomerCode = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Customer Code=" + sCustomerCode + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("NAME"))
                                        {
                                            sCustomerName = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Customer Name=" + sCustomerName + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_BY"))
                                        {
                                            sCOUT_BY = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Check out by=" + sCOUT_BY + ";";
                                        }

                                        else if (Row["FIELD"].ToString().Equals("COUT_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCOUT_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Check out Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCOUT_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Check out End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("COUT_MCID"))
                                        {
                                            sCOUT_MCID = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Check out PC=" + sCOUT_MCID + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_BY"))
                                        {
                                            sLASTEDITEDBY = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Last Edited/Checked in By=" + sLASTEDITEDBY + ";";

                                        }
                                        else if (Row["FIELD"].ToString().Equals("LAST_CHECKED_IN_ON"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLASTEDITEDON_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Edited/Checked in Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLASTEDITEDON_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Edited/Checked in End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_BY"))
                                        {
                                            sReleasedBy = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Last Transmittal Released By=" + sReleasedBy + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sReleasedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Released Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RELEASED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sReleasedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Released End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sTRANSMITTALReleasedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Transmittal Released Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sTRANSMITTALReleasedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Last Transmittal Released End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TRANSMITTAL_REF_NO"))
                                        {
                                            // The transmittal number is compiled again from the
                                            // snapshot value, giving the same sTransmittalNo as
                                            // the first search for the same input.
                                            if (Row["VALUE"].ToString().Trim().Length > 0)
                                            {
                                                sTransmittalNo = oTools.CompileSQL(Row["VALUE"].ToString().Trim());
                                                sWCriteria = sWCriteria + "Transmittal No = " + Row["VALUE"].ToString().Trim() + ";";

                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_BY"))
                                        {
                                            sCreatedBy = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Created By=" + sCreatedBy + ";";
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_START"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCreatedOn_START = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Created Start=" + Row["VALUE"].ToString().Trim() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_END"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCreatedOn_END = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Created End=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_SPECTER"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_SPECTER = "1";
                                                sWCriteria += "Contains Specter Files=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_SPECTER = "2";
                                                sWCriteria += "Contains Specter Files=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_ATTACHMENT"))
                                        {
                                            // The same "1"/"2" flag values as the first pass; only
                                            // the label reads "Contains Related Files" instead of
                                            // "Contains Attachments".
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_ATTACHMENT = "1";
                                                sWCriteria += "Contains Related Files=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_ATTACHMENT = "2";
                                                sWCriteria += "Contains Related Files=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_CLIENT_COMMENT"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_CLIENTCOMMENT = "1";
                                                sWCriteria += "Contains Client Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_CLIENTCOMMENT = "2";
                                                sWCriteria += "Contains Client Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_MARKUP"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_MARKUP = "1";
                                                sWCriteria += "Contains Markups=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_MARKUP = "2";
                                                sWCriteria += "Contains Markups=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_COMMENT"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_COMMENT = "1";
                                                sWCriteria += "Contains Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_COMMENT = "2";
                                                sWCriteria += "Contains Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("PART_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sPART_NO = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Part Number=" + sPART_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CONTAINS_SQUADCHECK"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                            {
                                                sCONTAINS_SQUADCHECK = "1";
                                                sWCriteria += "Contains Squad Check Comments=Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Trim().Equals("No"))
                                            {
                                                sCONTAINS_SQUADCHECK = "2";
                                                sWCriteria += "Contains Squad Check Comments=No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("USER_REV_NO_VALUE"))
                                        {
                                            sREVISION_NO = Row["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Revision Number=" + sREVISION_NO + ";";
                                        }
                                        // To Add Search Criteria on Attachment mode(With or without physical file, All types)
                                        else if (Row["FIELD"].ToString().Trim().Equals("ATTACHMENT_MODE"))
                                        {
                                            // The same attachment-mode handling as the first pass;
                                            // the null branch again cannot be reached behind the
                                            // VALUE filter.
                                            if (Row["VALUE"] != DBNull.Value)
                                            {
                                                if (Row["VALUE"].ToString().Trim().Equals(""))
                                                {
                                                    iScope = -1;
                                                    sWCriteria = sWCriteria + "Attachment Mode=" + iScope.ToString() + ";";
                                                }
                                                else
                                                {
                                                    switch (Row["VALUE"].ToString().Trim())
                                                    {
                                                        case sATTACHMENT_MODE_ALLTYPES:
                                                            sWCriteria += "Attachment Mode=<ALL Types>;";
                                                            iScope = -1;
                                                            break;
                                                        case sATTACHMENT_MODE_ELECTRONIC:
                                                            sWCriteria += "Attachment Mode=With Physical File;";
                                                            iScope = 0;
                                                            break;
                                                        case sATTACHMENT_MODE_MANUVAL:
                                                            sWCriteria += "Attachment Mode=Without Physical File;";
                                                            iScope = 1;
                                                            break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                iScope = -1;
                                                sWCriteria = sWCriteria + "Attachment Mode=" + iScope.ToString() + ";";
                                            }

                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sFROM = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "From=" + sFROM + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sTO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "To=" + sTO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_CC"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCC = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "CC=" + sCC + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_RECEIPT_DATE"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                // Unlike the first pass, the label here shows the
                                                // value as typed, while sRECEIVED_DATE still
                                                // receives the "dd/MMM/yyyy hh:mm tt" form used by
                                                // the day comparison.
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString());
                                                sRECEIVED_DATE = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Received Date=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_SUBJECT"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sSUBJECT = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Subject=" + sSUBJECT + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("MAIL_BODY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sBODY = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Body=" + sBODY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CLIENT_DOC_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCLIENT_DOC_NO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Client Document Number=" + sCLIENT_DOC_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("VENDOR_DOC_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sVENDOR_DOC_NO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Vendor Document Number=" + sVENDOR_DOC_NO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sEXT_AGENCY_TRNO = Row["VALUE"].ToString();
                                                sWCriteria = sWCriteria + "Contractor Transmittal Number=" + sEXT_AGENCY_TRNO + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEXT_AGENCY_TRN_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Contractor Transmittal Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEXT_AGENCY_TRN_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Contractor Transmittal Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sOBSOLETE_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Obsolete By=" + sOBSOLETE_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sOBSOLETE_ON_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Obsolete Date(From=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sOBSOLETE_ON_TO = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Obsolete Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEND_OF_LIFE_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "End Of Life Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sEND_OF_LIFE_TO = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "End Of Life Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_TYPE"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Equals("Incoming"))
                                            {
                                                iCodes = 0;
                                                sWCriteria += "Correspondence Type=Incoming ;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Outgoing"))
                                            {
                                                iCodes = 1;
                                                sWCriteria += "Correspondence Type=Outgoing ;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iCodes = 2;
                                                sWCriteria += "Correspondence Type=<ALL> ;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("DOC_TYPE"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Equals("Main Document"))
                                            {
                                                iPurpose = 1;
                                                sWCriteria += "Document Type= Main Document;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Squad Check Comment"))
                                            {
                                                iPurpose = 3;
                                                sWCriteria += "Document Type= Squad Check Comment;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Correspondence"))
                                            {
                                                iPurpose = 2;
                                                sWCriteria += "Document Type= Correspondence;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Client Comment"))
                                            {
                                                iPurpose = (int)Shared.Enumerators.Document.DocumentType.ClientComment;
                                                sWCriteria += "Document Type= Client Comment;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<ALL>"))
                                            {
                                                iPurpose = 0;
                                                sWCriteria += "Document Type= <ALL>;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals(""))
                                            {
                                                iPurpose = -1;
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_REQ"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Equals("1"))
                                            {
                                                sREPLY_REQ = "1";
                                                sWCriteria += "Reply Required=Yes;";

                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("0"))
                                            {
                                                sREPLY_REQ = "0";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRPLY_EXP_DATE_FROM = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receive Back Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRPLY_EXP_DATE_TO = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receive Back Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_EXPECTED_DATE_FROM = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Expected Reply (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_EXPECTED_DATE_TO = Date.ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Expected Reply (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }

                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_EXPECTED_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sREPLAY_EXPECTED_FROM = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Reply Expected From=" + sREPLAY_EXPECTED_FROM + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLY_RECEIVED_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sREPLAY_RECEIVED_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Reply to be Received By=" + sREPLAY_RECEIVED_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LETTER_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLETTER_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Letter Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LETTER_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLETTER_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Letter Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sISSUE_RECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Issue Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sISSUE_RECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Issue Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receipt Date (From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sRECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Receipt Date (To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_FROM"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_RECEIPT_DATE_FROM = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Actual Reply Date(From)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_TO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sREPLAY_RECEIPT_DATE_TO = Date.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sWCriteria = sWCriteria + "Actual Reply Date(To)=" + Row["VALUE"].ToString().Trim() + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("IS_REPLIED"))
                                        {
                                            if (Row["VALUE"].ToString().Trim().Equals("Yes"))
                                            {
                                                iReply = 1;
                                                sWCriteria += "Replied= Yes;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("No"))
                                            {
                                                iReply = 0;
                                                sWCriteria += "Replied= No;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_REF_NO"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sPARENT_CORR_ID = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Correspondence Reference Number=" + sPARENT_CORR_ID + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("TO_BE_REPLIED_BY"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sTO_BE_REPLIED_BY = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "To Be Replied By=" + sTO_BE_REPLIED_BY + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ASSOCIATION_TYPE"))
                                        {
                                            // In this pass the labels read "Association Type="
                                            // rather than "Attachments Type=", but the
                                            // iAssociationType codes are identical, so the SQL
                                            // filter is the same as on the first page.
                                            if (Row["VALUE"].ToString().Trim().Trim().Equals("Attachments"))
                                            {
                                                iAssociationType = 6;
                                                sWCriteria += "Association Type=Attachments;";
                                            }
                                            if (Row["VALUE"].ToString().Trim().Equals("Comments"))
                                            {
                                                iAssociationType = 1;
                                                sWCriteria += "Association Type=Comments;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Markups"))
                                            {
                                                iAssociationType = 0;
                                                sWCriteria += "Association Type=SMarkups;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Squad Check"))
                                            {
                                                iAssociationType = 10;
                                                sWCriteria += "Association Type=Squad Check;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Client Comments"))
                                            {
                                                iAssociationType = (int)Shared.Enumerators.Document.AssociationType.ClientComment;
                                                sWCriteria += "Association Type=Client Comments;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("Specter"))
                                            {
                                                iAssociationType = (int)Shared.Enumerators.Document.AssociationType.Spectre;
                                                sWCriteria += "Association Type=Specter;";
                                            }
                                            else if (Row["VALUE"].ToString().Trim().Equals("<All Types>"))
                                            {
                                                iAssociationType = -1;
                                                sWCriteria += "Association Type=<All Types>;";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ASSOC_PURPOSE"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sASSOC_PURPOSE = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Association Purpose=" + sASSOC_PURPOSE + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sFILE_NAME_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "File Name=" + sFILE_NAME_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_BY_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sCREATED_BY_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Attached By=" + sCREATED_BY_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("CREATED_ON_ATTACH"))
                                        {
                                            // This pass checks for an empty value before parsing.
                                            // Date.Date.AddDays(1) gives the same next-midnight
                                            // upper bound as the first pass.
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sCREATED_ON_ATTACH_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sCREATED_ON_ATTACH_TO = Date.Date.AddDays(1).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                // The label uses the reformatted FROM value rather
                                                // than the text as typed, so it differs in format
                                                // from the first page's label.
                                                sWCriteria = sWCriteria + "Attached On=" + sCREATED_ON_ATTACH_FROM + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_BY_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                sLAST_EDITED_BY_ATTACH = Row["VALUE"].ToString().Trim();
                                                sWCriteria = sWCriteria + "Last Edited By=" + sLAST_EDITED_BY_ATTACH + ";";
                                            }
                                        }
                                        else if (Row["FIELD"].ToString().Trim().Equals("LAST_EDITED_ON_ATTACH"))
                                        {
                                            if (!Row["VALUE"].ToString().Trim().Trim().Equals(""))
                                            {
                                                DateTime Date = Convert.ToDateTime(Row["VALUE"].ToString().Trim());
                                                sLAST_EDITED_ON_ATTACH_FROM = Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                sLAST_EDITED_ON_ATTACH_TO = Date.Date.AddDays(1).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                                // Same range rule as the creation date: from the
                                                // entered moment up to the next midnight.
                                                sWCriteria = sWCriteria + "Last Edited On=" + sLAST_EDITED_ON_ATTACH_FROM + ";";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion


                        // Turns the folder's rule text and id list into sWFRulesHistoryRules and
                        // sObjectCharColData through ref parameters. sWFRulesHistoryRules is then
                        // spliced into the PF subquery's WHERE, and its content decides which
                        // workflow joins are added. With empty rules, as on follow-up pages,
                        // nothing extra is joined.
                        iFirst = GetPersonalFolderRules(sPersonalFolderRules, sPersonalFolderId, ref sWFRulesHistoryRules, ref sObjectCharColData);

                        // Each stored date is parsed again and rejected when its year is below
                        // 1800, with its own message and an early return. Because of that return,
                        // only the first bad date is reported, and the closing status and cursor
                        // cleanup does not run.
                        if (sCOUT_START.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sCOUT_START);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sCOUT_END.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sCOUT_END);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3004"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sLASTEDITEDON_START.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sLASTEDITEDON_START);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3027"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sLASTEDITEDON_END.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sLASTEDITEDON_END);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3026"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sReleasedOn_START.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sReleasedOn_START);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3029"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sReleasedOn_END.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sReleasedOn_END);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3028"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sCreatedOn_START.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sCreatedOn_START);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3011"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sCreatedOn_END.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sCreatedOn_END);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3008"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // sRECEIVED_DATE is in "dd/MMM/yyyy hh:mm tt" form, so this parse and the
                        // later day comparison both depend on Convert.ToDateTime reading that
                        // en-US text under the current culture.
                        if (sRECEIVED_DATE.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sRECEIVED_DATE);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3043"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // The letter, issue, receipt, actual-reply and contractor dates are in
                        // "yyyy/MMM/dd HH:mm" form. Their year check parses that month-name form
                        // back with the current culture.
                        if (sLETTER_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sLETTER_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3034"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sLETTER_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sLETTER_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3033"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sREPLAY_RECEIPT_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sREPLAY_RECEIPT_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2999"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sREPLAY_RECEIPT_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sREPLAY_RECEIPT_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3000"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sREPLAY_EXPECTED_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sREPLAY_EXPECTED_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3016"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sREPLAY_EXPECTED_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sREPLAY_EXPECTED_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3017"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sRECEIPT_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sRECEIPT_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3039"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sRECEIPT_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sRECEIPT_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3040"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sRPLY_EXP_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sRPLY_EXP_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3041"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sRPLY_EXP_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sRPLY_EXP_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3042"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sISSUE_RECEIPT_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sISSUE_RECEIPT_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3020"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sISSUE_RECEIPT_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sISSUE_RECEIPT_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3021"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sEXT_AGENCY_TRN_DATE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sEXT_AGENCY_TRN_DATE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3018"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sEXT_AGENCY_TRN_DATE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sEXT_AGENCY_TRN_DATE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3019"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // Only the FROM value of each attachment date is checked. The TO value is
                        // always the next midnight after FROM, so it cannot fall before 1800 when
                        // FROM passes.
                        if (sCREATED_ON_ATTACH_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sCREATED_ON_ATTACH_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3003"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sLAST_EDITED_ON_ATTACH_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sLAST_EDITED_ON_ATTACH_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3032"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sEND_OF_LIFE_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sEND_OF_LIFE_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3013"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sEND_OF_LIFE_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sEND_OF_LIFE_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3014"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sOBSOLETE_ON_FROM.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sOBSOLETE_ON_FROM);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3035"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (sOBSOLETE_ON_TO.Length > 0)
                        {
                            DateTime date;
                            date = Convert.ToDateTime(sOBSOLETE_ON_TO);
                            if (date.Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3036"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // DISTINCT matters because several joins, such as parts, correspondence
                        // details and the STRUC subquery, can repeat one attachment link. The
                        // selected columns identify a row by document, revision and DOC_ID_ASSO.
                        sSQLQuery1 = " SELECT DISTINCT ";

                        sSQLQuery2 = " DOC_INFO.IDOC_ID,0 as ICHK, DOC_INFO.REV_NO_VALUE, ";
                        sSQLQuery2 = sSQLQuery2 + " DOC_INFO.DOC_NO,DOC_INFO.DOC_DESCRIPTION,ORDER_MASTER.ORDER_NO,DOC_INFO.DOC_STATUS, ";
                        // The displayed revision is the user revision when it is non-empty,
                        // otherwise the internal revision, uppercased in both cases.
                        sSQLQuery2 = sSQLQuery2 + " UPPER(CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE ,'') ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN '' THEN DOC_INFO.REV_NO_VALUE ";
                        sSQLQuery2 = sSQLQuery2 + " ELSE DOC_INFO.USER_REV_NO_VALUE END ) AS USER_REV_NO_VALUE, ";
                        // Turns the numeric association type into a label: 0 Markups, 1 Comments,
                        // 4 Specter, 10 Squad Check, 11 Client Comments, 6 Attachments. There is
                        // no ELSE, so any other code, such as 13 from the default IN list, shows
                        // as NULL.
                        sSQLQuery2 = sSQLQuery2 + " (CASE\tDOC_INFO_ASSO.ASSOCIATION_TYPE ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 0 THEN 'Markups' ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 1 THEN 'Comments' ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 4 THEN 'Specter' ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 10 THEN 'Squad Check' ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 11 THEN 'Client Comments' ";
                        sSQLQuery2 = sSQLQuery2 + " WHEN 6 THEN 'Attachments' END) AS ASSOCIATION_TYPE, ";
                        sSQLQuery2 = sSQLQuery2 + " DOC_INFO_ASSO.ASSOC_PURPOSE,";
                        sSQLQuery2 = sSQLQuery2 + " DOC_INFO_ASSO.DOC_ID_ASSO,DOC_INFO_ASSO.LINK_OBJECT_ID,DOC_INFO_ASSO.ASSO_INT_REV_NO,";
                        sSQLQuery2 = sSQLQuery2 + " FILE_INDEX.ORIGINAL_F_NAME,DOC_INFO_ASSO.DESCRIPTION ";
                        // These columns use the TD and TM aliases joined only when a transmittal
                        // number was given. They must be added under the same condition as the
                        // join at the end of the FROM text.
                        if (sTransmittalNo.Length > 0)
                        {
                            sSQLQuery2 = sSQLQuery2 + " ,TD.TRANS_ID AS TRANSMITTAL_ID,TM.TRANS_REF_NO AS TRANSMITTAL_REF_NO ";
                        }

                        string sViewFieldNames = string.Empty;
                        // Extra view columns are used only in the advanced views and only in the
                        // result query. The count query's column list stays fixed, which does not
                        // affect its count.
                        if ((MiCorrentView == SearchView.Advanced || MiCorrentView == SearchView.AdvancedResource) && msSQLViewFieldNames.Trim().Length > 0)
                            sViewFieldNames = sViewFieldNames + "," + msSQLViewFieldNames;


                        // The FROM text is built in pieces. The RIGHT OUTER JOIN to DOC_INFO
                        // opened further down is closed by the "ON ORDER_MASTER.ORDER_ID =
                        // DOC_INFO.ORDER_ID" piece, so documents without an order still appear.
                        // Reordering these pieces breaks that nesting.
                        sSQLQuery3 = "  FROM ORDER_TYPE  ";
                        sSQLQuery3 = sSQLQuery3 + "RIGHT OUTER JOIN ORDER_MASTER ON ORDER_TYPE.ORDER_ID = ORDER_MASTER.ORDER_ID ";
                        CSecurity SecurityFunctions = new CSecurity(ref oTools);
                        string sProjectViewResourcesSQL = string.Empty;
                        string sProjectViewDocumentsSQL = string.Empty;
                        // With project security on, the ORDER_RESOURCES join is added and
                        // CSecurity supplies two SQL parts. The resources part is added here to
                        // the joins, and the documents part goes into the OR list of the security
                        // WHERE below. The login name is passed so the generated text targets the
                        // current user.
                        if (oTools.ProjectSecurity == 1)
                        {
                            SecurityFunctions.ProjectViewResourcesSecurity(ref sProjectViewResourcesSQL, ref sProjectViewDocumentsSQL, "RIGHT OUTER JOIN", oTools.LoginName.ToString(), "ORDER_MASTER");
                            sSQLQuery3 = sSQLQuery3 + " RIGHT OUTER JOIN ORDER_RESOURCES ON ORDER_RESOURCES.ORDER_ID=ORDER_MASTER.ORDER_ID ";
                            sSQLQuery3 = sSQLQuery3 + sProjectViewResourcesSQL;
                        }

                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN ";
                        sSQLQuery3 = sSQLQuery3 + "ORDER_TYPE_MSTR ON ORDER_TYPE.ORDER_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID ";
                        sSQLQuery3 = sSQLQuery3 + "INNER JOIN CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE RIGHT OUTER JOIN ";
                        sSQLQuery3 = sSQLQuery3 + "DOC_INFO ";
                        // Every result row is one DOC_INFO_ASSO link tied to the document's
                        // current INT_REV_NO, and FILE_INDEX is joined on the link's FILE_ID.
                        // FILE_INDEX filters such as DOC_TYPE, ORIGINAL_F_NAME and COUT_BY
                        // therefore test the attached file, not the parent document's own file.
                        sSQLQuery3 = sSQLQuery3 + "INNER JOIN DOC_INFO_ASSO ON DOC_INFO.IDOC_ID = DOC_INFO_ASSO.LINK_OBJECT_ID AND  DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO =  DOC_INFO.INT_REV_NO  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID=DOC_INFO_ASSO.FILE_ID LEFT OUTER JOIN ";
                        sSQLQuery3 = sSQLQuery3 + "DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY LEFT OUTER JOIN ";
                        sSQLQuery3 = sSQLQuery3 + "GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN ";
                        sSQLQuery3 = sSQLQuery3 + "DOC_ORG_MSTR ON DP_LEVEL_DOC.DOC_ORIGIN_CODE = DOC_ORG_MSTR.ID LEFT JOIN ";
                        // The trailing ON here closes the RIGHT OUTER JOIN to DOC_INFO opened two
                        // lines up, after the inner joins written between them.
                        sSQLQuery3 = sSQLQuery3 + "DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE ON ";
                        sSQLQuery3 = sSQLQuery3 + "ORDER_MASTER.ORDER_ID = DOC_INFO.ORDER_ID ";
                        // The correspondence joins are LEFT joins, so non-correspondence documents
                        // stay in the result. Any mail or reply clause in sMore then removes them,
                        // because their NULL columns fail the comparison.
                        sSQLQuery3 = sSQLQuery3 + " LEFT OUTER JOIN DOC_CORRESPONDENCE ON ";
                        sSQLQuery3 = sSQLQuery3 + "DOC_INFO.IDOC_ID=DOC_CORRESPONDENCE.IDOC_ID ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID=DOC_CORRESPONDENCE.CORR_ID ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN USER_MSTR UREPLY_RECEIVED ON UREPLY_RECEIVED.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY ";
                        // The PD and PM aliases exist only for the part number filter; a document
                        // with several parts yields several rows, which DISTINCT collapses.
                        sSQLQuery3 = sSQLQuery3 + "LEFT JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DOC_INFO.IDOC_ID ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT JOIN PART_MASTER PM ON PM.PART_ID = PD.PART_ID ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT JOIN LIFECYCLE_STATUS_MASTER LCS on LCS.STATUS_CODE=DOC_INFO.LCS_CODE ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN APPROV_STAT_MSTR ON APPROV_STAT_MSTR.APP_STAT_CODE =DOC_INFO.APP_STAT_CODE ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON DOC_INFO.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID= DOC_INFO.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE ";
                        // DRD and DXREF are grouped counts joined per document and per revision.
                        // They do not filter rows but let those counts be read in the result.
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID ";
                        sSQLQuery3 = sSQLQuery3 + "LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,INT_REV_NO from DOC_INFO_LINKS  GROUP BY IDOC_ID,INT_REV_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID  AND DXREF.INT_REV_NO =DOC_INFO.INT_REV_NO ";
                        // STRUC maps each document to the system group of its WBS task. The
                        // unqualified GROUP_CODE in the system code filter resolves to this
                        // subquery.
                        sSQLQuery3 = sSQLQuery3 + " LEFT JOIN (SELECT DISTINCT WBS_OBJECTS.OBJECT_ID, ORDER_SYSTEM.SYSTEM_CODE ,PART_GROUP_MSTR.GROUP_CODE, PART_GROUP_MSTR.GROUP_DESC ";
                        sSQLQuery3 = sSQLQuery3 + " FROM WBS_OBJECTS INNER JOIN WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID ";
                        sSQLQuery3 = sSQLQuery3 + " INNER JOIN ORDER_SYSTEM ON WBS_DETAILS.SYSTEM_ID = ORDER_SYSTEM.ORD_SYS_ID";
                        sSQLQuery3 = sSQLQuery3 + " INNER JOIN PART_GROUP_MSTR on  PART_GROUP_MSTR.GROUP_CODE =ORDER_SYSTEM.SYSTEM_CODE ";
                        sSQLQuery3 = sSQLQuery3 + " WHERE ";
                        sSQLQuery3 = sSQLQuery3 + " WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0  ";
                        sSQLQuery3 = sSQLQuery3 + " AND WBS_DETAILS.SYSTEM_ID IS NOT NULL) STRUC ON STRUC.OBJECT_ID = DOC_INFO.IDOC_ID";







                        #region Personal Smart Folder

                        // The smart-folder restriction is built only when a folder name is
                        // present. It wraps a second document search into a derived table PF and
                        // inner-joins it, so only documents in that derived list survive.
                        if (sDocPersonalFolder.Length > 0)
                        {

                            string sPersonalFolderSQl = string.Empty;
                            // The rule text decides which workflow joins the PF subquery needs.
                            // Each alias (WRRH, WRRH1, WRRH2, WFTS) is joined only when the rules
                            // mention it, because an unreferenced join would only multiply rows.
                            if (sWFRulesHistoryRules.Trim().Length > 0)
                            {
                                if (sWFRulesHistoryRules.Contains("WRRH.SENT_TO"))
                                {
                                    // Each string.Format passes the current sPersonalFolderSQl as
                                    // {0}, so the joins accumulate in order. {1} is the fixed
                                    // object type DOC.
                                    sPersonalFolderSQl = string.Format(" {0} LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0\r\n                                                                                LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE = N'{1}'", sPersonalFolderSQl, "DOC");
                                }
                                if (sWFRulesHistoryRules.Contains("WRRH1.SENT_BY"))
                                {
                                    sPersonalFolderSQl = string.Format(" {0} LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DOC_INFO.IDOC_ID \r\n                                                                LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID AND WR1.OBJECT_TYPE = N'{1}'", sPersonalFolderSQl, "DOC");
                                }
                                if (sWFRulesHistoryRules.Contains("WRRH2.REQUEST"))
                                {
                                    sPersonalFolderSQl = string.Format(" {0} LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=DOC_INFO.IDOC_ID \r\n                                                                LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID AND WR2.OBJECT_TYPE = N'{1}'", sPersonalFolderSQl, "DOC");
                                }
                                // WFTS needs WR and WRRH, so they are added here unless text
                                // containing "WF_RUN WR" and "WF_RUN_ROUTING_HISTORY WRRH" is
                                // already present.
                                if (sWFRulesHistoryRules.Contains("WFTS.STAGE_NAME"))
                                {

                                    if (!sPersonalFolderSQl.Contains("WF_RUN WR"))
                                    {
                                        sPersonalFolderSQl += @" LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0";
                                    }
                                    if (!sPersonalFolderSQl.Contains("WF_RUN_ROUTING_HISTORY WRRH"))
                                    {
                                        sPersonalFolderSQl += @" LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE =  N'DOC'";
                                    }
                                    sPersonalFolderSQl += @" LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                                }

                                // Rules that mention CUSTOM_OBJECT_CHAR_DETAILS get a join to
                                // CUSTOM_DOC_CHAR_DETAILS for object type 0 at the document's
                                // current revision.
                                if (sWFRulesHistoryRules.Contains("CUSTOM_OBJECT_CHAR_DETAILS"))
                                {
                                    if (!sPersonalFolderSQl.Contains("CUSTOM_OBJECT_CHAR_DETAILS"))
                                    {
                                        sPersonalFolderSQl = sPersonalFolderSQl + " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID \r\n                                                                         AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE=" + 0 +
                                                                                " AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";


                                    }
                                }
                            }
                            // Opens the PF derived table but leaves it unclosed. Its WHERE and the
                            // closing ")PF on PF.OBJECT_ID=DOC_INFO.IDOC_ID" are added below,
                            // after the rule joins. The OUTER APPLY picks the newest transmittal
                            // per revision through TOP 1 with CREATED_ON DESC. EPS matches folder
                            // membership on either the document or its attachment's DOC_ID_ASSO.
                            sSQLQuery3 = string.Format(" {0} INNER JOIN \r\n                                             (SELECT Distinct DOC_INFO.IDOC_ID OBJECT_ID  FROM DOC_INFO LEFT JOIN ORDER_MASTER OM ON DOC_INFO.ORDER_ID=OM.ORDER_ID \r\n                                              OUTER APPLY \r\n                                              (SELECT TOP 1 TM.TRANS_REF_NO AS TRANS_REF_NO_CT, CONVERT(DATETIME,CONVERT(VARCHAR,TM.CREATED_ON,106))  AS CREATED_ON_CT,\r\n                                              CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) AS RELEASED_ON_CT, TM.TRANS_TYPE_CODE AS TRANS_TYPE_CODE_CT  \r\n                                              FROM TRANS_DOC_DET TDD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID  WHERE TDD.IDOC_ID = DOC_INFO.IDOC_ID  \r\n                                              AND TDD.INT_REV_NO = DOC_INFO.INT_REV_NO ORDER BY TM.CREATED_ON DESC ) AS TRANSMITTAL_DETIALS \r\n                                              LEFT JOIN GENEALOGY G ON DOC_INFO.GENO_KEY=G.GENO_KEY  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  \r\n                                              LEFT JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID \r\n                                              LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE \r\n                                              LEFT OUTER JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE \r\n                                              LEFT OUTER JOIN DOC_CORRESPONDENCE ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID \r\n                                              LEFT OUTER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY \r\n                                              LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=OM.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE \r\n                                              LEFT OUTER JOIN ORDER_APP_STATUS_CODES ON  DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE and DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID \r\n                                              LEFT OUTER JOIN  DP_LEVEL_DOC_APPR_MAP DM ON DOC_INFO.GENO_KEY = DM.GENO_KEY and DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE \r\n                                              LEFT OUTER JOIN DOC_SIZE_MSTR ON SHT_SIZE=DOC_INFO.SHEET_SIZE  \r\n                                              LEFT OUTER JOIN APPROV_STAT_MSTR ON DOC_INFO.APP_STAT_CODE=APPROV_STAT_MSTR.APP_STAT_CODE  \r\n                                              LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID \r\n                                              LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,INT_REV_NO from DOC_INFO_LINKS  GROUP BY IDOC_ID,INT_REV_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID  AND DXREF.INT_REV_NO =DOC_INFO.INT_REV_NO   \r\n                                              LEFT  JOIN (SELECT  OBJECT_ID ,ORDER_SYSTEM.SYSTEM_CODE,PART_GROUP_MSTR.GROUP_CODE,PART_GROUP_MSTR.GROUP_DESC  DESCRIPTION FROM   WBS_OBJECTS \r\n                                              INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID  \r\n                                              INNER JOIN ORDER_SYSTEM  ON WBS_DETAILS.SYSTEM_ID =  ORDER_SYSTEM.ORD_SYS_ID  \r\n                                              INNER JOIN PART_GROUP_MSTR on PART_GROUP_MSTR.GROUP_CODE = ORDER_SYSTEM.SYSTEM_CODE  WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 AND WBS_DETAILS.SYSTEM_ID IS NOT NULL  ) AS TEMP_TABLE ON TEMP_TABLE.OBJECT_ID=DOC_INFO.IDOC_ID   \r\n                                              LEFT JOIN DOC_INFO_ASSO DIA ON DIA.LINK_OBJECT_ID = DOC_INFO.IDOC_ID  \r\n                                              LEFT JOIN EXPLORER_PF_SEND_TO EPS ON EPS.FOLDER_ID IN ({1}) AND EPS.FOLDER_TYPE= 0 AND (EPS.OBJECT_ID=  DOC_INFO.IDOC_ID OR EPS.OBJECT_ID = DIA.DOC_ID_ASSO )\r\n                                              LEFT JOIN DOC_INFO DI2 ON DI2.IDOC_ID = DIA.LINK_OBJECT_ID ", sSQLQuery3, sPersonalFolderId);
                            // The rule joins must be appended here, between opening the PF
                            // subquery and its WHERE, because the rule conditions in
                            // sWFRulesHistoryRules use their aliases.
                            if (sPersonalFolderSQl.Trim().Length > 0)
                            {
                                sSQLQuery3 += sPersonalFolderSQl;
                            }


                            // When the attachment type is ClientComment or 10, the PF WHERE omits
                            // the FILE_INDEX.DOC_TYPE exclusions for 3 and 5. Both forms append
                            // sWFRulesHistoryRules, so that text must begin with a connector such
                            // as AND or be empty.
                            if (sPersonalFolderId.Length > 0 && (iAttachmentType == (int)Shared.Enumerators.Document.AssociationType.ClientComment || iAttachmentType == 10))
                            {
                                sSQLQuery3 = sSQLQuery3 + " WHERE DOC_INFO.IS_DEPENDENT=0  " + sWFRulesHistoryRules + " )PF on PF.OBJECT_ID=DOC_INFO.IDOC_ID ";

                            }
                            else
                            {
                                sSQLQuery3 = sSQLQuery3 + "  WHERE FILE_INDEX.DOC_TYPE <> 3 and FILE_INDEX.DOC_TYPE <> 5 AND DOC_INFO.IS_DEPENDENT=0  " + sWFRulesHistoryRules + " )PF on PF.OBJECT_ID=DOC_INFO.IDOC_ID ";
                            }


                        }
                        #endregion

                        // Joins TD and TM, the aliases used by the transmittal columns and by the
                        // TRANS_REF_NO equality. A document on several transmittals repeats here,
                        // but the equality keeps only the matching transmittal.
                        if (sTransmittalNo.Length > 0)
                        {
                            sSQLQuery3 += @" LEFT JOIN TRANS_DOC_DET TD ON TD.IDOC_ID = DOC_INFO.IDOC_ID LEFT JOIN TRANSMITTAL_MST TM ON TD.TRANS_ID = TM.TRANS_ID ";
                        }

                        // Both queries share the same column list and FROM text. Only the result
                        // query gets sLim and the view fields, so everything appended to both from
                        // here on must keep the two WHERE texts identical.
                        sSQLQuery[0] = sSQLQuery1 + sLim + sSQLQuery2 + sViewFieldNames + sSQLQuery3;
                        sSQLQuery[1] = "  SELECT DISTINCT " + sSQLQuery2 + sSQLQuery3;
                        //Area code
                        if (!sAreaCode.Trim().Equals(""))
                        {
                            string sAreaCodeJoin = string.Empty;
                            // The area code filter is an INNER JOIN to documents whose WBS task
                            // has an area code starting with the value. Oracle uppercases the
                            // column; SQL Server compares it as stored.
                            if (IsOracle())
                            {
                                sAreaCodeJoin = " INNER JOIN ( SELECT  OBJECT_ID FROM WBS_OBJECTS INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID   " +
                                         "INNER JOIN ORDER_AREA ON WBS_DETAILS.AREACODE_ID =  ORDER_AREA.ORD_AREA_ID WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND " +
                                         "WBS_OBJECTS.LINK_TYPE =0  AND UPPER(ORDER_AREA.AREA_CODE) LIKE  N'" + oTools.CompileSQL(sAreaCode) + "%' )  AREA_CODES ON AREA_CODES.OBJECT_ID = DOC_INFO.IDOC_ID ";
                            }
                            else
                            {
                                sAreaCodeJoin = " INNER JOIN ( SELECT  OBJECT_ID FROM WBS_OBJECTS INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID   " +
                                          "INNER JOIN ORDER_AREA ON WBS_DETAILS.AREACODE_ID =  ORDER_AREA.ORD_AREA_ID WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND " +
                                          "WBS_OBJECTS.LINK_TYPE =0  AND ORDER_AREA.AREA_CODE LIKE  N'" + oTools.CompileSQL(sAreaCode) + "%' )  AREA_CODES ON AREA_CODES.OBJECT_ID = DOC_INFO.IDOC_ID ";
                            }
                            // The join is added to both queries so the count matches the results.
                            if (sAreaCodeJoin != "") { sSQLQuery[0] += sAreaCodeJoin; sSQLQuery[1] += sAreaCodeJoin; }
                        }

                        // The advanced views add their own joins and comparison text. The other
                        // views add sCustomData instead. In both cases this text comes before
                        // WHERE.
                        if (MiCorrentView == SearchView.Advanced || MiCorrentView == SearchView.AdvancedResource)
                        {
                            sSQLQuery[0] = sSQLQuery[0] + msSQLViewJoins + " " + sAdvSearchCompark + " ";
                            sSQLQuery[1] = sSQLQuery[1] + msSQLViewJoins + " " + sAdvSearchCompark + " ";
                        }
                        else
                        {
                            sSQLQuery[0] = sSQLQuery[0] + sCustomData;
                            sSQLQuery[1] = sSQLQuery[1] + sCustomData;
                        }

                        // By default the attached file's DOC_TYPE 3 is excluded. Association type
                        // 10, or attachment type 10, switches to DOC_TYPE = 3 only.
                        if (iAssociationType != 10)
                        {
                            if (iAttachmentType != 10)
                            {
                                sDocTypeFilter = " (FILE_INDEX.DOC_TYPE <>3  )";
                            }
                            else if (iAttachmentType == 10)
                            {
                                sDocTypeFilter = " (FILE_INDEX.DOC_TYPE = 3  )";
                            }
                        }
                        else
                        {
                            sDocTypeFilter = " (FILE_INDEX.DOC_TYPE = 3  )";
                        }


                        // With project security on and project-independent documents hidden, rows
                        // must belong to a project resourced to the current login, be created by
                        // that login, or pass CSecurity's extra documents SQL. The second form
                        // also admits documents whose ORDER_ID is null or not positive.
                        if (oTools.ProjectSecurity == 1)
                        {
                            if (oTools.ProjectSecurity == 1 && !(oTools.ShowProjIndependentDocs == 1))
                            {
                                sSQLQuery[0] = sSQLQuery[0] + " WHERE (ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.LoginName + "' OR DOC_INFO.CREATED_BY= N'" + oTools.LoginName + "'" + sProjectViewDocumentsSQL + " )  AND  " + sDocTypeFilter;
                                sSQLQuery[1] = sSQLQuery[1] + " WHERE (ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.LoginName + "' OR DOC_INFO.CREATED_BY= N'" + oTools.LoginName + "'" + sProjectViewDocumentsSQL + " )  AND  " + sDocTypeFilter;
                            }
                            if (oTools.ProjectSecurity == 1 && oTools.ShowProjIndependentDocs == 1)
                            {
                                // The OR is placed outside the first AND, so
                                // ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 admits project-independent
                                // documents even when sDocTypeFilter would exclude them. Example:
                                // a document with null ORDER_ID becomes -2 and passes.
                                sSQLQuery[0] = sSQLQuery[0] + " WHERE ((ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.LoginName + "' OR DOC_INFO.CREATED_BY= N'" + oTools.LoginName + "'" + sProjectViewDocumentsSQL + " )  AND  " + sDocTypeFilter + "  OR ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 )";
                                sSQLQuery[1] = sSQLQuery[1] + " WHERE ((ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.LoginName + "' OR DOC_INFO.CREATED_BY= N'" + oTools.LoginName + "'" + sProjectViewDocumentsSQL + " )  AND  " + sDocTypeFilter + "  OR ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 )";
                            }
                        }
                        else
                        {
                            // Without project security, the type filter is the only WHERE
                            // condition before the sMore fragments.
                            sSQLQuery[0] = sSQLQuery[0] + " WHERE  " + sDocTypeFilter;
                            sSQLQuery[1] = sSQLQuery[1] + " WHERE  " + sDocTypeFilter;
                        }
                        // When called to add a document, only the result query is narrowed to
                        // DOC_TYPE 2, optionally to the exact project and, with a task, to
                        // correspondence details linked to that task. The count query is not
                        // narrowed.
                        if (iCallForAddDocument == 1)
                        {
                            if (iProjectId == 0)
                            {
                                sSQLQuery[0] = sSQLQuery[0] + sCustomData + " AND  FILE_INDEX.DOC_TYPE = 2";
                            }
                            else
                            {
                                if (iTaskID == 0)
                                {
                                    if (sOrderNumber != string.Empty)
                                    {
                                        sSQLQuery[0] = sSQLQuery[0] + sCustomData + " AND  FILE_INDEX.DOC_TYPE = 2 And ORDER_MASTER.ORDER_NO = N'" + oTools.CompileSQL(sOrderNumber) + "'";
                                    }
                                    else
                                    {
                                        sSQLQuery[0] = sSQLQuery[0] + sCustomData + " AND  FILE_INDEX.DOC_TYPE = 2";
                                    }
                                }
                                else
                                {
                                    sSQLQuery[0] = sSQLQuery[0] + sCustomData + " AND  FILE_INDEX.DOC_TYPE = 2 And ORDER_MASTER.ORDER_NO = N'" + oTools.CompileSQL(sOrderNumber) + "'AND DOC_CORRESPONDENCE_DET.OBJECT_ID=" + iTaskID.ToString() + "AND DOC_CORRESPONDENCE_DET.OBJECT_TYPE=" + 1 + " ";
                                }
                            }
                        }
                        //Doc No
                        if (!sDocNo.Trim().Equals(""))
                        {
                            // A document number becomes a prefix LIKE. Example: "AB" gives "And
                            // DOC_INFO.DOC_NO like N'AB%'". Oracle uppercases both sides so case
                            // is ignored; SQL Server compares as the database collation does.
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocNo).ToUpper()) + "%' ";
                            else sMore = sMore + "And DOC_INFO.DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocNo)) + "%' ";

                        }
                        //Revision no
                        if (!sRevNo.Trim().Equals(""))
                        {
                            // The internal revision uses equality, not LIKE, so "A" does not match
                            // "AB".
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.REV_NO_VALUE) =  N'" + oTools.CompileSQL(sRevNo).ToUpper() + "' ";
                            else sMore = sMore + "And DOC_INFO.REV_NO_VALUE =  N'" + oTools.CompileSQL(sRevNo) + "' ";

                        }
                        // Description
                        if (!sDescription.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.DOC_DESCRIPTION) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDescription).ToUpper()) + "%' ";
                            else sMore = sMore + "And DOC_INFO.DOC_DESCRIPTION like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDescription)) + "%' ";
                        }
                        // Genelogy
                        if (!sGino.Trim().Equals(""))
                        {
                            // Selecting an exact genealogy node (iSelectedIndex 1 with a known
                            // iGeno) filters by key. Otherwise, with no sGenealogyString,
                            // documents under any genealogy string starting with the text are
                            // kept, and with a string, iDocGen is used.
                            if (iSelectedIndex == 1 && iGeno != -1)
                            {
                                if (IsOracle()) sMore = sMore + "And UPPER(GENEALOGY.GENO_KEY) =  N'" + iGeno.ToString() + "' ";
                                else sMore = sMore + "And GENEALOGY.GENO_KEY = " + iGeno.ToString() + " ";
                            }
                            else
                            {
                                if (sGenealogyString.Trim().Equals(""))
                                {
                                    if (IsOracle()) sMore = sMore + "AND DOC_INFO.GENO_KEY IN  (SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING LIKE  N'" + oTools.CompileSQL(sGino.Trim()) + "%')";
                                    else sMore = sMore + "AND DOC_INFO.GENO_KEY IN  (SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING LIKE  N'" + oTools.HandleWildCharsInWhereClause(oTools.CompileSQL(sGino.Trim())) + "%')";
                                }
                                else
                                {
                                    sMore = sMore + "And GENEALOGY.GENO_KEY = " + iDocGen.ToString() + " ";
                                }
                            }

                        }
                        //Status
                        if (!sStatus.Trim().Equals(""))
                        {
                            // The lifecycle status label prefers the project-specific ORDER_LCS
                            // description and falls back to the global LCS one, so the filter
                            // matches what the user sees for that project.
                            if (IsOracle()) sMore = sMore + "And UPPER(CASE WHEN ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END) like  N'" + oTools.CompileSQL(sStatus).ToUpper() + "%' ";
                            else
                            {
                                sMore = sMore + "And CASE WHEN ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END like  N'" + oTools.CompileSQL(sStatus) + "%' ";
                            }
                        }

                        //Doc Origin
                        if (!sDocOrigin.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_ORG_MSTR.CODE) like  N'" + oTools.CompileSQL(sDocOrigin).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_ORG_MSTR.CODE like  N'" + oTools.CompileSQL(sDocOrigin) + "%' ";

                        }

                        // Codes 0, 1 and 3 add an equality on DOC_STATUS, 4 adds the same
                        // equality, and 5 adds none. Example: Released sets iLast 3 and gives "And
                        // DOC_INFO.DOC_STATUS = 3 ".
                        if (iLast != 4 && iLast != 5)
                        {
                            //To Add Document Statatus(Relesed,WIP.........etc... )
                            sMore = sMore + "And DOC_INFO.DOC_STATUS = " + iLast.ToString() + " ";
                        }
                        else if (iLast == 4)
                        {
                            sMore = sMore + "And DOC_INFO.DOC_STATUS = " + iLast.ToString();

                        }

                        //file type
                        if (!sFileType.Trim().Equals(""))
                        {
                            // This file type filter tests FILE_INDEX, which is joined on the
                            // attachment's FILE_ID, so it matches attachment files by type.
                            if (IsOracle()) sMore = sMore + "And UPPER(FILE_INDEX.FILE_TYPE) like  N'" + oTools.CompileSQL(sFileType).ToUpper() + "%' ";
                            else sMore = sMore + "And FILE_INDEX.FILE_TYPE like  N'" + oTools.CompileSQL(sFileType) + "%' ";

                        }

                        //file Composition
                        if (iFileCompoistion == 1)
                        {
                            // Only iFileCompoistion 1 adds a clause. The value 0 from an unset or
                            // unparsable entry searches regardless of composition.
                            if (IsOracle()) sMore = sMore + "AND UPPER(DOC_INFO.FILE_COMPOSITION) = " + iFileCompoistion.ToString();
                            else sMore = sMore + "AND DOC_INFO.FILE_COMPOSITION = " + iFileCompoistion.ToString();
                        }

                        //Org File Name
                        if (!sOrgFileName.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(FILE_INDEX.ORIGINAL_F_NAME) like  N'" + oTools.CompileSQL(sOrgFileName).ToUpper() + "%' ";
                            else sMore = sMore + "And FILE_INDEX.ORIGINAL_F_NAME like  N'" + oTools.CompileSQL(sOrgFileName) + "%' ";

                        }
                        // SHT_SIZE
                        if (!sSHT_SIZE.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_SIZE_MSTR.SHT_DESC) like  N'" + oTools.CompileSQL(sSHT_SIZE).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_SIZE_MSTR.SHT_DESC like  N'" + oTools.CompileSQL(sSHT_SIZE) + "%' ";

                        }
                        // SHT_NO
                        if (!sSHT_NO.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.SHEET_NO) like  N'" + oTools.CompileSQL(sSHT_NO).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.SHEET_NO like  N'" + oTools.CompileSQL(sSHT_NO) + "%' ";
                        }

                        // The literal None, in any case, selects documents with no project
                        // (ORDER_ID <= 0). A project passed in through sOrderNumber_Supplied
                        // forces an exact match. Otherwise a prefix LIKE is used, and on SQL
                        // Server any "[" becomes "%", so "P[1" searches "P%1%".
                        if (!sOrderNumber.Trim().Equals(""))
                        {
                            if (sOrderNumber.ToUpper() == "None".Trim().ToUpper())
                            {
                                sMore += "And DOC_INFO.ORDER_ID <= 0 ";
                            }
                            else
                            {
                                if (sOrderNumber_Supplied.Trim().Equals(""))
                                {
                                    if (IsOracle()) sMore = sMore + "And UPPER(ORDER_MASTER.ORDER_NO) like  N'" + oTools.CompileSQL(sOrderNumber).ToUpper() + "%' ";
                                    else sMore = sMore + "And ORDER_MASTER.ORDER_NO like  N'" + oTools.CompileSQL(sOrderNumber.Replace("[", "%")) + "%' ";
                                }
                                else
                                {
                                    sMore = sMore + "And ORDER_MASTER.ORDER_NO =  N'" + oTools.CompileSQL(sOrderNumber_Supplied) + "' ";
                                }
                            }
                        }
                        // Project type
                        if (!sOrderType.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(ORDER_TYPE_MSTR.ORDER_TYPE_DESC) like  N'" + oTools.CompileSQL(sOrderType).ToUpper() + "%' ";
                            else sMore = sMore + "And ORDER_TYPE_MSTR.ORDER_TYPE_DESC like  N'" + oTools.CompileSQL(sOrderType) + "%' ";

                        }

                        // Customer Code
                        if (!sCustomerCode.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(CUSTOMER_MSTR.CUSTOMER_CODE) like  N'" + oTools.CompileSQL(sCustomerCode).ToUpper() + "%' ";
                            else sMore = sMore + "And CUSTOMER_MSTR.CUSTOMER_CODE like  N'" + oTools.CompileSQL(sCustomerCode) + "%' ";

                        }
                        // Customer Name
                        if (!sCustomerName.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(CUSTOMER_MSTR.NAME) like  N'" + oTools.CompileSQL(sCustomerName).ToUpper() + "%' ";
                            else sMore = sMore + "And CUSTOMER_MSTR.NAME like  N'" + oTools.CompileSQL(sCustomerName) + "%' ";

                        }
                        // COUT_BY
                        if (!sCOUT_BY.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(FILE_INDEX.COUT_BY) like  N'" + oTools.CompileSQL(sCOUT_BY).ToUpper() + "%' ";
                            else sMore = sMore + "And FILE_INDEX.COUT_BY like  N'" + oTools.CompileSQL(sCOUT_BY) + "%' ";
                        }

                        // COUT_START
                        // COUT_END
                        if (!sCOUT_START.Trim().Equals("") || !sCOUT_END.Trim().Equals(""))
                        {
                            // Each date range builds one of three forms: FROM only gives >=, TO
                            // only gives <=, and both give an inclusive BETWEEN. The bounds are
                            // the preformatted strings inside N'...', so the database converts
                            // them to dates.
                            if (!sCOUT_START.Trim().Equals("") && sCOUT_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And FILE_INDEX.COUT_ON >=  N'" + sCOUT_START + "' ";
                            }
                            else if (sCOUT_START.Trim().Equals("") && !sCOUT_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And FILE_INDEX.COUT_ON <=  N'" + sCOUT_END + "' ";
                            }
                            else if (!sCOUT_START.Trim().Equals("") && !sCOUT_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And FILE_INDEX.COUT_ON between  N'" + sCOUT_START + "' and  N'" + sCOUT_END + "' ";
                            }

                        }

                        // COUT_MCID
                        if (!sCOUT_MCID.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(FILE_INDEX.COUT_MCID) like  N'" + oTools.CompileSQL(sCOUT_MCID).ToUpper() + "%' ";
                            else sMore = sMore + "And FILE_INDEX.COUT_MCID like  N'" + oTools.CompileSQL(sCOUT_MCID) + "%' ";
                        }
                        // LASTEDITEDBY
                        if (!sLASTEDITEDBY.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.LAST_EDITED_BY) like  N'" + oTools.CompileSQL(sLASTEDITEDBY).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.LAST_EDITED_BY like  N'" + oTools.CompileSQL(sLASTEDITEDBY) + "%' ";

                        }
                        // LASTEDITEDON_START
                        // LASTEDITEDON_END
                        if (!sLASTEDITEDON_START.Trim().Equals("") || !sLASTEDITEDON_END.Trim().Equals(""))
                        {
                            if (!sLASTEDITEDON_START.Trim().Equals("") && sLASTEDITEDON_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.LAST_EDITED_ON >=  N'" + sLASTEDITEDON_START + "' ";
                            }
                            else if (sLASTEDITEDON_START.Trim().Equals("") && !sLASTEDITEDON_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.LAST_EDITED_ON <=  N'" + sLASTEDITEDON_END + "' ";
                            }
                            else if (!sLASTEDITEDON_START.Trim().Equals("") && !sLASTEDITEDON_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.LAST_EDITED_ON between  N'" + sLASTEDITEDON_START + "' and  N'" + sLASTEDITEDON_END + "' ";
                            }

                        }
                        // GROUP_CODE is not qualified; it resolves to the STRUC subquery's column.
                        if (!sSystemCode.Trim().Equals(""))
                        {
                            sMore = sMore + " AND GROUP_CODE like  N'" + oTools.CompileSQL(sSystemCode) + "%'";
                        }
                        //sReleasedBy
                        if (!sReleasedBy.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.RELEASED_BY) like  N'" + oTools.CompileSQL(sReleasedBy).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.RELEASED_BY like  N'" + oTools.CompileSQL(sReleasedBy) + "%' ";

                        }
                        // sReleasedOn_START
                        // sReleasedOn_END
                        if (!sReleasedOn_START.Trim().Equals("") || !sReleasedOn_END.Trim().Equals(""))
                        {
                            if (!sReleasedOn_START.Trim().Equals("") && sReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.APPROVED_ON >=  N'" + sReleasedOn_START + "' ";
                            }
                            else if (sReleasedOn_START.Trim().Equals("") && !sReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.APPROVED_ON <=  N'" + sReleasedOn_END + "' ";
                            }
                            else if (!sReleasedOn_START.Trim().Equals("") && !sReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.APPROVED_ON between  N'" + sReleasedOn_START + "' and  N'" + sReleasedOn_END + "' ";
                            }

                        }
                        if (!sTRANSMITTALReleasedOn_START.Trim().Equals("") || !sTRANSMITTALReleasedOn_END.Trim().Equals(""))
                        {
                            if (!sTRANSMITTALReleasedOn_START.Trim().Equals("") && sTRANSMITTALReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.RELEASED_ON >=  N'" + sTRANSMITTALReleasedOn_START + "' ";
                            }
                            else if (sTRANSMITTALReleasedOn_START.Trim().Equals("") && !sTRANSMITTALReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.RELEASED_ON <=  N'" + sTRANSMITTALReleasedOn_END + "' ";
                            }
                            else if (!sTRANSMITTALReleasedOn_START.Trim().Equals("") && !sTRANSMITTALReleasedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.RELEASED_ON BETWEEN  N'" + sTRANSMITTALReleasedOn_START + "' AND  N'" + sTRANSMITTALReleasedOn_END + "' ";
                            }

                        }
                        if (!sOBSOLETE_BY.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.OBSOLETE_BY) like  N'" + oTools.CompileSQL(sOBSOLETE_BY).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.OBSOLETE_BY like  N'" + oTools.CompileSQL(sOBSOLETE_BY) + "%' ";
                        }
                        if (!sOBSOLETE_ON_FROM.Trim().Equals("") || !sOBSOLETE_ON_TO.Trim().Equals(""))
                        {
                            if (!sOBSOLETE_ON_FROM.Trim().Equals("") && sOBSOLETE_ON_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.OBSOLETE_ON >=  N'" + sOBSOLETE_ON_FROM + "' ";
                            }
                            else if (sOBSOLETE_ON_FROM.Trim().Equals("") && !sOBSOLETE_ON_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.OBSOLETE_ON <=  N'" + sOBSOLETE_ON_TO + "' ";
                            }
                            else if (!sOBSOLETE_ON_FROM.Trim().Equals("") && !sOBSOLETE_ON_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.OBSOLETE_ON between  N'" + sOBSOLETE_ON_FROM + "' and  N'" + sOBSOLETE_ON_TO + "' ";
                            }

                        }

                        if (!sEND_OF_LIFE_FROM.Trim().Equals("") || !sEND_OF_LIFE_TO.Trim().Equals(""))
                        {
                            if (!sEND_OF_LIFE_FROM.Trim().Equals("") && sEND_OF_LIFE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.END_OF_LIFE >=  N'" + sEND_OF_LIFE_FROM + "' ";
                            }
                            else if (sEND_OF_LIFE_FROM.Trim().Equals("") && !sEND_OF_LIFE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.END_OF_LIFE <=  N'" + sEND_OF_LIFE_TO + "' ";
                            }
                            else if (!sEND_OF_LIFE_FROM.Trim().Equals("") && !sEND_OF_LIFE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.END_OF_LIFE between  N'" + sEND_OF_LIFE_FROM + "' and  N'" + sEND_OF_LIFE_TO + "' ";
                            }

                        }

                        if (!sCreatedBy.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.CREATED_BY) like  N'" + oTools.CompileSQL(sCreatedBy).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.CREATED_BY like  N'" + oTools.CompileSQL(sCreatedBy) + "%' ";

                        }
                        if (!sCreatedOn_START.Trim().Equals("") || !sCreatedOn_END.Trim().Equals(""))
                        {
                            if (!sCreatedOn_START.Trim().Equals("") && sCreatedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.CREATED_ON >=  N'" + sCreatedOn_START + "' ";
                            }
                            else if (sCreatedOn_START.Trim().Equals("") && !sCreatedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.CREATED_ON <=  N'" + sCreatedOn_END + "' ";
                            }
                            else if (!sCreatedOn_START.Trim().Equals("") && !sCreatedOn_END.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_INFO.CREATED_ON between  N'" + sCreatedOn_START + "' and  N'" + sCreatedOn_END + "' ";
                            }

                        }
                        // -1 adds no clause. 0 keeps files with a physical upload (UPLOAD_STATUS
                        // not 0 and not 3). 1 keeps files with UPLOAD_STATUS 0 or 3.
                        if (!(iScope == -1))
                        {
                            if (iScope == 0)
                            {
                                sMore = sMore + "And ((FILE_INDEX.UPLOAD_STATUS <> 0 AND FILE_INDEX.UPLOAD_STATUS<>3)) ";
                            }
                            else if (iScope == 1)
                            {
                                sMore = sMore + "And (FILE_INDEX.UPLOAD_STATUS = 0 OR FILE_INDEX.UPLOAD_STATUS=3) ";

                            }
                        }


                        // Each Yes flag adds the fragment that CreateCriteaForAsciationStatus
                        // returns for its status value. No and unset flags add nothing.
                        if (sCONTAINS_SPECTER.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.IsContainsSpecterDocument);
                        }
                        if (sCONTAINS_ATTACHMENT.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.IsContainsOtherFiles);
                        }
                        if (sCONTAINS_CLIENTCOMMENT.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.IscontainsClientComment);
                        }
                        if (sCONTAINS_MARKUP.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.IsContainsMarkUps);
                        }
                        if (sCONTAINS_COMMENT.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.PartDrawingReference);
                        }
                        if (sCONTAINS_SQUADCHECK.Equals("1"))
                        {
                            sMore += CreateCriteaForAsciationStatus(Shared.Enumerators.Document.AssoicationStatus.ContainsSquadCheck);
                        }
                        //To Select only Main Document
                        if (this.eCorrespondenceDisplayMode != Shared.Enumerators.Document.CorrespondenceDisplayMode.Resources)
                        {
                            sMore += sMore1;
                        }

                        // The reference number is looked up as a parent correspondence by document
                        // number, and only details whose parent is that correspondence and not -1
                        // are kept. If several documents share the number, the scalar subquery
                        // returns more than one row and the database rejects the query.
                        if (!sPARENT_CORR_ID.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID = (SELECT DC.CORR_ID FROM DOC_CORRESPONDENCE DC INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE UPPER(DI.DOC_NO)=  N'" + oTools.CompileSQL(sPARENT_CORR_ID) + "') AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID<>-1";
                            else sMore = sMore + "AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID = (SELECT DC.CORR_ID FROM DOC_CORRESPONDENCE DC INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE DI.DOC_NO =  N'" + oTools.CompileSQL(sPARENT_CORR_ID) + "') AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID<>-1";
                        }

                        // The "To Be Replied By" filter is skipped when the correspondence type is
                        // Outgoing (iCodes 1).
                        if (sTO_BE_REPLIED_BY != string.Empty && sTO_BE_REPLIED_BY.Length > 0)
                        {
                            if (iCodes != 1)
                                sMore = sMore + "And DOC_CORRESPONDENCE.TO_BE_REPLIED_BY like  N'" + oTools.CompileSQL(sTO_BE_REPLIED_BY) + "%' ";
                        }
                        if (sFROM != string.Empty) // ORIGINATOR
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.MAIL_FROM) like  N'" + oTools.CompileSQL(sFROM).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.MAIL_FROM like  N'" + oTools.CompileSQL(sFROM) + "%' ";
                        }

                        if (sTO != string.Empty)
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.MAIL_TO) like  N'" + oTools.CompileSQL(sTO).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.MAIL_TO like  N'" + oTools.CompileSQL(sTO) + "%' ";
                        }

                        if (sCC != string.Empty)
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.MAIL_CC) like  N'" + oTools.CompileSQL(sCC).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.MAIL_CC like  N'" + oTools.CompileSQL(sCC) + "%' ";
                        }
                        if (sRECEIVED_DATE != string.Empty)
                        {
                            // Compares only the day. CONVERT style 106 renders the stored date as
                            // "dd mon yyyy", which the "dd MMM yyyy" en-US text matches, so the
                            // time part of the criterion is ignored.
                            sMore = sMore + "And CONVERT(varchar,DOC_CORRESPONDENCE.MAIL_RECEIPT_DATE,106) =  N'" + (Convert.ToDateTime(sRECEIVED_DATE)).ToString("dd MMM yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' ";

                        }
                        if (sSUBJECT != string.Empty)
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.MAIL_SUBJECT) like  N'" + oTools.CompileSQL(sSUBJECT).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.MAIL_SUBJECT like  N'" + oTools.CompileSQL(sSUBJECT) + "%' ";
                        }
                        if (sBODY != string.Empty)
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.MAIL_BODY) like  N'" + oTools.CompileSQL(sBODY).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.MAIL_BODY like  N'" + oTools.CompileSQL(sBODY) + "%' ";
                        }

                        if (!sCLIENT_DOC_NO.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.CLIENT_DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sCLIENT_DOC_NO).ToUpper()) + "%' ";
                            else sMore = sMore + "And DOC_INFO.CLIENT_DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sCLIENT_DOC_NO)) + "%' ";
                        }

                        if (!sVENDOR_DOC_NO.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.VENDOR_DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sVENDOR_DOC_NO).ToUpper()) + "%' ";
                            else sMore = sMore + "And DOC_INFO.VENDOR_DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sVENDOR_DOC_NO)) + "%' ";
                        }
                        if (!sEXT_AGENCY_TRNO.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_INFO.EXT_AGENCY_TRN_NO) like  N'" + oTools.CompileSQL(sEXT_AGENCY_TRNO).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_INFO.EXT_AGENCY_TRN_NO like  N'" + oTools.CompileSQL(sEXT_AGENCY_TRNO) + "%' ";
                        }
                        if (!sEXT_AGENCY_TRN_DATE_FROM.Trim().Equals("") || !sEXT_AGENCY_TRN_DATE_TO.Trim().Equals(""))
                        {
                            if (!sEXT_AGENCY_TRN_DATE_FROM.Trim().Equals("") && sEXT_AGENCY_TRN_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE >=  N'" + sEXT_AGENCY_TRN_DATE_FROM + "' ";
                            }
                            else if (sEXT_AGENCY_TRN_DATE_FROM.Trim().Equals("") && !sEXT_AGENCY_TRN_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE <=  N'" + sEXT_AGENCY_TRN_DATE_TO + "' ";
                            }
                            else if (!sEXT_AGENCY_TRN_DATE_FROM.Trim().Equals("") && !sEXT_AGENCY_TRN_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE  between  N'" + sEXT_AGENCY_TRN_DATE_FROM + "' and  N'" + sEXT_AGENCY_TRN_DATE_TO + "' ";
                            }

                        }

                        if (!sREVISION_NO.Trim().Equals(""))
                        {
                            // Written as "A OR B AND C", which evaluates as A OR (B AND C). It
                            // keeps rows whose user revision starts with the value, or whose
                            // internal revision starts with it when no user revision exists.
                            if (IsOracle()) sMore = sMore + "And (UPPER(DOC_INFO.USER_REV_NO_VALUE) like  N'" + oTools.CompileSQL(sREVISION_NO).ToUpper() + "%'OR UPPER(DOC_INFO.REV_NO_VALUE)LIKE  N'" + oTools.CompileSQL(sREVISION_NO).ToUpper() + "%'AND(DOC_INFO.USER_REV_NO_VALUE IS NULL))";
                            else sMore = sMore + "And (DOC_INFO.USER_REV_NO_VALUE like  N'" + oTools.CompileSQL(sREVISION_NO) + "%'OR UPPER(DOC_INFO.REV_NO_VALUE)LIKE  N'" + oTools.CompileSQL(sREVISION_NO).ToUpper() + "%'AND(DOC_INFO.USER_REV_NO_VALUE IS NULL))";
                        }
                        // Incoming and Outgoing filter MAIL_DIRECTION 0 and 1. <ALL> filters the
                        // attached file's DOC_TYPE 2 instead of the direction.
                        if (!(iCodes == -1))
                        {
                            if (iCodes == 0)
                            {
                                sMore += "And DOC_CORRESPONDENCE.MAIL_DIRECTION = 0 ";

                            }
                            else if (iCodes == 1)
                            {
                                sMore += "And DOC_CORRESPONDENCE.MAIL_DIRECTION = 1 ";

                            }
                            else if (iCodes == 2)
                            {
                                sMore += "And FILE_INDEX.DOC_TYPE  = 2 ";
                            }
                        }
                        // Specific types add a single DOC_TYPE equality on the attached file.
                        // <ALL> (0) allows DOC_TYPE 1, 3, 2 or 5 together.
                        if (!(iPurpose == -1))
                        {
                            if (iPurpose == 1)
                            {
                                sMore = sMore + "And FILE_INDEX.DOC_TYPE  = " + iPurpose.ToString();
                            }
                            else if (iPurpose == (int)Shared.Enumerators.Document.DocumentType.SquadCheckComment)
                            {
                                sMore = sMore + "And FILE_INDEX.DOC_TYPE  = " + iPurpose.ToString();
                            }
                            else if (iPurpose == 2)
                            {
                                sMore = sMore + "And FILE_INDEX.DOC_TYPE  = " + iPurpose.ToString();
                            }
                            else if (iPurpose == (int)Shared.Enumerators.Document.DocumentType.ClientComment)
                            {
                                sMore = sMore + "And FILE_INDEX.DOC_TYPE  = " + iPurpose.ToString();
                            }
                            else if (iPurpose == 0)
                            {
                                sMore = sMore + "And (FILE_INDEX.DOC_TYPE  = " + 1 + " OR FILE_INDEX.DOC_TYPE  = " + 3 + " OR FILE_INDEX.DOC_TYPE  = " + 2 + " OR FILE_INDEX.DOC_TYPE  = " + 5 + ")";//5 for Client Comments
                            }
                        }
                        //To Search in attachments in part and drawings 
                        if (!sPART_NO.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(PM.PART_NO) like  N'" + oTools.CompileSQL(sPART_NO).ToUpper() + "%' ";
                            else sMore = sMore + "And PM.PART_NO like  N'" + oTools.CompileSQL(sPART_NO) + "%' ";
                        }

                        if (!sRPLY_EXP_DATE_FROM.Trim().Equals("") || !sRPLY_EXP_DATE_TO.Trim().Equals(""))
                        {
                            if (!sRPLY_EXP_DATE_FROM.Trim().Equals("") && sRPLY_EXP_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE  >=  N'" + sRPLY_EXP_DATE_FROM + "' ";
                            }
                            else if (sRPLY_EXP_DATE_FROM.Trim().Equals("") && !sRPLY_EXP_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE   <=  N'" + sRPLY_EXP_DATE_TO + "' ";
                            }
                            else if (!sRPLY_EXP_DATE_FROM.Trim().Equals("") && !sRPLY_EXP_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE   between  N'" + sRPLY_EXP_DATE_FROM + "' and  N'" + sRPLY_EXP_DATE_TO + "' ";
                            }

                        }

                        if (!sREPLAY_EXPECTED_DATE_FROM.Trim().Equals("") || !sREPLAY_EXPECTED_DATE_TO.Trim().Equals(""))
                        {
                            if (!sREPLAY_EXPECTED_DATE_FROM.Trim().Equals("") && sREPLAY_EXPECTED_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE  >=  N'" + sREPLAY_EXPECTED_DATE_FROM + "' ";
                            }
                            else if (sREPLAY_EXPECTED_DATE_FROM.Trim().Equals("") && !sREPLAY_EXPECTED_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE  <=  N'" + sREPLAY_EXPECTED_DATE_TO + "' ";
                            }
                            else if (!sREPLAY_EXPECTED_DATE_FROM.Trim().Equals("") && !sREPLAY_EXPECTED_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE   between  N'" + sREPLAY_EXPECTED_DATE_FROM + "' and  N'" + sREPLAY_EXPECTED_DATE_TO + "' ";
                            }

                        }

                        // Any expected-reply or receive-back date bound forces REPLY_REQUIRED = 1,
                        // whatever RPLY_REQ says. Without those bounds only "1" adds the clause.
                        if (!sREPLY_REQ.Trim().Equals(string.Empty))
                        {
                            if (!sREPLAY_EXPECTED_DATE_FROM.Trim().Equals("") || !sREPLAY_EXPECTED_DATE_TO.Trim().Equals("") || !sRPLY_EXP_DATE_FROM.Trim().Equals("") || !sRPLY_EXP_DATE_TO.Trim().Equals(""))
                            {
                                sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED = 1";
                            }
                            else if (sREPLY_REQ == "1")
                            {
                                sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED = " + Convert.ToInt32(sREPLY_REQ).ToString();
                            }
                        }

                        if (!sLETTER_DATE_FROM.Trim().Equals("") && sLETTER_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.LETTER_DATE >=  N'" + sLETTER_DATE_FROM + "' ";
                        }
                        else if (sLETTER_DATE_FROM.Trim().Equals("") && !sLETTER_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.LETTER_DATE  <=  N'" + sLETTER_DATE_TO + "' ";
                        }
                        else if (!sLETTER_DATE_FROM.Trim().Equals("") && !sLETTER_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.LETTER_DATE  between  N'" + sLETTER_DATE_FROM + "' and  N'" + sLETTER_DATE_TO + "' ";
                        }

                        if (!sISSUE_RECEIPT_DATE_FROM.Trim().Equals("") && sISSUE_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE >=  N'" + sISSUE_RECEIPT_DATE_FROM + "' ";
                        }
                        else if (sISSUE_RECEIPT_DATE_FROM.Trim().Equals("") && !sISSUE_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE  <=  N'" + sISSUE_RECEIPT_DATE_TO + "' ";
                        }
                        else if (!sISSUE_RECEIPT_DATE_FROM.Trim().Equals("") && !sISSUE_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE  between  N'" + sISSUE_RECEIPT_DATE_FROM + "' and  N'" + sISSUE_RECEIPT_DATE_TO + "' ";
                        }

                        // As with "To Be Replied By", receipt date bounds are dropped when the
                        // correspondence type is Outgoing.
                        if (!sRECEIPT_DATE_FROM.Trim().Equals("") && sRECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            if (iCodes != 1) sMore = sMore + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE >=  N'" + sRECEIPT_DATE_FROM + "' ";
                        }
                        else if (sRECEIPT_DATE_FROM.Trim().Equals("") && !sRECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            if (iCodes != 1) sMore = sMore + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE  <=  N'" + sRECEIPT_DATE_TO + "' ";
                        }
                        else if (!sRECEIPT_DATE_FROM.Trim().Equals("") && !sRECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            if (iCodes != 1) sMore = sMore + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE  between  N'" + sRECEIPT_DATE_FROM + "' and  N'" + sRECEIPT_DATE_TO + "' ";
                        }


                        if (!sREPLAY_EXPECTED_FROM.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM) like  N'" + oTools.CompileSQL(sREPLAY_EXPECTED_FROM).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM like  N'" + oTools.CompileSQL(sREPLAY_EXPECTED_FROM) + "%' ";
                        }

                        if (!sREPLAY_RECEIVED_BY.Trim().Equals(""))
                        {
                            if (IsOracle()) sMore = sMore + "And UPPER(DOC_CORRESPONDENCE.REPLY_RECEIVED_BY) like  N'" + oTools.CompileSQL(sREPLAY_RECEIVED_BY).ToUpper() + "%' ";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_RECEIVED_BY like  N'" + oTools.CompileSQL(sREPLAY_RECEIVED_BY) + "%' ";
                        }




                        if (!sREPLAY_RECEIPT_DATE_FROM.Trim().Equals("") && sREPLAY_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE >=  N'" + sREPLAY_RECEIPT_DATE_FROM + "' ";
                        }
                        else if (sREPLAY_RECEIPT_DATE_FROM.Trim().Equals("") && !sREPLAY_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE  <=  N'" + sREPLAY_RECEIPT_DATE_TO + "' ";
                        }
                        else if (!sREPLAY_RECEIPT_DATE_FROM.Trim().Equals("") && !sREPLAY_RECEIPT_DATE_TO.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE  between  N'" + sREPLAY_RECEIPT_DATE_FROM + "' and  N'" + sREPLAY_RECEIPT_DATE_TO + "' ";
                        }
                        // A correspondence counts as replied when some detail row names it as its
                        // parent. The Oracle and non-Oracle branches produce the same text.
                        if (iReply == 1)
                        {
                            if (IsOracle()) sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                        }
                        else if (iReply == 0)
                        {
                            if (IsOracle()) sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID NOT IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                            else sMore = sMore + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID NOT IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                        }

                        // An explicit association type gives an equality. Otherwise a smart-folder
                        // search with a set iAttachmentType restricts to that type, and any other
                        // search restricts to the fixed code list 0, 1, 6, 10, 11, 4 and 13.
                        if (!(iAssociationType == -1))
                        {
                            sMore = sMore + " And DOC_INFO_ASSO.ASSOCIATION_TYPE = " + iAssociationType.ToString();
                        }
                        else
                        {
                            //To Hide Message Attachment while Advanced Search
                            if (sPersonalFolderId.Length > 0 && !(iAttachmentType == -1))
                            {
                                sMore = sMore + " AND DOC_INFO_ASSO.ASSOCIATION_TYPE IN(" + iAttachmentType.ToString() + ")";
                            }
                            else
                            {
                                sMore += " AND DOC_INFO_ASSO.ASSOCIATION_TYPE IN(0,1,6,10,11,4,13) ";
                            }
                        }

                        // Uses the same-day window built in the loops: from the entered moment up
                        // to the following midnight.
                        if (!sCREATED_ON_ATTACH_FROM.Trim().Equals(""))
                        {
                            sMore = sMore + " And  DOC_INFO_ASSO.CREATED_ON  between  N'" + sCREATED_ON_ATTACH_FROM + "'  and  N'" + sCREATED_ON_ATTACH_TO + "' ";
                        }

                        if (!sASSOC_PURPOSE.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_INFO_ASSO.ASSOC_PURPOSE  like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sASSOC_PURPOSE)) + "%' ";
                        }
                        if (!sFILE_NAME_ATTACH.Trim().Equals(""))
                        {
                            sMore = sMore + " And FILE_INDEX.ORIGINAL_F_NAME  like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sFILE_NAME_ATTACH)) + "%' ";
                        }
                        if (!sCREATED_BY_ATTACH.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_INFO_ASSO.CREATED_BY  like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sCREATED_BY_ATTACH)) + "%' ";
                        }

                        if (!sLAST_EDITED_ON_ATTACH_FROM.Trim().Equals(""))
                        {
                            sMore = sMore + " And  DOC_INFO_ASSO.LAST_EDITED_ON  between  N'" + sLAST_EDITED_ON_ATTACH_FROM + "'  and  N'" + sLAST_EDITED_ON_ATTACH_TO + "' ";
                        }

                        if (!sLAST_EDITED_BY_ATTACH.Trim().Equals(""))
                        {
                            sMore = sMore + " And DOC_INFO_ASSO.LAST_EDITED_BY   like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sLAST_EDITED_BY_ATTACH)) + "%' ";
                        }

                        // Compares TM.TRANS_REF_NO exactly against the value prepared by
                        // CompileSQL when it was captured.
                        if (sTransmittalNo.Length > 0)
                        {
                            sMore = sMore + " AND TM.TRANS_REF_NO =  N'" + sTransmittalNo + "'";
                        }

                        asUnionQuery = new string[3];

                        // sOrc goes only into the result query, so on Oracle the rownum cap limits
                        // results but not the count. sFilterList and sPersonalFolderColData end
                        // both queries, after every sMore fragment.
                        sSQLQuery[0] = sSQLQuery[0] + sMore + sOrc + sFilterList + sPersonalFolderColData;
                        sSQLQuery[1] = sSQLQuery[1] + sMore + sFilterList + sPersonalFolderColData;

                        // The revision twin is made by renaming DOC_INFO to DOC_INFO_REV, which
                        // also turns DOC_INFO_ASSO into DOC_INFO_REV_ASSO and DOC_INFO_LINKS into
                        // DOC_INFO_REV_LINKS; the next two rewrites restore those two names. The
                        // result query gets the union only when iAttachmentType is below 1.
                        if (iAttachmentType < 1)
                        {
                            asUnionQuery[0] = sSQLQuery[0].Replace("DOC_INFO", "DOC_INFO_REV").ToString();
                            asUnionQuery[1] = asUnionQuery[0].Replace("DOC_INFO_REV_ASSO", "DOC_INFO_ASSO").ToString();
                            asUnionQuery[2] = asUnionQuery[1].Replace("DOC_INFO_REV_LINKS", "DOC_INFO_LINKS").ToString();
                            sSQLQuery[0] = sSQLQuery[0] + " union " + asUnionQuery[2];

                        }
                        // The count query always gets the revision union, built by the same three
                        // renames, even when the result query did not.
                        asUnionQuery = new string[3];
                        asUnionQuery[0] = sSQLQuery[1].Replace("DOC_INFO", "DOC_INFO_REV").ToString();
                        asUnionQuery[1] = asUnionQuery[0].Replace("DOC_INFO_REV_ASSO", "DOC_INFO_ASSO").ToString();
                        asUnionQuery[2] = asUnionQuery[1].Replace("DOC_INFO_REV_LINKS", "DOC_INFO_LINKS").ToString();
                        sSQLQuery[1] = sSQLQuery[1] + " union " + asUnionQuery[2];


                        // Wraps the full union in COUNT(*), giving a single ICOUNT value for the
                        // whole match, with no cap and no ordering.
                        sSQLQuery[1] = "*, SELECT COUNT(*) AS ICOUNT FROM (" + sSQLQuery[1] + " )A";
                        if (!(oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle))
                        {
                            // On SQL Server the cap is a TOP around the union. With nudMaxRecords
                            // 500 it reads "SELECT TOP 500 * FROM(...)AS RESULT ". Oracle omits AS
                            // before the table alias and relies on the rownum clause already
                            // inside the query.
                            sSQLQuery[0] = "SELECT TOP " + Convert.ToInt32(nudMaxRecords.Value).ToString() + " * FROM(" + sSQLQuery[0] + ")AS RESULT ";
                        }
                        else
                        {
                            sSQLQuery[0] = "SELECT * FROM(" + sSQLQuery[0] + ") RESULT ";
                        }
                        //To Get more records if any
                        if (iMoreresults == 1)
                        {
                            sSQLQuery[0] = sSQLQuery[0] + " WHERE RESULT.DOC_ID_ASSO > " + iLDocid.ToString() + " ORDER BY RESULT.DOC_ID_ASSO";
                        }
                        else
                        {
                            sSQLQuery[0] = sSQLQuery[0] + " ORDER BY RESULT.DOC_ID_ASSO ASC ";
                        }

                        // The result query gets the same "*," prefix as the count query and the
                        // GetData statement above.
                        sSQLQuery[0] = "*," + sSQLQuery[0];
                        //Abort Any exising thread


                        if (newThrd != null)
                        {
                            // A worker still running from an earlier search is aborted and
                            // dropped, so only one background search at a time feeds this form.
                            if (newThrd.IsAlive)
                            {

                                newThrd.Abort();
                                newThrd = null;
                            }
                        }

                        if (mt != null)
                        {
                            mt = null;
                        }

                        StartProgress = true;
                        Cursor.Current = Cursors.WaitCursor;
                        // The worker receives both query texts, the shared oTools by ref, and this
                        // form, through which the results come back. It runs on a background
                        // thread, so it does not keep the process alive on exit.
                        mt = new MyThread(sSQLQuery, ref oTools, this);
                        newThrd = new Thread(new ThreadStart(mt.run));
                        newThrd.IsBackground = true;
                        newThrd.Start();
                        Cursor.Current = Cursors.WaitCursor;
                        // This assignment runs right after Start without waiting, so oDs receives
                        // whatever mt.oDs holds at that moment, not necessarily the finished
                        // result.
                        if (mt != null)
                        {
                            oDs = mt.oDs;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the full exception text under the names SearchAttachments and
                    // frmAdvancedSearch, then shows only its message. The method continues to the
                    // cleanup below.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SearchAttachments ", "frmAdvancedSearch", " Document");
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Clears the status message, restores the cursor and calls EnableAll(false). These
                // run after a normal start, a declined empty search or a caught exception, but not
                // after the early returns inside the inner try.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                EnableAll(false);
            }
            catch (Exception e)
            {
                try
                {
                    // This handler logs under the same names as the inner one, and a failure of
                    // the logging call itself is ignored.
                    oTools.ErrorLog(e.ToString(), e.Message, "SearchAttachments ", "frmAdvancedSearch", " Document");
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
