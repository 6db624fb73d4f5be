/*
 * Modal dialog that edits a single row of WRENCH_FILE_TYPE_MASTER. An ID of -1 means a new row,
 * and any other value means an update of that ID. On load it fills its fields from the caller's
 * DataSet when the ID is positive. On OK it normalises the extension to upper case with a leading
 * dot, rejects a value already present in that DataSet, and then runs one INSERT or UPDATE through
 * the shared Tools. The dialog closes only after a successful write, so on any error the user can
 * correct the input and try again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared ;

namespace Document
{
	/// <summary>
	/// Summary description for frmRestrictedFileTypesEntry.
	/// </summary>
	public class frmRestrictedFileTypesEntry : System.Windows.Forms.Form
	{
        #region declarations

        Tools oTools = null;        
        int iFileID = -1;
        /// <summary>
        /// The new DataSet created here is replaced in the constructor by the caller's object,
        /// which is shared and not copied.
        /// </summary>
        private DataSet oDsFileType = new DataSet();
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.CheckBox chkRestricted;
        private System.Windows.Forms.TextBox txtFileType;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        /// <summary>
        /// iFileId is -1 for a new entry; oDsFileTyp is the list form's loaded table, used for
        /// prefilling the fields and for the duplicate checks.
        /// </summary>
        public frmRestrictedFileTypesEntry(int iFileId,DataSet oDsFileTyp,ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent ();
            iFileID = iFileId;            
            oDsFileType = oDsFileTyp;
        }

        #region click events
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DataRow[] drr = null;

            string[] sSQL = new string[2];
            string[] ssErrStr = new string[2];
            int iRetVal = -1;
            int iNewFileypeID = -1;
            string sErr = string.Empty;
            int iMaxFileTypeID = 0;
            int iRestricted = 0;
                
            try
            {
                // Input made only of spaces also counts as empty, and focus goes back to the file
                // type box.
                if (txtFileType.Text.Trim() == "")
                {
                    MessageBox.Show("Mandatory details not supplied.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtFileType.Focus();
                    return;
                }

                // Reset as soon as the input is non-empty, before the duplicate check, so it is
                // cleared even when the save later stops.
                oTools.iCacheRestrictedFileType = -1;

                // Trimming first means Substring cannot fail here. For example " pdf" becomes
                // ".PDF" and ".doc" becomes ".DOC"; the text box also forces upper case as the
                // user types.
                if (txtFileType.Text.Trim().Substring(0, 1) == ".")
                {
                    txtFileType.Text = txtFileType.Text.Trim().ToUpper();
                }
                else
                    txtFileType.Text = "." + txtFileType.Text.Trim().ToUpper();

                if (chkRestricted.Checked)
                    iRestricted = 1;
                else if (!chkRestricted.Checked)
                    iRestricted = 0;
                
                // The add path. The duplicate check runs only when the passed table has rows.
                if (iFileID == -1)
                {
                    //Check for UQ
                    if (oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                    {
                        // Compares the normalised text against FILE_TYPE values already loaded.
                        // Rows added by other users after the list was loaded are not seen here.
                        drr = oDsFileType.Tables[0].Select("FILE_TYPE =  '" + oTools.CompileSQL(txtFileType.Text.ToString())+ "'");

                        if (drr != null && drr.Length != 0)
                        {
                            MessageBox.Show("File Type already exists.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }                        
                    }

                    // The INSERT uses iMaxFileTypeID, returned through the ref parameter, as the
                    // new ID; the return value is checked only for -1, which means failure.
                    iNewFileypeID = oTools.GetNextID("NEXT_WRENCH_FILE_TYPE_ID", "SYS_COUNTERS", ref iMaxFileTypeID, ref sErr);

                    if (iNewFileypeID == -1)
                    {
                        throw new Exception(sErr);
                    }    
            
                    // When iMaxFileTypeID is 0 or less, nothing is written, no message is shown
                    // and the dialog stays open.
                    if (iMaxFileTypeID > 0)
                    {
                        if (iRestricted == 0)
                        {
                            // The two INSERT statements differ only in the last value, which is 0
                            // here and 1 in the restricted branch.
                            sSQL[0] = "INSERT INTO WRENCH_FILE_TYPE_MASTER (FILE_TYPE_ID,FILE_TYPE,DESCRIPTION,IS_RESTRICTED) VALUES "+
                                "(" + iMaxFileTypeID.ToString() + ", N'" + oTools.CompileSQL(txtFileType.Text.ToString().ToUpper()) + "', N'"+
                                oTools.CompileSQL(txtDesc.Text.ToString()) + "',0)";
                        }
                        else if (iRestricted == 1)
                        {
                            sSQL[0] = "INSERT INTO WRENCH_FILE_TYPE_MASTER (FILE_TYPE_ID,FILE_TYPE,DESCRIPTION,IS_RESTRICTED) VALUES " +
                                "(" + iMaxFileTypeID.ToString() + ", N'" + oTools.CompileSQL(txtFileType.Text.ToString().ToUpper()) + "', N'" +
                                oTools.CompileSQL(txtDesc.Text.ToString()) + "',1)";
                        }

                        iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref ssErrStr, ref sErr);                        
                        
                        // Only a result of 1 counts as success; any other result throws sErr to
                        // the catch block below.
                        if (iRetVal == 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		                    Close();
                        }
                        else
                        {
                            throw new Exception(sErr);
                        }
                    }
                }
                else
                {
                    //Check for UQ
                    if (oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                    {
                        drr = null;
                        // Excludes the row being edited. For example, editing ID 5 to ".PDF" is
                        // rejected if ID 7 already holds ".PDF", but is allowed if only ID 5 holds
                        // it.
                        drr = oDsFileType.Tables[0].Select("FILE_TYPE_ID NOT in( " + iFileID.ToString() + " ) AND FILE_TYPE = '" + oTools.CompileSQL(txtFileType.Text.ToString()) + "'");

                        if (drr != null && drr.Length != 0)
                        {
                            MessageBox.Show("File Type already exists.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }                        
                    }

                    // File type, description and IS_RESTRICTED are all overwritten for the row
                    // with ID iFileID.
                    if (iRestricted == 0)
                    {
                        sSQL[0] = "UPDATE WRENCH_FILE_TYPE_MASTER SET FILE_TYPE=  N'" +
                            oTools.CompileSQL(txtFileType.Text.ToString().ToUpper()) + "', DESCRIPTION =  N'" + oTools.CompileSQL(txtDesc.Text.ToString())+ "', "+
                            "IS_RESTRICTED = 0  WHERE FILE_TYPE_ID=" + iFileID.ToString();
                    }
                    else if (iRestricted == 1)
                    {
                        sSQL[0] = "UPDATE WRENCH_FILE_TYPE_MASTER SET FILE_TYPE=  N'" +
                            oTools.CompileSQL(txtFileType.Text.ToString().ToUpper()) + "', DESCRIPTION =  N'" + oTools.CompileSQL(txtDesc.Text.ToString()) + "', " +
                            "IS_RESTRICTED =  1 WHERE FILE_TYPE_ID=" + iFileID.ToString();
                    }
                    
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref ssErrStr, ref sErr);

                    if (iRetVal == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4372"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		                Close();
                    }
                    else
                    {
                        throw new Exception(sErr);
                    }
                }

            }
            catch(Exception erOKClick)
            {
				// Errors keep the dialog open with the user's input, which has already been
				// normalised.
				MessageBox.Show(erOKClick.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(erOKClick.ToString(), erOKClick.Message, " ", this.Name, " Document" );
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Prefills the fields only when iFileID is positive and exactly one loaded row matches;
        /// otherwise the fields stay blank and the box stays unchecked.
        /// </summary>
        private void frmRestrictedFileTypesEntry_Load(object sender, System.EventArgs e)
        {
            
            DataRow[] oDR = null;
            
            try
            {
                if (iFileID > 0)
                {
                    if (oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                    {
                        oDR = oDsFileType.Tables[0].Select("FILE_TYPE_ID = " + iFileID.ToString());
                        if (oDR != null && oDR.Length == 1)
                        {
                            txtFileType.Text = oDR[0]["FILE_TYPE"].ToString();
                            txtDesc.Text = oDR[0]["DESCRIPTION"].ToString();

                            // Any value other than "1", including DBNull, leaves the box
                            // unchecked.
                            if (oDR[0]["IS_RESTRICTED"].ToString() == "1")
                                chkRestricted.Checked = true;
                        }
                    }
                }
            }
            catch(Exception erFrmLoad)
            {
				MessageBox.Show(erFrmLoad.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(erFrmLoad.ToString(), erFrmLoad.Message, " ", this.Name, " Document" );
                }
                catch { }
            }
        }


        #endregion
        

        /// <summary>
        /// Wired to txtDesc.TextChanged in InitializeComponent; its body is empty, so editing the
        /// description triggers nothing.
        /// </summary>
        private void txtSignature_TextChanged(object sender, System.EventArgs e)
        {        

        }
        


		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer-container components are disposed; the shared DataSet belongs to the
			// caller.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRestrictedFileTypesEntry));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.chkRestricted = new System.Windows.Forms.CheckBox();
            this.txtFileType = new System.Windows.Forms.TextBox();
            this.lblFileType = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtDesc);
            this.groupBox1.Controls.Add(this.lblDesc);
            this.groupBox1.Controls.Add(this.chkRestricted);
            this.groupBox1.Controls.Add(this.txtFileType);
            this.groupBox1.Controls.Add(this.lblFileType);
            this.groupBox1.Location = new System.Drawing.Point(7, -2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(419, 108);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new System.Drawing.Point(104, 48);
            this.txtDesc.MaxLength = 250;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(258, 20);
            this.txtDesc.TabIndex = 19;
            this.txtDesc.TextChanged += new System.EventHandler(this.txtSignature_TextChanged);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDesc.Location = new System.Drawing.Point(17, 51);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(63, 13);
            this.lblDesc.TabIndex = 18;
            this.lblDesc.Text = "Description:";
            // 
            // chkRestricted
            // 
            this.chkRestricted.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.chkRestricted.AutoSize = true;
            this.chkRestricted.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkRestricted.Location = new System.Drawing.Point(17, 79);
            this.chkRestricted.Name = "chkRestricted";
            this.chkRestricted.Size = new System.Drawing.Size(74, 17);
            this.chkRestricted.TabIndex = 2;
            this.chkRestricted.Text = "Restricted";
            this.chkRestricted.UseVisualStyleBackColor = true;
            // 
            // txtFileType
            // 
            this.txtFileType.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFileType.Location = new System.Drawing.Point(104, 20);
            this.txtFileType.MaxLength = 15;
            this.txtFileType.Name = "txtFileType";
            this.txtFileType.Size = new System.Drawing.Size(122, 20);
            this.txtFileType.TabIndex = 0;
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFileType.Location = new System.Drawing.Point(17, 23);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(60, 13);
            this.lblFileType.TabIndex = 0;
            this.lblFileType.Text = "File Type: *";
            // 
            // btnOK
            // 
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(213, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(105, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(324, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(105, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmRestrictedFileTypesEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 144);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRestrictedFileTypesEntry";
            this.Text = "File Type Details";
            this.Load += new System.EventHandler(this.frmRestrictedFileTypesEntry_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Closes without writing; the list form still reloads its grid after the dialog returns.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {

            Close();

        }
    

    }
}
