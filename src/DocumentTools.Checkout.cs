/*
 * Handles three document actions: checking in a replacement file, checking a document out, and
 * undoing a checkout. Each one checks security or prerequisites first, then builds a request row
 * from a schema that Nucleus_GateWay.cDocument supplies, then calls the gateway. Replace_Doc shows
 * a comments dialog, strips signatures from the chosen files, calls Replace and re-reads the
 * document details. Checkout validates the request, then opens the checkout window, which replaces
 * the caller's DataSet. UndoCheckout undoes the checkout on the server, refreshes the checkout
 * status, may delete local copies and drops the file from the watcher XML. All of them share
 * oTools and instance fields such as bReplaceCancelled, bCheckOutCancelled, iAllowRevSecurity and
 * oDsXrefChild.
 */
using Shared; using Nucleus_GateWay; using WSecurity; using AppLink;
namespace Document
{
	public partial class DocumentTools : System.IDisposable
	{
		/// <summary>
		/// Returns 1 on success and -1 on failure, with the reason in rsErr. It also returns -1
		/// when the dialog hands back no INPUT_MAIN rows, and in that case rsErr is not set and
		/// nothing is logged. roDs is filled from Get_DocumentDetails before the security checks
		/// and is read again after the replacement.
		/// </summary>
		public int Replace_Doc(int viDocID, ref System.Data.DataSet roDs, ref string rsErr)
		{
			int iReturn = -1;
			// Stays true up to the check below because it is only passed by reference to the
			// dialog after that check, so the replacement block always runs.
			bool bIsChecked = true;
			int iTempFileID = -1;
			int iTempFileComposition = -1;
			string sMessage = string.Empty;
			string Replace_Dir = string.Empty;
			System.Data.DataSet dsReplaceTempFileURL = new System.Data.DataSet();
			string[] ssql = new string[1];
			System.Data.DataSet dsTempDataSet = new System.Data.DataSet();
			WSecurity.Tools oWSecTools = new WSecurity.Tools(ref oTools);
			Workflow.cWorkFlow objWrkFlw = new Workflow.cWorkFlow(ref oTools);
			// Stores the id in the instance field iDocId before any of the calls below run.
			iDocId = viDocID;
			try
			{
				//Saving it recent item
				oTools.saveRecentItems(viDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);
				// Must return exactly 1; any other result throws with rsErr as the message, so the
				// catch passes the detail lookup's error through unchanged.
				iReturn = Get_DocumentDetails(viDocID, ref roDs, ref rsErr);
				if (!(iReturn == 1))
				{
					throw new System.Exception(rsErr);
				}
				Shared.NucleusEnumerators.SecurityAccess userAccess = Shared.NucleusEnumerators.SecurityAccess.None;
				// The security gateway is created once and then kept on the instance for later
				// calls.
				if (oNucSecurity == null)
				{
					oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
				}
				// Either a non-SUCCESS code or an access level of None aborts the method; a null
				// rsErr becomes an empty message.
				eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(viDocID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, Shared.NucleusEnumerators.Document.Security.CheckIN, oTools.LoginName, ref userAccess, out rsErr);
				if (eSuccess != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS || userAccess == Shared.NucleusEnumerators.SecurityAccess.None)
				{
					throw new System.Exception(rsErr ?? string.Empty);
				}
				if (roDs != null)
				{
					if (roDs.Tables.Count > 0)
					{
						if (roDs.Tables[0].Rows.Count > 0)
						{
							// When DOC_STATUS, once trimmed, is "4", the CheckINAsChecked right is
							// needed as well, and userAccess is overwritten by this second check.
							if (roDs.Tables[0].Rows[0]["DOC_STATUS"].ToString().Trim().Equals("4"))
							{
								eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(viDocID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, Shared.NucleusEnumerators.Document.Security.CheckINAsChecked, oTools.LoginName, ref userAccess, out rsErr);
								if (eSuccess != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS || userAccess == Shared.NucleusEnumerators.SecurityAccess.None)
								{
									throw new System.Exception(rsErr ?? string.Empty);
								}
							}
						}
					}
				}
				Nucleus_GateWay.cDocument oDocCol = null;
				oDocCol = new Nucleus_GateWay.cDocument(ref oTools);
				if (bIsChecked)
				{
					//Bring up Comments screen
					//pass the sReplace temp path

					//When we from MReplace form already we are disp form so we aviod showing this screen 
					//by using this flag we can avoid 
					if (!bIScallMReplace)
					{
						// The dialog only appears when bIScallMReplace is false; it supplies the
						// replacement DataSet and the cancel flag.
						frmCheckInComments objCheckIn = new frmCheckInComments(ref oTools, ref roDs, viDocID, ref bIsChecked);
						// A non-empty sReplace_Path fills in the dialog's replacement path
						// beforehand.
						if (sReplace_Path.Length > 0)
							objCheckIn.sReplacePath = sReplace_Path;
						objCheckIn.ShowDialog();
						dsReplaceTempFileURL = objCheckIn.ReplaceTempFileURL;
						if (objCheckIn.bReplaceCancelled)
							bReplaceCancelled = true;
						else
							bReplaceCancelled = false;
						// Copying the flag onto oTools lets code that holds oTools, not this
						// object, see that the replacement was cancelled.
						oTools.ReplaceCancelled = bReplaceCancelled;
					}
					// Row presence is tested on the table named INPUT_MAIN, while the ids are read
					// from Tables[0]. int.TryParse writes 0 when parsing fails, so an unreadable
					// FILE_ID becomes 0, not -1.
					if (dsReplaceTempFileURL != null && dsReplaceTempFileURL.Tables.Count > 0 && dsReplaceTempFileURL.Tables["INPUT_MAIN"].Rows.Count > 0)
					{
						int.TryParse(dsReplaceTempFileURL.Tables[0].Rows[0]["FILE_ID"].ToString(), out iTempFileID);
						int.TryParse(dsReplaceTempFileURL.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iTempFileComposition);
					}
					else
					{
						return -1;
					}
					if (!bReplaceCancelled)
					{
						//Deleting all signatures of the replaced files.
						if (dsReplaceTempFileURL != null)
						{
							if (dsReplaceTempFileURL.Tables.Count > 0)
							{
								if (dsReplaceTempFileURL.Tables[0].Rows.Count > 0)
								{
									Utilities.DocumentTools objUtilsDocTools = new Utilities.DocumentTools(ref oTools);
									// Signatures are removed for every returned file before
									// Replace runs. The first failure throws, and rows already
									// handled stay without signatures. An id that will not parse
									// is passed as 0.
									for (int i = 0; i < dsReplaceTempFileURL.Tables[0].Rows.Count; i++)
									{
										int iReplaceFileId = -1;
										int.TryParse(dsReplaceTempFileURL.Tables[0].Rows[i]["FILE_ID"].ToString(), out iReplaceFileId);
										if (!(objUtilsDocTools.DeleteSignaturesMainFile(iReplaceFileId, out rsErr) == 1))
										{
											throw new System.ApplicationException(rsErr);
										}
									}
								}
							}
						}
						// Replace gets the whole dialog DataSet. On -1 the method returns at once
						// and skips the metadata screen and the refresh of roDs.
						iReturn = Replace(dsReplaceTempFileURL, ref rsErr);
						if (iReturn == -1)
							return -1;
						//displaying metadata screen if any mandatory metadata is blank
						if (iReturn != -1 && !bFromDocDetails)
						{
							// The metadata screen opens only when the caller is not the document
							// details view and some mandatory custom property is blank. Show's
							// result is stored, but the method still returns 1.
							if (IsMandatoryCustomPropertyBlank(viDocID, ref rsErr))
							{
								iReturn = Show(viDocID, ref rsErr);
							}
						}
					}
					else
					{
						// On cancel, iReturn still holds the 1 from the detail lookup, so the
						// caller gets 1 with the cancel message in rsErr and must check
						// oTools.ReplaceCancelled.
						rsErr = WMsg.MsgManager.GetMessage("M_6610");
						return iReturn;
					}
					// roDs is refreshed after the replacement. Its return code is not examined,
					// and the method returns 1 whatever it is.
					iReturn = Get_DocumentDetails(viDocID, ref roDs, ref rsErr);
				}
				return 1;
			}
			catch (System.Exception exc)
			{
				// Logging sits in its own try so a failure while logging cannot hide the original
				// error.
				rsErr = exc.Message;
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
				}
				catch { }
				return -1;
			}
			finally
			{
				objWrkFlw = null;
				oWSecTools = null;
			}
		}

