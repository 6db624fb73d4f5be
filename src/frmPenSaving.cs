/*
 * Dialog that asks the user for a non-blank name. OK trims the text box, stores the text in Name,
 * sets Save to true and hides the form, while Cancel clears Name, sets Save to false and hides it.
 * The form is hidden rather than closed, so the caller can still read Save and Name from the same
 * instance after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Shared;
using Microsoft.Win32;



namespace Document
{
	public class frmPenSaving : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
       private System.Windows.Forms.PictureBox pictureBox1;
		
		
		private Tools oTools = null;
		private bool bSave =false;
		private string sName=string.Empty;
		private System.ComponentModel.Container components = null;
	
		public frmPenSaving(ref Tools roTools)
		{
			InitializeComponent();
			this.oTools = roTools;
		}

		public bool Save
		{
			get
			{
				return bSave;
			}
			set
			{
				this.bSave=value;
			}
		}

		/// <summary>
		/// This property hides the form's own Name, so the assignment of "frmPenSaving" in
		/// InitializeComponent lands in sName. Name therefore reads that value until OK or Cancel
		/// sets it.
		/// </summary>
		public string Name
		{
			get
			{
				return sName;
			}
			set
			{
				this.sName=value;
			}
		}
		 
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Save=false;
			this.Name=string.Empty;
			this.Hide();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
            try
            {
				// Text made only of spaces trims to empty, so it gets the warning instead of being
				// accepted.
				if (this.txtName.Text.Trim() != string.Empty)
				{
					this.Name=this.txtName.Text.Trim();
					this.Save=true;
					this.Hide();
				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_937"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
            }
            catch (System.Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmPenSaving));
            this.txtName = new global::System.Windows.Forms.TextBox();
            this.btnOK = new global::System.Windows.Forms.Button();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.label1 = new global::System.Windows.Forms.Label();
            this.pictureBox1 = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Document.Properties.Resources.icon32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // frmPenSaving
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPenSaving";
            this.ShowInTaskbar = false;
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
