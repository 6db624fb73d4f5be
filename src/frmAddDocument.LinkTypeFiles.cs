/*
 * Checks whether a file being added has a link-enabled type and, if so, validates it and gathers
 * its reference data before the document is saved. HandleLinktypefile first reloads the link-type
 * table through ShowInitialDetailsforSheetNoandLinks and matches the file's extension against it.
 * It then rejects duplicate names and unsupported applications and builds a dataset with
 * SOURCE_DATA and CREATION_DATA tables that describe the new document. Depending on the mode and
 * file type, it scans the file for references, fills an xref dataset with MakeXrefDataSet,
 * AddDocumentDetailsToDataset and ResetWrenchStatus, and passes both datasets to a DocumentTools
 * reference handler. Results go back through the ref parameters and form fields such as iDocID,
 * which the method sets to -1 on each rejection or cancel it raises itself.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region "Methods"

        /// <summary>
        /// Returns 1 when the file may be saved, which includes a file whose type is not
        /// link-enabled at all. Returns -1 when the file is rejected or the user cancels.
        /// Rejections raised as ApplicationException are shown in a warning box. Any other
        /// exception is logged and its message returned in rsErr, with no box. oDsDocumentDetials
        /// is replaced with a new dataset and bClearXrefPath set to false before any check, so
        /// callers never get values left from an earlier call.
        /// </summary>
        private int HandleLinktypefile(bool bCopiedToTemp, string sCopiedOutPath, ref bool bClearXrefPath, ref DataSet oDsDocumentDetials, ref DataSet oDsXrefs, ref string rsErr)
        {
            string sErr = string.Empty;
            string sInfo = string.Empty;
            string[] sSQL = null;
            DataSet oDs = null;
            DataRow oRow = null;
            DataTable oDtSourceData;
            DataTable oDtCreationData;
            oDsDocumentDetials = new DataSet();

            DocumentTools m_objDocTool = null;
            bClearXrefPath = false;

            // Both flags are read from the matched link-type row. int.TryParse leaves 0 when the
            // column is empty or not a number, so the -1 start value survives only when no row
            // matches.
            int iAutoXrefAttach = -1;
            int iXrefMandatory = -1;

            int iRetVal = -1;

            // isValidate gates the reference-handler calls below; when it is false the handler is
            // not called. It starts true, is cleared when bCadLibNil is set, and may be recomputed
            // from the scanned references in the DWG path.
            bool isValidate = true;

            // Set only when a DWG scan collects references; it is then passed to the handler in
            // the plain branch as its attach-form flag.
            bool isShowAttachXrefForm = false;
            // Local fetch option. It is read from the user's settings only in link-creation mode,
            // so in the other branches it is 0 whenever it is written to FETCH_OPTION.
            int iFetchOption = 0;
            try
            {
                // In link-creation mode the system has already chosen the file, so the save must
                // come from option 0, with a non-empty name equal to
                // oLinkCreationData.FullFileName. The string comparison is ordinal and
                // case-sensitive, so a path that differs only in letter case is rejected.
                if (IsLinkCreationMode == true)
                {
                    if (SelectedOption != 0)
                    {
                        iDocID = -1;
                        sErr = "While adding links to a selected file you can save it only from 'File on disk' section";
                        throw (new System.ApplicationException(sErr));
                    }
                    else if (txtFN.Text.Length == 0)
                    {
                        iDocID = -1;
                        sErr = "While adding links to a selected file you cannot save it as a blank file";
                        throw (new System.ApplicationException(sErr));
                    }


                    else if (!sFILEFULLNAME.Equals(oLinkCreationData.FullFileName))
                    {
                        iDocID = -1;
                        sErr = "While adding links to a selected file you cannot change the file name which is already selected by the system" + Environment.NewLine + Environment.NewLine +
                            "System identified link file location: " + oLinkCreationData.FullFileName + Environment.NewLine +
                             "Current file location selected: " + sFILEFULLNAME;
                        throw (new System.ApplicationException(sErr));
                    }
                }

                // bCadLibNil switches validation off here; the DWG path below may switch it back
                // on after scanning the file's references.
                if (bCadLibNil == true)
                {
                    isValidate = false;
                }
                // Must run before the extension lookup. It reloads oDsLinksTypes and clears
                // ALLOW_LINKING for types not enabled for this order, which the filter below
                // relies on. It may also fill an empty sheet number.
                ShowInitialDetailsforSheetNoandLinks(iORDERID);

                //Check for Link File
                if (sFILETYPE.Trim().Length > 0)
                {
                    // Example: a file type of ' .dwg ' becomes '.DWG', so only a row with
                    // EXTENSION '.DWG' and ALLOW_LINKING 1 matches. If the type table failed to
                    // load or has no rows, the whole link path is skipped and the method returns
                    // 1.
                    string sLinkTypeFilter = "EXTENSION =  '" + oTools.CompileSQL(sFILETYPE.Trim().ToUpper()) + "' AND ALLOW_LINKING = 1";
                    if (oDsLinksTypes != null && oDsLinksTypes.Tables.Count > 0 && oDsLinksTypes.Tables[0].Rows.Count > 0)
                    {
                        if (oDsLinksTypes.Tables[0].Select(sLinkTypeFilter).Length > 0)
                        {
                            // Only the first matching row is read for the flags. The name used in
                            // the duplicate check below is the file name in upper case.
                            sLINKNAME = sFILENAME.ToUpper();
                            int.TryParse(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["PROCESS_XREF_AUTOMATICALLY"].ToString(), out iAutoXrefAttach);
                            int.TryParse(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["IS_XREF_MANDATORY"].ToString(), out iXrefMandatory);
                            // A link-enabled type cannot come from the option named
                            // WrenchDocuments, nor be saved blank from Selectfileorfolder. Other
                            // options go on to the checks below.
                            if (SelectedOption == FileOptions.WrenchDocuments)
                            {
                                iDocID = -1;
                                sErr = "The given file type is 'External Link' enabled and can be only added from 'File on Disk' section or from mapped template section";
                                throw (new System.ApplicationException(sErr));
                            }
                            else if (SelectedOption == FileOptions.Selectfileorfolder && txtFN.Text.Length == 0)
                            {
                                iDocID = -1;
                                sErr = "The given file type is 'External Link' enabled you cannot save it as a blank file";
                                throw (new System.ApplicationException(sErr));
                            }
                            else
                            {
                                sSQL = new string[1];
                                oDs = new DataSet();

                                // Counts documents in the same order whose stored original file
                                // name equals the upper-cased name. The check is limited to one
                                // order, so the same file name in another order does not block the
                                // save.
                                sSQL[0] = "*, SELECT COUNT(DI.IDOC_ID) AS ROW_COUNT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE FI.ORIGINAL_F_NAME=  N'"
                                                            + oTools.CompileSQL(sLINKNAME) + "' AND DI.ORDER_ID = " + iORDERID.ToString();

                                // A GetData result below 1 counts as a failed query, and its info
                                // text is shown as the warning.
                                if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sInfo) < 1)
                                {
                                    iDocID = -1;
                                    throw (new System.ApplicationException(sInfo));
                                }
                                else
                                {
                                    // Any count above zero blocks the save, because the error text
                                    // requires file names of this kind to be unique.
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && Convert.ToInt32(oDs.Tables[0].Rows[0]["ROW_COUNT"].ToString()) > 0)
                                    {
                                        iDocID = -1;
                                        sErr = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                                        throw (new System.ApplicationException(sErr));
                                    }
                                    // ASSOCIATED_APPLICATION must be one of 0 through 5; a value
                                    // such as 7 raises the 'only supported' warning. An empty or
                                    // non-numeric value makes Convert.ToInt32 throw a
                                    // FormatException instead. That exception takes the
                                    // logged-error path and sets rsErr rather than showing a
                                    // warning.
                                    if (Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 0
                                        && Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 1
                                        && Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 2
                                        && Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 3
                                        && Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 4
                                        && Convert.ToInt32(oDsLinksTypes.Tables[0].Select(sLinkTypeFilter)[0]["ASSOCIATED_APPLICATION"].ToString()) != 5)
                                    {
                                        iDocID = -1;
                                        sErr = "Currently the linking with AutoCAD/Microstation/SolidEdge/SolidWorks/Inventor is only supported";
                                        throw (new System.ApplicationException(sErr));
                                    }

                                    // For Selectfileorfolder, the first file handled while the
                                    // shared main-file slot is blank claims it. A short-lived
                                    // DocumentTools clears the global xref table, and the slot is
                                    // set to this file's name without its folder. While the slot
                                    // is filled, later calls leave both the table and the name
                                    // untouched.
                                    if (SelectedOption == FileOptions.Selectfileorfolder)
                                    {
                                        if (Shared.Tools.sXrefMainFile.Trim().Length <= 0)
                                        {
                                            m_objDocTool = new DocumentTools(ref oTools);
                                            m_objDocTool.ClearGlobalXrefTable();
                                            m_objDocTool = null;

                                            Shared.Tools.sXrefMainFile = System.IO.Path.GetFileName(txtFN.Text.Trim());
                                        }
                                    }
                                    oRow = null;
                                    // SOURCE_DATA holds one row describing the new document, and
                                    // CREATION_DATA holds one row of main-document ids and a mode.
                                    // The reference handlers receive both tables in this dataset.
                                    oDtSourceData = oDsDocumentDetials.Tables.Add("SOURCE_DATA");
                                    oDtSourceData.Columns.Add("IDOC_ID", typeof(int));
                                    oDtSourceData.Columns.Add("IORDER_ID", typeof(int));
                                    oDtSourceData.Columns.Add("IREV_NO", typeof(int));
                                    oDtSourceData.Columns.Add("SOURCE_FILE", typeof(string));
                                    oDtSourceData.Columns.Add("GENOKEY", typeof(int));
                                    oDtSourceData.Columns.Add("DOC_NO", typeof(string));
                                    oDtSourceData.Columns.Add("DOC_DESC", typeof(string));
                                    oDtSourceData.Columns.Add("MODE", typeof(int));
                                    oDtSourceData.Columns.Add("USER_REV_NO", typeof(string));
                                    oDtSourceData.Columns.Add("IREV_ID", typeof(int));
                                    oDtSourceData.Columns.Add("SHEET_SIZE", typeof(string));
                                    oDtSourceData.Columns.Add("WF_TEAM_ID", typeof(int));
                                    oDtSourceData.Columns.Add("WF_TEAM_NAME", typeof(string));
                                    oDtSourceData.Columns.Add("FETCH_MODE", typeof(int));
                                    oDtSourceData.Columns.Add("FETCH_OPTION", typeof(int));
                                    oDtSourceData.Columns.Add("DISABLE_FETCH", typeof(int));
                                    oDtSourceData.Columns.Add("IS_DEPENDENT", typeof(int));
                                    oDtSourceData.Columns.Add("IS_FIRSTTIME_LOAD", typeof(int));
                                    if (!oDtSourceData.Columns.Contains("PART_NO"))
                                        oDtSourceData.Columns.Add("PART_NO", typeof(string));
                                    if (!oDtSourceData.Columns.Contains("PART_ID"))
                                        oDtSourceData.Columns.Add("PART_ID", typeof(int));



                                    oDtCreationData = oDsDocumentDetials.Tables.Add("CREATION_DATA");
                                    oDtCreationData.Columns.Add("MAIN_IDOC_ID", typeof(int));
                                    oDtCreationData.Columns.Add("MAIN_IREV_NO", typeof(int));
                                    oDtCreationData.Columns.Add("MODE", typeof(int));

                                    // Accepting after the schema is built leaves the dataset with
                                    // no pending changes before any rows are added.
                                    oDsDocumentDetials.AcceptChanges();

                                    oRow = oDsDocumentDetials.Tables["SOURCE_DATA"].NewRow();
                                    oRow["IDOC_ID"] = iDocID;
                                    oRow["DOC_NO"] = sDOCNUMBER;
                                    oRow["DOC_DESC"] = sDOCDESCRIPTION;
                                    oRow["IORDER_ID"] = iORDERID;
                                    oRow["IREV_NO"] = iINTREVNO;


                                    // When the file was copied to a temporary folder, the handler
                                    // reads the copy; otherwise it reads the original path.
                                    if (bCopiedToTemp == true)
                                    {
                                        oRow["SOURCE_FILE"] = sCopiedOutPath;
                                    }
                                    else
                                    {
                                        oRow["SOURCE_FILE"] = sFILEFULLNAME;
                                    }
                                    oRow["GENOKEY"] = iDOC_GENO_Key;

                                    // Fixed values for a new document: mode 0, and -1 for the
                                    // revision ids and sheet size. USER_REV_NO and SHEET_SIZE are
                                    // string columns, so they hold the text '-1'.
                                    oRow["MODE"] = 0;
                                    oRow["USER_REV_NO"] = -1;
                                    oRow["IREV_ID"] = -1;
                                    oRow["SHEET_SIZE"] = -1;
                                    // The part columns are filled from the first part-info row
                                    // when one is loaded. Otherwise they stay DBNull unless a BOM
                                    // or part branch below sets them.
                                    if (oDsPartInfo != null && oDsPartInfo.Tables.Count > 0 && oDsPartInfo.Tables[0].Rows.Count > 0)
                                    {
                                        oRow["PART_NO"] = oDsPartInfo.Tables[0].Rows[0]["PART_NO"];
                                        oRow["PART_ID"] = oDsPartInfo.Tables[0].Rows[0]["PART_ID"];
                                    }
                                    // Workflow team columns are written only for a document not
                                    // added as released. PreDefined copies the form's team only
                                    // when its name is non-empty and its id is above 0. Manual
                                    // needs at least one manual user row and uses team id 1 named
                                    // MANUAL ROUTING. A release-transmittal document instead
                                    // clears the form's team fields and leaves the columns DBNull.
                                    // The iWFTeamID and sWFTeamName set here are later passed to
                                    // CollectXrefPath.
                                    if (chkAddAsReleased.Checked == false)
                                    {
                                        if (sSelectedWorkFlowType == "PreDefined")
                                        {
                                            if (bNewDocForReleaseTransmittal == true)
                                            {
                                                iWFTEAMID = -1;
                                                sWFTEAMNAME = string.Empty;
                                            }
                                            else
                                            {
                                                iWFTeamID = iWFTEAMID;
                                                sWFTeamName = sWFTEAMNAME;

                                                if (sWFTeamName.Length > 0 && iWFTeamID > 0)
                                                {
                                                    oRow["WF_TEAM_ID"] = iWFTeamID;
                                                    oRow["WF_TEAM_NAME"] = sWFTeamName.Trim();
                                                }
                                            }
                                        }
                                        else if (sSelectedWorkFlowType == "Manual")
                                        {
                                            if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                                            {
                                                if (bNewDocForReleaseTransmittal == true)
                                                {
                                                    iWFTEAMID = -1;
                                                    sWFTEAMNAME = string.Empty;
                                                    iWFTeamID = -1;

                                                }
                                                else
                                                {
                                                    oRow["WF_TEAM_ID"] = 1;
                                                    oRow["WF_TEAM_NAME"] = "MANUAL ROUTING";
                                                    iWFTeamID = 1;
                                                    sWFTeamName = "MANUAL ROUTING";
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A document added as released in link-creation mode
                                        // carries no team, so the team fields are reset.
                                        if (IsLinkCreationMode == true)
                                        {
                                            iWFTeamID = -1;
                                            sWFTeamName = String.Empty;
                                        }
                                    }
                                    // Fetch settings come from the form's current fields. The
                                    // plain DWG branch may overwrite FETCH_MODE and FETCH_OPTION
                                    // after the handler runs.
                                    oRow["FETCH_MODE"] = iFetch_Mode;
                                    oRow["FETCH_OPTION"] = iFetch_Option;
                                    oRow["DISABLE_FETCH"] = iDisableFetchMode;
                                    oRow["IS_DEPENDENT"] = iDependent;
                                    oRow["IS_FIRSTTIME_LOAD"] = isFirstTimeLoad;

                                    // Accepting after each add keeps the rows in the Unchanged
                                    // state. SOURCE_DATA row 0 is the row that later branches
                                    // update by index.
                                    oDsDocumentDetials.Tables["SOURCE_DATA"].Rows.Add(oRow);
                                    oDsDocumentDetials.AcceptChanges();

                                    oRow = null;
                                    // CREATION_DATA gets mode 0 with -1 ids; the link-creation
                                    // branch reads this mode back.
                                    oRow = oDsDocumentDetials.Tables["CREATION_DATA"].NewRow();
                                    oRow["MAIN_IDOC_ID"] = -1;
                                    oRow["MAIN_IREV_NO"] = -1;
                                    oRow["MODE"] = 0;
                                    oDsDocumentDetials.Tables["CREATION_DATA"].Rows.Add(oRow);
                                    oDsDocumentDetials.AcceptChanges();

                                    // One DocumentTools instance serves every handler call in this
                                    // run and is released in the finally block.
                                    m_objDocTool = new DocumentTools(ref oTools);

                                    // Added For Labeling
                                    m_objDocTool.AddedAsReleased = chkAddAsReleased.Checked ? 1 : 0;

                                    // In link-creation mode the file is scanned for references
                                    // only when the library file named in the check exists in the
                                    // application's base directory. Otherwise iIsXref stays 0, and
                                    // the method returns 1 without calling the handler.
                                    if (IsLinkCreationMode == true)
                                    {
                                        int iIsXref = 0;
                                        AppLink.WrenchAutoCADLink objLink = new AppLink.WrenchAutoCADLink();
                                        if (oDsDocumentDetials.Tables["CREATION_DATA"].Rows[0] != null)
                                        {
                                            int iCreateMode = -1;
                                            int.TryParse(oDsDocumentDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString(), out iCreateMode);




                                            if (iCreateMode == 0)
                                            {
                                                // HasXref reports through iIsXref whether the file
                                                // has references; only a value above 0 leads to the
                                                // fetch lookup and the handler.
                                                if (System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")) == true)
                                                {
                                                    objLink.HasXref(txtFN.Text.Trim(), ref iIsXref, ref sInfo);
                                                }
                                            }
                                            else
                                            {
                                                if (System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")) == true)
                                                {
                                                    objLink.HasXref(txtFN.Text.Trim(), ref iIsXref, ref sInfo);
                                                }
                                            }
                                        }
                                        // Fetch mode comes from the user's settings for this login
                                        // and file type. If there is no such row, it falls back to
                                        // the link-type row for the extension, which supplies no
                                        // fetch option. If neither query returns a row, iFetchMode
                                        // keeps its previous form value.
                                        if (iIsXref > 0)
                                        {
                                            string[] sFetch = new string[1];
                                            sFetch[0] = "*,SELECT FETCH_MODE, FETCH_OPTION,FILE_TYPE FROM USER_FETCH_MODE_SETTINGS  WHERE LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) + "' and FILE_TYPE=   N'" + oTools.CompileSQL(sFILETYPE) + "'";
                                            iRetVal = oTools.GetData(oTools.Native, sFetch, ref oDsFetchOptions, ref sInfo);

                                            if (oDsFetchOptions != null && oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                                            {
                                                int.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                                                int.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOption);
                                            }
                                            else
                                            {
                                                sFetch[0] = "*,SELECT FETCH_MODE, FILE_TYPE FROM DOC_LINK_TYPES  WHERE  EXTENSION =   N'" + oTools.CompileSQL(sFILETYPE.ToUpper()) + "'";

                                                iRetVal = oTools.GetData(oTools.Native, sFetch, ref oDsFetchOptions, ref sInfo);

                                                if (oDsFetchOptions != null && oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                                                {
                                                    int.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                                                }
                                            }
                                            // Fetch mode 1 calls the handler only when the
                                            // caller's oDsXrefs already holds XREFVIEW rows; any
                                            // other mode calls it whenever validation is on. A
                                            // handler result of 0 ends silently with -1, a result
                                            // of -1 shows sErr, and any other result goes on to
                                            // success.
                                            if (iFetchMode == 1)
                                            {
                                                if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                                                {
                                                    if (isValidate == true)
                                                    {

                                                        iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, ref oDsXrefs, ref bClearXrefPath, true, ref sErr);
                                                        if (iRetVal == 0)
                                                        {
                                                            iDocID = -1;
                                                            return -1;
                                                        }
                                                        if (iRetVal == -1)
                                                        {
                                                            iDocID = -1;
                                                            throw (new System.ApplicationException(sErr));
                                                        }
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                if (isValidate == true)
                                                {
                                                    iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, ref oDsXrefs, ref bClearXrefPath, true, ref sErr);
                                                    if (iRetVal == 0)
                                                    {
                                                        iDocID = -1;
                                                        return -1;
                                                    }
                                                    if (iRetVal == -1)
                                                    {
                                                        iDocID = -1;
                                                        throw (new System.ApplicationException(sErr));
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {


                                        // Outside link-creation mode, an empty full file name
                                        // skips every check. SLDPRT files and all other types take
                                        // separate paths.
                                        if (sFILEFULLNAME.Length > 0)
                                        {
                                            // A SLDPRT file goes to the handler only when
                                            // CheckDrawingHasXrefs reports 1. Any other answer
                                            // accepts the file without a handler call.
                                            if (sFILETYPE.ToUpper() == ".SLDPRT")
                                            {

                                                if (m_objDocTool.CheckDrawingHasXrefs(sFilePath, iDocID, -1) == 1)
                                                {
                                                    // From a BOM, the part comes from the first BOM
                                                    // row's CHILD_PART_ID and PART_NO when that column
                                                    // exists. Otherwise a known part id above 1 with a
                                                    // document number is used. Failing both, the handler
                                                    // runs without part data.
                                                    if (IsFromBOM == true)
                                                    {
                                                        if (!oDtSourceData.Columns.Contains("PART_ID"))
                                                            oDtSourceData.Columns.Add("PART_ID", typeof(int));
                                                        if (!oDtSourceData.Columns.Contains("PART_NO"))
                                                            oDtSourceData.Columns.Add("PART_NO", typeof(string));
                                                        if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                                                        {
                                                            if (oDsBomDtl.Tables[0].Columns.Contains("CHILD_PART_ID"))
                                                            {

                                                                oDtSourceData.Rows[0]["PART_ID"] = oDsBomDtl.Tables[0].Rows[0]["CHILD_PART_ID"].ToString();
                                                                oDtSourceData.Rows[0]["PART_NO"] = oDsBomDtl.Tables[0].Rows[0]["PART_NO"].ToString();
                                                            }
                                                        }
                                                        if (isValidate == true)
                                                        {
                                                            // This overload also receives the BOM details and
                                                            // the BOM document id by reference.
                                                            iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, oDsBomDtl, ref iBOMDocID, IsFromBOM, ref oDsXrefs, ref bClearXrefPath, ref sInfo);
                                                        }
                                                    }

                                                    else if (iPartID > 1 && DocumentNumber.Length > 0)
                                                    {
                                                        if (!oDtSourceData.Columns.Contains("PART_ID"))
                                                            oDtSourceData.Columns.Add("PART_ID", typeof(int));
                                                        if (!oDtSourceData.Columns.Contains("PART_NO"))
                                                            oDtSourceData.Columns.Add("PART_NO", typeof(string));
                                                        oDtSourceData.Rows[0]["PART_ID"] = iPartID;
                                                        oDtSourceData.Rows[0]["PART_NO"] = DocumentNumber;
                                                        if (isValidate == true)
                                                        {
                                                            iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, oDsBomDtl, ref iBOMDocID, IsFromBOM, ref oDsXrefs, ref bClearXrefPath, ref sInfo);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (isValidate == true)
                                                        {
                                                            // Without BOM or part data, the handler runs with
                                                            // its attach-form flag set to false.
                                                            iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, ref oDsXrefs, ref bClearXrefPath, ref sInfo, false);
                                                        }
                                                    }
                                                    // In this branch any result of 0 or below is raised
                                                    // as a warning with sInfo, so 0 is not a silent
                                                    // cancel here.
                                                    if (iRetVal <= 0)
                                                    {
                                                        iDocID = -1;
                                                        throw (new System.ApplicationException(sInfo));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // For DWG, when the library file is present, the
                                                // caller's oDsXrefs is replaced by a fresh
                                                // FILES/GENEALOGY dataset. CollectXrefPath then
                                                // receives it along with the file name and the team
                                                // chosen above.
                                                if (sFILETYPE.ToUpper().Equals(".DWG"))
                                                {
                                                    if (System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")) == true)
                                                    {
                                                        AppLink.WrenchAutoCADLink objLink = new AppLink.WrenchAutoCADLink();
                                                        // MakeXrefDataSet must run first, because
                                                        // AddDocumentDetailsToDataset works on the FILES
                                                        // table it creates.
                                                        MakeXrefDataSet(ref oDsXrefs);
                                                        AddDocumentDetailsToDataset(ref oDsXrefs);

                                                        objLink.CollectXrefPath(ref oDsXrefs, txtFN.Text, ref sInfo, iWFTeamID, sWFTeamName);

                                                        if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables[0].Rows.Count > 0)
                                                        {
                                                            // the System shoud show Reference Attachment Form to get all the selections from user
                                                            isShowAttachXrefForm = true;
                                                            // Every reference row gets the order id, with a
                                                            // negative id written as -2. This matches the order
                                                            // value ResetWrenchStatus searches with; for
                                                            // example, iOrderID -1 gives ORDER_ID -2.
                                                            for (int iXrefRowCount = 0; iXrefRowCount < oDsXrefs.Tables[0].Rows.Count; iXrefRowCount++)
                                                            {
                                                                if (iOrderID < 0)
                                                                    oDsXrefs.Tables[0].Rows[iXrefRowCount]["ORDER_ID"] = -2;
                                                                else
                                                                    oDsXrefs.Tables[0].Rows[iXrefRowCount]["ORDER_ID"] = iOrderID;
                                                            }

                                                            oDsXrefs.AcceptChanges();
                                                            // Marks the rows already stored in the order with
                                                            // WRENCH_STATUS 1, so the next check finds only
                                                            // references still missing.
                                                            ResetWrenchStatus(oDsXrefs, ref sInfo);
                                                            if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables[0].Rows.Count > 0)
                                                            {
                                                                // Validation is recomputed here and replaces the
                                                                // bCadLibNil setting. When some non-root reference
                                                                // is not yet stored and references are optional
                                                                // (IS_XREF_MANDATORY 0), the handler runs only if
                                                                // PROCESS_XREF_AUTOMATICALLY is non-zero; if
                                                                // references are mandatory, it runs. When every
                                                                // non-root reference is stored, the handler is
                                                                // skipped. Example: mandatory 0, automatic 0 and one
                                                                // missing child give isValidate false and then
                                                                // iRetVal 1.
                                                                if (oDsXrefs.Tables[0].Select("WRENCH_STATUS = 0 AND IS_ROOT <> 1").Length > 0)
                                                                {
                                                                    if (iXrefMandatory == 0)
                                                                    {
                                                                        if (iAutoXrefAttach == 0)
                                                                            isValidate = false;
                                                                        else
                                                                            isValidate = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        isValidate = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    isValidate = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Part selection follows the SLDPRT branch, but with
                                                // validation off the result is set to 1, so the file
                                                // is accepted.
                                                if (IsFromBOM == true)
                                                {
                                                    if (!oDtSourceData.Columns.Contains("PART_ID"))
                                                        oDtSourceData.Columns.Add("PART_ID", typeof(int));
                                                    if (!oDtSourceData.Columns.Contains("PART_NO"))
                                                        oDtSourceData.Columns.Add("PART_NO", typeof(string));
                                                    if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                                                    {
                                                        if (oDsBomDtl.Tables[0].Columns.Contains("CHILD_PART_ID"))
                                                        {

                                                            oDtSourceData.Rows[0]["PART_ID"] = oDsBomDtl.Tables[0].Rows[0]["CHILD_PART_ID"].ToString();
                                                            oDtSourceData.Rows[0]["PART_NO"] = oDsBomDtl.Tables[0].Rows[0]["PART_NO"].ToString();
                                                        }
                                                    }
                                                    if (isValidate == true)
                                                        iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, oDsBomDtl, ref iBOMDocID, IsFromBOM, ref oDsXrefs, ref bClearXrefPath, ref sInfo);
                                                    else
                                                        iRetVal = 1;
                                                }

                                                else if (iPartID > 1 && DocumentNumber.Length > 0)
                                                {
                                                    if (!oDtSourceData.Columns.Contains("PART_ID"))
                                                        oDtSourceData.Columns.Add("PART_ID", typeof(int));
                                                    if (!oDtSourceData.Columns.Contains("PART_NO"))
                                                        oDtSourceData.Columns.Add("PART_NO", typeof(string));
                                                    oDtSourceData.Rows[0]["PART_ID"] = iPartID;
                                                    oDtSourceData.Rows[0]["PART_NO"] = DocumentNumber;
                                                    if (isValidate == true)
                                                        iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, oDsBomDtl, ref iBOMDocID, IsFromBOM, ref oDsXrefs, ref bClearXrefPath, ref sInfo);
                                                    else
                                                        iRetVal = 1;
                                                }
                                                else
                                                {
                                                    // In the plain case the handler may change the fetch
                                                    // settings, so its iFetch_Mode and iFetch_Option are
                                                    // copied into SOURCE_DATA row 0. Without validation,
                                                    // the form's iFetchMode and the local iFetchOption,
                                                    // which is 0 on this path, are written instead.
                                                    if (isValidate == true)
                                                    {
                                                        iRetVal = m_objDocTool.ShowReferenceHandler(oDsDocumentDetials, ref oDsXrefs, ref bClearXrefPath, ref sInfo, isShowAttachXrefForm);
                                                        oDsDocumentDetials.Tables["SOURCE_DATA"].Rows[0]["FETCH_MODE"] = m_objDocTool.iFetch_Mode;
                                                        oDsDocumentDetials.Tables["SOURCE_DATA"].Rows[0]["FETCH_OPTION"] = m_objDocTool.iFetch_Option;
                                                        oDsDocumentDetials.AcceptChanges();
                                                    }
                                                    else
                                                    {
                                                        oDsDocumentDetials.Tables["SOURCE_DATA"].Rows[0]["FETCH_MODE"] = iFetchMode;
                                                        oDsDocumentDetials.Tables["SOURCE_DATA"].Rows[0]["FETCH_OPTION"] = iFetchOption;
                                                        oDsDocumentDetials.AcceptChanges();

                                                        iRetVal = 1;
                                                    }

                                                }

                                                // 0 is a user cancel with no message; -1 shows sInfo
                                                // as a warning. In every branch, skipping validation
                                                // counts as success.
                                                if (iRetVal == 0)
                                                {
                                                    iDocID = -1;
                                                    return -1;
                                                }
                                                if (iRetVal == -1)
                                                {
                                                    iDocID = -1;
                                                    throw (new System.ApplicationException(sInfo));
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when no check stops the file, including when the extension is empty or
                // not link-enabled. Handler results other than 0 and -1, such as 2, also end here
                // with 1.
                return 1;
            }
            catch (System.ApplicationException appEx)
            {
                // Rejections raised in the body reach the user only as this warning. The -1 return
                // tells the caller to stop, and rsErr is left unchanged.
                System.Windows.Forms.MessageBox.Show(appEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return -1;
            }
            catch (System.Exception e)
            {
                // Logging is wrapped so that a failure to log cannot hide the original error,
                // whose message goes back through rsErr.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "HandleLinktypefile", this.Name, "Document");
                }
                catch
                {
                }

                rsErr = e.Message;
                return -1;
            }
            finally
            {
                // Releases the DocumentTools reference on every exit, including the early returns.
                m_objDocTool = null;

            }
        }

        /// <summary>
        /// Adds the document columns to FILES only where they are missing, so columns already
        /// created by MakeXrefDataSet keep their types; for example, NO_OF_SHEETS stays int rather
        /// than string. Any exception, such as a null dataset or a missing FILES table, is
        /// swallowed, and the columns added before it remain.
        /// </summary>
        private void AddDocumentDetailsToDataset(ref DataSet oDsXrefs)
        {

            try
            {
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("DOC_NO"))
                    oDsXrefs.Tables["FILES"].Columns.Add("DOC_NO", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("DOC_DESC"))
                    oDsXrefs.Tables["FILES"].Columns.Add("DOC_DESC", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("GENO_KEY"))
                    oDsXrefs.Tables["FILES"].Columns.Add("GENO_KEY", typeof(int));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("GENO_NAME"))
                    oDsXrefs.Tables["FILES"].Columns.Add("GENO_NAME", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("SHEET_NO"))
                    oDsXrefs.Tables["FILES"].Columns.Add("SHEET_NO", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("SHEET_SIZE"))
                    oDsXrefs.Tables["FILES"].Columns.Add("SHEET_SIZE", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("NO_OF_SHEETS"))
                    oDsXrefs.Tables["FILES"].Columns.Add("NO_OF_SHEETS", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("ORDER_NO"))
                    oDsXrefs.Tables["FILES"].Columns.Add("ORDER_NO", typeof(string));
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("ORDER_ID"))
                    oDsXrefs.Tables["FILES"].Columns.Add("ORDER_ID", typeof(int));
            }
            catch
            {
            }

        }

        /// <summary>
        /// Finds which non-root references in FILES already exist as documents in the order. It
        /// copies their document, revision, dependency, workflow and checkout data onto the
        /// matching rows. Returns 1 when done or when there is nothing to look up, and -1 with the
        /// exception message in sErr on failure.
        /// </summary>
        private int ResetWrenchStatus(DataSet oDsXrefs, ref string sErr)
        {
            string sFileText = String.Empty;
            DataRow[] DRows = null;
            int iRetVal = -1;
            string[] sSql = new string[1];
            DataSet oDsTmp = new DataSet();
            int iOrderID2 = -1;

            try
            {
                // A negative order id is searched as -2, the same value HandleLinktypefile writes
                // into ORDER_ID.
                if (iOrderID < 0)
                    iOrderID2 = -2;
                else
                    iOrderID2 = iOrderID;

                // Only rows with IS_ROOT 0 and a non-empty FILE_NAME go into the filter. Example:
                // children a.dwg and b.dwg in order 12 give ( ORIGINAL_F_NAME = N'A.DWG' AND
                // ORDER_ID =12 ) OR ( ORIGINAL_F_NAME = N'B.DWG' AND ORDER_ID =12 ).
                DRows = oDsXrefs.Tables["FILES"].Select("IS_ROOT=0");
                foreach (DataRow oRow in DRows)
                {
                    if (oRow["FILE_NAME"].ToString().Equals("") == false)
                    {
                        if (sFileText.Equals(""))
                        {
                            sFileText = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oRow["FILE_NAME"].ToString().ToUpper()) + "'" + " AND ORDER_ID =" + iOrderID2.ToString() + " )";
                        }
                        else
                        {
                            sFileText = sFileText + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oRow["FILE_NAME"].ToString().ToUpper()) + "'" + " AND ORDER_ID =" + iOrderID2.ToString() + " )";
                        }
                    }
                }

                // With no such rows, no query is sent and the method returns 1 with FILES
                // unchanged.
                if (sFileText.Equals("") == false)
                {

                    // The left joins keep documents that have no workflow run; such rows come back
                    // with empty WF_TEAM_ID and RUN_ID, which are handled below. A document with
                    // several runs returns several rows.
                    sSql[0] = "*,SELECT FI.ORIGINAL_F_NAME, DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO,COUT_BY, COUT_PATH, WF_RUN.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME, WF_RUN.RUN_ID, IS_DEPENDENT  FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT JOIN WF_RUN ON WF_RUN.OBJECT_ID = DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC' LEFT JOIN  WF_TEAM_MST ON WF_TEAM_MST.WF_TEAM_ID = WF_RUN.WF_TEAM_ID  WHERE " + sFileText;
                    // If the query yields no table, reading Tables[0] below throws, and the method
                    // returns -1 with that message.
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsTmp, ref sErr);

                    // Each result row updates every FILES row with that name. DataSet string
                    // comparison is case-insensitive by default, so the upper-cased stored name
                    // matches the name as collected. When one file returns several rows, the
                    // values of the last one remain.
                    foreach (DataRow rDatRow in oDsTmp.Tables[0].Rows)
                    {
                        DRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(rDatRow["ORIGINAL_F_NAME"].ToString()) + "'");
                        if (DRows.Length > 0)
                        {
                            foreach (DataRow oRow in DRows)
                            {
                                oRow["WRENCH_STATUS"] = 1;
                                oRow["IDOC_ID"] = rDatRow["IDOC_ID"];
                                oRow["REVISION_NO"] = rDatRow["INT_REV_NO"];
                                oRow["IS_DEPENDENT"] = rDatRow["IS_DEPENDENT"];

                                // An empty team id becomes -1. WF_TEAM_NAME is written only when a
                                // workflow run exists, as 'Manual Workflow' if that run has no
                                // team name.
                                oRow["WF_TEAM_ID"] = rDatRow["WF_TEAM_ID"].ToString() == String.Empty ? -1 : Convert.ToInt32(rDatRow["WF_TEAM_ID"].ToString());
                                if (rDatRow["RUN_ID"].ToString() != String.Empty)
                                {
                                    oRow["WF_TEAM_NAME"] = rDatRow["WF_TEAM_NAME"].ToString() == String.Empty ? "Manual Workflow" : rDatRow["WF_TEAM_NAME"].ToString();
                                }

                                // COUT_BY is copied only when the document is checked out by
                                // someone, and only onto the first matching row.
                                if (rDatRow["COUT_BY"].ToString().Length > 0)
                                    DRows[0]["COUT_BY"] = rDatRow["COUT_BY"].ToString();
                            }
                            DRows[0].AcceptChanges();
                        }
                    }
                    oDsXrefs.AcceptChanges();
                }

                iRetVal = 1;
            }
            catch (Exception e)
            {
                iRetVal = -1;
                sErr = e.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Replaces the referenced dataset with a new one holding an empty FILES table and a
        /// GENEALOGY table with parent and child SL_NO columns. Returns 1 on success. On failure it
        /// shows message M_1212 with the error text, logs it and returns -1.
        /// </summary>
        private int MakeXrefDataSet(ref DataSet rDSXrefs)
        {
            DataTable oDtFiles;
            DataTable oDtGenea;
            int iRetVal = -1;

            try
            {
                // The caller's dataset is dropped, not cleared, so none of its rows or tables
                // carry over into the new one.
                rDSXrefs = null;
                rDSXrefs = new DataSet();
                oDtFiles = rDSXrefs.Tables.Add("FILES");

                oDtFiles.Columns.Add("SL_NO", typeof(int));
                oDtFiles.Columns.Add("READ_STATUS", typeof(int));
                oDtFiles.Columns.Add("FILE_NAME", typeof(string));
                oDtFiles.Columns.Add("FILE_PATH", typeof(string));
                oDtFiles.Columns.Add("PART_ID", typeof(int));
                oDtFiles.Columns.Add("PART_NO", typeof(string));


                oDtFiles.Columns.Add("GENO_NAME", typeof(string));
                oDtFiles.Columns.Add("GENO_KEY", typeof(int));
                oDtFiles.Columns.Add("DOC_NO", typeof(string));
                oDtFiles.Columns.Add("DOC_DESC", typeof(string));
                oDtFiles.Columns.Add("SHEET_NO", typeof(string));
                oDtFiles.Columns.Add("NO_OF_SHEETS", typeof(int));
                oDtFiles.Columns.Add("SHEET_SIZE", typeof(string));
                oDtFiles.Columns.Add("SHEET_SIZE_ID", typeof(string));
                oDtFiles.Columns.Add("REV_SERIES_ID", typeof(int));
                oDtFiles.Columns.Add("QUANTITY", typeof(double));

                // IS_ROOT and WRENCH_STATUS drive the checks in HandleLinktypefile and
                // ResetWrenchStatus. IDOC_ID, REVISION_NO, IS_DEPENDENT, WF_TEAM_ID, WF_TEAM_NAME
                // and COUT_BY are the columns ResetWrenchStatus fills.
                oDtFiles.Columns.Add("IS_ROOT", typeof(int));
                oDtFiles.Columns.Add("IS_DEPENDENT", typeof(int));
                oDtFiles.Columns.Add("WRENCH_STATUS", typeof(int));
                oDtFiles.Columns.Add("IS_FIRST_LEVEL", typeof(int));
                oDtFiles.Columns.Add("MESSAGE", typeof(string));
                oDtFiles.Columns.Add("HAS_CHILD", typeof(int));


                oDtFiles.Columns.Add("IDOC_ID", typeof(int));
                oDtFiles.Columns.Add("REVISION_NO", typeof(int));
                oDtFiles.Columns.Add("REQUIRED", typeof(int));


                oDtFiles.Columns.Add("WF_TEAM_ID", typeof(int));
                oDtFiles.Columns.Add("WF_TEAM_NAME", typeof(string));

                oDtFiles.Columns.Add("COUT_BY", typeof(string));


                oDtFiles.Columns.Add("MATERIAL", typeof(string));
                oDtFiles.Columns.Add("IS_ASSEMBLY", typeof(int));
                oDtGenea = rDSXrefs.Tables.Add("GENEALOGY");

                oDtGenea.Columns.Add("PARENT_SL_NO", typeof(int));
                oDtGenea.Columns.Add("CHILD_SL_NO", typeof(int));
                // Accepting leaves the new schema with no pending changes, like the other datasets
                // built in this class.
                rDSXrefs.AcceptChanges();

                iRetVal = 1;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1212") + e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

            return iRetVal;
        }
        #endregion

        /// <summary>
        /// Loads the link file types of the project and, where the configuration numbers sheets itself,
        /// gives an empty sheet number the next one.
        /// </summary>
        private void ShowInitialDetailsforSheetNoandLinks(int iOrder_ID)
        {
            string sErr = string.Empty;
            try
            {
                // Reads every link type. The ALLOW_LINKING edits below change only this in-memory
                // table, which HandleLinktypefile filters right after this call.
                string[] sSQL = new string[] { "*,SELECT * FROM DOC_LINK_TYPES" };
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // Any GetData result other than 1 leaves oDsLinksTypes null, which makes
                // HandleLinktypefile skip all link handling and accept the file.
                if (oTools.GetData(oTools.Native, sSQL, ref oDsLinksTypes, ref sErr) != 1)
                    oDsLinksTypes = null;
                else
                    // a project links the types set for it; Settings' types hold where there is no project (as the reference handler reads them)
                    foreach (DataRow oDr in oDsLinksTypes.Tables[0].Select("ALLOW_LINKING = 1"))
                        if (!oDocumentTools.IsLinkingEnabled(oDr["EXTENSION"].ToString(), iOrder_ID)) oDr["ALLOW_LINKING"] = 0;
                // An automatic sheet number is assigned only for a positive order id and a blank
                // sheet number, so a number already entered is kept.
                if (iOrder_ID > 0 && sSHEETNO.Trim().Length == 0)
                    SetAutoSheetNo();
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller goes on with whatever oDsLinksTypes holds at
                // that point.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowInitialDetailsforSheetNoandLinks", this.Name, "Document"); }
                catch { }
            }
        }
    }

}
