/*
 * Registers the file selected in the xtlXrefs tree as a new document, then updates the form's
 * in-memory reference tables to show it as saved. AddDocument first checks the selection: it must
 * not already be saved, must not be the root drawing, and must have no required children that are
 * unsaved. It then compares the user's or the default genealogy key with the genealogy levels, may
 * ask the user to confirm, and checks parent linking for dependent files. Next it fills a
 * DocumentTools.LinkCreationData from the selected node, the SOURCE_DATA row and several lookups,
 * and passes it to DocumentTools.Add. When Add returns a positive document id, matching rows in
 * the XREFVIEW and FILES tables of oDsXrefs get the workflow team, saved status, document id and
 * revision 0, and unsaved genealogy children are marked with their own ids.
 */
using System;
using System.Windows.Forms;
using WBizLogics;
using WSecurity;
using DevExpress.XtraTreeList;
using System.Data;
using DevExpress.XtraGrid.Columns;
using WMsg;
using Lassalle.Flow;

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region Xrefs file
        /// <summary>
        /// Expects xtlXrefs to have a selected node, oDsDocDetials to hold a SOURCE_DATA table with
        /// at least one row, and oDsXrefs to contain XREFVIEW and FILES tables. It returns early,
        /// without adding anything, when the user answers No to the genealogy prompt or when parent
        /// linking reports a warning. Every other failure, including the validation exceptions
        /// thrown below, ends in the outer catch, which shows a message box.
        /// </summary>
        private void AddDocument()
        {
            // Starts at -1 and is later read from IORDER_ID; only a positive value leads to the
            // ORDER_MASTER lookup and is stored in iOrderID.
            int iOrderNo = -1;
            // A single-query array reused for the order, part configuration and workflow lookups;
            // it is replaced by a new array before the genealogy queries.
            string[] sSQLs = new string[1];
            DataSet oDs = new DataSet();
            string sMsg = string.Empty;

            #region Kernel
            // Holds the SL_NO of the selected node, which the child-linkage check uses as
            // PARENT_SL_NO.
            int iSrcCol = 0;
            // The file name is the key used to find every XREFVIEW and FILES row that gets updated
            // after the document is created.
            string sFileName="";

            // Filled only when the native application check on FILE_PATH returns 2.
            DataSet oMac = null;
            string sPartNum = string.Empty;
            string sPartDesc = string.Empty;
            DataSet oDS1 = new DataSet();
            // Receives the return codes of the CAccessGateway calls in the part number block.
            WBizLogics.CEnum.ReturnCodes irtn = WBizLogics.CEnum.ReturnCodes.ERROR;
            WBizLogics.CEnum.ReturnCodes iAddDocRet = WBizLogics.CEnum.ReturnCodes.ERROR;

            #endregion kernel

            // Three queries sent in one batch, whose result tables are read by index: 0 holds the
            // genealogy levels available to the login, 1 the user's reference genealogy key and 2
            // the default key from DOC_LINK_DEFAULTS.
            string[] sRegistryChecSQL = new string[3];
            DataSet oRegistryDs = new DataSet();
            // Zero means that no genealogy key was found; any positive value must match a row in
            // result table 0.
            int iUserXrefGenoKey = 0;
            DataRow[] foundRows = null;

            // This local instance performs Add; a separate instance is assigned to the oDocTools
            // field later, for the native application check.
            DocumentTools odocTools = new DocumentTools(ref oTools);
            try
            {
                // set up
                oTools.Msg("Initilising...");
                // Add sets this through ref; a value above 0 is the new document's id and starts
                // all the row updates that follow Add.
                int iDcoID = -1;    // make sure we get a default
                string sWhereClause = string.Empty;

                #region error checks

                // The checks run in order, and each throws a message that the outer catch shows.
                // An empty status or flag cell makes Convert.ToInt32 throw a FormatException,
                // which ends in the same catch.
                if (xtlXrefs.Nodes.Count == 0) throw (new Exception("No file is selected to create a document in WRENCH"));
                if (xtlXrefs.Selection.Count == 0) throw (new Exception("Please select a file to create a document in WRENCH"));
                // A WRENCH_STATUS of 1 marks a file that is already registered as a document.
                if (Convert.ToInt32(xtlXrefs.Selection[0]["WRENCH_STATUS"].ToString()) == 1) throw (new Exception("The selected file is already saved in WRENCH"));
                // The root drawing (IS_ROOT = 1) cannot be added from this handler.
                if (Convert.ToInt32(xtlXrefs.Selection[0]["IS_ROOT"].ToString()) == 1) throw (new Exception("Cannot save the main drawing."));

                // SL_NO identifies the node within the reference tree; FILE_NAME identifies its
                // rows in the data tables.
                iSrcCol = Convert.ToInt32(xtlXrefs.Selection[0]["SL_NO"].ToString());
                sFileName =(xtlXrefs.Selection[0]["FILE_NAME"].ToString());

                #region child linkage check
                // Only a node flagged as having children needs the check that no required child is
                // still unsaved.
                if (Convert.ToInt32(xtlXrefs.Selection[0]["HAS_CHILD"].ToString()) == 1)
                {
                    DataRow[] foundChildLinkageRows;
                    // For a selected SL_NO of 5 the filter reads "WRENCH_STATUS = 0 AND REQUIRED =
                    // 1 AND PARENT_SL_NO =5", which matches direct required children that are not
                    // yet saved.
                    string sExpr = "WRENCH_STATUS = 0 AND REQUIRED = 1 AND PARENT_SL_NO =" + iSrcCol.ToString();

                    // Searches XREFVIEW, the table of reference rows, rather than FILES.
                    foundChildLinkageRows = oDsXrefs.Tables["XREFVIEW"].Select(sExpr); // only references
                    if (foundChildLinkageRows.Length != 0)
                    {
                        // Any unsaved required child blocks the add; the user has to save the
                        // linked files first.
                        throw(new Exception("External documents those are not saved in WRENCH are linked to the file which you selected to save." +
                        " Please save the linked files first." + System.Environment.NewLine + System.Environment.NewLine +
                        "WRENCH can automatically add these files by assigning default properties, but the default properties are not yet created." +
                        " An administrative user can create default properties by selecting the " +
                        "Configuration Wizard --> Control Panel --> Document --> Configure the default properties for linked components."));
                    }
                }
                #endregion
                // Calls COLLECT_GENEALOGY_LEVELS_DOC with the login name, a document id of 0 and a
                // recursive flag of 0. The login name goes through CompileSQL before it is placed
                // inside the N'' literal.
                sRegistryChecSQL[0] = "*,COLLECT_GENEALOGY_LEVELS_DOC " +
                " N'" + oTools.CompileSQL(oTools.LoginName) +
                "'," + // @sLoginName
                0.ToString()+//@iDocID
                " ,"+
                "0";//@iRecursive
                // Reads the reference genealogy key assigned to the current login.
                sRegistryChecSQL[1] = "*,SELECT USER_MSTR.XREF_GENO_KEY AS GENO_KEY FROM " +
                "USER_MSTR WHERE USER_MSTR.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";//GETTING USER XREF GENO KEY
                // Reads the system-wide default genealogy key, used when the user has none.
                sRegistryChecSQL[2] = "*,SELECT GENO_KEY FROM DOC_LINK_DEFAULTS";
                // The checks run only when GetData returns 1; any other result skips the genealogy
                // prompt, and the add continues.
                if (oTools.GetData(oTools.Native, sRegistryChecSQL, ref oRegistryDs, ref sMsg) == 1)
                {
                    if (oRegistryDs != null)
                    {
                        // Reset to 0 so that a missing user key falls through to the default key.
                        iUserXrefGenoKey = 0;
                        if (oRegistryDs.Tables.Count >0)
                        {
                            // TryParse leaves the key at 0 when the cell is empty or not numeric,
                            // so the fallback below still applies.
                            if (oRegistryDs.Tables[1].Rows.Count > 0)
                                int.TryParse(oRegistryDs.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iUserXrefGenoKey); // assigning User's Xref Geno Key
                        }
                        // The default key from table 2 is used only when the user's own key is
                        // missing or 0.
                        if (iUserXrefGenoKey == 0)
                        {
                            if (oRegistryDs.Tables.Count > 1)
                                if (oRegistryDs.Tables[2].Rows.Count > 0)
                                    int.TryParse(oRegistryDs.Tables[2].Rows[0]["GENO_KEY"].ToString(), out iUserXrefGenoKey);// assigning Default  Xref Geno Key
                        }
                        // With a key of 12, table 0 is filtered with "GENO_KEY=12". When table 0
                        // is empty, foundRows stays null, which counts the same as no match.
                        if (iUserXrefGenoKey > 0)
                        {
                            if (oRegistryDs.Tables[0].Rows.Count > 0)
                            {
                                foundRows = oRegistryDs.Tables[0].Select("GENO_KEY=" + iUserXrefGenoKey.ToString());
                            }
                            if (foundRows == null || foundRows.Length == 0)
                            {
                                // A key that is not among the collected genealogy levels needs the
                                // user's confirmation: No ends the method with nothing added, and
                                // Yes continues.
                                DialogResult ret = MessageBox.Show(WMsg.MsgManager.GetMessage("M_4660"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (ret == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
                // Reads the order id from the first SOURCE_DATA row; an empty value makes Convert
                // throw, and the outer catch reports it.
                iOrderNo = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());

                

                #region dependent Parent linking
                // A dependent file that is not yet saved must pass the parent-linking check before
                // a document is created.
                if (Convert.ToInt32(xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString()) == 1 && Convert.ToInt32(xtlXrefs.Selection[0]["WRENCH_STATUS"].ToString()) != 1)
                {
                    int iRetVal = -1;
                    // Gets the bound DataRow behind the selected tree node so the check can read
                    // all of its columns.
                    DataRowView rowView = (DataRowView)xtlXrefs.GetDataRecordByNode(xtlXrefs.Selection[0]);
                    DataRow row = rowView.Row;
                    // A result of 0 becomes an error thrown with the returned message, 2 shows
                    // that message as a warning and stops, and any other value lets the add
                    // continue.
                    iRetVal = CheckRefHandleParentLinking(row, ref sMsg);
                    if (iRetVal == 0)
                    {
                        throw (new Exception(sMsg));
                    }
                    else if (iRetVal == 2)
                    {
                        MessageBox.Show(sMsg,
                        oTools.ApplicationName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                #endregion dependent Parent linking

                #endregion error checks
                // Replaces any LinkCreationData left from an earlier add, so no values from a
                // previous file are carried over.
                oLinkCreationData = new DocumentTools.LinkCreationData();
                // initilique details we need from teh info provided by the add GUI
                oLinkCreationData.FullFileName = xtlXrefs.Selection[0]["FILE_PATH"].ToString(); // this should be what ever was stored in the design data table
                
                // An empty IS_DEPENDENT cell leaves iDependent at its default.
                if (xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString() != string.Empty)
                {
                    oLinkCreationData.iDependent = Convert.ToInt32(xtlXrefs.Selection[0]["IS_DEPENDENT"].ToString());
                }
                // Passes the form's iAddedAsReleased value through as the parent's
                // added-as-released state.
                oLinkCreationData.iParentAddedAsReleased = iAddedAsReleased;// assiging teh value for value
                oLinkCreationData.isFirstTimeLoad = 0;
                #region Load Mode
                // Both default to 0 and keep that value when SOURCE_DATA or its FETCH_MODE or
                // FETCH_OPTION columns are missing, or when the cells are not numeric.
                int iFetch_Mode = 0;
                int iFetch_Option = 0;

                DataRow oFetchModeSettingRow = null;
                if (oDsDocDetials != null && oDsDocDetials.Tables.Contains("SOURCE_DATA")
                    && oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0)
                {
                    // The first SOURCE_DATA row holds the settings of the logged-in user for the
                    // current source document.
                    oFetchModeSettingRow = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0];// carrying login user fetch mode setting

                    if (oFetchModeSettingRow != null && oFetchModeSettingRow.Table.Columns.Contains("FETCH_MODE") && oFetchModeSettingRow.Table.Columns.Contains("FETCH_OPTION"))
                    {
                        int.TryParse(oFetchModeSettingRow["FETCH_MODE"].ToString(), out iFetch_Mode);// get fetch mode such as grassroot ,derive or independent fetch mode
                        int.TryParse(oFetchModeSettingRow["FETCH_OPTION"].ToString(), out iFetch_Option);// get the fetch option such as link all, linkage defined as required, link referneces 
                    }
                }
                oLinkCreationData.iFetch_Mode = iFetch_Mode;
                #endregion Load Mode
                // This DOC_NO value is replaced by FILE_NAME in the product family block below
                // whenever a node is selected.
                oLinkCreationData.DocumentNumber = xtlXrefs.Selection[0]["DOC_NO"].ToString();
                oLinkCreationData.iFetch_Option = iFetch_Option;

                // The order number is looked up only for a positive order id; if the query fails
                // or returns no row, OrderNo is left unset.
                if (iOrderNo > 0)
                {
                    oLinkCreationData.iOrderID = iOrderNo;
                    sSQLs[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID=" + iOrderNo.ToString();
                    if (oTools.GetData(oTools.Native, sSQLs, ref oDs, ref sMsg) == 1)
                    {
                        if (oDs != null)
                        {
                            if (oDs.Tables.Count > 0)
                            {
                                if (oDs.Tables[0].Rows.Count > 0)
                                {
                                    oLinkCreationData.OrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                }
                            }
                        }
                    }
                }
                
                #region getting fetch mode setting for current login user
                int iFetchModeStatus = -1;
                string[] sFetchModeSQLs = new string[1];
                string sFileExtension = string.Empty;
                string sSourceFileName=string.Empty;
                int iLinkeMode=0;
                DataSet oFetchModeData = new DataSet();

                // The extension of SOURCE_FILE selects the per-file-type setting; for example,
                // "frame.dwg" gives ".dwg". An empty SOURCE_FILE leaves the extension empty, and
                // the query then compares FILE_TYPE with N''.
                if (oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals("") == false)
                {
                    sSourceFileName = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
                    sFileExtension = System.IO.Path.GetExtension(sSourceFileName);
                }

                // Looks up the login's fetch settings for this file type in
                // USER_FETCH_MODE_SETTINGS; the login and the extension both go through
                // CompileSQL.
                sFetchModeSQLs[0] = "*,SELECT FETCH_MODE, FETCH_OPTION,FILE_TYPE FROM USER_FETCH_MODE_SETTINGS " +
                " WHERE LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) +
                "' and FILE_TYPE=   N'" + oTools.CompileSQL(sFileExtension) + "'";

                // Whether a setting exists is decided below by the presence of a result row, not
                // by this return value.
                iFetchModeStatus = oTools.GetData(oTools.Native, sFetchModeSQLs, ref oFetchModeData, ref sMsg);
                // Start every add with an empty child detail set, whether or not a user fetch setting exists.
                if (oDsXrefDetailsChld != null) oDsXrefDetailsChld = oDsXrefDetailsChld.Clone();

                // A matching row means the user has a per-extension fetch setting, which then
                // drives the option, disables fetching and decides whether child details are
                // built.
                if (oFetchModeData != null && oFetchModeData.Tables.Count > 0 && oFetchModeData.Tables[0].Rows.Count > 0)
                {
                    // iFetchOption from the user setting is kept apart from iFetch_Option, which
                    // comes from SOURCE_DATA.
                    int.TryParse(oFetchModeData.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out oLinkCreationData.iFetchOption);// get the fetch option{Reference,Dependent etc.}
                    // Fetching is disabled for this add. Setting DISABLE_FETCH to 1 in SOURCE_DATA
                    // later turns off the link options label once the document exists.
                    oLinkCreationData.iDisableFetchMode = 1;
                    if (oDsDocDetials.Tables["SOURCE_DATA"].Columns.Contains("DISABLE_FETCH"))
                    {
                        oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["DISABLE_FETCH"] = 1;
                    }

                    int iSlNo = 1;
                    // SL_NO and CHILD_SL_NO locate the selected node and its child position for
                    // MakeXrefDetails.
                    int.TryParse(xtlXrefs.Selection[0]["SL_NO"].ToString(), out iSlNo);
                    int iChldSlNo = 1;
                    int.TryParse(xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString(), out iChldSlNo);
                    int.TryParse(oFetchModeData.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iLinkeMode); // linking state
                    DataSet oTempDS=new DataSet();
                    // MakeXrefDetails works on a copy, so oDsXrefs itself is not changed by
                    // building the details.
                    oTempDS = oDsXrefs.Copy();
                    // Clone copies only the structure, so the child detail set is empty again
                    // before it is filled.
                    oDsXrefDetailsChld = oDsXrefDetailsChld.Clone();
                   
                    // Only link mode 1 fills the child details with the parent-child association;
                    // for any other mode, Add receives an empty child set.
                    if (iLinkeMode == 1)
                    {
                        MakeXrefDetails(oTempDS, iSlNo, iChldSlNo, ref oDsXrefDetailsChld, ref sMsg);//teh file is saved in WRENCH with parent child association
                    }
                }
                #endregion

                #region getting product family detials

                // The empty catch at the end means that any failure here stops filling the
                // remaining fields without a message, and Add runs with whatever was set so far.
                // For example, an empty PART_ID makes Convert throw after PartNo has already been
                // set.
                try
                {
                    if (xtlXrefs.Nodes.Count>0 && xtlXrefs.Selection.Count>0)
                    {
                        // Both the document number and the description default to the file name.
                        oLinkCreationData.DocumentNumber = xtlXrefs.Selection[0]["FILE_NAME"].ToString();// default as file name
                        oLinkCreationData.DocumentDesc = xtlXrefs.Selection[0]["FILE_NAME"].ToString();// default as file name
                       
                        // An empty WF_TEAM_ID leaves iWorkFLowTeamId at its default, while the
                        // team name is always copied.
                        if (xtlXrefs.Selection[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            oLinkCreationData.iWorkFLowTeamId = Convert.ToInt32(xtlXrefs.Selection[0]["WF_TEAM_ID"].ToString());
                        oLinkCreationData.sWorkFlowName = xtlXrefs.Selection[0]["WF_TEAM_NAME"].ToString();
                        // SHEET_SIZE is converted only when it is not empty; otherwise
                        // SheetSizeCode keeps its default.
                        if (oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"].ToString() != "") // assigning sheet size
                        {
                            oLinkCreationData.SheetSizeCode = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"].ToString());
                        }
                        // GENO_KEY is the genealogy key that owns the drawing.
                        oLinkCreationData.iGenoKey = Convert.ToInt32(xtlXrefs.Selection[0]["GENO_KEY"].ToString()); // get teh geno key drawing was owned by
                        // Without a part number the CONFIG_PART rules are not consulted, and the
                        // part fields keep their defaults.
                        if (xtlXrefs.Selection[0]["PART_NO"].ToString() != string.Empty)
                        {
                            oLinkCreationData.PartNo = xtlXrefs.Selection[0]["PART_NO"].ToString();// check doc details equal to part details
                            sSQLs[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                            // This lookup goes through CAccessGateway instead of oTools.GetData.
                            irtn = WBizLogics.CAccessGateway.GetData(sSQLs, ref oDS1, ref sMsg);
                            if (oDS1 != null && oDS1.Tables.Count > 0 && oDS1.Tables[0].Rows.Count > 0)
                            {
                                // The flags are checked in order, and only the first one equal to
                                // "1" applies. With the part type rule, part "P100" with type code
                                // "A" gives the number "P100A".
                                if (oDS1.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString() == "1")
                                {
                                    sPartNum = xtlXrefs.Selection[0]["PART_NO"].ToString();
                                    string sPartType = string.Empty;
                                    string sSQL = "Select Part_Type_code from part_type_master,part_master where part_type_master.part_type_id=part_master.part_type_id and part_master.part_no =  N'" + oTools.CompileSQL(xtlXrefs.Selection[0]["PART_NO"].ToString()) + "'";
                                    irtn = WBizLogics.CAccessGateway.GetFieldValue(sSQL, ref sPartType, ref sMsg);
                                    // The part type code is appended directly to the part number,
                                    // with no separator.
                                    sPartNum += sPartType;
                                }
                                else if (oDS1.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString() == "1")
                                {
                                    sPartNum = xtlXrefs.Selection[0]["PART_NO"].ToString();
                                }
                                else if (oDS1.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == "1")
                                {
                                    sPartNum = xtlXrefs.Selection[0]["PART_NO"].ToString();
                                    // Under the genealogy code rule, the part number is kept and
                                    // the DocNumberEQLToPartNoGenoCode flag is set for Add.
                                    oLinkCreationData.DocNumberEQLToPartNoGenoCode = 1;
                                }
                                // When none of the three flags is "1", sPartNum is still empty, so
                                // PartNo becomes an empty string here.
                                oLinkCreationData.PartNo = sPartNum;
                                if (xtlXrefs.Selection[0]["PART_ID"].ToString() != string.Empty)
                                {
                                    // Reads the part description by PART_ID; the id is placed into
                                    // the query as it appears in the node.
                                    string sPartDescSQL = "Select PART_DESC from PART_MASTER WHERE PART_ID = " + xtlXrefs.Selection[0]["PART_ID"].ToString();
                                    irtn = WBizLogics.CAccessGateway.GetFieldValue(sPartDescSQL, ref sPartDesc, ref sMsg);
                                    oLinkCreationData.PartDesc = sPartDesc;
                                }
                                // Convert throws on an empty PART_ID; the empty catch below
                                // swallows the exception.
                                oLinkCreationData.PartID = Convert.ToInt32(xtlXrefs.Selection[0]["PART_ID"].ToString());
                            }
                        }
                        
                    }
                }
                catch { }
                #endregion getting product family detials
                #region create a entry for the doc
                // A new instance is assigned to the oDocTools field; only GetNativeApplication is
                // called on it here.
                oDocTools = new DocumentTools(ref oTools);
                
                string sExportFile = xtlXrefs.Selection[0]["FILE_PATH"].ToString();
                if (sExportFile != string.Empty)
                {
                    if (System.IO.File.Exists(sExportFile))
                    {
                        // A result of 2 from GetNativeApplication for an existing FILE_PATH builds
                        // the oMac reference set with MakeXrefDataSet, then fills it from a copy
                        // of oDsXrefs, starting at the node's SL_NO.
                        int iCurrNodeNativeRet = oDocTools.GetNativeApplication(sExportFile);
                        if (iCurrNodeNativeRet == 2)
                        {
                            oMac = new DataSet();
                            MakeXrefDataSet(ref oMac);
                            DataSet oTempDS = oDsXrefs.Copy();
                            MakeXrefDetails(oTempDS, Int32.Parse(xtlXrefs.Selection[0]["SL_NO"].ToString()), ref oMac, ref sMsg);
                        }
                    }
                }
                // Add fills iDcoID and reports its message through sWhereClause; any result below
                // 1 becomes an exception that carries that message.
                if (odocTools.Add(ref oLinkCreationData, ref iDcoID, ref oDsXrefDetailsChld, ref sWhereClause) < 1)
                    throw (new Exception(sWhereClause));

                #region Set the status of Xref row
                #region setting the details that will be linked
                
                // Runs only when Add produced a document id, and updates the tree and tables to
                // match the new document.
                if (iDcoID > 0)
                {
                    
                    DataSet oWorkFl = new DataSet();
                    int iWFTeamId = 0;
                    string sWFTeamName = string.Empty;
                    try
                    {

                        // The node's workflow team is cleared first and filled again only when the
                        // database reports a team for the new document.
                        xtlXrefs.Selection[0]["WF_TEAM_ID"] = DBNull.Value;
                        xtlXrefs.Selection[0]["WF_TEAM_NAME"] = DBNull.Value;

                        //got a field to hold the order details temporarly
                        if (!oDsXrefs.Tables["FILES"].Columns.Contains("ORDER_ID"))
                            oDsXrefs.Tables["FILES"].Columns.Add("ORDER_ID", typeof(int));

                        // Every XREFVIEW row with this file name is updated, because the same file
                        // can appear in more than one place in the reference tree. The name goes
                        // through CompileSQL before it is quoted in the filter.
                        foundRows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                        if (foundRows.Length != 0)
                        {
                            foreach (DataRow rw in foundRows)
                            {
                                //set the default properties of the file
                                //these are not discplayedin the UI but are required when
                                // loadig the treelist
                               
                                rw["WF_TEAM_ID"] = DBNull.Value;
                                rw["WF_TEAM_NAME"] = DBNull.Value;
                                // AcceptChanges after each edit leaves the rows in the Unchanged
                                // state.
                                rw.AcceptChanges();
                            }
                        }

                        // FILES rows also store the order id, in the ORDER_ID column added above
                        // when the table lacks it.
                        foundRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                        if (foundRows.Length != 0)
                        {
                            foreach (DataRow rw in foundRows)
                            {
                                //set the default properties of the file
                                //these are not discplayedin the UI but are required when
                                // loadig the treelist
                                rw["ORDER_ID"] = iOrderNo;
                                rw["WF_TEAM_ID"] = DBNull.Value;
                                rw["WF_TEAM_NAME"] = DBNull.Value;
                                rw.AcceptChanges();
                            }
                        }
                        // Commits both tables so that none of the edits remain pending.
                        oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                        oDsXrefs.Tables["FILES"].AcceptChanges();

                       
                        // The left joins still return a row when the document has no workflow run;
                        // the team fields are then empty, TryParse gives 0, and the cleared values
                        // stay in place.
                        sSQLs[0] = "*,SELECT WF_TEAM_MST.WF_TEAM_NAME,WF_TEAM_MST.WF_TEAM_ID FROM DOC_INFO LEFT JOIN WF_RUN " +
                        " ON WF_RUN.OBJECT_ID = DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC' " +
                        " LEFT JOIN WF_TEAM_MST ON WF_TEAM_MST.WF_TEAM_ID = WF_RUN.WF_TEAM_ID " +
                        " WHERE DOC_INFO.IDOC_ID="+iDcoID.ToString();
                        if (oTools.GetData(oTools.Native, sSQLs, ref oWorkFl, ref sMsg) == 1)
                        {
                            if (oWorkFl != null)
                            {
                                if (oWorkFl.Tables.Count > 0)
                                {
                                    if (oWorkFl.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(oWorkFl.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                                        if (oWorkFl.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Length > 0)
                                            sWFTeamName = oWorkFl.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();

                                        // The team is written back only when both a positive id
                                        // and a non-empty name came back.
                                        if (iWFTeamId > 0 && sWFTeamName.Length>0)
                                        {
                                            xtlXrefs.Selection[0]["WF_TEAM_ID"] = iWFTeamId;
                                            xtlXrefs.Selection[0]["WF_TEAM_NAME"] = sWFTeamName;

                                            foundRows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    
                                                    rw["WF_TEAM_ID"] = iWFTeamId;
                                                    rw["WF_TEAM_NAME"] = sWFTeamName;
                                                    rw.AcceptChanges();
                                                }
                                            }

                                            foundRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    
                                                    rw["WF_TEAM_ID"] = iWFTeamId;
                                                    rw["WF_TEAM_NAME"] = sWFTeamName;
                                                    rw.AcceptChanges();
                                                }
                                            }
                                            oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                                            oDsXrefs.Tables["FILES"].AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }


                        // DISABLE_FETCH on the first row of the first table controls the link
                        // options label: 1 disables it, any other value enables it, and a missing
                        // column also disables it.
                        if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocDetials.Tables[0].Columns.Contains("DISABLE_FETCH"))
                            {
                                if (Convert.ToInt32(oDsDocDetials.Tables[0].Rows[0]["DISABLE_FETCH"]) == 1)
                                {
                                    lnklblLinkOptions.Enabled = false;
                                }
                                else
                                {
                                    lnklblLinkOptions.Enabled = true;
                                }
                            }
                            else
                                lnklblLinkOptions.Enabled = false;
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors in the workflow and label updates are only logged, so the status
                        // update below still runs. A failure of the logging call itself is also
                        // ignored.
                        try
                        {
                            oTools.ErrorLog(e.ToString(), e.Message, "AddDocument " , this.Name, " Document");
                        }
                        catch { }
                    }
                    finally
                    {
                        // Releases the lookup data and the Add instance, which is not needed after
                        // Add has run.
                        oWorkFl = null;
                        sWFTeamName = null;
                        odocTools = null;
                    }

                }
                #endregion setting the details that will be linked

                // Marks the added file as saved in both tables: WRENCH_STATUS 1, the new document
                // id, and revision 0.
                if (iDcoID > 0)
                {
                    // got a field to hold the status temporarly

                    foundRows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                    if (foundRows.Length != 0)
                    {
                        foreach (DataRow rw in foundRows)
                        {
                            //set the default properties of the file
                            //these are not discplayedin the UI but are required when
                            // loadig the treelist
                            rw["WRENCH_STATUS"] = 1;
                            rw["IDOC_ID"] = iDcoID;
                            rw["REVISION_NO"] = 0;
                            rw.AcceptChanges();
                        }
                    }

                    foundRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME =" + "'" + oTools.CompileSQL(sFileName) + "'");
                    if (foundRows.Length != 0)
                    {
                        foreach (DataRow rw in foundRows)
                        {
                            //set the default properties of the file
                            //these are not discplayedin the UI but are required when
                            // loadig the treelist
                            rw["WRENCH_STATUS"] = 1;
                            rw["IDOC_ID"] = iDcoID;
                            rw["REVISION_NO"] = 0;
                            rw.AcceptChanges();
                        }
                    }
                    oDsXrefs.Tables["XREFVIEW"].AcceptChanges();
                    oDsXrefs.Tables["FILES"].AcceptChanges();

                    // Both branches below run the same genealogy query; they differ only in
                    // whether a FILES row with this name is flagged as having children.
                    if (xtlXrefs.Selection.Count > 0)
                    {
                        if (Convert.ToInt32(xtlXrefs.Selection[0]["HAS_CHILD"].ToString()) == 0)
                        {
                            DataSet oParentDocDS = new DataSet();
                            // Looks for any other FILES row with the same file name that is
                            // flagged HAS_CHILD = 1.
                            DataRow[] foundChildDocRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME = '" + oTools.CompileSQL(sFileName) + "' AND  HAS_CHILD = 1");
                            if (foundChildDocRows.Length != 0)
                            {
                                #region getting genealogy children
                                sSQLs = new string[1];
                                // Lists the children of the new document; for document 345 the
                                // call is "*,GENEALOGY_DOCS 'CHILDREN',345,0", with a load type of
                                // 0.
                                sSQLs[0] = "*,GENEALOGY_DOCS 'CHILDREN'," +
                                iDcoID.ToString() + "," + // @iDocID
                                0.ToString(); // @iLoadType
                                if (oTools.GetData(oTools.Native, sSQLs, ref oParentDocDS, ref sMsg) == 1)
                                {
                                    if (oParentDocDS != null && oParentDocDS.Tables.Count > 0 && oParentDocDS.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow row in oParentDocDS.Tables[0].Rows)
                                        {
                                            #region file
                                            // Only rows that are still unsaved with IDOC_ID 0 are
                                            // matched, so rows that already hold a document id are
                                            // not overwritten.
                                            foundRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME = '" +
                                            oTools.CompileSQL(row["ORIGINAL_F_NAME"].ToString()) + "' AND " +
                                            " WRENCH_STATUS = 0 " + " AND " +
                                            " IDOC_ID = 0"
                                            );
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    rw["WRENCH_STATUS"] = 1;
                                                    // Each child row takes the id that the genealogy
                                                    // query returned for it. Unlike the updates above,
                                                    // AcceptChanges is not called here, so these rows
                                                    // stay in the Modified state.
                                                    rw["IDOC_ID"] = Convert.ToInt32(row["idoc_id"].ToString());
                                                    
                                                }
                                            }
                                            #endregion file
                                            #region Xref
                                            // The same matching is applied to XREFVIEW, so the
                                            // tree shows the children as saved.
                                            foundRows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" +
                                            oTools.CompileSQL(row["ORIGINAL_F_NAME"].ToString()) + "' AND " +
                                            " WRENCH_STATUS = 0 " + " AND " +
                                            " IDOC_ID = 0"
                                            );
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    rw["WRENCH_STATUS"] = 1;
                                                    rw["IDOC_ID"] = Convert.ToInt32(row["idoc_id"].ToString());
                                                }
                                            }
                                            #endregion Xref
                                        }
                                    }
                                }
                                #endregion getting genealogy children
                            }
                            else
                            {
                                #region getting genealogy children
                                // When no FILES row of this name is flagged as having children,
                                // the same query and marking run.
                                oParentDocDS = new DataSet();
                                sSQLs = new string[1];
                                sSQLs[0] = "*,GENEALOGY_DOCS 'CHILDREN'," +
                                iDcoID.ToString() + "," + // @iDocID
                                0.ToString(); // @iLoadType
                                if (oTools.GetData(oTools.Native, sSQLs, ref oParentDocDS, ref sMsg) == 1)
                                {
                                    if (oParentDocDS != null && oParentDocDS.Tables.Count > 0 && oParentDocDS.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow row in oParentDocDS.Tables[0].Rows)
                                        {
                                            #region file
                                            // Only unsaved rows with IDOC_ID 0 whose file name
                                            // matches ORIGINAL_F_NAME take the child's document
                                            // id.
                                            foundRows = oDsXrefs.Tables["FILES"].Select("FILE_NAME = '" +
                                            oTools.CompileSQL(row["ORIGINAL_F_NAME"].ToString()) + "' AND " +
                                            " WRENCH_STATUS = 0 " + " AND " +
                                            " IDOC_ID = 0"
                                            );
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    rw["WRENCH_STATUS"] = 1;
                                                    rw["IDOC_ID"] = Convert.ToInt32(row["idoc_id"].ToString());
                                                }
                                            }
                                            #endregion file
                                            #region Xref
                                            // The same update is applied to XREFVIEW so that both
                                            // tables stay in step.
                                            foundRows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" +
                                            oTools.CompileSQL(row["ORIGINAL_F_NAME"].ToString()) + "' AND " +
                                            " WRENCH_STATUS = 0 " + " AND " +
                                            " IDOC_ID = 0"
                                            );
                                            if (foundRows.Length != 0)
                                            {
                                                foreach (DataRow rw in foundRows)
                                                {
                                                    //set the default properties of the file
                                                    //these are not discplayedin the UI but are required when
                                                    // loadig the treelist
                                                    rw["WRENCH_STATUS"] = 1;
                                                    rw["IDOC_ID"] = Convert.ToInt32(row["idoc_id"].ToString());
                                                }
                                            }
                                            #endregion Xref
                                        }
                                    }
                                }
                                #endregion getting genealogy children
                            }
                        }
                    }
                }
                #endregion Set the status of Xref row
                #endregion create a entry for the doc

            }
            catch (Exception e)
            {
                // Validation failures and any exceptions not caught further in show their message
                // here, and the full exception is then logged.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // A failure to write the log entry is ignored, so the catch itself cannot
                    // throw.
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Runs on every exit, including the early returns, and follows the
                // "Initilising..." message set at the start.
                oTools.Msg();
            }
        }
        #endregion Xrefs file
    }
}
