/*
 * Merges task details into the document rows of a bulk document form and decides which toolbar
 * buttons, navigation items and grid columns the user may use. CurrentTaskInformation builds an OR
 * filter of task ids from the form's oDsTasksDocuments table and fetches the matching tasks
 * through DocumentTools. It then adds any missing detail columns to the caller's table and copies
 * numbers, revisions, area, system, approval and origin values into the row with the same TASK_ID.
 * DisplayDefaultCategoryForCorrespondence loads default correspondence settings into form fields.
 * DisableControls and EnableControls toggle controls, and in MasterSelect mode EnableControls
 * narrows editing using the first row of the grid's TASKS table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using DevExpress.Utils;
using Shared;
using WBizLogics;
using Lassalle.Flow;

namespace Document
{
	public partial class frmBulkDocumentHandling : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Returns 0 when the first row's RELATION is 1, and -1 with rsErr set when an exception
		/// occurs. It returns 1 in every other case, including a null or empty dataset, an empty
		/// filter, or a GetTaskDetails result other than 1; in those cases the merge step is
		/// skipped. The rows it updates belong to oDsTaskDoc, but the task ids it looks up come
		/// from the form's oDsTasksDocuments.
		/// </summary>
		private int CurrentTaskInformation(ref DataSet oDsTaskDoc, ref string rsErr)
		{
			int functionReturnValue = 0;
			string sErrMsg = "";
			DataSet oDsTask = new DataSet();
			DocumentTools oDocTools = new DocumentTools(ref oTools);
			// Stays -1 when oDsTaskDoc has no RELATION column, so the early exit below applies
			// only when the column exists.
			int iRelation = -1;
			try {
				if ((oDsTaskDoc != null) && oDsTaskDoc.Tables.Count > 0 && oDsTaskDoc.Tables[0].Rows.Count > 0) {
					string sStr = string.Empty;
					string sInStr = string.Empty;
                    if (oDsTaskDoc.Tables[0].Columns.Contains("RELATION"))
                    {
                        // Only the first row decides. A RELATION of 1 returns 0 before any lookup
                        // and leaves the table unchanged.
                        iRelation = oTools.ConvertToInt(oDsTaskDoc.Tables[0].Rows[0]["RELATION"].ToString());
                        if (iRelation == 1)
                            return 0;
                    }
						
					// Builds a filter such as "(TASK_ID=12)or(TASK_ID=15)". Convert.ToInt32 turns
					// "012" into "12", and an empty or non-numeric id throws into the catch.
					foreach (DataRow DR in oDsTasksDocuments.Tables[0].Rows) {
						sStr = "(TASK_ID=" + Convert.ToInt32(DR["TASK_ID"].ToString()).ToString() + ")";
						if (sInStr == string.Empty) {
							sInStr = sStr;
						} else {
                            // The closing parenthesis keeps this duplicate check exact, because
                            // "(TASK_ID=12)" is not a substring of "(TASK_ID=123)". Repeated ids
                            // are therefore skipped.
                            if (!sInStr.Contains(sStr))
                            {
                                sInStr = sInStr + "or" + sStr;
                            }
						}
					}
					// With no ids, functionReturnValue stays 0, so neither the merge nor
					// AcceptChanges runs.
					if (sInStr != string.Empty) {
						functionReturnValue = oDocTools.GetTaskDetails(ref oDsTask, sInStr, ref sErrMsg);
					}
					if (functionReturnValue == 1) {
						if ((oDsTask != null) && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count > 0) {
							DataRow[] dr = null;
							// Missing target columns are added before any assignment so the copies
							// below do not fail on an unknown column, and columns that already
							// exist keep their current type. The string values assigned later into
							// int columns are converted by the DataRow, so a non-numeric value
							// ends in the catch.
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("AREA_CODE")))
                            	oDsTaskDoc.Tables[0].Columns.Add("AREA_CODE", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("AREA_DESCRIPTION")))
                            	oDsTaskDoc.Tables[0].Columns.Add("AREA_DESCRIPTION", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("AREACODE_ID")))
                            	oDsTaskDoc.Tables[0].Columns.Add("AREACODE_ID", typeof(int));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("REV_SERIES_ID")))
								oDsTaskDoc.Tables[0].Columns.Add("REV_SERIES_ID", typeof(int));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("INTERNAL_REV_NO")))
								oDsTaskDoc.Tables[0].Columns.Add("INTERNAL_REV_NO", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("EXTERNAL_REV_NO")))
								oDsTaskDoc.Tables[0].Columns.Add("EXTERNAL_REV_NO", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("SYSTEM_CODE")))
                            	oDsTaskDoc.Tables[0].Columns.Add("SYSTEM_CODE", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("ORDER_SYSTEM_DESCRIPTION")))
                            	oDsTaskDoc.Tables[0].Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("SYSTEM_ID")))
                            	oDsTaskDoc.Tables[0].Columns.Add("SYSTEM_ID", typeof(int));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_CODE")))
                            	oDsTaskDoc.Tables[0].Columns.Add("ORGIN_NAME_CODE", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_DESC")))
                            	oDsTaskDoc.Tables[0].Columns.Add("ORGIN_NAME_DESC", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE")))
                            	oDsTaskDoc.Tables[0].Columns.Add("DOC_ORGIN_TYPE", typeof(int));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE_DESCR")))
                            	oDsTaskDoc.Tables[0].Columns.Add("DOC_ORGIN_TYPE_DESCR", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("APR_REQ_CODE")))
                            	oDsTaskDoc.Tables[0].Columns.Add("APR_REQ_CODE", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("APR_REQ_DESC")))
                            	oDsTaskDoc.Tables[0].Columns.Add("APR_REQ_DESC", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("FILE_URL")))
                            	oDsTaskDoc.Tables[0].Columns.Add("FILE_URL", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("SOURCE_FILE_LOCATION")))
                            	oDsTaskDoc.Tables[0].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
							if (!(oDsTaskDoc.Tables[0].Columns.Contains("IS_ENCRYPTED")))
                            	oDsTaskDoc.Tables[0].Columns.Add("IS_ENCRYPTED", typeof(string));
							
							// Task rows with an empty TASK_ID are skipped. Only the first document
							// row matching each task, dr[0], receives the values, so other rows
							// for the same task keep their old data.
							foreach (DataRow DR in oDsTask.Tables[0].Rows) {
								if (DR["TASK_ID"].ToString() != string.Empty) {
									dr = oDsTaskDoc.Tables[0].Select("TASK_ID=" + int.Parse(DR["TASK_ID"].ToString()));
									if (dr.Length != 0) {
										// DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO are not added
										// above, so oDsTaskDoc must already have these columns or
										// the assignment throws.
										dr[0]["DOC_NO"] = DR["DOC_NO"].ToString();
										dr[0]["CLIENT_DOC_NO"] = DR["CLIENT_DOC_NO"].ToString();
										dr[0]["VENDOR_DOC_NO"] = DR["VENDOR_DOC_NO"].ToString();
										// A database null passes this check and becomes an empty
										// string through ToString.
										if (DR["APR_REQ_CODE"] != null) dr[0]["APR_REQ_CODE"] = DR["APR_REQ_CODE"].ToString();
										if (DR["APR_REQ_DESC"] != null) dr[0]["APR_REQ_DESC"] = DR["APR_REQ_DESC"].ToString();
										// REV_SERIES_ID also rejects DBNull and empty text,
										// because an int column cannot take an empty string.
										if (DR["REV_SERIES_ID"] != null && DBNull.Value != DR["REV_SERIES_ID"] && DR["REV_SERIES_ID"].ToString().Length > 0) dr[0]["REV_SERIES_ID"] = DR["REV_SERIES_ID"].ToString();
										if (DR["INTERNAL_REV_NO"] != null) dr[0]["INTERNAL_REV_NO"] = DR["INTERNAL_REV_NO"].ToString();
										if (DR["EXTERNAL_REV_NO"] != null) dr[0]["EXTERNAL_REV_NO"] = DR["EXTERNAL_REV_NO"].ToString();

										// Area values are copied only when the document row has
										// ORDER_ID > 0 and the task has ORD_AREA_ID > 0. For
										// example, ORDER_ID "7" with ORD_AREA_ID "0" copies
										// nothing. AREACODE_ID exists by this point, so one of the
										// two branches runs whenever ORDER_ID is present, and both
										// apply the same test and copy.
										if (oDsTaskDoc.Tables[0].Columns.Contains("ORDER_ID")
											&& oDsTaskDoc.Tables[0].Columns.Contains("ORD_AREA_ID"))
										{
										    if (oTools.ConvertToInt(dr[0]["ORDER_ID"].ToString()) > 0 && oTools.ConvertToInt(DR["ORD_AREA_ID"].ToString()) > 0) 
                                            {
										        dr[0]["AREA_CODE"] = DR["AREA_CODE"].ToString();
										        dr[0]["AREA_DESCRIPTION"] = DR["AREA_DESCRIPTION"].ToString();
										        dr[0]["AREACODE_ID"] = oTools.ConvertToInt(DR["ORD_AREA_ID"].ToString()); ;
										    }
										}
										else if (oDsTaskDoc.Tables[0].Columns.Contains("ORDER_ID")
                                                    && oDsTaskDoc.Tables[0].Columns.Contains("AREACODE_ID"))
										{
											if (oTools.ConvertToInt(dr[0]["ORDER_ID"].ToString()) > 0 && oTools.ConvertToInt(DR["ORD_AREA_ID"].ToString()) > 0) {
										        dr[0]["AREA_CODE"] = DR["AREA_CODE"].ToString();
										        dr[0]["AREA_DESCRIPTION"] = DR["AREA_DESCRIPTION"].ToString();
										        dr[0]["AREACODE_ID"] = oTools.ConvertToInt(DR["ORD_AREA_ID"].ToString()); ;
										    }
										}

										// Same pattern for system values, keyed on ORD_SYS_ID.
										// SYSTEM_ID was added above, so the second branch covers
										// tables without ORD_SYS_ID.
										if (oDsTaskDoc.Tables[0].Columns.Contains("ORDER_ID")
												&& oDsTaskDoc.Tables[0].Columns.Contains("ORD_SYS_ID"))
										{
											if (oTools.ConvertToInt(dr[0]["ORDER_ID"].ToString()) > 0 && oTools.ConvertToInt(DR["ORD_SYS_ID"].ToString()) > 0) {
											    dr[0]["SYSTEM_CODE"] = DR["SYSTEM_CODE"].ToString();
											    dr[0]["ORDER_SYSTEM_DESCRIPTION"] = DR["ORDER_SYSTEM_DESCRIPTION"].ToString();
											    dr[0]["SYSTEM_ID"] = oTools.ConvertToInt(DR["ORD_SYS_ID"].ToString());
											}
										}
										else if (oDsTaskDoc.Tables[0].Columns.Contains("ORDER_ID")
                                                        && oDsTaskDoc.Tables[0].Columns.Contains("SYSTEM_ID"))
										{
											if (oTools.ConvertToInt(dr[0]["ORDER_ID"].ToString()) > 0 && oTools.ConvertToInt(DR["ORD_SYS_ID"].ToString()) > 0) {
											    dr[0]["SYSTEM_CODE"] = DR["SYSTEM_CODE"].ToString();
											    dr[0]["ORDER_SYSTEM_DESCRIPTION"] = DR["ORDER_SYSTEM_DESCRIPTION"].ToString();
											    dr[0]["SYSTEM_ID"] = oTools.ConvertToInt(DR["ORD_SYS_ID"].ToString());
											}
										}
										
										// A new DocumentTools is created for each matched task
										// row, and the origin type is looked up again each time.
										DocumentTools oDocIssue = new DocumentTools(ref oTools);
                                    	if ((oDsTaskDoc != null) && oDsTaskDoc.Tables.Count > 0 && oDsTaskDoc.Tables[0].Rows.Count > 0) 
											 {
                                    		int iGenoKey =-1;
                                    		int iDocOrgCode =-1;
                                    		string sDocOrgDesc =string.Empty;
                                    		// The key comes from the first document row, not from
                                    		// the matched row. TryParse yields 0 for empty or
                                    		// non-numeric text, which sends the flow into the
                                    		// iGenoKey == 0 branch.
                                    		int.TryParse(oDsTaskDoc.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString(),out iGenoKey);
											// Fills iDocOrgCode and sDocOrgDesc by reference from
											// the document category key.
											oDocIssue.GetDocOriginType(iGenoKey,ref iDocOrgCode,ref sDocOrgDesc);
											if ((oDsTask != null) && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count > 0) 
											{
												// get current task's docorigin type id
												int iTaskDocGenoKey =-1;
												// Compared against the first task row's
												// DOC_ORGIN_CODE rather than the current task row
												// DR. The values copied, however, come from DR.
												int.TryParse(oDsTask.Tables[0].Rows[0]["DOC_ORGIN_CODE"].ToString(),out iTaskDocGenoKey);
												// When the origin codes match, origin name and type
												// are copied only if both the code and the
												// description in the task row are non-empty.
												if(iDocOrgCode == iTaskDocGenoKey)
												{
													if(oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_CODE") && oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_DESC"))
													{
                                                        if(DR["ORGIN_NAME_CODE"].ToString().Length > 0
                                                            && DR["DOC_ORIGIN_NAME"].ToString().Length > 0)
                                                        {
                                                            dr[0]["ORGIN_NAME_CODE"] = DR["ORGIN_NAME_CODE"].ToString();
                                                            dr[0]["ORGIN_NAME_DESC"] = DR["DOC_ORIGIN_NAME"].ToString();
                                                        }
													}
                                                    if (oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE") && oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE_DESCR"))
                                                    {
                                                        if (DR["DOC_ORGIN_CODE"].ToString().Length > 0
                                                               && DR["DOC_ORGIN_DESC"].ToString().Length > 0)
                                                        {
                                                            dr[0]["DOC_ORGIN_TYPE"] = DR["DOC_ORGIN_CODE"].ToString();
                                                            dr[0]["DOC_ORGIN_TYPE_DESCR"] = DR["DOC_ORGIN_DESC"].ToString();
                                                        }
                                                    }
												}
												else if(iGenoKey == 0)
												{
													// select same dcoorigintyp from task
													if(oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_CODE") && oDsTaskDoc.Tables[0].Columns.Contains("ORGIN_NAME_DESC"))
													{
                                                        if (DR["ORGIN_NAME_CODE"].ToString().Length > 0
                                                            && DR["DOC_ORIGIN_NAME"].ToString().Length > 0)
                                                        {
                                                            dr[0]["ORGIN_NAME_CODE"] = DR["ORGIN_NAME_CODE"].ToString();
                                                            dr[0]["ORGIN_NAME_DESC"] = DR["DOC_ORIGIN_NAME"].ToString();
                                                        }
													}
													if(oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE") && oDsTaskDoc.Tables[0].Columns.Contains("DOC_ORGIN_TYPE_DESCR"))
													{
                                                        if (oTools.ConvertToInt(DR["DOC_ORGIN_CODE"].ToString()) > 0
                                                            && DR["DOC_ORGIN_DESC"].ToString().Length > 0)
                                                        {
                                                            dr[0]["DOC_ORGIN_TYPE"] = DR["DOC_ORGIN_CODE"].ToString();
                                                            dr[0]["DOC_ORGIN_TYPE_DESCR"] = DR["DOC_ORGIN_DESC"].ToString();
                                                        }
													}
												}
											}
                                    	}
									}
								}
							}
							
						}
						// Commits every change in the dataset, including the merged values, so
						// they no longer show as modified rows. This runs only when GetTaskDetails
						// returned 1, even if it returned no rows.
						oDsTaskDoc.AcceptChanges();
					}
				}
				
				return 1;
			} catch (Exception Exp) {
				// Logging has its own catch so that a failure while logging still lets the method
				// set rsErr and return -1.
				try {
					oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Document");
				} catch {
				}
				rsErr = Exp.Message;
				return -1;
			} finally {
				oDsTask = null;
			}
		}
		
        /// <summary>
        /// Reads one configuration row and stores the correspondence category path, type and key in
        /// form fields. Each field is set only when its value is non-empty, so earlier values
        /// survive blank data. The method returns nothing, and errors are only logged.
        /// </summary>
        private void DisplayDefaultCategoryForCorrespondence()
		{
			string sErrMsg = string.Empty;
			string[] strArrSql = new string[1];
			int iRetVal = -1;
			DataSet oDS = new DataSet();
			try {
				strArrSql[0] = "*, SELECT SC.DEF_GENO_KEY_CORRES,DLD.CORRESPONDENCE_TYPE,GY.GENEALOGY_STRING " + " FROM SYS_CONFIG SC " + " INNER JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY = SC.DEF_GENO_KEY_CORRES " + " INNER JOIN GENEALOGY GY ON GY.GENO_KEY = DLD.GENO_KEY";
				// Only a return value of 1 counts as success. Any other result leaves the three
				// fields as they were.
				iRetVal = oTools.GetData(oTools.Native, strArrSql,ref oDS, ref sErrMsg);
				if (iRetVal == 1) {
					if ((oDS != null) && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0) {
						if (oDS.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() != string.Empty) {
							this.sDefaultCorresPondence = oDS.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
						}
						if (oDS.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty) {
							// Convert.ToInt32 throws on non-numeric text, which goes to the log.
							// Fields assigned before the failing one stay set; for example, a bad
							// CORRESPONDENCE_TYPE keeps the new category path but does not update
							// the key.
							iDefaultCorrespondence_type = Convert.ToInt32(oDS.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString());
						}
						if (oDS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString() != string.Empty) {
							iDefaultGeno_key = Convert.ToInt32(oDS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString());
						}
					}
				}
			} catch (Exception Exp) {
				try {
					oTools.ErrorLog(Exp.ToString(), Exp.Message, "DisplayDefaultCategoryForCorrespondence", this.Name, "Document");
				} catch {
				}
			} finally {
				strArrSql = null;
				oDS = null;
			}
		}
		
		/// <summary>
		/// Locks the option navigation items and the add button. The custom update button stays
		/// enabled only for corporate users. In multi-task attach mode Select All is shown but
		/// disabled and Deselect All is hidden; otherwise both are hidden. Failures are logged and
		/// shown as message M_2217.
		/// </summary>
		private void DisableControls()
		{
			try {
				navBarItemGenOptions.Enabled = false;
				navBarItemNumbOptions.Enabled = false;
				navBarItemWFOptions.Enabled = false;
				navBarItemProperties.Enabled = false;
				navBarItemRelation.Enabled = false;
				navBarItemStageSelection.Enabled = false;
				tbnAddtoWrench.Enabled = false;
				navBarCustomProperties.Enabled = false;
				if (!this.blCorporate) {
					tbnUpdateCustom.Enabled = false;
				} else {
					tbnUpdateCustom.Enabled = true;
				}
				if (this.bBulkAttachDocsToMultyTasks) {
					tsbSelectAll.Visible = true;
					tsbDeselectAll.Visible = false;
					tsbDeselectAll.Enabled = false;
					tsbSelectAll.Enabled = false;
				} else if (!this.bBulkAttachDocsToMultyTasks) {
					tsbSelectAll.Visible = false;
					tsbDeselectAll.Visible = false;
				}

			} catch (Exception e) {
				try {
					oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
				} catch {
				}
				System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2217"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			} finally {
				
			}
		}
		
		private void EnableControls()
		{
			try {
				gcDocgen.OptionsColumn.AllowEdit = true;
				navBarItemGenOptions.Enabled = true;
				navBarItemNumbOptions.Enabled = true;
				navBarItemProperties.Enabled = true;
				navBarCustomProperties.Enabled = true;
				// Vendor-origin users never get workflow options here. Other users get them, but
				// the workflow name column is locked until a TASK_WORKFLOW of 0 below unlocks it.
				if (!this.bVendorOriginUser) {
					navBarItemWFOptions.Enabled = true;
					gcWOrkFname.OptionsColumn.AllowEdit = false;
				} else {
					navBarItemWFOptions.Enabled = false;
				}
				tbnAddtoWrench.Enabled = true;
				// Select and deselect are enabled only in multi-task attach mode, matching the
				// buttons DisableControls shows there.
				if (this.bBulkAttachDocsToMultyTasks) {
					tsbDeselectAll.Enabled = true;
					tsbSelectAll.Enabled = true;
				}
				tbnUpdateCustom.Enabled = true;
				if ((eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.MasterSelect))
                {
                    // The count check covers any table, but the code then indexes Tables["TASKS"].
                    // A dataset without that table therefore throws into the catch and shows
                    // message M_2218.
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["TASKS"].Rows.Count > 0)
                    {
						if (oDsGrid.Tables["TASKS"].Rows[0]["RELATION"].ToString() != string.Empty) {
							// A RELATION of 0 narrows editing based on what the first task row
							// already has. An empty RELATION skips this block.
							if (Convert.ToInt32(oDsGrid.Tables["TASKS"].Rows[0]["RELATION"].ToString()) == 0) {
								int iDocgeno =-1;
								// The category key here is read from oDsTasksDocuments rather than
								// oDsGrid. A positive key locks category selection.
								int.TryParse(oDsTasksDocuments.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString(),out iDocgeno);
								if (iDocgeno > 0) {
									navBarItemGenOptions.Enabled = false;
									gcDocgen.OptionsColumn.AllowEdit = false;
								}
								// An existing document number locks the numbering options. Client
								// and vendor numbers below lock their own grid columns in the same
								// way.
								if (oDsGrid.Tables["TASKS"].Rows[0]["DOC_NO"].ToString() == string.Empty) {
									navBarItemNumbOptions.Enabled = true;
								} else {
									navBarItemNumbOptions.Enabled = false;
								}
								if (oDsGrid.Tables["TASKS"].Rows[0]["CLIENT_DOC_NO"].ToString() == string.Empty) {
									gcClientDoc.OptionsColumn.AllowEdit = true;
								} else {
									gcClientDoc.OptionsColumn.AllowEdit = false;
								}
								if (oDsGrid.Tables["TASKS"].Rows[0]["VENDOR_DOC_NO"].ToString() == string.Empty) {
									gcVenDoc.OptionsColumn.AllowEdit = true;
								} else {
									gcVenDoc.OptionsColumn.AllowEdit = false;
								}
                              	if (oDsGrid.Tables["TASKS"].Columns.Contains("TASK_WORKFLOW"))
                                {
									// A TASK_WORKFLOW of 0 opens workflow editing, and any other
									// number closes it, overriding the vendor rule above. An empty
									// value leaves the earlier setting in place.
									if (oDsGrid.Tables["TASKS"].Rows[0]["TASK_WORKFLOW"].ToString() != string.Empty) {
										if (Convert.ToInt32(oDsGrid.Tables["TASKS"].Rows[0]["TASK_WORKFLOW"].ToString()) == 0) {
											gcWOrkFname.OptionsColumn.AllowEdit = true;
											navBarItemWFOptions.Enabled = true;
										} else {
											gcWOrkFname.OptionsColumn.AllowEdit = false;
											navBarItemWFOptions.Enabled = false;
										}
									}
								}
							}
						}
						// Runs after the RELATION block, so a grid key of 0 on a row where
						// IS_DOCUMENTTASK is 0 re-enables category selection even if that block
						// locked it. An empty IS_DOCUMENTTASK makes Convert.ToInt32 throw into the
						// catch.
						if (oDsGrid.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString() != string.Empty) {
							if (Convert.ToInt32(oDsGrid.Tables["TASKS"].Rows[0]["DOC_GENO_KEY"].ToString()) == 0) {
								if (Convert.ToInt32(oDsGrid.Tables["TASKS"].Rows[0]["IS_DOCUMENTTASK"].ToString()) == 0)
                                {
									navBarItemGenOptions.Enabled = true;
									gcDocgen.OptionsColumn.AllowEdit = true;
								}
							}
						}
					}
				}
			} catch (Exception e) {
				try {
					oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
				} catch {
				}
				System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2218"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			} finally {
				
			}
		}
		 
		
	}
}
