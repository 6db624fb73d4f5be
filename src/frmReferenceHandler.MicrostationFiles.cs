/*
 * Reads the external references of a document's source MicroStation file and shows them as an
 * editable tree. GetMicrostationFiles connects to a running MicroStation through the link object,
 * or starts one quietly, and opens the source file named in oDsDocDetials. The link then fills the
 * shared oDsXrefs dataset with FILES and GENEALOGY tables. The method marks parent rows, matches
 * reference names to database documents of the same order, fills missing order, description,
 * sheet, genealogy and document numbers, and binds the XREFVIEW table to xtlXrefs. The three
 * check-state handlers flip 0/1 flags on the first selected row of that bound tree.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.IO;
using DevExpress.XtraTreeList.Columns;

namespace Document
{
	public partial class frmReferenceHandler : System.Windows.Forms.Form
	{
		/// <summary>
		/// Flips WRENCH_STATUS on the first selected node between 1 and any other value: 1 becomes
		/// 0, and anything else, 0 included, becomes 1. EndCurrentEdit then pushes the change into
		/// the bound row.
		/// </summary>
		private void rpiWrenchStatus_CheckStateChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(xtlXrefs.Selection.Count > 0)
				{
					xtlXrefs.Selection[0]["WRENCH_STATUS"] = Convert.ToInt32(xtlXrefs.Selection[0]["WRENCH_STATUS"])==1?0:1;
					xtlXrefs.EndCurrentEdit();
				}
			}
			catch(Exception ex)
			{
				// Errors are shown to the user first and then logged; a failure while logging is
				// swallowed, so the handler never throws.
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message," ",this.Name," Document"); 
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Same 0/1 toggle as the wrench status handler, applied to REQUIRED on the first selected
		/// node.
		/// </summary>
		private void rpiRequired_CheckStateChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(xtlXrefs.Selection.Count > 0)
				{
					xtlXrefs.Selection[0]["REQUIRED"] = Convert.ToInt32(xtlXrefs.Selection[0]["REQUIRED"])==1?0:1;
					xtlXrefs.EndCurrentEdit();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message," ",this.Name," Document"); 
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Same 0/1 toggle, applied to HAS_CHILD on the first selected node.
		/// </summary>
		private void rpiHasXrefs_CheckStateChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(xtlXrefs.Selection.Count > 0)
				{
					xtlXrefs.Selection[0]["HAS_CHILD"] = Convert.ToInt32(xtlXrefs.Selection[0]["HAS_CHILD"])==1?0:1;
					xtlXrefs.EndCurrentEdit();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message," ",this.Name," Document"); 
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Returns 1 only when the XREFVIEW table is built and bound to xtlXrefs; every other exit,
		/// including early returns and caught exceptions, returns -1.
		/// </summary>
		private int GetMicrostationFiles()
		{
			string sExtension = string.Empty;
			string sFileNameWithoutExt = string.Empty;
			string sFileName = string.Empty;
			string [] sQueries = new string[2];
			int iRetVal = -1;
			string sErrMsg = string.Empty;
			// Set once the source file is open, so the cleanup at the end knows a document must be
			// closed.
			bool bFileOpened = false;
			// True when an already running MicroStation was reached; false when this method
			// started one, which makes the cleanup quit it.
			bool bAppOpened = false;
			AppLink.WrenchMicrostationLink oWrenchMStationLink = new AppLink.WrenchMicrostationLink();
			DocumentTools oDocTools = new DocumentTools(ref oTools);
            int IorderId = -1;
            string sOrderNo = string.Empty;
            string sMsg = string.Empty;
            int iRetValFxn = -1;
			try
			{
				// Without a source row and a creation row nothing is loaded and the method falls
				// through to return -1.
				if(oDsDocDetials!=null && oDsDocDetials.Tables.Count>0 && oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count>0 && oDsDocDetials.Tables["CREATION_DATA"].Rows.Count>0)
				{
					// When SOURCE_FILE is empty, sFileName stays empty and is passed to OpenFile
					// as is.
					if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
					{
						sFileName = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();
						sExtension = Path.GetExtension(sFileName);
						sFileNameWithoutExt = Path.GetFileName(sFileName);
					}

                    IorderId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());
                    // Get Order Number for Order Id
                    string[] SQuery = new string[1];
                    DataSet oDS = new DataSet();

                    SQuery[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID=" + IorderId.ToString();

                    // A non-positive result throws with the returned message, which the catch at
                    // the bottom shows and logs.
                    iRetVal = oTools.GetData(oTools.Native, SQuery, ref oDS, ref sMsg);
                    if (iRetVal <= 0)
                    {
                        throw new Exception(sMsg);
                    }
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        sOrderNo = oDS.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }

					// Connecting is tried first; MicroStation is started only when that fails.
					if (oWrenchMStationLink.ConnectToMStation(AppLink.WrenchMicrostationLink.ShowMode.Quiet,ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.Success)
					{
						if (oWrenchMStationLink.StartMStation(AppLink.WrenchMicrostationLink.ShowMode.Quiet,ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.Success)
						{
                            sMsg = WMsg.MsgManager.GetMessage("M_6153") + sErrMsg;
							MessageBox.Show(sMsg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
							return iRetValFxn;
						}
					}
					else
					{
						bAppOpened = true;
					}
					if (oWrenchMStationLink.OpenFile(sFileName,ref sErrMsg) != AppLink.WrenchMicrostationLink.ReturnCodes.Success)
					{
                        sMsg = WMsg.MsgManager.GetMessage("M_6040") + sErrMsg;
						MessageBox.Show(sMsg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						return iRetValFxn;
					}
					else
					{
						bFileOpened = true;
					}
					// GetXrefs fills oDsXrefs; on failure the form closes after the message, with
					// a generic message when no error text came back.
					if (oWrenchMStationLink.GetXrefs(ref oDsXrefs,ref sErrMsg)!= AppLink.WrenchMicrostationLink.ReturnCodes.Success)
					{
						if (sErrMsg.Equals(""))
						{
                            sMsg = WMsg.MsgManager.GetMessage("M_6014");
						}
						else
						{
                            sMsg = WMsg.MsgManager.GetMessage("M_6015") + sErrMsg;
						}
						MessageBox.Show(sMsg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						this.Close();
						return iRetValFxn;
					}
					else
					{
						// A file without references ends here; in creation mode 1 the document's
						// stored external links for its id and revision are removed first.
						if((oDsXrefs == null || oDsXrefs.Tables.Count == 0) || oDsXrefs.Tables["FILES"].Rows.Count == 0)
						{
							if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString())== 1)
							{
								oDocTools.RemoveExternalLinks(Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString()),Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IREV_NO"].ToString()));
							}
							return iRetValFxn; 
						}
						else
						{
							DataRow [] drowsFiles = null;
							string sClause = string.Empty;
							// IS_ROOT=0 rows are the referenced files; a list holding only the
							// root has nothing to show.
							drowsFiles = oDsXrefs.Tables["FILES"].Select("IS_ROOT=0");
							if (drowsFiles.Length == 0)
							{
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2202"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return iRetValFxn; 
							}
							foreach(DataRow drowFile in oDsXrefs.Tables["FILES"].Rows)
							{
								// A row gets HAS_CHILD=1 when GENEALOGY lists its SL_NO as a
								// PARENT_SL_NO; AcceptChanges keeps the flag from counting as a
								// pending edit.
								drowsFiles = oDsXrefs.Tables["GENEALOGY"].Select("PARENT_SL_NO = " + Convert.ToInt32(drowFile["SL_NO"].ToString()).ToString()); 
								if( drowsFiles.Length != 0) 
								{
									drowFile["HAS_CHILD"] = 1;
									drowFile.AcceptChanges();
								}

							}
							drowsFiles = oDsXrefs.Tables["FILES"].Select("IS_ROOT=1");
							if (drowsFiles.Length != 0) 
							{
								// The root is marked as a parent regardless of GENEALOGY.
								drowsFiles[0]["HAS_CHILD"] = 1;
								oDsXrefs.Tables["FILES"].AcceptChanges();
							}
							oDsXrefs.Tables["FILES"].AcceptChanges();
							oDsXrefs.AcceptChanges();
							// prepare clause to get data from db
							// if mode == new
							if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString())== 1)
							{
								foreach (DataRow drow in oDsXrefs.Tables["FILES"].Rows)
								{
									if (!drow["FILE_NAME"].ToString().Equals(""))
									{
										if (sClause.Equals(""))
										{
										// Builds an OR list with one group per file, each
										// upper-cased name passed through CompileSQL and tied to
										// the order, e.g. " ( ORIGINAL_F_NAME = N'A.DGN' AND
										// ORDER_ID =7 ) OR ( ORIGINAL_F_NAME = N'B.DGN' AND
										// ORDER_ID =7 )". Files with an empty name are left out.
										sClause = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + IorderId.ToString()  +" )";
										}
										else
										{
										sClause = sClause + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + IorderId.ToString()  +" )";
										}
									}
								}
							}
							else
							{
								drowsFiles = oDsXrefs.Tables["FILES"].Select("IS_ROOT=0");
								foreach (DataRow drow in drowsFiles)
								{
									if (!drow["FILE_NAME"].ToString().Equals(""))
									{
										if (sClause.Equals(""))
										{
										sClause = " ( ORIGINAL_F_NAME =N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + IorderId.ToString()  +" )";
										}
										else
										{
										sClause = sClause + " OR ( ORIGINAL_F_NAME =N'" + oTools.CompileSQL(drow["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + IorderId.ToString()  +" )";
										}
									}
								}
							}
							if (!sClause.Equals(""))
							{
								sQueries[0] = "";
								sQueries[1] = "";
								// Each result row names a stored document for one file, with its
								// revision, checkout user and, through the left joins, any
								// workflow run and team.
								sQueries[0]="*,SELECT FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO,FILE_INDEX.COUT_BY, WF_RUN.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME, WF_RUN.RUN_ID, IS_DEPENDENT " +
										" FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID LEFT JOIN WF_RUN ON WF_RUN.OBJECT_ID = DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC' LEFT JOIN " +
										" WF_TEAM_MST ON WF_TEAM_MST.WF_TEAM_ID = WF_RUN.WF_TEAM_ID " +
										" WHERE " + 	sClause;
								DataSet oDsDocInfo = new DataSet();

								iRetVal = oTools.GetData(oTools.Native,sQueries,ref oDsDocInfo,ref sErrMsg);
								// Unlike the order lookup, any result other than exactly 1 ends
								// the method silently with -1.
								if (iRetVal != 1)
								{
									return iRetValFxn; 
								}

								if (oDsDocInfo != null && oDsDocInfo.Tables.Count > 0)
								{
									foreach(DataRow drowDoc in oDsDocInfo.Tables[0].Rows)
									{
										// Every FILES row carrying the returned file name is
										// updated, so a name listed more than once gets the same
										// document data.
										drowsFiles = oDsXrefs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(drowDoc["ORIGINAL_F_NAME"].ToString()) + "'");
										if (drowsFiles.Length != 0) 
										{
											for(int iCounter = 0; iCounter < drowsFiles.Length; iCounter++ )
											{
												// WRENCH_STATUS 1 marks the file as already stored
												// as a document.
												drowsFiles[iCounter]["WRENCH_STATUS"] = 1;
												drowsFiles[iCounter]["IDOC_ID"] = drowDoc["IDOC_ID"];
												drowsFiles[iCounter]["REVISION_NO"] = drowDoc["INT_REV_NO"];
												drowsFiles[iCounter]["IS_DEPENDENT"] = drowDoc["IS_DEPENDENT"];
												  if(drowDoc["COUT_BY"].ToString().Length>0) drowsFiles[iCounter]["COUT_BY"] = drowDoc["COUT_BY"].ToString();
												// A missing workflow team is stored as -1 instead of
												// an empty value.
												drowsFiles[iCounter]["WF_TEAM_ID"] = drowDoc["WF_TEAM_ID"].ToString()== string.Empty?-1:Convert.ToInt32(drowDoc["WF_TEAM_ID"].ToString());
												if(drowDoc["RUN_ID"].ToString() != string.Empty)
												{
                                                    // The team name is set only when a workflow run
                                                    // exists; a run without a team name gets the M_27042
                                                    // text.
                                                    drowsFiles[iCounter]["WF_TEAM_NAME"] = drowDoc["WF_TEAM_NAME"].ToString() == string.Empty ? WMsg.MsgManager.GetMessage("M_27042") : drowDoc["WF_TEAM_NAME"].ToString();
												}
												if(drowDoc["COUT_BY"].ToString().Length>0) drowsFiles[iCounter]["COUT_BY"] = drowDoc["COUT_BY"].ToString();
												drowsFiles[iCounter].AcceptChanges();
											}
										}
									}
									oDsXrefs.AcceptChanges();
								}
							}
							AddDocumentDetailsToDataset(ref oDsXrefs);
							// GetDefaultGenealogy's result is read by table position: table 2 is
							// tried first, then table 0 and then table 1 when more than one table
							// came back, or table 0 when it is the only one. A table is used only
							// while no key of 1 or more has been found yet.
							DataSet oDsGenoOptions = GetDefaultGenealogy();
							int iDefaultGenoKey = -1;
							string sDefaultGenoName = string.Empty;
							if(oDsGenoOptions != null)
							{
								// If user has default geneology option for Vendor Group as well as File Name
								if(oDsGenoOptions.Tables.Count > 2 && oDsGenoOptions.Tables[2].Rows.Count > 0) 
								{
									int.TryParse(oDsGenoOptions.Tables[2].Rows[0]["GENO_KEY"].ToString(),out iDefaultGenoKey);
									sDefaultGenoName = oDsGenoOptions.Tables[2].Rows[0]["GENO_NAME"].ToString();
								}
								// else check for file name 
								if(oDsGenoOptions.Tables.Count > 1 && iDefaultGenoKey <1)
								{
									if(oDsGenoOptions.Tables[0].Rows.Count  > 0)
									{
										int.TryParse(oDsGenoOptions.Tables[0].Rows[0]["GENO_KEY"].ToString(),out iDefaultGenoKey);
										sDefaultGenoName = oDsGenoOptions.Tables[0].Rows[0]["GENO_NAME"].ToString();
									}
									else if(oDsGenoOptions.Tables[1].Rows.Count > 0)
									{
										int.TryParse(oDsGenoOptions.Tables[1].Rows[0]["GENO_KEY"].ToString(),out iDefaultGenoKey);
										sDefaultGenoName = oDsGenoOptions.Tables[1].Rows[0]["GENO_NAME"].ToString();
									}
								}
								else if(oDsGenoOptions.Tables.Count == 1 && oDsGenoOptions.Tables[0].Rows.Count > 0 && iDefaultGenoKey <1)
								{
										int.TryParse(oDsGenoOptions.Tables[0].Rows[0]["GENO_KEY"].ToString(),out iDefaultGenoKey);
										sDefaultGenoName = oDsGenoOptions.Tables[0].Rows[0]["GENO_NAME"].ToString();
								}
							}
							// Numbering options for oDsNumOptions are loaded only for a real
							// default key.
							if(iDefaultGenoKey > 0)
							{
								// Get Numbering Options based on default geneology
								Get_NumberingOptions(iDefaultGenoKey, ref oDsNumOptions ,ref sErrMsg);  
							}
							int iIndex = 0;
							// iIndex counts every FILES row, root included, so iIndex-1 always
							// points at the row processed just before this one.
							foreach( DataRow drow in oDsXrefs.Tables["FILES"].Rows)
							{
								if( drow["IS_ROOT"].ToString() != "1") 
								{
									if(drow["ORDER_NO"].ToString()== null || drow["ORDER_NO"].ToString() == "") drow["ORDER_NO"] = sOrderNo;
									if(drow["DOC_DESC"].ToString()== null || drow["DOC_DESC"].ToString() == "") drow["DOC_DESC"] = drow["FILE_NAME"].ToString();
									// Counts the files sharing this file's base name under any
									// extension. For FILE_NAME "A.dgn", the pattern is 'A.%',
									// which also matches "A.d01", giving 2 sheets.
									drow["NO_OF_SHEETS"] = oDsXrefs.Tables["FILES"].Select("FILE_NAME LIKE '" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(drow["FILE_PATH"].ToString()) + "\\" + oTools.CompileSQL(drow["FILE_NAME"].ToString())) + ".%'").Length;
									if(drow["IS_ROOT"].ToString() == "1")  drow["SHEET_NO"] = 1;
									else 
									if(int.Parse(drow["NO_OF_SHEETS"].ToString()) > 1)
									{
										if(drow["SHEET_NO"].ToString()== null || drow["SHEET_NO"].ToString().Trim() == "") 
										{
											// Sheet numbers carry on from the previous row when
											// both have the same DOC_NO, ignoring case: after D1
											// sheet 1, a row with DOC_NO "d1" becomes sheet 2.
											// This row's DOC_NO is read here before the fill
											// further down, while the previous row was filled on
											// its own pass.
											if(drow["DOC_NO"].ToString().ToUpper() == oDsXrefs.Tables["FILES"].Rows[iIndex-1]["DOC_NO"].ToString().ToUpper())
											{
												int iSheetNo = 0;
												int.TryParse(oDsXrefs.Tables["FILES"].Rows[iIndex-1]["SHEET_NO"].ToString(),out iSheetNo);
                                                drow["SHEET_NO"] = iSheetNo + 1;
											}
											else drow["SHEET_NO"] = 1;
										}
									}
									else drow["SHEET_NO"] = 1;
									
								

									// When the dataset has tables, a row without a genealogy takes
									// the default name and key even if none was found, which
									// leaves an empty name and key -1.
									if(drow["GENO_NAME"].ToString()== null || drow["GENO_NAME"].ToString() == "") 
									{
                                        // Assigning the default genealogy name based on user's default geneology
										if(oDsGenoOptions != null && oDsGenoOptions.Tables.Count>0) 
										{
											drow["GENO_NAME"] = sDefaultGenoName;
											drow["GENO_KEY"] = iDefaultGenoKey;
										}
										else
										{
											drow["GENO_NAME"] = "";	
											drow["GENO_KEY"] = "";	
										}
									}
									if(drow["DOC_NO"].ToString()== null || drow["DOC_NO"].ToString() == "") 
									{
										// drowFile is the same row, so
										// GenerateDocumentPropertiesBasedonFile edits drow in
										// place.
										DataRow drowFile = drow;
										// Get Document Number and revision number if needed from the file name
										GenerateDocumentPropertiesBasedonFile(ref drowFile, ref sErrMsg);
										// If no document number is derived, the file name up to
										// its last dot is used, e.g. "A.dgn" gives "A".
										if(drowFile["DOC_NO"].ToString() != string.Empty)
											drow["DOC_NO"] = drowFile["DOC_NO"];
										else if(drowFile["DOC_NO"].ToString() == string.Empty)
											drow["DOC_NO"] = drow["FILE_NAME"].ToString().Substring(0,drow["FILE_NAME"].ToString().LastIndexOf('.'));
									}
								}
								iIndex++;
							}
							oDsXrefs.AcceptChanges();
						
							// Old nodes are cleared before rebinding; the tree is bound only when
							// CreateXrefViewTable returns 1.
							xtlXrefs.ClearNodes();	
							if (CreateXrefViewTable(ref oDsXrefs) == 1)
							{
							xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
							// SL_No and PARENT_SL_No turn the flat XREFVIEW rows into a
							// parent-child tree, which is then fully expanded.
							xtlXrefs.KeyFieldName = "SL_No";
							xtlXrefs.ParentFieldName = "PARENT_SL_No";
							xtlXrefs.ExpandAll();
								iRetValFxn = 1; 
							}
							
						}
					
					}
				}
			}
			catch(Exception ex)
			{
				// An empty message, such as an empty order lookup error, is logged but not shown.
				if(ex.Message !="")
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message," ",this.Name," Document"); 
				}
				catch
				{}
			}
				// Cleanup runs only when the method reaches this point. The opened file is closed
				// with its changes discarded, and MicroStation is quit only if this method started
				// it; return codes from both calls are ignored.
				if (bFileOpened)
				{
					if(oWrenchMStationLink.CloseDocument(AppLink.WrenchMicrostationLink.SaveMode.Discard , ref sErrMsg)!= AppLink.WrenchMicrostationLink.ReturnCodes.Success)
					{
					}
					if (!bAppOpened)
					{
						if(oWrenchMStationLink.QuitApplication(ref sErrMsg)!= AppLink.WrenchMicrostationLink.ReturnCodes.Success)
						{
						}
					}
				}
			Cursor.Current = Cursors.Default;
			return iRetValFxn; 
		}
	}
}
