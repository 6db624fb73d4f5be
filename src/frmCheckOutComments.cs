/*
 * Runs a modal check-out dialog for one document whose details come from row 0 of the first table
 * of a DataSet the caller supplies. The form reads that DataSet while loading and writes back to
 * it after a successful check-out. On Load it restores the hide-window option from a cache and
 * fills the revision fields from the document's revision series. It also picks a destination
 * folder by trying, in turn, the user's default path, a common check-out path, link and source
 * locations, and finally the local application-data folder, then shows the full destination in
 * txtCOP. Pressing OK checks that the destination's folder exists, builds a file-transport row,
 * runs the prerequisite check and starts the check-out through DocumentTools. The public revision
 * switches are read only during Load, so the caller sets them before showing the form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Shared;
using System.Text;
using System.Xml;
using Nucleus_GateWay;

namespace Document
{
	/// <summary>
	/// Collects the comment and destination path for checking out a document.
	/// </summary>
	public class frmCheckOutComments : System.Windows.Forms.Form
	{
		#region Windows controls
		
		private System.Windows.Forms.GroupBox groupBox1;
		internal System.Windows.Forms.TextBox txtFileName;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Label label3;
		internal System.Windows.Forms.Label label4;
		internal System.Windows.Forms.Label label5;
		internal System.Windows.Forms.TextBox txtDocNo;
		internal System.Windows.Forms.TextBox txtDocDesc;
		internal System.Windows.Forms.TextBox txtRevNo;
        internal System.Windows.Forms.TextBox txtVerNo;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSearchFile;
		private System.Windows.Forms.OpenFileDialog ofdCO;
		/// <summary>
		/// Read-only box holding the full destination path of the checked-out file. It is filled
		/// during Load and by the browse dialogs, and its text is sent as CLIENT_FILE_PATH.
		/// </summary>
		internal System.Windows.Forms.TextBox txtCOP;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnLinks;
		private System.Windows.Forms.Label lblInfo1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Helper passed in by the caller and used for queries, messages, localisation and error
		/// logging; most handlers use it without a null check.
		/// </summary>
		private Shared.Tools oTools;
		private System.Windows.Forms.FolderBrowserDialog fbdCO;
		/// <summary>
		/// Shown and ticked during Load only when the file-watcher service reports Running. Its
		/// state becomes TO_BE_WATCHED in the transport row and is written to the XML cache when
		/// the form closes ticked.
		/// </summary>
		private System.Windows.Forms.CheckBox cbWatchFolder;
		public System.Data.DataSet oDsWatchFolder;
		/// <summary>
		/// Set from the cached hide-window option during Load and copied into the static
		/// DocumentTools.iChkOutWindowHide flag when OK is pressed.
		/// </summary>
		private CheckBox chkCoWindowHide;
        /// <summary>
        /// Either bound to a copy of the revision-series table (display EXTERNAL_REV_NO, value
        /// INTERNAL_REV_NO) or filled with one unbound item; CheckoutFile reads it differently in
        /// the two cases.
        /// </summary>
        private ComboBox cboUserRevNo;
        internal Label label9;
		#endregion

        /// <summary>
        /// Caller's document DataSet; row 0 of table 0 supplies the document fields read here. This
        /// same object is modified, REV_NO_VALUE during Load and the check-out columns after
        /// success, so the caller sees those changes.
        /// </summary>
        public DataSet coDs;
        private System.ComponentModel.Container components = null;
        private int iDocID=0;
        public int DocumentID
        {
            get { return iDocID; }
            set { iDocID = value; }
        }
        
        /// <summary>
        /// File-composition code read from FILE_COMPOSITION in ShowDocumentDetails; it stays 0 when
        /// that column is missing. It chooses which dialog searchFile opens and how the destination
        /// path is composed, and it is sent as FILE_COMPOSITION.
        /// </summary>
        private int iDocObjType=0;
        // Stores full name to copy the file. Returned to the calling application.
        private string sCoutPath = string.Empty;
        /// <summary>
        /// Each of these three switches acts only when it equals 1, and each is read once during
        /// Load. iIncrIntRev advances the displayed revision to the next one in the series,
        /// iIncrUserRev preselects the next user revision, and iAllowUserRevOverride enables the
        /// user-revision combo.
        /// </summary>
        public int iIncrIntRev = -1;
        public int iIncrUserRev = -1;
        public int iAllowUserRevOverride = -1;

        /// <summary>
        /// Only stores its arguments; nothing is read until Load. The document ID is kept apart
        /// from coDs and is used in the ID-based queries and in the transport row.
        /// </summary>
        public frmCheckOutComments(ref Tools roTools, ref DataSet roDs, int viDocID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
            iDocID = viDocID;
            coDs = roDs;
		}

		#region Windows Designer Generated Code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckOutComments));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboUserRevNo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtVerNo = new System.Windows.Forms.TextBox();
            this.txtRevNo = new System.Windows.Forms.TextBox();
            this.txtDocDesc = new System.Windows.Forms.TextBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnSearchFile = new System.Windows.Forms.Button();
            this.txtCOP = new System.Windows.Forms.TextBox();
            this.ofdCO = new System.Windows.Forms.OpenFileDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.fbdCO = new System.Windows.Forms.FolderBrowserDialog();
            this.btnLinks = new System.Windows.Forms.Button();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbWatchFolder = new System.Windows.Forms.CheckBox();
            this.chkCoWindowHide = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboUserRevNo);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txtVerNo);
            this.groupBox1.Controls.Add(this.txtRevNo);
            this.groupBox1.Controls.Add(this.txtDocDesc);
            this.groupBox1.Controls.Add(this.txtDocNo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtFileName);
            this.groupBox1.Controls.Add(this.Label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cboUserRevNo
            // 
            this.cboUserRevNo.DropDownWidth = 106;
            this.cboUserRevNo.FormattingEnabled = true;
            resources.ApplyResources(this.cboUserRevNo, "cboUserRevNo");
            this.cboUserRevNo.Name = "cboUserRevNo";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtVerNo
            // 
            resources.ApplyResources(this.txtVerNo, "txtVerNo");
            this.txtVerNo.Name = "txtVerNo";
            this.txtVerNo.ReadOnly = true;
            this.txtVerNo.TabStop = false;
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.TabStop = false;
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSearchFile
            // 
            resources.ApplyResources(this.btnSearchFile, "btnSearchFile");
            this.btnSearchFile.Name = "btnSearchFile";
            this.btnSearchFile.Click += new System.EventHandler(this.btnSearchFile_Click);
            // 
            // txtCOP
            // 
            resources.ApplyResources(this.txtCOP, "txtCOP");
            this.txtCOP.Name = "txtCOP";
            this.txtCOP.ReadOnly = true;
            this.txtCOP.TabStop = false;
            // 
            // ofdCO
            // 
            this.ofdCO.RestoreDirectory = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtComments
            // 
            resources.ApplyResources(this.txtComments, "txtComments");
            this.txtComments.Name = "txtComments";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // fbdCO
            // 
            resources.ApplyResources(this.fbdCO, "fbdCO");
            // 
            // btnLinks
            // 
            resources.ApplyResources(this.btnLinks, "btnLinks");
            this.btnLinks.Name = "btnLinks";
            this.btnLinks.Click += new System.EventHandler(this.btnLinks_Click);
            // 
            // lblInfo1
            // 
            resources.ApplyResources(this.lblInfo1, "lblInfo1");
            this.lblInfo1.Name = "lblInfo1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lblInfo1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.label6);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtComments);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // cbWatchFolder
            // 
            resources.ApplyResources(this.cbWatchFolder, "cbWatchFolder");
            this.cbWatchFolder.Name = "cbWatchFolder";
            this.cbWatchFolder.UseVisualStyleBackColor = true;
            // 
            // chkCoWindowHide
            // 
            resources.ApplyResources(this.chkCoWindowHide, "chkCoWindowHide");
            this.chkCoWindowHide.Name = "chkCoWindowHide";
            this.chkCoWindowHide.UseVisualStyleBackColor = true;
            // 
            // frmCheckOutComments
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkCoWindowHide);
            this.Controls.Add(this.cbWatchFolder);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnLinks);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnSearchFile);
            this.Controls.Add(this.txtCOP);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCheckOutComments";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCheckOutComments_FormClosing);
            this.Load += new System.EventHandler(this.frmSearchCheckOutComments_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Also reached by Esc, because CancelButton points to this button. Setting DialogResult on
		/// a modally shown form closes it, which runs FormClosing and its watch-folder caching.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Last guard around the OK action; CheckoutFile_Main already catches, shows and logs most
		/// errors itself.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
                CheckoutFile_Main();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public void CheckoutFile_Main()
		{
			try
			{
				Utilities.DocumentTools oDocs = new Utilities.DocumentTools();
                // The hide-window choice travels through a static field on DocumentTools rather
                // than in the transport row, so it has to be set before CheckoutFile starts the
                // check-out.
                if (chkCoWindowHide.Checked == true)
                {
                    Utilities.DocumentTools.iChkOutWindowHide = 1;
                }
                else
                {
                    Utilities.DocumentTools.iChkOutWindowHide = 0;
                }
                // The destination's folder must exist before check-out. When it does not, the
                // browse dialog opens instead and the method returns, so the user presses OK again
                // after choosing. Example: if Load found no path, txtCOP is empty, the folder test
                // fails and searchFile runs.
                if (Directory.Exists(Path.GetDirectoryName(txtCOP.Text.Trim())) == false)
				{
					searchFile();
					return;
				}

				CheckoutFile();
				// CheckoutFile shows its own failures and returns normally. It sets the OK result
				// itself only after a successful checkout.
			}
			catch(Exception ex)
			{
                // The error is shown first and logged afterwards; a failure while logging is
                // swallowed so it cannot replace the original message.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckoutFile_Main", this.Name, "Document");
                }
                catch
                {
                }
            }
		}
		
		
		/// <summary>
		/// Runs on every close, including Cancel and the Close after a successful check-out. Only a
		/// ticked box is cached, so the file always holds True when written from here; an unticked
		/// box leaves any earlier file as it was.
		/// </summary>
		private void frmCheckOutComments_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (cbWatchFolder.Checked == true)
				CacheWatchThisFolderValue();
			this.Hide();
		}
		/// <summary>
		/// Writes an XML document with a WATCH_THIS_FOLDER root and a CHECKED_VALUE child holding
		/// the Boolean text to the startup folder, replacing any earlier file. A write failure is
		/// only logged.
		/// </summary>
		private void CacheWatchThisFolderValue()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("WATCH_THIS_FOLDER");
				//Appending the root node in created XML file
				doc.AppendChild(root);
				XmlNode node = null;
				node = doc.CreateNode(XmlNodeType.Element, "CHECKED_VALUE", "");
				node.InnerText = cbWatchFolder.Checked.ToString();
				doc.DocumentElement.AppendChild(node);
				doc.Save(System.Windows.Forms.Application.StartupPath + "\\WatchThisFolderValue.XML");
			}
			catch (Exception ex)
			{
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CacheWatchThisFolderValue", this.Name, "Document");
                }
                catch
                {
                }
            }
		}

		/// <summary>
		/// Load handler; the work is done in CheckOutComments_Load_Main, which ends by copying the
		/// computed destination into sCoutPath.
		/// </summary>
		private void frmSearchCheckOutComments_Load(object sender, System.EventArgs e)
		{
			try
			{
				CheckOutComments_Load_Main(ref sCoutPath);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmSearchCheckOutComments_Load", this.Name, "Document");
                }
                catch
                {
                }
            }
		}

		/// <summary>
		/// Restores the hide-window option and enables the user-revision combo from
		/// iAllowUserRevOverride. It then applies visual style and localisation, fills the document
		/// and path fields through ShowDocumentDetails, applies UI customisation and reveals the
		/// watch box if the watcher service is running. An exception at any step skips the steps
		/// after it and ends in a message and a log entry.
		/// </summary>
		public void CheckOutComments_Load_Main(ref string sCoutPath_Main)
		{
			try
			{
				DataSet oDS_CPC_ReadOnly = new DataSet();
                string sErrorDescription_CPC_ReadOnly = string.Empty;
                // Cleared first, so the box stays unticked when the cache lookup fails, returns no
                // rows or holds anything but the value 1.
                chkCoWindowHide.Checked = false;

                cUtilities oUtilities = new cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus oReturnCode_GetCache = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
                int iOption = -1;
                string AttribValue_IsChkOutFileExec = string.Empty;
                int iChkOutWindowHide = -1;
                ///This is used to get value from Cache to check if files are checked out with Hide Window option
                ///If Set to 1 and checked out then the file is checked out with the Hidden Window option
                iOption = (int)Shared.NucleusEnumerators.Utilities.Cache.CACHE_CHECK_OUT_WINDOW_HIDE;
                // Only a Success return with at least one row is read, and only CACHE_VALUE of row
                // 0 is used.
                oReturnCode_GetCache = oUtilities.GetCacheDetails(ref oDS_CPC_ReadOnly, iOption, 0, string.Empty, ref sErrorDescription_CPC_ReadOnly);
                if (oReturnCode_GetCache == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (oDS_CPC_ReadOnly != null && oDS_CPC_ReadOnly.Tables.Count > 0
                        && oDS_CPC_ReadOnly.Tables[0].Rows.Count > 0)
                    {
                        AttribValue_IsChkOutFileExec = oDS_CPC_ReadOnly.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        // The cached text is parsed as a Yes_No name or number and converted to
                        // its integer. Text that fits neither makes Enum.Parse throw, and the
                        // outer catch then skips the rest of the load, ShowDocumentDetails
                        // included.
                        iChkOutWindowHide = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.Yes_No), AttribValue_IsChkOutFileExec);
                    }
                    if (iChkOutWindowHide == 1)
                    {
                        chkCoWindowHide.Checked = true;
                    }
                }

                // Only exactly 1 enables the combo; with the default -1 it is disabled, but its
                // current value is still sent on OK.
                if (iAllowUserRevOverride == 1)
                    cboUserRevNo.Enabled = true;
                else
                    cboUserRevNo.Enabled = false;

                WidowsXP.XPVisualize(this);

				oTools.Localize(this, Enumerators.FormID.FormDocCheckOutComments);
				// Must come before txtCOP is copied out at the end of this method, because this
				// call is what fills txtCOP.
				ShowDocumentDetails();
				Localise();
				// Hidden by default. If the named service is not installed, reading Status throws;
				// that exception is logged below, the box stays hidden and the load goes on.
				cbWatchFolder.Visible = false;
				System.ServiceProcess.ServiceController sController = new System.ServiceProcess.ServiceController("Wrench File Watcher");
				if (sController != null)
				{
					try
					{
						if (sController.Status == System.ServiceProcess.ServiceControllerStatus.Running)
						{
							cbWatchFolder.Visible = true;
							cbWatchFolder.Checked = true;
						}
					}
					catch (Exception ex)
					{
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "frmSearchCheckOutComments_Load", this.Name, "Document");
                        }
                        catch
                        {
                        }
                    }
				}
				// The return code of Initialise is tested, but nothing is done when it is not 1,
				// so the form loads either way.
				CWEIManager oWEIManager = new CWEIManager(ref oTools);
				object oForm = this;
				string sErrorDesc = string.Empty;
				if (oWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sErrorDesc) != 1)
				{
				}
				// By this point txtCOP holds the full destination path set by ShowDocumentDetails,
				// or stays empty if no path was found.
				sCoutPath_Main = txtCOP.Text;
            }
            catch(Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckOutComments_Load_Main", this.Name, "Document");
                }
                catch
                {
                }
            }
		}

		#region GetWatchThisFolderValueFromCache
		/// <summary>
		/// Reads back the flag written by CacheWatchThisFolderValue. When the file is missing,
		/// bCheckedValue keeps the caller's value; text other than True or False makes
		/// Boolean.TryParse set it to false. When no CHECKED_VALUE element exists, Item(0) is null,
		/// and the exception from reading it is logged with the value unchanged.
		/// </summary>
		private void GetWatchThisFolderValueFromCache(ref Boolean bCheckedValue)
		{
			string _sCachePath = System.Windows.Forms.Application.StartupPath + "\\WatchThisFolderValue.XML";
			try
			{
				if (File.Exists(_sCachePath))
				{

					XmlDocument doc = new XmlDocument();
					doc.Load(_sCachePath);
					XmlNodeList oNodeList = doc.GetElementsByTagName("CHECKED_VALUE");
					if (oNodeList != null)
					{
						XmlNode oNode = oNodeList.Item(0);
						Boolean.TryParse(oNode.InnerText, out bCheckedValue);
					}
				}

			}
			catch (System.Exception ex)
			{
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CacheWatchThisFolderValue", this.Name, "Document");
                }
                catch
                {
                }
            }
		}
		#endregion

		#region Localise
		/// <summary>
		/// Applies UI customisation from CGuiApi, keyed by this assembly's name. A return other
		/// than 1, or any exception, is ignored, and the form keeps the localisation already
		/// applied by oTools.Localize.
		/// </summary>
		private void Localise()
		{
			CGuiApi oGui = new CGuiApi();
			string sError = string.Empty;
			Form frmNewDocument = null;
			try
			{
				frmNewDocument = this;
				if(oGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frmNewDocument, ref sError) != 1)
				{
					return;
				}
				
			}
			catch
			{
			}
			finally
			{
				oGui = null;
				frmNewDocument = null;
			}
		}
		#endregion

		private void btnSearchFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				searchFile();
			}
			catch
			{}
		}
		
		/// <summary>
		/// Lets the user change the destination. The current file name and extension are taken from
		/// txtCOP before any dialog opens, so they survive a folder-only choice. Compositions other
		/// than the four handled below leave txtCOP unchanged, and any exception is swallowed.
		/// </summary>
		private void searchFile()
		{
			try
			{
				string sExtension = Path.GetExtension(txtCOP.Text);
				string sFileName = Path.GetFileName(txtCOP.Text);
				// Folder mode: the chosen folder replaces the directory part and the old file name
				// is kept. Example: txtCOP "C:\out\Pkg" and folder "D:\work" give "D:\work\Pkg".
				// Cancel leaves txtCOP as it was.
				if(iDocObjType == (int)Enumerators.DocFileComposition.FilesFromExplorer)
				{
					FolderBrowserDialog FileDialog = new FolderBrowserDialog();
					if(FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) 
					{        
						return;
					}
					else
					{
						txtCOP.Text = FileDialog.SelectedPath;
						txtCOP.Text = txtCOP.Text + "\\" + sFileName;
					}
				}
				else if((iDocObjType == (int)Enumerators.DocFileComposition.None) || (iDocObjType == (int)Enumerators.DocFileComposition.RxFFile) || (iDocObjType == (int)Enumerators.DocFileComposition.AnnotationFile))
				{
					
					// Save-as mode with existence, path and overwrite checks turned off, so any
					// name can be entered; the dialog only returns a path and does not create the
					// file.
					SaveFileDialog FileDialog = new SaveFileDialog();
					FileDialog.RestoreDirectory = true;
					
					DocumentTools oDocTools = new DocumentTools(ref oTools);
					// The suggested name comes from the document's configured naming structure.
					// When that yields an empty string, the original file name is used, with _WIP
					// added when publishing is on and the document is unpublished. Example:
					// ORIGINAL_F_NAME "Plan.dwg", DocumentPublishing 1 and IS_PUBLISHED 0 give
					// "Plan_WIP.dwg"; with IS_PUBLISHED 1 or publishing off it stays "Plan.dwg".
					FileDialog.FileName = oDocTools.getFileNameStructure(coDs.Tables[0].Select("IDOC_ID =" + coDs.Tables[0].Rows[0]["IDOC_ID"].ToString()),-2);
					if(FileDialog.FileName == string.Empty)
					{
						FileDialog.FileName = Path.GetFileNameWithoutExtension(coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()) + ((oTools.DocumentPublishing==1) ? ((Convert.ToInt32(coDs.Tables[0].Rows[0]["IS_PUBLISHED"].ToString()) == 1) ? "" : "_WIP") : "") + Path.GetExtension(coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
					}
					FileDialog.FileName = oTools.RemoveIllegalCharacters_In_FileNames(FileDialog.FileName);
					FileDialog.CheckFileExists = false;
					FileDialog.CheckPathExists = false;
					FileDialog.OverwritePrompt = false;

					// Cancel keeps the previous destination, but the extension fix-up, focus
					// change and label hiding below still run.
					if(FileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel) 
					{
						txtCOP.Text = FileDialog.FileName;
					}
					// A name typed without an extension gets the previous one back. Example:
					// previous "C:\out\Plan.dwg" and typed "D:\x\Plan2" give "D:\x\Plan2.dwg".
					if(Path.GetExtension(txtCOP.Text).Equals(string.Empty))
						txtCOP.Text = txtCOP.Text.ToString() + sExtension; 

					btnOk.Focus();
					// Hides the missing-folder warning that Load may have shown, whether or not a
					// new path was chosen.
					lblInfo1.Visible = false;
				}
			}
			catch{}
		}

		/// <summary>
		/// Shows link details for this document at the internal revision that ShowDocumentDetails
		/// stored in txtRevNo.Tag. A return below 1 is turned into an exception carrying the error
		/// text, so it is shown and logged. If Load stopped before setting the Tag, the null Tag
		/// also ends in the message box.
		/// </summary>
		private void btnLinks_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErrorDescription=string.Empty;

				DocumentTools oDocTools = new DocumentTools(ref oTools);
				if(oDocTools.ShowLinkingDetails(iDocID, Convert.ToInt32(txtRevNo.Tag.ToString().Trim()), ref sErrorDescription) < 1)
					throw new Exception(sErrorDescription);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnLinks_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Any exception during disposal is swallowed, so disposing the form does not throw
			// from here.
			try
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			catch
			{
			}
		}

		/// <summary>
		/// If the document's user revision is already the last internal revision of its series,
		/// disables OK and shows a message. The check is skipped when the document level has
		/// INC_REV_NO_ON_REPLACE equal to 0; when that row or value is missing, the flag stays -1
		/// and the check runs. Returns empty text on success or skip, otherwise the query or
		/// exception message.
		/// </summary>
		private string ValidateCheckoutSettings(DataSet oDs)
		{
			int iGenoKey = -1;
			int iIsProtectedDoc = -1;
			int iIsRevSeriesActive = -1;
			string sError = string.Empty;
			string[] sSQLS = null;
			DataSet oRevSeriesDS = null;
			DataSet oIsProtectedDS = null;
            DocumentTools oDocTools = null;

            try
			{
				// The guard tests oDs but GENO_KEY is read from coDs; ShowDocumentDetails passes
				// coDs, so both refer to the same data.
				if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
				{
					int.TryParse(coDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
					sSQLS = new string[1];
					// A GENO_KEY that does not parse leaves -1, which matches no document-level
					// row; the flag then stays -1 and the revision check still runs.
					sSQLS[0] = "*, SELECT ISNULL(INC_REV_NO_ON_REPLACE,0) AS INC_REV_NO_ON_REPLACE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey;
					if (oTools.GetData(oTools.Native, sSQLS, ref oIsProtectedDS, ref sError) < 1)
						throw new Exception(sError);
					if (oIsProtectedDS != null && oIsProtectedDS.Tables.Count > 0 && oIsProtectedDS.Tables[0].Rows.Count > 0 && oIsProtectedDS.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != DBNull.Value)
					{
						int.TryParse(oIsProtectedDS.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iIsProtectedDoc);
					}
					//Assigning error message back to the variable so that  error message is not shown if doc is not protected
					if(iIsProtectedDoc == 0)
					{
						sError = string.Empty;
						return sError;
					}
					if (oDs.Tables[0].Columns.Contains("REV_SERIES_ID"))
					{
                        oDocTools = new DocumentTools(ref oTools);
                        int.TryParse(oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iIsRevSeriesActive);                       
                        oDocTools.GetRevisionSeriesDetailsForDocument(iIsRevSeriesActive, ref oRevSeriesDS, ref sError);

						if (oRevSeriesDS != null && oRevSeriesDS.Tables.Count > 0 && oRevSeriesDS.Tables[0].Rows.Count > 0)
						{
							int iCurrentIntRevNo = 0;
							int iUserRevNo = -1;

							// MAX over INTERNAL_REV_NO gives the last revision in the series; the
							// row-count guard above ensures the table is not empty.
							int.TryParse(oRevSeriesDS.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iCurrentIntRevNo);
							if (oDs.Tables[0].Columns.Contains("USER_REV_NO"))
							{
								DataRow[] drUserRev = oRevSeriesDS.Tables[0].Select("EXTERNAL_REV_NO = '" + oDs.Tables[0].Rows[0]["USER_REV_NO"].ToString() + "'");

								if (drUserRev != null && drUserRev.Length > 0)
								{
									int.TryParse(drUserRev[0]["INTERNAL_REV_NO"].ToString(), out iUserRevNo);
								}

								// Example: with internal numbers 0 to 3 and USER_REV_NO matching
								// internal 3, 4 > 3, so there is no next revision and OK is
								// disabled. When USER_REV_NO matches no row, iUserRevNo stays -1,
								// and 0 > max fails for any non-negative maximum, so nothing is
								// blocked.
								if (iUserRevNo + 1 > iCurrentIntRevNo)
								{
								    btnOk.Enabled = false;
								    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9417"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				sError = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckoutFile", this.Name, "Document");
                }
                catch
                {
                }
            }
			return sError;
		}

		/// <summary>
		/// Fills the read-only display fields from coDs and works out the destination path. Order
		/// matters: REV_NO_VALUE may be replaced in coDs before txtRevNo reads it, and txtRevNo.Tag
		/// is set before the link-location query uses it. iDocObjType is likewise read before the
		/// final path is composed. An OrderId of -1 means the document's own ORDER_ID is used, and
		/// any exception ends the method silently with the fields filled up to that point.
		/// </summary>
		private void ShowDocumentDetails(int OrderId=-1)
		{
			int iDocReturn=-1;
			int iReturn=-1;
			string sError="";
            string sCoPath = string.Empty;
            string sFilePath = string.Empty;
			string sFileName = string.Empty;
			string[] sAdusetSQLArray=new string[3];
			DataSet oTempDSDefCOPath=new DataSet(); 
			DataSet oTempGenoKey=new DataSet(); 

			oTools.Msg("Reading document details...");
			Cursor.Current = Cursors.WaitCursor;
             DocumentTools oDocTools = new DocumentTools(ref oTools);

             bool bIsLinkingEnabled = false;

             string sCommonCoPath = string.Empty;
             int iGenoKey = 0;
             int iOrderId = 0;

             
             bool bIsAllowCheckoutFromCommonPath = false;
             bool bIsAllowCheckoutToCommonPath = false;
			
            Utilities.DocumentTools oUtilities = new Utilities.DocumentTools(ref oTools);
            StringBuilder sbGetPath = new StringBuilder();

            int iCachedValue = -1;
            
            DataSet oRevSeriesDS = null;
            int iUserRevSeriesID = -1;
            string sRevisionSeriesError = string.Empty;

            try
			{
                // Called for its side effects, disabling OK and showing a message; its returned
                // error text is not used.
                ValidateCheckoutSettings(coDs);
                Int32 iUserRevNoStatus=-1;
                // USER_REV_NO_STATUS stays -1 when the column is missing, null or empty. With 1, a
                // single fixed user revision is shown; with any other value the combo is bound to
                // the series, and 0 also makes the lookup match REV_NO_VALUE instead of
                // USER_REV_NO_VALUE.
                if (coDs.Tables[0].Columns.Contains("USER_REV_NO_STATUS") && coDs.Tables[0].Rows[0]["USER_REV_NO_STATUS"] != DBNull.Value && coDs.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString().Length>0)
                Int32.TryParse(coDs.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString(),out iUserRevNoStatus);
                if (coDs.Tables[0].Columns.Contains("USER_REV_SERIES_ID") && !iUserRevNoStatus.Equals(1) )
                {
                    // Falls back to REV_SERIES_ID when USER_REV_SERIES_ID is null, non-numeric,
                    // zero or negative.
                    int.TryParse(coDs.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iUserRevSeriesID);
                    if(!(iUserRevSeriesID > 0))
                    int.TryParse(coDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iUserRevSeriesID);
                    oDocTools = new DocumentTools(ref oTools);
                    oDocTools.GetRevisionSeriesDetailsForDocument(iUserRevSeriesID, ref oRevSeriesDS, ref sRevisionSeriesError);

                    if (oRevSeriesDS != null && oRevSeriesDS.Tables.Count > 0 && oRevSeriesDS.Tables[0].Rows.Count > 0)
                    {
                        int iCurrentUserRevNo = 0;
                        int iUserRevNo = -1;

                        // The series maximum is the limit for the same next-revision test used in
                        // ValidateCheckoutSettings; a document at the last user revision gets OK
                        // disabled.
                        int.TryParse(oRevSeriesDS.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iCurrentUserRevNo);
                        if (coDs.Tables[0].Columns.Contains("USER_REV_NO_VALUE"))
                        {
                            DataRow[] drUserRev = null;
                            if(iUserRevNoStatus !=0)
                             drUserRev = oRevSeriesDS.Tables[0].Select("EXTERNAL_REV_NO = '" + coDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() + "'");
                            else
                             drUserRev = oRevSeriesDS.Tables[0].Select("EXTERNAL_REV_NO = '" + coDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "'");                                
                            if (drUserRev != null && drUserRev.Length > 0)
                            {
                                int.TryParse(drUserRev[0]["INTERNAL_REV_NO"].ToString(), out iUserRevNo);
                            }

                            if (iUserRevNo + 1 > iCurrentUserRevNo)
                            {
                                btnOk.Enabled = false;
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9417"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            cboUserRevNo.SelectedValue = iUserRevNo;
                            System.Data.DataTable dtUserSeries = new DataTable();
                            dtUserSeries = oRevSeriesDS.Tables[0].Copy();
                            // Binding a copy keeps the combo's rows apart from oRevSeriesDS, which
                            // is passed by reference again to the series lookup for the internal
                            // revision below.
                            cboUserRevNo.DataSource = dtUserSeries.DefaultView;
                            cboUserRevNo.DisplayMember = "EXTERNAL_REV_NO";
                            cboUserRevNo.ValueMember = "INTERNAL_REV_NO";
                            // The row whose internal revision number matches is looked up in the
                            // copied series table. The next revision is that number plus
                            // one.
                            if (iIncrUserRev == 1)
                                drUserRev = dtUserSeries.Select("INTERNAL_REV_NO = '" + (iUserRevNo + 1).ToString() + "'");
                            else
                                drUserRev = dtUserSeries.Select("INTERNAL_REV_NO = '" + iUserRevNo.ToString() + "'");
                            // SelectedIndex is the row's position in the copied table, which
                            // matches the DataView order because no sort or filter is set.
                            // Example: iUserRevNo 2 with iIncrUserRev 1 selects the row whose
                            // INTERNAL_REV_NO is 3. When no such row exists, as at the end of the
                            // series, the index is -1 and nothing is selected.
                            cboUserRevNo.SelectedIndex = (drUserRev != null && drUserRev.Length > 0) ? dtUserSeries.Rows.IndexOf(drUserRev[0]) : -1;
                        }
                    }

                }
                else if(iUserRevNoStatus.Equals(1))
                {
                    // Fixed-value mode: one unbound item with no DataSource, so SelectedValue
                    // stays null and CheckoutFile takes the combo text instead.
                    cboUserRevNo.Items.Clear();
                    cboUserRevNo.Items.Add(coDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"]);
                    cboUserRevNo.SelectedIndex = 0;
                }
                bIsLinkingEnabled = oDocTools.IsLinkingEnabled(Path.GetExtension(coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), OrderId);

                txtDocNo.Text = coDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                txtDocDesc.Text = coDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                // The current REV_NO_VALUE is mapped to its internal number and tested against the
                // series maximum. The external label of the next internal number is then written
                // back into coDs, so both txtRevNo and the caller see the next revision. Example:
                // series A=0, B=1, C=2 with "A" gives next 1 and stores "B"; with "C", 3 > 2
                // disables OK, no row has 3, and "C" is kept.
                if (iIncrIntRev == 1)
                {
                    if (coDs.Tables[0].Columns.Contains("REV_SERIES_ID"))
                    {
                        int.TryParse(coDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iUserRevSeriesID);
                        oDocTools = new DocumentTools(ref oTools);
                        oDocTools.GetRevisionSeriesDetailsForDocument(iUserRevSeriesID, ref oRevSeriesDS, ref sRevisionSeriesError);

                        if (oRevSeriesDS != null && oRevSeriesDS.Tables.Count > 0 && oRevSeriesDS.Tables[0].Rows.Count > 0)
                        {
                            int iCurrentUserRevNo = 0;
                            int iUserRevNo = -1;
                            int iNextUserRevNo = -1;
                            string sNextUserRevNo = string.Empty;

                            int.TryParse(oRevSeriesDS.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iCurrentUserRevNo);
                            if (coDs.Tables[0].Columns.Contains("REV_NO_VALUE"))
                            {
                                DataRow[] drUserRev = oRevSeriesDS.Tables[0].Select("EXTERNAL_REV_NO = '" + coDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() + "'");

                                if (drUserRev != null && drUserRev.Length > 0)
                                {
                                    int.TryParse(drUserRev[0]["INTERNAL_REV_NO"].ToString(), out iUserRevNo);
                                }

                                if (iUserRevNo + 1 > iCurrentUserRevNo)
                                {
                                    btnOk.Enabled = false;
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6789"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                drUserRev = oRevSeriesDS.Tables[0].Select("INTERNAL_REV_NO = '" + (iUserRevNo + 1).ToString() + "'");
                                if (drUserRev != null && drUserRev.Length > 0)
                                {
                                    sNextUserRevNo = drUserRev[0]["EXTERNAL_REV_NO"].ToString();
                                }
                                if (sNextUserRevNo.Length > 0)
                                    coDs.Tables[0].Rows[0]["REV_NO_VALUE"] = sNextUserRevNo;
                            }

                        }

                    }

                }
                txtRevNo.Text = coDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                // The internal revision number is kept in the Tag; btnLinks_Click and the
                // link-location query below read it from there.
                txtRevNo.Tag = coDs.Tables[0].Rows[0]["INT_REV_NO"].ToString();
				txtVerNo.Text = coDs.Tables[0].Rows[0]["VERSION_NO"].ToString();               

                
				// checkout filename                
                oDocTools = new DocumentTools(ref oTools);
                // Same naming rule as in searchFile; here the result is the displayed file name
                // and the name appended to the chosen folder.
                sFileName = oDocTools.getFileNameStructure(coDs.Tables[0].Select("IDOC_ID =" + coDs.Tables[0].Rows[0]["IDOC_ID"].ToString()),-2);
                if (sFileName == string.Empty)
                {
                    sFileName = Path.GetFileNameWithoutExtension(coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()) + ((oTools.DocumentPublishing==1) ? ((Convert.ToInt32(coDs.Tables[0].Rows[0]["IS_PUBLISHED"].ToString()) == 1) ? "" : "_WIP") : "") + Path.GetExtension(coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                }
                sFileName = oTools.RemoveIllegalCharacters_In_FileNames(sFileName);
                txtFileName.Text = sFileName;

				if(coDs != null && coDs.Tables.Count > 0 && coDs.Tables[0].Rows.Count >0)
				{
                     // Stays 0 when the column is absent or its value is not a number, which then
                     // decides the path composition at the end.
                     if (coDs.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                     {
                         int.TryParse(coDs.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iDocObjType);
                     }
				}
                if (coDs != null && coDs.Tables.Count > 0 && coDs.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(coDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                    int.TryParse(coDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    // A caller-supplied order ID wins; otherwise the document's ORDER_ID, or 0
                    // when it does not parse, is used for the linking and common-path lookups.
                    if (OrderId == -1)
                        OrderId = iOrderId;
                }
            

                // One batch of three queries: the user's default check-out path, the associated
                // application for the file type (per order when the order exists, otherwise
                // global), and a row count from DOC_INFO_LINKS for this document. The results
                // arrive as tables 0, 1 and 2 of oTempDSDefCOPath.
                sAdusetSQLArray[0] = "*, Select DEFAULT_CHECK_OUT_PATH, COMMON_XREF_LOCATION From USER_MSTR Where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                sbGetPath.Append(" *,IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId.ToString() + "') ");
                sbGetPath.Append(" BEGIN ");
                sbGetPath.Append(" SELECT ");
                sbGetPath.Append(" DLT.ASSOCIATED_APPLICATION,  ");
                sbGetPath.Append(" FI.FILE_TYPE ");
                sbGetPath.Append(" FROM  ");
                sbGetPath.Append(" DOC_INFO DI  ");
                sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID   ");
                sbGetPath.Append(" INNER JOIN DOC_LINK_TYPES DLT ON FI.FILE_TYPE = DLT.EXTENSION  ");
                sbGetPath.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                sbGetPath.Append(" WHERE ODLT.ORDER_ID =  N'" + OrderId.ToString() + "' AND ODLT.ALLOW_LINKING = 1 AND DI.IDOC_ID =  " + iDocID.ToString());
                sbGetPath.Append(" END ");
                sbGetPath.Append(" ELSE ");
                sbGetPath.Append(" BEGIN ");
                sbGetPath.Append(" SELECT  ");
                sbGetPath.Append(" DOC_LINK_TYPES.ASSOCIATED_APPLICATION, ");
                sbGetPath.Append(" FI.FILE_TYPE ");
                sbGetPath.Append(" FROM  ");
                sbGetPath.Append(" DOC_INFO DI  ");
                sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID   ");
                sbGetPath.Append(" INNER JOIN DOC_LINK_TYPES ON FI.FILE_TYPE = DOC_LINK_TYPES.EXTENSION  ");
                sbGetPath.Append(" WHERE DOC_LINK_TYPES.ALLOW_LINKING = 1 AND	DI.IDOC_ID = " + iDocID.ToString());
                sbGetPath.Append(" END ");
                sAdusetSQLArray[1] = sbGetPath.ToString();
                sAdusetSQLArray[2] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO_LINKS WHERE X_IDOC_ID = " + iDocID.ToString();

                iDocReturn = oTools.GetData(oTools.Native, sAdusetSQLArray, ref oTempDSDefCOPath, ref sError);

				// If the batch fails or the user row is missing, no path is computed and txtCOP
				// stays empty, so OK opens the browse dialog first.
				if(iDocReturn == 1)
				{
					if(oTempDSDefCOPath != null)
					{
						if(oTempDSDefCOPath.Tables.Count > 0)
						{
							if(oTempDSDefCOPath.Tables[0].Rows.Count > 0)
							{
                                // The user's default check-out path wins when it is set and
                                // exists; otherwise the common check-out path for this document
                                // level and order is tried.
                                if ((oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"]) != System.DBNull.Value && (oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString().Trim().Length != 0) && (System.IO.Directory.Exists(oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString())))
                                {
                                    sCoPath = oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString();
                                }
                                else
                                {
                                    iReturn = oUtilities.ValidateCommonCheckoutPath(iGenoKey, iOrderId, ref bIsAllowCheckoutFromCommonPath, ref bIsAllowCheckoutToCommonPath, ref sCommonCoPath, ref sError, -1, -1, "");

                                    // A -1 return with error text shows the text and ends the
                                    // method; -1 with no text is ignored and the search continues.
                                    if (iReturn == -1)
                                    {
                                        if (sError.Length > 0)
                                        {
                                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                    }

                                    // A usable common path sets the full destination here. When
                                    // check-out from the common path is not allowed, browsing is
                                    // disabled, so the user cannot choose another folder.
                                    if (iReturn == 1)
                                    {
                                        if (sCommonCoPath.Length > 0)
                                        {
                                            if (System.IO.Directory.Exists(sCommonCoPath))
                                            {
                                                sFileName = oTools.RemoveIllegalCharacters_In_FileNames(sFileName);
                                                txtCOP.Text = sCommonCoPath + @"\" + sFileName;
                                                sCoPath = sCommonCoPath + @"\";

                                                if (bIsAllowCheckoutFromCommonPath == false)
                                                    btnSearchFile.Enabled = false;
                                            }
                                        }
                                    }
                                }

							    // An existing default path is put into txtCOP as a folder only;
							    // the file name is appended when the path is composed at the end.
							    if (oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"] != System.DBNull.Value && oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString() != string.Empty)
							    {
								    if(System.IO.Directory.Exists(oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString()))
								    {
									    txtCOP.Text = oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString();
									    sCoPath=oTempDSDefCOPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString();
								    }
                                    if (!sCoPath.Equals(string.Empty))
                                    {
                                        if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\")) if (System.IO.Directory.Exists(sCoPath)) sFilePath = sCoPath + "\\"; else { if (System.IO.Directory.Exists(sCoPath)) sFilePath = sCoPath; }
                                    }
							    }
                            
                                // No default or common folder was found, so folders from the
                                // document's own records are tried next. Each candidate is taken
                                // only when its folder exists.
                                if (sCoPath.Length == 0)
                                {
                                    sbGetPath =new StringBuilder();
                                    sAdusetSQLArray = new string[1];
                                    sbGetPath.Append(" *,IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId.ToString() + "') ");
                                    sbGetPath.Append(" BEGIN ");
                                    sbGetPath.Append(" SELECT   ");
                                    sbGetPath.Append(" SOURCE_LOCATION , ");
                                    sbGetPath.Append(" ORIGINAL_F_NAME,  ");
                                    sbGetPath.Append(" ODLT.ALLOW_LINKING ");
                                    sbGetPath.Append(" FROM  ");
                                    sbGetPath.Append(" DOC_INFO DI  ");
                                    sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID   ");
                                    sbGetPath.Append(" LEFT JOIN DOC_LINK_TYPES DLT ON DLT.EXTENSION = FI.FILE_TYPE ");
                                    sbGetPath.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                                    sbGetPath.Append(" WHERE ODLT.ORDER_ID =  N'" + OrderId.ToString() + "' AND DI.IDOC_ID = " + iDocID.ToString());
                                    sbGetPath.Append(" END ");
                                    sbGetPath.Append(" ELSE ");
                                    sbGetPath.Append(" BEGIN ");
                                    sbGetPath.Append(" SELECT   ");
                                    sbGetPath.Append(" SOURCE_LOCATION , ");
                                    sbGetPath.Append(" ORIGINAL_F_NAME,  ");
                                    sbGetPath.Append(" DLT.ALLOW_LINKING  ");
                                    sbGetPath.Append(" FROM  ");
                                    sbGetPath.Append(" DOC_INFO DI  ");
                                    sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID   ");
                                    sbGetPath.Append(" LEFT JOIN DOC_LINK_TYPES DLT ON DLT.EXTENSION = FI.FILE_TYPE WHERE DI.IDOC_ID = " + iDocID.ToString());
                                    sbGetPath.Append(" END ");
                                    sAdusetSQLArray[0] = sbGetPath.ToString();
                           
                                    // First candidate: the folder of SOURCE_LOCATION, used only
                                    // when ALLOW_LINKING for the file type is 1. Example:
                                    // "D:\proj\Plan.dwg" gives "D:\proj\".
                                    if (oTools.GetData(oTools.Native, sAdusetSQLArray, ref oTempDSDefCOPath, ref sError) == 1)
                                    {
                                        if (oTempDSDefCOPath != null && oTempDSDefCOPath.Tables.Count > 0 && oTempDSDefCOPath.Tables[0].Rows.Count > 0)
                                        {
                                            if(oTempDSDefCOPath.Tables[0].Rows[0]["ALLOW_LINKING"].ToString().Equals("1"))
                                            {
                                                if(oTempDSDefCOPath.Tables[0].Rows[0]["SOURCE_LOCATION"] != DBNull.Value && oTempDSDefCOPath.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString() != "")
                                                {
                                                    sFilePath = oTempDSDefCOPath.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString();
                                                    string sGetPath = Path.GetDirectoryName(sFilePath.Trim());
                                                    if (Directory.Exists(sGetPath))
                                                    {
                                                        sCoPath = sGetPath;
                                                        if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                                            sCoPath += @"\";
                                                        txtCOP.Text = sCoPath;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Second batch: table 0 holds one non-empty link-file location
                                    // recorded for this file name at the internal revision in
                                    // txtRevNo.Tag. Table 1 repeats the source query and table 2
                                    // holds the system CHECKOUT_TO_SOURCE setting. Its results can
                                    // override the first candidate.
                                    sbGetPath = new StringBuilder();
                                    sAdusetSQLArray = new string[3];
                                    sAdusetSQLArray[0] = " *,SELECT TOP 1 DILL.LINK_FILE_LOCATION FROM  DOC_INFO_LINKS_LOCATIONS DILL INNER JOIN DOC_INFO_LINKS DIL  ON DILL.IDOC_ID=DIL.IDOC_ID AND DILL.INT_REV_NO=DIL.INT_REV_NO  WHERE X_IDOC_ID = " + iDocID.ToString() +" AND X_INT_REV_NO=" + txtRevNo.Tag?.ToString() + " AND DILL.LINK_FILE_LOCATION <>'' AND LINK_FILE_NAME= N'" + oTools.CompileSQL(sFileName) + "'";
                                    sbGetPath.Append(" *,IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId.ToString() + "') ");
                                    sbGetPath.Append(" BEGIN ");
                                    sbGetPath.Append(" SELECT   ");
                                    sbGetPath.Append(" SOURCE_LOCATION , ");
                                    sbGetPath.Append(" ORIGINAL_F_NAME,  ");
                                    sbGetPath.Append(" ODLT.ALLOW_LINKING ");
                                    sbGetPath.Append(" FROM  ");
                                    sbGetPath.Append(" DOC_INFO DI  ");
                                    sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID   ");
                                    sbGetPath.Append(" LEFT JOIN DOC_LINK_TYPES DLT ON DLT.EXTENSION = FI.FILE_TYPE ");
                                    sbGetPath.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                                    sbGetPath.Append(" WHERE ODLT.ORDER_ID =  N'" + OrderId.ToString() + "' AND DI.IDOC_ID = " + iDocID.ToString());
                                    sbGetPath.Append(" END ");
                                    sbGetPath.Append(" ELSE ");
                                    sbGetPath.Append(" BEGIN ");
                                    sbGetPath.Append(" SELECT   ");
                                    sbGetPath.Append(" SOURCE_LOCATION , ");
                                    sbGetPath.Append(" ORIGINAL_F_NAME,  ");
                                    sbGetPath.Append(" DLT.ALLOW_LINKING  ");
                                    sbGetPath.Append(" FROM  ");
                                    sbGetPath.Append(" DOC_INFO DI  ");
                                    sbGetPath.Append(" INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID   ");
                                    sbGetPath.Append(" LEFT JOIN DOC_LINK_TYPES DLT ON DLT.EXTENSION = FI.FILE_TYPE WHERE DI.IDOC_ID = " + iDocID.ToString());
                                    sbGetPath.Append(" END ");
                                    sAdusetSQLArray[1] = sbGetPath.ToString();
                                    sAdusetSQLArray[2] = "*, SELECT CHECKOUT_TO_SOURCE FROM SYS_CONFIG";
                           
                                    if (oTools.GetData(oTools.Native, sAdusetSQLArray, ref oTempGenoKey, ref sError) == 1)
                                    {
                                        if (oTempGenoKey != null && oTempGenoKey.Tables.Count > 0)
                                        {
                                            if (oTempGenoKey.Tables[0].Rows.Count > 0)                           
                                            {
                                        
                                                // A stored link location wins when its folder
                                                // exists. Otherwise the linked source folder is
                                                // tried, unless ORIGINAL_F_NAME equals the document
                                                // ID text; if neither applies, sCoPath keeps the
                                                // first candidate.
                                                sFilePath = oTempGenoKey.Tables[0].Rows[0]["LINK_FILE_LOCATION"].ToString();
                                                string sGetPath = Path.GetDirectoryName(sFilePath.Trim());
                                                if (Directory.Exists(sGetPath))
                                                {
                                                    sCoPath = sGetPath;
                                                    if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                                        sCoPath += @"\";
                                                }
                                                else
                                                {
                                                    if (oTempGenoKey.Tables[1].Rows.Count > 0)
                                                    {
                                                        if(oTempGenoKey.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim() != iDocID.ToString())
                                                        if(oTempGenoKey.Tables[1].Rows[0]["ALLOW_LINKING"].ToString().Equals("1"))
                                                        {
                                                            if(oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"] != DBNull.Value && oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString() != "")
                                                            {
                                                                sFilePath = oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                                                sGetPath = Path.GetDirectoryName(sFilePath.Trim());
                                                                if (Directory.Exists(sGetPath))
                                                                {
                                                                    sCoPath = sGetPath;
                                                                    if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                                                        sCoPath += @"\";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (oTempGenoKey.Tables.Count > 2 && oTempGenoKey.Tables[1].Rows.Count > 0 && oTempGenoKey.Tables[2].Rows.Count > 0)
                                            {
                                                // With no link location, the source folder is used
                                                // when CHECKOUT_TO_SOURCE is 1, whether or not
                                                // linking is allowed; this branch requires all three
                                                // tables to be present.
                                                int.TryParse(oTempGenoKey.Tables[2].Rows[0]["CHECKOUT_TO_SOURCE"].ToString(),out iCachedValue);
                                                if(iCachedValue == 1)
                                                {
                                                    if(oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"] != DBNull.Value && oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString() != "")
                                                    {
                                                        sFilePath = oTempGenoKey.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                                        string sGetPath = Path.GetDirectoryName(sFilePath.Trim());
                                                        if (Directory.Exists(sGetPath))
                                                        {
                                                            sCoPath = sGetPath;
                                                            if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                                                sCoPath += @"\";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Makes sure the folder ends with a backslash before the file name
                                // is appended; when no folder was found at all, the user's local
                                // application-data folder is used.
                                if (!sCoPath.Equals(string.Empty))
                                {
                                    if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                        sCoPath += @"\";
                                }
                                else
                                {
                                    sCoPath = oTools.LocalUserAppDataPath;
                                    if (!sCoPath[sCoPath.Length - 1].ToString().Trim().Equals(@"\"))
                                        sCoPath += @"\";
                                }

                                // A missing folder is not fatal here: a warning is shown and focus
                                // moves to the browse button, and OK will keep opening the browser
                                // until a valid folder is chosen.
                                if (System.IO.Directory.Exists(sCoPath))
                                {
                                    btnOk.Select();
                                }
                                else
                                {
                                    lblInfo1.Text = "The default path displayed as destination folder does not exist. Please select a valid path for check out.";
                                    lblInfo1.Visible = true;

                                    btnSearchFile.Focus();
                                }

                                // For None, RxF and annotation compositions the destination is
                                // folder plus file name, normalised by GetFullPath. Example:
                                // "C:\out\" and "Plan.dwg" give "C:\out\Plan.dwg".
                                if (iDocObjType == (int)Enumerators.DocFileComposition.None ||
                                iDocObjType == (int)Enumerators.DocFileComposition.RxFFile ||
                                iDocObjType == (int)Enumerators.DocFileComposition.AnnotationFile)
                                {
                                    txtCOP.Text = sCoPath + sFileName;   
                                    txtCOP.Text = Path.GetFullPath(txtCOP.Text.ToString());                        
                                }
                                else  if(iDocObjType == (int)Enumerators.DocFileComposition.FilesFromExplorer)
                                {
                                    txtCOP.Text = sCoPath + sFileName;
                                    txtCOP.Text = Path.GetFullPath(txtCOP.Text.ToString());
                                    // For folder compositions a trailing ".zip" is cut off,
                                    // case-sensitively. Example: "C:\out\Pkg.zip" becomes
                                    // "C:\out\Pkg".
                                    if(txtCOP.Text.EndsWith(".zip"))
                                        txtCOP.Text = txtCOP.Text.Remove(txtCOP.Text.Length-4);
                                }

                                if (oTempDSDefCOPath.Tables.Count > 1)
                                {
                                    if (oTempDSDefCOPath.Tables[1].Rows.Count > 0 && !oTempDSDefCOPath.Tables[1].Rows[0]["ASSOCIATED_APPLICATION"].ToString().Equals(string.Empty))
                                    {
                                        if (Convert.ToInt32(oTempDSDefCOPath.Tables[1].Rows[0]["ASSOCIATED_APPLICATION"].ToString()) != 0)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
						}
					}
				}
			}
			catch
			{
			}

			// Clears the status text and restores the cursor set at the start of the method.
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Builds one file-transport row from coDs and the form fields and lets
		/// CheckOutPreRequsites resolve the file ID and revision values. It adds those values to
		/// the row and passes the row to CheckoutDocumentInitiate. A failure from either call shows
		/// its error text, if any, and returns with the form still open. Only success marks coDs as
		/// checked out, sets DialogResult.OK and closes the form; exceptions are shown but not
		/// logged.
		/// </summary>
		private void CheckoutFile()
		{
			int iReturn=-1;
            int iRevSeries = -1;
            int iUserRevSeries = -1;
			string sUserRev = string.Empty;
			int iDocumentProtected = 0;
			int iFileID = -1;
			
			try
			{
				DocumentTools oDocTools = new DocumentTools(ref oTools);
                FileManager.FileManager fm = new FileManager.FileManager(ref oTools);
                
                    // The security state of the document's file is sent as the row's ENCRYPTED
                    // value.
                    iDocumentProtected = fm.IsFileSecure(Convert.ToInt32(coDs.Tables[0].Rows[0]["FILE_ID"].ToString()));

                DataSet oDsTran = new DataSet();
                string sErrorDescrptn = string.Empty;
                // The transport table's schema comes from CreateDSFileTransport. The row is added
                // only after the prerequisite check succeeds, so a failed check leaves the table
                // empty.
                oTools.CreateDSFileTransport(ref oDsTran, true);
                DataRow oDR = oDsTran.Tables[0].NewRow();
                oDR["IDOC_ID"] = iDocID;
                oDR["INT_REV_NO"] = coDs.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                oDR["VERSION_NO"] = coDs.Tables[0].Rows[0]["VERSION_NO"].ToString();
                oDR["FILE_COMPOSITION"] = iDocObjType;
                oDR["FILE_OPERATION_TYPE"] = (int)Enumerators.Filetransport.OpenType;
                oDR["ORIGINAL_F_NAME"] = coDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                oDR["IS_PUBLISHED"] = coDs.Tables[0].Rows[0]["IS_PUBLISHED"].ToString();
                oDR["ENCRYPTED"] = iDocumentProtected;
                oDR["CLIENT_FILE_PATH"] = txtCOP.Text;
                oDR["COUT_MCID"] = SystemInformation.ComputerName;
                // Every check-out from this form asks for the file to open after copying; the
                // hide-window choice travels separately through the static flag set in
                // CheckoutFile_Main.
                oDR["OPEN_AFTER_COPY"] = 1;
                oDR["COUT_COMMENT"] = txtComments.Text;
                // Bound mode: SelectedValue is the INTERNAL_REV_NO of the chosen row and is sent
                // as USER_REV_NO_INDEX and as the second argument of CheckOutPreRequsites. The
                // label is read from the second column of the bound row, so it depends on the
                // column order returned by the series lookup.
                if (cboUserRevNo.SelectedValue != null)
                {
                    iUserRevSeries = Convert.ToInt32(cboUserRevNo.SelectedValue);
                    oDR["USER_REV_NO_INDEX"] = cboUserRevNo.SelectedValue;
                    sUserRev = ((System.Data.DataRowView)(cboUserRevNo.SelectedItem)).Row.ItemArray[1].ToString();
                    oDR["USER_REV_NO_VALUE"] = sUserRev;
                    oDR["REV_SERIES_ID"] = coDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString();
                    // USER_REV_SERIES_ID is passed on only when the column exists and is non-null;
                    // otherwise iRevSeries stays -1 for the prerequisite check.
                    if (coDs.Tables[0].Columns.Contains("USER_REV_SERIES_ID") && coDs.Tables[0].Rows[0]["USER_REV_SERIES_ID"] != System.DBNull.Value)
                    {
                        int.TryParse(coDs.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iRevSeries);
                        oDR["USER_REV_SERIES_ID"] = coDs.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString();
                    }
                }
                else if (cboUserRevNo.Text.Length > 0)
                {
                    // Unbound or typed mode: only the text is sent, and the index arguments stay
                    // -1.
                    sUserRev = cboUserRevNo.Text;
                    oDR["USER_REV_NO_VALUE"] = sUserRev;
                }
                
                if (cbWatchFolder.Checked  == true )
                    oDR["TO_BE_WATCHED"] = 1;
                else
                    oDR["TO_BE_WATCHED"] = 0;

                DataSet oDs = new DataSet();
                string[] sResetQuery = new string[1];
                int iResetXref = 0;
                // Reads RESET_XREF_PATH from the first DOC_INFO_LINKS row for this document; a
                // failed query, no rows or a non-numeric value all give 0.
                sResetQuery[0] = "*,select RESET_XREF_PATH from DOC_INFO_LINKS where IDOC_ID="+iDocID.ToString();
                if (oTools.GetData(oTools.Native, sResetQuery, ref oDs, ref sErrorDescrptn) > 0)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["RESET_XREF_PATH"].ToString(), out iResetXref);
                    }
                }
                if (iResetXref == 1)
                    oDR["RESET_XREF"] = 1;
                else
                    oDR["RESET_XREF"] = 0;

				// The displayed revision is only the starting value. CheckOutPreRequsites can
				// replace it through ref, together with the file ID and revision flags, and the
				// returned values are what go into the row.
				string sRevNo = txtRevNo.Text;
				int iRevReq = 0;
				int iRevSelected = -1;

				iReturn = oDocTools.CheckOutPreRequsites(iDocID, 
					iUserRevSeries,
					sUserRev,
                    iRevSeries,
					ref sRevNo, 
					ref iFileID, 
					ref sErrorDescrptn, 
					ref iRevReq,
					ref iRevSelected,
					false);
				// Any non-success code stops here; with empty error text nothing is shown and the
				// dialog simply stays open.
				if(iReturn != (int)Enumerators.ReturnCodes.Success)
				{
					if(sErrorDescrptn != string.Empty)
						MessageBox.Show(sErrorDescrptn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				oDR["FILE_ID"] = iFileID;
				oDR["REV_REQUIRED"] = iRevReq;
				oDR["REV_NO_INDEX"] = iRevSelected;
				oDR["REV_NO_VALUE"] = sRevNo;
                oDsTran.Tables[0].Rows.Add(oDR);
                
                iReturn = oDocTools.CheckoutDocumentInitiate(oDsTran, ref sErrorDescrptn);
                
                if (iReturn != (int)Enumerators.ReturnCodes.Success)
                {

                    if (sErrorDescrptn != string.Empty)
                        MessageBox.Show(sErrorDescrptn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    try
                    {
                        // Updates the caller's document row after the check-out, and AcceptChanges
                        // marks these values as unchanged. A missing column throws and is
                        // swallowed, leaving the later columns unset while the form still closes
                        // with OK.
                        coDs.Tables[0].Rows[0]["IS_CHECKEDOUT"] = 1;
                        coDs.Tables[0].Rows[0]["COUT_COMMENT"] = txtComments.Text;
                        coDs.Tables[0].Rows[0]["COUT_BY"] = oTools.LoginName;
                        coDs.Tables[0].AcceptChanges();
                    }
                    catch
                    {
                    }
                    // Close raises FormClosing, which caches the watch-folder choice when the box
                    // is ticked.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch(Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
