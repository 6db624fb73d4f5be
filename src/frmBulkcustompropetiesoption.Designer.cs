namespace Document
{
    partial class frmBulkcustompropetiesoption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkcustompropetiesoption));
            this.btnOKClose = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.pnCustomPropertiesoption = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.optGenerateExcelTemplate = new System.Windows.Forms.RadioButton();
            this.optGridView = new System.Windows.Forms.RadioButton();
            this.pnCustomPropertiesoption.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOKClose
            // 
            resources.ApplyResources(this.btnOKClose, "btnOKClose");
            this.btnOKClose.Name = "btnOKClose";
            this.btnOKClose.UseVisualStyleBackColor = true;
            this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // pnCustomPropertiesoption
            // 
            this.pnCustomPropertiesoption.Controls.Add(this.textBox1);
            this.pnCustomPropertiesoption.Controls.Add(this.optGenerateExcelTemplate);
            this.pnCustomPropertiesoption.Controls.Add(this.optGridView);
            resources.ApplyResources(this.pnCustomPropertiesoption, "pnCustomPropertiesoption");
            this.pnCustomPropertiesoption.Name = "pnCustomPropertiesoption";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // optGenerateExcelTemplate
            // 
            resources.ApplyResources(this.optGenerateExcelTemplate, "optGenerateExcelTemplate");
            this.optGenerateExcelTemplate.Name = "optGenerateExcelTemplate";
            this.optGenerateExcelTemplate.TabStop = true;
            this.optGenerateExcelTemplate.UseVisualStyleBackColor = true;
            // 
            // optGridView
            // 
            resources.ApplyResources(this.optGridView, "optGridView");
            this.optGridView.Name = "optGridView";
            this.optGridView.TabStop = true;
            this.optGridView.UseVisualStyleBackColor = true;
            // 
            // frmBulkcustompropetiesoption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnCustomPropertiesoption);
            this.Controls.Add(this.btnOKClose);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBulkcustompropetiesoption";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulkcustompropetiesoption_FormClosing);
            this.Load += new System.EventHandler(this.frmBulkcustompropetiesoption_Load);
            this.pnCustomPropertiesoption.ResumeLayout(false);
            this.pnCustomPropertiesoption.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOKClose;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel pnCustomPropertiesoption;
        private System.Windows.Forms.RadioButton optGenerateExcelTemplate;
        private System.Windows.Forms.RadioButton optGridView;
        private System.Windows.Forms.TextBox textBox1;
    }
}
