namespace Document
{
    partial class frmPrintRequest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintRequest));
            this.cboPrintPurpose = new System.Windows.Forms.ComboBox();
            this.lblPrintPurpose = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblNoOfCopies = new System.Windows.Forms.Label();
            this.nudNoOfCopies = new System.Windows.Forms.NumericUpDown();
            this.btnSend = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.popupCCntrlPartNumber = new DevExpress.XtraEditors.PopupContainerControl();
            this.grdPartNumber = new DevExpress.XtraGrid.GridControl();
            this.grdvewPartNo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcoPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcoRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.popupCEditPartNo = new DevExpress.XtraEditors.PopupContainerEdit();
            this.cboPartNumber2 = new System.Windows.Forms.ComboBox();
            this.lblPartNumber = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtDocCategory = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSheetNo = new System.Windows.Forms.TextBox();
            this.txtRevNo = new System.Windows.Forms.TextBox();
            this.txtDocDesc = new System.Windows.Forms.TextBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoOfCopies)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupCCntrlPartNumber)).BeginInit();
            this.popupCCntrlPartNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPartNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvewPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupCEditPartNo.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboPrintPurpose
            // 
            this.cboPrintPurpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrintPurpose.FormattingEnabled = true;
            resources.ApplyResources(this.cboPrintPurpose, "cboPrintPurpose");
            this.cboPrintPurpose.Name = "cboPrintPurpose";
            // 
            // lblPrintPurpose
            // 
            resources.ApplyResources(this.lblPrintPurpose, "lblPrintPurpose");
            this.lblPrintPurpose.Name = "lblPrintPurpose";
            // 
            // txtComments
            // 
            resources.ApplyResources(this.txtComments, "txtComments");
            this.txtComments.Name = "txtComments";
            // 
            // lblComments
            // 
            resources.ApplyResources(this.lblComments, "lblComments");
            this.lblComments.Name = "lblComments";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblNoOfCopies
            // 
            resources.ApplyResources(this.lblNoOfCopies, "lblNoOfCopies");
            this.lblNoOfCopies.Name = "lblNoOfCopies";
            // 
            // nudNoOfCopies
            // 
            resources.ApplyResources(this.nudNoOfCopies, "nudNoOfCopies");
            this.nudNoOfCopies.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNoOfCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoOfCopies.Name = "nudNoOfCopies";
            this.nudNoOfCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoOfCopies.Validating += new System.ComponentModel.CancelEventHandler(this.nudNoOfCopies_Validating);
            // 
            // btnSend
            // 
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.popupCCntrlPartNumber);
            this.groupBox1.Controls.Add(this.popupCEditPartNo);
            this.groupBox1.Controls.Add(this.cboPartNumber2);
            this.groupBox1.Controls.Add(this.lblPartNumber);
            this.groupBox1.Controls.Add(this.cboPrintPurpose);
            this.groupBox1.Controls.Add(this.nudNoOfCopies);
            this.groupBox1.Controls.Add(this.lblComments);
            this.groupBox1.Controls.Add(this.lblNoOfCopies);
            this.groupBox1.Controls.Add(this.txtComments);
            this.groupBox1.Controls.Add(this.lblPrintPurpose);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // popupCCntrlPartNumber
            // 
            this.popupCCntrlPartNumber.Controls.Add(this.grdPartNumber);
            resources.ApplyResources(this.popupCCntrlPartNumber, "popupCCntrlPartNumber");
            this.popupCCntrlPartNumber.Name = "popupCCntrlPartNumber";
            // 
            // grdPartNumber
            // 
            resources.ApplyResources(this.grdPartNumber, "grdPartNumber");
            this.grdPartNumber.MainView = this.grdvewPartNo;
            this.grdPartNumber.Name = "grdPartNumber";
            this.grdPartNumber.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.grdPartNumber.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvewPartNo});
            // 
            // grdvewPartNo
            // 
            this.grdvewPartNo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcoPartNo,
            this.grdcoRevNo,
            this.gridColumn1});
            this.grdvewPartNo.GridControl = this.grdPartNumber;
            this.grdvewPartNo.Name = "grdvewPartNo";
            this.grdvewPartNo.OptionsView.ShowGroupPanel = false;
            // 
            // grdcoPartNo
            // 
            resources.ApplyResources(this.grdcoPartNo, "grdcoPartNo");
            this.grdcoPartNo.FieldName = "PART_NO";
            this.grdcoPartNo.Name = "grdcoPartNo";
            // 
            // grdcoRevNo
            // 
            resources.ApplyResources(this.grdcoRevNo, "grdcoRevNo");
            this.grdcoRevNo.FieldName = "EXTERNAL_REV_NO";
            this.grdcoRevNo.Name = "grdcoRevNo";
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gridColumn1.FieldName = "SELECTION";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.ValueChecked = 1;
            this.repositoryItemCheckEdit2.ValueUnchecked = 0;
            this.repositoryItemCheckEdit2.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit2_EditValueChanged);
            // 
            // popupCEditPartNo
            // 
            resources.ApplyResources(this.popupCEditPartNo, "popupCEditPartNo");
            this.popupCEditPartNo.Name = "popupCEditPartNo";
            this.popupCEditPartNo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupCEditPartNo.Properties.Buttons"))))});
            this.popupCEditPartNo.Properties.PopupControl = this.popupCCntrlPartNumber;
            this.popupCEditPartNo.QueryDisplayText += new DevExpress.XtraEditors.Controls.QueryDisplayTextEventHandler(this.popupCEditPartNo_QueryDisplayText);
            this.popupCEditPartNo.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.popupCEditPartNo_Closed);
            this.popupCEditPartNo.EditValueChanged += new System.EventHandler(this.popupCEditPartNo_EditValueChanged);
            // 
            // cboPartNumber2
            // 
            this.cboPartNumber2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPartNumber2.FormattingEnabled = true;
            resources.ApplyResources(this.cboPartNumber2, "cboPartNumber2");
            this.cboPartNumber2.Name = "cboPartNumber2";
            // 
            // lblPartNumber
            // 
            resources.ApplyResources(this.lblPartNumber, "lblPartNumber");
            this.lblPartNumber.Name = "lblPartNumber";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtDocCategory);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtSheetNo);
            this.groupBox2.Controls.Add(this.txtRevNo);
            this.groupBox2.Controls.Add(this.txtDocDesc);
            this.groupBox2.Controls.Add(this.txtDocNo);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtFileName);
            this.groupBox2.Controls.Add(this.label7);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // txtDocCategory
            // 
            resources.ApplyResources(this.txtDocCategory, "txtDocCategory");
            this.txtDocCategory.Name = "txtDocCategory";
            this.txtDocCategory.ReadOnly = true;
            this.txtDocCategory.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtSheetNo
            // 
            resources.ApplyResources(this.txtSheetNo, "txtSheetNo");
            this.txtSheetNo.Name = "txtSheetNo";
            this.txtSheetNo.ReadOnly = true;
            this.txtSheetNo.TabStop = false;
            // 
            // txtRevNo
            // 
            resources.ApplyResources(this.txtRevNo, "txtRevNo");
            this.txtRevNo.Name = "txtRevNo";
            this.txtRevNo.ReadOnly = true;
            this.txtRevNo.TabStop = false;
            // 
            // txtDocDesc
            // 
            resources.ApplyResources(this.txtDocDesc, "txtDocDesc");
            this.txtDocDesc.Name = "txtDocDesc";
            this.txtDocDesc.ReadOnly = true;
            this.txtDocDesc.TabStop = false;
            // 
            // txtDocNo
            // 
            resources.ApplyResources(this.txtDocNo, "txtDocNo");
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.ReadOnly = true;
            this.txtDocNo.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // frmPrintRequest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSend);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintRequest";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrintRequest_FormClosing);
            this.Load += new System.EventHandler(this.frmPrintRequest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudNoOfCopies)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupCCntrlPartNumber)).EndInit();
            this.popupCCntrlPartNumber.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvewPartNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupCEditPartNo.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cboPrintPurpose;
        private System.Windows.Forms.Label lblPrintPurpose;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblNoOfCopies;
        private System.Windows.Forms.NumericUpDown nudNoOfCopies;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.TextBox txtDocCategory;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.TextBox txtSheetNo;
        internal System.Windows.Forms.TextBox txtRevNo;
        internal System.Windows.Forms.TextBox txtDocDesc;
        internal System.Windows.Forms.TextBox txtDocNo;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.TextBox txtFileName;
        internal System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cboPartNumber2;
        private System.Windows.Forms.Label lblPartNumber;
        private DevExpress.XtraEditors.PopupContainerControl popupCCntrlPartNumber;
        private DevExpress.XtraGrid.GridControl grdPartNumber;
        private DevExpress.XtraGrid.Views.Grid.GridView grdvewPartNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcoPartNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcoRevNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.PopupContainerEdit popupCEditPartNo;
    }
}
