/*
 * Builds the Excel template used to bulk-load documents against tasks, and loads the master lookup
 * lists used by the bulk document form. GenerateExcelTemplateTaskDocuments takes a snapshot of the
 * TASKS table and queries custom characteristics and origin codes. It lays out an export table
 * with fixed columns, then characteristic columns, then TASK_ID, and fills it either per task or
 * per document row. It then collects each task's other workflow stages and its revision series,
 * tagged with TASK_ID, and passes them to WriteToExcel after CreateXL opens Excel.
 * GetMasterDetails runs eleven lookup queries in one GetData call and names the result tables by
 * position.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Shared;
using WBizLogics;
using Workflow;
using Utilities;
using AppLink;
using AutoVue;
using Nucleus_GateWay;

#endregion

namespace Document{
    public partial class frmBulkDocumentHandling : Form{

        //GenerateExcel
        private int GenerateExcelTemplateTaskDocuments(int iTemplate,ref string rsErr) {
            // iRetVal holds the GetData, revision-series and CreateXL results in turn. The method
            // itself returns only literal 1 or -1.
            int iRetVal = -1;
            // GetData returns the result tables in statement order: Tables[0] holds the custom
            // characteristics and Tables[1] holds the origin codes. Both are read by index below.
            string[] sSqlStatements = new string[2];
            DataSet odsMasterDetails = new DataSet();
            DataSet odsCustomDetails = new DataSet();
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> oeDocumentRevisionSeriesDetails = null;
            Nucleus_GateWay.cDocument oDocument = null;

            try{
                Cursor.Current = Cursors.WaitCursor;
                int[] iTaskIds = new int[100];
                // sTaskId is also the message out-parameter of GetStageIds and WriteToExcel. When
                // WriteToExcel fails, its text becomes the exception message and so ends up in
                // rsErr.
                string sTaskId = string.Empty;
                // A null or table-less grid dataset is reported with a localized message. An empty
                // TASKS table returns -1 and leaves rsErr as the caller passed it.
                if(oDsGrid == null || oDsGrid.Tables.Count == 0){
                    rsErr = WMsg.MsgManager.GetMessage("M_7140");
                    return -1;
                }
                if(oDsGrid.Tables["TASKS"].Rows.Count == 0){
                    Cursor = Cursors.Default;
                    return -1;
                }
                // When iUpdateCustomMode is 1, tasks come from oDsGobal; any other value reads
                // oDsGrid. Copy() takes a deep snapshot, so the row imports below never touch the
                // live grid data.
                if(iUpdateCustomMode == 1){
                    odsCustomDetails = oDsGobal.Copy();
                }else{
                    odsCustomDetails = oDsGrid.Copy();
                }
                DataTable odtTasks = new DataTable("TaskDetails");
                DataSet odsStages = new DataSet();
                DataSet odsDocRevSeries = new DataSet();
                DataSet odsRevSeries = new DataSet();
                if(odsCustomDetails.Tables["TASKS"].Rows.Count > 0){
                    if(iTemplate == 0)
                        odtTasks = odsCustomDetails.Tables["TASKS"].Clone();
                    else
                        odtTasks = odsCustomDetails.Tables["TASKS"].Clone();

                    // odtTasks has only the cloned schema at this point. Each TASKS row is
                    // imported into it, and AcceptChanges then marks those rows as Unchanged.
                    odtTasks.Rows.Clear();
                    foreach(DataRow rowTasks in odsCustomDetails.Tables["TASKS"].Rows){
                        // A single task row with a blank TASK_ID aborts the whole template. The
                        // outer catch turns this exception into -1, with rsErr set to "Failed to
                        // fetch task details".
                        if(rowTasks["TASK_ID"].ToString().Length == 0)
                            throw (new Exception("Failed to fetch task details"));
                        odtTasks.ImportRow(rowTasks);
                    }
                    odtTasks.AcceptChanges();
                }



                // Lists custom characteristics for object type 0 on genealogy nodes that have a
                // DP_LEVEL_DOC row and are not the parent of any OBJECT=0 node. The rows are
                // ordered by CHAR_NAME, so the characteristic columns appear alphabetically.
                sSqlStatements[0] = "*, SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID " +
                                " FROM CUSTOM_CHAR_MSTR INNER JOIN " +
                                " CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN " +
                                " CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN " +
                                " CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 " +
                                " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(" +
                                " SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G " +
                                " INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY " +
                                " WHERE G.GENO_KEY NOT IN " +
                                " (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)) AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0 " +
                                " ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME";


                // Builds one origin list from customers, vendors, other units and disciplines.
                // Each entry is formatted as code(name), for example code ABC with name Main gives
                // "ABC(Main)", and paired with the DOC_ORG_MSTR id for C, V, O or I. A UNION takes
                // its column names from the first SELECT, so every entry lands in CODE, sorted
                // descending here.
                sSqlStatements[1] = "*, SELECT CUSTOMER_CODE + '(' + NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'C') AS ORIGIN_TYPE_ID " +
                                " FROM CUSTOMER_MSTR " +
                                " UNION " +
                                "SELECT VENDOR_CODE + '(' + VENDOR_NAME+ ')' AS ORGIN_CODE_NAME, (select ID from DOC_ORG_MSTR where CODE = 'V') AS ORIGIN_TYPE_ID FROM VENDOR_HDR_MST " +
                                " UNION " +
                                "SELECT OTHER_UNIT_CODE + '(' + OTHER_UNIT_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'O') AS ORIGIN_TYPE_ID FROM OTHUNIT_HDR_MSTR " +
                                " UNION " +
                                "SELECT DISPLN_CODE + '(' + DISPLN_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'I') AS ORIGIN_TYPE_ID FROM DISCIPLINE_MSTR " +
                                " ORDER BY CODE DESC";

                // Any result other than 1 from GetData is thrown with rsErr, so the method returns
                // -1 before any export table is built.
                iRetVal = oTools.GetData(oTools.Native,sSqlStatements, ref odsMasterDetails, ref rsErr);
                if(iRetVal != 1)
                   throw(new Exception(rsErr));

                DataTable odtExport;

                // The fixed columns are added first and in this order. Custom characteristic
                // columns follow them, and TASK_ID is added last.
                odtExport = new DataTable("TaskDetails");

                odtExport.Columns.Add(SetColumnProperties("TASK_REVNO", "int", "Task Revision Number"));
                odtExport.Columns.Add(SetColumnProperties("TASK_NAME", "string", "Task Name"));
                odtExport.Columns.Add(SetColumnProperties("DOC_NO", "string", "Document Number"));
                odtExport.Columns.Add(SetColumnProperties("REV_NO", "string", "Document Internal Revision Number"));
                odtExport.Columns.Add(SetColumnProperties("DOC_GENEALOGY_STRING", "string", "Document Genealogy"));
                odtExport.Columns.Add(SetColumnProperties("DESCR", "string", "Document Description"));
                odtExport.Columns.Add(SetColumnProperties("CLIENT_DOC_NO", "string", "Client Document Number"));
                odtExport.Columns.Add(SetColumnProperties("VENDOR_DOC_NO", "string", "Vendor Document Number"));
                odtExport.Columns.Add(SetColumnProperties("DOC_ORIGIN_NAME", "string", "Origin Name"));
                odtExport.Columns.Add(SetColumnProperties("SHEET_NUMBER", "int", "Sheet Number"));
                odtExport.Columns.Add(SetColumnProperties("NUMBER_OF_SHEETS", "int", "Number of Sheets"));
                odtExport.Columns.Add(SetColumnProperties("END_OF_LIFE", "string", "End Of Life"));
                odtExport.Columns.Add(SetColumnProperties("FILE_PATH", "string", "File Path"));
                odtExport.Columns.Add(SetColumnProperties("DOCGENOKEY", "int", "Document Geno Key"));
                odtExport.Columns.Add(SetColumnProperties("ROUTE_REQ", "string", "Send Required"));
                odtExport.Columns.Add(SetColumnProperties("STAGE_SELECT", "string", "Stages"));
                odtExport.Columns.Add(SetColumnProperties("MESSAGE_NEXT_STAGE", "string", "Message for next stage"));
                odtExport.Columns.Add(SetColumnProperties("EXT_AGENCY_TRN_NO", "string", "External Agency Transmittal Number"));
                odtExport.Columns.Add(SetColumnProperties("EXT_AGENCY_TRN_RCPT_DATE", "int", "External Agency Transmittal Receipt Date"));
                
                // Template 0 takes characteristic columns from the query just run. Other templates
                // take them from oDsCustomChar, and the Contains check skips a name that already
                // exists instead of letting Columns.Add throw DuplicateNameException. Columns
                // added by name alone are string-typed.
                if(iTemplate == 0){
                    if(odsMasterDetails != null && odsMasterDetails.Tables.Count > 0 && odsMasterDetails.Tables[0].Rows.Count > 0){
                        foreach(DataRow odr in odsMasterDetails.Tables[0].Rows){
                            odtExport.Columns.Add(odr["CHAR_NAME"].ToString());
                        }
                    }
                }else{
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0){
                        foreach(DataRow odr in oDsCustomChar.Tables[0].Rows){
                            if(!odtExport.Columns.Contains(odr["CHAR_NAME"].ToString()))
                            odtExport.Columns.Add(odr["CHAR_NAME"].ToString());
                        }
                    }
                }

                // TASK_ID is added after the characteristic columns, so it is always the final
                // column of the export table.
                odtExport.Columns.Add(SetColumnProperties("TASK_ID", "int", "Task Id"));

                odtExport.AcceptChanges();

                DataRow odrInsert;

                if(iTemplate == 0){

                    // Template 0 writes one row per distinct TASK_ID; for example, task rows 7, 7
                    // and 9 produce two rows. DESCR is seeded with the task name, sheet number and
                    // sheet count default to 1, and FILE_PATH is empty.
                    foreach(DataRow odr in odtTasks.Rows){
                        int iTask_id = Convert.ToInt32(odr["TASK_ID"].ToString());
                        // TASK_ID is an int column, so a filter such as "TASK_ID=7" compares
                        // numbers. A non-numeric TASK_ID has already failed at Convert.ToInt32.
                        if(odtExport.Select("TASK_ID=" + iTask_id.ToString()).Length == 0){

                            odrInsert = odtExport.NewRow();
                            odrInsert["TASK_ID"] = odr["TASK_ID"];
                            odrInsert["TASK_REVNO"] = odr["TASK_REVNO"];
                            odrInsert["TASK_NAME"] = odr["TASK_NAME"];
                            odrInsert["DESCR"] = odr["TASK_NAME"];
                            odrInsert["DOC_GENEALOGY_STRING"] = odr["DOC_GENEALOGY_STRING"];
                            odrInsert["CLIENT_DOC_NO"] = odr["CLIENT_DOC_NO"];
                            odrInsert["DOC_NO"] = odr["DOC_NO"];
                            odrInsert["VENDOR_DOC_NO"] = odr["VENDOR_DOC_NO"];
                            odrInsert["SHEET_NUMBER"] = 1;
                            odrInsert["NUMBER_OF_SHEETS"] = 1;
                            odrInsert["FILE_PATH"] = string.Empty;
                            odtExport.Rows.Add(odrInsert);
                        }
                    }
                }else{
                    // The other templates need a "Documents" table in oDsGrid alongside at least
                    // one other table. Every document row is exported with no de-duplication by
                    // task, and its values override the task defaults used above.
                    if (oDsGrid != null && oDsGrid.Tables.Count > 1 && oDsGrid.Tables["Documents"].Rows.Count > 0){
                        foreach(DataRow odr in oDsGrid.Tables["Documents"].Rows){
                            odrInsert = odtExport.NewRow();
                            odrInsert["TASK_ID"] = odr["TASK_ID"];
                            odrInsert["TASK_NAME"] = odr["TASK_NAME"];
                            odrInsert["DESCR"] = odr["DOCUMENT_DESC"];
                            odrInsert["REV_NO"] = odr["REV_NO"];
                            odrInsert["DOC_GENEALOGY_STRING"] = odr["DOCUMENT_GENEALOGY"];
                            odrInsert["CLIENT_DOC_NO"] = odr["CLIENT_DOC_NO"];
                            odrInsert["DOC_NO"] = odr["DOCUMENT_NO"];
                            odrInsert["VENDOR_DOC_NO"] = odr["VENDOR_DOC_NO"];
                            odrInsert["DOC_ORIGIN_NAME"] = odr["DOC_ORIGIN_NAME"];
                            odrInsert["SHEET_NUMBER"] = odr["SHEET_NO"];
                            odrInsert["NUMBER_OF_SHEETS"] = odr["NO_OF_SHEETS"];
                            odrInsert["FILE_PATH"] = odr["FILE_PATH"];

                            // A route flag of 1 marks the row "YES" and copies the next stage name
                            // and the message. An empty flag or any other number leaves those
                            // cells null. Non-numeric text throws, and this try catches and logs
                            // it so the row is still added.
                            try{
                                if(odr["ROUTE_REQUIERED"].ToString() != string.Empty && Convert.ToInt32(odr["ROUTE_REQUIERED"].ToString()) == 1){
                                    odrInsert["ROUTE_REQ"] = "YES";
                                    odrInsert["STAGE_SELECT"] = odr["NEXT_STAGE_NAME"];
                                    odrInsert["MESSAGE_NEXT_STAGE"] = odr["MESSAGE"];
                                }

                            }
                            catch(Exception ex){

                                try{
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                }
                                catch { }
                            }

                            // Each characteristic copies the document row's value in the column
                            // named by FIELD_NAME into the export column named by CHAR_NAME. If
                            // the document row lacks that column, the exception escapes to the
                            // outer catch and the whole method returns -1.
                            if(oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0){
                                foreach(DataRow orr in oDsCustomChar.Tables[0].Rows){
                                    odrInsert[orr["CHAR_NAME"].ToString()] = odr[orr["FIELD_NAME"].ToString()];
                                }
                            }

                            odtExport.Rows.Add(odrInsert);
                        }
                    }
                }

                odtExport.AcceptChanges();

                // Collecting stages and revision series has its own try. A failure here is logged,
                // and the export still goes ahead with whatever was merged before the failure.
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                try{
                    int iTask_Id = -1;
                    int iStageId = -1;
                    DataSet odsStageDocs = new DataSet();
                    DataSet odsOrderDocRev = new DataSet();
                    
                    // This loop visits every imported task row, including rows that repeat a
                    // TASK_ID. In that case the same task's stages and series are fetched and
                    // merged again.
                    foreach(DataRow odr in odtTasks.Rows){
                        iTask_Id = Convert.ToInt32(odr["TASK_ID"]);

                        // Only tasks with a non-null, non-empty STAGE_ID fetch their workflow
                        // stages. Tasks without one contribute revision series only.
                        if(odr["STAGE_ID"] != System.DBNull.Value && odr["STAGE_ID"].ToString() != string.Empty){
                            iStageId = Convert.ToInt32(odr["STAGE_ID"]);

                            // GetStageIds is asked for the task's stages, with type "TSK". The row
                            // for the task's current STAGE_ID is deleted, so only the other stages
                            // are offered; for example, stages 10, 11 and 12 with current stage 11
                            // leave 10 and 12. The code expects the current stage to be among the
                            // rows returned.
                            if(oWorkFlow.GetStageIds(iTask_Id, "TSK", ref odsStageDocs, ref sTaskId) == 1){
                                DataRow[] odri = odsStageDocs.Tables[0].Select("STAGE_ID = " + iStageId.ToString());

                                odri[0].Delete();
                                odsStageDocs.AcceptChanges();

                                // The remaining stage rows are tagged with the task id, so that
                                // after merging, one table can hold the stages of all tasks.
                                odsStageDocs.Tables[0].Columns.Add("TASK_ID",typeof(Int32));
                                odsStageDocs.AcceptChanges();

                                foreach(DataRow odri2 in odsStageDocs.Tables[0].Rows){
                                    odri2["TASK_ID"] = iTask_Id;
                                }

                                odsStageDocs.AcceptChanges();
                                // The tables have no primary key here, so Merge appends the rows.
                                // odsStages therefore accumulates the stages of all tasks in its
                                // first table.
                                odsStages.Merge(odsStageDocs);
                                odsStageDocs.AcceptChanges();
                                odsStages.AcceptChanges();
                            }
                        }
                        // This inner try has an empty catch. A task whose revision series cannot
                        // be loaded, including one with a null ORDER_ID, is skipped silently and
                        // the loop moves on to the next task.
                        try
                        {
                            string[] sDataserviceArr = new string[1];
                            // The task row's ORDER_ID is the key passed to
                            // GetDocumentRevisionSeries. FILESTORE is the only detail requested.
                            int iDefTempKey = Convert.ToInt32(odr["ORDER_ID"]);
                            string sMsg = string.Empty;
                            oeDocumentRevisionSeriesDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();

                            oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                            DataSet dsDocumentRevisionSeries = new DataSet();
                            oeDocumentRevisionSeriesDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.FILESTORE);

                            if(oDocument.GetDocumentRevisionSeries(iDefTempKey, oeDocumentRevisionSeriesDetails,ref dsDocumentRevisionSeries,ref sMsg)
                                != NucleusEnumerators.ReturnCode_Nucleus.Success){
                                throw new Exception(sMsg);
                            }

                            // iRetVal is set to 1 once the series call has succeeded, so the
                            // tagging block below always runs after a successful call.
                            iRetVal = 1;

                            // REV_SERIES_ID is renamed to DOC_REV_SERIES_ID before the merge, so
                            // the merged series table exposes the new name.
                            if(dsDocumentRevisionSeries != null && dsDocumentRevisionSeries.Tables.Count > 0)
                                dsDocumentRevisionSeries.Tables[0].Columns["REV_SERIES_ID"].ColumnName = "DOC_REV_SERIES_ID";

                            if(iRetVal == 1){
                                dsDocumentRevisionSeries.Tables[0].Columns.Add("TASK_ID",typeof(Int32));
                                dsDocumentRevisionSeries.AcceptChanges();

                                foreach(DataRow odri in dsDocumentRevisionSeries.Tables[0].Rows){
                                    odri["TASK_ID"] = iTask_Id;
                                }

                                dsDocumentRevisionSeries.AcceptChanges();
                                odsRevSeries.Merge(dsDocumentRevisionSeries);
                                odsRevSeries.AcceptChanges();
                            }
                        }
                        catch
                        {
                        }
                        // The ids are reset after every task, so the next iteration cannot carry
                        // over stale values.
                        iTask_Id = -1;
                        iStageId = -1;
                    }
                }
                catch(Exception ex){
                    try{
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }

                // CreateXL opens an Excel automation session with a new worksheet before the
                // workbook contents are written.
                iRetVal = CreateXL(odtExport, ref sTaskId);

                AppLink.ExcelInterface odInsLink = new AppLink.ExcelInterface(ref oTools);

                // WriteToExcel always receives a stages table, which is empty when no task yielded
                // any stages. odsRevSeries gets the same fallback when no task yielded any series.
                if(odsStages == null || odsStages.Tables.Count == 0){
                    odsStages = new DataSet();
                    odsStages.Tables.Add("Table 0");
                }
                if(odsRevSeries == null || odsRevSeries.Tables.Count == 0){
                    odsRevSeries = new DataSet();
                    odsRevSeries.Tables.Add("Table 0");
                }

                Cursor.Current = Cursors.Default;
                // DOCGENOKEY is dropped before writing, so it never appears as a template column.
                odtExport.Columns.Remove("DOCGENOKEY");
                odtExport.AcceptChanges();
                // WriteToExcel receives the export rows, the non-current stages, the revision
                // series and the origin codes, which are Tables[1] of the first query. Any result
                // other than 1 is thrown with the message it wrote to sTaskId.
                if(odInsLink.WriteToExcel(odtExport,odsStages.Tables[0],odsRevSeries.Tables[0],odsMasterDetails.Tables[1],ref sTaskId) != 1)
                    throw new Exception(sTaskId);

                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3752"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return 1;
            }
            catch(Exception ex){
                try{
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }

                // Every failure that reaches this catch returns -1, with rsErr set to the
                // exception message after the error has been logged.
                rsErr = ex.Message;
                return -1;
            }
            finally{
                // The finally block restores the cursor on every path, including the early returns
                // taken before the try body finished.
                Cursor.Current = Cursors.Default;
                oDocument = null;
                oeDocumentRevisionSeriesDetails = null;
            }
        }

        //SetColumnProperties
        private DataColumn SetColumnProperties(string sColumnName, string stype, string sCaption){

            // Builds a detached column with the given caption. Only the exact text "int" gives an
            // int column; any other type string, including "string" or a misspelling, gives a
            // string column.
            DataColumn dc = new DataColumn();

            dc.Caption = sCaption;

            if(stype == "int")
                dc.DataType = typeof(int);
            else
                dc.DataType = typeof(string);

            dc.ColumnName = sColumnName;

            return dc;
        }

        //CreateXL
        private int CreateXL(DataTable odtExport, ref string rsErr) {
            // Starts Excel through WrenchExcelLink in automation mode and adds worksheet 1.
            // Returns 1 on success; an exception is logged and returns -1.
            int iRetVal = -1;
            string sOut = string.Empty;
            try {
                AppLink.WrenchExcelLink oXL = new AppLink.WrenchExcelLink();
                oXL.StartExcel(AppLink.WrenchExcelLink.ShowMode.Automation,ref sOut);
                oXL.AddNewWorkSheet(1,ref sOut);
                iRetVal = 1;
            }
            catch(Exception ex){
                try{
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                iRetVal = -1;
            }
            return iRetVal;
        }

        //GetMasterDetails
        private int GetMasterDetails(int viOrderId,ref DataSet oDsMasters,ref string rsErr) {
            // Loads eleven lookup lists in one GetData call. The result tables are renamed by
            // position, and the method returns 1, or -1 with rsErr set.
            int iRetVal = -1;
            string sFilter = string.Empty;
            // The array positions map one-to-one onto the table names assigned after GetData.
            // Reordering or inserting a statement shifts every name that follows it.
            string[] sSqlStatements = new string[11];
            int iReturn = 1;

            try {
                // oDsMasters is replaced before the queries run, so on failure the caller receives
                // a fresh, possibly empty, dataset rather than its old one.
                oDsMasters = new DataSet();

                // The login name is embedded in N'...' literals, so single quotes are doubled and
                // null becomes empty. For example, ab'c becomes ab''c.
                string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");

                // In FileIn and FileInEdit modes, the genealogy list holds the leaf document
                // genealogies with GENO_CORRES=1 and applies no per-user permission filter.
                if(eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.FileIn || eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.FileInEdit) {
                    sSqlStatements[0] = "*, SELECT G.GENEALOGY_STRING FROM GENEALOGY G INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY " +
                        " WHERE  G.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)" +
                        "AND D.GENO_CORRES=1 ORDER BY G.GENEALOGY_STRING ASC";
                }
                else {
                    // With no positive iCreateTempGenoKey, a leaf genealogy qualifies when the
                    // user has a direct CAN_ADD=1 grant. It also qualifies through a group grant
                    // with CAN_ADD=1, unless the user has an explicit CAN_ADD=0 row for that key;
                    // group membership comes from USERS_IN_GROUP.
                    if(iCreateTempGenoKey <= 0){
                        sSqlStatements[0] = string.Format(@"*,SELECT G.GENEALOGY_STRING FROM GENEALOGY G 
                                                    INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  
                                                    WHERE     G.GENO_KEY NOT IN 
	                                                    (
		                                                    SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0
	                                                    )  
	                                                    AND G.GENO_KEY  IN 
	                                                    (
			                                                    SELECT DISTINCT GENO_KEY  FROM
			                                                    (
				                                                    SELECT SGU.GENO_KEY  
				                                                    FROM SEC_GENEALOGY_USER SGU  WITH (NOLOCK)
				                                                    WHERE SGU.LOGIN_NAME = N'{0}'  AND SGU.OBJECT_TYPE = 0  AND SGU.CAN_ADD = 1  
				                                                    UNION  
				                                                    SELECT SGUG.GENO_KEY 
				                                                    FROM SEC_GENEALOGY_USER_GRP SGUG WITH (NOLOCK)
				                                                    WHERE OBJECT_TYPE = 0 
				                                                    AND NOT EXISTS
					                                                    ( SELECT SGU.GENO_KEY  
						                                                    FROM SEC_GENEALOGY_USER SGU  WITH (NOLOCK)
						                                                    WHERE SGU.LOGIN_NAME = N'{0}'  AND SGU.OBJECT_TYPE = 0  AND SGU.CAN_ADD = 0 AND SGUG.GENO_KEY=SGU.GENO_KEY
						                                                    )
				                                                    AND EXISTS
					                                                    (
						                                                    SELECT 1 FROM USERS_IN_GROUP  WITH (NOLOCK) 
						                                                    WHERE LOGIN_NAME= N'{0}' AND GROUP_CODE = USER_GROUP_ID 
						                                                    ) 
				                                                    AND CAN_ADD = 1 
			                                                    ) UGP 
	                                                    ) AND (G.GENO_KEY=-1 OR ISNULL(-1,-1)=-1) ORDER BY G.GENEALOGY_STRING ASC",sLoginName,iCreateTempGenoKey);
                    }
                    else{
                        // With a positive key, the recursive CTE walks from that node down through
                        // its descendants and applies the same leaf and permission rules. For
                        // example, key 5 with children 6 and 7, where 7 has child 8, yields 5, 6,
                        // 7 and 8. The leaf filter then keeps 6 and 8 if they have DP_LEVEL_DOC
                        // rows.
                        sSqlStatements[0] = string.Format(@"*, ;WITH CTE AS 
                                                    (
	                                                    SELECT GENO_KEY,PARENT_GENO_KEY,GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY={1} 
	                                                    UNION ALL 
	                                                    SELECT G.GENO_KEY,G.PARENT_GENO_KEY,G.GENEALOGY_STRING FROM GENEALOGY G
	                                                    INNER JOIN CTE C ON G.PARENT_GENO_KEY=C.GENO_KEY 
                                                    )
                                                    SELECT GENEALOGY_STRING FROM CTE 
                                                    INNER JOIN DP_LEVEL_DOC D ON CTE.GENO_KEY = D.GENO_KEY 
                                                    WHERE CTE.GENO_KEY NOT IN 
	                                                    (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)
                                                    AND CTE.GENO_KEY  IN 
	                                                    (
		                                                    SELECT distinct GENO_KEY  FROM
		                                                    (
			                                                    SELECT SGU.GENO_KEY  
			                                                    FROM SEC_GENEALOGY_USER SGU  with (nolock)
			                                                    WHERE SGU.LOGIN_NAME = N'{0}'  AND SGU.OBJECT_TYPE = 0  AND SGU.CAN_ADD = 1  
			                                                    union  
			                                                    SELECT SGUG.GENO_KEY 
			                                                    FROM SEC_GENEALOGY_USER_GRP SGUG with (nolock)
			                                                    where OBJECT_TYPE = 0 
			                                                    and not exists
			                                                    (
				                                                    SELECT SGU.GENO_KEY  
				                                                    FROM SEC_GENEALOGY_USER SGU  with (nolock)
				                                                    WHERE SGU.LOGIN_NAME = N'{0}'  AND SGU.OBJECT_TYPE = 0  AND SGU.CAN_ADD = 0 AND SGUG.GENO_KEY=SGU.GENO_KEY
				                                                    )
			                                                    and exists
			                                                    (
				                                                    SELECT 1 FROM USERS_IN_GROUP  with (nolock) 
				                                                    WHERE LOGIN_NAME= N'{0}' AND GROUP_CODE = USER_GROUP_ID
				                                                    ) 
			                                                    AND CAN_ADD = 1 
		                                                    ) UGP 
	                                                    )
                                                    ORDER BY GENEALOGY_STRING ASC",sLoginName,iCreateTempGenoKey);
                    }
                }
                // Statements 1 to 4 load plain sorted name lists: users, sheet sizes, order
                // numbers and workflow teams.
                sSqlStatements[1] = "*, SELECT LOGIN_NAME FROM USER_MSTR ORDER BY LOGIN_NAME ASC";
                sSqlStatements[2] = "*, SELECT SHT_DESC FROM DOC_SIZE_MSTR ORDER BY SHT_DESC ASC";
                sSqlStatements[3] = "*, SELECT ORDER_NO FROM ORDER_MASTER ORDER BY ORDER_NO ASC";
                sSqlStatements[4] = "*, SELECT WF_TEAM_NAME FROM WF_TEAM_MST ORDER BY WF_TEAM_NAME ASC";
                // This matches the characteristic query of the template generator, except that it
                // also requires GENO_CORRES=0 on the DP_LEVEL_DOC row.
                sSqlStatements[5] = "*, SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID " +
                    " FROM CUSTOM_CHAR_MSTR INNER JOIN " +
                    " CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN " +
                    " CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN " +
                    " CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 " +
                    " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(" +
                    " SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G " +
                    " INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY AND D.GENO_CORRES=0 " +
                    " WHERE G.GENO_KEY NOT IN " +
                    " (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)) AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0 " +
                    " ORDER BY  CUSTOM_CHAR_MSTR.CHAR_NAME";
                // This is the same origin union as the template generator's, but sorted ascending.
                sSqlStatements[6] = "*, SELECT CUSTOMER_CODE + '(' + NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'C') AS ORIGIN_TYPE_ID " +
                               " FROM CUSTOMER_MSTR " +
                               " UNION " +
                               "SELECT VENDOR_CODE + '(' + VENDOR_NAME+ ')' AS ORGIN_CODE_NAME, (select ID from DOC_ORG_MSTR where CODE = 'V') AS ORIGIN_TYPE_ID FROM VENDOR_HDR_MST " +
                               " UNION " +
                               "SELECT OTHER_UNIT_CODE + '(' + OTHER_UNIT_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'O') AS ORIGIN_TYPE_ID FROM OTHUNIT_HDR_MSTR " +
                               " UNION " +
                               "SELECT DISPLN_CODE + '(' + DISPLN_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'I') AS ORIGIN_TYPE_ID FROM DISCIPLINE_MSTR " +
                               " ORDER BY CODE ASC";
                // Statements 7 to 10 load area codes with their ids, approval requirement
                // descriptions, origin type descriptions and lifecycle status codes.
                sSqlStatements[7] = "*, SELECT AREA_CODE,ORD_AREA_ID FROM ORDER_AREA ORDER BY AREA_CODE ASC";
                sSqlStatements[8] = "*, SELECT APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR ORDER BY APR_REQ_DESC ASC  ";
                sSqlStatements[9] = "*,SELECT DESCR FROM DOC_ORG_MSTR";
                sSqlStatements[10] = "*,select STATUS_CODE from LIFECYCLE_STATUS_MASTER";

                iRetVal = oTools.GetData(oTools.Native, sSqlStatements,ref oDsMasters,ref rsErr);
                if(iRetVal != 1) {
                    throw(new Exception(rsErr));
                }
                // Callers find these tables by name. For example, the custom characteristics at
                // position 5 become "CH", and the origin codes at position 6 become "IJ".
                oDsMasters.Tables[0].TableName = "IP";
                oDsMasters.Tables[1].TableName = "IO";
                oDsMasters.Tables[2].TableName = "IN";
                oDsMasters.Tables[3].TableName = "IM";
                oDsMasters.Tables[4].TableName = "IL";
                oDsMasters.Tables[5].TableName = "CH";
                oDsMasters.Tables[6].TableName = "IJ";
                oDsMasters.Tables[7].TableName = "IK";
                oDsMasters.Tables[8].TableName = "IH";
                oDsMasters.Tables[9].TableName = "DOCORGMST";
                oDsMasters.Tables[10].TableName = "LCS";
                return 1;
            }
            catch(Exception ex) {
                // rsErr is set before logging, so a failure inside ErrorLog, which is swallowed,
                // cannot lose the message.
                rsErr = ex.Message;
                try{
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                return -1;
            }
        }
    }
}
