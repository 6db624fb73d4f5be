/*
 * Fills and reshapes the bulk document grid and performs a few related file tasks. Corporate
 * document rows are turned into rows of the grid's second table, with genealogy, revision and
 * workflow values looked up for each row. Custom characteristic columns are then shown and filled.
 * Mail header details are copied onto grid rows by file path, and mail attachments are registered
 * as associations of a document. MergeCorporateDocDetails calls GenealogyProperties once per row,
 * then PrepareCustomCharacteristics, then EnableGridCustumPropertiesColumns. ZipFolder checks a
 * folder's size through GetTotalSize and GetFileSize, which add into the shared lDirectorySize
 * field that it zeroes first.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Lassalle.Flow;
using Shared;
using Utilities;
using WMsg;

namespace Document
{
	public partial class frmBulkDocumentHandling : Form
	{
		/// <summary>
		/// Copies subject, sender, to, cc and received time from each MailDetails row onto the
		/// DOCUMENTS row whose FILE_PATH equals that mail's MAILFILEPATH. Returns 1 on success, or
		/// -1 with the exception message placed in sErr.
		/// </summary>
		private int AppendDetailsForMailChoices(ref string sErr)
		{
			try
			{
				DataRow[] oDrC;
				DataRow oDr;
				int k = 0;
				for (k = 0; k < oDsMails.Tables["MailDetails"].Rows.Count; k++)
				{
					oDr = oDsMails.Tables["MailDetails"].Rows[k];
					// The path goes through oTools.CompileSQL before it is quoted into the Select
					// filter, because it sits inside a string literal of the filter expression.
					// Only the first matching row receives the details, and mails with no matching
					// row are skipped.
					oDrC = oDsGrid.Tables["DOCUMENTS"].Select("FILE_PATH = '" + oTools.CompileSQL(oDr["MAILFILEPATH"].ToString()) + "'");
					if (oDrC.Length > 0)
					{
						oDrC[0]["MAIL_SUBJECT"] = oDr["SUBJECT"];
						oDrC[0]["MAIL_FROM"] = oDr["SenderName"];
						oDrC[0]["MAIL_TO"] = oDr["TO"];
						oDrC[0]["MAIL_CC"] = oDr["CC"];
						oDrC[0]["MAIL_REVD_DATE"] = oDr["ReceivedTime"];
					}
				}

				// Commits the edits so the filled mail columns do not show as pending changes in
				// the grid data.
				oDsGrid.AcceptChanges();
				return 1;
			}
			catch (Exception ex)
			{
				sErr = ex.Message;
				return -1;
			}
		}

		/// <summary>
		/// Zips the folder named by sFilePath, minus its last four characters, into a .zip file
		/// placed beside that folder. Returns 1 only when oTools.ZipFolder leaves its error text
		/// empty. Otherwise it returns -1, with sError set for the size limit, a zip error or a
		/// missing-assembly failure.
		/// </summary>
		private int ZipFolder(string sFilePath, ref string sError)
		{
			string sTempPath = string.Empty;
			string ZipPath = string.Empty;
			double fileSize = 0;
			int iRetVal = -1;
			try
			{
				// GetTotalSize adds into this shared field, so it must start at zero; otherwise
				// sizes from an earlier call would be counted again.
				lDirectorySize = 0;
				// Drops a four-character suffix, so C:\Data\Folder.zip becomes C:\Data\Folder. A
				// path shorter than four characters throws here and ends in the outer catch.
				sFilePath = sFilePath.Remove(sFilePath.Length - 4);
				fileSize = GetTotalSize(sFilePath);
				// GetTotalSize returns megabytes, so the limit here is 1024 MB. A larger folder is
				// refused, and iRetVal stays -1.
				if (fileSize > 1024.0)
				{
					sError = WMsg.MsgManager.GetMessage("M_6246");
				}
				else
				{
					DirectoryInfo oDI = new DirectoryInfo(sFilePath);
					ZipPath = sFilePath;
					// Cuts off the folder name and its separator to leave the parent path. For
					// C:\Data\Folder (length 14) with name Folder (length 6), Remove(14 - 6 - 1 =
					// 7) gives C:\Data, and the next line builds C:\Data\Folder.zip.
					ZipPath = ZipPath.Remove(sFilePath.Length - oDI.Name.Length - 1);
					ZipPath = ZipPath + @"\" + oDI.Name + ".zip";
					try
					{
						// oTools.ZipFolder reports failure by writing text into sTempPath rather
						// than through a return value, so an empty string is the only success
						// signal.
						oTools.ZipFolder(sFilePath, ZipPath, ref sTempPath);
						if (sTempPath.Length == 0)
							iRetVal = 1;
						else
						{

							sError = sTempPath;
						}
					}
					catch (Exception ex)
					{
						// A failure to load an assembly becomes a message telling the user that a
						// J# runtime must be installed on the client. Any other exception here
						// leaves sError as it was.
						if (ex.ToString().Contains("Could not load file or assembly"))
						{
							sError = "Not able to perform the operation.\nTo perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again.\nNote: Visit www.microsoft.com for downloading it online.";
						}
						iRetVal = -1;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors outside the zip call are only logged, and a failure of the logging itself
				// is swallowed. The caller then gets -1 with sError unchanged.
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "SelectUser", this.Name, "Document");
				}
				catch
				{
				}
			}
			return iRetVal;
		}
		/// <summary>
		/// Adds the file's length in bytes into lDirectorySize. An unreadable file is logged and
		/// adds nothing.
		/// </summary>
		private void GetFileSize(string path)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(path);
				lDirectorySize += fileInfo.Length;
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Walks the folder tree depth first, adding each listed file's size into lDirectorySize
		/// through GetFileSize. The recursive calls' return values are ignored because all levels
		/// share that field, so callers must zero it first.
		/// </summary>
		private double GetTotalSize(string sFilePath)
		{
			try
			{
				string[] files = Directory.GetFiles(sFilePath);
				foreach (string file in files)
				{

					GetFileSize(file);
				}
				string[] directories = Directory.GetDirectories(sFilePath);
				foreach (string directory in directories)
				{

					GetTotalSize(directory);
				}
			}
			catch (Exception ex)
			{
				// A folder that cannot be listed shows a warning and ends the walk of that folder
				// only. The total gathered so far is still returned, and each failing level shows
				// its own message.
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_1176"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
				}
				catch
				{
				}
			}
			// Converts bytes to megabytes; for example, 3,145,728 bytes / 1024² = 3.0.
			return lDirectorySize / Math.Pow(1024, 2);
		}



		/// <summary>
		/// Registers each attachment row in oDrC as an attachment association of document iDocID at
		/// revision iRevNo, making one Add_Associated call per file. Any failure throws, and
		/// attachments added before the failure stay added.
		/// </summary>
		private void AddAttachmentsAsAssociated(int iDocID, int iRevNo, DataRow[] oDrC)
		{
			string sErr = string.Empty;
			string sFileName = string.Empty;
			DataSet oAttachmentDS = null;
			DataSet oDS = new DataSet();
			DocumentTools oDocTools = new DocumentTools(ref oTools);
			// Get_Associated fills oDS, but only its structure is used below, cloned as an empty
			// table for each new association row.
			if (oDocTools.Get_Associated(ref oDS, ref sErr) < 0)
				throw new Exception(sErr);
			foreach (DataRow oDr in oDrC)
			{
				oAttachmentDS = null;
				// Clone copies the schema without rows, so each Add_Associated call receives a
				// dataset holding just this one row.
				oAttachmentDS = oDS.Clone();
				DataRow oDrNew = oAttachmentDS.Tables[0].NewRow();
				oDrNew["ASSOCIATION_TYPE"] = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT;
				oDrNew["LINK_OBJECT_ID"] = iDocID;
				oDrNew["LINK_OBJECT_TYPE"] = "DOC";
				oDrNew["LINK_OBJECT_REV_NO"] = iRevNo;
				sFileName = oTools.CompileSQL(oDr["FileName"].ToString());
				// These two lines drop up to two leading underscore-separated prefixes, searching
				// from index 1. For example, 12_34_report.pdf becomes 34_report.pdf, then
				// report.pdf. With no underscore, IndexOf gives -1, so Substring(0) leaves the
				// name unchanged.
				sFileName = sFileName.Substring(sFileName.IndexOf("_", 1) + 1);
				sFileName = sFileName.Substring(sFileName.IndexOf("_", 1) + 1);
				oDrNew["DESCRIPTION"] = "Mail Attachment - " + sFileName;
				// The description is capped at 128 characters.
				if (oDrNew["DESCRIPTION"].ToString().Length > 128)
					oDrNew["DESCRIPTION"] = oDrNew["DESCRIPTION"].ToString().Substring(0, 128);
				oDrNew["ORIGINAL_F_NAME"] = sFileName;
				// Names over 200 characters are cut while keeping the extension. A 250-character
				// name ending in .pdf keeps its first 196 characters plus .pdf, exactly 200.
				if (oDrNew["ORIGINAL_F_NAME"].ToString().Length > 200)
				{
					int i = 0;
					int j = 0;
					i = Path.GetExtension(oDrNew["ORIGINAL_F_NAME"].ToString()).Length;
					j = 200 - i;
					oDrNew["ORIGINAL_F_NAME"] = oDrNew["ORIGINAL_F_NAME"].ToString().Substring(0, j) + Path.GetExtension(oDrNew["ORIGINAL_F_NAME"].ToString());
				}
				oAttachmentDS.Tables[0].Rows.Add(oDrNew);
				// Marks the new row as unchanged before the dataset is handed to Add_Associated
				// together with the attachment's file path.
				oAttachmentDS.AcceptChanges();
				if (oDocTools.Add_Associated(oDr["AttachmentFilePath"].ToString(), ref oAttachmentDS, ref sErr) < 0)
					throw new Exception(sErr);
			}
		}
		/// <summary>
		/// Converts the loaded corporate documents into grid rows. It adds working columns to
		/// oDsCorporateDocs, renames source columns to the grid's names, and resets flags and looks
		/// up genealogy values per row. It then points FILE_PATH at the local CorporateFiles
		/// folder, copies each row into oDsGrid.Tables[1] and moves the form to the properties
		/// step. Any exception shows its message and stops the merge partway.
		/// </summary>
		private void MergeCorporateDocDetails()
		{
			int iGeno_Key = 0;       //GenealogyID
			string sGenostring = string.Empty;
			int iInternalNo = 0;
			int iRevId = 0;
			string sExternalRevNo = string.Empty;
			int iGeno_type = 0;
			int iExAddasReleased = 0;
			int iExStartWF = 0;
			string sExWorkflowname = string.Empty;
			int iExWorkflowid = 0;
			int iMailDirection = 0;
			string oError = string.Empty;
			string sErr = string.Empty;
			try
			{
				// Nothing happens unless the grid dataset already has at least two tables, since
				// rows are copied into Tables[1].
				if (oDsGrid != null && oDsGrid.Tables.Count > 1)
				{
					// Columns.Add throws on a name that already exists, so this block can run only
					// once per loaded oDsCorporateDocs; a second run ends in the catch.
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("SRLNO", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("USER_REV_NO_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("USER_INT_REV_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("PROJECT_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("ADD_AS_RELEASED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_IMPORTED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_ADD_PHY_DOC", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("TASK_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_TASKDOCUMENT", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("DOCUMENT_ADDED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("DOCUMENT_ROUTED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("ROUTE_REQUIERED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("WEIGHTAGE", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_LINKED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("REPLY_REQUIRED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_TASK_RESERVED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("GENO_TYPE", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("HAS_ATTACHMENT", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("REPLY_STATUS", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_FROM_PROJECT", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_LCS", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("PRO_INI", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_CUST_FAIL", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_GENO_CHECK", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("DOC_NO_RESERVED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("CLIENT_DOC_RESERVED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("VENDOR_DOC_RESERVED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("APR_REQ_CODE_RESERVED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_SUCCESS", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_INSIDE_TASK", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("DOCUMENT_GENEALOGY", typeof(string)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("REV_NO", typeof(string)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("REV_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("REV_NO_ID", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("DOCUMENT_TYPE", typeof(string)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_WORKFLOW", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IS_GUIDED", typeof(int)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("CORRESPONDENCE_TYPE", typeof(string)));
					oDsCorporateDocs.Tables[0].Columns.Add(new DataColumn("IDOC_ID_OLD", typeof(int)));
					// Adds the file tracking columns to the grid table only when they are missing,
					// so a repeat call does not fail here.
					if (!(oDsGrid.Tables[1].Columns.Contains("TARGET_FILE_PATH")))
					{
						oDsGrid.Tables[1].Columns.Add("TARGET_FILE_PATH", typeof(string));
					}
					if (!(oDsGrid.Tables[1].Columns.Contains("FILE_ID")))
					{
						oDsGrid.Tables[1].Columns.Add("FILE_ID", typeof(int));
					}
					if (!(oDsGrid.Tables[1].Columns.Contains("ROW_STATUS")))
					{
						oDsGrid.Tables[1].Columns.Add("ROW_STATUS", typeof(string));
					}

					DataRow oDocumentsRow;
					string sColHeaderName;    // The name of the column which is in caption 
					int iSerial;
					string sFileName;
					string sTarget_Filepath;

					// Renames source columns to the grid's names. The check reads Caption, which
					// follows ColumnName while no separate caption is set, and the copy loop below
					// depends on that as well.
					foreach (DataColumn oDCol in oDsCorporateDocs.Tables[0].Columns)
					{
						if (oDCol.Caption.Equals("IDOC_ID"))
						{
							oDsCorporateDocs.Tables[0].Columns["IDOC_ID"].ColumnName = "DOCUMENT_ID";
						}
						if (oDCol.Caption.Equals("REPLY_NUMBER"))
						{
							oDsCorporateDocs.Tables[0].Columns["REPLY_NUMBER"].ColumnName = "CORRESPONDENCE_REF_NO";
						}
						if (oDCol.Caption.Equals("DOC_DESCRIPTION"))
						{
							oDsCorporateDocs.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOCUMENT_DESC";
						}
						if (oDCol.Caption.Equals("ORIGINAL_F_NAME"))
						{
							oDsCorporateDocs.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "FILE_NAME";
						}
						if (oDCol.Caption.Equals("DOC_NO"))
						{
							oDsCorporateDocs.Tables[0].Columns["DOC_NO"].ColumnName = "DOCUMENT_NO";
						}
						if (oDCol.Caption.Equals("GENO_KEY"))
						{
							oDsCorporateDocs.Tables[0].Columns["GENO_KEY"].ColumnName = "DOCUMENT_GENEALOGYID";
						}
					}
					oDsCorporateDocs.AcceptChanges();
					sColHeaderName = string.Empty;
					iSerial = 0;
					// Every file is redirected to a CorporateFiles folder under the application's
					// startup path.
					sTarget_Filepath = string.Format(@"{0}\CorporateFiles", Application.StartupPath);
					foreach (DataTable oDtCDocs in oDsCorporateDocs.Tables)
					{
						foreach (DataRow oDRCrDoc in oDtCDocs.Rows)
						{
							// Genealogy properties are read here
							iGeno_Key = 0;
							// All lookup results are reset for each row because
							// GenealogyProperties only overwrites a value when the database
							// returns a non-empty one. Without the reset, a row without a
							// genealogy would inherit the previous row's values.
							sGenostring = string.Empty;
							iInternalNo = 0;
							iRevId = 0;
							sExternalRevNo = string.Empty;
							iGeno_type = 0;
							iExAddasReleased = 0;
							iExStartWF = 0;
							sExWorkflowname = string.Empty;
							iExWorkflowid = 0;
							iMailDirection = 0;
							oError = string.Empty;
							oDRCrDoc["ADD_AS_RELEASED"] = 0;
							oDRCrDoc["IS_WORKFLOW"] = 0;
							oDRCrDoc["IS_GUIDED"] = 0;
							oDRCrDoc["GENO_TYPE"] = 0;
							//GenealogyID 
							int.TryParse(oDRCrDoc["DOCUMENT_GENEALOGYID"].ToString(), out iGeno_Key);
							// Rows whose genealogy id is missing, non-numeric or not positive skip
							// the lookup and keep the zero and empty defaults.
							if (iGeno_Key > 0)
							{
								GenealogyProperties(iGeno_Key, ref sGenostring, ref iInternalNo, ref iRevId, ref sExternalRevNo, ref iGeno_type, ref iExAddasReleased, ref iExStartWF, ref sExWorkflowname, ref iExWorkflowid, ref iMailDirection);
							}
							oDRCrDoc["DOCUMENT_GENEALOGYID"] = iGeno_Key;
							oDRCrDoc["DOCUMENT_GENEALOGY"] = sGenostring;
							oDRCrDoc["REV_NO"] = sExternalRevNo;
							oDRCrDoc["REV_ID"] = iRevId;
							oDRCrDoc["REV_NO_ID"] = iInternalNo;
							oDRCrDoc["GENO_TYPE"] = iGeno_type;
							// GENO_TYPE 0 marks an ordinary document, and any other value marks
							// correspondence. For correspondence, direction 1 maps to INCOMING and
							// 2 to OUTGOING; any other direction leaves CORRESPONDENCE_TYPE unset.
							if (iGeno_type == 0)
							{
								oDRCrDoc["DOCUMENT_TYPE"] = "Documents";
							}
							else
							{
								oDRCrDoc["DOCUMENT_TYPE"] = "Correspondence";
								if (iMailDirection == 1)
								{
									oDRCrDoc["CORRESPONDENCE_TYPE"] = "INCOMING";
								}
								if (iMailDirection == 2)
								{
									oDRCrDoc["CORRESPONDENCE_TYPE"] = "OUTGOING";
								}
							}
							// Add-as-released takes precedence: the workflow team is applied only
							// when it is off and both a team name and a non-zero team id were
							// found. WF_TEAM_NAME and WF_TEAM_ID are not added by this method, so
							// they must already exist in the source table.
							if (iExAddasReleased == 1)
							{
								oDRCrDoc["ADD_AS_RELEASED"] = 1;
							}
							else
							{
								if (sExWorkflowname != string.Empty && iExWorkflowid != 0)
								{
									oDRCrDoc["WF_TEAM_NAME"] = sExWorkflowname;
									oDRCrDoc["WF_TEAM_ID"] = iExWorkflowid;
									oDRCrDoc["IS_WORKFLOW"] = iExStartWF;
									oDRCrDoc["IS_GUIDED"] = 1;
								}
								else
								{
									oDRCrDoc["IS_WORKFLOW"] = iExStartWF;
								}
							}
							// The source id is saved in IDOC_ID_OLD before DOCUMENT_ID is
							// overwritten; after the two assignments below, DOCUMENT_ID ends as 1.
							// An empty or non-numeric id makes Convert.ToInt32 throw, which aborts
							// the merge.
							oDRCrDoc["IDOC_ID_OLD"] = Convert.ToInt32(oDRCrDoc["DOCUMENT_ID"].ToString());
							oDRCrDoc["IS_SUCCESS"] = 0;
							oDRCrDoc["DOCUMENT_ID"] = 0;
							oDRCrDoc["USER_REV_NO_ID"] = 0;
							oDRCrDoc["USER_INT_REV_ID"] = 0;
							oDRCrDoc["IS_INSIDE_TASK"] = 0;
							oDRCrDoc["DOCUMENT_ID"] = 1;
							oDRCrDoc["PROJECT_ID"] = 0;
							oDRCrDoc["IS_IMPORTED"] = 0;
							oDRCrDoc["IS_ADD_PHY_DOC"] = 1;
							oDRCrDoc["TASK_ID"] = 0;
							oDRCrDoc["IS_TASKDOCUMENT"] = 0;
							oDRCrDoc["DOCUMENT_ADDED"] = 0;
							oDRCrDoc["DOCUMENT_ROUTED"] = 0;
							oDRCrDoc["ROUTE_REQUIERED"] = 0;
							oDRCrDoc["WEIGHTAGE"] = 1;
							oDRCrDoc["IS_LINKED"] = 0;
							oDRCrDoc["REPLY_REQUIRED"] = 0;
							oDRCrDoc["IS_TASK_RESERVED"] = 0;
							oDRCrDoc["HAS_ATTACHMENT"] = 0;
							oDRCrDoc["REPLY_STATUS"] = 0;
							oDRCrDoc["REPLY_STATUS"] = 0;
							oDRCrDoc["IS_FROM_PROJECT"] = 0;
							oDRCrDoc["IS_LCS"] = 0;
							oDRCrDoc["PRO_INI"] = 0;
							oDRCrDoc["IS_CUST_FAIL"] = 0;
							oDRCrDoc["DOC_NO_RESERVED"] = 0;
							oDRCrDoc["CLIENT_DOC_RESERVED"] = 0;
							oDRCrDoc["VENDOR_DOC_RESERVED"] = 0;
							oDRCrDoc["APR_REQ_CODE_RESERVED"] = 0;
							// Serial numbers run from 0 in row order across all tables of
							// oDsCorporateDocs.
							oDRCrDoc["SRLNO"] = iSerial;
							sFileName = string.Empty;
							// Only the file name is kept, so D:\Drawings\plan.dwg becomes the
							// startup path plus \CorporateFiles\plan.dwg, with FILE_NAME set to
							// plan.dwg. An empty FILE_PATH leaves FILE_NAME empty.
							if (oDRCrDoc["FILE_PATH"].ToString().Length > 0)
							{
								sFileName = string.Empty;
								sFileName = Path.GetFileName(oDRCrDoc["FILE_PATH"].ToString());
								oDRCrDoc["FILE_PATH"] = (sTarget_Filepath + "\\") + sFileName;
							}
							oDRCrDoc["FILE_NAME"] = sFileName;


							oDocumentsRow = oDsGrid.Tables[1].NewRow();

							// Copies only columns that exist in the grid table. The presence check
							// uses ColumnName but the copy uses Caption, so the two must match.
							foreach (DataColumn oColumn in oDtCDocs.Columns)
							{
								sColHeaderName = oColumn.Caption.ToString();
								if (oDsGrid.Tables[1].Columns.Contains(oColumn.ColumnName))
								{
									oDocumentsRow[sColHeaderName] = oDRCrDoc[sColHeaderName];
								}
							}
							oDsGrid.Tables[1].Rows.Add(oDocumentsRow);
							iSerial++;
						}
					}
					oDsGrid.AcceptChanges();
					// Enables the properties, numbering and workflow steps, and locks the file
					// selection and generation steps.
					tbnAddtoWrench.Enabled = true;
					navBarItemSelectFiles.Enabled = false;
					navBarItemGenOptions.Enabled = false;
					navBarItemProperties.Enabled = true;
					navBarItemNumbOptions.Enabled = true;
					navBarItemWFOptions.Enabled = true;
					// Runs before EnableGridCustumPropertiesColumns, which reads oDsCustomChar and
					// oDsCustom to show and fill the characteristic columns.
					PrepareCustomCharacteristics(ref sErr);
					EnableGridCustumPropertiesColumns();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}

		/// <summary>
		/// Looks up one genealogy's revision series, genealogy string, correspondence flag and
		/// direction, add-as-released and start-workflow flags, and workflow team, and returns them
		/// through the ref parameters. Each value is written only when its column is non-empty, so
		/// callers must reset the values beforehand.
		/// </summary>
		private void GenealogyProperties(int iGeno_Key, ref string sGenostring, ref int iInternalNo, ref int iRevId, ref string sExternalRevNo, ref int iGeno_type, ref int iExAddasReleased, ref int iExStartWF, ref string sExWorkflowname, ref int iExWorkflowid, ref int iMailDirection)
		{
			string[] sSql = new string[3];
			DataSet oDsTc = new DataSet();
			string sErrMsg = string.Empty;
			DataSet oDs = new DataSet();
			oTools.Msg("Initialising...");
			Cursor.Current = Cursors.WaitCursor;
			int Ret = -1;
			try
			{
				// The three queries go to oTools.GetData in one array, and the code reads the
				// result tables in the same order: revision data, then genealogy and flags, then
				// workflow team. Only the first row of each table is used.
				sSql[0] = "*,SELECT GENEALOGY_STRING,GY.GENO_KEY,DLD.REVISION_SERIES_ID,RSDM.INTERNAL_REV_NO,RSDM.EXTERNAL_REV_NO " + 
					" FROM GENEALOGY GY " + 
					" INNER JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY = GY.GENO_KEY " + 
					" INNER JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = DLD.REVISION_SERIES_ID " + 
					" WHERE GY.GENO_KEY =" + iGeno_Key.ToString();
				sSql[1] = "*,SELECT GY.GENEALOGY_STRING,DLD.GENO_CORRES,DLD.ADD_AS_RELEASED,DLD.CORRESPONDENCE_TYPE,DLD.START_WORKFLOW " +
					" FROM GENEALOGY GY INNER JOIN DP_LEVEL_DOC DLD ON GY.GENO_KEY = DLD.GENO_KEY WHERE GY.GENO_KEY =" + iGeno_Key.ToString();
				sSql[2] = "*, SELECT WF_TEAM_NAME,WM.WF_TEAM_ID,ADD_AS_RELEASED FROM DP_LEVEL_DOC DP LEFT JOIN " + 
					" WF_TEAM_MST WM ON WM.WF_TEAM_ID=DP.WORK_FLOW_TEAM_ID " + 
					" WHERE GENO_KEY =" + iGeno_Key.ToString();
				Ret = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErrMsg);
				// A result of -1 from GetData leaves every ref value untouched.
				if (Ret != -1 && oDs != null)
				{
					if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
					{
						if (oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString() != string.Empty)
						{
							// A non-numeric value makes int.Parse throw. The catch then shows the
							// message, and values read before that point are still returned.
							iRevId = int.Parse(oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString());
						}
						if (oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
						{
							iInternalNo = int.Parse(oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
						}
						if (oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
						{
							sExternalRevNo = oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
						}
					}
					if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
					{
						if (oDs.Tables[1].Rows[0]["GENEALOGY_STRING"].ToString() != string.Empty)
						{
							sGenostring = oDs.Tables[1].Rows[0]["GENEALOGY_STRING"].ToString();
						}
						if (oDs.Tables[1].Rows[0]["GENO_CORRES"].ToString() != string.Empty)
						{
							iGeno_type = int.Parse(oDs.Tables[1].Rows[0]["GENO_CORRES"].ToString());
						}
						if (oDs.Tables[1].Rows[0]["ADD_AS_RELEASED"].ToString() != string.Empty)
						{
							iExAddasReleased = int.Parse(oDs.Tables[1].Rows[0]["ADD_AS_RELEASED"].ToString());
						}
						if (oDs.Tables[1].Rows[0]["START_WORKFLOW"].ToString() != string.Empty)
						{
							iExStartWF = int.Parse(oDs.Tables[1].Rows[0]["START_WORKFLOW"].ToString());
						}
						if (oDs.Tables[1].Rows[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
						{
							iMailDirection = Convert.ToInt32(oDs.Tables[1].Rows[0]["CORRESPONDENCE_TYPE"].ToString());
						}
					}
					if (oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0)
					{
						if (oDs.Tables[2].Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
						{
							sExWorkflowname = oDs.Tables[2].Rows[0]["WF_TEAM_NAME"].ToString();
						}
						if (oDs.Tables[2].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
						{
							iExWorkflowid = int.Parse(oDs.Tables[2].Rows[0]["WF_TEAM_ID"].ToString());
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are shown rather than rethrown, so MergeCorporateDocDetails carries on
				// with whatever values were filled.
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// Clears the status text and restores the cursor after both success and a caught
			// failure.
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Shows one grid column per custom characteristic and fills the characteristic cells of
		/// every Documents row. It sets iUpdateCustomMode to 1 first, even if the rest of the
		/// method fails.
		/// </summary>
		private void EnableGridCustumPropertiesColumns()
		{
			int iCharCount = 0;
			DataRow[] drC = null;
			iUpdateCustomMode = 1;
			try
			{
				// Removes any sort on gcDocgen, hides the group panel and makes gcDocgen visible
				// before the characteristic columns are placed.
				gvDocuments.SortInfo.Remove(gcDocgen);
				gvDocuments.OptionsView.ShowGroupPanel = false;
				gvDocuments.GroupFormat = "{0}:{1}{2}";
				gcDocgen.Visible = true;
				if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
				{
					for (int i = 0; i < oDsCustomChar.Tables[0].Rows.Count; i++)
					{
						string colname = oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
						// Grid column names are tlcChar_1 followed by the FIELD_NAME. Visible
						// indexes run 1, 2, 3 in row order, so three characteristics fill
						// positions 1 to 3. If no column has that name, the chained calls fail,
						// and the outer catch logs the error and skips the rest.
						colname = "tlcChar_1" + colname;
						(gvDocuments.Columns.ColumnByName(colname)).Visible = true;
						(gvDocuments.Columns.ColumnByName(colname)).OptionsColumn.AllowMove = false;
						(gvDocuments.Columns.ColumnByName(colname)).VisibleIndex = iCharCount + 1;
						(gvDocuments.Columns.ColumnByName(colname)).OptionsFilter.AllowFilter = true;
						(gvDocuments.Columns.ColumnByName(colname)).OptionsFilter.AllowAutoFilter = true;
						(gvDocuments.Columns.ColumnByName(colname)).OptionsColumn.ShowInCustomizationForm = true;
						iCharCount = iCharCount + 1;
					}
					foreach (DataRow oDr in oDsGrid.Tables["Documents"].Rows)
					{
						foreach (DataColumn oCol in oDr.Table.Columns)
						{
							// Looks for a characteristic defined for this row's genealogy
							// (OBJ_TYPE_ID) under this column's name. A genealogy id that is not
							// an integer makes int.Parse throw into the outer catch.
							drC = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + int.Parse(oDr["DOCUMENT_GENEALOGYID"].ToString()) + "AND FIELD_NAME='" + oCol.ColumnName + "'");
							if (drC.Length == 0)
							{
								// Columns whose name contains CHAR but that have no definition for
								// this genealogy show Not Applicable. AcceptChanges keeps each
								// fill from counting as a pending edit.
								if (oCol.ColumnName.Contains("CHAR"))
								{
									oDr[oCol.ColumnName] = "Not Applicable";
									oDr.AcceptChanges();
								}
							}
							else
							{
								try
								{
									if (oCol.ColumnName.Contains("CHAR"))
									{
										if ((drC[0]["FIELD_NAME"].ToString() == oCol.ColumnName.ToString()))
										{
											// A defined characteristic writes its CHAR_VALUE only
											// into an empty cell, so values already present are
											// kept.
											if ((oDr[oCol.ColumnName].ToString() == string.Empty))
											{
												oDr[oCol.ColumnName] = drC[0]["CHAR_VALUE"];
												oDr.AcceptChanges();
											}
										}
									}
								}
								catch
								{
								}
							}
						}
						// For corporate loads, values from oDsCustom are matched to grid columns
						// by CHAR_NAME through oDsCustomChar. They are written into every row,
						// overwriting what the steps above placed there, and the first matching
						// definition decides the column.
						if (blCorporate)
						{
							if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
							{
								string stemp;
								DataRow[] drC1 = null;
								foreach (DataRow oDrC in oDsCustom.Tables[0].Rows)
								{
									stemp = string.Empty;
									stemp = oDrC["CHAR_NAME"].ToString();
									drC1 = oDsCustomChar.Tables[0].Select("CHAR_NAME='" + stemp.ToString() + "'");
									if (drC1.Length != 0)
									{
										oDr[drC1[0]["FIELD_NAME"].ToString()] = oDrC["CHAR_VALUE"].ToString();
									}
								}
							}
						}
					}
				}
				oDsGrid.AcceptChanges();
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Writes a three-line placeholder text file named No_File.TXT in the user's temp folder
		/// and returns its path through sSourcePath. On failure a message is shown, and sSourcePath
		/// may hold a partial path.
		/// </summary>
		private void Create_NoFile(ref string sSourcePath)
		{
			try
			{
				sSourcePath = System.IO.Path.GetTempPath().ToString();
				// Adds a trailing backslash only when the temp path does not already end with one.
				if (!sSourcePath[sSourcePath.Length - 1].ToString().Equals("\\"))
				{
					sSourcePath = sSourcePath + @"\";
				}
				sSourcePath = sSourcePath + "No_File.TXT";
				if (System.IO.File.Exists(sSourcePath))
				{
					// Clears attributes such as read-only so the old file can be deleted and
					// written fresh.
					System.IO.File.SetAttributes(sSourcePath, FileAttributes.Normal);
					System.IO.File.Delete(sSourcePath);
				}
				string[] sLineArr = { "This file is not yet attached", "Original document is a 'Manual' file which you can find in your store", "To make the document online and 'Electronic', you can raise a scan request" };
				System.IO.File.WriteAllLines(sSourcePath, sLineArr);
			}
			catch (Exception ex)
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_4270") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// When the mouse is released over a selection of more than one cell, the selection goes to
		/// DuplicateCellValue with column argument 1. A single-cell selection does nothing, and any
		/// exception is swallowed.
		/// </summary>
		private void gvDocuments_MouseUp(object sender, MouseEventArgs e)
		{
			int iColumn = -1;
			int iRow = -1;
			try
			{
				GridCell[] cellCollection = gvDocuments.GetSelectedCells();
				if (cellCollection != null && cellCollection.Length > 1)
				{
					// PostEditor saves the value still in the open cell editor into the data
					// first, so the call that follows sees the latest edit.
					gvDocuments.PostEditor();
					iRow = int.Parse(e.Y.ToString());
					iColumn = 1;
					DuplicateCellValue(cellCollection, ref grdDocuments, iColumn);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Works like gvDocuments_MouseUp, but for the task-related documents grid, passing
		/// grdTask.
		/// </summary>
		private void gvTaskrelDocuments_MouseUp(object sender, MouseEventArgs e)
		{
			int iColumn = -1;
			int iRow = -1;
			try
			{
				GridCell[] cellCollection = gvTaskrelDocuments.GetSelectedCells();
				if (cellCollection != null && cellCollection.Length > 1)
				{
					gvTaskrelDocuments.PostEditor();
					iRow = int.Parse(e.Y.ToString());
					iColumn = 1;
					DuplicateCellValue(cellCollection, ref grdTask, iColumn);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
