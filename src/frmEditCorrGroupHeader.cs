/*
 * A dialog that renames a correspondence group header attached to either a work breakdown
 * structure task or a project. The caller sets the public fields (current caption, object id and
 * object type) before showing it, and on load the text box is filled with the current caption. On
 * OK, a schema DataSet is fetched from the matching gateway class. An INPUT_MAIN row names the
 * target and an UPDATE_CORRESPONDENCE row pairs the old and new captions, and the filled set is
 * then passed back to the gateway to apply. The form closes on cancel, after a successful update,
 * or when the object type matches neither branch.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Document
{
    public class frmEditCorrGroupHeader : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtHeaderCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        #region Variable declaration
        /// <summary>
        /// Passed by ref into every gateway and manager object the form creates, and supplies the
        /// application name used as the message box title.
        /// </summary>
        private Shared.Tools oTools = null;
        public int iGroupId = -1;
        /// <summary>
        /// Holds the current caption. It fills the text box on load and is sent as
        /// EXT_GROUP_CAPTION, beside the edited text sent as NEW_GROUP_CAPTION.
        /// </summary>
        public string sHeaderCaption = string.Empty;
        /// <summary>
        /// The task or project key, written to TASK_ID or ORDER_ID depending on the object type.
        /// </summary>
        public int iObjectId = -1;
        /// <summary>
        /// Chooses the branch in btnOK_Click. With the default of -1, or any value other than
        /// WORK_BREAKDOWN_STRUCTURE or PROJECT, nothing is sent and the form just closes.
        /// </summary>
        public int iObjectType = -1;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The tools reference is stored before InitializeComponent, so it is ready when the Load
        /// handler runs.
        /// </summary>
        public frmEditCorrGroupHeader(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        #region Button click
        /// <summary>
        /// This button is also the form's CancelButton with DialogResult.Cancel, so Esc takes the
        /// same path.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds and submits the rename request. Each step returns early on a failed call, so the
        /// dialog stays open for another try.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Nucleus_GateWay.cProject oProject = new Nucleus_GateWay.cProject(ref oTools);
            Nucleus_GateWay.cWorkBreakdownStructure oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            DataSet oDSet = new DataSet();
            Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Unknown;
            DataRow oRow;
            string sError = string.Empty;
            try
            {
                if (iObjectType == (int)Shared.NucleusEnumerators.ObjectType.WORK_BREAKDOWN_STRUCTURE)
                {
                    oReturnCode = oWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ActionOftenUsed, ref oDSet, ref sError);

                    // A failed return code leaves without any message; only a null or empty
                    // DataSet produces a warning.
                    if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        return;
                    if (oDSet == null || oDSet.Tables.Count == 0)
                    {
                        MessageBox.Show("Failed to get schema for linking correspondence", oTools.ApplicationName
                            , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Both rows added here use PROCESS_ID 1.
                    oRow = oDSet.Tables["INPUT_MAIN"].NewRow();
                    oRow["PROCESS_ID"] = 1;
                    oRow["TASK_ID"] = iObjectId;
                    oDSet.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    oDSet.AcceptChanges();

                    // If the schema lacks this table, the request still goes out with only the
                    // INPUT_MAIN row.
                    if (oDSet.Tables.Contains("UPDATE_CORRESPONDENCE") == true)
                    {
                        oRow = null;
                        oRow = oDSet.Tables["UPDATE_CORRESPONDENCE"].NewRow();
                        oRow["PROCESS_ID"] = 1;
                        oRow["EXT_GROUP_CAPTION"] = sHeaderCaption;
                        // The text is trimmed, so "  Letters  " is sent as "Letters"; an empty
                        // caption is not rejected here.
                        oRow["NEW_GROUP_CAPTION"] = txtHeaderCaption.Text.Trim();
                        oDSet.Tables["UPDATE_CORRESPONDENCE"].Rows.Add(oRow);
                        oDSet.AcceptChanges();
                    }

                    oReturnCode = oWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.ActionOftenUsed, ref oDSet, ref sError);

                    if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        return;
                }
                else if (iObjectType == (int)Shared.NucleusEnumerators.ObjectType.PROJECT)
                {
                    // The project branch mirrors the task branch. It asks for the schema with only
                    // the UpdateCorrespondence option and keys the row by ORDER_ID rather than
                    // TASK_ID.
                    int[] arrOption = { (int)Shared.NucleusEnumerators.ProjectOption.UpdateCorrespondence };
                    oReturnCode = oProject.GetSchemaUpdateProject(ref oDSet, arrOption, ref sError);

                    if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        return;
                    if (oDSet == null || oDSet.Tables.Count == 0)
                    {
                        MessageBox.Show("Failed to get schema for linking correspondence", oTools.ApplicationName
                            , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    oRow = oDSet.Tables["INPUT_MAIN"].NewRow();
                    oRow["PROCESS_ID"] = 1;
                    oRow["ORDER_ID"] = iObjectId;
                    oDSet.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    oDSet.AcceptChanges();

                    if (oDSet.Tables.Contains("UPDATE_CORRESPONDENCE") == true)
                    {
                        oRow = null;
                        oRow = oDSet.Tables["UPDATE_CORRESPONDENCE"].NewRow();
                        oRow["PROCESS_ID"] = 1;
                        oRow["EXT_GROUP_CAPTION"] = sHeaderCaption;
                        oRow["NEW_GROUP_CAPTION"] = txtHeaderCaption.Text.Trim();
                        oDSet.Tables["UPDATE_CORRESPONDENCE"].Rows.Add(oRow);
                        oDSet.AcceptChanges();
                    }

                    oReturnCode = oProject.UpdateProject(ref oDSet, ref sError);

                    if (oReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                        return;
                }
                // Reached after either branch succeeds, or straight away when neither branch
                // applies.
                Close();
            }
            catch (Exception exc)
            {
                // Any exception, such as a missing INPUT_MAIN table or column, is shown as a
                // warning and the dialog stays open.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Form Load
        /// <summary>
        /// The caption is filled in before CWEIManager is initialised with this module and form
        /// name. Errors here are swallowed, so the form opens anyway.
        /// </summary>
        private void frmEditCorrGroupHeader_Load(object sender, System.EventArgs e)
        {
            try
            {
                txtHeaderCaption.Text = sHeaderCaption;
                Shared.CWEIManager oCWEIManager = new Shared.CWEIManager(ref oTools);
                object pparentform;
                pparentform = this;
                string sError = string.Empty;
                oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref pparentform, ref sError);
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditCorrGroupHeader));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtHeaderCaption = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtHeaderCaption);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtHeaderCaption
            // 
            resources.ApplyResources(this.txtHeaderCaption, "txtHeaderCaption");
            this.txtHeaderCaption.Name = "txtHeaderCaption";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmEditCorrGroupHeader
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditCorrGroupHeader";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmEditCorrGroupHeader_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
