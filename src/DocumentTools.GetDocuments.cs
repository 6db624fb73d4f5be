/*
 * Opens documents for viewing and shows modal document search dialogs on behalf of callers. The
 * two View overloads call ViewDocuments, the security check and the specter configuration. They
 * then run a two-statement query to decide whether to open an associated document, the file viewer
 * or a details window. Every Get_Documents variant configures and shows an frmAdvancedSearch
 * modal, copies its coDs result into the caller's DataSet when one is set, and disposes the form.
 * These methods share the instance state oTools, oCsecurity and bSecurity, and read the flags
 * bIsOld, bCalledForNoDepdency, bCalledForTransDocAdd and Window_Doc_SearchCall.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Utilities;
using Shared;

namespace Document
{
	public partial class DocumentTools : IDisposable
	{
		#region View Document
		/// <summary>
		/// Views the document of the given revision
		/// </summary>
		/// <param name="viDocID">viDocID ( int )</param>
		/// <param name="viRevisionNo">viRevisionNo ( int )</param>
		/// <param name="rsErr">rsErr ( string )</param>
		/// <returns>Int</returns>
		public int View(int viDocID, int viRevisionNo, ref string rsErr)
		{
			// Nothing beyond the first call happens unless ViewDocuments returns 0; any other
			// value it returns is passed back unchanged. After that, 0 means a security refusal,
			// -1 means failure, and 1 comes from the association query or View_Associated.
			int iRetVal = -1;
			int iAssoDocID = -1;
			int iFileLimt = 0;
			int iSpecFileSize = 0;
			// oDs is filled by ViewDocuments and is used only as the data source of the details
			// grid offered when viewing is refused.
			System.Data.DataSet oDs = new System.Data.DataSet();
			string[] saQuery = new string[1];
			System.Data.DataSet oDataSet = null;
			
			WSecurity.Tools oSec = new WSecurity.Tools(ref oTools);
			Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
			 FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
			Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
			
			try
			{

				// This overload passes -1 as the version argument, where the other overload passes
				// viVersionNo through.
				iRetVal=ViewDocuments(viDocID,viRevisionNo,-1,ref oDs,ref rsErr);
				if(iRetVal == 0)
				{
					// A 0 result that still carries a message in rsErr is turned into -1, so
					// callers see a failure rather than a refusal.
					if(rsErr.Length > 0)
					{
						iRetVal = -1;
						return iRetVal;
					}

					string stErrMsg=string.Empty;

					// When bIsOld is set, the security check and the specter question are skipped,
					// and so is the association handling further down.
					if(!bIsOld)//Used For Old Doc WF
					{
						// oCsecurity is created on first use and kept in the field, so later calls
						// on this instance reuse the same object.
						if(oCsecurity == null)
							oCsecurity =new WSecurity.CSecurity(ref oTools);

						bSecurity = false;

						// A refusal counts only when SM_CheckSecurity returns false and also fills
						// stErrMsg. A false result with an empty message lets the view carry on.
						bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT,viDocID,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.VIEW,ref stErrMsg);
						if(!bSecurity && stErrMsg != string.Empty)
						{
							// The refusal returns 0 rather than -1. The details grid is offered
							// only if ViewDocuments returned rows to list.
							iRetVal = 0;
							if(oDs!=null &&oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
							{
								if(System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?",oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning)== System.Windows.Forms.DialogResult.Yes)
								{
									Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
									objHelpGrid.ShowDialog();
								}
							}
							else
								return iRetVal;
							return iRetVal;
						}
					}
					
					// iRetVal now holds the result of Get_SpecterFileConfiguration, and that is
					// the value returned if the user later declines the specter. The call also
					// sets iAssoDocID.
					iRetVal = oDocTools.Get_SpecterFileConfiguration(viDocID, -1, ref iAssoDocID, ref iFileLimt, ref iSpecFileSize, ref stErrMsg);
					// An iAssoDocID of -1 offers the details grid but does not stop the method;
					// execution continues to the association query.
					if(iAssoDocID == -1)
					{
						if(oDs!=null && oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
						{
							if(System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?",oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning)== System.Windows.Forms.DialogResult.Yes)
							{
								Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
								objHelpGrid.ShowDialog();
							}
						}
					}

					// A positive iAssoDocID means a specter is configured. Answering Yes, or the
					// default Button2 answer, continues on to the association query.
					if(iAssoDocID > 0 && !bIsOld)//Used For Old Doc WF
					{
						string stMsg = "You do not have enough rights to view the original document. Do you want to view the specter ?";
						if(System.Windows.Forms.MessageBox.Show(stMsg, oTools.ApplicationName,MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
						{
							if(oDs!=null && oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
							{
								System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?", oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning);
								Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
								objHelpGrid.ShowDialog();
							}
							else
								return iRetVal;
							// Both branches return the Get_SpecterFileConfiguration result held in
							// iRetVal.
							return iRetVal;
						}
					}

					// The batch holds two statements separated by ';'. Table 0 is the association
					// rows for this document and revision, newest version first, and table 1 is
					// the document's FILE_ID row.
					StringBuilder sbQuery = new StringBuilder();

					sbQuery.Append("*, SELECT DOC_ID_ASSO,AUTO_ATTACH FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + viDocID.ToString() +" AND ISNULL(LINK_OBJECT_TYPE,0) = N'");
					sbQuery.Append(Convert.ToString(0) +"' AND ASSOCIATION_TYPE = " + Convert.ToString(4));
					sbQuery.Append(" AND LINK_OBJECT_INT_REV_NO =" + viRevisionNo.ToString());
					sbQuery.Append(" ORDER BY LINK_OBJECT_VER_NO DESC");
					sbQuery.Append(";");
					sbQuery.Append("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID=" + viDocID.ToString());

					saQuery[0] = sbQuery.ToString();
					// GetData signals success with 1, and any other value is returned as is. From
					// here on, iRetVal is 1 unless a later step replaces it.
					iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDataSet,ref rsErr);
					if(iRetVal !=1)
					{
						return iRetVal;
					}
					int iAutoAttachSpecter = -1,iFileId=-1;
					// If fewer than two tables come back, none of the viewing steps run and the
					// method ends returning 1.
					if(oDataSet != null && oDataSet.Tables.Count > 1)
					{
						if(oDataSet.Tables[0].Rows.Count > 0)
						{
							// Only the first AUTO_ATTACH = 1 row is used. Its DOC_ID_ASSO replaces
							// the iAssoDocID set by Get_SpecterFileConfiguration.
							DataRow[] dr = oDataSet.Tables[0].Select("AUTO_ATTACH = 1");
							if(dr.Length>0)
							{
								int.TryParse(dr[0]["AUTO_ATTACH"].ToString(),out iAutoAttachSpecter);
								int.TryParse(dr[0]["DOC_ID_ASSO"].ToString(),out iAssoDocID);							
							}
						}

						// View specter only if attach specter option is on
						if(iAutoAttachSpecter==1)
						{
							// An auto-attached specter is opened in place of the document file.
							// Any result other than 1 from View_Associated becomes -1.
							iRetVal=oDocTools.View_Associated(iAssoDocID, ref rsErr);
							if(iRetVal!=1) return -1;
						}
						else if(oDataSet.Tables[1].Rows.Count > 0)
						{
							// This branch runs only when no auto-attach row was found and DOC_INFO
							// returned a FILE_ID row.
							int.TryParse(oDataSet.Tables[1].Rows[0]["FILE_ID"].ToString(),out iFileId);

							Shared.Enumerators.ControlSettings.ViewerSettings iErrType = Shared.Enumerators.ControlSettings.ViewerSettings.None;
							// GetViewer reports through iErrType whether a viewer exists; only the
							// NotAvailable value is checked.
							oFileManager.GetViewer(viDocID,viRevisionNo,-1,Shared.Enumerators.ControlSettings.ViewMode.View,ref iErrType,ref stErrMsg);
							if(Shared.Enumerators.ControlSettings.ViewerSettings.NotAvailable == iErrType)
							{
								// Answering No returns -1 at once. Answering Yes also ends with
								// -1, but with the M_6216 message text left in rsErr for the
								// caller.
								if(System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3888"), oTools.ApplicationName,MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
								{
									iRetVal = -1;
									return iRetVal;
								}
								
								iRetVal = -1;
								rsErr = WMsg.MsgManager.GetMessage("M_6216");
							}
							else
							{
								// This point is reached when a viewer is available. What follows
								// depends on how many association rows are not auto-attached.
								if(oDataSet.Tables[0].Rows.Count > 0 && !bIsOld)
								{
									DataRow[] dr = oDataSet.Tables[0].Select("AUTO_ATTACH <> 1");
									// With two or more such rows, a new DocumentTools instance
									// shows the details window for the document. With exactly one,
									// View_Associated is called with iAssoDocID. No auto-attach
									// row exists in this branch, so iAssoDocID still holds the
									// value from Get_SpecterFileConfiguration. With none, nothing
									// else is opened.
									if(dr.Length>1)
									{
										DocumentTools objdoc = new DocumentTools(ref oTools);
										objdoc.ShowMyDocDetails(viDocID);
									}
									else if(dr.Length==1)
									{
										iRetVal=oDocTools.View_Associated(iAssoDocID, ref rsErr);
										if(iRetVal!=1) return iRetVal;
									}
								}
								else
								{
									// Having no association rows, or bIsOld being set, returns -1
									// even though a viewer was available.
									iRetVal=-1;
									return iRetVal;
								}

								// For example, two non-auto rows give 1 after the details window,
								// and zero rows also give 1.
								return iRetVal;
							}
						}
					}
				}
				if(iRetVal==-1)
				{
					return iRetVal;
				}

				return iRetVal;
			}
			catch(Exception oEx)
			{
				// Any exception is reported through rsErr and the error log, then turned into -1.
				// A failure while logging is swallowed so the original message survives.
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				iRetVal = -1;
				return iRetVal;
			}
			finally
			{
				// Setting these locals to null only drops references; nothing is disposed here.
				oDocTools = null;
				oFileManager = null;
				oSec=null;
				oDs = null;
			}
		}

		/// <summary>
		/// Views the document of the given revision and version
		/// </summary>
		/// <param name="viDocID">viDocID ( int )</param>
		/// <param name="viRevisionNo">viRevisionNo ( int )</param>
		/// <param name="viVersionNo">viVersionNo ( int )</param>
		/// <param name="rsErr">rsErr ( string )</param>
		/// <returns>Int</returns>
		public int View(int viDocID, int viRevisionNo,int viVersionNo, ref string rsErr)
		{
			// This overload follows the same steps as the one above, passing viVersionNo to
			// ViewDocuments, GetViewer and the association query. It does not turn a 0 result with
			// text in rsErr into -1, and it ignores bIsOld. Errors in the catch block fall through
			// to the final return instead of returning inside it.
			int iRetVal = -1;
			int iAssoDocID = -1;
			int iFileLimt = 0;
			int iSpecFileSize = 0;
			System.Data.DataSet oDs = new System.Data.DataSet();
			string[] saQuery = new string[1];
			System.Data.DataSet oDataSet = null;
			
			WSecurity.Tools oSec = new WSecurity.Tools(ref oTools);
			Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
			FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
			Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);

			try
			{

				// The version is passed to ViewDocuments instead of the -1 used by the other
				// overload.
				iRetVal=ViewDocuments(viDocID,viRevisionNo,viVersionNo,ref oDs,ref rsErr);
				if(iRetVal == 0)
				{
					string stErrMsg=string.Empty;

					// The security check always runs here, because no bIsOld test guards it.
					if(oCsecurity == null)
						oCsecurity =new WSecurity.CSecurity(ref oTools);

					bSecurity = false;

					bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT,viDocID,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.VIEW,ref stErrMsg);
					if(!bSecurity && stErrMsg != string.Empty)
					{
						// A refusal returns the 0 that ViewDocuments produced. The details grid is
						// shown only when oDs has rows.
						if(oDs!=null && oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
						{
							if(System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?",oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning)== System.Windows.Forms.DialogResult.Yes)
							{
								Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
								objHelpGrid.ShowDialog();
							}
						}
						else
							return iRetVal;
						return iRetVal;
					}					
					
					// As above, iRetVal becomes the Get_SpecterFileConfiguration result, and
					// iAssoDocID decides whether the specter question is asked.
					iRetVal = oDocTools.Get_SpecterFileConfiguration(viDocID, -1, ref iAssoDocID, ref iFileLimt, ref iSpecFileSize, ref stErrMsg);
					if(iAssoDocID == -1)
					{
						if(oDs!=null && oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
						{
							if(System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?",oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning)== System.Windows.Forms.DialogResult.Yes)
							{
								Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
								objHelpGrid.ShowDialog();
							}
						}
					}
					
					// A positive iAssoDocID always raises the specter question in this overload.
					if(iAssoDocID > 0)
					{
						string stMsg = "You do not have enough rights to view the original document. Do you want to view the specter ?";
						if(System.Windows.Forms.MessageBox.Show(stMsg, oTools.ApplicationName,MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
						{
							if(oDs!=null && oDs.Tables.Count>0 && oDs.Tables[0].Rows.Count>0)
							{
								System.Windows.Forms.MessageBox.Show("Failed to view document, Do you want to see the details?", oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning);
								Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", oDs, "IDOC_ID");
								objHelpGrid.ShowDialog();
							}
							else
								return iRetVal;
							return iRetVal;
						}
					}
					StringBuilder sbQuery = new StringBuilder();

					sbQuery.Append("*, SELECT DOC_ID_ASSO,AUTO_ATTACH FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + viDocID.ToString() +" AND ISNULL(LINK_OBJECT_TYPE,0) = N'");
					sbQuery.Append(Convert.ToString(0) +"' AND ASSOCIATION_TYPE = " + Convert.ToString(4));
					sbQuery.Append(" AND LINK_OBJECT_INT_REV_NO =" + viRevisionNo.ToString());
					// The extra LINK_OBJECT_VER_NO filter limits table 0 to associations recorded
					// for this exact version.
					sbQuery.Append(" AND LINK_OBJECT_VER_NO =" + viVersionNo.ToString());
					sbQuery.Append(" ORDER BY LINK_OBJECT_VER_NO DESC");
					sbQuery.Append(";");
					sbQuery.Append("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID=" + viDocID.ToString());
					saQuery[0] = sbQuery.ToString();
					iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDataSet,ref rsErr);
					if(iRetVal !=1)
					{
						return iRetVal;
					}
					int iAutoAttachSpecter = -1,iFileId=-1;
					if(oDataSet != null && oDataSet.Tables.Count > 1)
					{
						if(oDataSet.Tables[0].Rows.Count > 0)
						{
							DataRow[] dr = oDataSet.Tables[0].Select("AUTO_ATTACH = 1");
							if(dr.Length>0)
							{
								int.TryParse(dr[0]["AUTO_ATTACH"].ToString(),out iAutoAttachSpecter);
								int.TryParse(dr[0]["DOC_ID_ASSO"].ToString(),out iAssoDocID);							
							}
						}

						// View specter only if attach specter option is on
						if(iAutoAttachSpecter==1)
						{
							iRetVal=oDocTools.View_Associated(iAssoDocID, ref rsErr);
							if(iRetVal!=1) return -1;
						}
						else if(oDataSet.Tables[1].Rows.Count > 0)
						{
							// The file id is parsed, while GetViewer below is given the document,
							// revision and version.
							int.TryParse(oDataSet.Tables[1].Rows[0]["FILE_ID"].ToString(),out iFileId);

							Shared.Enumerators.ControlSettings.ViewerSettings iErrType = Shared.Enumerators.ControlSettings.ViewerSettings.None;
							oFileManager.GetViewer(viDocID,viRevisionNo,viVersionNo,Shared.Enumerators.ControlSettings.ViewMode.View,ref iErrType,ref stErrMsg);
							if(Shared.Enumerators.ControlSettings.ViewerSettings.NotAvailable == iErrType)
							{
								if(System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3888"), oTools.ApplicationName,MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
								{
									iRetVal = -1;
									return iRetVal;
								}
									
								iRetVal = -1;
								rsErr = WMsg.MsgManager.GetMessage("M_6216");
							}
							else
							{
								// Unlike the other overload, this check depends only on table 0
								// having rows.
								if(oDataSet.Tables[0].Rows.Count > 0)
								{
									DataRow[] dr = oDataSet.Tables[0].Select("AUTO_ATTACH <> 1");
									if(dr.Length>1)
									{
										DocumentTools objdoc = new DocumentTools(ref oTools);
										objdoc.ShowMyDocDetails(viDocID);
									}
									else if(dr.Length==1)
									{
										iRetVal=oDocTools.View_Associated(iAssoDocID, ref rsErr);
										if(iRetVal!=1) return iRetVal;
									}
								}
								else
								{
									iRetVal=-1;
									return iRetVal;
								}

								return iRetVal;
							}
						}
					}
				}
				if(iRetVal==-1)
				{
					return iRetVal;
				}

				return iRetVal;
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				// No return is made here; after finally runs, control reaches the return below
				// with -1.
				iRetVal = -1;
			}
			finally
			{
				oDocTools = null;
				oFileManager = null;
				oSec=null;
				oDs = null;
			}
			return iRetVal;
		}
		#endregion

		public int Get_Documents(ref System.Data.DataSet roDs,ref string rsErr, bool bAllowMultiSelection = true)
		{
			// Shows the advanced search modal pre-loaded with roDs as oDsDocInfo. The default
			// allows selecting several documents. Returns 1 when no exception occurs, whether or
			// not anything was chosen. The caller must inspect roDs, which keeps its original
			// value when the form leaves coDs null.
			int iRetVal = -1;

			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
							
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = true;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int)MdiChilds.Child;
				// The incoming DataSet is handed to the form before it is shown, so the caller's
				// current selection goes in as input.
				objFrmInpDocNum.oDsDocInfo = roDs;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.bAllowMultiSelection = bAllowMultiSelection;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				// ShowDialog blocks until the user closes the form; coDs is read only after that.
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				// On an exception, control jumps past the success assignment, so the method
				// returns -1 with rsErr set.
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		public int Get_Documents(bool iIsTaskCorrespondence, ref System.Data.DataSet roDs, ref string rsErr)
		{
			// Works like the overload above but always sets bIsFromTask_Corres on the form, and
			// takes no multi-selection option. The return value reports only whether an exception
			// occurred.
			int iRetVal = -1;

			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);

				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = true;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int)MdiChilds.Child;
				objFrmInpDocNum.oDsDocInfo = roDs;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				// This flag is set to true on every call of this overload.
				objFrmInpDocNum.bIsFromTask_Corres = true;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch (Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		/// <summary>
		/// Search and Select Documents
		/// </summary>
		/// <param name="roDs">Dataset of documents selected<DataSet></param>
		/// <param name="bMultiple">Multiple Selection of Documents<bool></param>
		/// <param name="bCorrespondence">Correspondence <bool></param>
		/// <param name="rsErr">Error<string></param>
		/// <returns>Integer</returns>
		public int Get_Documents(ref System.Data.DataSet roDs, bool bMultiple, bool bCorrespondence, ref string rsErr,int iGenoKey = 0)
		{
			// When iGenoKey is positive, the GENEALOGY table is queried for its genealogy string
			// first. The key and the string are then passed to the search form along with the
			// multiple-selection and correspondence options.
			int iRetVal = -1;
			string strGenealogyString = string.Empty;

			try
			{
				// With iGenoKey zero or negative, no lookup runs and the form receives an empty
				// genealogy string.
				if (iGenoKey > 0)
				{
					string strSql = string.Empty;
					string strErr = string.Empty;
					strSql = string.Format("SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY={0}",iGenoKey);
					// GetFieldValue writes the result into strGenealogyString. Its error text goes
					// to strErr, which is not read afterwards, so a failed lookup leaves the
					// string as it was.
					oTools.GetFieldValue(strSql, ref strGenealogyString, ref strErr);
				}
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
							
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.bIsMultiple = bMultiple;
				objFrmInpDocNum.DocumentGen = iGenoKey;
				objFrmInpDocNum.GenealogyString = strGenealogyString;
				// CallFromCorrespondence is set only when bCorrespondence is true; otherwise the
				// form keeps its own default.
				if(bCorrespondence)
				{
					objFrmInpDocNum.CallFromCorrespondence = 1;
				}
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, string vsOrderNumber,
            ref System.Data.DataSet voDsDocumentFilterList, ref System.Data.DataSet roDsDocuments, bool bFromTransmittal, ref string rsErr)
        {
            // Excludes every document already listed in voDsDocumentFilterList from the search,
            // using a filter string built from its IDOC_ID column. Multiple selection is always
            // on, and the result goes to roDsDocuments. voDsDocumentFilterList is only read.
            int iRetVal = -1;
            string FilterListIDocIds = "";
            try
            {
                // The filter is built only when the first table exists, has rows and has an
                // IDOC_ID column; otherwise the form gets no FilterList.
                if (voDsDocumentFilterList != null && voDsDocumentFilterList.Tables.Count > 0 && voDsDocumentFilterList.Tables[0].Rows.Count > 0
                    && voDsDocumentFilterList.Tables[0].Columns.Contains("IDOC_ID"))
                {
                    foreach (System.Data.DataRow drrow in voDsDocumentFilterList.Tables[0].Rows)
                    {
                        // Each row appends one condition. For IDOC_ID values 12 and 15 the result
                        // is " AND DOC_INFO.IDOC_ID <> 12  AND DOC_INFO.IDOC_ID <> 15 ".
                        FilterListIDocIds = FilterListIDocIds + " AND DOC_INFO.IDOC_ID <> " + drrow["IDOC_ID"].ToString() + " ";
                    }
                }
                frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
                objFrmInpDocNum.OrderNumber_Supplied = vsOrderNumber;
                objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;

                objFrmInpDocNum.MaximizeBox = false;
                objFrmInpDocNum.MinimizeBox = false;
                objFrmInpDocNum.MDI_ChildMode = (int)MdiChilds.Child;
                // This overload sets the literal 1 here, where most others use the Document value
                // of Window_Doc_Search_Select.
                objFrmInpDocNum.iCalledForSerachAndSelect = 1;

                // Both flags come from instance fields rather than parameters, so they must be set
                // on this object before the call.
                objFrmInpDocNum.IsCalledForNonWFDocs = bCalledForNoDepdency;
                objFrmInpDocNum.IsCalledForAddToTrans = bCalledForTransDocAdd;
                objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
                objFrmInpDocNum.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
                objFrmInpDocNum.bIsMultiple = true;
                if (!FilterListIDocIds.Equals(""))
                {
                    objFrmInpDocNum.FilterList = FilterListIDocIds;
                }
                if (bFromTransmittal)
                    objFrmInpDocNum.bFromTransmittal = true;
                objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                    roDsDocuments = objFrmInpDocNum.coDs;

                objFrmInpDocNum.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto END;
            }
            iRetVal = 1;

        END:
            return iRetVal;
        }

		public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode, string vsOrderNumber, ref System.Data.DataSet roDs, bool bFromTransmittal , ref string rsErr)
		{
			// Same as the overload above but with no exclusion list, a fixed 900 by 600 size, and
			// the Document search-select value. Multiple selection is always on, and the instance
			// flags bCalledForNoDepdency and bCalledForTransDocAdd are passed through.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
				objFrmInpDocNum.OrderNumber_Supplied = vsOrderNumber;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.IsCalledForNonWFDocs = bCalledForNoDepdency;
				objFrmInpDocNum.IsCalledForAddToTrans = bCalledForTransDocAdd;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.bIsMultiple = true;
				if(bFromTransmittal)
					objFrmInpDocNum.bFromTransmittal = true;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		/// <summary>
		/// Search and Select Documents
		/// </summary>
		/// <param name="roDs">Dataset of documents selected<DataSet></param>
		/// <param name="bIsSingle">To hold only one document selection</param>
		/// <param name="bMultiple">Multiple Selection of Documents<bool></param>
		/// <param name="bCorrespondence">Correspondence <bool></param>
		/// <param name="IsCalledFromReport"></param>
		/// <param name="rsErr">Error<string></param>
		/// <returns>Integer</returns>
		public int Get_Documents(ref System.Data.DataSet roDs, bool bIsSingle, bool bMultiple, bool bCorrespondence, int IsCalledFromReport, ref string sSelectedIdocID, ref string sDdeletedIdocIds, ref string sDeletedIDocNo, ref string rsErr)
		{
			// Opens the search with a preselection given as sSelectedIdocID. When the form
			// produces coDs, it also returns the form's edited document ids and numbers through
			// sDdeletedIdocIds and sDeletedIDocNo; otherwise those two ref strings keep the
			// caller's values.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
							
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				// The caller's IsCalledFromReport value goes into iCalledForSerachAndSelect, while
				// iIsCallFromReport is given the Document search-select value.
				objFrmInpDocNum.iCalledForSerachAndSelect = IsCalledFromReport;
				objFrmInpDocNum.bIsMultiple = bMultiple;
				objFrmInpDocNum.bIsSingle = bIsSingle;
				objFrmInpDocNum.iIsCallFromReport = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.sSelectedIDocIds = sSelectedIdocID;
				if(bCorrespondence)
				{
					objFrmInpDocNum.CallFromCorrespondence = 1;
				}
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                    // These two outputs are copied only inside this block, so they change only
                    // when coDs is non-null.
                    sDdeletedIdocIds = objFrmInpDocNum.sIEditdIdocID;
                    sDeletedIDocNo = objFrmInpDocNum.sEditedDocNo;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		public int Get_Documents(string DocumentNumber, ref System.Data.DataSet roDs, ref string rsErr)
		{
			// Opens the search pre-filled with DocumentNumber and with the correspondence display
			// mode set to NotSet. The chosen documents come back in roDs.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);       
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.eCorrespondenceDisplayMode = Shared.Enumerators.Document.CorrespondenceDisplayMode.NotSet;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.DocumentNumber = DocumentNumber;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		public int Get_Documents(bool IsCalledFromTimesheet, string sOrderNumber, ref System.Data.DataSet roDs, ref string rsErr)
		{
			// Opens the search with sOrderNumber as the supplied order number. roDs is replaced
			// only when the form returns a DataSet holding at least one table.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.eCorrespondenceDisplayMode = Shared.Enumerators.Document.CorrespondenceDisplayMode.NotSet;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.sOrderNumber_Supplied = sOrderNumber;
                objFrmInpDocNum.ShowDialog();
                // Unlike the other overloads, an empty DataSet with no tables is ignored here as
                // well as a null one.
                if (objFrmInpDocNum.coDs != null && objFrmInpDocNum.coDs.Tables.Count>0)
                {
                    roDs = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

        public int Get_Documents(int IsCalledFromDashBoard, string sSelectedIdocID, ref string rsErr)
        {
            // Shows the search in dashboard mode with sSelectedIdocID as the preselection. No
            // DataSet comes back, so the only result is 1, or -1 with rsErr set. The form's
            // iIsCallFromDashboard is always set to 1, whatever value IsCalledFromDashBoard has.
            int iRetVal = -1;
            try
            {
                frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
                objFrmInpDocNum.Height = 600;
                objFrmInpDocNum.Width = 900;
                objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
                objFrmInpDocNum.MaximizeBox = false;
                objFrmInpDocNum.MinimizeBox = false;
                objFrmInpDocNum.MDI_ChildMode = (int)MdiChilds.Child;
                objFrmInpDocNum.iIsCallFromDashboard = 1;
                objFrmInpDocNum.sSelectedIDocIds = sSelectedIdocID;
                objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
                objFrmInpDocNum.ShowDialog();              
                objFrmInpDocNum.Dispose();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto END;
            }
            iRetVal = 1;

        END:
            return iRetVal;
        }

		/// <summary>
		/// Search and Select Documents 
		/// BulkAttachSpector
		/// </summary>
		/// <param name="sSearchCriteria">string</param>
		/// <param name="sFileName">string</param>
		/// <param name="roDs">Dataset of documents selected<DataSet></param>
		/// <param name="rsErr">Error<string></param>
		/// <returns>Integer</returns>
		public int Get_DocumentsFromBulkAttach(string sSearchCriteria, string sFileName, ref System.Data.DataSet roDs, ref string rsErr)
		{
			// Opens the search in bulk-attach mode by setting iCallForBulkAttachSpector to 1 with
			// the NotSet correspondence mode. The selected documents are returned in roDs.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);
							
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.iCallForBulkAttachSpector = 1;
				objFrmInpDocNum.eCorrespondenceDisplayMode = Shared.Enumerators.Document.CorrespondenceDisplayMode.NotSet;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDs = objFrmInpDocNum.coDs;
                }

				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}

		public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondanceDisplayMode,
			System.Data.DataSet oDsPartInfo, 
			string DocumentNumber, 
			string SheetNumber,
			int iDocGen,
			string sGenealogyString,
			int iSelectedIndex,
			ref System.Data.DataSet roDsDoc, 
            bool vbIsMultiple,
			ref string rsErr)
		{
			// Opens the search pre-filled with the document number, sheet number, genealogy key
			// and string, selected index and part information, and returns the selection in
			// roDsDoc. vbIsMultiple controls whether several documents may be picked.
			int iRetVal = -1;
			try
			{
				frmAdvancedSearch objFrmInpDocNum = new frmAdvancedSearch(ref oTools);       
				objFrmInpDocNum.Height = 600;
				objFrmInpDocNum.Width = 900;
				objFrmInpDocNum.StartPosition = FormStartPosition.CenterScreen;
				objFrmInpDocNum.MaximizeBox = false;
				objFrmInpDocNum.MinimizeBox = false;
				objFrmInpDocNum.MDI_ChildMode = (int) MdiChilds.Child;
				objFrmInpDocNum.iCalledForSerachAndSelect = (int)Shared.Enumerators.GeneralEnumerators.Window_Doc_Search_Select.Document;
				objFrmInpDocNum.eCorrespondenceDisplayMode = eCorrespondanceDisplayMode;
				objFrmInpDocNum.FormBorderStyle = FormBorderStyle.FixedSingle;
				objFrmInpDocNum.DocumentNumber = DocumentNumber;
				objFrmInpDocNum.sSheetNumber = SheetNumber;
				objFrmInpDocNum.SelectedIndex = iSelectedIndex; 
				objFrmInpDocNum.DocumentGen = iDocGen;
				objFrmInpDocNum.GenealogyString = sGenealogyString;
				objFrmInpDocNum.oDsPartInfo = oDsPartInfo;
                objFrmInpDocNum.bIsMultiple = vbIsMultiple;
                // The form's iWindowCallforPart is set only when the instance field
                // Window_Doc_SearchCall equals 1; any other value leaves the form's default.
                if (this.Window_Doc_SearchCall == 1)
                    objFrmInpDocNum.iWindowCallforPart = 1;
				objFrmInpDocNum.ShowDialog();
                if (objFrmInpDocNum.coDs != null)
                {
                    roDsDoc = objFrmInpDocNum.coDs;
                }
				objFrmInpDocNum.Dispose();
			}
			catch(Exception oEx)
			{
				rsErr = oEx.Message;
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
				}
				catch{}
				// As in the other overloads, an exception skips the success assignment and returns
				// -1, and roDsDoc keeps whatever value it had.
				goto END;
			}
			iRetVal = 1;

			END:
			return iRetVal;
		}
	}
}
