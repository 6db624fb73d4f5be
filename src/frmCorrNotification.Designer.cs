namespace Document
{
    partial class frmCorrNotification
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCorrNotification));
            this.gbMails = new System.Windows.Forms.GroupBox();
            this.btnCustMailUsers = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.xtlCustMailRes = new DevExpress.XtraTreeList.TreeList();
            this.CustLoginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CustMailUserName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.gbEscal = new System.Windows.Forms.GroupBox();
            this.nudDaysBeforeReplyDate = new System.Windows.Forms.NumericUpDown();
            this.nudDaysWhenDelayed = new System.Windows.Forms.NumericUpDown();
            this.chkBeforeReplyDate = new System.Windows.Forms.CheckBox();
            this.chkWhenDelayed = new System.Windows.Forms.CheckBox();
            this.chkOnReplyDate = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbMails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCustMailRes)).BeginInit();
            this.gbEscal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysBeforeReplyDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysWhenDelayed)).BeginInit();
            this.SuspendLayout();
            // 
            // gbMails
            // 
            this.gbMails.Controls.Add(this.btnCustMailUsers);
            this.gbMails.Controls.Add(this.label3);
            this.gbMails.Controls.Add(this.txtMessage);
            this.gbMails.Controls.Add(this.xtlCustMailRes);
            this.gbMails.Controls.Add(this.txtSubject);
            this.gbMails.Controls.Add(this.lblSubject);
            this.gbMails.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.gbMails, "gbMails");
            this.gbMails.Name = "gbMails";
            this.gbMails.TabStop = false;
            // 
            // btnCustMailUsers
            // 
            this.btnCustMailUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCustMailUsers, "btnCustMailUsers");
            this.btnCustMailUsers.Name = "btnCustMailUsers";
            this.btnCustMailUsers.Click += new System.EventHandler(this.btnCustMailUsers_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtMessage
            // 
            resources.ApplyResources(this.txtMessage, "txtMessage");
            this.txtMessage.Name = "txtMessage";
            // 
            // xtlCustMailRes
            // 
            this.xtlCustMailRes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CustLoginName,
            this.CustMailUserName});
            this.xtlCustMailRes.KeyFieldName = "";
            resources.ApplyResources(this.xtlCustMailRes, "xtlCustMailRes");
            this.xtlCustMailRes.Name = "xtlCustMailRes";
            this.xtlCustMailRes.OptionsMenu.EnableColumnMenu = false;
            this.xtlCustMailRes.OptionsMenu.EnableFooterMenu = false;
            this.xtlCustMailRes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlCustMailRes.OptionsView.ShowRoot = false;
            // 
            // CustLoginName
            // 
            resources.ApplyResources(this.CustLoginName, "CustLoginName");
            this.CustLoginName.FieldName = "LOGIN_NAME";
            this.CustLoginName.Name = "CustLoginName";
            this.CustLoginName.OptionsColumn.AllowEdit = false;
            this.CustLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.CustLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // CustMailUserName
            // 
            resources.ApplyResources(this.CustMailUserName, "CustMailUserName");
            this.CustMailUserName.FieldName = "USER_NAME";
            this.CustMailUserName.Name = "CustMailUserName";
            this.CustMailUserName.OptionsColumn.AllowEdit = false;
            this.CustMailUserName.OptionsColumn.AllowMove = false;
            this.CustMailUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.CustMailUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // txtSubject
            // 
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            // 
            // lblSubject
            // 
            resources.ApplyResources(this.lblSubject, "lblSubject");
            this.lblSubject.Name = "lblSubject";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // gbEscal
            // 
            this.gbEscal.Controls.Add(this.nudDaysBeforeReplyDate);
            this.gbEscal.Controls.Add(this.nudDaysWhenDelayed);
            this.gbEscal.Controls.Add(this.chkBeforeReplyDate);
            this.gbEscal.Controls.Add(this.chkWhenDelayed);
            this.gbEscal.Controls.Add(this.chkOnReplyDate);
            this.gbEscal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbEscal.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.gbEscal, "gbEscal");
            this.gbEscal.Name = "gbEscal";
            this.gbEscal.TabStop = false;
            // 
            // nudDaysBeforeReplyDate
            // 
            resources.ApplyResources(this.nudDaysBeforeReplyDate, "nudDaysBeforeReplyDate");
            this.nudDaysBeforeReplyDate.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudDaysBeforeReplyDate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDaysBeforeReplyDate.Name = "nudDaysBeforeReplyDate";
            this.nudDaysBeforeReplyDate.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDaysBeforeReplyDate.Validating += new System.ComponentModel.CancelEventHandler(this.nudDaysBeforeReplyDate_Validating);
            // 
            // nudDaysWhenDelayed
            // 
            resources.ApplyResources(this.nudDaysWhenDelayed, "nudDaysWhenDelayed");
            this.nudDaysWhenDelayed.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudDaysWhenDelayed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDaysWhenDelayed.Name = "nudDaysWhenDelayed";
            this.nudDaysWhenDelayed.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDaysWhenDelayed.Validating += new System.ComponentModel.CancelEventHandler(this.nudDaysWhenDelayed_Validating);
            // 
            // chkBeforeReplyDate
            // 
            resources.ApplyResources(this.chkBeforeReplyDate, "chkBeforeReplyDate");
            this.chkBeforeReplyDate.Name = "chkBeforeReplyDate";
            this.chkBeforeReplyDate.UseVisualStyleBackColor = true;
            this.chkBeforeReplyDate.CheckedChanged += new System.EventHandler(this.chkBeforeReplyDate_CheckedChanged);
            // 
            // chkWhenDelayed
            // 
            resources.ApplyResources(this.chkWhenDelayed, "chkWhenDelayed");
            this.chkWhenDelayed.Name = "chkWhenDelayed";
            this.chkWhenDelayed.UseVisualStyleBackColor = true;
            this.chkWhenDelayed.CheckedChanged += new System.EventHandler(this.chkWhenDelayed_CheckedChanged);
            // 
            // chkOnReplyDate
            // 
            resources.ApplyResources(this.chkOnReplyDate, "chkOnReplyDate");
            this.chkOnReplyDate.Name = "chkOnReplyDate";
            this.chkOnReplyDate.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmCorrNotification
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbMails);
            this.Controls.Add(this.gbEscal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCorrNotification";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCorrNotification_Load);
            this.gbMails.ResumeLayout(false);
            this.gbMails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCustMailRes)).EndInit();
            this.gbEscal.ResumeLayout(false);
            this.gbEscal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysBeforeReplyDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysWhenDelayed)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbMails;
        private System.Windows.Forms.Button btnCustMailUsers;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMessage;
        private DevExpress.XtraTreeList.TreeList xtlCustMailRes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CustLoginName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CustMailUserName;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.GroupBox gbEscal;
        private System.Windows.Forms.CheckBox chkBeforeReplyDate;
        private System.Windows.Forms.CheckBox chkWhenDelayed;
        private System.Windows.Forms.CheckBox chkOnReplyDate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.NumericUpDown nudDaysBeforeReplyDate;
        private System.Windows.Forms.NumericUpDown nudDaysWhenDelayed;
    }
}
