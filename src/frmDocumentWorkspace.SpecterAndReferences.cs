/*
 * Works out which workflow actions (send, complete, close) the current user may take on a selected
 * task. It also handles the document grid's context-menu actions: viewing comments, creating
 * specters for the selected documents, and adding references. Each handler builds a utility object
 * around the shared oTools instance, reads ids from grid rows, and calls into that utility.
 * Failures are sent to oTools.ErrorLog. Only the reference handlers also show the error to the
 * user. The specter handler records one status row per selected document and then picks a summary
 * dialog from the mix of status codes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WSecurity;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using AppLink;
using Utilities;

namespace Document
{
	public partial class frmDocumentWorkspace : System.Windows.Forms.Form, IDocumentWorkspace
	{
		/// <summary>
		/// Sets the three ref flags from the first row of the task's first table and the workflow's
		/// stage definitions. Branches whose conditions are not met leave the caller's incoming
		/// values unchanged. So does an APPROVAL_OF_STAGE value other than 0, 1 or 2. If an
		/// exception is thrown, the flags keep whatever was already assigned and the error is only
		/// logged.
		/// </summary>
		private void EnableButtons(DataSet oDsSelecedTask, ref bool bSendButtonEnabled, ref bool bCompleteEnabled, ref bool bCloseButtonEnabled)
		{
			Workflow.cWorkFlow oWFLocal = new Workflow.cWorkFlow(ref oTools);
			Workflow.cWorkFlow.SequenceStatus eSequenceStatus = Workflow.cWorkFlow.SequenceStatus.Completed;
			DataSet oDsWFProperties = null;
			DataRow[] oDrLoopStages = null;
			string sErrMsg = string.Empty;
			int iApprovalOfStage = -1;
			int iWFID = -1;
			int iSequence = -1;
			int iStageID = -1;
			int iStageType = -1;
			bool bIsLoopStage = false;
			bool bIsLastUser = false;
			try
			{
				// int.TryParse writes 0 when the text does not parse, so the -1 defaults never
				// survive these calls. A blank STAGE_ID, for example, becomes 0.
				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["WF_ID"].ToString(), out iWFID);
				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageID);
				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iStageType);

				Nucleus_GateWay.cWorkFlow oNucleusWF = new Nucleus_GateWay.cWorkFlow(ref oTools);
				NucleusEnumerators.ReturnCode_Nucleus eReturnCode = oNucleusWF.GetWFProperties(iWFID, 0, ref oDsWFProperties, ref sErrMsg);
				if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
					// Loop-stage detection needs more than two tables and at least one row in
					// Tables[1]. Otherwise bIsLoopStage stays false even though the call
					// succeeded.
					if (oDsWFProperties != null && oDsWFProperties.Tables.Count > 2 && oDsWFProperties.Tables[1].Rows.Count > 0)
					{
						// A loop stage is one whose own STAGE_ID appears in Tables[1] as both
						// source and target with STAGE_TYPE 4. For stage 12 the filter reads
						// "SOURCE_STAGE_ID =12 AND STAGE_TYPE = 4 AND STAGE_ID =12".
						oDrLoopStages = oDsWFProperties.Tables[1].Select("SOURCE_STAGE_ID =" + iStageID.ToString() + " AND STAGE_TYPE = 4 AND STAGE_ID =" + iStageID.ToString());
						if (oDrLoopStages != null && oDrLoopStages.Length != 0)
						{
							bIsLoopStage = true;
						}
					}
				}
				else
				{
					// When the workflow properties cannot be read, only Send is offered and the
					// method stops before the approval fields are parsed.
					bSendButtonEnabled = true;
					bCloseButtonEnabled = false;
					bCompleteEnabled = false;
					return;
				}

				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOfStage);
				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
				// Writes into the form's iRoutingID rather than a local, so the routing id of the
				// last evaluated task stays on the form after this call.
				int.TryParse(oDsSelecedTask.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);

				// On a loop stage Send is always enabled. Complete is added only when the task's
				// own STAGE_TYPE is 4. Approval mode and last-user checks are skipped.
				if (bIsLoopStage)
				{
					if (iStageType == 4)
					{
						bSendButtonEnabled = true;
						bCompleteEnabled = true;
						bCloseButtonEnabled = false;
					}
					else
					{
						bSendButtonEnabled = true;
						bCompleteEnabled = false;
						bCloseButtonEnabled = false;
					}
					return;
				}

				// Mode 0 needs no other approvers. A STAGE_TYPE 4 task gets Complete only, and any
				// other type gets Send only. An unparsable APPROVAL_OF_STAGE lands here because it
				// parses to 0.
				if (iApprovalOfStage == 0 && !bIsLoopStage)
				{
					if (iStageType == 4)
					{
						bSendButtonEnabled = false;
						bCompleteEnabled = true;
						bCloseButtonEnabled = false;
					}
					else
					{
						bSendButtonEnabled = true;
						bCompleteEnabled = false;
						bCloseButtonEnabled = false;
					}
				}
				else if (iApprovalOfStage == 1)
				{
					// Mode 1 asks whether this routing's user is the last one left in the stage.
					// The result and any error message are ignored beyond bIsLastUser. The
					// loop-stage case has already returned, so the !bIsLoopStage tests below
					// reduce to the last-user test.
					oWFLocal.IsLastUserInCurrentStage(iRoutingID, ref bIsLastUser, ref sErrMsg);
					if (bIsLastUser && !bIsLoopStage)
					{
						if (iStageType == 4)
						{
							bSendButtonEnabled = false;
							bCloseButtonEnabled = false;
							bCompleteEnabled = true;
						}
						else
						{
							bSendButtonEnabled = true;
							bCompleteEnabled = false;
							bCloseButtonEnabled = false;
						}
					}
					else if (!bIsLastUser && !bIsLoopStage)
					{
						// Not the last user in mode 1: both Send and Close are enabled.
						bSendButtonEnabled = true;
						bCloseButtonEnabled = true;
						bCompleteEnabled = false;
					}
				}
				else if (iApprovalOfStage == 2)
				{
					// Mode 2 counts the user as last only when the call returns 1 and the sequence
					// status comes back Completed. Any other return value or status leaves
					// bIsLastUser false.
					if (oWFLocal.IsLastUserInSequence(iRoutingID, oTools.LoginName, ref eSequenceStatus, iSequence) == 1)
					{
						if (eSequenceStatus == Workflow.cWorkFlow.SequenceStatus.Completed)
						{
							bIsLastUser = true;
						}
					}
					if (bIsLastUser && !bIsLoopStage)
					{
						if (iStageType == 4)
						{
							bSendButtonEnabled = false;
							bCloseButtonEnabled = false;
							bCompleteEnabled = true;
						}
						else
						{
							bSendButtonEnabled = true;
							bCompleteEnabled = false;
							bCloseButtonEnabled = false;
						}
					}
					else if (!bIsLastUser && !bIsLoopStage)
					{
						// Not the last user in mode 2: Close only, without Send, unlike mode 1.
						bSendButtonEnabled = false;
						bCloseButtonEnabled = true;
						bCompleteEnabled = false;
					}
				}
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "EnableButtons", this.Name, "WorkBreakDown");
				}
				catch
				{
				}
			}
		}

		private void tsmViewComments_Click(object sender, System.EventArgs e)
		{
			DataRow oDrFocused = null;
			GridView oView = null;
			DocumentTools oDocumentTools = null;
			string sErrMsg = string.Empty;
			try
			{
				oView = (GridView)grdDocuments.FocusedView;
				if (oView == null) return;
				// Group rows and an empty grid are skipped. Only a focused data row supplies
				// IDOC_ID and INT_REV_NO.
				if (oView.RowCount > 0 && oView.IsDataRow(oView.FocusedRowHandle))
				{
					oDrFocused = oView.GetFocusedDataRow();
				}
				if (oDrFocused == null) return;
				oDocumentTools = new DocumentTools(ref oTools);
				// An error is raised only when the call returns a negative value and also sets a
				// message. A negative result with an empty message passes silently.
				if (oDocumentTools.ViewComments(oTools.ConvertToInt(oDrFocused["IDOC_ID"].ToString()), oTools.ConvertToInt(oDrFocused["INT_REV_NO"].ToString()), ref sErrMsg) < 0 && sErrMsg.Length > 0)
					throw new Exception(sErrMsg);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "tsmViewComments_Click", this.Name, "WorkBreakDown");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// For each row selected in gridView1, tries to produce a specter and records a STATUS row.
		/// The codes are -1 for failed, 1 for created on the client, and 2 for queued as a server
		/// PDF request. After the loop, one summary is shown based on those codes.
		/// </summary>
		private void tsmCreateSpectre_Click(object sender, System.EventArgs e)
		{
			int iDocID = -1;
			Utilities.DocumentTools oDocTools = null;
			WrenchAutoCADLink oAutoCADLink = new WrenchAutoCADLink();
			bool bConverted = false;
			int iResult = 0;
			int iGenoKey = -1;
			int iDisposition = -1;
			string sMessage = string.Empty;
			string sGenealogy = string.Empty;
			string sErrMsg = string.Empty;
			int iFileID = -1;
			DataSet oDsStatus = new DataSet();
			DataRow oDrStatus = null;
			string sDocNo = string.Empty;
			DataSet oDsDetails = new DataSet();
			string sFileExt = string.Empty;
			string sFileName = string.Empty;
			int iFileTypeID = -1;
			int iFileInfo = -1;
			DataSet oDsSpecter = new DataSet();
			try
			{
				try
				{
					// The STATUS table is built in memory only to collect per-document outcomes
					// for the summary dialogs.
					oDsStatus.Tables.Add("STATUS");
					oDsStatus.Tables["STATUS"].Columns.Add("DOCUMENT_NO", typeof(string));
					oDsStatus.Tables["STATUS"].Columns.Add("CONVERSION_STATUS", typeof(int));
					oDsStatus.Tables["STATUS"].Columns.Add("MESSAGE", typeof(string));
					oDsStatus.AcceptChanges();

					oDocTools = new Utilities.DocumentTools(ref oTools);
					int[] arrSelectedRows = gridView1.GetSelectedRows();
					for (int iRow = 0; iRow < arrSelectedRows.Length; iRow++)
					{
						oDrStatus = null;
						oDrStatus = oDsStatus.Tables["STATUS"].NewRow();
						int.TryParse(gridView1.GetRowCellValue(arrSelectedRows[iRow], "IDOC_ID").ToString(), out iDocID);
						int.TryParse(gridView1.GetRowCellValue(arrSelectedRows[iRow], "FILE_ID").ToString(), out iFileID);
						sDocNo = gridView1.GetRowCellValue(arrSelectedRows[iRow], "DOC_NO").ToString();
						oDrStatus["DOCUMENT_NO"] = sDocNo;
						int.TryParse(gridView1.GetRowCellValue(arrSelectedRows[iRow], "GENO_KEY").ToString(), out iGenoKey);
						sGenealogy = gridView1.GetRowCellValue(arrSelectedRows[iRow], "GENEALOGY_STRING").ToString();

						// The disposition check comes first. A lookup that does not return 1
						// records its error text, and disposition 0 records a message built around
						// the genealogy string. In both cases no file work is attempted.
						iResult = oDocTools.Get_SpecterFileDisposition_Status(iGenoKey, ref iDisposition, ref sErrMsg);
						if (iResult != 1)
						{
							oDrStatus["MESSAGE"] = sErrMsg;
							oDrStatus["CONVERSION_STATUS"] = -1;
							oDsStatus.Tables[0].Rows.Add(oDrStatus);
						}
						else if (iDisposition == 0)
						{
							sMessage = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9101") + sGenealogy + WMsg.MsgManager.GetMessage("M_9102"), 708106, false);
							oDrStatus["MESSAGE"] = sMessage;
							oDrStatus["CONVERSION_STATUS"] = -1;
							oDsStatus.Tables[0].Rows.Add(oDrStatus);
						}
						else
						{
							sFileExt = string.Empty;
							sFileName = string.Empty;
							iFileTypeID = -1;
							iFileInfo = -1;
							// Only the extension is used below. ToUpper makes the comparison
							// case-insensitive, so ".docx" and ".DOCX" both match.
							oDocTools.GetFileType(iDocID, ref iFileTypeID, ref sFileExt, ref sFileName, ref iFileInfo);
							bConverted = false;

							if (sFileExt.ToUpper().Equals(".DWG") || sFileExt.ToUpper().Equals(".DOC") || sFileExt.ToUpper().Equals(".DOCX")
								|| sFileExt.ToUpper().Equals(".XLS") || sFileExt.ToUpper().Equals(".XLSX") || sFileExt.ToUpper().Equals(".PPT")
								|| sFileExt.ToUpper().Equals(".PPTX") || sFileExt.ToUpper().Equals(".VSD") || sFileExt.ToUpper().Equals(".VSDX")
								|| sFileExt.ToUpper().Equals(".JPG") || sFileExt.ToUpper().Equals(".GIF") || sFileExt.ToUpper().Equals(".TIF")
								|| sFileExt.ToUpper().Equals(".PDF") || sFileExt.ToUpper().Equals(".RTF"))
							{
								// For the listed extensions the specter is created on the client.
								// On success the row gets status 1 and the loop moves on.
								iResult = oDocTools.CreateSpector_Client(iDocID, out oDsSpecter, ref sErrMsg);
								if (iResult == 1)
								{
									bConverted = true;
									oDrStatus["MESSAGE"] = WMsg.MsgManager.GetMessage("M_3633");
									oDrStatus["CONVERSION_STATUS"] = 1;
									oDsStatus.Tables[0].Rows.Add(oDrStatus);
									continue;
								}
								// On client failure the message box is shown and the whole handler
								// returns. Later selected documents are not processed, and no
								// summary dialog is shown for those already handled.
								MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							if (!bConverted)
							{
								// Other extensions fall back to a server PDF request, which needs
								// a positive FILE_ID. A result above 0 records status 2. A result
								// of 0 or less falls through to the failure row below, with the
								// error text appended.
								if (iFileID > 0)
								{
									iResult = oDocTools.CreatePDFServerRequest(iFileID, iDocID, ref sErrMsg);
									if (iResult > 0)
									{
										bConverted = true;
										oDrStatus["MESSAGE"] = "Your request for PDF conversion has been posted successfully. PDF generation is under processing, please try after sometime.";
										oDrStatus["CONVERSION_STATUS"] = 2;
										oDsStatus.Tables[0].Rows.Add(oDrStatus);
										continue;
									}
								}
								else
								{
									oDrStatus["MESSAGE"] = "Document Details not available.";
									oDrStatus["CONVERSION_STATUS"] = -1;
									oDsStatus.Tables[0].Rows.Add(oDrStatus);
									continue;
								}
							}

							if (!bConverted)
							{
								oDrStatus["MESSAGE"] = "PDF creation failed. " + sErrMsg;
								oDrStatus["CONVERSION_STATUS"] = -1;
								oDsStatus.Tables[0].Rows.Add(oDrStatus);
							}
						}
					}

					// Any failed row takes priority: the dialog lists only the -1 rows.
					if (oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + (-1).ToString().Trim() + "'").Length != 0)
					{
						DataRow[] oDrFailed = null;
						oDrFailed = oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + (-1).ToString().Trim() + "'");
						// Clone copies the STATUS schema as Tables[0], and the extra Tables.Add()
						// appends an empty second table. ImportRow then copies the chosen rows
						// into Tables[0]. CONVERSION_STATUS is removed so the dialog shows only
						// document number and message.
						oDsDetails = oDsStatus.Clone();
						oDsDetails.Tables.Add();
						frmMessageDetails oFrmFailed;
						for (int iIndex = 0; iIndex < oDrFailed.Length; iIndex++)
							oDsDetails.Tables[0].ImportRow(oDrFailed[iIndex]);
						oDsDetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
						oDsDetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
						oDsDetails.Tables[0].Columns.Remove("CONVERSION_STATUS");
						oFrmFailed = new frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
						oFrmFailed.sShowMessage = " Warning: Failed to create specter for some documents.";
						oFrmFailed.sDetailedMsg = "";
						oFrmFailed.UIFrom = "CREATE_SPECTER";
						oFrmFailed.oDsDetails = oDsDetails;
						oFrmFailed.ShowDialog();
					}
					else if (oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + 1.ToString().Trim() + "'").Length != oDsStatus.Tables[0].Rows.Count
						&& !(oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + 2.ToString().Trim() + "'").Length == oDsStatus.Tables[0].Rows.Count))
					{
						oDsDetails = oDsStatus.Clone();
						oDsDetails.Tables.Add();
						frmMessageDetails oFrmMixed;
						for (int iIndex = 0; iIndex < oDsStatus.Tables[0].Rows.Count; iIndex++)
							oDsDetails.Tables[0].ImportRow(oDsStatus.Tables[0].Rows[iIndex]);
						oDsDetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
						oDsDetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
						oDsDetails.Tables[0].Columns.Remove("CONVERSION_STATUS");
						oFrmMixed = new frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
						oFrmMixed.sShowMessage = "Some documents have been converted successfully. Request has been raised in the server for \r\nthe remaining document(s).";
						oFrmMixed.sDetailedMsg = "";
						oFrmMixed.UIFrom = "CREATE_SPECTER";
						oFrmMixed.oDsDetails = oDsDetails;
						oFrmMixed.ShowDialog();
					}
					else if (oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + 2.ToString().Trim() + "'").Length != 0)
					{
						DataRow[] oDrRequested = null;
						oDrRequested = oDsStatus.Tables[0].Select("CONVERSION_STATUS = '" + 2.ToString().Trim() + "'");
						oDsDetails = oDsStatus.Clone();
						oDsDetails.Tables.Add();
						frmMessageDetails oFrmRequested;
						for (int iIndex = 0; iIndex < oDrRequested.Length; iIndex++)
							oDsDetails.Tables[0].ImportRow(oDrRequested[iIndex]);
						oDsDetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
						oDsDetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
						oDsDetails.Tables[0].Columns.Remove("CONVERSION_STATUS");
						oFrmRequested = new frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
						oFrmRequested.sShowMessage = WMsg.MsgManager.GetMessage("M_8007") + "\r\n" + WMsg.MsgManager.GetMessage("M_17198");
						oFrmRequested.sDetailedMsg = "";
						oFrmRequested.UIFrom = "CREATE_SPECTER";
						oFrmRequested.oDsDetails = oDsDetails;
						oFrmRequested.ShowDialog();
					}
					else
					{
						// Every row is status 1, or the selection was empty. With zero rows, the
						// status-1 count of 0 equals the row count of 0, so this success message
						// is also shown.
						MessageBox.Show(WMsg.MsgManager.GetMessage("M_3633"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				catch (Exception ex)
				{
					try
					{
						oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCreatePDFrequest_Click", this.Name, "Document");
					}
					catch
					{
					}
				}
			}
			finally
			{
				// The finally block clears the reference whether the handler returns early,
				// finishes, or logs an error.
				oDocTools = null;
			}
		}

		private void grdDocuments_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Creates references for every selected object in the focused grid view, using
		/// ReferenceAddType.NewMultiple. That type is the only difference from
		/// tsmAddSingleRefDoc_Click.
		/// </summary>
		private void tsmAddMultipleRefDoc_Click(object sender, System.EventArgs e)
		{
			GridView oView = null;
			DataSet oDsSelected = new DataSet();
			string sErrMsg = string.Empty;
			int iResult = -1;
			Utilities.DocumentTools oUtilDocTools = new Utilities.DocumentTools(ref oTools);
			DocumentTools oDocumentTools = new DocumentTools(ref oTools);
			try
			{
				oView = (GridView)grdDocuments.FocusedView;
				if (oView == null) return;
				if (!(oView.SelectedRowsCount > 0)) return;
				// OBJECT_ID values are collected from the selected rows and the grouped rows of
				// the view into oDsSelected. Nothing is sent when that yields no rows.
				oUtilDocTools.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref oDsSelected, "");
				if (oDsSelected != null && oDsSelected.Tables.Count > 0 && oDsSelected.Tables[0].Rows.Count > 0)
				{
					iResult = oDocumentTools.AddOrReferDocuments(ref oDsSelected, DocumentTools.ReferenceAddType.NewMultiple, ref sErrMsg);
					if (iResult == -1 && sErrMsg.Length > 0)
					{
						throw new Exception(sErrMsg);
					}
				}
			}
			catch (Exception ex)
			{
				// Unlike the other handlers here, errors are shown to the user before being
				// logged.
				MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "tsmNewReference_Click", this.Name, "Document");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Same flow as the multiple-reference handler, but passes ReferenceAddType.New.
		/// </summary>
		private void tsmAddSingleRefDoc_Click(object sender, System.EventArgs e)
		{
			GridView oView = null;
			DataSet oDsSelected = new DataSet();
			string sErrMsg = string.Empty;
			int iResult = -1;
			Utilities.DocumentTools oUtilDocTools = new Utilities.DocumentTools(ref oTools);
			DocumentTools oDocumentTools = new DocumentTools(ref oTools);
			try
			{
				oView = (GridView)grdDocuments.FocusedView;
				if (oView == null) return;
				if (!(oView.SelectedRowsCount > 0)) return;
				oUtilDocTools.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref oDsSelected, "");
				if (oDsSelected != null && oDsSelected.Tables.Count > 0 && oDsSelected.Tables[0].Rows.Count > 0)
				{
					iResult = oDocumentTools.AddOrReferDocuments(ref oDsSelected, DocumentTools.ReferenceAddType.New, ref sErrMsg);
					if (iResult == -1 && sErrMsg.Length > 0)
					{
						throw new Exception(sErrMsg);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "tsmNewReference_Click", this.Name, "Document");
				}
				catch
				{
				}
			}
		}

		private void pnlWF_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// The container holding designer-created components is disposed only on an explicit
			// Dispose, not from the finalizer path, and before the base form releases its own
			// resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
