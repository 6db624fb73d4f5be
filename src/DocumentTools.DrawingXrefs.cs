/*
 * Works out whether a CAD document has external references or child files, and lists a document's
 * direct references as rows of an xref dataset. GetXrefs queries the main document and the
 * documents linked to it, then writes one root row and one first-level row per link.
 * CheckDrawingHasXrefs picks a route from the file extension: it returns early by fetch mode, asks
 * a native application through an AppLink wrapper (the private helpers), looks for a same-named
 * drawing file beside the part, or counts the allowed link types in the database. The wrapper
 * helpers all start or connect, open, ask, then close and sometimes quit. The
 * GetDocumentWorkspaceData overloads fetch routed-document rows for the current login through
 * Nucleus_GateWay.cDocument, and BuildDocIdList turns a comma list into validated integer ids.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Document
{
    ///<Summary>Provides Methods for New Document,Editing Document,Sub- Document creation, Check-in, Check-out & Native Objects </Summary>
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Method to populate Xref Details for the given IdocId in AppLink Format
        /// </summary>
        /// <param name="oDsXrefs">Dataset to get the Xrefs for the Given IDoc Id in AppLINK Format</param>
        /// <param name="sErr">Generates Error Description</param>
        /// <returns>Returns 1 if success otherwise -1</returns>
       public int GetXrefs(DataSet oDsDoc_Details ,ref DataSet oDsXrefs, ref string sErr)
        {
            // Two queries go to GetData in one call; the code below reads Tables[0] as the result
            // of strSQL[0] (the linked documents) and Tables[1] as the result of strSQL[1] (the
            // main document).
            string[] strSQL = new string[2];
           int iRetVal = -1;
            DataSet oDsData = new DataSet();
            DataRow oDr = null;
            try
            {
                // Both tables of oDsDoc_Details must exist and have rows, though only MAIN_IDOC_ID
                // of Tables[1] row 0 is read. If this test fails, nothing is queried, iRetVal
                // stays -1 and the default message is set below.
                if (oDsDoc_Details != null && oDsDoc_Details.Tables.Count > 1 && oDsDoc_Details.Tables[0].Rows.Count > 0 && oDsDoc_Details.Tables[1].Rows.Count > 0)
                {
                    // Single quotes are doubled so the id can sit inside an N'...' literal; for
                    // example 12'3 becomes 12''3.
                    string sMainIDocId = Convert.ToString(oDsDoc_Details.Tables[1].Rows[0]["MAIN_IDOC_ID"]).Replace("'", "''");

                    // Lists each document whose IDOC_ID appears as X_IDOC_ID in a DOC_INFO_LINKS
                    // row owned by the main document. Because the WHERE clause tests a DIL column,
                    // rows with no link are dropped, so the LEFT JOIN returns the same rows an
                    // inner join would.
                    strSQL[0] = "*,SELECT DI.*,FI.* FROM " +
                        " DOC_INFO DI " +
                        " INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID " +
                        " LEFT JOIN DOC_INFO_LINKS DIL ON DI.IDOC_ID = DIL.X_IDOC_ID " +
                        " WHERE DIL.IDOC_ID = " + " N'" + sMainIDocId + "'";

                    strSQL[1] = "*, SELECT * FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + " N'" + sMainIDocId + "' ";

                    // When MakeXrefDataSet succeeds, the value GetData returns here is what the
                    // method returns. If either result table is empty, Rows[0] throws and the
                    // catch below turns that into -1 with the exception text.
                    iRetVal = oTools.GetData(oTools.Native, strSQL, ref oDsData, ref sErr);

                    AppLink.AppLinkTools oAppLink = new AppLink.AppLinkTools();

                    // MakeXrefDataSet must return 1 before any row is added; it fills oDsXrefs
                    // with the table whose columns are written below.
                    if (oAppLink.MakeXrefDataSet(ref oDsXrefs, ref sErr) == 1)
                    {
                        // SL_NO numbers rows in the order they are added: the root gets 0 and the
                        // links get 1 to n. With two linked documents the rows are 0, 1 and 2.
                        int inewrow = 0;
                        oDr = oDsXrefs.Tables[0].NewRow();
                        oDr["SL_NO"] = inewrow;
                        // The main document is the only row with IS_ROOT = 1. SOURCE_LOCATION,
                        // ORIGINAL_F_NAME and INT_REV_NO map to FILE_PATH, FILE_NAME and
                        // REVISION_NO.
                        oDr["IS_ROOT"] = 1;
                        oDr["IS_FIRST_LEVEL"] = 0;
                        oDr["IDOC_ID"] = oDsData.Tables[1].Rows[0]["IDOC_ID"];
                        oDr["FILE_TYPE"] = oDsData.Tables[1].Rows[0]["FILE_TYPE"];
                        oDr["FILE_PATH"] = oDsData.Tables[1].Rows[0]["SOURCE_LOCATION"];
                        oDr["FILE_NAME"] = oDsData.Tables[1].Rows[0]["ORIGINAL_F_NAME"];
                        oDr["WRENCH_STATUS"] = 1;
                        oDr["REQUIRED"] = 1;
                        oDr["REVISION_NO"] = oDsData.Tables[1].Rows[0]["INT_REV_NO"];
                        oDsXrefs.Tables[0].Rows.Add(oDr);
                        inewrow = inewrow + 1;
                        // Each linked document is flagged as first level. Only one level is read,
                        // because links of linked documents are not queried.
                        foreach (DataRow drow in oDsData.Tables[0].Rows)
                        {
                            oDr = oDsXrefs.Tables[0].NewRow();
                            oDr["SL_NO"] = inewrow;
                            oDr["IS_ROOT"] = 0;
                            oDr["IS_FIRST_LEVEL"] = 1;
                            oDr["IDOC_ID"] = drow["IDOC_ID"];
                            oDr["FILE_TYPE"] = drow["FILE_TYPE"];
                            oDr["FILE_PATH"] = drow["SOURCE_LOCATION"];
                            oDr["FILE_NAME"] = drow["ORIGINAL_F_NAME"];
                            oDr["WRENCH_STATUS"] = 1;
                            oDr["REQUIRED"] = 1;
                            oDr["REVISION_NO"] = drow["INT_REV_NO"];
                            oDsXrefs.Tables[0].Rows.Add(oDr);
                            inewrow = inewrow + 1;
                        }
                    }
                    else
                    {
                        iRetVal = -1;
                    }
                }
            }
            catch (System.Exception exp)
            {
                // The exception text becomes sErr. A failure inside ErrorLog is swallowed so that
                // the method still returns -1.
                sErr = exp.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                    //Because we are not handling the error saving the error.
                }
                
            }
            // The generic M_5933 message is set only when no other error text exists. A null sErr
            // is left null, because null does not equal the empty string.
            if (iRetVal == -1 && sErr == "")
            {
                sErr = WMsg.MsgManager.GetMessage("M_5933");
            }
            return iRetVal;
        }

        /// <summary>
        /// Returns 1 when the file has references or children, or when linking is allowed for its
        /// type. It returns -1 when none are found or on failure, and 0 when the link-type count is
        /// not exactly 1. The extension is taken from the name GetOriginalFileName resolves, while
        /// every native check opens sMainFileName itself.
        /// </summary>
        public int CheckDrawingHasXrefs(string sMainFileName, int DocId_ToCheck, int OrderId = -1)
        {
            int iRetVal = -1;
            int FETCH_MODE = 0;
            string sErr = string.Empty;
            string[] strSql = new string[1];
            DataSet dsData = new DataSet();
            string strOriginalFolderLocalName = string.Empty;
            string strExt = string.Empty;
            string sFileName = string.Empty;

            // A null sMainFileName throws here, outside any try block. If the file does not exist,
            // strOriginalFolderLocalName stays empty, its extension is "", and every extension
            // branch is skipped in favour of the final database branch.
            if (sMainFileName.Trim() != string.Empty)
            {
                // This if has no braces, so its body is only the GetOriginalFileName call that
                // follows.
                if (System.IO.File.Exists(sMainFileName.Trim()))

                    GetOriginalFileName(sMainFileName, out strOriginalFolderLocalName, out sFileName, out strExt);
            }
            // A positive document id reads that document's own fetch mode. Otherwise the fetch
            // mode comes from the per-user setting for this file type and the current login.
            // DocId_ToCheck is an int, so only digits and a minus sign can enter the text.
            if (DocId_ToCheck > 0)
            {
                strSql[0] = "*, SELECT FETCH_MODE, FETCH_OPTION from DOC_INFO WHERE IDOC_ID = " + DocId_ToCheck;
            }
            else
            {
                // The extension is upper-cased to match FILE_TYPE, for example ".DWG". A null
                // LoginName is replaced with the empty string.
                strSql[0] = "*, SELECT FETCH_MODE from USER_FETCH_MODE_SETTINGS WHERE FILE_TYPE = " + " N'" + System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper().Replace("'", "''") + "'" + " AND LOGIN_NAME = " + " N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
            }
            iRetVal = oTools.GetData(oTools.Native, strSql, ref dsData, ref sErr);

            // FETCH_MODE stays 0 when there is no row, and TryParse also leaves 0 when the value
            // is not a number.
            if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
            {
                int.TryParse(dsData.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out FETCH_MODE);
            }
            // The result of GetData is discarded; every branch below starts from -1.
            iRetVal = -1;
            string sErrMsg = string.Empty;
            if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".DWG")
            {
                bool blnCADQuit = false;
                bool blnKeepResult = false;
                AppLink.WrenchAutoCADLink oWAC = new AppLink.WrenchAutoCADLink();
                try
                {
                    // Fetch mode 1 returns success without starting the native application. The
                    // DWG, DGN, ASM and SLDASM branches share this rule, while the PRT, PAR, PSM,
                    // SLDPRT, IAM and IPT branches ignore fetch mode.
                    if (FETCH_MODE == 1)
                    {
                        return 1;
                    }
                        // The application is started hidden. On failure the error is logged, then
                        // a throw sends control to the catch, which shows the message, and the
                        // method returns -1.
                        if (oWAC.StartAutoCAD(AppLink.WrenchAutoCADLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                    {
                        try
                        {
                            oTools.ErrorLog(sErrMsg, "Failed initialize the native application. This operation requires the drawing to be opened in the native application.", "CheckDrawingsHasXrefs", "", "Document");
                        }
                        catch
                        {
                        }
                        throw new Exception("Failed initialize the native application. This operation requires the drawing to be opened in the native application.");
                    }
                    // The file is opened, saved and closed with changes, then opened again before
                    // HasXrefs is asked. If the save or the close does not return RETURN_OK, the
                    // reopen is skipped and the first open document is queried.
                    if (oWAC.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                    {
                        throw new Exception("Unable to read the external references of the drawing. This may be due to error while opening the file in native application.");
                    }
                    if (oWAC.SaveDocument(sMainFileName, ref sErrMsg) == AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                    {
                        if (oWAC.CloseDocument(AppLink.WrenchAutoCADLink.SaveMode.SAVE_CHANGES, ref sErrMsg) == AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                        {
                            if (oWAC.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErrMsg, "Unable to read the external references of the drawing. This may be due to error while opening the file in native application.", "CheckDrawingsHasXrefs", "", "Document");
                                }
                                catch
                                {
                                }
                                throw new Exception("Unable to read the external references of the drawing. This may be due to error while opening the file in native application.");
                            }
                        }
                    }

                    // From here on a document is open, so the cleanup below runs. It runs only
                    // when both opens succeeded.
                    blnKeepResult = true;
                    // Only RETURN_OK from HasXrefs gives 1; any other code gives -1.
                    if (oWAC.HasXrefs(ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                    {
                        iRetVal = -1;
                    }
                    else
                    {
                        iRetVal = 1;
                    }

                }
                catch (System.Exception exp)
                {
                    // The progress bar is switched off before the modal message box appears.
                    // iRetVal keeps its -1.
                    if (oTools.ShowProgressBar)
                        oTools.ShowProgressBar = false;
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                    }
                    catch
                    {
                    }
                }
                // The document is closed with SAVE_CHANGES and the application is asked to quit.
                // The return codes of both calls are ignored, so the result computed above stands.
                if (blnKeepResult)
                {
                    if (oWAC.CloseDocument(AppLink.WrenchAutoCADLink.SaveMode.SAVE_CHANGES, ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                    {
                    }
                    if (!blnCADQuit)
                    {
                        if (oWAC.QuitApplication(ref sErrMsg) != AppLink.WrenchAutoCADLink.ReturnCodes.RETURN_OK)
                        {
                        }
                    }
                }
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".DGN")
            {
                // For DGN files, GetXrefsForMicrostationDocument opens sMainFileName and asks it
                // for references.
                if (FETCH_MODE == 1)
                {
                    return 1;
                }
                else
                {
                    iRetVal = GetXrefsForMicrostationDocument(sMainFileName);
                    return iRetVal;
                }
               
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".ASM")
            {
                if (FETCH_MODE == 1)
                {
                    return 1;
                }
                else
                {
                    // GetNativeApplication decides the route: 1 calls GetChildPartForSolidEdge, 2
                    // counts as success, and any other value returns the -1 set earlier.
                    int DocType = GetNativeApplication(sMainFileName);
                    if (DocType == 1)
                        iRetVal = GetChildPartForSolidEdge(sMainFileName);
                    else if (DocType == 2)
                        iRetVal = 1;

                    return iRetVal;
                }
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".PRT")
            {
                // PRT always returns 1, with no file or database check.
                iRetVal = 1;
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".PAR")
            {
                string strLinkDFT = string.Empty;
                string directoryOfDFt = string.Empty;
                // PAR counts as having a reference when a DFT file with the same base name sits in
                // the same folder. For example C:\W\bracket.par is paired with C:\W\bracket.DFT;
                // otherwise the result is -1.
                strLinkDFT = Path.GetFileNameWithoutExtension(sMainFileName) + ".DFT";
                if (File.Exists(Path.GetDirectoryName(sMainFileName) + "\\" + strLinkDFT.ToString()))
                {
                    iRetVal = 1;
                }
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".PSM")
            {
                string strLinkDFT = string.Empty;
                string directoryOfDFt = string.Empty;
                // PSM uses the same rule as PAR: a same-named .DFT in the folder of sMainFileName
                // gives 1, otherwise the result stays -1.
                strLinkDFT = Path.GetFileNameWithoutExtension(sMainFileName) + ".DFT";
                if (File.Exists(Path.GetDirectoryName(sMainFileName) + "\\" + strLinkDFT.ToString()))
                {
                    iRetVal = 1;
                }
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".SLDASM")
            {
                if (FETCH_MODE == 1)
                {
                    return 1;
                }
                else
                {
                    // SLDASM assemblies go to GetChildPartForSolidWorks unless fetch mode is 1.
                    iRetVal = GetChildPartForSolidWorks(sMainFileName);
                    return iRetVal;
                }
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".SLDPRT")
            {
                string sPath = string.Empty;
                string strLinkSLDDRW = string.Empty;
                // SLDPRT gives 1 only when a same-named .SLDDRW exists beside the part, for
                // example a.SLDPRT with a.SLDDRW.
                strLinkSLDDRW = Path.GetFileNameWithoutExtension(sMainFileName) + ".SLDDRW";
                if (File.Exists(Path.GetDirectoryName(sMainFileName) + "\\" + strLinkSLDDRW.ToString()))
                {
                    iRetVal = 1;
                }
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".IAM")
            {
                // IAM is always checked in the native application, whatever the fetch mode.
                iRetVal = IsFileHavingChildFiles(sMainFileName);
                return iRetVal;
            }
            else if (System.IO.Path.GetExtension(strOriginalFolderLocalName).ToUpper() == ".IPT")
            {
                string strLinkIDW = string.Empty;
                string directoryOfIDW = string.Empty;
                // IPT gives 1 only when a same-named .IDW exists in the same folder.
                strLinkIDW = Path.GetFileNameWithoutExtension(sMainFileName) + ".IDW";
                if (File.Exists(Path.GetDirectoryName(sMainFileName) + "\\" + strLinkIDW.ToString()))
                {
                    iRetVal = 1;
                }
                return iRetVal;
            }
            else
            {
                // For any other extension, and for an empty one, the database decides whether this
                // file type may carry links.
                try
                {
                    int count = -1;
                    DataSet dsSet = new DataSet();
                    StringBuilder strSql2 = new StringBuilder();
                    // Unlike the branches above, this extension comes from sMainFileName, not from
                    // the resolved original name.
                    string sExtension = Path.GetExtension(sMainFileName).ToUpper().Replace("'", "''");
                    
                    // If OrderId names an existing order, only link types enabled for that order
                    // in ORDER_DOC_LINK_TYPES are counted. Otherwise, including the default
                    // OrderId of -1 when no such order exists, the global ALLOW_LINKING flag of
                    // DOC_LINK_TYPES is used.
                    strSql2.Append("*, IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID = " + " N'" + OrderId.ToString() + "') ");
                    strSql2.Append(" BEGIN ");
                    strSql2.Append(" SELECT COUNT(*) AS ICOUNT ");
                    strSql2.Append(" FROM ");
                    strSql2.Append(" DOC_LINK_TYPES DLT ");
                    strSql2.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                    strSql2.Append(" WHERE ");
                    strSql2.Append(" ODLT.ORDER_ID = " + " N'" + OrderId.ToString() + "' ");
                    strSql2.Append(" AND ODLT.ALLOW_LINKING = 1 ");
                    strSql2.Append(" AND DLT.EXTENSION =  " + " N'" + sExtension + "'");
                    strSql2.Append(" END ");
                    strSql2.Append(" ELSE ");
                    strSql2.Append(" BEGIN ");
                    strSql2.Append(" SELECT COUNT(*) AS ICOUNT ");
                    strSql2.Append(" FROM DOC_LINK_TYPES ");
                    strSql2.Append(" WHERE ALLOW_LINKING = 1");
                    strSql2.Append(" AND EXTENSION =  " + " N'" + sExtension + "'");
                    strSql2.Append(" END ");

                    strSql[0] = strSql2.ToString();
                    count = oTools.GetData(oTools.Native, strSql, ref dsSet, ref sErrMsg);
                    if (dsSet != null && dsSet.Tables.Count > 0 && dsSet.Tables[0].Rows.Count > 0)
                    {
                        // ICOUNT of exactly 1 returns 1. A count of 0 or of 2 or more gives 0. No
                        // result row leaves -1.
                        if (Convert.ToInt32(dsSet.Tables[0].Rows[0]["ICOUNT"].ToString()) == 1)
                        {
                            iRetVal = 1;
                            return iRetVal;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                    }

                }
                catch (Exception exp)
                {
                    // Errors in this branch are logged without a message box, and the current
                    // iRetVal is returned.
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                    }
                    catch
                    {
                    }
                    return iRetVal;
                }

                return iRetVal;
            }

        }

        /// <summary>
        /// Function to Check MicroStation Drawing Has xrefs
        /// </summary>
        /// <param name="sMainFileName">Name of the Drawing with Extension</param>
        /// <returns>If Microstation Drawing Has xrefs Returns 1 , Otherwise -1</returns>
        private int GetXrefsForMicrostationDocument(string sMainFileName)
        {
            // blnMStationOpen records that an instance was already running, so the cleanup closes
            // the drawing but leaves that instance open.
            bool blnMStationOpen = false;
            bool blnKeep = false;

            AppLink.WrenchMicrostationLink oWMS = new AppLink.WrenchMicrostationLink();
            string sErrMsg = string.Empty;
            int iRetVal = -1;

            try
            {
                // The method first tries to attach to a running instance and starts a hidden one
                // only when the connection fails.
                if (oWMS.ConnectToMStation(AppLink.WrenchMicrostationLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                {
                    if (oWMS.StartMStation(AppLink.WrenchMicrostationLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                    {

                        throw new Exception("Failed to run " + "\u00A0Micro station" + ". Error:" + sErrMsg);

                    }
                }
                else
                {
                    blnMStationOpen = true;
                }
                if (oWMS.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to open the drawing. ERROR:" + sErrMsg);
                }
                // Set only after the file opens, so close and quit are attempted only when a
                // document is open.
                blnKeep = true;
                // RETURN_OK from HasXrefs gives 1; every other code, or any exception, leaves -1.
                if (oWMS.HasXrefs(ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                {
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }

            }
            catch (Exception exp)
            {
                // Failures are shown to the user, then logged. A failure inside ErrorLog is
                // ignored.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            if (blnKeep)
            {
                // The drawing is closed with SAVE_CHANGES. The application is quit only when this
                // method started it. Both return codes are ignored.
                if (oWMS.CloseDocument(AppLink.WrenchMicrostationLink.SaveMode.SAVE_CHANGES, ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                {
                }
                if (!blnMStationOpen)
                {
                    if (oWMS.QuitApplication(ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.RETURN_OK)
                    {
                    }
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to Check SolidEdge Drawing Has xrefs
        /// </summary>
        /// <param name="sMainFileName">Name of the Drawing with Extension</param>
        /// <returns>If SolidEdge Drawing Has xrefs Returns 1 , Otherwise -1</returns>
        private int GetChildPartForSolidEdge(string sMainFileName)
        {
            // Same order as the DGN helper: connect or start, open, ask HasPartFiles, then close
            // and quit only an instance started here.
            bool blKeep = false;
            bool blnAppOpen = false;
            AppLink.WrenchSolidEdgeLink oWSE = new AppLink.WrenchSolidEdgeLink();
            string sErrMsg = string.Empty;
            int iRetVal = -1;

            try
            {
                if (oWSE.ConnectToSolidEdge(AppLink.WrenchSolidEdgeLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                {
                    if (oWSE.StartSolidEdge(AppLink.WrenchSolidEdgeLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                    {
                        // Reached only when both the connection and the start failed. The catch
                        // shows this text and the method returns -1.
                        throw new Exception("The native application does not seem to be available or corrupted in your machine. Therefore External referrences, if any, cannot be added. Please contact your System Administrator to install the same and retry.");

                    }
                }
                else
                {
                    blnAppOpen = true;
                }
                if (oWSE.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to open the drawing. ERROR:" + sErrMsg);
                }
                blKeep = true;
                // RETURN_OK from HasPartFiles means child parts exist and gives 1; anything else
                // gives -1.
                if (oWSE.HasPartFiles(ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                {
                    iRetVal = -1;

                }
                else
                {
                    iRetVal = 1;
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            if (blKeep)
            {
                // Closes the opened file with SAVE_CHANGES, whatever HasPartFiles returned. A
                // session that was already running is left open.
                if (oWSE.CloseDocument(AppLink.WrenchSolidEdgeLink.SaveMode.SAVE_CHANGES, ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                {
                }
                if (!blnAppOpen)
                {
                    if (oWSE.QuitApplication(ref sErrMsg) != AppLink.WrenchSolidEdgeLink.ReturnCodes.RETURN_OK)
                    {
                    }
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to Check SolidWorks Document Has xrefs
        /// </summary>
        /// <param name="sMainFileName">Name of the Document with Extension</param>
        /// <returns>If SolidWorks Document Has xrefs Returns 1 , Otherwise -1</returns>
        private int GetChildPartForSolidWorks(string sMainFileName)
        {
            // There is no connect step: a hidden instance is always started, and quit is always
            // attempted at the end.
            bool blKeep = false;
            AppLink.WrenchSolidWorksLink oWSW = new AppLink.WrenchSolidWorksLink();
            string sErrMsg = string.Empty;
            int iRetVal = -1;

            try
            {
                if (oWSW.StartSolidWorks(AppLink.WrenchSolidWorksLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchSolidWorksLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to run SolidWorks. ERROR:" + sErrMsg);
                }
                if (oWSW.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchSolidWorksLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to open the drawing. ERROR:" + sErrMsg);
                }
                // sParentFile is set on the wrapper only after OpenFile succeeds and before
                // HasPartFiles is called.
                oWSW.sParentFile = sMainFileName;
                blKeep = true;
                if (oWSW.HasPartFiles(ref sErrMsg) != AppLink.WrenchSolidWorksLink.ReturnCodes.RETURN_OK)
                {
                    iRetVal = -1;

                }
                else
                {
                    iRetVal = 1;
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            if (blKeep)
            {
                // This close takes the file name, and it runs only after a successful open.
                if (oWSW.CloseDocument(sMainFileName, ref sErrMsg) != AppLink.WrenchSolidWorksLink.ReturnCodes.RETURN_OK)
                {
                }
            }
            // Outside the blKeep check, so quit is attempted on every path, even when the start or
            // open failed.
            if (oWSW.QuitApplication(ref sErrMsg) != AppLink.WrenchSolidWorksLink.ReturnCodes.RETURN_OK)
            {
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to Check Inventor Document Has xrefs
        /// </summary>
        /// <param name="sMainFileName">Name of the Document with Extension</param>
        /// <returns>If Inventor Document Has xrefs Returns 1 , Otherwise -1</returns>
        private int IsFileHavingChildFiles(string sMainFileName)
        {
            // Always starts its own hidden instance. In the finally block the document is closed
            // and the application quit, but only when the open succeeded.
            bool blnKeep = false;

            AppLink.WrenchInventorLink oWSW = new AppLink.WrenchInventorLink();
            string sErrMsg = string.Empty;
            int iRetVal = -1;

            try
            {
                if (oWSW.StartInventor(AppLink.WrenchInventorLink.ShowMode.SHOW_NONE, ref sErrMsg) != AppLink.WrenchInventorLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to run " + "Inventor" + ". ERROR:" + sErrMsg);
                }

                if (oWSW.OpenFile(sMainFileName, ref sErrMsg) != AppLink.WrenchInventorLink.ReturnCodes.RETURN_OK)
                {
                    throw new Exception("Failed to open the drawing. ERROR:" + sErrMsg);
                }
                blnKeep = true;
                // RETURN_OK from HasPartFiles gives 1; any other code, or an exception, leaves -1.
                if (oWSW.HasPartFiles(ref sErrMsg) != AppLink.WrenchInventorLink.ReturnCodes.RETURN_OK)
                {
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            finally
            {
                if (blnKeep)
                {
                    if (oWSW.CloseDocument(ref sErrMsg) != AppLink.WrenchInventorLink.ReturnCodes.RETURN_OK)
                    {
                    }
                    if (oWSW.QuitApplication(ref sErrMsg) != AppLink.WrenchInventorLink.ReturnCodes.RETURN_OK)
                    {
                    }
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to show Document Workspace Form
        /// </summary>
        /// <param name="viDocID">ID of the Document</param>
        private void ShowMyDocDetails(int viDocID)
        {
            // The status message and wait cursor are set before the form is built. They are reset
            // at the end even after an error, because the catch does not rethrow.
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The using block disposes the form once the modal dialog has returned.
                using (Document.frmDocDetails l_frmDocDetails = new Document.frmDocDetails(ref oTools))
                {

                    // All properties are set before ShowDialog: document id, window buttons, and
                    // the workspace and routed-document flags.
                    l_frmDocDetails.DocumentID = viDocID;
                    l_frmDocDetails.MaximizeBox = false;
                    l_frmDocDetails.MinimizeBox = true;
                    l_frmDocDetails.CallForSpecter = true;
                    l_frmDocDetails.WS_CalledFromWorkspace = 1;
                    l_frmDocDetails.WS_IsCalledFromRoutedDocument = 0;
                    l_frmDocDetails.ShowDialog();
                    l_frmDocDetails.BringToFront();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Pulls the Result of User Activitys within Routed Document.
        /// </summary>
        /// <param name="oDsDocs">Returns The Dataset with Pulled Data</param>
        /// <param name="rsErr">Returns the Error Descrition</param>
        /// <param name="sCustomFields">custom fields</param>
        /// <param name="bForCount">To get Count</param>
        /// <param name="sWhereCondition">wher condition</param>
        public int GetDocumentWorkspaceData(ref DataSet oDsDocs, ref string rsErr, ref string sCustomFields, ref string sCustomJoinQuery, int WSFolderId, bool bForCount, ref string sWhereCondition, ref string[] sSql, string sColList = "")
        {
            // sSql is replaced with a new two-slot array, so the caller gets back the query text
            // used here. Count mode fills only sSql[0]; list mode fills only sSql[1].
            sSql = new string[2];
            string sQry = "";
            DataSet l_DSWhere = new DataSet();
            int iRetVal = -1;
            // Page size passed to GetDocumentWorkspace in list mode.
            int iPageRecords = 10000;
            string sErr = string.Empty;
            Shared.NucleusEnumerators.ReturnCode_Nucleus iDReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_NOT_EXISTS;
            try
            {
               
                if (bForCount)
                {
                    // Count mode returns one row with COUNT = 1 per matching routing entry, so the
                    // number of rows is the count. An entry matches when it is sent to the current
                    // login, has STATUS 0 and ROUTE_STATUS 0, and belongs to a run with
                    // OBJECT_TYPE 'DOC'. The inner query is joined to document details, order,
                    // team, status and reference tables.
                    sQry = "*,SELECT  1 AS COUNT " +
                    "FROM  " +
                    "(SELECT WR.OBJECT_TYPE, WR.OBJECT_ID, WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, WFRH.GUIDED_UNGUIDED," +
                        "WFRH.IS_READ,  WFRH.SENT_BY,UM.USER_NAME, WFRH.SENT_DATE,WFRH.SENT_DATE AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL, WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO, " +
                        " ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS, " +
                        " WFRH.USR_ACCESS, WFRH.REQUEST, WFRH.PROGRESS_MODE,WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE, " +
                        " WRSS.STAGE_ID,  WFRH.PROGRESS_AND_CLOSURE, WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE, SEQUENCE, (SELECT MIN(SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I " +
                        " WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) MIN_VALUE " +
                        " FROM WF_RUN_ROUTING_HISTORY WFRH " +
                        " OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER " +
                            " WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID" +
                        "\t)MCM" +
                        " INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN USER_MSTR UM ON" +
                        " WFRH.SENT_BY=UM.LOGIN_NAME INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID" +
                        " WHERE WFRH.SENT_TO = " + " N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'DOC' " +
                        " AND WFRH.ROUTE_STATUS=0) WS INNER JOIN DOCDETAILS_VIEW ON WS.OBJECT_ID = DOCDETAILS_VIEW.IDOC_ID" +
                        " LEFT OUTER JOIN  ORDER_MASTER ON DOCDETAILS_VIEW.ORDER_ID = ORDER_MASTER.ORDER_ID" +
                        " LEFT OUTER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WS.WF_TEAM_ID" +
                        " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND WS.STAGE_ID = WTSD.STAGE_ID" +
                        " LEFT OUTER JOIN DOC_CORRESPONDENCE DC ON DOCDETAILS_VIEW.IDOC_ID = DC.IDOC_ID" +
                        " LEFT OUTER JOIN APPROV_STAT_MSTR ON APPROV_STAT_MSTR.APP_STAT_CODE =DOCDETAILS_VIEW.APP_STAT_CODE" +
                        " LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON DOCDETAILS_VIEW.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE" +
                        " LEFT OUTER JOIN INT_STAT_MSTR ON DOCDETAILS_VIEW.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE" +
                        " LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=ORDER_MASTER.ORDER_ID AND" +
                        " DOCDETAILS_VIEW.LCS_CODE= ORDER_LCS.STATUS_CODE " +
                        " LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOCDETAILS_VIEW.IDOC_ID ";


                    // Rows are ordered by order number, then document number.
                    sQry = sQry + " ORDER BY ORDER_MASTER.ORDER_NO,DOC_NO";

                    sSql[0] = sQry.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsDocs, ref rsErr);
                }
                else
                {
                    if(!bForCount)
                        sSql[1] = "*, SELECT TD.IDOC_ID AS OBJECT_ID,TD.INT_REV_NO,TD.TRANS_ID,TM.TRANS_REF_NO,TM.TRANS_CATEGORY,TM.RELEASED_ON,TM.ACKNOWLEDGE_ON,TM.RELEASED_ON AS RELEASED_ON_STR, " +
                    " TM.TRANS_TYPE_CODE FROM TRANS_DOC_DET TD INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TD.TRANS_ID AND (TM.TRANS_STATUS=1 OR TM.TRANS_STATUS=2) " +
                        " INNER JOIN WF_RUN WR ON WR.OBJECT_ID=TD.IDOC_ID AND WR.OBJECT_TYPE='DOC' INNER JOIN WF_RUN_ROUTING_HISTORY WRH ON WRH.RUN_ID = WR.RUN_ID WHERE " +
                        " WRH.SENT_TO= N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' AND WRH.STATUS=0 ORDER BY TD.TRANS_ID DESC,RELEASED_ON DESC";

                    // The alias is replaced by a space, so a caller's " AND WFRH.SENT_BY='X'"
                    // becomes " AND  SENT_BY='X'", matching column names without that alias.
                    sWhereCondition = sWhereCondition.Replace("WFRH.", " ");

                    Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                    // With a filter, results land in l_DSWhere and are merged into oDsDocs. With
                    // no filter, they fill oDsDocs directly.
                    if (sWhereCondition.Length > 0)
                    {
                        iDReturn = oDocument.GetDocumentWorkspace(oTools.LoginName, iPageRecords, sColList, sWhereCondition, ref l_DSWhere, ref sErr);
                    }
                    else
                    {
                        iDReturn = oDocument.GetDocumentWorkspace(oTools.LoginName, iPageRecords, sColList, sWhereCondition, ref oDsDocs, ref sErr);
                    }
                    // Any code other than INT_RECORD_FOUND, including "no records", becomes an
                    // exception; the catch copies its text to rsErr and returns -1.
                    if (iDReturn != Shared.NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_FOUND)
                    {
                        throw new Exception(sErr);
                    }
                    else
                    {
                        iRetVal = 1;
                        if (l_DSWhere != null && l_DSWhere.Tables.Count > 0 && l_DSWhere.Tables[0].Rows.Count > 0)
                        {
                            try
                            {
                                // With a key of RUN_ID, ROUTING_ID and ROUTING_SUB_ID, Merge
                                // updates rows whose key matches instead of adding them twice. If
                                // oDsDocs is null or has no table, the throw is swallowed here and
                                // the check below makes l_DSWhere the result.
                                oDsDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsDocs.Tables[0].Columns["RUN_ID"], oDsDocs.Tables[0].Columns["ROUTING_ID"], oDsDocs.Tables[0].Columns["ROUTING_SUB_ID"] };
                            }
                            catch{}
                            if (oDsDocs != null && oDsDocs.Tables.Count > 0)
                                oDsDocs.Tables[0].Merge(l_DSWhere.Tables[0]);
                            else
                                oDsDocs = l_DSWhere;
                        }
                    }
                    // The caller's filter is cleared only on success; after an exception it still
                    // holds the alias-stripped text.
                    sWhereCondition = string.Empty;
                }
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                iRetVal = -1;
                return iRetVal;
            }
            finally
            {
                l_DSWhere = null;
            }
        }

        public int GetDocumentWorkspaceData(int iDocID, ref DataSet oDsDocs, ref string rsErr)
        {
            string sErr = string.Empty;
            string sWhere = string.Empty;
            int iRetVal = -1;


            try
            {
                // Filters on one object id, for example 42 gives " AND OBJECT_ID=42". It asks for
                // page size 0 and an empty column list.
                sWhere = " AND OBJECT_ID=" + iDocID.ToString();


                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                // Returns 1 only for INT_RECORD_FOUND. Any other code, including no rows, ends in
                // -1 with the gateway's message in rsErr.
                if (oDocument.GetDocumentWorkspace(oTools.LoginName, 0, "", sWhere, ref oDsDocs, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_FOUND)
                {
                    throw new Exception(sErr);
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                iRetVal = -1;

                return iRetVal;
            }

        }

        public int GetDocumentWorkspaceData(string sDocID, ref DataSet oDsDocs, ref string rsErr)
        {
            string sErr = string.Empty;
            string sWhere = string.Empty;
            int iRetVal = -1;


            try
            {
                // BuildDocIdList may throw FormatException. The catch below turns that into -1
                // with the message in rsErr.
                sWhere = " AND OBJECT_ID in (" + BuildDocIdList(sDocID) + ")";

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                if (oDocument.GetDocumentWorkspace(oTools.LoginName, 0, "", sWhere, ref oDsDocs, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_FOUND)
                {
                    throw new Exception(sErr);
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                iRetVal = -1;

                return iRetVal;
            }

        }

        /// <summary>
        /// Turns a comma list into integers joined by commas, or throws. For example "12, '15' ,7"
        /// becomes "12,15,7".
        /// </summary>
        private static string BuildDocIdList(string sDocIDs)
        {
            StringBuilder sbIds = new StringBuilder();
            foreach (string sPart in (sDocIDs ?? string.Empty).Split(','))
            {
                // Spaces, then single quotes, then spaces again are trimmed, so ' 15 ' and '15'
                // both become 15.
                string sId = sPart.Trim().Trim('\'').Trim();
                int iId;
                // NumberStyles.Integer accepts a leading sign, so "-3" gives -3. An empty part
                // such as in "12,,7", or a null or empty input, throws with the offending part in
                // the message.
                if (!int.TryParse(sId, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out iId))
                {
                    throw new FormatException("Invalid document id: " + sPart);
                }
                if (sbIds.Length > 0)
                    sbIds.Append(',');
                // Ids are written with the invariant culture, so the list has plain digits and
                // commas, whatever the user's locale.
                sbIds.Append(iId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return sbIds.ToString();
        }
    }

}
