/*
 * Supports a bulk document handling form. It loads the default revision series into form fields,
 * runs the workflow options dialog over a set of documents, and switches the form between a task
 * grid and a document grid. It also builds the linked Tasks/Documents dataset that the grids bind
 * to. ShowTaskDetails builds that dataset through CreateTaskDocumentGridDataset, merges the first
 * table of oDsTasksDocuments into Tasks, and binds it. Both Show methods then give oDsCopy an
 * empty DOCUMENTS schema the first time. Most methods return 1 for success and -1 for failure.
 * Exceptions are logged through oTools.ErrorLog, and the logging call is wrapped so that a logging
 * failure is swallowed too.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Net.Mail;
using DevExpress.XtraEditors;
using System.Security.AccessControl;
using DevExpress.XtraEditors.Repository;
using Shared;
using WBizLogics;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using WMsg;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region Private Methods

        /// <summary>
        /// Asks DocumentTools for the default revision series and copies the first row's
        /// INTERNAL_REV_NO, REV_SERIES_ID and EXTERNAL_REV_NO into iDefaultInTRevNo, iDefaultRevID
        /// and sDefaultRevNo. A blank column leaves that field with the value it already had.
        /// Returns 1 only when DefaultRevisionSeries reports 1 and at least one row came back.
        /// Otherwise it returns -1, as it does after any logged exception.
        /// </summary>
        private int CollectDefaultRevisionSeries() 
        {
            int functionReturnValue = -1;
            string[] arlParams = new string[1];
            DataSet oDs = null;
            DocumentTools oDocumentTools = null;
            try
            {   
                oDocumentTools = new DocumentTools(ref oTools);

                // oDs is passed by reference so the helper can fill it; the helper's return code
                // decides the path before the data is looked at.
                functionReturnValue = oDocumentTools.DefaultRevisionSeries(ref oDs);

                if (functionReturnValue == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // The empty-string test matters because a DBNull value prints as an empty
                        // string, and Convert.ToInt32 on DBNull throws InvalidCastException
                        // instead of returning a number.
                        if (oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                            iDefaultInTRevNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"]);

                        if (oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                            iDefaultRevID = Convert.ToInt32(oDs.Tables[0].Rows[0]["REV_SERIES_ID"]);

                        if (oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                            sDefaultRevNo = oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();

                        return 1;
                    }
                    else return -1;
                }
                else return -1;  
            }
            catch (System.Exception exc)
            {
                // Logging gets its own try block so that a failure while writing the log cannot
                // escape the catch and replace the -1 result with a new exception.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "DefaultRevisionSeries", this.Name, "Document");
                }
                catch
                {
                }
                return -1;
            }
            finally
            {
                // Clearing these locals in finally does not change the value already chosen by the
                // return statements in try or catch.
                arlParams = null;
                oDs = null;
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Scans the Documents rows for three values: whether any row is correspondence, the
        /// add-as-released flag and a genealogy id. It then checks start-flush permission and opens
        /// frmWorkflowOptions modally over roDs. A given workflow name and id, or a workflow shared
        /// by every row, is preselected in the dialog. Returns 1 when documents remain after the
        /// dialog. Returns 0 with message M_6366 when none remain. When the permission check
        /// blocks, it returns that check's own code.
        /// </summary>
        private int Get_WFTeam(ref DataSet roDs, string sWorkName, int iWorkflowId, ref string rsErr)
        {
            int functionReturnValue = -1;
            int iCalledForCorrespondence;
            int iAddAsReleased;
            bool bStartFlush = true;
            string sErrInStartFlush = string.Empty;
            DocumentTools oDocumentTools = null;
            int iGenno = 0;
                
            iCalledForCorrespondence = 0;
            iAddAsReleased = -1;
            try
            {
                //Cycling through the adding document collection
                //Detecting whether the collection contains any correspondence documents preset
                //Detecting whether the collection contains any released documents preset
                if (roDs != null && roDs.Tables.Contains("Documents") && roDs.Tables["Documents"].Rows.Count > 0)
                {
                    oDocumentTools = new DocumentTools(ref oTools);
                    // AssignStartFlushPermission fills bStartFlush and sErrInStartFlush by
                    // reference. A non-1 result with a message while flushing is still allowed is
                    // shown as a warning and stops the method. A non-1 result with flushing denied
                    // stops it silently. Any other non-1 result falls through and the dialog still
                    // opens.
                    functionReturnValue = oDocumentTools.AssignStartFlushPermission(roDs, ref bStartFlush, ref sErrInStartFlush);
                    if (functionReturnValue != 1 && sErrInStartFlush.Length > 0 && bStartFlush)
                    {
                        MessageBox.Show(sErrInStartFlush, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return functionReturnValue;
                    }
                    else if (functionReturnValue != 1 && !bStartFlush)
                        return functionReturnValue;
                    // iCalledForCorrespondence becomes 1 if any row has GENO_TYPE 1, while
                    // iAddAsReleased and iGenno end up holding values from the last row read. For
                    // example, ADD_AS_RELEASED values 1 then blank leave iAddAsReleased at 0,
                    // because int.TryParse writes 0 when parsing fails. It stays -1 only when
                    // there are no rows.
                    foreach (DataRow oDr in roDs.Tables["Documents"].Rows)
                    {
                        if (oDr["GENO_TYPE"].ToString() != string.Empty)
                        {
                            // A GENO_TYPE value that is not empty and not numeric makes
                            // Convert.ToInt32 throw. The catch then logs the error and returns the
                            // current result code.
                            if (Convert.ToInt32(oDr["GENO_TYPE"].ToString()) == 1)//Only Correspondence Documents assigned value 1
                                iCalledForCorrespondence = 1;
                        }
                        // The empty braces are intentional. The useful effect is the out
                        // assignment, and that assignment happens even when parsing fails.
                        if (int.TryParse(oDr["ADD_AS_RELEASED"].ToString(), out iAddAsReleased)) { }//Assiged inside if
                        if(oDr["DOCUMENT_GENEALOGYID"].ToString().Length >0)
                           
                            int.TryParse(oDr["DOCUMENT_GENEALOGYID"].ToString(), out iGenno);
                    }
                }

                // The dialog receives roDs by reference, so it may change or replace the dataset.
                // The counts checked after ShowDialog reflect what the dialog left behind.
                frmWorkflowOptions oFrm = new frmWorkflowOptions(ref oTools, ref roDs);
                oFrm.bFromRelTransDocAdd = bNewDocForReleaseTransmittal;
                oFrm.iTaskReleted = 0;
                // A caller-supplied workflow takes priority. It is used only when both the name is
                // non-empty and the id is non-zero.
                if (sWorkName != string.Empty && iWorkflowId != 0)
                {
                    oFrm.iWorkflowId = iWorkflowId;
                    oFrm.sWorkflowName = sWorkName;
                }
                else
                {
                    // Without a caller-supplied workflow, the team comes from the first row of
                    // Tables[0]. A WF_TEAM_ID that does not parse sets iWorkflowId to 0, so
                    // nothing is preselected.
                    if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
                    {
                        if (int.TryParse(roDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkflowId)) 
                        {
                            // Preselection happens only when every row shares the first row's
                            // team. For example, teams 7, 7, 7 give a Select count of 3, which
                            // equals the row count, so 7 is passed to the dialog. Teams 7, 7, 9
                            // give 2 against 3, so the dialog opens without a team.
                            int iRowCount = roDs.Tables[0].Select("WF_TEAM_ID=" + iWorkflowId.ToString()).Length;
                            if (iRowCount == roDs.Tables[0].Rows.Count) 
                            {
                                sWorkName = roDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                                if (iWorkflowId > 0)
                                {
                                    oFrm.iWorkflowId = iWorkflowId;
                                    oFrm.sWorkflowName = sWorkName;
                                }
                            }
                        }
                    }
                }
                //Pass the Born details to the Workflow option form (BL Genealogy form)

                if (iGenno > 0)
                    oFrm.iGenoKeyforBulkAdd = iGenno;
                // The correspondence and add-as-released values gathered in the scan above are
                // handed to the dialog just before it opens.
                oFrm.CalledForCorrespondence = iCalledForCorrespondence;
                oFrm.AddAsReleased = iAddAsReleased;
                // ShowDialog blocks until the user closes the dialog; Close and the null
                // assignment run only after that.
                oFrm.ShowDialog();
                oFrm.Close();
                oFrm = null;

                // The null check here and the emptiness check below run in order, so an empty
                // Documents table turns the 1 set here into 0 with the M_6366 message.
                if (roDs != null)
                {
                    functionReturnValue = 1;
                }
                if ((roDs == null) || (roDs.Tables.Count < 1) || (roDs.Tables["Documents"].Rows.Count < 1))
                {
                    functionReturnValue = 0;
                    rsErr = WMsg.MsgManager.GetMessage("M_6366");// "no document has been added";
                }
                return functionReturnValue;
            }
            catch (System.Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                // On an exception the caller gets the exception text in rsErr. The return value is
                // whatever was last stored, which is -1 or the code from
                // AssignStartFlushPermission.
                rsErr = exc.Message;
                return functionReturnValue;
            }
            finally
            {
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Switches the form to task mode. It hides the matching-tasks item and the document grid,
        /// and fills the client area with the task grid. It reloads current task information when
        /// oDsTasksDocuments has rows, builds and binds the Tasks table, and enables the relation
        /// and stage items. It then moves the focus to the TASK_ID column of the focused row. Any
        /// failure is logged and shown to the user as message M_1669.
        /// </summary>
        private void ShowTaskDetails()
        {
            // Method to Show Task grid...and show the Options Group.
            string sErr = "";

            try
            {
                nbiMatchingTasks.Visible = false;

                grdTask.Visible = true;
                grdDocuments.Visible = false;

                grdTask.Dock = DockStyle.Fill;
                // The form and grid are repainted after the visibility and dock changes, before
                // the slower data work begins.
                Refresh();
                grdTask.Refresh();
               
                if ((oDsTasksDocuments != null) && (oDsTasksDocuments.Tables.Count > 0) && (oDsTasksDocuments.Tables[0].Rows.Count > 0))
                {
                    // Current task information is reloaded only when there are task rows. A -1
                    // result becomes an exception, so the catch shows the M_1669 message.
                    if (CurrentTaskInformation(ref oDsTasksDocuments, ref sErr) == -1) throw new Exception(sErr);
                }
                //Stage 1.5 Release.doc addding from header not showing the wbs call as false for error
                if (CreateTaskDocumentGridDataset(ref sErr) == -1) throw new Exception(sErr); ;
                // The incoming task rows are merged into Tasks, which is keyed on TASK_ID. Rows
                // with the same TASK_ID are combined, not duplicated. By DataTable.Merge's default
                // behaviour, columns that Tasks lacks are added to it.
                oDsGrid.Tables["Tasks"].Merge(oDsTasksDocuments.Tables[0]);
                grdTask.DataSource = oDsGrid.Tables["Tasks"].DefaultView;
                CreateCustomCharColumn();
                // oDsCopy receives the DOCUMENTS structure only once, with no rows. Later calls
                // skip this because the table already exists. The DataSet finds "Documents" under
                // the name "DOCUMENTS" because table lookup by name ignores case when only one
                // table matches.
                if (oDsCopy.Tables.Count < 1)
                {
                    oDsCopy.Tables.Add(oDsGrid.Tables["DOCUMENTS"].Clone());
                    oDsCopy.AcceptChanges();
                    oDsCopy.Tables["DOCUMENTS"].Clear();
                }
                DisableControls();

                navItemTaskProperties.Visible = true;            
                navBarItemRelation.Enabled = true;
                navBarItemStageSelection.Enabled = true;

                DevExpress.XtraGrid.Columns.GridColumn oCol = null;
                DevExpress.XtraGrid.Views.Grid.GridView oView = null;
                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView;
                oCol = oView.Columns["TASK_ID"];
                if ((object)oView != null)
                {
                    oView.FocusedColumn = oCol;
                    // The focused row is scrolled into view without expanding it, then selected in
                    // gvTask, so the grid opens with the current task highlighted.
                    int iFocus = oView.FocusedRowHandle;
                    oView.MakeRowVisible(iFocus, false);
                    gvTask.SelectRow(iFocus);
                }
            }
            catch (System.Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1669"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
              
            }
        }

        /// <summary>
        /// Switches the form to document mode. It hides the task grid and fills the client area
        /// with the document grid, hides task properties and routing options, and makes the
        /// workflow name column editable. It builds the document dataset and binds the Documents
        /// table. In ADHOC_DOCS mode it reads the first TASKS row to decide which columns and
        /// navigation items stay editable. In CREATE, TASK_DOCS and ADD_DOCS modes it locks the
        /// project columns.
        /// </summary>
        private void ShowDocumentDetails()
        {
            #region Variable Declaration
            int iProjectNo = -1;
            string sErr = string.Empty;
            #endregion Variable Declaration

            try
            {          
                #region Adjust UI

                grdTask.Visible = false;            
                   
                grdDocuments.Dock = DockStyle.Fill;
                Refresh();
                grdDocuments.Refresh();
               
                DisableControls();
                navItemTaskProperties.Visible = false;

            navBarGroupRoutingOptions.Visible = false;

            // Workflow name editing is turned on here as the default, so that the ad hoc branch
            // below can turn it off again.
            gcWOrkFname.OptionsColumn.AllowEdit = true;
                #endregion

                if (CreateDocumentGridDataset(ref sErr) == -1) throw new Exception(sErr);
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.ADHOC_DOCS)//Called from ViewTask By PO
                {
                    if ((oDsTasksDocuments != null) && (oDsTasksDocuments.Tables.Count > 0) && (oDsTasksDocuments.Tables["TASKS"].Rows.Count > 0))
                    {
                        if (CurrentTaskInformation(ref oDsTasksDocuments, ref sErr) == -1) throw new Exception(sErr);
                        // The rules apply only when the first TASKS row carries a RELATION column.
                        // With RELATION_ADHOC, the workflow, numbering, relation, stage, task
                        // property and routing items are all switched off, and the project columns
                        // are locked. A RELATION value that is set but not ad hoc locks nothing in
                        // this branch.
                        if (oDsTasksDocuments.Tables["TASKS"].Columns.Contains("RELATION"))
                        {
                            if (oDsTasksDocuments.Tables["TASKS"].Rows[0]["RELATION"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(oDsTasksDocuments.Tables["TASKS"].Rows[0]["RELATION"].ToString()) == (int)CEnum.RelationType.RELATION_ADHOC)
                                {
                                    navBarItemWFOptions.Enabled = false;
                                    navBarItemNumbOptions.Enabled = false;
                                    gcWOrkFname.OptionsColumn.AllowEdit = false;

                                    this.navBarItemRelation.Visible = false;
                                    this.navBarItemStageSelection.Visible = false;
                                    this.navItemTaskProperties.Visible = false;
                                    this.navBarGroupRoutingOptions.Visible = false;

                                    gcProNo.OptionsColumn.AllowEdit = false;
                                    gcProjectIndepent.OptionsColumn.AllowEdit = false;

                                    // int.Parse throws on a blank IS_DOCUMENTTASK value. That
                                    // throw ends the method in the catch, which shows the M_1669
                                    // message.
                                    if (int.Parse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                                    {
                                        // A document task that already has a DOC_NO gets its
                                        // number column and numbering options locked, so the
                                        // existing number cannot be edited here.
                                        if (oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_NO"].ToString() != string.Empty)
                                        {
                                            gcDocNumber.OptionsColumn.AllowEdit = false;
                                            navBarItemNumbOptions.Enabled = false;
                                        }
                                    }


                                    // iProjectNo receives DOC_GENO_KEY. A blank or non-numeric
                                    // value gives 0, which keeps the genealogy column editable.
                                    int.TryParse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString(), out iProjectNo);

                                    if (iProjectNo > 0)
                                    {
                                        gcDocgen.OptionsColumn.AllowEdit = false;
                                        navBarItemGenOptions.Enabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {

                            // Without a RELATION column, only numbering is disabled, and only for
                            // a document task that already has a DOC_NO. The document number
                            // column itself stays editable.
                            if (int.Parse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                if (oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_NO"].ToString() != string.Empty)
                                {
                                    navBarItemNumbOptions.Enabled = false;
                                }
                            }


                            int.TryParse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString(), out iProjectNo);

                            if (iProjectNo > 0)
                            {
                                gcDocgen.OptionsColumn.AllowEdit = false;
                                navBarItemGenOptions.Enabled = false;
                            }
                        }
                        //Stage 2.0 SUP Doc. of type correspondence, Genealogy options not enabled
                        int.TryParse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString(), out iProjectNo);
                        // This check runs after both branches and can undo their genealogy lock.
                        // For example, DOC_GENO_KEY blank (parsed to 0) with IS_DOCUMENTTASK 0
                        // enables the genealogy options, while any positive key leaves them as set
                        // above.
                        if (iProjectNo == 0)//Documents of all other types are enabled for options group
                        {
                            if (Convert.ToInt32(oDsTasksDocuments.Tables["TASKS"].Rows[0]["IS_DOCUMENTTASK"].ToString()) == 0)
                            {
                                navBarItemGenOptions.Enabled = true;
                            }
                        }
                    }

                    // Task rows are merged into the grid's Tasks table only in ad hoc mode, and
                    // this happens even when the task table was empty.
                    oDsGrid.Tables["Tasks"].Merge(oDsTasksDocuments.Tables[0]);

                    // oDsWbs and oDsTransDocs each receive the tables, keys and relations of
                    // oDsGrid, but no rows.
                    oDsWbs = oDsGrid.Clone();
                    oDsTransDocs = oDsGrid.Clone();
                }
               
                // Project number and project-independence editing are turned off in these modes
                // whatever the task data says.
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.CREATE || eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.TASK_DOCS || eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.ADD_DOCS)
                {
                    gcProNo.OptionsColumn.AllowEdit = false;
                    gcProjectIndepent.OptionsColumn.AllowEdit = false;
                }

                // The grid is bound only if a Documents table exists; CreateCustomCharColumn and
                // the oDsCopy setup run either way.
                if (oDsGrid.Tables.Contains("Documents"))
                grdDocuments.DataSource = oDsGrid.Tables["Documents"].DefaultView;
                CreateCustomCharColumn();
              
                if (oDsCopy.Tables.Count < 1)
                {
                    oDsCopy.Tables.Add(oDsGrid.Tables["DOCUMENTS"].Clone());
                    oDsCopy.AcceptChanges();
                    oDsCopy.Tables["DOCUMENTS"].Clear();
                }
         
            }
            catch (System.Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1669"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {           
            }
        }
        /// <summary>
        /// Adds a Tasks table and a Documents table to oDsGrid. Tasks is keyed by TASK_ID and
        /// Documents by TASK_ID plus SRLNO. The two tables are linked through a relation named
        /// TaskDetailsRelation, which is also kept in oDrTaskRelation. Returns 1, or -1 with the
        /// exception text in rsErr.
        /// </summary>
        private int CreateTaskDocumentGridDataset(ref string rsErr)
        {
            int functionReturnValue = -1;

            try
            {
                DataTable oDtTasks = new DataTable("Tasks");
                oDtTasks.Columns.Add("TASK_ID", typeof(int));
                if (!oDtTasks.Columns.Contains("TASK_REVNO")) oDtTasks.Columns.Add("TASK_REVNO", typeof(int));
                oDtTasks.Columns.Add("TASK_NAME", typeof(string));
                oDtTasks.Columns.Add("WBS_ID", typeof(int));
                oDtTasks.Columns.Add("ORDER_ID", typeof(int));
                oDtTasks.Columns.Add("RELATION", typeof(int));
                oDtTasks.Columns.Add("ORDER_NO", typeof(string));
                oDtTasks.Columns.Add("IS_DOCUMENTTASK", typeof(int));
                oDtTasks.Columns.Add("ROUTING_ID", typeof(int));
                oDtTasks.Columns.Add("OBJECT_TYPE", typeof(string));//Stage 1.5
                oDtTasks.Columns.Add("ROUTING_SUB_ID", typeof(int));//Stage 1.5
                oDtTasks.Columns.Add("RUN_ID", typeof(int));//Stage 1.5
                oDtTasks.Columns.Add("DOC_GENEALOGY_STRING", typeof(string));
                oDtTasks.Columns.Add("GUIDED_UNGUIDED", typeof(int));
                oDtTasks.Columns.Add("SENT_BY", typeof(string));
                oDtTasks.Columns.Add("GENO_TYPE", typeof(int));
                oDtTasks.Columns.Add("GENO_STRING", typeof(string));

                // Tasks is added to oDsGrid at once because the relation built at the end can only
                // join columns of tables that belong to the same DataSet.
                oDsGrid.Tables.Add(oDtTasks);

                DataTable oDtDocuments = new DataTable("Documents");
                oDtDocuments.Columns.Add("TASK_ID", typeof(int));
                if (!oDtDocuments.Columns.Contains("TASK_REVNO")) oDtDocuments.Columns.Add("TASK_REVNO", typeof(int));
                oDtDocuments.Columns.Add("SRLNO", typeof(int));
                oDtDocuments.Columns.Add("COMMENTS", typeof(string));
                oDtDocuments.Columns.Add("RELATION", typeof(string));
                oDtDocuments.Columns.Add("FILE_PATH", typeof(string));
                oDtDocuments.Columns.Add("FILE_NAME", typeof(string));
                oDtDocuments.Columns.Add("TASK_NAME", typeof(string));
                oDtDocuments.Columns.Add("DOCUMENT_GENEALOGY", typeof(string));
                oDtDocuments.Columns.Add("DOCUMENT_GENEALOGYID", typeof(int));
                oDtDocuments.Columns.Add("DOCUMENT_ID", typeof(int));
                oDtDocuments.Columns.Add("DOCUMENT_NO", typeof(string));
                oDtDocuments.Columns.Add("DOCUMENT_DESC", typeof(string));
                oDtDocuments.Columns.Add("CLIENT_DOC_NO", typeof(string));
                oDtDocuments.Columns.Add("VENDOR_DOC_NO", typeof(string));
                oDtDocuments.Columns.Add("APR_REQ_CODE", typeof(string));
                oDtDocuments.Columns.Add("REV_NO", typeof(string));
                oDtDocuments.Columns.Add("REV_ID", typeof(int));
                oDtDocuments.Columns.Add("REV_NO_ID", typeof(int));
                oDtDocuments.Columns.Add("LCS_STATUS_CODE", typeof(string));
                oDtDocuments.Columns.Add("LCS_STATUS", typeof(string));
                oDtDocuments.Columns.Add("LCS_REV_ID", typeof(int));
                oDtDocuments.Columns.Add("USER_REV_NO", typeof(string));
                oDtDocuments.Columns.Add("USER_REV_NO_ID", typeof(int));
                // USER_INT_REV_ID sits next to USER_REV_NO and USER_REV_NO_ID so that each row
                // holds both its user-facing revision and its internal revision id.
                oDtDocuments.Columns.Add("USER_INT_REV_ID", typeof(int));//Container for the Internal Revision number
                oDtDocuments.Columns.Add("SHEET_SIZE", typeof(string));
                oDtDocuments.Columns.Add("SHEET_DESC", typeof(string));
                oDtDocuments.Columns.Add("SHEETSIZE_ID", typeof(int));
                oDtDocuments.Columns.Add("SHEET_NO", typeof(string));
                oDtDocuments.Columns.Add("NO_OF_SHEETS", typeof(int));
                oDtDocuments.Columns.Add("END_OF_LIFE", typeof(string));
                oDtDocuments.Columns.Add("PROJECT_NO", typeof(string));
                oDtDocuments.Columns.Add("PROJECT_DESC", typeof(string));
                oDtDocuments.Columns.Add("PROJECT_ID", typeof(int));
                oDtDocuments.Columns.Add("WF_TEAM_NAME", typeof(string));
                oDtDocuments.Columns.Add("WF_TEAM_ID", typeof(int));
                oDtDocuments.Columns.Add("ADD_AS_RELEASED", typeof(int));
                oDtDocuments.Columns.Add("VALUE_CHANGED", typeof(int));
                oDtDocuments.Columns.Add("DOCUMENT_ADDED", typeof(int));
                oDtDocuments.Columns.Add("DOCUMENT_ROUTED", typeof(int));
                oDtDocuments.Columns.Add("GENERATED_NO", typeof(string));
                oDtDocuments.Columns.Add("GENERATED_NO_ID", typeof(int));
                oDtDocuments.Columns.Add("ADD_WITHOUT_FILE", typeof(int));
                oDtDocuments.Columns.Add("IS_GUIDED", typeof(int));
                oDtDocuments.Columns.Add("IS_WORKFLOW", typeof(int));
                oDtDocuments.Columns.Add("WEIGHTAGE", typeof(int));
                oDtDocuments.Columns.Add("IS_IMPORTED", typeof(int));//Stage 3.2 MIR Imported.
                oDtDocuments.Columns.Add("IS_ADD_PHY_DOC", typeof(int));
                oDtDocuments.Columns.Add("IDOC_ID", typeof(int));
                oDtDocuments.Columns.Add("IS_SUCCESS", typeof(int));
                oDtDocuments.Columns.Add("TASK_REV_NO", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("MAIL_INTIMATION", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("IS_WORKFLOW_STARTED", typeof(int));
                oDtDocuments.Columns.Add("IS_TASKDOCUMENT", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("IS_INSIDE_TASK", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("IS_LINKED", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("DOCUMENT_TYPE", typeof(string));
                oDtDocuments.Columns.Add("IS_LCS", typeof(int));
                oDtDocuments.Columns.Add("IS_FROM_PROJECT", typeof(int));
                oDtDocuments.Columns.Add("IS_CUST_FAIL", typeof(int));
                oDtDocuments.Columns.Add("PRO_INI", typeof(int));
                oDtDocuments.Columns.Add("IS_DOCUMENTTASK", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("IS_GENO_CHECK", typeof(int));
                oDtDocuments.Columns.Add("GENO_TYPE", typeof(int));
                //Stage 2.0 mail details from colleciton.
                oDtDocuments.Columns.Add("MAIL_FROM", typeof(string));
                oDtDocuments.Columns.Add("MAIL_TO", typeof(string));
                oDtDocuments.Columns.Add("MAIL_CC", typeof(string));
                oDtDocuments.Columns.Add("MAIL_REVD_DATE", typeof(string));
                oDtDocuments.Columns.Add("MAIL_SUBJECT", typeof(string));
                oDtDocuments.Columns.Add("MAIL_BODY", typeof(string));
                oDtDocuments.Columns.Add("CORRESPONDENCE_TYPE", typeof(string));
                oDtDocuments.Columns.Add("REPLY_REQUIRED", typeof(int));
                oDtDocuments.Columns.Add("AGEING_DAYS_PRIORITY", typeof(int));
                oDtDocuments.Columns.Add("EXPECTED_REV_DATE", typeof(string));
                oDtDocuments.Columns.Add("HAS_ATTACHMENT", typeof(int));//Need MailIntimation
                oDtDocuments.Columns.Add("REPLY_STATUS", typeof(int));
                oDtDocuments.Columns.Add("REPLAY_RECEIPT_DATE", typeof(string));
                oDtDocuments.Columns.Add("REPLY_EXPECTED_FROM_USER_NAME", typeof(string));
                oDtDocuments.Columns.Add("REPLY_EXPECTED_FROM", typeof(string));
                oDtDocuments.Columns.Add("LETTER_DATE", typeof(string));
                oDtDocuments.Columns.Add("EXT_AGENCY_TRN_NO", typeof(string));
                oDtDocuments.Columns.Add("EXT_AGENCY_TRN_RCPT_DATE", typeof(string));
                oDtDocuments.Columns.Add("DOC_ORIGIN_TYPE", typeof(int));
                oDtDocuments.Columns.Add("DOC_ORIGIN_TYPE_DESCR", typeof(string));
                oDtDocuments.Columns.Add("DOC_ORIGIN", typeof(string));
                oDtDocuments.Columns.Add("DOC_ORIGIN_NAME", typeof(string));
                oDtDocuments.Columns.Add("RECEIPT_DATE", typeof(string));
                oDtDocuments.Columns.Add("EXPECTED_REPLY_DATE", typeof(string));
                oDtDocuments.Columns.Add("TO_BE_REPLIED_BY", typeof(string));
                oDtDocuments.Columns.Add("TO_BE_REPLIED_BY_USERNAME", typeof(string));
                oDtDocuments.Columns.Add("CORR_ISSUE_DATE", typeof(string));
                oDtDocuments.Columns.Add("TOBEREPLY_BY_USER_NAME", typeof(string));
                oDtDocuments.Columns.Add("TOBEREPLY_BY", typeof(string));
                oDtDocuments.Columns.Add("CORRESPONDENCE_REF_NO", typeof(string));
                oDtDocuments.Columns.Add("COR_PARENT_DOC_ID", typeof(int));
                oDtDocuments.Columns.Add("PARENT_CORR_ID", typeof(string));
                oDtDocuments.Columns.Add("PARENT_TASK_ID", typeof(string));
                oDtDocuments.Columns.Add("PARENT_ORDER_ID", typeof(string));
                oDtDocuments.Columns.Add("PARENT_GROUP_ID", typeof(string));
                oDtDocuments.Columns.Add("PARENT_GROUP_CAPTION", typeof(string));//Stage 2.0 mail details from colleciton.
                //Routing options
                oDtDocuments.Columns.Add("ROUTE_REQUIERED", typeof(int));
                oDtDocuments.Columns.Add("NEXT_STAGE_NAME", typeof(string));
                oDtDocuments.Columns.Add("NEXT_STAGE_ID", typeof(int));
                oDtDocuments.Columns.Add("MESSAGE", typeof(string));
                oDtDocuments.Columns.Add("OBJECT_TYPE", typeof(string));//Stage 1.5
                oDtDocuments.Columns.Add("OBJECT_ID", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("RUN_ID", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("FROM_STAGE_ID", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("SENT_TO", typeof(string));//Stage 1.5
                oDtDocuments.Columns.Add("SENT_TO_STAGE_ID", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("ROUTING_ID", typeof(int));
                oDtDocuments.Columns.Add("ROUTING_SUB_ID", typeof(int));
                oDtDocuments.Columns.Add("SELECT_ALL_DOC", typeof(int));//Stage 1.5
                oDtDocuments.Columns.Add("COMMENT_ROUT", typeof(string));
                oDtDocuments.Columns.Add("REQ_ROUT", typeof(string));
                oDtDocuments.Columns.Add("ALTER_DATE_ROUT", typeof(string));
                oDtDocuments.Columns.Add("SUBJ_ROUT", typeof(string));
                oDtDocuments.Columns.Add("IS_TASK_RESERVED", typeof(int));
                oDtDocuments.Columns.Add("DOC_NO_RESERVED", typeof(int));
                oDtDocuments.Columns.Add("CLIENT_DOC_RESERVED", typeof(int));
                oDtDocuments.Columns.Add("VENDOR_DOC_RESERVED", typeof(int));
                oDtDocuments.Columns.Add("APR_REQ_CODE_RESERVED", typeof(int));
                oDtDocuments.Columns.Add("DOC_NUM_TMPL_ID", typeof(int));
                oDtDocuments.Columns.Add("FILE_COMPOSITION", typeof(int));
                oDtDocuments.Columns.Add("MATCH_EXIST", typeof(string));
                oDtDocuments.Columns.Add("CAN_CHANGE_NUM_LOGIC", typeof(int));

                // Tasks allows one row per TASK_ID, while Documents allows many rows per task told
                // apart by SRLNO. For example, task 5 may hold rows (5,1) and (5,2), but adding a
                // second (5,1) throws a ConstraintException.
                DataColumn[] colKeys = new DataColumn[1];
                colKeys[0] = (DataColumn)oDtTasks.Columns["TASK_ID"];
                oDtTasks.PrimaryKey = colKeys;

                DataColumn[] colKeysDoc = new DataColumn[2];
                colKeysDoc[0] = (DataColumn)oDtDocuments.Columns["TASK_ID"];
                colKeysDoc[1] = (DataColumn)oDtDocuments.Columns["SRLNO"];
                oDtDocuments.PrimaryKey = colKeysDoc;

                oDsGrid.Tables.Add(oDtDocuments);

                // AcceptChanges commits the empty schema, so later row states reflect only the
                // data added after this point.
                oDsGrid.AcceptChanges();

                // Adding this relation also creates constraints by default. Every Documents row
                // then needs a matching Tasks TASK_ID or a null TASK_ID, and deleting a task
                // deletes its document rows.
                oDrTaskRelation = new DataRelation("TaskDetailsRelation",
                        oDsGrid.Tables["Tasks"].Columns["TASK_ID"],
                        oDsGrid.Tables["Documents"].Columns["TASK_ID"]);

                // The name check stops a second relation named TaskDetailsRelation from being
                // added to oDsGrid.
                if (!oDsGrid.Relations.Contains(oDrTaskRelation.RelationName))
                    oDsGrid.Relations.Add(oDrTaskRelation);

                functionReturnValue = 1;
            }
            catch (System.Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "CreateTaskDocumentGridDataset", this.Name, "Document");
                }
                catch
                {
                }
                functionReturnValue = -1;
                rsErr = exc.Message;
            }
            // A single return after the try/catch hands back 1 on success, or the -1 set in the
            // catch.
            return functionReturnValue;
        }

        #endregion Private Methods
    }
}
