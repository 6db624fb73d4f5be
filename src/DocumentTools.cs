/*
 * Supports document handling in a WinForms client. It checks whether the current user may act on a
 * document under its task workflow and whether linking is allowed for a file extension. It matches
 * a file's xrefs to stored documents to build a link table and fills defaults for unmatched ones.
 * It also opens the add-document and link-list dialogs and applies per-user menu settings. Every
 * query goes through the Tools instance in oTools, so oTools must be non-null before any call. The
 * chain CreateLinkTable → AssignDefaultsForLinks → CheckLinkTableIsValid needs the columns that
 * CreateLinkTable adds; most methods return 1 on success or -1 with the message in a ref string,
 * after logging through oTools.ErrorLog.
 */
using System;
using System.IO;
using System.Data;
using Shared;
using System.Windows.Forms;
using System.Text;
using Utilities;
using System.Runtime.InteropServices;
using WMsg;

namespace Document
{
	public partial class  DocumentTools:IDisposable 
	{
        /// <summary>
        /// Backing store for oDs_Fetch_Details; the property hands out and stores this same DataSet
        /// reference, so caller and instance share one object.
        /// </summary>
        private DataSet _oDs_Fetch_Details = null;
		private DataSet oDs_MatchingTasks=null;
		private FileStream            OFilestrm;
		private Tools                 oTools=null;
		/// <summary>
		/// Static, so every DocumentTools instance and every caller reads and writes one shared
		/// value.
		/// </summary>
		public  static bool           bIsPrintCancelled;
		private Form                  oFrmCalledFrom=null;
		/// <summary>
		/// Win32 values: SW_NORMAL is the ShowWindow code for a normal window, and
		/// SEE_MASK_NOCLOSEPROCESS asks ShellExecuteEx to return the started process handle in the
		/// info structure.
		/// </summary>
		public const uint SW_NORMAL = 1;
		private const int SEE_MASK_NOCLOSEPROCESS = 0x00000040;
		public int iAsync = 0;
        /// <summary>
        /// Plain pass-through over _oDs_Fetch_Details with no copying or validation.
        /// </summary>
        public DataSet oDs_Fetch_Details
        {
            get
            {
                return _oDs_Fetch_Details;
            }

            set
            {
                _oDs_Fetch_Details = value;
            }
        }

        /// <summary>
        /// Pass-through over oDs_MatchingTasks; a null assignment is stored as is.
        /// </summary>
        public DataSet oDs_Match_Tasks
        {
            get
            {
                return oDs_MatchingTasks;
            }

            set
            {
                oDs_MatchingTasks = value;
            }
        }
		
		/// <summary>
		/// P/Invoke into shell32; SetLastError = true lets a caller read Marshal.GetLastWin32Error
		/// after a false return, and the struct goes by ref so the API can write results such as
		/// the process handle back into it.
		/// </summary>
		[DllImport("shell32.dll", SetLastError = true)]
		public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        /// <summary>
        /// Write-only: callers can set the flag but not read it back through this property.
        /// </summary>
        public bool CalledFromBulkDocumentHandling
        {
            set
            {
                bCalledFromBulkDocumentHandling = value;
            }
        }

        /// <summary>
        /// Returns 1 when the check completes, including when there is no task or no workflow to
        /// check, and -1 on any query or workflow failure. The ref flags are written only on the
        /// paths that reach them, so callers should initialise bHasWF and bUserInActvieStage
        /// themselves. For example, a document with LINK_TYPE 1 returns 1 with riTaskId set and
        /// both flags untouched.
        /// </summary>
        public int CheckCurrUserInTaskWorkFlow(int viDocID, ref int riTaskId, ref bool bHasWF, ref bool bUserInActvieStage, ref string rsErr)
        {
            int iReturn = -1;
            int iTrig = 0;
            int iStatus = -1;
            int iLinkType = 0;
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Looks up the task this document is attached to; viDocID is an int, so the
                // concatenation yields only digits.
                sSql[0] = @"*, SELECT TASK_ID,LINK_TYPE FROM WBS_OBJECTS WHERE OBJECT_ID = " + viDocID;
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);
                // Any GetData result other than 1 is treated as failure; rsErr carries whatever
                // GetData wrote into it.
                if (iReturn != 1)
                {
                    return iStatus;
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                }
                catch { };
                return iStatus;
            }

