namespace Document
{
    partial class frmFetchMail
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFetchMail));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.btnRemoveProjectID = new System.Windows.Forms.Button();
            this.btnPickOrder = new System.Windows.Forms.Button();
            this.lblProgectID = new System.Windows.Forms.Label();
            this.optProjectIndependent = new System.Windows.Forms.RadioButton();
            this.optProjectDependent = new System.Windows.Forms.RadioButton();
            this.txtProjectID = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnFetchMail = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblTo);
            this.groupBox1.Controls.Add(this.lblFrom);
            this.groupBox1.Controls.Add(this.dtpTo);
            this.groupBox1.Controls.Add(this.dtpFrom);
            this.groupBox1.Controls.Add(this.btnRemoveProjectID);
            this.groupBox1.Controls.Add(this.btnPickOrder);
            this.groupBox1.Controls.Add(this.lblProgectID);
            this.groupBox1.Controls.Add(this.optProjectIndependent);
            this.groupBox1.Controls.Add(this.optProjectDependent);
            this.groupBox1.Controls.Add(this.txtProjectID);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblTo
            // 
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // lblFrom
            // 
            resources.ApplyResources(this.lblFrom, "lblFrom");
            this.lblFrom.Name = "lblFrom";
            // 
            // dtpTo
            // 
            resources.ApplyResources(this.dtpTo, "dtpTo");
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Name = "dtpTo";
            // 
            // dtpFrom
            // 
            resources.ApplyResources(this.dtpFrom, "dtpFrom");
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Name = "dtpFrom";
            // 
            // btnRemoveProjectID
            // 
            resources.ApplyResources(this.btnRemoveProjectID, "btnRemoveProjectID");
            this.btnRemoveProjectID.Name = "btnRemoveProjectID";
            this.btnRemoveProjectID.Click += new System.EventHandler(this.btnRemoveProjectID_Click);
            // 
            // btnPickOrder
            // 
            resources.ApplyResources(this.btnPickOrder, "btnPickOrder");
            this.btnPickOrder.Name = "btnPickOrder";
            this.btnPickOrder.Click += new System.EventHandler(this.btnPickOrder_Click);
            // 
            // lblProgectID
            // 
            resources.ApplyResources(this.lblProgectID, "lblProgectID");
            this.lblProgectID.Name = "lblProgectID";
            // 
            // optProjectIndependent
            // 
            resources.ApplyResources(this.optProjectIndependent, "optProjectIndependent");
            this.optProjectIndependent.Name = "optProjectIndependent";
            this.optProjectIndependent.UseVisualStyleBackColor = true;
            // 
            // optProjectDependent
            // 
            resources.ApplyResources(this.optProjectDependent, "optProjectDependent");
            this.optProjectDependent.Checked = true;
            this.optProjectDependent.Name = "optProjectDependent";
            this.optProjectDependent.TabStop = true;
            this.optProjectDependent.UseVisualStyleBackColor = true;
            this.optProjectDependent.CheckedChanged += new System.EventHandler(this.optProjectDependent_CheckedChanged);
            // 
            // txtProjectID
            // 
            resources.ApplyResources(this.txtProjectID, "txtProjectID");
            this.txtProjectID.Name = "txtProjectID";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnFetchMail);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFetchMail
            // 
            resources.ApplyResources(this.btnFetchMail, "btnFetchMail");
            this.btnFetchMail.Name = "btnFetchMail";
            this.btnFetchMail.UseVisualStyleBackColor = true;
            this.btnFetchMail.Click += new System.EventHandler(this.btnFetchMail_Click);
            // 
            // frmFetchMail
            // 
            this.AcceptButton = this.btnFetchMail;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFetchMail";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmFetchMail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton optProjectIndependent;
        private System.Windows.Forms.RadioButton optProjectDependent;
        private System.Windows.Forms.TextBox txtProjectID;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblProgectID;
        private System.Windows.Forms.Button btnPickOrder;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnFetchMail;
        private System.Windows.Forms.Button btnRemoveProjectID;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label label1;
    }
}
