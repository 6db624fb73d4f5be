/*
 * Reads document data for the client screens: details, workspace inboxes, usage, revision series
 * and restricted file types. Each public method builds its SQL, runs it through oData, hands the
 * rows back in roDs and returns a ReturnCode_Nucleus. Any exception goes to Fail with the method's
 * name and rsErr, and roDs is then left as it was. AddTable gathers named tables into one DataSet
 * and skips a name already present, so several requests that map to the same table run its query
 * only once. GetDocumentWorkspaceAsync runs GetDocumentWorkspace on a worker thread and hands the
 * result to the form held on oTools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Shared;

namespace Nucleus_GateWay
{
    public partial class cDocument
    {
        private const string sAssoSelect = "SELECT DIA.*, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, UM.USER_NAME, FI.ORIGINAL_F_NAME AS DISP_NAME," +
            " COALESCE((SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = DIA.LAST_EDITED_BY), UM.USER_NAME) AS LAST_EDITED_BY_USER FROM DOC_INFO_ASSO DIA LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DIA.FILE_ID" +
            " LEFT JOIN USER_MSTR UM ON UM.LOGIN_NAME = DIA.CREATED_BY WHERE DIA.LINK_OBJECT_ID = @p0 AND DIA.LINK_OBJECT_TYPE = 0";

        // The check-out status and icon of a workspace row, from the file's FILE_INDEX row (FI).
        internal const string sCoutStatus = " CASE WHEN COALESCE(FI.COUT_BY, '') = '' THEN 'IN' ELSE 'OUT' END AS COUT_STATUS, UPPER(CASE WHEN COALESCE(FI.COUT_BY, '') = '' THEN FI.FILE_TYPE ELSE '.CHECKOUTICON' END) AS FILE_ICONS";

        private void AddTable(DataSet oDs, string sName, string sSql, params object[] aoValues)
        {
            if (oDs.Tables.Contains(sName)) return;
            DataTable oDt = oData.Table(sSql, aoValues);
            oDt.TableName = sName;
            oDs.Tables.Add(oDt);
        }

        private void AddAssociations(DataSet oDs, int iDocId, string sName, string sTypes)
        {
            // sTypes is pasted into the IN list as text, so it must be a comma-separated list of
            // numbers.
            AddTable(oDs, sName, sAssoSelect + " AND DIA.ASSOCIATION_TYPE IN (" + sTypes + ") ORDER BY DIA.DOC_ID_ASSO", iDocId);
            // the details screen lists each association as last edited, which a new one is when created
            foreach (DataRow oDr in oDs.Tables[sName].Rows) if (oDr["LAST_EDITED_ON"] == DBNull.Value) oDr["LAST_EDITED_ON"] = oDr["CREATED_ON"];
        }

        // One table per property asked for: the revision (Basic), its versions, revisions, associations, references and tasks.
        public NucleusEnumerators.ReturnCode_Nucleus GetDocumentDetails(int iDocId, int iRevNo, List<NucleusEnumerators.Document.DocumentProperties> lProperties, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Doc returns the document's DOC_INFO row. A negative iRevNo means the current
                // revision: with -1 and INT_REV_NO 3, revision 3 is read.
                DataRow oDoc = Doc(iDocId);
                if (iRevNo < 0) iRevNo = Convert.ToInt32(oDoc["INT_REV_NO"]);
                DataSet oDs = new DataSet();
                List<string> lNames = new List<string>();
                // Enum names are upper-cased to match the case labels. A name with no matching
                // label falls to default and yields DOC_DETAILS.
                if (lProperties != null) foreach (var eProp in lProperties) lNames.Add(eProp.ToString().ToUpperInvariant());
                // A null or empty list asks only for the basic details.
                if (lNames.Count == 0) lNames.Add("BASIC");
                foreach (string sProp in lNames)
                {
                    switch (sProp)
                    {
                        case "VERSION":
                            // Only the versions of the chosen revision are listed, newest version
                            // first, with FILE_ICONS left empty.
                            AddTable(oDs, "VERSION", "SELECT DV.*, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, '' AS FILE_ICONS, DV.CREATED_ON AS FILE_UPLOADED_ON, DV.INT_REV_NO AS REVISION_NO, DR.REV_NO_VALUE," +
                                " (SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = DV.CREATED_BY) AS FILE_UPLOADED_BY FROM DOC_INFO_VER DV LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DV.FILE_ID" +
                                " LEFT JOIN DOC_INFO_REV DR ON DR.IDOC_ID = DV.IDOC_ID AND DR.INT_REV_NO = DV.INT_REV_NO WHERE DV.IDOC_ID = @p0 AND DV.INT_REV_NO = @p1 ORDER BY DV.VERSION_NO DESC", iDocId, iRevNo);
                            break;
                        case "REVISION":
                        case "PREV_REV":
                            // The table is named after sProp, so both kinds can sit in one
                            // DataSet. REVISION passes 0 for @p2 and lists every revision.
                            // PREV_REV passes 1, keeping only revisions below iRevNo: with iRevNo
                            // 3, that is revisions 2, 1 and so on, newest first.
                            AddTable(oDs, sProp, "SELECT DR.*, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, '' AS FILE_ICONS FROM DOC_INFO_REV DR LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DR.FILE_ID" +
                                " WHERE DR.IDOC_ID = @p0 AND (@p2 = 0 OR DR.INT_REV_NO < @p1) ORDER BY DR.INT_REV_NO DESC", iDocId, iRevNo, sProp == "PREV_REV" ? 1 : 0);
                            break;
                        case "USER_ASSOCIATIONS":
                        case "ASSOCIATIONS":
                        case "ASSOCIATED":
                            // The association kinds are the numbers in ASSOCIATION_TYPE. The
                            // single-kind cases below reuse these table names, so asking for
                            // ASSOCIATIONS and MARKUP_FILE together queries each table once.
                            AddAssociations(oDs, iDocId, "ASSO_MARKUP", "0");
                            AddAssociations(oDs, iDocId, "ASSO_COMMENTS", "1");
                            AddAssociations(oDs, iDocId, "ASSO_SPECTOR", "4");
                            AddAssociations(oDs, iDocId, "ASSO_DOC", "6");
                            AddAssociations(oDs, iDocId, "ASSO_SQUAD_CHECK", "10");
                            AddAssociations(oDs, iDocId, "ASSO_CLIENT_COMMENT", "11");
                            AddAssociations(oDs, iDocId, "ASSO_ATTACHMENT", "6");
                            break;
                        case "MARKUP_FILE": AddAssociations(oDs, iDocId, "ASSO_MARKUP", "0"); break;
                        case "SPECTOR_FILE": AddAssociations(oDs, iDocId, "ASSO_SPECTOR", "4"); break;
                        case "RELETED_FILE": AddAssociations(oDs, iDocId, "ASSO_DOC", "6"); break;
                        case "SQUADCHECK_FILE": AddAssociations(oDs, iDocId, "ASSO_SQUAD_CHECK", "10"); break;
                        // The referenced file is DRD.REF_FILE_ID when set, otherwise the
                        // document's current file. LATEST_* and IS_CHECKEDOUT always come from the
                        // current file (LF). REF_VERSION_NO is the highest version of the
                        // referenced document that uses the referenced file.
                        case "REFERENCES":
                        case "REFERENCE":
                            // as the details screen reads them: the referenced file and version, the latest file of the referenced document
                            AddTable(oDs, "DOC_REFERENCES", "SELECT DRD.*, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE, DI.DOC_NO AS DISP_NAME, DI.VERSION_NO," +
                                " FI.ORIGINAL_F_NAME, FI.FILE_TYPE, UPPER(FI.FILE_TYPE) AS FILE_ICONS, FI.DOC_TYPE, (SELECT MAX(DV.VERSION_NO) FROM DOC_INFO_VER DV WHERE DV.IDOC_ID = DRD.REF_IDOC_ID AND DV.FILE_ID = FI.FILE_ID) AS REF_VERSION_NO," +
                                " LF.ORIGINAL_F_NAME AS LATEST_ORIGINAL_F_NAME, UPPER(LF.FILE_TYPE) AS LATEST_FILE_ICONS, UPPER(LF.FILE_TYPE) AS FILE_ICONS1, CASE WHEN COALESCE(LF.COUT_BY, '') <> '' THEN 1 ELSE 0 END AS IS_CHECKEDOUT," +
                                " COALESCE(DI.LAST_EDITED_ON, DI.CREATED_ON) AS LAST_EDITED_ON, (SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = COALESCE(DI.LAST_EDITED_BY, DI.CREATED_BY)) AS LAST_EDITED_BY_USER FROM DOC_REF_DOC DRD" +
                                " JOIN DOC_INFO DI ON DI.IDOC_ID = DRD.REF_IDOC_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = COALESCE(DRD.REF_FILE_ID, DI.FILE_ID) LEFT JOIN FILE_INDEX LF ON LF.FILE_ID = DI.FILE_ID WHERE DRD.IDOC_ID = @p0", iDocId);
                            break;
                        case "TASK_INFO":
                            // WBS task links of the document, with OBJECT_TYPE 0 marking a
                            // document.
                            AddTable(oDs, "TASK_INFO", "SELECT WO.*, WD.TASK_NAME FROM WBS_OBJECTS WO LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID WHERE WO.OBJECT_ID = @p0 AND WO.OBJECT_TYPE = 0", iDocId);
                            break;
                        case "ORDER_NO":
                            // The project (order) row the document belongs to.
                            AddTable(oDs, "ORDER_NO", "SELECT OM.* FROM ORDER_MASTER OM JOIN DOC_INFO DI ON DI.ORDER_ID = OM.ORDER_ID WHERE DI.IDOC_ID = @p0", iDocId);
                            break;
                        default:
                            // DOC_DETAILS takes every revision column (DR.*) plus only those
                            // DOC_INFO columns the revision table lacks, so no column name
                            // repeats. Where both tables have DOC_STATUS, the revision's value
                            // stays in DOC_STATUS and the document's value comes back as
                            // CURRENT_DOC_STATUS.
                            Dictionary<string, string> dRevCols = oData.Columns("DOC_INFO_REV");
                            string sDocCols = "";
                            foreach (string sCol in oData.Columns("DOC_INFO").Keys) if (!dRevCols.ContainsKey(sCol)) sDocCols += ", DI." + sCol;
                            // WF_TEAM_ID comes from the newest workflow run of the document with
                            // STATUS other than 1, or else from the document's own DOC_WF_TEAM_ID.
                            AddTable(oDs, "DOC_DETAILS", "SELECT DR.*" + sDocCols + ", DI.DOC_STATUS AS CURRENT_DOC_STATUS, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, FI.DOC_TYPE, FI.COUT_BY, FI.COUT_PATH, FI.COUT_COMMENT, FI.VAULT_PATH, '' AS FILE_ICONS, DPD.CORR_SOURCE, FI.COUT_MCID, FI.COUT_ON, G.GENEALOGY_STRING, OM.ORDER_NO, SZ.SHT_SIZE, SZ.SHT_DESC," +
                                " (SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = DI.CREATED_BY) AS CREATED_BY_USER_NAME, (SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = DI.LAST_EDITED_BY) AS LAST_EDITED_BY_USER_NAME," +
                                " (SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME = FI.COUT_BY) AS COUT_BY_USER_NAME, (SELECT MAX(DLT.ALLOW_LINKING) FROM DOC_LINK_TYPES DLT WHERE DLT.EXTENSION = FI.FILE_TYPE) AS ALLOW_LINKING," +
                                " COALESCE((SELECT WR.WF_TEAM_ID FROM WF_RUN WR WHERE WR.OBJECT_ID = DI.IDOC_ID AND WR.OBJECT_TYPE = 'DOC' AND WR.STATUS <> 1 ORDER BY WR.RUN_ID DESC LIMIT 1), DI.DOC_WF_TEAM_ID) AS WF_TEAM_ID" +
                                " FROM DOC_INFO_REV DR JOIN DOC_INFO DI ON DI.IDOC_ID = DR.IDOC_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DR.FILE_ID LEFT JOIN DP_LEVEL_DOC DPD ON DPD.GENO_KEY = DI.GENO_KEY" +
                                " LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID LEFT JOIN DOC_SIZE_MSTR SZ ON SZ.SHT_SIZE = DR.SHEET_SIZE WHERE DR.IDOC_ID = @p0 AND DR.INT_REV_NO = @p1", iDocId, iRevNo);
                            break;
                    }
                }
                // roDs is only replaced when every requested table has loaded.
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetDocumentDetails", ref rsErr); }
        }

        // The documents waiting in the user's workflow inbox (Tables[0]) and their count (Tables[1]), as a new DataSet in roDs (callers merge a filtered reload themselves).
        public NucleusEnumerators.ReturnCode_Nucleus GetDocumentWorkspace(string sLoginName, int iPageRecords, string sColumns, string sWhere, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Column names of DOCDETAILS_VIEW, used below to pick which view columns join the
                // workspace rows.
                Dictionary<string, string> dView = oData.Columns("DOCDETAILS_VIEW");
                // Routing history entries sent to the user (@p0) with STATUS 0 and ROUTE_STATUS 0
                // on document workflow runs, with the stage, sender name and run details.
                string sWs = "SELECT WR.OBJECT_TYPE, WR.OBJECT_ID, WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, WFRH.GUIDED_UNGUIDED, WFRH.IS_READ, WFRH.SENT_BY, UM.USER_NAME," +
                    " WFRH.SENT_DATE, WFRH.SENT_DATE AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL, WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO, WFRH.ROUTING_COMMENTS," +
                    " WFRH.USR_ACCESS, WFRH.REQUEST, WFRH.PROGRESS_MODE, WRSS.APPROVAL_OF_STAGE, WRSS.STAGE_TYPE, WRSS.STAGE_ID, WRSS.IS_HELD, WFRH.PROGRESS_AND_CLOSURE, WR.WF_TEAM_ID," +
                    " WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE, WFRH.SEQUENCE, WFRH.ROUTE_SUB_TYPE FROM WF_RUN_ROUTING_HISTORY WFRH" +
                    " JOIN WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID JOIN USER_MSTR UM ON WFRH.SENT_BY = UM.LOGIN_NAME JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID" +
                    " WHERE WFRH.SENT_TO = @p0 AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'DOC' AND WFRH.ROUTE_STATUS = 0";
                // A view column is added only when sWs does not already yield it, either as an
                // alias ("AS X") or as a qualified name (".X"). This keeps duplicate column names
                // out of the outer SELECT. A view column WF_TEAM_ID, for example, matches
                // "WR.WF_TEAM_ID" and then comes only from WS.*.
                List<string> lCols = new List<string> { "WS.*" };
                foreach (string sCol in dView.Keys)
                    if (!System.Text.RegularExpressions.Regex.IsMatch(sWs, @"\b(AS |\.)" + sCol + @"\b")) lCols.Add("DV." + sCol);
                // Each inbox entry is joined to its document in the view on OBJECT_ID, with
                // project, file, genealogy and workflow id. sCoutStatus adds COUT_STATUS and
                // FILE_ICONS.
                string sInner = "SELECT " + string.Join(", ", lCols) + ", OM.ORDER_NO, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, FI.COUT_BY, FI.COUT_ON, FI.COUT_MCID, FI.COUT_PATH, FI.COUT_COMMENT, FI.CIN_COMMENT, FI.DOC_TYPE, G.GENEALOGY_STRING, WTM.WF_ID, WS.ROUTE_SUB_TYPE AS SENT_TO_WS," +
                    sCoutStatus + " FROM (" + sWs + ") WS JOIN DOCDETAILS_VIEW DV ON WS.OBJECT_ID = DV.IDOC_ID" +
                    " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DV.ORDER_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DV.FILE_ID LEFT JOIN GENEALOGY G ON G.GENO_KEY = DV.GENO_KEY LEFT JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WS.WF_TEAM_ID";
                // Two statements share the same filter: the page of rows, capped by LIMIT only
                // when iPageRecords is above 0, and a count. The count has no LIMIT, so Tables[1]
                // gives the full total even when the page is cut short. The caller's sWhere goes
                // through GwData.Condition and is appended after WHERE 1 = 1.
                string sSql = "SELECT * FROM (" + sInner + ") Q WHERE 1 = 1 " + GwData.Condition(sWhere) + " ORDER BY ORDER_NO, DOC_NO" + (iPageRecords > 0 ? " LIMIT " + iPageRecords : "") +
                    "; SELECT COUNT(*) AS TOTAL_COUNT FROM (" + sInner + ") Q WHERE 1 = 1 " + GwData.Condition(sWhere);
                // The login name is bound to @p0 in both statements.
                DataSet oDs = oData.Fill(sSql, sLoginName);
                roDs = oDs;
                // Found or not is judged on the page table only.
                return oDs.Tables[0].Rows.Count > 0 ? NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_FOUND : NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_NOT_EXISTS;
            }
            catch (Exception ex) { return Fail(ex, "GetDocumentWorkspace", ref rsErr); }
        }

        // Reads the whole workspace on a worker; the result goes to the workspace form that the caller set on oTools, on its own thread.
        public void GetDocumentWorkspaceAsync(string sLoginName, int iPageRecords, string sColumns, string sWhere, DataSet oDsDocuments, string sCulture)
        {
            // oTools is copied to a local so the lambda captures it and can pass it by ref to the
            // worker's own cDocument.
            Tools oTl = oTools;
            Thread oWorker = new Thread(() =>
            {
                DataSet oDs = null;
                string sErr = string.Empty;
                // The worker uses its own cDocument over the same Tools rather than this instance.
                // On Failure the worker ends quietly and the form is not updated.
                if (new cDocument(ref oTl).GetDocumentWorkspace(sLoginName, iPageRecords, sColumns, sWhere, ref oDs, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failure) return;
                // The form is read when the query finishes, not when it starts, so a form set or
                // cleared meanwhile is the one that counts.
                var oTarget = oTl.oDocWKSpace;
                if (oTarget == null) return;
                Control oCtl = oTarget as Control;
                // A live form gets the DataSet on its UI thread through BeginInvoke. A form that
                // is a Control without a handle, or one already disposed, gets nothing. A target
                // that is not a Control is called directly on the worker thread.
                if (oCtl != null && oCtl.IsHandleCreated && !oCtl.IsDisposed) oCtl.BeginInvoke((MethodInvoker)(() => oTarget.FillDocWorkSpace(oDs)));
                else if (oCtl == null) oTarget.FillDocWorkSpace(oDs);
            });
            // A background thread does not keep the process alive after the forms close.
            oWorker.IsBackground = true;
            // The worker formats with the caller's culture. A culture name that cannot be built is
            // ignored, and the thread keeps its default culture.
            if (!string.IsNullOrEmpty(sCulture)) try { oWorker.CurrentCulture = new System.Globalization.CultureInfo(sCulture); } catch { }
            oWorker.Start();
        }

        // The user's own documents: created or last edited by the user, or checked out to the user (or the given ids).
        public NucleusEnumerators.ReturnCode_Nucleus GetMyDocumentWorkspace(string sLoginName, int iDisplayCount, string sColumns, ref DataSet roDs, ref string rsErr, int[] aiDocIds)
        {
            try
            {
                // The string ends with WHERE; exactly one of the two conditions below completes
                // it.
                string sSql = "SELECT DV.*, FI.ORIGINAL_F_NAME, FI.COUT_BY, FI.COUT_PATH, OM.ORDER_NO, G.GENEALOGY_STRING," + sCoutStatus + " FROM DOCDETAILS_VIEW DV JOIN DOC_INFO DI ON DI.IDOC_ID = DV.IDOC_ID" +
                    " LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY WHERE ";
                DataSet oDs;
                // With ids given, those documents are listed whatever the user, with no row cap;
                // an empty array matches no document. Otherwise the rows are documents the user
                // created, last edited or has checked out, newest edit first, capped at
                // iDisplayCount when it is above 0.
                if (aiDocIds != null)
                    oDs = oData.Fill(sSql + "DI.IDOC_ID = ANY(@p0) ORDER BY DI.LAST_EDITED_ON DESC", aiDocIds);
                else
                    oDs = oData.Fill(sSql + "(DI.CREATED_BY = @p0 OR DI.LAST_EDITED_BY = @p0 OR FI.COUT_BY = @p0) ORDER BY DI.LAST_EDITED_ON DESC" + (iDisplayCount > 0 ? " LIMIT " + iDisplayCount : ""), sLoginName);
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetMyDocumentWorkspace", ref rsErr); }
        }

        // The revision series (REV_SERIES_DTL_MSTR) of the project or of the system, with the internal and external numbers.
        public NucleusEnumerators.ReturnCode_Nucleus GetDocumentRevisionSeries(int iProjectId, List<NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lDetails, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // With @p0 at 0 or below, every series is listed. Otherwise only the series set on
                // the project (ORDER_MASTER.DOC_REV_SERIES_ID) is listed, and a project without
                // one yields no rows. TASK_ID is an integer NULL so the column keeps its type.
                roDs = oData.Fill("SELECT RS.REV_SERIES_ID, RS.REV_SERIES_ID AS REVISION_SERIES_ID, RS.INTERNAL_REV_NO, RS.EXTERNAL_REV_NO, NULL::int AS TASK_ID FROM REV_SERIES_DTL_MSTR RS" +
                    " WHERE @p0 <= 0 OR RS.REV_SERIES_ID = (SELECT OM.DOC_REV_SERIES_ID FROM ORDER_MASTER OM WHERE OM.ORDER_ID = @p0) ORDER BY RS.REV_SERIES_ID, RS.INTERNAL_REV_NO", iProjectId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetDocumentRevisionSeries", ref rsErr); }
        }

        /// <summary>
        /// Lists every revision series, since -1 takes the all-series branch.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetDocumentRevisionSeries(List<NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lDetails, ref DataSet roDs, ref string rsErr)
        {
            return GetDocumentRevisionSeries(-1, lDetails, ref roDs, ref rsErr);
        }

        // Where the document is used: one table per kind; each row carries, in its kind's column, the heading the usage
        // screen files it under ("Task", "Xref", "MOM" or the kind's caption).
        public NucleusEnumerators.ReturnCode_Nucleus GetUsageInformation(ref DataSet roDs, int iDocId, int iRevNo, ref string rsErr)
        {
            try
            {
                // Six kinds are queried here; the others get empty tables below, so callers find
                // every table name.
                DataSet oDs = new DataSet();
                // The project the document belongs to, with the document's current revision.
                AddTable(oDs, "PROJECT_INFO", "SELECT OM.ORDER_ID, OM.ORDER_NO, OM.ORDER_DESCRIPTION, DI.INT_REV_NO, DI.REV_NO_VALUE FROM ORDER_MASTER OM JOIN DOC_INFO DI ON DI.ORDER_ID = OM.ORDER_ID WHERE DI.IDOC_ID = @p0", iDocId);
                AddTable(oDs, "TASK_INFO", "SELECT WO.TASK_ID, WD.TASK_NAME, WD.WBS_ID, WD.STATUS, WO.LINK_TYPE, DI.REV_NO_VALUE FROM WBS_OBJECTS WO JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID WHERE WO.OBJECT_ID = @p0 AND WO.OBJECT_TYPE = 0", iDocId);
                // the document's correspondence and the replies linked to it, under the document's revision, with the group each is in
                AddTable(oDs, "CORRESPONDENCE_INFO", "SELECT DC.*, DI.DOC_NO, (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @p0) AS INT_REV_NO," +
                    " COALESCE((SELECT MIN(CD.GROUP_CORR_ID) FROM DOC_CORRESPONDENCE_DET CD WHERE CD.CORR_ID = DC.CORR_ID), 0) AS GROUP_CORR_ID, (SELECT MIN(CD.GROUP_CAPTION) FROM DOC_CORRESPONDENCE_DET CD WHERE CD.CORR_ID = DC.CORR_ID) AS GROUP_CAPTION" +
                    " FROM DOC_CORRESPONDENCE DC JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE DC.IDOC_ID = @p0 OR DC.PARENT_CORR_ID IN (SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0)", iDocId);
                AddTable(oDs, "TRANSMITTAL_INFO", "SELECT TD.TRANS_ID, TM.TRANS_REF_NO, DI.DOC_NO, TD.INT_REV_NO, TD.REV_NO_VALUE, TD.USER_REV_NO_VALUE FROM TRANS_DOC_DET TD JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TD.TRANS_ID JOIN DOC_INFO DI ON DI.IDOC_ID = TD.IDOC_ID WHERE TD.IDOC_ID = @p0", iDocId);
                AddTable(oDs, "LINKEDDOC_INFO", "SELECT DIL.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.SHEET_NO, UPPER(FI.FILE_TYPE) AS FILE_ICONS, RD.REV_NO_VALUE FROM DOC_INFO_LINKS DIL JOIN DOC_INFO DI ON DI.IDOC_ID = DIL.IDOC_ID" +
                    " LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID JOIN DOC_INFO_REV RD ON RD.IDOC_ID = DIL.X_IDOC_ID AND RD.INT_REV_NO = DIL.X_INT_REV_NO WHERE DIL.X_IDOC_ID = @p0", iDocId);
                // Parts that link to the document.
                AddTable(oDs, "PART_INFO", "SELECT PD.PART_ID, PD.LINK_TYPE, DI.REV_NO_VALUE FROM PART_DOCUMENTS PD JOIN DOC_INFO DI ON DI.IDOC_ID = PD.IDOC_ID WHERE PD.IDOC_ID = @p0", iDocId);
                // Each entry holds the table name, the column that carries the heading, and the
                // heading, a caption or fixed text. The column names that follow apply only when
                // no query made the table.
                string[][] asKinds = new string[][] {
                    new[] { "PROJECT_INFO", "Project", WMsg.MsgManager.GetCaptions("M_580") }, new[] { "TASK_INFO", "Task", "Task" },
                    new[] { "CORRESPONDENCE_INFO", "Correspondence", WMsg.MsgManager.GetCaptions("M_581") }, new[] { "TRANSMITTAL_INFO", "Transmittal", WMsg.MsgManager.GetCaptions("M_583") },
                    new[] { "LINKEDDOC_INFO", "Xref", "Xref" }, new[] { "PART_INFO", "Part", "Part" },
                    new[] { "MOM_INFO", "MOM", "MOM", "MOM_ID", "MOM_REF_NO" }, new[] { "REFERENCE_INFO", "ReferencedDocuments", WMsg.MsgManager.GetCaptions("M_585"), "IDOC_ID", "REF_IDOC_ID", "REF_INT_REV_NO", "REF_VERSION_NO", "DOC_NO", "DOC_DESCRIPTION", "SHEET_NO", "USER_REV_NO" },
                    new[] { "CR_INFO", "CR", WMsg.MsgManager.GetCaptions("M_586"), "CR_ID", "CR_REF_NO" }, new[] { "CN_INFO", "CN", WMsg.MsgManager.GetCaptions("M_587"), "DCN_ID", "DCN_REF_NO" },
                    new[] { "BOM_INFO", "BOM", WMsg.MsgManager.GetCaptions("M_578"), "BOM_ID", "PART_ID", "BOM_CATEGORY_ID", "REV_NO_VALUE" } };
                foreach (string[] asKind in asKinds)
                {
                    // Kinds not queried above (MOM_INFO, REFERENCE_INFO, CR_INFO, CN_INFO,
                    // BOM_INFO) become empty tables with their listed columns.
                    if (!oDs.Tables.Contains(asKind[0]))
                    {
                        DataTable oDt = oDs.Tables.Add(asKind[0]);
                        for (int i = 3; i < asKind.Length; i++) oDt.Columns.Add(asKind[i]);
                    }
                    // The default value gives the heading to rows added later. The loop then
                    // stamps it onto rows already loaded: every TASK_INFO row gets "Task" in its
                    // Task column.
                    oDs.Tables[asKind[0]].Columns.Add(asKind[1], typeof(string)).DefaultValue = asKind[2];
                    foreach (DataRow oDr in oDs.Tables[asKind[0]].Rows) oDr[asKind[1]] = asKind[2];
                }
                // The stamped headings would otherwise leave the rows marked Modified; this
                // returns them to Unchanged.
                oDs.AcceptChanges();
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetUsageInformation", ref rsErr); }
        }

        // The file types restricted for the genealogy: those the file type customisation restricts for the level (RESTRICTED_FILE_TYPE_DTLS,
        // object type 10, the attachment kind as sub type: a document's own file is the main document, 18), IS_MODULE_RESTRICTION_EXIST 1,
        // and those restricted everywhere (WRENCH_FILE_TYPE_MASTER) that the level does not allow, IS_MODULE_RESTRICTION_EXIST 0.
        public NucleusEnumerators.ReturnCode_Nucleus GetRestrictedFileTypes(int iGenoKey, NucleusEnumerators.Document.Objects eObject, NucleusEnumerators.Document.ObjectSubType eSubType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Sub types 10 to 19 are used as given. PhysicalDocument, and any sub type from
                // FileType_Document up, count as the main document. Anything else becomes -1.
                int iSubType = (int)eSubType;
                if (iSubType < 10 || iSubType > 19) iSubType = eSubType == NucleusEnumerators.Document.ObjectSubType.PhysicalDocument || eSubType >= NucleusEnumerators.Document.ObjectSubType.FileType_Document ? (int)NucleusEnumerators.Document.ObjectSubType.Main_Document : -1;
                // A level row for the file type decides when present: IS_RESTRICTED 1 lists the
                // type with IS_MODULE_RESTRICTION_EXIST 1, and any other value leaves it out even
                // if the type is restricted everywhere. With no level row, the global
                // WRENCH_FILE_TYPE_MASTER flag decides, and IS_MODULE_RESTRICTION_EXIST is 0.
                // IS_RESTRICTED is 1 on every row returned.
                roDs = oData.Fill("SELECT WFM.FILE_TYPE_ID, WFM.FILE_TYPE, WFM.DESCRIPTION, 1 AS IS_RESTRICTED, CASE WHEN RMT.IS_RESTRICTED = 1 THEN 1 ELSE 0 END AS IS_MODULE_RESTRICTION_EXIST" +
                    " FROM WRENCH_FILE_TYPE_MASTER WFM LEFT JOIN RESTRICTED_FILE_TYPE_DTLS RMT ON RMT.FILE_TYPE_ID = WFM.FILE_TYPE_ID AND RMT.OBJECT_ID = @p0 AND RMT.OBJECT_TYPE = 10 AND RMT.OBJECT_SUB_TYPE = @p1" +
                    " WHERE RMT.IS_RESTRICTED = 1 OR (RMT.IS_RESTRICTED IS NULL AND WFM.IS_RESTRICTED = 1)", iGenoKey, iSubType);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetRestrictedFileTypes", ref rsErr); }
        }
    }
}
