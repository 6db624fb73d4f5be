namespace Document
{
    partial class frmScaleFactor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmScaleFactor));
            this.btnAdd = new System.Windows.Forms.Button();
            this.cboSheetSize = new System.Windows.Forms.ComboBox();
            this.txtScaleFactor = new System.Windows.Forms.TextBox();
            this.lblSheetSize = new System.Windows.Forms.Label();
            this.lblScaleFactor = new System.Windows.Forms.Label();
            this.lblUnitsPer = new System.Windows.Forms.Label();
            this.lblMillimeter = new System.Windows.Forms.Label();
            this.lblFileType = new System.Windows.Forms.Label();
            this.txtUnitsPer = new System.Windows.Forms.TextBox();
            this.txtFileType = new System.Windows.Forms.TextBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.cboPensettings = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cboSheetSize
            // 
            this.cboSheetSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboSheetSize, "cboSheetSize");
            this.cboSheetSize.FormattingEnabled = true;
            this.cboSheetSize.Name = "cboSheetSize";
            // 
            // txtScaleFactor
            // 
            resources.ApplyResources(this.txtScaleFactor, "txtScaleFactor");
            this.txtScaleFactor.Name = "txtScaleFactor";
            // 
            // lblSheetSize
            // 
            resources.ApplyResources(this.lblSheetSize, "lblSheetSize");
            this.lblSheetSize.Name = "lblSheetSize";
            // 
            // lblScaleFactor
            // 
            resources.ApplyResources(this.lblScaleFactor, "lblScaleFactor");
            this.lblScaleFactor.Name = "lblScaleFactor";
            // 
            // lblUnitsPer
            // 
            resources.ApplyResources(this.lblUnitsPer, "lblUnitsPer");
            this.lblUnitsPer.Name = "lblUnitsPer";
            // 
            // lblMillimeter
            // 
            resources.ApplyResources(this.lblMillimeter, "lblMillimeter");
            this.lblMillimeter.Name = "lblMillimeter";
            // 
            // lblFileType
            // 
            resources.ApplyResources(this.lblFileType, "lblFileType");
            this.lblFileType.Name = "lblFileType";
            // 
            // txtUnitsPer
            // 
            resources.ApplyResources(this.txtUnitsPer, "txtUnitsPer");
            this.txtUnitsPer.Name = "txtUnitsPer";
            // 
            // txtFileType
            // 
            resources.ApplyResources(this.txtFileType, "txtFileType");
            this.txtFileType.Name = "txtFileType";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.cboPensettings);
            this.gbAll.Controls.Add(this.label1);
            this.gbAll.Controls.Add(this.cboSheetSize);
            this.gbAll.Controls.Add(this.txtScaleFactor);
            this.gbAll.Controls.Add(this.lblSheetSize);
            this.gbAll.Controls.Add(this.lblScaleFactor);
            this.gbAll.Controls.Add(this.txtFileType);
            this.gbAll.Controls.Add(this.lblUnitsPer);
            this.gbAll.Controls.Add(this.txtUnitsPer);
            this.gbAll.Controls.Add(this.lblMillimeter);
            this.gbAll.Controls.Add(this.lblFileType);
            resources.ApplyResources(this.gbAll, "gbAll");
            this.gbAll.Name = "gbAll";
            this.gbAll.TabStop = false;
            // 
            // cboPensettings
            // 
            this.cboPensettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboPensettings, "cboPensettings");
            this.cboPensettings.FormattingEnabled = true;
            this.cboPensettings.Name = "cboPensettings";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmScaleFactor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScaleFactor";
            this.Load += new System.EventHandler(this.frmScaleFactor_Load);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ComboBox cboSheetSize;
        private System.Windows.Forms.TextBox txtScaleFactor;
        private System.Windows.Forms.Label lblSheetSize;
        private System.Windows.Forms.Label lblScaleFactor;
        private System.Windows.Forms.Label lblUnitsPer;
        private System.Windows.Forms.Label lblMillimeter;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.TextBox txtUnitsPer;
        private System.Windows.Forms.TextBox txtFileType;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.ComboBox cboPensettings;
        private System.Windows.Forms.Label label1;
    }
}
