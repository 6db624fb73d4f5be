/*
 * Builds the tree of files that a main document references, and reads a related reset setting.
 * CheckResetControlSettings reads a system flag and ticks chkClearReset.
 * GetXrefsFromNativeApplication gets the fetch mode and link type from the database and picks a
 * reader: the folder listing in GetFilesForExpressMode, or a reader for the document's
 * application. If that reader does not succeed, it falls back to a tree holding only the main
 * file. The readers share the form fields oDsXrefs, iOrderID, iWFteamId and sWfTeamName.
 * MakeXrefDataSet must run before Add_MainFile, because Add_MainFile writes into the FILES table
 * that MakeXrefDataSet creates; CreateXrefViewTable then supplies the XREFVIEW table that xtlXrefs
 * binds to.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using Shared;
using WSecurity;
using AppLink;
using DevExpress.XtraTreeList;
using CreatePS;
using DevExpress.XtraEditors;
using System.Linq;

namespace Document
{
    #region Document Xref
    //---------------------------------------------------------------------------------------
    // Class - frmReferenceHandler
    // Decription - Handles Associated situations for the main file.
    //--------------------------------------------------------------------------------------- 
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads RESET_PATH_XREF from the first SYS_CONFIG row into iResetSettings, and ticks
        /// chkClearReset when the value is 1. Any other value leaves the checkbox as it was,
        /// because it is never unticked here. A failed query, an empty result or a non-numeric
        /// value ends in the catch, where the message is shown and logged.
        /// </summary>
        private void CheckResetControlSettings()
        {
             int iRetValue = -1;
            string sErrDescription=string.Empty;      
            DataSet oDs = null;

           
          
            string[] saSQL = new string[1];

            try
            {
               
              
                #region GET RESET_PATH_XREF From Database
                saSQL[0] = "*, SELECT RESET_PATH_XREF FROM SYS_CONFIG";

                // GetData returns -1 on failure and leaves the reason in sErrDescription, which is
                // thrown so that the catch below reports it.
                iRetValue = oTools.GetData(oTools.Native, saSQL, ref oDs, ref sErrDescription);

                if (iRetValue == -1)
                    throw new System.Exception(sErrDescription);

                // An empty result is treated as an error, so the user sees "Dataset is empty"
                // instead of the code reading a missing row.
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    throw new System.Exception("Dataset is empty");

                // Example: "1" gives iResetSettings 1 and ticks the box; "" gives 0; "x" throws a
                // FormatException in Convert.ToInt32, which skips the assignment and leaves
                // iResetSettings unchanged.
                if (!oDs.Tables[0].Rows[0]["RESET_PATH_XREF"].ToString().Equals(""))
                    iResetSettings = Convert.ToInt32(oDs.Tables[0].Rows[0]["RESET_PATH_XREF"].ToString());
                else
                    iResetSettings = 0;
                #endregion
             

                if (iResetSettings == 1)
                    chkClearReset.Checked = true;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The inner try keeps a failure in ErrorLog from escaping the catch block; the
                // message box has already been shown at that point.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                   
            }
        }

        ///---------------------------------------------------------------------------------------
        /// Procedure       : GetXrefsFromNativeApplication
        /// Date            : 04/04/2016
        /// Description     : Retrieves the xrefs corresponding to the main file.
        /// Parameter       : 
        ///                 1.  NIL
        /// Returns         : NIL
        ///---------------------------------------------------------------------------------------
        private void GetXrefsFromNativeApplication()
        {
            string sExt = string.Empty;
            string sfName = string.Empty;           
            string sFullFileName = string.Empty;
            string[] saSQL = new string[2];
            DataSet oDs = new DataSet();
            int iRetValue = -1;
            string sErrDescription = string.Empty;
            // oDocTools tells which native application owns the source file and gives its original
            // file name; both are used below only when the file exists on disk.
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {   

                // The finally block restores the cursor on every exit, including the early returns
                // below.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;              
                oTools.Msg("Retrieving external links...");
                

                // When the fetch options give FETCH_MODE 1, the folder listing runs on
                // txtMainFilename.Text, and the method returns afterwards whatever the outcome, so
                // the document-detail path below is skipped.
                if (oDsFetchOptions != null && oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToInt32(oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"]) == 1)
                    {
                        DataSet oDsTemp = new DataSet();
                        int iTemp = 0;

                        // If FETCH_OPTION is not numeric, TryParse leaves iTemp at 0, which lists
                        // only the main file's own folder.
                        Int32.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iTemp);

                        // GetFilesForExpressMode binds the tree itself when it succeeds. After
                        // that, the dataset goes through AppLinkTools.MakeXrefDataSet and
                        // Add_MainFile, and the tree is cleared and bound again. On failure
                        // nothing is bound here.
                        if ((GetFilesForExpressMode(iTemp, txtMainFilename.Text, ref oDsTemp) == 1))
                        {
                            AppLinkTools oAppTools = new AppLinkTools();
                            if (oAppTools.MakeXrefDataSet(ref oDsTemp, ref sErrDescription) == 1)
                            {
                                if (Add_MainFile(ref oDsTemp, txtMainFilename.Text) == (int)Enumerators.ReturnValue.Success)
                                {
                                    xtlXrefs.ClearNodes();

                                    if (CreateXrefViewTable(ref oDsTemp) == (int)Enumerators.ReturnValue.Success)
                                    {
                                        xtlXrefs.DataSource = oDsTemp.Tables["XREFVIEW"].DefaultView;
                                        xtlXrefs.KeyFieldName = "SL_No";
                                        xtlXrefs.ParentFieldName = "PARENT_SL_No";

                                        // Expand all Nodes
                                        xtlXrefs.ExpandAll();
                                    }

                                }
                            }
                        }
                        
                        return;
                    }
                }

                if (oDsDocDetials != null)
                {
                    if (oDsDocDetials.Tables.Count > 0)
                    {
                        // The document path needs a row in both SOURCE_DATA and CREATION_DATA;
                        // without them the method ends without a message.
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["CREATION_DATA"].Rows.Count > 0)
                        {
                             // SOURCE_FILE holds the full path of the stored file; sfName (name
                             // with extension) is used later, in upper case, to look for a file of
                             // the same name in the order.
                             if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
                            {
                                sFullFileName = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();

                                //Add 'File Extension' and 'File Name Without Extension'
                                sExt = System.IO.Path.GetExtension(sFullFileName);
                                sfName = System.IO.Path.GetFileName(sFullFileName);
                            }

                            // iNativeAppId stays int.MinValue when the file is missing, so neither
                            // the Solid Edge nor the Pro/E branch of link applications 2 and 4 can
                            // match later.
                            int iNativeAppId = int.MinValue;
                            if (sFullFileName != string.Empty)
                            {
                                if (File.Exists(sFullFileName))
                                    iNativeAppId = oDocTools.GetNativeApplication(sFullFileName);
                            }

                            string sOriginalFileName = string.Empty;
                            string sIndexFileName = string.Empty;
                            string sUniqueFileName = string.Empty;

                            if (sFullFileName != string.Empty)
                            {
                                // The original name is fetched only for an existing file;
                                // otherwise sOriginalFileName stays empty.
                                if (File.Exists(sFullFileName))
                                    oDocTools.GetOriginalFileName(sFullFileName, out sOriginalFileName, out sUniqueFileName, out sIndexFileName);
                            }

                            // The extension used to look up the link type comes from the original
                            // file name, replacing the one taken from SOURCE_FILE. A missing file
                            // gives "" here and stops the method; sErrDescription is still empty
                            // at this point, so ShowXrefMessage shows nothing.
                            sExt = System.IO.Path.GetExtension(sOriginalFileName);

                            if (sExt == "")
                            {
                                ShowXrefMessage(sErrDescription);
                                return;
                            }
                            // iOrderID is a form field, so GetFilesForExpressMode uses the same
                            // order when it matches files later on this path; a non-numeric
                            // IORDER_ID throws and lands in the catch.
                            iOrderID = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());

                            // The batch has two branches. If the order exists, it returns the link
                            // type for the extension joined with that order's settings
                            // (ALLOW_LINKING, IS_XREF_MANDATORY, PROCESS_XREF_AUTOMATICALLY);
                            // otherwise it returns every DOC_LINK_TYPES column for the extension.
                            // Both branches match on sExt, e.g. ".dwg".
                            StringBuilder sb = new StringBuilder();
                            sb.Append("*,IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + iOrderID.ToString() + "') ");
                            sb.Append(" BEGIN ");
                            sb.Append(" SELECT ");
                            sb.Append(" DLT.LINK_TYPE_ID,  ");
                            sb.Append(" DLT.EXTENSION,  ");
                            sb.Append(" DLT.ASSOCIATED_APPLICATION,  ");
                            sb.Append(" DLT.FILE_TYPE,  ");
                            sb.Append(" DLT.FETCH_MODE,  ");
                            sb.Append(" DLT.CONSIDER_DEPENDENT,  ");
                            sb.Append(" ODLT.ALLOW_LINKING, ");
                            sb.Append(" ODLT.IS_XREF_MANDATORY, ");
                            sb.Append(" ODLT.PROCESS_XREF_AUTOMATICALLY ");
                            sb.Append(" FROM  ");
                            sb.Append(" DOC_LINK_TYPES DLT ");
                            sb.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                            sb.Append(" WHERE  ");
                            sb.Append(" ODLT.ORDER_ID =  N'" + iOrderID.ToString() + "' ");
                            sb.Append(" AND EXTENSION =  N'" + oTools.CompileSQL(sExt) + "'");
                            sb.Append(" END ");
                            sb.Append(" ELSE ");
                            sb.Append(" BEGIN ");
                            sb.Append(" SELECT * ");
                            sb.Append(" FROM DOC_LINK_TYPES  ");
                            sb.Append(" WHERE EXTENSION =  N'" + oTools.CompileSQL(sExt) + "'");
                            sb.Append(" END    ");
                      
                            saSQL[0] = sb.ToString();
                            // The second statement looks in the same order for a stored file whose
                            // ORIGINAL_F_NAME equals the upper-cased name, and feeds the duplicate
                            // check below.
                            saSQL[1] = "*,SELECT FI.ORIGINAL_F_NAME, IDOC_ID FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE FI.ORIGINAL_F_NAME= N'" + oTools.CompileSQL(sfName.ToUpper()) + "' AND DI.ORDER_ID= " + iOrderID.ToString();

                            // Both statements go in one call, so the link type lands in
                            // oDs.Tables[0] and the name match in oDs.Tables[1].
                            iRetValue = oTools.GetData(oTools.Native, saSQL, ref oDs, ref sErrDescription);

                            if (iRetValue == (int)Enumerators.ReturnValue.Failed)
                             { ShowXrefMessage(sErrDescription); return; }

                            // With no link type row for the extension, nothing can be read, so the
                            // method stops and shows any message GetData returned.
                            if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                            {
                                ShowXrefMessage(sErrDescription);
                                return;
                            }

                            // iAssociatedApplication is kept on the form; the same column is read
                            // again below as iLinkApplication to choose the reader.
                            iAssociatedApplication = Convert.ToInt32(oDs.Tables[0].Rows[0]["ASSOCIATED_APPLICATION"].ToString());

                            // Linking must be switched on for this order and file type; any value
                            // other than 1 stops with message M_6379.
                            if (Convert.ToInt32(oDs.Tables[0].Rows[0]["ALLOW_LINKING"].ToString()) != 1)
                            {
                                sErrDescription = WMsg.MsgManager.GetMessage("M_6379");
                                ShowXrefMessage(sErrDescription);
                                return;
                            }

                            // When CREATION_DATA MODE is 0 and the name query returned a row, a
                            // file with this name already exists in the order, so the method stops
                            // with M_5344. The Tables.Count check guards against a result with
                            // only one table.
                            if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 0)
                            {
                                if (oDs.Tables.Count == 2 && oDs.Tables[1].Rows.Count > 0)
                                {
                                    sErrDescription = WMsg.MsgManager.GetMessage("M_5344");
                                    ShowXrefMessage(sErrDescription);
                                    return;
                                }
                            }

                            iRetValue = -1;

                            // Builds a fresh oDsXrefs holding only the root row, so the readers
                            // below start from a known structure; the tree is cleared but not
                            // bound here.
                            if (MakeXrefDataSet(ref oDsXrefs) == (int)Enumerators.ReturnValue.Success)
                            {
                                if (Add_MainFile(ref oDsXrefs, txtMainFilename.Text) == (int)Enumerators.ReturnValue.Success)
                                {
                                    xtlXrefs.ClearNodes();

                                    CreateXrefViewTable(ref oDsXrefs);
                                }
                            }

                            // Fetch mode of the user, or of the document when it is known
                            int iFetchMode = 0;
                            int iFetchOption = 0;
                            DataSet oDsFetchMode = new DataSet();

                            saSQL[0] = "*,SELECT FETCH_MODE, FETCH_OPTION FROM USER_FETCH_MODE_SETTINGS WHERE FILE_TYPE = N'" + oTools.CompileSQL(sExt) + "' AND LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                            // The per-user query, keyed by file type and login, is replaced by the
                            // document's own DOC_INFO settings whenever SOURCE_DATA has a first
                            // row.
                            if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables.Contains("SOURCE_DATA"))
                            {
                                int iDocId = 0;
                                if (oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows[0] != null)
                                {
                                    // An unparsable IDOC_ID leaves iDocId at 0 in the query.
                                    Int32.TryParse(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString(), out iDocId);
                                    saSQL[0] = "*, SELECT FETCH_MODE, FETCH_OPTION from DOC_INFO WHERE IDOC_ID = " + iDocId.ToString();
                                }
                            }

                            // The return value is not checked; an empty result leaves the fetch
                            // mode and option at 0.
                            oTools.GetData(oTools.Native, saSQL, ref oDsFetchMode, ref sErrDescription);

                            if (oDsFetchMode != null && oDsFetchMode.Tables.Count > 0 && oDsFetchMode.Tables[0].Rows.Count > 0)
                            {
                                Int32.TryParse(oDsFetchMode.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                                Int32.TryParse(oDsFetchMode.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOption);
                            }

                            // Chooses the reader. Fetch mode 1 wins over any application.
                            // Otherwise 0 uses the CAD library, 1 Microstation, 2 or 4 Solid Edge
                            // or Pro/E by native application, and 3 SolidWorks. Any other value
                            // leaves iRetValue at -1.
                            int iLinkApplication = Convert.ToInt32(oDs.Tables[0].Rows[0]["ASSOCIATED_APPLICATION"].ToString());

                            // if fetch mode is 1(Express Mode), files will not picked with Native Dll
                            if (iFetchMode == 1)
                            {
                                // Express mode takes the path again from SOURCE_FILE and passes
                                // the stored FETCH_OPTION; see the summary of
                                // GetFilesForExpressMode for the option values.
                                if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
                                {
                                    sFullFileName = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                                    sExt = System.IO.Path.GetExtension(sFullFileName);
                                    sfName = System.IO.Path.GetFileName(sFullFileName);
                                }

                                iRetValue = GetFilesForExpressMode(iFetchOption, sFullFileName, ref oDsXrefs);
                            }
                            else if (iLinkApplication == 0)
                            {
                                // The CAD reader runs only when WW.Cad.dll sits in the
                                // application's base folder; otherwise iRetValue stays -1 and the
                                // fallback below builds the tree.
                                if (File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")))
                                    iRetValue = GetAutocadFilesFromCadLib_New(ref sErrDescription);
                            }
                            else if (iLinkApplication == 1)
                            {
                                iRetValue = GetMicrostationFiles();
                            }

                            // Link applications 2, 3 and 4 use their native readers only when the
                            // fetch mode is not express.
                            else if (iLinkApplication == 2 || iLinkApplication == 4)
                            {
                                if (iNativeAppId == (int)Enumerators.NativeApplication.SE)
                                    iRetValue = GetSolidEdgeFiles(ref oDsXrefs);
                                else if (iNativeAppId == (int)Enumerators.NativeApplication.PROE)
                                    iRetValue = GetProEFiles(ref oDsXrefs);
                            }
                            else if (iLinkApplication == 3)
                            {
                                iRetValue = GetSolidWorksFiles(ref oDsXrefs);
                            }

                            // Fallback for anything but success (an unknown link application, a
                            // missing library, an unmatched native application or a failed
                            // reader): a tree with only the main file, so the user still sees the
                            // root.
                            if (iRetValue != (int)Enumerators.ReturnValue.Success)
                            {
                                AppLinkTools oAppTools = new AppLinkTools();

                                if (oAppTools.MakeXrefDataSet(ref oDsXrefs, ref sErrDescription) == (int)Enumerators.ReturnValue.Success)
                                {
                                    if (Add_MainFile(ref oDsXrefs, txtMainFilename.Text) == (int)Enumerators.ReturnValue.Success)
                                    {
                                        xtlXrefs.ClearNodes();

                                        if (CreateXrefViewTable(ref oDsXrefs) == (int)Enumerators.ReturnValue.Success)
                                        {
                                            xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                                            xtlXrefs.KeyFieldName = "SL_No";
                                            xtlXrefs.ParentFieldName = "PARENT_SL_No";

                                            // Expand all Nodes
                                            xtlXrefs.ExpandAll();
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                 // Restores the cursor set at the start, whichever way the method leaves.
                 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Express mode: the references are the files beside the main file, without reading the
        /// file itself. Option 0 takes the main file's folder, 1 the folder and all its sub
        /// folders, 2 the folder and its immediate sub folders, 3 the sub folder named as the main
        /// file. Each becomes a first-level reference; stored ones are matched by name in the
        /// order. The tree is bound to the result. Returns 1, or -1 when the main file is missing
        /// or on an error.
        /// </summary>
        private int GetFilesForExpressMode(int iFetchOption, string sMainFile, ref DataSet roDsXrefs)
        {
            int iRetVal = -1;
            try
            {
                // A missing or empty main path returns -1 without any message and leaves roDsXrefs
                // untouched.
                if (sMainFile == string.Empty || !File.Exists(sMainFile))
                    return iRetVal;

                // Example for main file A\plan.dwg: option 0 lists A; option 1 lists A and all its
                // sub folders; option 2 lists A and its direct sub folders; option 3 lists only
                // A\plan and everything below it. If A\plan does not exist, the list stays empty
                // and the tree shows only the root.
                string sFolder = Path.GetDirectoryName(sMainFile);
                System.Collections.Generic.List<string> lstFiles = new System.Collections.Generic.List<string>();
                if (iFetchOption == 1)
                {
                    lstFiles.AddRange(Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories));
                }
                else if (iFetchOption == 2)
                {
                    lstFiles.AddRange(Directory.GetFiles(sFolder));
                    foreach (string sSubFolder in Directory.GetDirectories(sFolder))
                        lstFiles.AddRange(Directory.GetFiles(sSubFolder));
                }
                else if (iFetchOption == 3)
                {
                    string sSubFolder = Path.Combine(sFolder, Path.GetFileNameWithoutExtension(sMainFile));
                    if (Directory.Exists(sSubFolder))
                        lstFiles.AddRange(Directory.GetFiles(sSubFolder, "*", SearchOption.AllDirectories));
                }
                else
                {
                    // Any option other than 1, 2 or 3, including the 0 that TryParse gives on bad
                    // input, lists only the main file's folder.
                    lstFiles.AddRange(Directory.GetFiles(sFolder));
                }

                // Replaces whatever roDsXrefs held with a new structure whose root row, the main
                // file, gets SL_NO 1.
                if (MakeXrefDataSet(ref roDsXrefs) != 1 || Add_MainFile(ref roDsXrefs, sMainFile) != 1)
                    return iRetVal;

                // Numbering starts after the root: three other files get SL_NO 2, 3 and 4. The
                // main file itself is skipped by comparing full paths, ignoring case.
                int iSlNo = 1;
                foreach (string sFile in lstFiles)
                {
                    if (string.Equals(Path.GetFullPath(sFile), Path.GetFullPath(sMainFile), StringComparison.OrdinalIgnoreCase))
                        continue;

                    // By default each file is an unstored first-level reference (WRENCH_STATUS 0,
                    // IDOC_ID 0, revision 0) of one sheet and quantity 1; the lookup below changes
                    // these when a stored document matches.
                    DataRow oDr = roDsXrefs.Tables["FILES"].NewRow();
                    oDr["SL_NO"] = ++iSlNo;
                    oDr["FILE_NAME"] = Path.GetFileName(sFile);
                    oDr["FILE_PATH"] = sFile;
                    oDr["IS_ROOT"] = (int)Enumerators.YesOrNo.No;
                    oDr["WRENCH_STATUS"] = (int)Enumerators.YesOrNo.No;
                    oDr["IS_FIRST_LEVEL"] = (int)Enumerators.YesOrNo.Yes;
                    oDr["MESSAGE"] = "";
                    oDr["READ_STATUS"] = (int)Enumerators.ReadStatus.Read;
                    oDr["HAS_CHILD"] = (int)Enumerators.HavingChild.No;
                    oDr["IDOC_ID"] = 0;
                    oDr["REVISION_NO"] = 0;
                    oDr["SHEET_NO"] = "1";
                    oDr["NO_OF_SHEETS"] = 1;
                    oDr["IS_DEPENDENT"] = (int)Enumerators.YesOrNo.No;
                    oDr["DOC_NO"] = Path.GetFileNameWithoutExtension(sFile);
                    oDr["DOC_DESC"] = Path.GetFileName(sFile);
                    oDr["QUANTITY"] = 1;
                    oDr["REQUIRED"] = (int)Enumerators.YesOrNo.Yes;
                    oDr["WF_TEAM_ID"] = iWFteamId;
                    oDr["WF_TEAM_NAME"] = sWfTeamName;
                    oDr["IS_ASSEMBLY"] = 0;

                    // One connection is opened and disposed for each listed file. The query
                    // matches the file name case-insensitively through the citext cast, within
                    // order iOrderID, and keeps the highest INT_REV_NO. A match marks the row
                    // stored and copies its document id and revision, plus the dependent flag and
                    // COUT_BY when not null.
                    using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
                    using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(
                        "SELECT DI.IDOC_ID, DI.INT_REV_NO, DI.IS_DEPENDENT, FI.COUT_BY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                        "WHERE FI.ORIGINAL_F_NAME = CAST(@p0 AS citext) AND DI.ORDER_ID = @p1 ORDER BY DI.INT_REV_NO DESC LIMIT 1", oConn))
                    {
                        oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p0", Path.GetFileName(sFile)));
                        oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p1", iOrderID));
                        oConn.Open();
                        using (Npgsql.NpgsqlDataReader oRd = oCmd.ExecuteReader())
                        {
                            if (oRd.Read())
                            {
                                oDr["WRENCH_STATUS"] = 1;
                                oDr["IDOC_ID"] = oRd.GetValue(0);
                                oDr["REVISION_NO"] = oRd.GetValue(1);
                                if (!oRd.IsDBNull(2)) oDr["IS_DEPENDENT"] = oRd.GetValue(2);
                                if (!oRd.IsDBNull(3)) oDr["COUT_BY"] = oRd.GetValue(3).ToString();
                            }
                        }
                    }

                    roDsXrefs.Tables["FILES"].Rows.Add(oDr);
                }

                // iSlNo above 1 means at least one reference was added, so the root row added by
                // Add_MainFile, the only one with IS_ROOT 1, is marked as having children.
                if (iSlNo > 1)
                    roDsXrefs.Tables["FILES"].Select("IS_ROOT = 1")[0]["HAS_CHILD"] = 1;
                // Changes are accepted before the view table is built from the FILES rows.
                roDsXrefs.AcceptChanges();

                // The tree is cleared before the view is built; the method returns 1 only when
                // CreateXrefViewTable succeeds, and otherwise -1 with an empty tree.
                xtlXrefs.ClearNodes();
                if (CreateXrefViewTable(ref roDsXrefs) == 1)
                {
                    xtlXrefs.DataSource = roDsXrefs.Tables["XREFVIEW"].DefaultView;
                    xtlXrefs.KeyFieldName = "SL_No";
                    xtlXrefs.ParentFieldName = "PARENT_SL_No";
                    xtlXrefs.ExpandAll();
                    iRetVal = 1;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetFilesForExpressMode", this.Name, " Document");
                }
                catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// Shows a reader's message on the status line. Empty messages are ignored, and any message
        /// containing "Overlapping_File_Array" is held back.
        /// </summary>
        private void ShowXrefMessage(string sMessage)
        {
            if (sMessage != string.Empty)
            {
                if (sMessage.IndexOf("Overlapping_File_Array") < 0)
                    oTools.Msg(sMessage);
            }
        }

        ///---------------------------------------------------------------------------------------
        /// Procedure       : MakeXrefDataSet
        /// Date            : 04/04/2016
        /// Description     : Makes the Xref Structure 
        /// Parameter       : 
        ///                 1.  rDSXrefs - Data Set
        /// Returns         : NIL
        ///---------------------------------------------------------------------------------------
        private int MakeXrefDataSet(ref DataSet rDSXrefs)
        {
            // Replaces the caller's dataset with an empty FILES table of 30 typed columns and a
            // GENEALOGY table linking a parent SL_NO to a child SL_NO. Add_MainFile and
            // GetFilesForExpressMode write these column names, so a renamed or removed column
            // makes their assignments throw. Returns 1 on success, or Failed after showing M_1212
            // with the error text.
            DataTable oDataTable;
            DataTable oDataTable1;
            int iRetVal = (int)Enumerators.ReturnValue.Failed;

            try
            {
             
                 rDSXrefs = null;
                   
                 // Because the parameter is passed by ref, the caller's variable now points to the
                 // new dataset, even if a later step throws.
                 rDSXrefs = new DataSet();

                 oDataTable = rDSXrefs.Tables.Add("FILES");

                 oDataTable.Columns.Add("SL_NO", typeof(System.Int32));
                 oDataTable.Columns.Add("READ_STATUS", typeof(System.Int32));
                 oDataTable.Columns.Add("FILE_NAME", typeof(System.String));
                 oDataTable.Columns.Add("FILE_PATH", typeof(System.String));
                 oDataTable.Columns.Add("PART_ID", typeof(int));
                 oDataTable.Columns.Add("PART_NO", typeof(string));
                 oDataTable.Columns.Add("GENO_NAME", typeof(System.String));
                 oDataTable.Columns.Add("GENO_KEY", typeof(System.Int32));
                 oDataTable.Columns.Add("DOC_NO", typeof(System.String));
                 oDataTable.Columns.Add("DOC_DESC", typeof(System.String));  
                 oDataTable.Columns.Add("SHEET_NO", typeof(System.String));
                 oDataTable.Columns.Add("NO_OF_SHEETS", typeof(System.Int32));
                 oDataTable.Columns.Add("SHEET_SIZE", typeof(System.String));
                 oDataTable.Columns.Add("SHEET_SIZE_ID", typeof(System.String));
                 oDataTable.Columns.Add("REV_SERIES_ID", typeof(System.Int32));
                 oDataTable.Columns.Add("QUANTITY", typeof(Double));
                 oDataTable.Columns.Add("IS_ROOT", typeof(System.Int32));
                 oDataTable.Columns.Add("IS_DEPENDENT", typeof(System.Int32));
                 oDataTable.Columns.Add("WRENCH_STATUS", typeof(System.Int32));
                 oDataTable.Columns.Add("IS_FIRST_LEVEL", typeof(System.Int32));
                 oDataTable.Columns.Add("MESSAGE", typeof(System.String));
                 oDataTable.Columns.Add("HAS_CHILD", typeof(System.Int32));
                 oDataTable.Columns.Add("IDOC_ID", typeof(System.Int32));
                 oDataTable.Columns.Add("REVISION_NO", typeof(System.Int32));
                 oDataTable.Columns.Add("REQUIRED", typeof(System.Int32));
                 oDataTable.Columns.Add("WF_TEAM_ID", typeof(System.Int32));
                 oDataTable.Columns.Add("WF_TEAM_NAME", typeof(System.String));
                 oDataTable.Columns.Add("COUT_BY", typeof(System.String));
                 oDataTable.Columns.Add("MATERIAL", typeof(System.String));
                 oDataTable.Columns.Add("IS_ASSEMBLY", typeof(System.Int32));

                 oDataTable1 = rDSXrefs.Tables.Add("GENEALOGY");
                 oDataTable1.Columns.Add("PARENT_SL_NO", typeof(System.Int32));
                 oDataTable1.Columns.Add("CHILD_SL_NO", typeof(System.Int32));

                // Starts from an accepted state, so only rows added later count as changes.
                rDSXrefs.AcceptChanges();

                iRetVal = 1;
                
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1212") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }

            return iRetVal;
        }

        ///---------------------------------------------------------------------------------------
        /// Procedure       : Add_MainFile
        /// Date            : 04/04/2016
        /// Description     : Adds the Main File Information
        /// Parameter       : 
        ///                 1.  rDSXrefs - Data Set
        ///                 2.  sFullFileName - FullFileName
        /// Returns         : NIL
        ///---------------------------------------------------------------------------------------
        private int Add_MainFile(ref DataSet rDSXrefs, string sFullFileName)
        {
            // Adds the root row for the given path: SL_NO 1, IS_ROOT yes, not stored, one sheet.
            // The part comes from oDsBomDtl first and otherwise from the document details, and the
            // genealogy, document number and description come from the document details. Needs the
            // FILES table from MakeXrefDataSet, otherwise the access throws and it returns Failed
            // after a message.
            DataRow oDataRow;
            int iEnum = (int)Enumerators.ReturnValue.Failed;

            string strGenoName = String.Empty;
            string sLevel = String.Empty;
            
            try
            {
                oDataRow = rDSXrefs.Tables["FILES"].NewRow();

                oDataRow["SL_NO"] = 1;
                oDataRow["FILE_NAME"] = System.IO.Path.GetFileName(sFullFileName); 
                oDataRow["FILE_PATH"] = sFullFileName;   
                oDataRow["IS_ROOT"] = (int)Enumerators.YesOrNo.Yes;
                oDataRow["WRENCH_STATUS"] = (int)Enumerators.YesOrNo.No;
                oDataRow["IS_FIRST_LEVEL"] = (int)Enumerators.YesOrNo.No;
                oDataRow["MESSAGE"] = "";
                oDataRow["READ_STATUS"] = (int)Enumerators.ReadStatus.Read;
                oDataRow["HAS_CHILD"] = (int)Enumerators.HavingChild.No;
                oDataRow["IDOC_ID"] = (int)0;
                oDataRow["REVISION_NO"] = (int)0;
                oDataRow["SHEET_NO"] = "1";
                oDataRow["NO_OF_SHEETS"] = (int)1;

                // BOM details take precedence; the document's own part is used only when no BOM
                // row is present and PART_NO is not empty.
                if (oDsBomDtl != null && oDsBomDtl.Tables.Count > 0 && oDsBomDtl.Tables[0].Rows.Count > 0)
                {
                    oDataRow["PART_NO"] = oDsBomDtl.Tables[0].Rows[0]["PART_NO"].ToString();
                    oDataRow["PART_ID"] = oDsBomDtl.Tables[0].Rows[0]["CHILD_PART_ID"].ToString();
                }
                else if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                {

                    if (oDsDocDetials.Tables[0].Columns.Contains("PART_ID") && oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                    {
                        oDataRow["PART_NO"] = oDsDocDetials.Tables[0].Rows[0]["PART_NO"].ToString();
                        oDataRow["PART_ID"] = oDsDocDetials.Tables[0].Rows[0]["PART_ID"].ToString();
                    }
                }


                oDataRow["IS_DEPENDENT"] = (int)Enumerators.YesOrNo.No;

                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                {
                    int iGenoId = -1;
                    // An unparsable GENOKEY makes TryParse set iGenoId to 0, and that 0 becomes
                    // iSelectedGENO_ID. The form field is set even when no genealogy name is
                    // found.
                    Int32.TryParse(oDsDocDetials.Tables[0].Rows[0]["GENOKEY"].ToString(), out iGenoId);
                    iSelectedGENO_ID = iGenoId;
                    LevelManager.LevelTools oLvlTools = new LevelManager.LevelTools(ref oTools);
                    iEnum = oLvlTools.Get_Genealogy_String(Enumerators.Objects.Parts, iGenoId, ref strGenoName, ref sLevel);

                    // GENO_NAME and GENO_KEY are filled only when Get_Genealogy_String returned a
                    // name; otherwise both stay DBNull.
                    if (strGenoName.Length > 0)
                    {
                        oDataRow["GENO_NAME"] = strGenoName;
                        oDataRow["GENO_KEY"] = iGenoId;
                    }

                    oDataRow["DOC_NO"] = oDsDocDetials.Tables[0].Rows[0]["DOC_NO"].ToString();
                    oDataRow["DOC_DESC"] = oDsDocDetials.Tables[0].Rows[0]["DOC_DESC"].ToString();
                }

                // The root has quantity 0, while the references listed by express mode get 1.
                oDataRow["QUANTITY"] = 0;
                oDataRow["REQUIRED"] = (int)Enumerators.YesOrNo.Yes;
                oDataRow["WF_TEAM_ID"] = iWFteamId;
                oDataRow["WF_TEAM_NAME"] = sWfTeamName;
                oDataRow["IS_ASSEMBLY"]  = 0;

                rDSXrefs.Tables["FILES"].Rows.Add(oDataRow);
                // Success is reported only after the row has been added to FILES.
                iEnum = 1;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }

            return iEnum;
        }
    }
    #endregion
}