            // A result with no tables gets a message built from resource M_6106 with code 700137,
            // unlike the empty-row case below, which counts as success.
            if (oDs == null || oDs.Tables.Count == 0)
            {
                rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6106"), 700137, true);
                return iStatus;
            }

            // A missing row or blank TASK_ID means nothing governs the document, so the result is
            // 1 and riTaskId keeps its incoming value.
            if (oDs.Tables[0].Rows.Count == 0 || oDs.Tables[0].Rows[0]["TASK_ID"].ToString().Trim().Equals(""))
            {
                return 1;   //no task/workflow assigned
            }

            // These conversions sit outside any try block, so a TASK_ID or LINK_TYPE that is not a
            // number raises a FormatException to the caller instead of returning -1.
            riTaskId = Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
            iLinkType = Convert.ToInt32(oDs.Tables[0].Rows[0]["LINK_TYPE"].ToString());
            try
            {
                // A link type of 1 ends the check here with success, skipping both workflow
                // queries.
                if (iLinkType == 1)
                {
                    iReturn = 1;
                    return iReturn;
                }
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                // HasWorkFlow sets bHasWF and iTrig for the task (object type "TSK"); a result of
                // 0 or less ends with -1.
                iReturn = oWorkFlow.HasWorkFlow(riTaskId, "TSK", ref bHasWF, ref iTrig, ref rsErr);
                if (iReturn <= 0) return iStatus;

                if (bHasWF == false)
                    return 1;       //no workflow linked to this object

                // When iTrig is 1, workflow rules do not apply here, so the user is allowed
                // without the stage check.
                if (iTrig == 1)
                    return 1;       // No WF for this wfparameter


                // Only this path fills bUserInActvieStage: a task with a workflow whose trigger is
                // not 1.
                iReturn = oWorkFlow.CurrUsrInActStage(riTaskId, "TSK", ref bUserInActvieStage, ref rsErr);
                if (iReturn <= 0) return iStatus;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                }
                catch { };
                return iStatus;
            }
            return 1;
        }

        #region "Linking"

        /// <summary>
        /// True only when at least one matching link type allows linking. The query uses the
        /// order's own link-type settings when the order exists in ORDER_MASTER, and the global
        /// DOC_LINK_TYPES otherwise. With the default OrderId of -2, the global branch runs unless
        /// an order with id -2 exists. Every failure, including a null Extension, a query error or
        /// a zero count, returns false with no message and no log.
        /// </summary>
        public bool IsLinkingEnabled(string Extension, int OrderId = -2)
        {
            StringBuilder oStr = new StringBuilder();
            try
            {

                string error = string.Empty; string[] sSql = new string[1];

                DataSet DtResult = new DataSet();

                // One batch with an IF EXISTS branch, so a single round trip decides between
                // order-specific and global settings.
                oStr.Append("*, IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId + "') ");
                oStr.Append(" BEGIN ");
                oStr.Append(" SELECT COUNT(*) AS ICOUNT  ");
                oStr.Append(" FROM  ");
                oStr.Append(" DOC_LINK_TYPES DLT ");
                oStr.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                oStr.Append(" WHERE  ");
                oStr.Append(" ODLT.ORDER_ID =  N'" + OrderId + "' ");
                oStr.Append(" AND ODLT.ALLOW_LINKING = 1  ");
                // The extension is upper-cased before CompileSQL, so "dwg" and "DWG" both become
                // N'DWG'.
                oStr.Append(" AND DLT.EXTENSION =   N'" + oTools.CompileSQL(Extension.ToUpper()) + "'");
                oStr.Append(" END ");
                oStr.Append(" ELSE ");
                oStr.Append(" BEGIN ");
                oStr.Append(" SELECT COUNT(*) AS ICOUNT  ");
                oStr.Append(" FROM DOC_LINK_TYPES  ");
                oStr.Append(" WHERE ALLOW_LINKING = 1 ");
                oStr.Append(" AND EXTENSION =   N'" + oTools.CompileSQL(Extension.ToUpper()) + "'");
                oStr.Append(" END  ");

                sSql[0] = oStr.ToString();
                if (oTools.GetData(oTools.Native, sSql, ref DtResult, ref error) < 1) throw new Exception(error);
                // A zero count is turned into an exception only so that the catch below maps it to
                // false, the same as a query error.
                if (DtResult == null || DtResult.Tables.Count == 0 || DtResult.Tables[0].Rows.Count == 0 || Convert.ToInt32(DtResult.Tables[0].Rows[0]["ICOUNT"].ToString()) < 1) throw new Exception("Matching entries not found.");

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds or refreshes oDsLinks.Tables[0] (FILE_LINK_LIST): one row per xref file, with its
        /// stored document details when a document with that file name exists. In CheckIn mode it
        /// also fills DELETED_LIST and DB_LINK_LIST from the main document revision's existing
        /// links. Defaults for unmatched rows come from AssignDefaultsForLinks. Returns 1 or -1; on
        /// failure oDsLinks may already hold a partly built table, because it is assigned before
        /// later steps can throw.
        /// </summary>
        public int CreateLinkTable(DataSet oDsXrefs, ref DataSet oDsLinks, DocumentTools.LinkCreationModeData oLinkCreationModeData, ref string ErrorOnFailure)
        {
            try
            {
                string[] sSql = null;

                if (oDsXrefs == null || oDsXrefs.Tables.Count == 0) throw new Exception("Selected file does not have any xrefs");

                // New mode needs at least one xref row. Other modes also accept an empty xref
                // table when IsXrefsExistsInDB reports stored xrefs for the main revision, so
                // links can be removed, and they reserve a second query slot.
                if (oLinkCreationModeData.eLinkCreationMode == DocumentTools.LinkCreationMode.New)
                {
                    if (oDsXrefs.Tables[0].Rows.Count == 0) throw new Exception("Selected file does not have any xrefs");
                    sSql = new string[1];
                }
                else
                {
                    if (oDsXrefs.Tables[0].Rows.Count == 0 && !IsXrefsExistsInDB(oLinkCreationModeData.MainDocumentID, oLinkCreationModeData.MainDocumentRevNo)) throw new Exception("Selected file does not have any xrefs");
                    sSql = new string[2];
                }

                string sWhere = string.Empty;

                // Each xref adds an OR term on the bare file name (Path.GetFileName strips any
                // folder), escaped by CompileSQL and upper-cased to match the stored
                // ORIGINAL_F_NAME.
                foreach (DataRow oDr in oDsXrefs.Tables[0].Rows)
                {
                    sWhere = sWhere + " OR FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(Path.GetFileName(oDr["FileName"].ToString())).ToUpper() + "'";
                }

                // IDOC_ID = -999 is a seed condition so that the OR terms can always be appended;
                // with no xref rows the query is only that condition.
                sSql[0] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.DOC_NO, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.DOC_DESCRIPTION,  FI.ORIGINAL_F_NAME, DOC_INFO.SHEET_NO,DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DOC_INFO.SHEET_SIZE WHERE DOC_INFO.IDOC_ID = -999 " + sWhere + " ORDER BY DOC_NO";

                if (oLinkCreationModeData.eLinkCreationMode == DocumentTools.LinkCreationMode.CheckIn)
                {
                    // The second query returns the documents already linked to the main document
                    // revision, taking current revisions from DOC_INFO and older ones from
                    // DOC_INFO_REV through UNION.
                    sSql[1] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.DOC_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.DOC_DESCRIPTION,  FI.ORIGINAL_F_NAME, DOC_INFO.SHEET_NO, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY INNER JOIN DOC_INFO_LINKS ON DOC_INFO.IDOC_ID = DOC_INFO_LINKS.X_IDOC_ID AND DOC_INFO.INT_REV_NO = DOC_INFO_LINKS.X_INT_REV_NO LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE WHERE DOC_INFO_LINKS.IDOC_ID = " + oLinkCreationModeData.MainDocumentID + " AND DOC_INFO_LINKS.INT_REV_NO = " + oLinkCreationModeData.MainDocumentRevNo + " UNION SELECT DOC_INFO_REV.IDOC_ID, DOC_INFO_REV.INT_REV_NO as REVISION_NO, DOC_INFO_REV.DOC_NO, DOC_INFO_REV.REV_NO_VALUE, DOC_INFO_REV.DOC_DESCRIPTION,   FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_REV.SHEET_NO, DOC_INFO_REV.GENO_KEY,GENEALOGY.GENEALOGY_STRING , DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM DOC_INFO_REV INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID INNER JOIN GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY INNER JOIN DOC_INFO_LINKS ON DOC_INFO_REV.IDOC_ID = DOC_INFO_LINKS.X_IDOC_ID AND DOC_INFO_REV.INT_REV_NO = DOC_INFO_LINKS.X_INT_REV_NO LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO_REV.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE WHERE  DOC_INFO_LINKS.IDOC_ID = " + oLinkCreationModeData.MainDocumentID + " AND DOC_INFO_LINKS.INT_REV_NO = " + oLinkCreationModeData.MainDocumentRevNo;
                }

                DataSet oDsDetails = new DataSet();
                if (oTools.GetData(oTools.Native, sSql, ref oDsDetails, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);
                if (oDsDetails == null || oDsDetails.Tables.Count == 0) throw new Exception("Failed to read linking information");

                // The table is built only when the caller passes none. A populated oDsLinks keeps
                // its rows, and only its match columns are refreshed, so new rows in oDsXrefs are
                // not added on later calls.
                if (oDsLinks == null || oDsLinks.Tables.Count == 0)
                {
                    oDsLinks = new DataSet();
                    // Copy() duplicates structure and rows, so the caller's xref table is not
                    // changed by the columns added below.
                    oDsLinks.Tables.Add(oDsXrefs.Tables[0].Copy());

                    // These columns, together with the xref table's own FileName, FileSize and
                    // FullFileName, are what CheckLinkTableIsValid requires.
                    oDsLinks.Tables[0].Columns.Add("SAVED_IN_WRENCH", typeof(int));
                    oDsLinks.Tables[0].Columns.Add("IDOC_ID", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("DOC_NO", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("REVISION_NO", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("REV_NO_VALUE", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("DOC_DESCRIPTION", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("SHEET_NO", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("GENO_KEY", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("SHT_SIZE", typeof(string));
                    oDsLinks.Tables[0].Columns.Add("SHT_DESC", typeof(string));
                    oDsLinks.Tables[0].TableName = "FILE_LINK_LIST";

                    if (oLinkCreationModeData.eLinkCreationMode == DocumentTools.LinkCreationMode.CheckIn)
                    {
                        // Two copies of the current DB links: DELETED_LIST is pruned below to the
                        // links no longer among the xrefs, while DB_LINK_LIST keeps the full set.
                        oDsLinks.Tables.Add(oDsDetails.Tables[1].Copy());
                        oDsLinks.Tables[1].TableName = "DELETED_LIST";

                        oDsLinks.Tables.Add(oDsDetails.Tables[1].Copy());
                        oDsLinks.Tables[2].TableName = "DB_LINK_LIST";
                    }

                    oDsLinks.AcceptChanges();
                }

                foreach (DataRow oDr in oDsLinks.Tables[0].Rows)
                {
                    // Single quotes are doubled so that a file name like O'Brien.dwg stays a valid
                    // DataTable.Select literal; Select compares without regard to case by default,
                    // so mixed-case names match the upper-case stored names.
                    string sFilter = "ORIGINAL_F_NAME = '" + oDr["FileName"].ToString().Replace("'", "''") + "'";
                    // When several stored documents share the file name, the first row in DOC_NO
                    // order wins.
                    if (oDsDetails.Tables[0].Select(sFilter).Length > 0)
                    {
                        DataRow oDrResult = oDsDetails.Tables[0].Select(sFilter)[0];

                        // The flag records whether a stored document was found (1) or not (0);
                        // AssignDefaultsForLinks fills defaults only for rows not flagged 1.
                        oDr["SAVED_IN_WRENCH"] = 1;
                        oDr["IDOC_ID"] = oDrResult["IDOC_ID"];
                        oDr["DOC_NO"] = oDrResult["DOC_NO"];
                        oDr["REVISION_NO"] = oDrResult["REVISION_NO"];
                        oDr["REV_NO_VALUE"] = oDrResult["REV_NO_VALUE"];
                        oDr["DOC_DESCRIPTION"] = oDrResult["DOC_DESCRIPTION"];
                        oDr["SHEET_NO"] = oDrResult["SHEET_NO"];
                        oDr["GENO_KEY"] = oDrResult["GENO_KEY"];
                        oDr["GENEALOGY_STRING"] = oDrResult["GENEALOGY_STRING"];
                        oDr["SHT_SIZE"] = oDrResult["SHT_SIZE"];
                        oDr["SHT_DESC"] = oDrResult["SHT_DESC"];
                    }
                    else
                    {
                        oDr["SAVED_IN_WRENCH"] = 0;
                    }
                }

                oDsLinks.AcceptChanges();

                // Defaults go in after matching, so they touch only rows that found no stored
                // document.
                if (AssignDefaultsForLinks(ref oDsLinks, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);

                //Check internal links (The Newly linked xrefs with same of the existing), Defaults may get override by this method with corelevant data
                if (oLinkCreationModeData.eLinkCreationMode == DocumentTools.LinkCreationMode.CheckIn)
                {
                    // In CheckIn mode a row whose IDOC_ID equals an existing link takes that
                    // link's details. Unmatched rows have a null IDOC_ID, whose text is empty, so
                    // they never match here.
                    foreach (DataRow oDr in oDsLinks.Tables[0].Rows)
                    {
                        foreach (DataRow oDrResult in oDsLinks.Tables[1].Rows)
                        {
                            if (oDr["IDOC_ID"].ToString().Equals(oDrResult["IDOC_ID"].ToString()))
                            {
                                oDr["DOC_NO"] = oDrResult["DOC_NO"];
                                oDr["REVISION_NO"] = oDrResult["REVISION_NO"];
                                oDr["DOC_DESCRIPTION"] = oDrResult["DOC_DESCRIPTION"];
                                oDr["REV_NO_VALUE"] = oDrResult["REV_NO_VALUE"];
                                oDr["ORIGINAL_F_NAME"] = oDrResult["ORIGINAL_F_NAME"];
                                oDr["FILE_TYPE"] = oDrResult["FILE_TYPE"];
                                oDr["SOURCE_LOCATION"] = oDrResult["SOURCE_LOCATION"];
                                break;
                            }
                        }
                    }

                    //Check deleted links (link type is not enough for check)
                    for (int iCol = 0; iCol < oDsLinks.Tables[1].Rows.Count; iCol++)
                    {
                        sWhere = "IDOC_ID = " + oDsLinks.Tables[1].Rows[iCol]["IDOC_ID"].ToString();
                        if (oDsLinks.Tables[0].Select(sWhere).Length > 0)
                        {
                            oDsLinks.Tables[1].Rows[iCol].Delete();
                            // AcceptChanges removes the deleted row from the collection and shifts
                            // the next row into this index, so iCol is stepped back to recheck it.
                            // Example: with rows 5, 7, 9, deleting 7 puts 9 at index 1, and the
                            // decrement makes the next pass look at index 1 again.
                            oDsLinks.AcceptChanges();

                            iCol--;
                        }
                    }

                    oDsLinks.AcceptChanges();
                }

                return 1;
            }
            catch (Exception Ex)
            {
                ErrorOnFailure = Ex.Message;

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { };

                return -1;
            }
        }

        /// <summary>
        /// Fills placeholder details for link rows whose SAVED_IN_WRENCH is not 1, using the first
        /// row of DOC_LINK_DEFAULTS. When no default row exists, it returns 1 and leaves those rows
        /// unfilled. A null SAVED_IN_WRENCH becomes an empty string, fails Convert.ToInt32 and
        /// yields -1.
        /// </summary>
        public int AssignDefaultsForLinks(ref DataSet oDsLinks, ref string ErrorOnFailure)
        {
            try
            {
                if (CheckLinkTableIsValid(oDsLinks, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);

                string[] sSql = new string[1];

                DataSet oDs_Defaults = new DataSet();
                // The INNER JOIN on GENEALOGY drops default rows without a matching genealogy,
                // while the LEFT JOIN keeps defaults with no sheet size, giving empty size fields.
                sSql[0] = "*, SELECT GENEALOGY.GENEALOGY_STRING,GENEALOGY.GENO_KEY, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM DOC_LINK_DEFAULTS INNER JOIN GENEALOGY ON DOC_LINK_DEFAULTS.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR ON DOC_LINK_DEFAULTS.SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE";
                if (oTools.GetData(oTools.Native, sSql, ref oDs_Defaults, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);
                if (oDs_Defaults == null || oDs_Defaults.Tables.Count == 0) throw new Exception("Failed to read linking defaults");

                if (oDs_Defaults.Tables[0].Rows.Count == 0) return 1;

                foreach (DataRow dr in oDsLinks.Tables[0].Rows)
                {
                    if (Convert.ToInt32(dr["SAVED_IN_WRENCH"].ToString()) != 1)
                    {
                        // An unmatched xref gets its file name as both document number and
                        // description, sheet "1", and the default genealogy and sheet size.
                        dr["DOC_NO"] = dr["FileName"].ToString();
                        dr["DOC_DESCRIPTION"] = dr["FileName"].ToString();
                        dr["SHEET_NO"] = "1";
                        dr["GENO_KEY"] = oDs_Defaults.Tables[0].Rows[0]["GENO_KEY"].ToString();
                        dr["GENEALOGY_STRING"] = oDs_Defaults.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                        dr["SHT_SIZE"] = oDs_Defaults.Tables[0].Rows[0]["SHT_SIZE"].ToString();
                        dr["SHT_DESC"] = oDs_Defaults.Tables[0].Rows[0]["SHT_DESC"].ToString();
                    }
                }

                return 1;
            }
            catch (Exception Ex)
            {
                ErrorOnFailure = Ex.Message;

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { };

                return -1;
            }
        }

        /// <summary>
        /// Checks only that FILE_LINK_LIST has the 14 named columns; rows are not inspected, so an
        /// empty table passes. A missing column is raised and caught here, so it is logged before
        /// -1 is returned.
        /// </summary>
        public int CheckLinkTableIsValid(DataSet oDsLinks, ref string ErrorOnFailure)
        {
            try
            {
                if (oDsLinks == null || oDsLinks.Tables.Count == 0 ||
                    !oDsLinks.Tables[0].Columns.Contains("SAVED_IN_WRENCH") ||
                    !oDsLinks.Tables[0].Columns.Contains("IDOC_ID") ||
                    !oDsLinks.Tables[0].Columns.Contains("DOC_NO") ||
                    !oDsLinks.Tables[0].Columns.Contains("REVISION_NO") ||
                    !oDsLinks.Tables[0].Columns.Contains("REV_NO_VALUE") ||
                    !oDsLinks.Tables[0].Columns.Contains("DOC_DESCRIPTION") ||
                    !oDsLinks.Tables[0].Columns.Contains("SHEET_NO") ||
                    !oDsLinks.Tables[0].Columns.Contains("GENEALOGY_STRING") ||
                    !oDsLinks.Tables[0].Columns.Contains("GENO_KEY") ||
                    !oDsLinks.Tables[0].Columns.Contains("SHT_SIZE") ||
                    !oDsLinks.Tables[0].Columns.Contains("SHT_DESC") ||
                    !oDsLinks.Tables[0].Columns.Contains("FileName") ||
                    !oDsLinks.Tables[0].Columns.Contains("FileSize") ||
                    !oDsLinks.Tables[0].Columns.Contains("FullFileName")
                    )
                    throw new Exception("Lining information is not yet populated");

                return 1;
            }
            catch (Exception Ex)
            {
                ErrorOnFailure = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { };

                return -1;
            }
        }

        /// <summary>
        /// Opens frmAddDocument modally in link-creation mode, seeded from oLinkCreationData, with
        /// the xref details given to the form's constructor. After the dialog closes, riDocID takes
        /// the form's DocumentID and the chosen workflow team id and name are written back into
        /// oLinkCreationData. The result is 1 whenever the dialog opens and closes without an
        /// exception, whatever the user did in it.
        /// </summary>
        public int Add(ref LinkCreationData oLinkCreationData, ref int riDocID, ref DataSet oDsXrefDetails, ref string rsErr)
        {
            int iReturn = -1;
            string[] sSql = new string[1];
            DataSet oDs1 = new DataSet();

            // The status text and wait cursor are reset after the try/catch, so they are cleared
            // on both success and failure.
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;


            try
            {
                //Add Document
                frmAddDocument frmAdd = new frmAddDocument(ref oTools, oDsXrefDetails);
                // Order details are passed only for a positive order id; otherwise the form keeps
                // its own defaults.
                if (oLinkCreationData.iOrderID > 0)
                {
                    int OrderID = oLinkCreationData.iOrderID;
                    frmAdd.OrderID = OrderID;
                    frmAdd.OrderNo = oLinkCreationData.OrderNo;
                }

                frmAdd.IDocNumberEQLToPartNoGenoCode = oLinkCreationData.DocNumberEQLToPartNoGenoCode;

                frmAdd.iPartID = oLinkCreationData.PartID;
                // iPartID is always passed, but the part number and description prefill the
                // document fields only when a part is set.
                if (oLinkCreationData.PartID != 0)
                {
                    frmAdd.DocumentNumber = oLinkCreationData.PartNo;
                    frmAdd.DocumentDesc = oLinkCreationData.PartDesc;
                }
                frmAdd.iFetch_Mode = oLinkCreationData.iFetch_Mode;
                frmAdd.iFetch_Option = oLinkCreationData.iFetch_Option;

                frmAdd.iFetchOption = oLinkCreationData.iFetchOption;
                frmAdd.iDisableFetchMode = oLinkCreationData.iDisableFetchMode;
                frmAdd.oLinkCreationData = oLinkCreationData;
                frmAdd.DocGenKey = oLinkCreationData.iGenoKey;
                frmAdd.IsLinkCreationMode = true;
                frmAdd.iDependent = oLinkCreationData.iDependent;
                frmAdd.isFirstTimeLoad = oLinkCreationData.isFirstTimeLoad;
                frmAdd.iParentAddedAsReleased = oLinkCreationData.iParentAddedAsReleased;
                frmAdd.ShowDialog();
                riDocID = frmAdd.DocumentID;
                oLinkCreationData.iWorkFLowTeamId = frmAdd.iWFTeamID;
                oLinkCreationData.sWorkFlowName = frmAdd.sWFTeamName;
                frmAdd.Dispose();

                iReturn = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                }
                catch { };
            }

            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iReturn;
        }


        /// <summary>
        /// Same flow as the overload above, except the xrefs go through SetXrefDataset after
        /// construction and isFirstTimeLoad is not passed to the form.
        /// </summary>
        public int Add(ref LinkCreationData oLinkCreationData, ref int riDocID, DataSet oDsXrefs, ref string rsErr)
        {
            int iReturn = -1;
            string[] sSql = new string[1];
            DataSet oDs1 = new DataSet();

            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;


            try
            {
                //Add Document
                frmAddDocument frmAdd = new frmAddDocument(ref oTools);
                if (oLinkCreationData.iOrderID > 0)
                {
                    int OrderID = oLinkCreationData.iOrderID;
                    frmAdd.OrderID = OrderID;
                    frmAdd.OrderNo = oLinkCreationData.OrderNo;

                }

                frmAdd.IDocNumberEQLToPartNoGenoCode = oLinkCreationData.DocNumberEQLToPartNoGenoCode;

                frmAdd.iPartID = oLinkCreationData.PartID;
                if (oLinkCreationData.PartID != 0)
                {
                    frmAdd.DocumentNumber = oLinkCreationData.PartNo;
                    frmAdd.DocumentDesc = oLinkCreationData.PartDesc;
                }
                frmAdd.iFetch_Option = oLinkCreationData.iFetch_Option;
                frmAdd.iFetch_Mode = oLinkCreationData.iFetch_Mode;

                frmAdd.iFetchOption = oLinkCreationData.iFetchOption;
                frmAdd.iDisableFetchMode = oLinkCreationData.iDisableFetchMode;
                frmAdd.oLinkCreationData = oLinkCreationData;
                frmAdd.DocGenKey = oLinkCreationData.iGenoKey;
                frmAdd.SetXrefDataset = oDsXrefs;
                frmAdd.IsLinkCreationMode = true;
                frmAdd.iDependent = oLinkCreationData.iDependent;
                frmAdd.iParentAddedAsReleased = oLinkCreationData.iParentAddedAsReleased;

                frmAdd.ShowDialog();
                riDocID = frmAdd.DocumentID;
                oLinkCreationData.iWorkFLowTeamId = frmAdd.iWFTeamID;
                oLinkCreationData.sWorkFlowName = frmAdd.sWFTeamName;
                frmAdd.Dispose();

                iReturn = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                }
                catch { };
            }

            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iReturn;
        }

        /// <summary>
        /// Shows the external link list for one document revision modally; returns 1 once it closes
        /// and -1 if opening it throws.
        /// </summary>
        public int ShowLinkingDetails(int DocID, int RevisionNumber, ref string ErrorOnFailure)
        {
            try
            {
                frmExternalLinkList fExternalLink = new frmExternalLinkList(ref oTools);

                fExternalLink.iDocID = DocID;
                fExternalLink.iRevisionNo = RevisionNumber;

                fExternalLink.ShowDialog();

                return 1;
            }
            catch (Exception Ex)
            {
                ErrorOnFailure = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                }
                catch { };

                return -1;
            }
        }

        #endregion

        /// <summary>
        /// Shows, hides and orders the items of context menu cmnuMenu as the user configured them
        /// for the form, project and menu (MENU_ITEM_DETAILS); unconfigured items stay as they are.
        /// </summary>
        public void CorrectMenuPosition(ref ContextMenuStrip cmnuMenu, string sFormName, string sMenuName, string sProject, Enumerators.ConfigureDetail eConfigureDetail)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            try
            {
                // The values after sErr line up in order with @p0 to @p4; a null project or menu
                // name becomes an empty string. Denied items are filtered out, so they are neither
                // moved nor touched.
                if (RunSql("SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO FROM MENU_ITEM_DETAILS MID INNER JOIN FORM_MENU_MSTR FMM ON MID.MENU_ID = FMM.MENU_ID " +
                           "WHERE FMM.LOGIN_NAME = @p0 AND FMM.FORM_NAME = @p1 AND FMM.PROJECT = @p2 AND FMM.MENU_NAME = @p3 AND FMM.OBJECT = @p4 " +
                           "AND (MID.IS_DENIED IS NULL OR MID.IS_DENIED = 0) ORDER BY MID.SL_NO", ref oDs, ref sErr, oTools.LoginName, sFormName, sProject ?? string.Empty, sMenuName ?? string.Empty, (int)eConfigureDetail) != 1)
                    throw new Exception(sErr);
                // iPos advances only for items found in the menu, so the configured items are
                // packed at the top in SL_NO order. Example: menu A, B, C with rows for C then A
                // ends as C, A, B. Math.Min keeps the insert index within the item count.
                int iPos = 0;
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                {
                    // The search covers only top-level items (searchAllChildren is false), so
                    // names of submenu items are skipped.
                    ToolStripItem[] aoItems = cmnuMenu.Items.Find(oDr["MENU_ITEM_NAME"].ToString(), false);
                    if (aoItems.Length == 0) continue;
                    cmnuMenu.Items.Remove(aoItems[0]);
                    cmnuMenu.Items.Insert(Math.Min(iPos++, cmnuMenu.Items.Count), aoItems[0]);
                    // Only a VISIBLE value of "0" hides an item; any other value, including null
                    // (empty text), shows it.
                    aoItems[0].Visible = oDr["VISIBLE"].ToString() != "0";
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the menu is left in whatever order it reached.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
            }
        }

        /// <summary>
        /// The navigation items the user configured for form sFormName of module sModule
        /// (MENU_ITEM_NAME, VISIBLE, NAVBAR_GROUP_NAME). 1 = some found, 0 = none, -1 = failure.
        /// </summary>
        public int GetCustomNavbarItems(ref DevExpress.XtraNavBar.NavBarControl nbcControl, ref DataSet roDs, string sFormName, string sModule, int iObject, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // Unlike CorrectMenuPosition there is no MENU_NAME filter, so items of all groups
                // come back, with the group name aliased as NAVBAR_GROUP_NAME and sModule matched
                // against PROJECT. roDs is replaced before the query runs.
                if (RunSql("SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, FMM.MENU_NAME AS NAVBAR_GROUP_NAME FROM MENU_ITEM_DETAILS MID INNER JOIN FORM_MENU_MSTR FMM ON MID.MENU_ID = FMM.MENU_ID " +
                           "WHERE FMM.LOGIN_NAME = @p0 AND FMM.FORM_NAME = @p1 AND FMM.PROJECT = @p2 AND FMM.OBJECT = @p3 AND (MID.IS_DENIED IS NULL OR MID.IS_DENIED = 0) ORDER BY MID.SL_NO",
                           ref roDs, ref rsErr, oTools.LoginName, sFormName, sModule, iObject) != 1)
                    throw new Exception(rsErr);
                return roDs.Tables[0].Rows.Count > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The selected rows of oView (the focused one when none is selected), one per sIdColumn,
        /// in roDs.Tables[0]; Utilities.DocumentTools collects them.
        /// </summary>
        public int GetGridsSelectedObjectsAndGroupedObjects(DevExpress.XtraGrid.Views.Grid.GridView oView, string sIdColumn, ref DataSet roDs, string sFilter)
        {
            // A new Utilities.DocumentTools is created for each call with this instance's oTools.
            return new Utilities.DocumentTools(ref oTools).GetGridsSelectedObjectsAndGroupedObjects(oView, sIdColumn, ref roDs, sFilter);
        }

        /// <summary>
        /// Asks whether to go on, unless the user chose not to be asked again; rbChanged is true
        /// when the operation may go on. 1, or -1 on error.
        /// </summary>
        public int ShowRememberMessage(bool bReset, Enumerators.MessagesDialog.MessageType eMessage, ref bool rbChanged)
        {
            // Delegates to a fresh Utilities.DocumentTools sharing oTools; rbChanged is passed
            // through by ref.
            return new Utilities.DocumentTools(ref oTools).ShowRememberMessage(bReset, eMessage, ref rbChanged);
        }
    }
}
