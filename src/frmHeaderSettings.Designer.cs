using System.Windows.Forms;

namespace Document
{
    public partial class frmHeaderSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHeaderSettings));
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lblProperties = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstbxProperties = new System.Windows.Forms.ListBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.gbxStampdetails = new System.Windows.Forms.GroupBox();
            this.txtHeaderText = new System.Windows.Forms.TextBox();
            this.gbxStampdetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // lblProperties
            // 
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lstbxProperties
            // 
            this.lstbxProperties.FormattingEnabled = true;
            resources.ApplyResources(this.lstbxProperties, "lstbxProperties");
            this.lstbxProperties.Name = "lstbxProperties";
            this.lstbxProperties.DoubleClick += new System.EventHandler(this.lstbxProperties_DoubleClick);
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // gbxStampdetails
            // 
            this.gbxStampdetails.Controls.Add(this.btnDelete);
            this.gbxStampdetails.Controls.Add(this.btnInsert);
            this.gbxStampdetails.Controls.Add(this.lblProperties);
            this.gbxStampdetails.Controls.Add(this.lstbxProperties);
            this.gbxStampdetails.Controls.Add(this.txtHeaderText);
            this.gbxStampdetails.Controls.Add(this.lblHeader);
            resources.ApplyResources(this.gbxStampdetails, "gbxStampdetails");
            this.gbxStampdetails.Name = "gbxStampdetails";
            this.gbxStampdetails.TabStop = false;
            // 
            // txtHeaderText
            // 
            resources.ApplyResources(this.txtHeaderText, "txtHeaderText");
            this.txtHeaderText.Name = "txtHeaderText";
            this.txtHeaderText.ReadOnly = true;
            // 
            // frmHeaderSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbxStampdetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHeaderSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmHeaderSettings_Load);
            this.gbxStampdetails.ResumeLayout(false);
            this.gbxStampdetails.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Button btnDelete;
        private Button btnOk;
        private Button btnInsert;
        private Label lblProperties;
        private Button btnCancel;
        private ListBox lstbxProperties;
        private Label lblHeader;
        private GroupBox gbxStampdetails;
        private TextBox txtHeaderText;
    }
}
