/*
 * Lets the user choose which of six fixed fields belong to one template detail, set their order
 * and save the choice. On load, GetDocTemplateCharList builds an in-memory table of the fields.
 * FillTree then reads the rows already saved in TEMPLATE_DTL_FIELD_LIST for the given id, ticks
 * the matching fields with their stored order and container, and numbers the rest after them. The
 * Up and Down buttons swap DISPLAY_ORDER values between the focused row and its neighbour, and the
 * grid is rebound sorted by that column. OK replaces the saved rows for the id with one row per
 * ticked field in a single batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace Document
{
    public class TemplateCharMapFieldDtls : Form
    {
        /// <summary>
        /// Shared helper used for queries, batch execution, error logging and message box captions;
        /// only the two-argument constructor sets it.
        /// </summary>
        Tools oTools;
        String ssFrom;
               
        private GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private DevExpress.XtraGrid.GridControl grdDocTemplateFields;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn NAME;
        private DevExpress.XtraGrid.Columns.GridColumn grd_DispalyNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiIsChecked;
        private DevExpress.XtraGrid.Columns.GridColumn grdCellReference;
        /// <summary>
        /// Holds the field list in Tables[0], the only table, which is what the grid shows and what
        /// the Up, Down and OK handlers read and change.
        /// </summary>
        private DataSet oDsMaster = new DataSet();
        /// <summary>
        /// Receives the rows already saved for this template detail; FillTree expects them in
        /// Tables[0].
        /// </summary>
        private DataSet oDsTemplateFieldDtls = new DataSet();
        public DataSet oDsSelectedFields = new DataSet();

        /// <summary>
        /// Stays 0 with the parameterless constructor, and FillTree then skips loading saved rows.
        /// </summary>
        int iTemplateDtlId = 0;

        private System.ComponentModel.IContainer components = null;

        public TemplateCharMapFieldDtls()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller's Tools instance is kept for every later database call and log write.
        /// </summary>
        public TemplateCharMapFieldDtls(ref Tools roTools,int iTemplateDtl_Id)
        {
            InitializeComponent();
            iTemplateDtlId = iTemplateDtl_Id;
            oTools = roTools;
        }

        /// <summary>
        /// Must run before FillTree, which indexes Tables[0]. A second call would add a table with
        /// the same name, which throws, and the catch only logs it.
        /// </summary>
        private void GetDocTemplateCharList()
        {
            try
            {
                oDsMaster.Tables.Add("DOC_TEMPLATE_FIELD_LIST");
                // DISPLAY_ORDER is a string column, so sorting it and the comparisons in
                // btnUp_Click and btnDown_Click work on text rather than numbers.
                oDsMaster.Tables[0].Columns.Add("DISPLAY_ORDER", typeof(string));
                oDsMaster.Tables[0].Columns.Add("DISPLAY_NAME", typeof(string));
                oDsMaster.Tables[0].Columns.Add("WRENCH_FIELD", typeof(string));
                oDsMaster.Tables[0].Columns.Add("IS_CHECKED", typeof(int));
                oDsMaster.Tables[0].Columns.Add("CONTAINER", typeof(string));

                // Each row supplies four values for five columns, so CONTAINER stays null until
                // FillTree copies a saved value. Starting orders run from 0 to 5.
                oDsMaster.Tables[0].Rows.Add(0, "Sl.No", "SL_NO", 0);
                oDsMaster.Tables[0].Rows.Add(1, "Description", "ITEM_DESCRIPTION", 0);
                oDsMaster.Tables[0].Rows.Add(2, "Status", "ITEM_STATUS", 0);
                oDsMaster.Tables[0].Rows.Add(3, "Remarks", "ITEM_REMARKS", 0);
                oDsMaster.Tables[0].Rows.Add(4, "Reference", "REFERENCE", 0);
                oDsMaster.Tables[0].Rows.Add(5, "Workflow Stage Name", "STAGE_NAME", 0);
                
                oDsMaster.AcceptChanges();
            }//try
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed, so this catch never rethrows.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }//catch
        }
        
        /// <summary>
        /// Returns 1 once the grid is bound and -1 after an exception, which it reports itself.
        /// rsErr is only cleared.
        /// </summary>
        private Int32 FillTree(ref String rsErr)
        {
            String[] sSQLS = new String[1];
            String lsErrors = String.Empty;
            rsErr = String.Empty;
            Int32 liRet = -1;
            Int32 liSuccess = -1;

            try
            {
                //Load All mapping fields
                if (iTemplateDtlId > 0)
                {                                        
                    // iTemplateDtlId is an int, so only digits are joined into the query. The
                    // saved rows come back ordered by DISPLAY_ORDER.
                    sSQLS[0] = @"*,SELECT TEMPLATE_DTL_ID,WRENCH_FIELD,DISPLAY_NAME,DISPLAY_ORDER,CONTAINER
                                    FROM TEMPLATE_DTL_FIELD_LIST
                                  WHERE TEMPLATE_DTL_ID=" + iTemplateDtlId + " ORDER BY DISPLAY_ORDER";

                    // liRet is not checked, so the loop below assumes that a result table exists.
                    liRet = oTools.GetData(oTools.Native, sSQLS, ref oDsTemplateFieldDtls, ref lsErrors);
                    
                    for (int i = 0; i < oDsMaster.Tables[0].Rows.Count; i++)
                    {
                        // A field counts as saved when a saved row has the same WRENCH_FIELD. Only
                        // the first match supplies the order and container.
                        DataRow[] drCheckedFields = oDsTemplateFieldDtls.Tables[0].Select("WRENCH_FIELD='" + oDsMaster.Tables[0].Rows[i]["WRENCH_FIELD"].ToString() + "'");
                        if (drCheckedFields.Length > 0)
                        {
                            oDsMaster.Tables[0].Rows[i]["IS_CHECKED"] = 1;
                            oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"] = drCheckedFields[0]["DISPLAY_ORDER"].ToString();
                            oDsMaster.Tables[0].Rows[i]["CONTAINER"] = drCheckedFields[0]["CONTAINER"].ToString();
                        }
                    }

                    DataRow[] drFields = oDsMaster.Tables[0].Select("IS_CHECKED=0");
                    // Unticked fields are numbered after the saved ones. For example, with two
                    // saved rows at orders 0 and 1, the four others get 3, 4, 5 and 6 in table
                    // order.
                    int iDisplayOrder = oDsTemplateFieldDtls.Tables[0].Rows.Count + 1;
                    for (int i = 0; i < drFields.Length; i++)
                    {
                        drFields[i]["DISPLAY_ORDER"] = iDisplayOrder;
                        iDisplayOrder = iDisplayOrder + 1;
                    }

                    oDsMaster.AcceptChanges();
                }

                // Reapplying the sort and rebinding makes the grid list the rows by their current
                // DISPLAY_ORDER.
                oDsMaster.Tables[0].DefaultView.Sort = "DISPLAY_ORDER";
                grdDocTemplateFields.DataSource = oDsMaster.Tables[0].DefaultView;
                                
                liSuccess = 1;
            }//try
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }//catch

            Cursor.Current = Cursors.Default;
            return liSuccess;
        }

        /// <summary>
        /// Order matters: the field list is built first, then merged with saved data and bound, and
        /// only then is the screen styled.
        /// </summary>
        private void frmBlockList_Load(object sender, System.EventArgs e)
        {
            String lsErrors = String.Empty;
            Int32 liRet = -1;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                GetDocTemplateCharList();
                liRet = this.FillTree(ref lsErrors);
                // On -1, FillTree has already shown its error, so styling is skipped.
                if (liRet == -1)
                {
                }
                else
                {
                    //Give style as per client settings.
                    CWEIManager cwManager = null;
                    Object sender1 = null;

                    cwManager = new CWEIManager(ref oTools);

                    sender1 = this;
                    String psScreenName = String.Empty;

                    if (cwManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref sender1, ref psScreenName) == 1)
                    {
                    }
                }
            }
            catch (Exception exp)
            {
                lsErrors = exp.Message;
            }
            // Only exceptions thrown directly in this handler reach lsErrors, because FillTree
            // shows its own errors and never fills rsErr.
            if (lsErrors != "")
                System.Windows.Forms.MessageBox.Show(lsErrors, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int liRet = -1;
            int liSuccess = 1;
            String[] sSQLS = new String[1];
            String[] sKeys = new String[1];
            String lsErrors = String.Empty;
            StringBuilder orStringBuilder = new StringBuilder();
            int liCount = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (oDsMaster.Tables.Count > 0 && oDsMaster.Tables[0].Rows.Count > 0)
                {
                    // Ticked rows are sorted by DISPLAY_ORDER, so their array position becomes the
                    // saved order.
                    DataRow[] m_dr = oDsMaster.Tables[0].Select("IS_CHECKED = 1", "DISPLAY_ORDER");
                    // With nothing ticked, a message is shown and the form stays open without
                    // touching the database.
                    if (m_dr.Length == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17688"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Existing rows for this id are deleted first in the same batch, so a save
                    // replaces the list instead of adding to it.
                    orStringBuilder.Append(string.Format(@"IF EXISTS(SELECT 1 FROM TEMPLATE_DTL_FIELD_LIST WHERE TEMPLATE_DTL_ID={0})
                                DELETE FROM TEMPLATE_DTL_FIELD_LIST WHERE  TEMPLATE_DTL_ID={0};", iTemplateDtlId));

                    for (int dsRow = 0; dsRow < m_dr.Length; dsRow++)
                    {
                        // DISPLAY_ORDER is saved as the array index, which renumbers from 0. For
                        // example, ticked rows at orders 2 and 5 are stored as 0 and 1. Single
                        // quotes are doubled inside each text value.
                        orStringBuilder.Append(string.Format(@"INSERT INTO TEMPLATE_DTL_FIELD_LIST(TEMPLATE_DTL_ID,WRENCH_FIELD,DISPLAY_NAME,DISPLAY_ORDER,CONTAINER)
                               VALUES({0},'{1}','{2}','{3}','{4}');", iTemplateDtlId, m_dr[dsRow]["WRENCH_FIELD"].ToString().Replace("'", "''"), m_dr[dsRow]["DISPLAY_NAME"].ToString().Replace("'", "''"), dsRow, m_dr[dsRow]["CONTAINER"].ToString().Replace("'", "''")));

                    }
                    sSQLS[0] = orStringBuilder.ToString();
                    liCount = oTools.ExecuteSQL(oTools.Native, sSQLS, ref sKeys, ref lsErrors);
                    // Any result other than 1 becomes an exception. The catch shows it and the
                    // form stays open.
                    if (liCount != 1)
                    {
                        throw new Exception("Unable to save Checklist Charactristics. " + lsErrors);
                    }

                    // The form closes only after a successful save. With an empty field table, OK
                    // does nothing.
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            Cursor.Current = Cursors.Default;
        }

        private void rpiSelect_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Swaps the focused row with the row whose order is one lower. For example, with the
        /// focused row at 3, the row at 2 becomes 3 and the focused row becomes 2. The WRENCH_FIELD
        /// test keeps the neighbour, now also at 3, from being moved back.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                int iDisplayOrder = 0;
                // If the value does not parse, iDisplayOrder stays 0 and the check below returns.
                // A missing focused row throws, and the catch logs it.
                int.TryParse(gridView1.GetFocusedDataRow()["DISPLAY_ORDER"].ToString(), out iDisplayOrder);

                // Order 0 is the top, so it cannot move up.
                if (iDisplayOrder - 1 < 0)
                    return;

                for (int i = 0; i < oDsMaster.Tables[0].Rows.Count; i++)
                {
                    if(oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"].ToString() == (iDisplayOrder-1).ToString())
                        oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"] = iDisplayOrder;

                    if (oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"].ToString() == iDisplayOrder.ToString() &&
                        oDsMaster.Tables[0].Rows[i]["WRENCH_FIELD"].ToString() == gridView1.GetFocusedDataRow()["WRENCH_FIELD"].ToString())
                        oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"] = iDisplayOrder-1;
                }
                // Changes are accepted and the view is re-sorted and rebound so that the grid
                // shows the new positions at once.
                oDsMaster.AcceptChanges();

                oDsMaster.Tables[0].DefaultView.Sort = "DISPLAY_ORDER";
                grdDocTemplateFields.DataSource = oDsMaster.Tables[0].DefaultView;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Mirrors btnUp_Click: the row at order + 1 takes the focused row's order, and the focused
        /// row moves one place down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                int iDisplayOrder = 0;
                int.TryParse(gridView1.GetFocusedDataRow()["DISPLAY_ORDER"].ToString(), out iDisplayOrder);

                // Returns when order + 1 is greater than the row count. For example, with six
                // rows, a row at order 6 cannot move down.
                if (iDisplayOrder + 1 > oDsMaster.Tables[0].Rows.Count)
                    return;

                for (int i = 0; i < oDsMaster.Tables[0].Rows.Count; i++)
                {
                    if (oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"].ToString() == (iDisplayOrder + 1).ToString())
                        oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"] = iDisplayOrder;

                    if (oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"].ToString() == iDisplayOrder.ToString() &&
                        oDsMaster.Tables[0].Rows[i]["WRENCH_FIELD"].ToString() == gridView1.GetFocusedDataRow()["WRENCH_FIELD"].ToString())
                        oDsMaster.Tables[0].Rows[i]["DISPLAY_ORDER"] = iDisplayOrder + 1;
                }
                oDsMaster.AcceptChanges();

                oDsMaster.Tables[0].DefaultView.Sort = "DISPLAY_ORDER";
                grdDocTemplateFields.DataSource = oDsMaster.Tables[0].DefaultView;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// This is the handler wired to the Cancel button. It closes without saving, so ticks and
        /// reordering are lost.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e)
        {

            this.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateCharMapFieldDtls));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdDocTemplateFields = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grd_DispalyNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiIsChecked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.grdCellReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocTemplateFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsChecked)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdDocTemplateFields);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // grdDocTemplateFields
            // 
            resources.ApplyResources(this.grdDocTemplateFields, "grdDocTemplateFields");
            this.grdDocTemplateFields.MainView = this.gridView1;
            this.grdDocTemplateFields.Name = "grdDocTemplateFields";
            this.grdDocTemplateFields.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiIsChecked});
            this.grdDocTemplateFields.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NAME,
            this.grd_DispalyNo,
            this.grdChecked,
            this.grdCellReference});
            this.gridView1.GridControl = this.grdDocTemplateFields;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.FieldName = "DISPLAY_NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.AllowFocus = false;
            this.NAME.OptionsColumn.AllowMove = false;
            this.NAME.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grd_DispalyNo
            // 
            resources.ApplyResources(this.grd_DispalyNo, "grd_DispalyNo");
            this.grd_DispalyNo.FieldName = "DISPLAY_ORDER";
            this.grd_DispalyNo.Name = "grd_DispalyNo";
            // 
            // grdChecked
            // 
            resources.ApplyResources(this.grdChecked, "grdChecked");
            this.grdChecked.ColumnEdit = this.rpiIsChecked;
            this.grdChecked.FieldName = "IS_CHECKED";
            this.grdChecked.Name = "grdChecked";
            // 
            // rpiIsChecked
            // 
            resources.ApplyResources(this.rpiIsChecked, "rpiIsChecked");
            this.rpiIsChecked.Name = "rpiIsChecked";
            this.rpiIsChecked.ValueChecked = ((object)(1));
            this.rpiIsChecked.ValueUnchecked = ((object)(0));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Name = "panel1";
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // grdCellReference
            // 
            resources.ApplyResources(this.grdCellReference, "grdCellReference");
            this.grdCellReference.FieldName = "CONTAINER";
            this.grdCellReference.Name = "grdCellReference";
            // 
            // TemplateCharMapFieldDtls
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "TemplateCharMapFieldDtls";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmBlockList_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDocTemplateFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsChecked)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