		/// <summary>
		/// Returns 1 once the checkout window has closed, including when the user pressed Cancel,
		/// and -1 otherwise. The goto Out paths reset the status message and the cursor before
		/// returning.
		/// </summary>
		public int Checkout(int viDocID, ref System.Data.DataSet roDs, ref string rsErr)
		{
			int iReturn = -1;
			int iCheckOutStatus = -1;
			string Cout_Dir = string.Empty;
			string sMessage = string.Empty;
			System.Data.DataSet dsTemp = new System.Data.DataSet();
			System.Data.DataSet dsTemp2 = new System.Data.DataSet();
			System.Windows.Forms.DialogResult objDialogResult = System.Windows.Forms.DialogResult.None;
			string[] ssql = new string[1];
			// Both the status text and the wait cursor are restored at the Out label.
			oTools.Msg("Reading document details...");
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				//Retrive Doc detials
				iReturn = Get_DocumentCheckoutDetails(viDocID, ref roDs, ref rsErr);
				if (!(iReturn == 1))
				{
					throw new System.ApplicationException(rsErr);
				}
				// An empty result leaves iCheckOutStatus at -1 and jumps to Out. The no-table and
				// no-row cases differ only in the number passed to GetMessage.
				if (roDs.Tables.Count == 0)
				{
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5976"), 700036, true);
					//- Retrived Document Details is empty
					goto Out;
				}
                if (roDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5976"), 700037, true);
                    //- Retrived Document Details is empty
                    goto Out;
                }

				////*************************check whether this requested counout file size exceeds max capacity****************************////
				int iFileId = 0;
				// The capacity check only runs when FILE_ID is present. Otherwise iFileId stays 0,
				// and that 0 goes into the request row.
				if ((roDs != null) && (roDs.Tables.Count > 0) && (roDs.Tables[0].Rows.Count > 0) && (roDs.Tables[0].Columns.Contains("FILE_ID")))
				{
					int.TryParse(roDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
					// Any result other than 1 ends the checkout with -1 and keeps the reason this
					// call wrote into rsErr.
					iReturn = oTools.CanCopyFileToLocalServer(iFileId, out rsErr);
					if (!(iReturn == 1))
					{
						goto Out;
					}
				}
				int iRevIndexValue = -1;
				string sRevValue = string.Empty;
				int iRevSeriesID = -1;
				if ((roDs != null) && (roDs.Tables.Count > 0) && (roDs.Tables[0].Rows.Count > 0))
				{
					// The user revision values are copied unchanged into the request; an index or
					// series that will not parse becomes 0.
					int.TryParse(roDs.Tables[0].Rows[0]["USER_REV_NO_INDEX"].ToString(), out iRevIndexValue);
					sRevValue = roDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
					int.TryParse(roDs.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iRevSeriesID);
				}
				Nucleus_GateWay.cDocument oDocCol = new Nucleus_GateWay.cDocument(ref oTools);
				System.Data.DataSet dsMain = null;
				if (!(oDocCol.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.CHECKOUT, out dsMain, out sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
				{
					throw new System.Exception(sMessage);
				}
				string CoutDirectory = "Dummy";
				System.Data.DataRow RowMain = null;
				// The row has to come from the CHECKOUT schema table so its columns match what
				// ValidateCheckOut expects; MAC_ID records the local machine name.
				RowMain = dsMain.Tables["INPUT_MAIN"].NewRow();
				RowMain["PROCESS_ID"] = 1;
				RowMain["FILE_ID"] = iFileId;
				RowMain["MAC_ID"] = System.Windows.Forms.SystemInformation.ComputerName;
				RowMain["COUT_PATH"] = CoutDirectory;
				RowMain["COUT_COMMENT"] = CoutDirectory;
				RowMain["USER_REV_NO_INDEX"] = iRevIndexValue;
				RowMain["USER_REV_NO_VALUE"] = sRevValue;
				RowMain["USER_REV_SERIES_ID"] = iRevSeriesID;
				dsMain.Tables["INPUT_MAIN"].Rows.Add(RowMain);
				int iIsRevBlankCheckRequired = 0;
				System.Data.DataSet dsRequirementTable = new System.Data.DataSet();
				// A result of -1 throws. A missing or unreadable USER_REVISION_REQUIRED flag
				// leaves iIsRevBlankCheckRequired at 0.
				if ((int)oDocCol.CheckoutPrerequisites(viDocID, out dsRequirementTable, out sMessage) == -1)
				{
					throw new System.Exception(sMessage);
				}
				if ((dsRequirementTable != null) && (dsRequirementTable.Tables.Count > 0) && (dsRequirementTable.Tables[0].Rows.Count > 0))
				{
					int.TryParse(dsRequirementTable.Tables[0].Rows[0]["USER_REVISION_REQUIRED"].ToString(), out iIsRevBlankCheckRequired);
				}
				// The flag chooses the check: USER_REVISION_REQUIRED = 1 gives iAllowRevSecurity =
				// 0 and a Write security check, and any other value gives 1 and ValidateCheckOut.
				iAllowRevSecurity = iIsRevBlankCheckRequired == 1 ? 0 : 1;
				if (iAllowRevSecurity == 0)
				{
					// Like oNucSecurity, this security object is created once and kept on the
					// instance.
					if (oCsecurity == null)
					{
						oCsecurity = new WSecurity.CSecurity(ref oTools);
					}
					bSecurity = false;
					iReturn = 1;
					bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Write, out rsErr);
					//If there is any exception or Verification failure then return to calling function with fail code
					if (!bSecurity)
					{
						iReturn = 0;
						iCheckOutStatus = -1;
						throw new System.Exception(rsErr ?? string.Empty);
					}
				}
				else
				{
					// On failure, PROCESS_DETAILS rows with no ERROR_CODE 50210 bring up the help
					// window and return -1. If some row carries 50210, the checkout carries on. A
					// missing or empty table throws sMessage.
					if (!(oDocCol.ValidateCheckOut(ref dsMain, out sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
					{
						if (dsMain.Tables.Contains("PROCESS_DETAILS") && dsMain.Tables["PROCESS_DETAILS"].Rows.Count > 0)
						{
							System.Data.DataRow[] oRow = dsMain.Tables["PROCESS_DETAILS"].Select("ERROR_CODE = 50210");
							if (oRow != null && oRow.Length==0)
							{
								int iRetValN = -1;
								Nucleus_GateWay.cUtilities oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
								System.Data.DataSet oDSTemp = new System.Data.DataSet();
								// Merge copies the details table into a new DataSet, which is the
								// form the help window accepts.
								oDSTemp.Merge(dsMain.Tables["PROCESS_DETAILS"]);
								oUtils.ShowHelpWindow(oDSTemp, "Failed to check out the document", -1, out iRetValN);
								// This path returns straight away without passing through Out.
								return iCheckOutStatus;
							}
						}
						else
						{
							throw new System.Exception(sMessage);
						}
					}
				}
				// The recent-items entry is only written once the validation above has passed;
				// this call can overwrite rsErr.
				oTools.saveRecentItems(viDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);

				Utilities.DocumentTools oUtilsDocTools = new Utilities.DocumentTools();
				// The window fills dsTemp and the dialog result from the details in roDs.
				oUtilsDocTools.CheckOutWindowHide(ref oTools, ref roDs, viDocID, ref dsTemp, ref objDialogResult);
				// The caller's roDs is replaced by the window's DataSet, not the details read
				// earlier. A Cancel only sets bCheckOutCancelled.
				roDs = null;
				roDs = dsTemp;
				//If Cancel is Pressed then Cout is not executed
				if (objDialogResult == System.Windows.Forms.DialogResult.Cancel)
					bCheckOutCancelled = true;
				else
					bCheckOutCancelled = false;

			}
			catch (System.Exception exc)
			{
				rsErr = exc.Message;
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
				}
				catch { }
				goto Out;
			}
			// Reached only when the try finishes without an exception, so a cancelled window still
			// returns 1.
			iCheckOutStatus = 1;
		Out:
			oTools.Msg();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return iCheckOutStatus;
		}

		/// <summary>
		/// Used to call Undocheckout of DataSet containig more than on file id
		/// </summary>
		public int UndoCheckout(ref System.Data.DataSet roDs, ref string rsErr)
		{
			int i = -1;
			int iReturn = 1;
			string sError = string.Empty;
			try
			{
				// Each row's IDOC_ID is undone on its own. A failure writes its error into that
				// row's REASON and sets the result to -1, and the loop moves on. An exception,
				// such as an IDOC_ID that will not convert or a missing REASON column, stops the
				// loop and returns -1.
				foreach (System.Data.DataRow rwDocids in roDs.Tables[0].Rows)
				{
					i = System.Convert.ToInt32(rwDocids["IDOC_ID"].ToString());
					if (UndoCheckout(i, ref sError) < 0)
					{
						rwDocids["REASON"] = sError;
						iReturn = -1;
					}
				}
				// Commits the REASON edits so every row is left in the Unchanged state.
				roDs.AcceptChanges();
				return iReturn;
			}
			catch (System.Exception ex)
			{
				iReturn = -1;
				rsErr = ex.Message;
				return iReturn;
			}
			finally { }
		}

		/// <summary>
		/// Returns 1 on success, -1 otherwise. Everything runs in one try, so an exception during
		/// local cleanup or the watcher update returns -1 even after the server undo has succeeded.
		/// </summary>
		public int UndoCheckout(int viDocID, ref string rsErr)
		{
			int i = -1;
			int iReturn = -1;
			string sPath = string.Empty;
			string sMessage = string.Empty;
			string[] ssql = new string[1];
			string[] ssqlStageUpdate = new string[1];
			System.Data.DataSet dsTemp = new System.Data.DataSet();
			System.Data.DataSet dsTemp2 = new System.Data.DataSet();
			System.Data.DataTable dtLocalFileDel = new System.Data.DataTable();
			System.Data.DataRow[] drFileId=null;
			System.Data.DataSet dsTempWatcherXml = new System.Data.DataSet();
			Nucleus_GateWay.cDocument oDocCol;
			System.Data.DataSet dsMainUndo = null;
			System.Data.DataSet dsFileId = null;
			System.Data.DataRow rowMain = null;
			string sWatcherXml = string.Empty;
			try
			{
				oDocCol = new Nucleus_GateWay.cDocument(ref oTools);
				//Get UndoCheckout schema
				if (!(oDocCol.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.UNDO_CHECKOUT, out dsMainUndo, out sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
				{
					throw new System.Exception(sMessage);
				}
				System.Text.StringBuilder oStrBld = new System.Text.StringBuilder();
				// Joins DOC_INFO with FILE_INDEX for this document to get the file id,
				// composition, checkout path, original name and internal revision that later steps
				// need.
				oStrBld.Append("*,SELECT ORIGINAL_F_NAME,FILE_COMPOSITION,DI.FILE_ID,FI.COUT_PATH,DI.IDOC_ID,DI.INT_REV_NO");
				oStrBld.Append(" FROM DOC_INFO DI ");
				oStrBld.Append(" INNER JOIN  FILE_INDEX FI ");
				oStrBld.Append(" ON DI.FILE_ID = FI.FILE_ID ");
				oStrBld.Append(" WHERE DI.IDOC_ID =  N'");
				oStrBld.Append(viDocID.ToString());
				oStrBld.Append(" '");
				ssql[0] =oStrBld.ToString();
				// Throws M_5971 when GetData does not return 1, gives null or no tables, or
				// returns no rows. The row count is only read once the first part has confirmed a
				// table exists.
				if (!(oTools.GetData(oTools.Native , ssql , out dsFileId , out sMessage) == 1 && dsFileId != null && dsFileId.Tables.Count >= 1) || dsFileId.Tables[0].Rows.Count < 1)
				{
					throw new System.Exception(WMsg.MsgManager.GetMessage("M_5971"));  
				}
				// Only PROCESS_ID and FILE_ID are filled; AcceptChanges marks the row Unchanged
				// before the gateway call.
				rowMain = dsMainUndo.Tables["INPUT_MAIN"].NewRow();
				rowMain["PROCESS_ID"] = 1;
				rowMain["FILE_ID"] = dsFileId.Tables[0].Rows[0]["FILE_ID"]; 
				dsMainUndo.Tables["INPUT_MAIN"].Rows.Add(rowMain);
				dsMainUndo.AcceptChanges();
				if (!(oDocCol.UndoCheckOut(ref dsMainUndo, out sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
				{
					throw new System.Exception(sMessage);
				}
				// Refresh_CheckOutStatus takes a table of document ids, so a one-row IDOC_ID table
				// is built for this document.
				System.Data.DataTable urDataTable = new System.Data.DataTable();
				urDataTable.Columns.Add("IDOC_ID");
				System.Data.DataRow urDataRow = urDataTable.NewRow();
				urDataRow["IDOC_ID"] = viDocID;
				urDataTable.Rows.Add(urDataRow);
				urDataTable.AcceptChanges();
				//Refresh Checout status to -1.
				oTools.Refresh_CheckOutStatus(urDataTable);
				//delete local file only if user has permission
				//Delete local file only for single file document types
				if (System.Convert.ToInt32(dsFileId.Tables[0].Rows[0]["FILE_COMPOSITION"]) != 1)
				{
					// The login name goes through CompileSQL before it is placed inside the quoted
					// N'' literal.
					ssql[0] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
					iReturn = oTools.GetData(oTools.Native, ssql, out dsTemp, out rsErr);
					if ((dsTemp != null) && (dsTemp.Tables.Count > 0) && (dsTemp.Tables[0].Rows.Count > 0))
					{
						// DefaultView.ToTable makes a separate copy of the result table.
						dtLocalFileDel = dsTemp.Tables[0].DefaultView.ToTable();
						if ((dtLocalFileDel != null) && (dtLocalFileDel.Rows.Count > 0))
						{
							sPath = System.Convert.ToString(dsFileId.Tables[0].Rows[0]["COUT_PATH"]);
							if ((System.Convert.ToInt32(dtLocalFileDel.Rows[0]["LOCAL_FILE_DELETION"].ToString()) == 1) && (sPath != ""))
							{
								//if it is CAD file type dll need to unload 
								if (dsFileId.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() != string.Empty)
								{
									bool IsLink = false;
									// The choice between the two deletion branches depends only on
									// the original file's extension.
									IsLink = IsLinkingEnabled(System.IO.Path.GetExtension(dsFileId.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), -2);
									if (IsLink)
									{
										Utilities.DocumentTools oUTool = new Utilities.DocumentTools(ref oTools);
										// A -1 shows a warning only for that one exact message.
										// Other failures stay silent, and rsErr can still hold
										// text when the method returns 1.
										iReturn = oUTool.FileDelete(System.Convert.ToInt32(dsFileId.Tables[0].Rows[0]["IDOC_ID"].ToString()), System.Convert.ToInt32(dsFileId.Tables[0].Rows[0]["INT_REV_NO"].ToString()), sPath, out rsErr);
										if (iReturn == -1)
										{
											if (rsErr.Trim().Equals("Deletion failed as the file is open in the another application"))
												System.Windows.Forms.MessageBox.Show("Failed to delete as the file is open in another application.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
										}
										//File deletion for Crossreference files
										if (oDsXrefChild != null)
										{
											// Each cross-reference child's COUT_PATH is deleted if
											// the file exists. A file in use first has the CAD
											// link start hidden, close the document without saving
											// and quit. Each row has its own try, so one failure
											// is logged and the loop continues.
											if (oDsXrefChild.Tables.Count > 0)
											{
												if (oDsXrefChild.Tables[0].Rows.Count > 0)
												{
													int irow = 0;
													string sFilePath = string.Empty;
													for (irow = 0; irow < oDsXrefChild.Tables[0].Rows.Count; irow++)
													{
														try
														{
															sFilePath = oDsXrefChild.Tables[0].Rows[irow]["COUT_PATH"].ToString();
															//if the file exists
															if (System.IO.File.Exists(sFilePath))
															{
																if (oUTool.FileInUse(sFilePath))
																{
																	AppLink.WrenchAutoCADLink ocad = new AppLink.WrenchAutoCADLink(ref oTools);
																	if ((ocad.StartAutoCAD(AppLink.WrenchAutoCADLink.ShowMode.SCHidden, out rsErr) == AppLink.WrenchAutoCADLink.ReturnCodes.SUCCESS))// IF CAD is opened
																	{
																		ocad.CloseDocument(AppLink.WrenchAutoCADLink.SaveMode.NOSAVE, out rsErr);
																		ocad.QuitApplication(out rsErr);
																	}
																}
																System.IO.File.Delete(sFilePath);
															}
														}
														catch (System.Exception exc)
														{
															try
															{
																oTools.ErrorLog(exc.Message.ToString(), exc.Message.ToString(), "LinkDocument", "DocumentTools", "Document");
															}
															catch { }
														}
													}
												}
											}
										}
									}
									else
									{
										// An unlinked file is only deleted when CanWrite confirms
										// the path can be written; otherwise the user is told and
										// the file is kept.
										bool bCanFileDeleted = true;
										string ReadMsg = string.Empty;

										//check whereas file is still in read only mode
										if (!oTools.CanWrite(sPath, out ReadMsg))
										{
											System.Windows.Forms.MessageBox.Show("The local file will not be deleted as the document is already opened for editing.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
											bCanFileDeleted = false;
										}

										if (bCanFileDeleted)
											System.IO.File.Delete(sPath);
									}
								}
							}
						}
					}
				}
				//to Update the WatcherXml file
				sWatcherXml = System.IO.Path.Combine(oTools.LocalUserAppDataPath, "WrenchFileWatcher.xml");
				// The watcher XML lives in the user's local app data; when it is missing, the
				// DataSet stays empty and the update is skipped.
				if (System.IO.File.Exists(sWatcherXml))
				{
					dsTempWatcherXml.ReadXml(sWatcherXml);
				}
				if ((dsTempWatcherXml != null) && (dsTempWatcherXml.Tables.Count > 0) && (dsTempWatcherXml.Tables[0].Rows.Count > 0))
				{
					// Only the first entry that matches this FILE_ID is removed, and the file is
					// rewritten only when there was a match.
					drFileId = dsTempWatcherXml.Tables[0].Select("FILE_ID=" + dsFileId.Tables[0].Rows[0]["FILE_ID"].ToString());
					if (drFileId.Length > 0)
					{
						dsTempWatcherXml.Tables["FILE_INFO"].Rows.Remove(drFileId[0]);
						dsTempWatcherXml.WriteXml(sWatcherXml);
					}
					dsTempWatcherXml = null;
					drFileId = null;
				}
			}
			catch (System.Exception exc)
			{
				rsErr = exc.Message;
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
				}
				catch { }
				goto Out;
			}
			// i becomes 1 only when the try runs to its end; the catch jumps past this line and
			// leaves -1.
			i = 1;
		Out:
			return i;
		}
	}
}
