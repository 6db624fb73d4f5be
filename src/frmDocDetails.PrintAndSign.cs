/*
 * Adjusts the document-properties grid to the mail direction of the current document and runs the
 * navigation-bar actions on it: print and scan requests, adding a signature, obsoleting, revoking
 * and bulk printing. Almost every action reads its IDs, revision and version numbers from the
 * first row of oDocDetails. The signing flow depends on form fields set by its helpers:
 * PromptElectronicSignature sets ContinueClicked and SelectedItem, ProcessElectronicSignatue and
 * StampSignature set bIsStampedORSigned, and nbiAddSignature_LinkClicked reads all three
 * afterwards. The prompt must run before ContinueClicked is checked, because the prompt resets it
 * first.
 */
#region Namespaces

using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Shared;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using WMsg;
using System.IO;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

#endregion


namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region Form Methods

        /// <summary>
        /// This functions shows the updated Document Details
        /// </summary>
		private void ShowUpdatedDocDetails()	
		{
			#region Code

			// Any failure in here, such as a missing first row in oDsUpdateDetails or oDocDetails,
			// is logged and swallowed. The grid focus steps at the end are then skipped.
			try			
		    {
		        // Field names shown only for one mail direction. For direction 1 the rows in this
		        // list are removed from the properties and the rows in sOutgoing are imported
		        // again from oDsTempDetail. For any other direction it is the reverse.
		        string[] sIncomming = {
		                                  "CORR_RECEIPT_DATE",
		                                  "EXPECTED_REPLY_DATE",
		                                  "TO_BE_REPLIED_BY"
		                              };
		        string[] sOutgoing = {
		                                 "CORR_ISSUE_DATE",
		                                 "EXPECTED_REPLY_RECEIPT_DATE",
		                                 "REPLY_RECEIVED_BY",
		                                 "REPLAY_EXPECTED_FROM"
		                             };
                oDsTempDocDetails = new DataSet();
                oDsTempDocDetails.Tables.Add();
				oDsTempDocDetails = oDsProperties.Clone(); //DataSet object holds the fields which have to displayed for outgoing and incoming docs
				int iDoctype = 0;
				// TryParse leaves iDoctype at 0 when MAIL_DIRECTION is empty or not numeric. Such
				// a document takes the outgoing branch and gets the outgoing captions below.
				int.TryParse(oDsUpdateDetails.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() , out iDoctype);

                // DCTM - Populating Expected Reply Date for Incoming & Outgoing and decide it is incoming or outgoing
                DataRow[] dr = oDsProperties.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION'");

				// The whole field swap depends on a MAIL_DIRECTION property row, because that
				// row's VALUE is overwritten with the localized direction caption.
				if(dr.Length > 0)
				{
				    // DCTM - For incoming docs
					if(iDoctype == 1)
					{
						if(oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
							{
							// Select returns every match, but only the first row per field name is
							// removed. A duplicated field row would stay visible.
							foreach(string sFieldname in sIncomming)
							{
							    // DCTM - Get the field name from the Document Properties
								DataRow[] drSearch = oDsProperties.Tables[0].Select("FIELD_NAME='"+sFieldname+"'");
								// A field name absent from the properties is skipped, so removing
								// a name twice in a row does no harm.
								if(drSearch.Length > 0)
								{
								    // DCTM - Remove Fields
								    oDsProperties.Tables[0].Rows.Remove(drSearch[0]);
								}
							}
							    foreach(string sFieldname in sOutgoing)
									{
										// When oDsTempDetail is null or empty nothing is imported,
										// and the fields removed above simply stay hidden.
										if(oDsTempDetail != null && oDsTempDetail.Tables.Count > 0 && oDsTempDetail.Tables[0].Rows.Count > 0)
											{
												DataRow[] drSearch = oDsTempDetail.Tables[0].Select("FIELD_NAME='"+sFieldname+"'");
												if(drSearch.Length > 0)
													{
														// ImportRow copies the row with its values and row
														// state into oDsProperties, so oDsTempDetail keeps
														// its own row for the next direction switch.
														oDsProperties.Tables[0].ImportRow(drSearch[0]);
													}
											}
									}
								
								// DCTM
								// Add then re-order the columns listed in the XtraGrid
								oDsProperties.Tables[0].AcceptChanges();
								// Imported rows are appended at the end of the table. Sorting the
								// default view by SEQUENCE puts them back at their position in the
								// bound grid.
								oDsProperties.Tables[0].DefaultView.Sort = "SEQUENCE ASC";
                            }
						dr[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_558"); //"Incoming";
					}
					else
					{
					    // DCTM - For outgoing docs
						if(oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
							{
								// Mirror of the incoming branch: outgoing-only fields are removed
								// and the incoming ones are restored from oDsTempDetail.
								foreach(string sFieldname in sOutgoing)
									{
										DataRow[] drSearch = oDsProperties.Tables[0].Select("FIELD_NAME='"+sFieldname+"'");
										if(drSearch.Length > 0)
										{
											oDsProperties.Tables[0].Rows.Remove(drSearch[0]);
										}
									}
								foreach(string sFieldname in sIncomming)
									{
										if(oDsTempDetail != null && oDsTempDetail.Tables.Count > 0 && oDsTempDetail.Tables[0].Rows.Count > 0)
										{
											DataRow[] drSearch = oDsTempDetail.Tables[0].Select("FIELD_NAME='"+sFieldname+"'");
											if(drSearch.Length > 0)
											{
												oDsProperties.Tables[0].ImportRow(drSearch[0]);
											}
										}
									}
								
								// DCTM
								// Re-order the columns listed in the XtraGrid
								oDsProperties.Tables[0].AcceptChanges();
								oDsProperties.Tables[0].DefaultView.Sort = "SEQUENCE ASC";
							}
						dr[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_557"); //"Outgoing";
					}
				}
				
				// Commits the removals, imports and the VALUE edit so that the later Select calls
				// see a settled table.
				oDsProperties.AcceptChanges();
				// Only directions 1 and 0 are relabelled. For example, a MAIL_DIRECTION of 2 still
				// takes the outgoing branch of the swap above but keeps the default FIELD_DESC
				// captions.
				if(iDoctype == 1) //Incoming
				{
				    // DCTM - Defining custom labels
				    // For incoming docs
				    // DCTM - Updating Incoming Document Details and describe of Fields
                    dr = oDsProperties.Tables[0].Select("FIELD_NAME='REPLY_RECEIVED_BY'");
					// The caption is changed only when the field is present, which after the swap
					// is the case only if oDsTempDetail supplied it.
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_548");	//"Expected Reply By";
					}
					// The field name REPLAY_RECEIPT_DATE is matched exactly as written here and in
					// the outgoing block below.
					dr = oDsProperties.Tables[0].Select("FIELD_NAME='REPLAY_RECEIPT_DATE'");
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_549");		//"Reply Issued On";
					}

					//here changing field value as to visible in the document properties
					// DCTM - Updating Outgoing Document Details and describe of fields
					dr = oDsProperties.Tables[0].Select("FIELD_NAME='CORR_ISSUE_DATE'");
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_550");		//"Document Received On";
					}
					//here reloading the dataview
					oDsProperties.AcceptChanges();
				}
				else if(iDoctype == 0)
				{
				    // DCTM - Defining custom labels
                    // For outgoing docs
                    // DCTM - Updating Outgoing Document Details and describe of fields
                    dr = oDsProperties.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY'");
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_551");	//"Reply To Be Received From";
					}
					dr = oDsProperties.Tables[0].Select("FIELD_NAME='REPLAY_RECEIPT_DATE'");
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_552");		//"Reply Received On";
					}
					// DCTM - Updating Incoming Document Details and describe of fields
					dr = oDsProperties.Tables[0].Select("FIELD_NAME='CORR_RECEIPT_DATE'");
					if(dr.Length > 0)
					{
						dr[0]["FIELD_DESC"] = WMsg.MsgManager.GetCaptions("M_553");//"Reply Sent On";
					}
					//here reloading the dataview
					oDsProperties.AcceptChanges();
				}
                
				// REPLY_REQUIRED is converted only when it is not empty. A non-numeric value makes
				// Convert.ToInt32 throw into the catch, which skips the grid focusing below.
				// Whatever the value, the operations group ends up visible with both items
				// enabled.
				if(oDocDetails.Tables[0].Rows[0]["REPLY_REQUIRED"].ToString() != string.Empty && 
						Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["REPLY_REQUIRED"].ToString()) == 1) 
					{
					navBarGroupDocOperations.Visible = true;
					navBarItemReDisk.Enabled = true;
					navBarItemReWrench.Enabled = true;
				}
				else
					{
					navBarGroupDocOperations.Visible=true; 
					navBarItemReDisk.Enabled=true;
					navBarItemReWrench.Enabled=true;
					}

				oDsProperties.AcceptChanges();
				// Group rows in the XtraGrid have negative row handles, so negating iGroupToExpand
				// addresses group row -6 for expanding and focusing.
				iGroupToExpand = 6;
				grdviewDoc.SetRowExpanded(-iGroupToExpand, true);
				grdviewDoc.FocusedRowHandle = -iGroupToExpand;
				grdviewDoc.SelectRow(iGroupToExpand);
				grdDocProperties.Refresh();

			}
			catch(Exception exc)
			{
				// The inner try keeps a failing error log from raising a second exception out of
				// the handler.
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, "ShowUpdatedDocDetails", Name.ToString(), " Document");
				}
				catch{}
			}
			finally
			{}
			#endregion
		}




        /// <summary>
        /// Handler for XtraGrid cell changing event
        /// </summary>
        private void grdviewDoc_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			#region Code
			
			#region Variables

			// Receives any message from GetSecurityForDocument. It is not shown to the user here.
			string sMessage = string.Empty;

			#endregion

			try
			{
                // The security lookup runs only while bCheckedSecurity is false, so repeated cell
                // edits do not query it again each time.
                if (!bCheckedSecurity)
                    GetSecurityForDocument(ref sMessage);

                // iEnableApply is only ever raised to 1 here, never reset. Once set, it stays set
                // for later edits.
                if (iPermittedDocSecurity == 1)
                {
                    iEnableApply = 1;
                }

                // Apply stays disabled while the form shows an old revision, even when the user
                // has permission.
                if(iEnableApply == 1 && iCalledForOldRev == false)
				{
					btnApply.Enabled = true;
                }
            }
			catch(Exception exc)
			{
				// Logging failures are swallowed so that a cell edit never ends in an exception.
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, "ShowUpdatedDocDetails", Name.ToString(), " Document");
				}
				catch{}
			}
			#endregion
		}

        /// <summary>
        /// For printing
        /// </summary>
        private void navBarItemPrint_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Both the print-request handler and this link funnel into PrintRequest.
            PrintRequest();
        }

        /// <summary>
        /// For scanning
        /// </summary>
        private void navBarItemScan_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ScanRequest();
        }


        /// <summary>
        /// Sends a print request for the current revision. It stops early for an empty detail table
        /// and for file composition 1. On success it confirms to the user unless the print manager
        /// reports a cancel.
        /// </summary>
        private void PrintRequest()
        { 
			#region Variables

			int iReturn = -1;
			int iDrawingID = 0;
			int iRevisionNo = 0;
			string sMessage = "";
			int iFileComposition = 0;
			
			#endregion

			#region Code

			try
			{
                // Returns quietly when there is no document row. The table itself must still
                // exist.
                if (oDocDetails.Tables[0].Rows.Count == 0)
                    return;

                // An empty or non-numeric INT_REV_NO throws here. The catch then shows the raw
                // exception message.
                iRevisionNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString().Trim());
				
				// A FILE_COMPOSITION that fails to parse stays 0 and is allowed to print. Only the
				// value 1 is blocked with a warning.
				Int32.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iFileComposition);
				if(iFileComposition == 1)
				{
					MessageBox.Show(MsgManager.GetMessage("M_3916"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// A non-numeric IDOC_ID leaves iDrawingID at 0, and that value is still sent to
				// the print manager.
				Int32.TryParse(oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDrawingID);
				
				PrintManager oPrintManager = new PrintManager(ref oTools);
				
				// SendPrintRequest signals success with 1. Any other value ends the action, with a
				// warning only when a message came back.
				iReturn = oPrintManager.SendPrintRequest(iDrawingID, iRevisionNo, ref sMessage);
				if(iReturn != 1)
				{
					if(sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(iReturn == 1)
				{
					frmPrintRequest oPrintForm = new frmPrintRequest(ref oTools);
					// bCancelClick is read from the same PrintManager that handled the request, so
					// a cancel there suppresses the confirmation.
					if(oPrintManager.bCancelClick)
					{
						return;
					}

					MessageBox.Show(MsgManager.GetMessage("M_3065"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception exc)
			{
				// Unlike the grid handlers, this catch shows the exception text to the user before
				// logging it.
				MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", Name.ToString(), " Document");
                }
                catch { }
            }
			finally
			{}

			#endregion
		}

        /// <summary>
        /// Sends a scan request for the current revision and confirms it on success. It mirrors
        /// PrintRequest without the file-composition check or the cancel check.
        /// </summary>
        private void ScanRequest()
        { 
			#region Variables

			int iReturn = -1;
			int iDrawingID = 0;
			int iRevisionNo = 0;
			string sMessage = "";
			ScanManager oScanManager = null;
            // This check runs before the try block, so an exception from it is not handled by this
            // method.
            if (oDocDetails.Tables[0].Rows.Count == 0)
                return;

            #endregion

            #region Code

            try
			{
				// A non-numeric INT_REV_NO throws into the catch below, which shows the exception
				// message.
				iRevisionNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString().Trim());


				Int32.TryParse(oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDrawingID);
				
				oScanManager = new ScanManager(ref oTools);
				
				// Only a return value of 1 counts as success. For any other value, a non-empty
				// sMessage is shown as a warning.
				iReturn = oScanManager.SendScanRequest(iDrawingID, iRevisionNo, ref sMessage);
				if(iReturn != 1)
				{
					if(sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(iReturn == 1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_3199"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", Name.ToString(), " Document");
                }
                catch { }
            }
			finally
			{}

			#endregion
		}

        /// <summary>
        /// Adds a signature to the document
        /// </summary>
		private void nbiAddSignature_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{            
			#region Variables

			// Result code shared by every service call below. Each call overwrites it before it is
			// checked.
			int iReturn = -1;
			int iFileID = -1;
			int iStartPage = -1;
			int iVersionNo = -1;
			int iIntRevNo = -1;
            string[] asXMLs = new string[1];
			string sType = string.Empty;
			string sMessage = string.Empty;
			string sDocName = string.Empty;
			string sFileName = string.Empty;
			string sTempLocation = string.Empty;
			bool bIsExists = false;
			System.Data.DataSet ds = new DataSet();
			DocumentTools oDocumentTools = new DocumentTools(ref oTools);
			WSecurity.Tools oTool = new WSecurity.Tools(ref oTools);
			AppLink.Word_Interface clsWord = new AppLink.Word_Interface();
			AppLink.Excel_Interface clsExcel = new AppLink.Excel_Interface();
			AppLink.AutoCAD_Interface clsAutoCAD = new AppLink.AutoCAD_Interface();
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            // These form-wide flags are set before any check, so they remain set even when the
            // handler returns early.
            IsSignature = true;
            IsStamp = false;
			
            DataSet oSpecterSettings = new DataSet();
            #endregion

			#region Code

			try
			{
				// Without a document row sType stays empty. The file-signing path then rejects the
				// document at the extension check.
				if(oDocDetails != null && oDocDetails.Tables.Count>0 && oDocDetails.Tables[0].Rows.Count > 0)
				{
					sType = oDocDetails.Tables[0].Rows[0]["FILE_TYPE"].ToString();
					iVersionNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
					iIntRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    // ORDER_ID is parsed into the form field iOrderID, which the electronic
                    // signing calls take from there.
                    Int32.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                }
				
				// The existence check uses the form's iDocID, not the IDOC_ID column of the
				// details row.
				iReturn = oDocumentTools.IsDocumentExists(iDocID, ref bIsExists, ref sMessage);
				if(iReturn != 1)
				{
					MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(bIsExists == false)
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), (int)Nucleus.MessageSource.NucleusClient, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

                // The CSecurity object is created lazily and kept on the form, so
                // CheckRightForSignAutocad reuses it.
                if (oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                // Read access comes first. A denial stops the action only when it comes with a
                // message; a denial with an empty message lets the flow go on.
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Doc, iDocID, oTools.LoginName,
                WSecurity.CSecurity.SecurityAccess.Read, ref sMessage);
                if (!bSecurity && sMessage != string.Empty)
                {
					MessageBox.Show(oTools.GetMessage(sMessage, (int)Nucleus.MessageSource.WSecurity, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
                }
				bSecurity = false;

				// Yes takes the Specter route, which always returns at its end. No and Cancel fall
				// through to the ContinueClicked check, where Cancel stops.
				if(PromptElectronicSignature())
				{
                    // Signing the Specter additionally needs ESign access. The same message rule
                    // applies as for read access.
                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Doc, iDocID, oTools.LoginName,
						WSecurity.CSecurity.SecurityAccess.ESign, ref sMessage);
                    if (!bSecurity && sMessage != string.Empty)
                    {
						MessageBox.Show(oTools.GetMessage(sMessage, (int)Nucleus.MessageSource.WSecurity, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
                    }

                    // GetSpecterDetails returns the Specter count, or -1 on failure. -1 becomes an
                    // exception, which ends in the generic signing-failed message.
                    iReturn = GetSpecterDetails(ref oSpecterSettings, ref sMessage);
					if(iReturn < 0)
						throw new Exception(sMessage);
					
					// With no Specter yet, one is created first. A result of 1 signs it, 0 throws
					// with the service message, and any other result neither signs nor throws.
					if(iReturn == 0)
					{
						oSpecterSettings = new DataSet();
						Utilities.DocumentTools oDocumentTools1 = new Utilities.DocumentTools(ref oTools);
						DataSet ods = new DataSet();
						iReturn = oDocumentTools1.CreateSpecter(iDocID, ref oSpecterSettings, ref sMessage);
						if(iReturn == 1)
							ProcessElectronicSignatue(iDocID, iIntRevNo, iOrderID);
						else if(iReturn == 0)
							throw new ApplicationException("Specter is not available for this document. " + sMessage);
                        // Set whenever a Specter was created in this branch without an exception,
                        // even when no signature followed.
                        IsRefAddOrRemoved = true;
					}
					else
					{
						// An existing Specter is signed only when its configuration table has
						// rows.
						if(oSpecterSettings.Tables[0].Rows.Count > 0)
							ProcessElectronicSignatue(iDocID, iIntRevNo, iOrderID);
					}

					// bIsStampedORSigned is reset inside ProcessElectronicSignatue. If no signing
					// call ran in this click, the flag keeps its earlier value.
					if(bIsStampedORSigned)
					{
						Nucleus_GateWay.cDocument clsDoc = new Nucleus_GateWay.cDocument(ref oTools);
						DataSet oDsLogOp = new DataSet();

						// The log-operation schema supplies the INPUT_MAIN table. The row is
						// filled only when that table exists, but LogOperation is called either
						// way.
						clsDoc.GetSchemaLogOperation(ref oDsLogOp, ref sMessage);
						if(oDsLogOp != null && oDsLogOp.Tables.Count > 0 && oDsLogOp.Tables.Contains("INPUT_MAIN"))
						{
							DataRow oRowLogOp = null;
							oRowLogOp = oDsLogOp.Tables["INPUT_MAIN"].NewRow();
							oRowLogOp["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Nucleus_LogOperation.Insert;
							oRowLogOp["OPERATION_TYPE"] = (int)Nucleus.NucleusEnumerators.Logoperation_Description.Electronically_Signed;
							oRowLogOp["IDOC_ID"] = iDocID;
							oRowLogOp["FILE_ID"] = DBNull.Value;
							oRowLogOp["INT_REV_NO"] = iIntRevNo;
							oRowLogOp["VERSION_NO"] = iVersionNo;
                            // The description depends on SelectedItem: 0 logs a digital signature
                            // and 1 an electronic one. Any other value leaves DESCRIPTION unset.
                            if (SelectedItem == 0)
                                oRowLogOp["DESCRIPTION"] = "Digitally Signed on Specter-" + oTools.CompileSQL(sOperationFile);
                            else if (SelectedItem == 1)
                                oRowLogOp["DESCRIPTION"] = "Electronically Signed on Specter-" + oTools.CompileSQL(sOperationFile);

                            oDsLogOp.Tables["INPUT_MAIN"].Rows.Add(oRowLogOp);
						}
                        clsDoc.LogOperation(ref oDsLogOp, ref sMessage);
						clsDoc = null;
						oDsLogOp = null;
					}
					return;
				}


				// Reached only when the prompt did not answer Yes. ContinueClicked is true only
				// for No, so Cancel ends the action here.
				if(!ContinueClicked)
				{
					return;
				}
				// The file itself can be signed only for these extensions. Comparing upper case
				// also accepts ".docx" or ".Dwg".
				if(sType.ToUpper() != ".XLS" && sType.ToUpper() != ".XLSX" && sType.ToUpper() != ".DOC" && sType.ToUpper() != ".DOCX" && sType.ToUpper() != ".DWG")
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3918"), (int)Nucleus.MessageSource.NucleusClient, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(oDocDetails!=null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
				{
					sDocName = oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
					// An empty FILE_ID makes Convert.ToInt32 throw into the catch. Without a
					// document row, iFileID stays -1.
					iFileID    = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString());
				}
				// The temp folder is given a trailing backslash before the original file name is
				// appended. For example, "C:\Temp" and "plan.dwg" give "C:\Temp\plan.dwg".
				sTempLocation = System.IO.Path.GetTempPath();
				if(sTempLocation[sTempLocation.Length-1].ToString().Equals(@"\") == false)
					sTempLocation += @"\";
				sTempLocation+=sDocName;
				// The stored file is copied to the temp path only when a FILE_ID was read. Only a
				// Copy result of -1 is treated as failure.
				if(iFileID != -1)
				{
					iReturn = oFileManager.Copy(iFileID, sTempLocation, ref sMessage);
					if(iReturn == -1) throw new Exception(sMessage);;
				}

				if(sType.ToUpper() == ".XLS" || sType.ToUpper() == ".XLSX")
				{
					// Success needs both a result other than -1 and a start page. An iStartPage
					// still at -1 is treated as a failure too.
					iReturn = clsExcel.Excel_SetSignature(sTempLocation, ref iStartPage, ref sMessage);
					if(iReturn == -1 || iStartPage == -1)
						throw new Exception(sMessage);
				}
				else if(sType.ToUpper() == ".DOC" || sType.ToUpper() == ".DOCX")
				{
					iReturn = clsWord.Word_SetSignature(sTempLocation, ref iStartPage, ref sMessage);
					if(iReturn == -1 || iStartPage == -1)
						throw new Exception(sMessage);
				}
				else if(sType.ToUpper() == ".DWG")
				{
					// AutoCAD signing needs read rights on the drawing's published external links.
					// With any result other than 1 the stamp is skipped, yet control still reaches
					// the overwrite below.
					iReturn = CheckRightForSignAutocad();
					if(iReturn == 1)
					{
						iReturn = clsAutoCAD.AutoCad_SetSignature(sTempLocation, ref sMessage);
						if(iReturn == -1)
							throw new Exception(sMessage);
					}
				}
				else
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3918"), (int)Nucleus.MessageSource.NucleusClient, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				// The temp copy, now signed, replaces the stored file. A result below 1 is a
				// failure.
				if(oFileManager.Overwrite(iFileID, sTempLocation, ref sMessage) < 1)
					throw new Exception(sMessage);
			}
			catch(Exception exc)
			{
				// Every failure shows the same generic message. The exception details reach only
				// the error log.
				MessageBox.Show(MsgManager.GetMessage("M_898"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "nbiAddSignature_LinkClicked", Name.ToString(), " Document");
                }
                catch { }
            }
			finally
			{
				// This cleanup also runs on the early returns, so oTools.Msg and the cursor reset
				// happen on every exit.
				asXMLs = null;
				clsWord = null;
				sDocName = null;
				sFileName = null;
				sTempLocation = null;
				clsAutoCAD = null;
				clsExcel = null;
				oFileManager = null;
				oTool = null;
				oDocumentTools = null;
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
			#endregion
		}

        /// <summary>
        /// Determines permissions for signing autocad docs
        /// </summary>
        /// <returns></returns>
        private int CheckRightForSignAutocad()
        {
            // Returns 1 when signing is allowed. On a failure or a denied right it returns -1.
            // When the drawing has no linked files it returns the result of the link lookup
            // itself.
            Utilities.DocumentTools oDocumentTools1 = new Utilities.DocumentTools(ref oTools);
            WSecurity.Tools oTool = new WSecurity.Tools(ref oTools);
            DataSet oDsFiles = new DataSet();
            DataSet oDsUpdateFiles = new DataSet();
            DataSet oDsInter = new DataSet();
            DataSet oDsWorkSpaces = new DataSet();
            DataSet oDsReadMsg = new DataSet();
            string sErrorMessage = string.Empty;
            int iVersionNo = 0;
            int iIntRevNo = 0;
            int iReturn = -1;
            try
            {
                if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                {
                    iVersionNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    iIntRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                }

                // Fetches the published external links of this revision into oDsFiles. A result
                // below 1 throws and so yields -1.
                iReturn = oDocumentTools1.Get_Published_ExternalLinks(iDocID, iIntRevNo, iVersionNo, ref oDsFiles, ref oDsUpdateFiles, ref oDsInter, ref sErrorMessage);
                if (iReturn < 1)
                {
                    throw new Exception(sErrorMessage);
                }
                    
                // Read rights are checked only when linked files exist. Otherwise the lookup
                // result is returned unchanged.
                if(oDsFiles != null && oDsFiles.Tables != null && oDsFiles.Tables.Count > 0 && 
                        oDsFiles.Tables[0] != null &&  oDsFiles.Tables[0].Rows != null && 
                        oDsFiles.Tables[0].Rows.Count > 0)
                {
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;

                    oDsWorkSpaces = new DataSet();
                    // Clone copies only the schema, so oDsWorkSpaces starts without rows before
                    // RemoveDuplicateRows is called on it.
                    oDsWorkSpaces = oDsFiles.Clone();
                    DocumentTools.RemoveDuplicateRows(oDsFiles, ref oDsWorkSpaces);
                    if (oDsWorkSpaces.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // The batch overload of SM_CheckSecurity is given an OBJECT_ID column. The
                        // column is renamed back afterwards so that the later error message and
                        // help grid see IDOC_ID.
                        oDsWorkSpaces.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                        oDsWorkSpaces.AcceptChanges();
                    }

                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Doc, ref oDsWorkSpaces, 
                        oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read);

                    if (oDsWorkSpaces.Tables[0].Columns.Contains("OBJECT_ID"))
                    {
                        oDsWorkSpaces.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                        oDsWorkSpaces.AcceptChanges();
                    }

                    // On denial the rows with an OBJECT_PERMISSION other than 1 can be listed in a
                    // help grid, with No as the default answer. The method then always throws, so
                    // the caller gets -1.
                    if (!bSecurity)
                    {
                        iReturn = 0;
                        DataRow[] drNoPermission = oDsWorkSpaces.Tables[0].Select("OBJECT_PERMISSION <> 1");
                        if(drNoPermission.Length > 0)
                        {
                            DocumentTools.GenerateErrorMessage(drNoPermission, ref oDsReadMsg);

                            if(oDsReadMsg != null && oDsReadMsg.Tables.Count > 0 && oDsReadMsg.Tables[0].Rows.Count > 0)
                            {
                                if(MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4738"), 
                                    2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    Utilities.frmHelpGrid frmHelp = new Utilities.frmHelpGrid(MsgManager.GetMessage("M_9082"), oDsReadMsg, "IDOC_ID");
                                    frmHelp.ShowDialog();
                                }
                            }
                        }

                        throw new Exception(MsgManager.GetMessage("M_9083"));
                    }
                    else
                        iReturn = 1;
                }

                // Reached only on success or when no linked files exist. In the second case the
                // value comes from Get_Published_ExternalLinks.
                return iReturn;
            }
            catch (Exception exc)
            {
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "CheckRightForSignAutocad", Name.ToString(), " Document");
                }
                catch { }
                return iReturn;
            }
            finally
            {
                // The finally block runs after both returns, so these datasets are disposed on
                // every exit path.
                oDsFiles.Dispose();
                oDsUpdateFiles.Dispose();
                oDsInter.Dispose();
                oDsReadMsg.Dispose();
                oDocumentTools1 = null;
                oTool = null;
            }
        }
        #endregion Form Methods

        #region Main Functions


        /// <summary>
        /// Marks the document obsolete, notifies by mail, confirms to the user and reloads the
        /// properties.
        /// </summary>
        private void navObsoleteDocument_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			#region Variables

			DocumentTools clsDocumentTools = new DocumentTools(ref oTools);
			Utilities.DocumentTools oDoc = new Utilities.DocumentTools(ref oTools);
			int iReturn = -1;
			string sMessage = "";
			DataSet dsIds = new DataSet();

			#endregion

			#region Code

			try
			{
				// A failed obsolete call stops before any mail is sent. A warning appears only
				// when the service returned a message.
				iReturn = clsDocumentTools.Obsolete(iDocID, false, ref sMessage);
				if(iReturn != 1)
				{
					if (sMessage.Length > 0)
					{
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return;
				}
				
				// A mail failure is only warned about. The confirmation and the properties reload
				// still follow.
				iReturn = oDoc.SendMail(iDocID, 0, false, ref sMessage);
				if(iReturn != 1)
				{
					if (sMessage.Length > 0)
					{
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				MessageBox.Show(MsgManager.GetMessage("M_851"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloads the properties so that the form shows the document's state after the
                // change.
                ShowDocumentProperties();
			}
			catch(Exception exc)
			{
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navObsoleteDocument_LinkClicked", Name.ToString(), " Document");
                }
                catch { }
            }
			finally
			{
				clsDocumentTools = null;
				oDoc = null;		
			}

			#endregion
		}

        /// <summary>
        /// Revokes the document
        /// </summary>
		private void navBarItemRevoke_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			#region Variables		

			// Revokes the document, notifies by mail with mode 1, confirms to the user and reloads
			// the properties.
			DocumentTools clsDocumentTools = new DocumentTools(ref oTools);
			Utilities.DocumentTools oDoc = new Utilities.DocumentTools(ref oTools);
			int iReturn = -1;
			string sMessage = "";
			DataSet dsIds = new DataSet();

			#endregion

			#region Code

			try
			{
				// A failed revoke stops before the mail, as in the obsolete handler.
				iReturn = clsDocumentTools.Revoke(iDocID, ref sMessage);
				if(iReturn!=1)
				{
					if (sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// A mail failure does not block the confirmation or the refresh that follow.
				iReturn = oDoc.SendMail(iDocID, 1, false, ref sMessage);
				if(iReturn != 1)
				{
					if (sMessage.Length > 0)
					{
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				MessageBox.Show(MsgManager.GetMessage("M_853"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ShowDocumentProperties();
			}
			catch(Exception exc)
			{
				try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navBarItemRevoke_LinkClicked", Name.ToString(), " Document");
                }
                catch { }

            }
			finally
			{
				clsDocumentTools = null;	
				oDoc = null;
			}
			#endregion
		}

        /// <summary>
        /// Print document
        /// </summary>
        private void nbiPrint_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // This link prints through Print_Bulk with a one-document batch, unlike PrintRequest.
            PrintDocument();
        }

        /// <summary>
        /// Print document
        /// </summary>
        private void PrintDocument()
        {
            #region Variables

            // One document goes into each of the two lists. Print_Bulk pairs ids and revision
            // numbers by position.
            int iDocs = 1;
            int iRevNo = -1;
            int iReturn = -1;
            string sMessage = string.Empty;
            ArrayList arrIds = new ArrayList(iDocs);
            ArrayList arrNos = new ArrayList(iDocs);
            DocumentTools clsDoc = new DocumentTools(ref oTools);
            bool bDocExists = false;
            int iDrawingId = -1;
            DataSet dsPrintDetails = new DataSet();

            #endregion

            #region Code

            // Exceptions in this block, such as a missing details row, are swallowed without a
            // message or a log entry.
            try
            {
                // Printing needs a successful existence check and an existing document. Each
                // failure shows its own warning.
                iReturn = clsDoc.IsDocumentExists(iDocID, ref bDocExists, ref sMessage);
                if (iReturn != 1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (bDocExists == false)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), 708017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A TryParse that fails writes 0, so iRevNo becomes 0 rather than keeping its
                // initial -1.
                Int32.TryParse(oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDrawingId);
                Int32.TryParse(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRevNo);
 
                arrIds.Add(iDrawingId);
                arrNos.Add(iRevNo);

                // A result other than 1 shows the service message. Success returns without any
                // confirmation.
                iReturn = clsDoc.Print_Bulk(arrIds, arrNos, ref dsPrintDetails, ref sMessage);
                if (iReturn != 1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                return;
            }
            catch
            { }
            finally
            {
                clsDoc = null;
            }
            #endregion
        }
        #endregion Main Functions
            #region Electronic signature helpers

        /// <summary>
        /// Asks how to sign: Yes signs the Specter electronically (returns true), No goes on to
        /// sign the file itself (ContinueClicked), Cancel does nothing.
        /// </summary>
        private bool PromptElectronicSignature()
        {
            // Resetting first keeps an earlier No answer from carrying over into this prompt.
            ContinueClicked = false;
            DialogResult dRes = MessageBox.Show("Sign the Specter of this document electronically?\nNo signs the document file itself.", oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dRes == DialogResult.Yes)
            {
                // SelectedItem is changed only on Yes, which makes the later log entry read as an
                // electronic signature.
                SelectedItem = 1;
                return true;
            }
            // No sets ContinueClicked to true. Cancel or closing the dialog leaves it false, so
            // the caller stops.
            ContinueClicked = dRes == DialogResult.No;
            return false;
        }

        /// <summary>
        /// The Specters of the document; returns their number, or -1 on error.
        /// </summary>
        private int GetSpecterDetails(ref DataSet roSpecterSettings, ref string rsMessage)
        {
            // The lookup uses the form's iDocRevNo field, not the INT_REV_NO column of the details
            // row.
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            // Any result below 1 from the configuration lookup is reported as -1. The detail is
            // left in rsMessage.
            if (oDocTools.Get_SpecterFileConfiguration(iDocID, iDocRevNo, ref roSpecterSettings, ref rsMessage) < 1)
                return -1;
            // A null dataset or one without tables counts as 0 Specters, which makes the caller
            // create one.
            return (roSpecterSettings != null && roSpecterSettings.Tables.Count > 0) ? roSpecterSettings.Tables[0].Rows.Count : 0;
        }

        /// <summary>
        /// Guards against missing document details, clears the signed flag, and passes GENO_KEY and
        /// the original file name of the first row on to the main-file signing.
        /// </summary>
        private void ProcessElectronicSignatue(int iDocId, int iIntRevNo, int iOrderId)
        {
            if (oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0) return;
            // The flag is cleared before the call, so a signing that ends early leaves it false.
            bIsStampedORSigned = false;
            // GENO_KEY is converted through oTools.ConvertToInt before it is passed on.
            ProcessElectronicSignatureForMainFile(iDocId, iIntRevNo, iOrderId, oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString()), oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
        }

        /// <summary>
        /// Puts the user's signature on the local copy of the file with the application of its
        /// type; bIsStampedORSigned tells whether it was done.
        /// </summary>
        private void StampSignature(int iDocId, string sFileNameWithPath, string sSignFilePath, int iOrderId, int iStartPage)
        {
            int iReturn = -1;
            string sMessage = string.Empty;
            // Cleared first, so every early exit reports that nothing was signed.
            bIsStampedORSigned = false;
            // An empty signature path or a missing local file returns at once, with no message.
            if (sSignFilePath.Length == 0 || !System.IO.File.Exists(sFileNameWithPath)) return;
            // The extension is compared in upper case. Any extension other than the three families
            // leaves iReturn at -1, with no message because sMessage is empty.
            string sExt = System.IO.Path.GetExtension(sFileNameWithPath).ToUpper();
            if (sExt == ".DOC" || sExt == ".DOCX")
                iReturn = new AppLink.Word_Interface().Word_SetSignature(sFileNameWithPath, ref iStartPage, ref sMessage);
            else if (sExt == ".XLS" || sExt == ".XLSX")
                iReturn = new AppLink.Excel_Interface().Excel_SetSignature(sFileNameWithPath, ref iStartPage, ref sMessage);
            else if (sExt == ".DWG")
                iReturn = new AppLink.AutoCAD_Interface().AutoCad_SetSignature(sFileNameWithPath, ref sMessage);
            // A failure message from the Office or AutoCAD interface is shown only when one was
            // returned.
            if (iReturn != 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The flag becomes true only when the interface returned exactly 1.
            bIsStampedORSigned = iReturn == 1;
        }

        #endregion
    }
}
