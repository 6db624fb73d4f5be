/*
 * Builds the in-memory DataSet oDsGrid that backs the bulk document grids, then widens it with
 * custom property columns. CreateDocumentGridDataset adds three empty tables, "Tasks", "Documents"
 * (keyed by SRLNO) and "ASSO_DOC", and reports success as 1, or failure as -1 with the exception
 * message in rsErr. CreateCustomCharColumn reads custom property definitions through
 * DocumentTools. It adds a hidden, read-only grid column for each named property to
 * gvTaskrelDocuments or gvDocuments, depending on eCallFrom, and a matching column to the
 * Documents table. CreateDocumentGridDataset has to run first, because the second method looks up
 * oDsGrid.Tables["Documents"] by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Shared;
using static WBizLogics.CEnum;
using WMsg;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.Utils.Drawing;


namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region Dataset Creation
        //function to create the bundle of tables for tasks
        private int CreateDocumentGridDataset(ref string rsErr)
        {
            // Starting at -1 means any path that ends in the catch block returns failure; only
            // reaching the end of the try block sets 1.
            int liRetVal = -1;
            try
            {
                // Task-level table. No DataRelation links it to Documents, and several column
                // names (TASK_ID, RELATION, ROUTING_ID, OBJECT_TYPE, the AREA and SYSTEM columns)
                // appear in both tables.
                DataTable dtField = new DataTable("Tasks");
                dtField.Columns.Add("TASK_ID", typeof(Int32));
                // The table was created on the line above, so Contains is false and TASK_REVNO is
                // always added. The same holds for the checks on the Documents table below.
                if (!dtField.Columns.Contains("TASK_REVNO"))
                    dtField.Columns.Add("TASK_REVNO", typeof(Int32));
                dtField.Columns.Add("TASK_NAME", typeof(string));
                dtField.Columns.Add("WBS_ID", typeof(Int32));
                dtField.Columns.Add("ORDER_ID", typeof(Int32));
                // RELATION is Int32 here but string in Documents, so a value moved between the two
                // tables changes type.
                dtField.Columns.Add("RELATION", typeof(Int32));
                dtField.Columns.Add("ORDER_NO", typeof(string));
                dtField.Columns.Add("IS_DOCUMENTTASK", typeof(Int32));
                dtField.Columns.Add("ROUTING_ID", typeof(Int32));
                dtField.Columns.Add("OBJECT_TYPE", typeof(string));
                dtField.Columns.Add("ROUTING_SUB_ID", typeof(Int32));
                dtField.Columns.Add("RUN_ID", typeof(Int32));
                dtField.Columns.Add("DOC_GENEALOGY_STRING", typeof(string));
                dtField.Columns.Add("GUIDED_UNGUIDED", typeof(Int32));
                dtField.Columns.Add("SENT_BY", typeof(string));
                dtField.Columns.Add("GENO_TYPE", typeof(Int32));
                dtField.Columns.Add("AREA_CODE", typeof(string));
                dtField.Columns.Add("AREA_DESCRIPTION", typeof(string));
                dtField.Columns.Add("AREACODE_ID", typeof(Int32));
                dtField.Columns.Add("SYSTEM_CODE", typeof(string));
                dtField.Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
                dtField.Columns.Add("SYSTEM_ID", typeof(Int32));
                // DataSet.Tables.Add throws DuplicateNameException if oDsGrid already holds a
                // "Tasks" table. A second call on the same dataset therefore lands in the catch
                // block and returns -1.
                oDsGrid.Tables.Add(dtField);
                // The variable is reused for the next table; the Tasks table stays owned by
                // oDsGrid.
                dtField = new DataTable("Documents");
                dtField.Columns.Add("TASK_ID", typeof(Int32));
                if (!dtField.Columns.Contains("TASK_REVNO"))
                    dtField.Columns.Add("TASK_REVNO", typeof(Int32));
                dtField.Columns.Add("ICHK", typeof(Int32));
                dtField.Columns.Add("SRLNO", typeof(Int32));
                dtField.Columns.Add("COMMENTS", typeof(string));
                dtField.Columns.Add("RELATION", typeof(string));
                dtField.Columns.Add("FILE_PATH", typeof(string));
                dtField.Columns.Add("FILE_NAME", typeof(string));
                if (!dtField.Columns.Contains("FILE_ID"))
                    dtField.Columns.Add("FILE_ID", typeof(Int32));
                dtField.Columns.Add("TASK_NAME", typeof(string));
                dtField.Columns.Add("DOCUMENT_GENEALOGY", typeof(string));
                dtField.Columns.Add("DOCUMENT_GENEALOGYID", typeof(Int32));
                dtField.Columns.Add("DOCUMENT_ID", typeof(Int32));
                dtField.Columns.Add("DOCUMENT_NO", typeof(string));
                dtField.Columns.Add("EXUP_DOCUMENT_NO", typeof(string));
                dtField.Columns.Add("DOCUMENT_DESC", typeof(string));
                dtField.Columns.Add("CLIENT_DOC_NO", typeof(string));
                dtField.Columns.Add("VENDOR_DOC_NO", typeof(string));
                dtField.Columns.Add("APR_REQ_CODE", typeof(string));
                dtField.Columns.Add("REV_NO", typeof(string));
                dtField.Columns.Add("REV_ID", typeof(Int32));
                dtField.Columns.Add("REV_NO_ID", typeof(Int32));
                dtField.Columns.Add("LCS_STATUS_CODE", typeof(string));
                dtField.Columns.Add("LCS_STATUS", typeof(string));
                dtField.Columns.Add("LCS_REV_ID", typeof(Int32));
                dtField.Columns.Add("USER_REV_NO", typeof(string));
                dtField.Columns.Add("USER_REV_NO_ID", typeof(Int32));
                dtField.Columns.Add("USER_INT_REV_ID", typeof(Int32));
                dtField.Columns.Add("SHEET_SIZE", typeof(string));
                dtField.Columns.Add("SHEET_DESC", typeof(string));
                dtField.Columns.Add("SHEETSIZE_ID", typeof(Int32));
                dtField.Columns.Add("SHEET_NO", typeof(string));
                dtField.Columns.Add("NO_OF_SHEETS", typeof(Int32));
                dtField.Columns.Add("END_OF_LIFE", typeof(string));
                dtField.Columns.Add("REVISION_STATUS", typeof(string));
                // Date-like columns such as REVISED_ON, the mail dates and the reply dates are
                // typed as string. Their values are kept as text with no date parsing or
                // validation, and they sort as text.
                dtField.Columns.Add("REVISED_ON", typeof(string));
                dtField.Columns.Add("PROJECT_NO", typeof(string));
                dtField.Columns.Add("PROJECT_DESC", typeof(string));
                dtField.Columns.Add("PROJECT_ID", typeof(Int32));
                dtField.Columns.Add("WF_TEAM_NAME", typeof(string));
                dtField.Columns.Add("WF_TEAM_ID", typeof(Int32));
                dtField.Columns.Add("ADD_AS_RELEASED", typeof(Int32));
                dtField.Columns.Add("VALUE_CHANGED", typeof(Int32));
                dtField.Columns.Add("DOCUMENT_ADDED", typeof(Int32));
                dtField.Columns.Add("DOCUMENT_ROUTED", typeof(Int32));
                dtField.Columns.Add("GENERATED_NO", typeof(string));
                dtField.Columns.Add("GENERATED_NO_ID", typeof(Int32));
                dtField.Columns.Add("ADD_WITHOUT_FILE", typeof(Int32));
                dtField.Columns.Add("IS_GUIDED", typeof(Int32));
                dtField.Columns.Add("IS_WORKFLOW", typeof(Int32));
                dtField.Columns.Add("WEIGHTAGE", typeof(Int32));
                dtField.Columns.Add("IS_IMPORTED", typeof(Int32));
                dtField.Columns.Add("IS_LCS", typeof(Int32));
                dtField.Columns.Add("IS_FROM_PROJECT", typeof(Int32));
                dtField.Columns.Add("IS_ADD_PHY_DOC", typeof(Int32));
                dtField.Columns.Add("IDOC_ID", typeof(Int32));
                dtField.Columns.Add("IS_SUCCESS", typeof(Int32));
                dtField.Columns.Add("IS_ATTACHMENT_ADDED", typeof(Int32));
                dtField.Columns.Add("IS_CC_ADDED", typeof(Int32));
                dtField.Columns.Add("TASK_REV_NO", typeof(Int32));
                dtField.Columns.Add("MAIL_INTIMATION", typeof(Int32));
                dtField.Columns.Add("IS_WORKFLOW_STARTED", typeof(Int32));
                dtField.Columns.Add("IS_TASKDOCUMENT", typeof(Int32));
                dtField.Columns.Add("IS_INSIDE_TASK", typeof(Int32));
                dtField.Columns.Add("IS_LINKED", typeof(Int32));
                dtField.Columns.Add("DOCUMENT_TYPE", typeof(string));
                dtField.Columns.Add("IS_CUST_FAIL", typeof(Int32));
                dtField.Columns.Add("IS_DOCUMENTTASK", typeof(Int32));
                dtField.Columns.Add("IS_GENO_CHECK", typeof(Int32));
                dtField.Columns.Add("EXT_AGENCY_TRN_NO", typeof(string));
                dtField.Columns.Add("EXT_AGENCY_TRN_RCPT_DATE", typeof(string));
                dtField.Columns.Add("DOC_ORIGIN_TYPE", typeof(Int32));
                dtField.Columns.Add("DOC_ORIGIN_TYPE_DESCR", typeof(string));
                dtField.Columns.Add("DOC_ORIGIN", typeof(string));
                dtField.Columns.Add("DOC_ORIGIN_NAME", typeof(string));
                dtField.Columns.Add("GENO_TYPE", typeof(Int32));
                dtField.Columns.Add("PRO_INI", typeof(Int32));
                dtField.Columns.Add("MAIL_FROM", typeof(string));
                dtField.Columns.Add("MAIL_TO", typeof(string));
                dtField.Columns.Add("MAIL_CC", typeof(string));
                dtField.Columns.Add("MAIL_REVD_DATE", typeof(string));
                dtField.Columns.Add("MAIL_SUBJECT", typeof(string));
                dtField.Columns.Add("MAIL_BODY", typeof(string));
                dtField.Columns.Add("CORRESPONDENCE_TYPE", typeof(string));
                dtField.Columns.Add("REPLY_REQUIRED", typeof(Int32));
                dtField.Columns.Add("AGEING_DAYS_PRIORITY", typeof(Int32));
                dtField.Columns.Add("EXPECTED_REV_DATE", typeof(string));
                dtField.Columns.Add("HAS_ATTACHMENT", typeof(Int32));
                dtField.Columns.Add("REPLY_STATUS", typeof(Int32));
                dtField.Columns.Add("REPLAY_RECEIPT_DATE", typeof(string));
                dtField.Columns.Add("REPLY_EXPECTED_FROM_USER_NAME", typeof(string));
                dtField.Columns.Add("REPLY_EXPECTED_FROM", typeof(string));
                dtField.Columns.Add("LETTER_DATE", typeof(string));
                dtField.Columns.Add("CORR_ISSUE_DATE", typeof(string));
                dtField.Columns.Add("RECEIPT_DATE", typeof(string));
                dtField.Columns.Add("EXPECTED_REPLY_DATE", typeof(string));
                dtField.Columns.Add("TO_BE_REPLIED_BY", typeof(string));
                dtField.Columns.Add("TO_BE_REPLIED_BY_USERNAME", typeof(string));
                dtField.Columns.Add("TOBEREPLY_BY_USER_NAME", typeof(string));
                dtField.Columns.Add("TOBEREPLY_BY", typeof(string));
                dtField.Columns.Add("CORRESPONDENCE_REF_NO", typeof(string));
                dtField.Columns.Add("COR_PARENT_DOC_ID", typeof(Int32));
                dtField.Columns.Add("PARENT_CORR_ID", typeof(string));
                dtField.Columns.Add("PARENT_TASK_ID", typeof(string));
                dtField.Columns.Add("PARENT_ORDER_ID", typeof(string));
                dtField.Columns.Add("PARENT_GROUP_ID", typeof(string));
                dtField.Columns.Add("PARENT_GROUP_CAPTION", typeof(string));
                dtField.Columns.Add("ROUTE_REQUIERED", typeof(Int32));
                dtField.Columns.Add("NEXT_STAGE_NAME", typeof(string));
                dtField.Columns.Add("NEXT_STAGE_ID", typeof(Int32));
                dtField.Columns.Add("MESSAGE", typeof(string));
                dtField.Columns.Add("OBJECT_TYPE", typeof(string));
                dtField.Columns.Add("OBJECT_ID", typeof(Int32));
                dtField.Columns.Add("RUN_ID", typeof(Int32));
                dtField.Columns.Add("FROM_STAGE_ID", typeof(Int32));
                dtField.Columns.Add("SENT_TO", typeof(string));
                dtField.Columns.Add("SENT_TO_STAGE_ID", typeof(Int32));
                dtField.Columns.Add("ROUTING_ID", typeof(Int32));
                dtField.Columns.Add("ROUTING_SUB_ID", typeof(Int32));
                dtField.Columns.Add("SELECT_ALL_DOC", typeof(Int32));
                dtField.Columns.Add("COMMENT_ROUT", typeof(string));
                dtField.Columns.Add("REQ_ROUT", typeof(string));
                dtField.Columns.Add("ALTER_DATE_ROUT", typeof(string));
                dtField.Columns.Add("SUBJ_ROUT", typeof(string));
                dtField.Columns.Add("IS_TASK_RESERVED", typeof(Int32));
                dtField.Columns.Add("DOC_NO_RESERVED", typeof(Int32));
                dtField.Columns.Add("CLIENT_DOC_RESERVED", typeof(Int32));
                dtField.Columns.Add("VENDOR_DOC_RESERVED", typeof(Int32));
                dtField.Columns.Add("APR_REQ_CODE_RESERVED", typeof(Int32));
                dtField.Columns.Add("CAN_CHANGE_NUM_LOGIC", typeof(Int32));
                dtField.Columns.Add("DOC_NUM_TMPL_ID", typeof(Int32));
                dtField.Columns.Add("FILE_COMPOSITION", typeof(Int32));
                dtField.Columns.Add("AREA_CODE", typeof(string));
                dtField.Columns.Add("AREA_DESCRIPTION", typeof(string));
                dtField.Columns.Add("AREACODE_ID", typeof(Int32));
                dtField.Columns.Add("SYSTEM_CODE", typeof(string));
                dtField.Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
                dtField.Columns.Add("SYSTEM_ID", typeof(Int32));
                dtField.Columns.Add("EXT_FILE_ID", typeof(Int32));

                dtField.Columns.Add("IS_TEMPLATE", typeof(Int32));
                dtField.Columns.Add("TEMPLATE_ID", typeof(Int32));
                dtField.Columns.Add("TEMPLATE_NAME", typeof(string));
                dtField.Columns.Add("TEMPLATE_NAME_LOGIC", typeof(Int32));

                dtField.Columns.Add("ISSUE_RECEIPT_DATE", typeof(string));

                dtField.Columns.Add("EXPT_REPLAY_DATE", typeof(string));

                dtField.Columns.Add("DOC_ORIGIN_CODE", typeof(string));

                dtField.Columns.Add("FILE_URL", typeof(string));

                dtField.Columns.Add("SOURCE_FILE_LOCATION", typeof(string));

                // IS_ENCRYPTED is a string column, unlike the Int32 flag columns around it. The
                // ASSO_DOC table uses the same type.
                dtField.Columns.Add("IS_ENCRYPTED", typeof(String));
                dtField.Columns.Add("UNIQUE_ID", typeof(Int32));
                dtField.Columns.Add("CC_FILE_ID", typeof(Int32));
                dtField.Columns.Add("CC_FILE_NAME", typeof(string));
                dtField.Columns.Add("CC_FILE_URL", typeof(string));
                dtField.Columns.Add("CC_SOURCE_FILE_LOCATION", typeof(string));
                // These five string columns exist only if bBulkAttachDocsToMultyTasks is true when
                // the table is built. Changing the flag later does not add them, so any code that
                // reads them depends on the flag's value at creation time.
                if (bBulkAttachDocsToMultyTasks)
                {
                    dtField.Columns.Add("MATCH_EXIST", typeof(String));
                    dtField.Columns.Add("TASK_DOC_NO", typeof(String));
                    dtField.Columns.Add("TASK_CLIENT_NO", typeof(String));
                    dtField.Columns.Add("TASK_VENDOR_NO", typeof(String));
                    dtField.Columns.Add("TASK_SHEET_NO", typeof(String));
                }

                // Always true here, since no earlier line adds IS_ATTACHMENT. Its DefaultValue of
                // 0 means a new row gets 0 rather than DBNull, which every other column in this
                // table has by default.
                if (!dtField.Columns.Contains("IS_ATTACHMENT"))
                {
                    DataColumn dcIsAttachment = new DataColumn();
                    dcIsAttachment.ColumnName = "IS_ATTACHMENT";
                    dcIsAttachment.DataType = typeof(System.Int32);
                    dcIsAttachment.DefaultValue = 0;
                    dtField.Columns.Add(dcIsAttachment);
                }

                // Making SRLNO the primary key sets it unique and non-nullable. Adding a row with
                // a duplicate or missing SRLNO throws, and rows can be looked up with Rows.Find on
                // the serial number.
                DataColumn[] PK = new DataColumn[1];
                PK[0] = dtField.Columns["SRLNO"];
                dtField.PrimaryKey = PK;
                oDsGrid.Tables.Add(dtField);
                // The tables hold no rows yet, so this has no data effect; it only commits
                // whatever row state exists.
                oDsGrid.AcceptChanges();

                // ASSO_DOC has no primary key, so duplicate rows are allowed. Its file columns
                // (FILE_ID, FILE_NAME, TEMP_FILE_URL, SOURCE_FILE_LOCATION, FILE_PATH) sit
                // alongside the document identity fields.
                dtField = new DataTable("ASSO_DOC");
                dtField.Columns.Add("IDOC_ID", typeof(Int32));
                dtField.Columns.Add("DOC_NO", typeof(string));
                dtField.Columns.Add("SHEET_NO", typeof(string));
                dtField.Columns.Add("REV_NO_VALUE", typeof(string));
                dtField.Columns.Add("USER_REV_NO_VALUE", typeof(string));
                dtField.Columns.Add("ASSO_TYPE", typeof(Int32));
                dtField.Columns.Add("DESCRIPTION", typeof(string));
                dtField.Columns.Add("RELATION", typeof(string));

                dtField.Columns.Add("FILE_ID", typeof(Int32));
                dtField.Columns.Add("FILE_NAME", typeof(string));
                dtField.Columns.Add("FILE_TYPE", typeof(string));
                dtField.Columns.Add("TEMP_FILE_URL", typeof(string));
                dtField.Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                dtField.Columns.Add("FILE_PATH", typeof(string));
                dtField.Columns.Add("IS_ENCRYPTED", typeof(String));
                dtField.Columns.Add("COMMENTS", typeof(string));
                oDsGrid.Tables.Add(dtField);
                oDsGrid.AcceptChanges();

                liRetVal = 1;
            }
            catch (Exception exp)
            {
                liRetVal = -1;
                // Only the message text is returned, not the stack trace. Tables added before the
                // exception stay in oDsGrid.
                rsErr = exp.Message;
            }
            return liRetVal;
        }
        #endregion Dataset Creation

        #region Data Retrival
        /// <summary>
        /// Adds a column for each custom document property, both to the active grid view and to the
        /// Documents table. It reports errors itself by logging and showing a message box, rather
        /// than returning a status.
        /// </summary>
        private void CreateCustomCharColumn()
        {
            int iRetVal = -1;
            DocumentTools _db = null;
            DataSet odsCustomProperty = new DataSet();
            try
            {
                string sErroMsg = string.Empty;

                // oTools is passed by ref to the DocumentTools wrapper, which performs the lookup
                // and fills odsCustomProperty.
                _db = new DocumentTools(ref oTools);
                iRetVal = _db.GetCustomPropertyDocument(ref odsCustomProperty, ref sErroMsg);
                // A non-1 status is turned into an exception, so it follows the same path as any
                // other error: it is logged and message M_4258 is shown.
                if (iRetVal != 1)
                    throw new Exception(sErroMsg);
                // With no tables or no rows, no grid or table columns are added, but the
                // AcceptChanges after the block still runs.
                if (odsCustomProperty != null && odsCustomProperty.Tables.Count > 0 && odsCustomProperty.Tables[0].Rows.Count > 0)
                {
                    for (Int32 iRow = 0; iRow < odsCustomProperty.Tables[0].Rows.Count; iRow++)
                    {
                        // A row with an empty CHAR_NAME gets no grid column. The second loop below
                        // still adds its FIELD_NAME to the Documents table. For example, rows
                        // (CHAR_NAME "Weight", FIELD_NAME "CHAR_01") and (CHAR_NAME "", FIELD_NAME
                        // "CHAR_02") yield one grid column but two table columns.
                        if (odsCustomProperty.Tables[0].Rows[iRow]["CHAR_NAME"].ToString().Length > 0)
                        {
                            // GridCol and GridColCollection are form-level fields. Each qualifying
                            // row appends a new column to the collection, and the whole collection
                            // is copied to an array further down.
                            GridCol = new GridColumn();
                            GridCol.Caption = odsCustomProperty.Tables[0].Rows[iRow]["CHAR_NAME"].ToString();
                            // FieldName is the untrimmed FIELD_NAME, the same string the second
                            // loop uses as the table column name, so the grid column binds to that
                            // table column.
                            GridCol.FieldName = odsCustomProperty.Tables[0].Rows[iRow]["FIELD_NAME"].ToString();
                            // Only the control name is trimmed. FIELD_NAME "CHAR_05 " gives the
                            // name "tlcChar_1CHAR_05", while FieldName keeps the trailing space.
                            GridCol.Name = "tlcChar_1" + odsCustomProperty.Tables[0].Rows[iRow]["FIELD_NAME"].ToString().Trim();
                            GridCol.OptionsColumn.AllowEdit = false;
                            GridCol.OptionsFilter.AllowFilter = false;

                            // The columns are created hidden, read-only and unfilterable, and
                            // nothing here makes them visible.
                            GridCol.Visible = false;
                            GridCol.VisibleIndex = -1;
                            GridCol.Width = 100;
                            GridColCollection.Add(GridCol);
                        }
                    }

                    GridColumn[] columns = GridColCollection.ToArray();
                    // The columns go to only one view: the task-related view when the form was
                    // opened for Tasks, otherwise the documents view.
                    if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Tasks)
                    {
                        gvTaskrelDocuments.Columns.AddRange(columns);
                        // RefreshData makes the view reload from its data source after the column
                        // set has changed.
                        gvTaskrelDocuments.RefreshData();
                    }
                    else
                    {
                        gvDocuments.Columns.AddRange(columns);
                        gvDocuments.RefreshData();
                    }

                    //to add custom property columnin documnt table

                    string Field_Name = string.Empty;
                    // Second pass over the same rows; it runs regardless of CHAR_NAME, as shown
                    // above.
                    for (int index = 0; index < odsCustomProperty.Tables[0].Rows.Count; index++)
                    {
                        Field_Name = odsCustomProperty.Tables[0].Rows[index]["FIELD_NAME"].ToString();
                        // The Contains guard avoids a DuplicateNameException when a FIELD_NAME
                        // repeats or matches a built-in column such as COMMENTS. Columns.Add with
                        // only a name creates a string-typed column.
                        if (!oDsGrid.Tables["Documents"].Columns.Contains(Field_Name))
                            oDsGrid.Tables["Documents"].Columns.Add(Field_Name);
                    }
                }
                // Runs whether or not any columns were added, committing row state across the
                // whole dataset.
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                // The logging call is wrapped in its own try so that a failure while logging is
                // swallowed and the user still sees the message box.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString()," ",this.Name," Document");
                }
                catch
                {
                    //never to be called.
                }
                // The user sees only the generic M_4258 message under the application name; the
                // exception details go to the log call above.
                MessageBox.Show(MsgManager.GetMessage("M_4258"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Clearing the locals in finally happens on both the success and error paths. The
                // grid columns and table columns already added stay in place.
                _db = null;
                odsCustomProperty = null;
            }
        }
        #endregion Data Retrival
    }
}
