namespace Document
{
    partial class frmScanRequestConfirmation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmScanRequestConfirmation));
            this.label1 = new System.Windows.Forms.Label();
            this.btnYES = new System.Windows.Forms.Button();
            this.btnNO = new System.Windows.Forms.Button();
            this.btnShowDetails = new System.Windows.Forms.Button();
            this.xtlDocDetails = new DevExpress.XtraTreeList.TreeList();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenalogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcComment = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocDetails)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnYES
            // 
            resources.ApplyResources(this.btnYES, "btnYES");
            this.btnYES.Name = "btnYES";
            this.btnYES.UseVisualStyleBackColor = true;
            this.btnYES.Click += new System.EventHandler(this.btnYES_Click);
            // 
            // btnNO
            // 
            resources.ApplyResources(this.btnNO, "btnNO");
            this.btnNO.Name = "btnNO";
            this.btnNO.UseVisualStyleBackColor = true;
            this.btnNO.Click += new System.EventHandler(this.btnNO_Click);
            // 
            // btnShowDetails
            // 
            resources.ApplyResources(this.btnShowDetails, "btnShowDetails");
            this.btnShowDetails.Name = "btnShowDetails";
            this.btnShowDetails.UseVisualStyleBackColor = true;
            this.btnShowDetails.Click += new System.EventHandler(this.btnShowDetails_Click);
            // 
            // xtlDocDetails
            // 
            this.xtlDocDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocNo,
            this.tlcDocDescription,
            this.tlcGenalogy,
            this.tlcComment});
            resources.ApplyResources(this.xtlDocDetails, "xtlDocDetails");
            this.xtlDocDetails.ImageIndexFieldName = "";
            this.xtlDocDetails.KeyFieldName = "";
            this.xtlDocDetails.Name = "xtlDocDetails";
            this.xtlDocDetails.OptionsBehavior.AutoChangeParent = false;
            this.xtlDocDetails.OptionsBehavior.Editable = false;
            this.xtlDocDetails.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlDocDetails.OptionsMenu.EnableColumnMenu = false;
            this.xtlDocDetails.OptionsMenu.EnableFooterMenu = false;
            this.xtlDocDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDocDetails.OptionsSelection.MultiSelect = true;
            this.xtlDocDetails.OptionsView.AutoWidth = false;
            this.xtlDocDetails.ParentFieldName = "";
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocDescription
            // 
            resources.ApplyResources(this.tlcDocDescription, "tlcDocDescription");
            this.tlcDocDescription.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDescription.Name = "tlcDocDescription";
            // 
            // tlcGenalogy
            // 
            resources.ApplyResources(this.tlcGenalogy, "tlcGenalogy");
            this.tlcGenalogy.FieldName = "GENEALOGY_STRING";
            this.tlcGenalogy.Name = "tlcGenalogy";
            // 
            // tlcComment
            // 
            resources.ApplyResources(this.tlcComment, "tlcComment");
            this.tlcComment.FieldName = "REASON";
            this.tlcComment.Name = "tlcComment";
            this.tlcComment.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.xtlDocDetails);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Document.Properties.Resources.icon32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // frmScanRequestConfirmation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnShowDetails);
            this.Controls.Add(this.btnNO);
            this.Controls.Add(this.btnYES);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScanRequestConfirmation";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmScanRequestConfirmation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocDetails)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnYES;
        private System.Windows.Forms.Button btnNO;
        private System.Windows.Forms.Button btnShowDetails;
        private DevExpress.XtraTreeList.TreeList xtlDocDetails;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenalogy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcComment;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
