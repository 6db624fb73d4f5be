/*
 * Holds the argument type that carries added documents to listeners, and the code behind the
 * properties pane of the add-document form. GetDefaultViewslist runs seven queries in one GetData
 * call and caches the named result tables in oDsDefaultViewsList. GetDefaultView reads that cache,
 * reloading it when the class key differs, to pick a starting view. ShowObjectProperties builds
 * per-view property rows in oDsDOCpropCommon from a cached field master, and adds one radio-style
 * option per view it finds. The matching-tasks link validates list-type custom properties against
 * project and folder lists before calling MatchingTasks, and the list-editor handlers write the
 * chosen display text and its id back into the focused property row.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;

using Shared;
using Nucleus_GateWay;
using WMsg;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;

namespace Document
{
	/// <summary>
	/// A form to add a new Document.
	/// </summary>	
	public partial class frmAddDocument : System.Windows.Forms.Form
	{
		/// <summary>
		/// Event data for a document add: the constructor fills only the single-document fields,
		/// and eAddedDocs stays null until AddNewDocToList is first called.
		/// </summary>
		public class AddDocumentArgs : EventArgs
		{
				/// <summary>
				/// The id, number and description given to the constructor; AddNewDocToList does
				/// not change them.
				/// </summary>
				public Int32 eiDocumentID = 0;
				public string esDocumentNo = "";
				public string esDocumentDesc = "";
			    /// <summary>
			    /// Becomes true once eAddedDocs holds two or more rows, recomputed on every
			    /// AddNewDocToList call.
			    /// </summary>
			    public bool eIsMultipleAdded = false;
				/// <summary>
				/// One table with IDOC_ID, DOC_NO and DOC_DESCRIPTION columns, created lazily by
				/// AddNewDocToList.
				/// </summary>
				public DataSet eAddedDocs = null;
				/// <summary>
				/// Used only to log errors from AddNewDocToList; a null value makes the log call
				/// throw, and that exception is swallowed.
				/// </summary>
				private Tools oTools = null;

				public AddDocumentArgs(int iDocumentID , string sDocumentNumber , string sDocumentDesc , ref Tools roTools) 
				{
					eiDocumentID = iDocumentID;
					esDocumentNo = sDocumentNumber ;
					esDocumentDesc = sDocumentDesc ;
					oTools = roTools;
				}
			    /// <summary>
				/// Add document to list of added documnets , cretes a dateset on first call
				/// </summary>
				/// <param name="iDocumentID">Document ID</param>
				/// <param name="sDocumentNumber">Document Number</param>
				/// <param name="sDocumentDesc">Document Description</param>
				public void AddNewDocToList(int iDocumentID , string sDocumentNumber , string sDocumentDesc) 
				{
					try
					{
						// The table is rebuilt when the set is null or has no tables, so the first
						// call creates it and later calls append to it.
						if (eAddedDocs == null || eAddedDocs.Tables.Count == 0 ) 
						{
							eAddedDocs = new DataSet();
							eAddedDocs.Tables.Add();
							// Only IDOC_ID is typed as int; the two text columns take the default
							// string type.
							eAddedDocs.Tables[0].Columns.Add("IDOC_ID" , typeof(int));
							eAddedDocs.Tables[0].Columns.Add("DOC_NO");
							eAddedDocs.Tables[0].Columns.Add("DOC_DESCRIPTION");
							eAddedDocs.Tables[0].AcceptChanges();
						} 
						DataRow drNew = eAddedDocs.Tables[0].NewRow();
						drNew["IDOC_ID"] = iDocumentID;
						drNew["DOC_NO"]  = sDocumentNumber ;
						drNew["DOC_DESCRIPTION"] = sDocumentDesc ;
						eAddedDocs.Tables[0].Rows.Add(drNew);
						// AcceptChanges leaves every row Unchanged, so listeners reading the set
						// see no pending adds.
						eAddedDocs.AcceptChanges();
						// Example: the first call leaves one row and false, and the second call
						// gives two rows and true.
						eIsMultipleAdded = eAddedDocs.Tables[0].Rows.Count > 1 ;
					}
					catch (Exception ex)
					{
						// Failures are logged and swallowed, so a failed add leaves the list as it
						// was and gives the caller no sign of it.
						try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddNewDocToList", "AddDocumentArgs", "Document"); }
						catch { }
					}
				}
		}

		/// <summary>
		/// Handler signature for the add-document event, carrying an AddDocumentArgs.
		/// </summary>
		public delegate void AddDocumentEvent(object sender, AddDocumentArgs oArgs);


		#region Admin Changes
		/// <summary>
		/// Loads the seven view tables for one document class into oDsDefaultViewsList and returns
		/// the GetData code (1 on success, -1 if an exception came before the call); on failure the
		/// user sees a message and the set is left as GetData left it.
		/// </summary>
		private int GetDefaultViewslist(int iGeno_key)
		{
			int iReturn = -1;
			string[] sSql = new string[7];
			string sMessage = string.Empty;

			// The set is replaced before the load, so a failed load never leaves tables of an
			// earlier class behind.
			this.oDsDefaultViewsList = new DataSet();
			try
			{
				if (this.oDsDefaultViewsList != null && this.oDsDefaultViewsList.Tables.Count > 0 && 
					this.oDsDefaultViewsList.Tables.Contains("GENO_DET") && this.oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count > 0)
				{
					if (this.oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"].ToString().Equals(iGeno_key.ToString()))
					{
						return 1;
					}
				}

				if(Tools.oDsGenealogy != null && Tools.oDsGenealogy.Tables.Count > 0 && Tools.oDsGenealogy.Tables[0].Rows.Count > 0 
					&& Tools.oDsGenealogy.Tables[0].Columns.Contains("PARENT_GENO_KEY"))
				{
					DataRow[] drSelect = Tools.oDsGenealogy.Tables[0].Select("PARENT_GENO_KEY=" + iGeno_key.ToString());
					if(drSelect != null && drSelect.Length > 0)
					{
						this.oDsDefaultViewsList = new DataSet();
					}
				}

				// Result 0 (GENO_DET): the class key and its GENO_CORRES flag, with null read as
				// 0. GetDefaultView compares this key with the one it needs to decide whether to
				// reload.
				sSql[0] = string.Format("*,SELECT GENO_KEY ,ISNULL(GENO_CORRES,0) GENO_CORRES  FROM DP_LEVEL_DOC WHERE GENO_KEY={0}",iGeno_key);

				#region Admin Group

				//Cache Views table
				sSql[1] = string.Format(@"*,SELECT OVC.VIEW_ID, OVC.GENO_KEY 
                        FROM OBJECT_VIEWS_CACHE OVC
                        WHERE OVC.CUSTOMIZE_OBJECT = {0} AND OVC.LOGIN_NAME = N'{1}' AND OVC.GENO_KEY={3}
                        AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OVC.GENO_KEY AND RV.VIEW_ID =OVC.VIEW_ID 
                                AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 0, oTools.CompileSQL(oTools.LoginName), iPrimaryGrp, iGeno_key);


				//Geno Default views
				sSql[2] = string.Format(@"*,SELECT OGD.VIEW_ID, OGD.GENO_KEY 
                    FROM OBJECT_GENO_GROUPS_DEFAULT_VIEW OGD
                    WHERE OGD.CUSTOMIZE_OBJECT = {0} AND OGD.GROUP_CODE = {1} AND OGD.GENO_KEY={2}
                     AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OGD.GENO_KEY AND RV.VIEW_ID =OGD.VIEW_ID 
                                AND  RV.GROUP_CODE={1} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 0, iPrimaryGrp, iGeno_key);


				// Result 3, named GENO_DEFAULT_VIEW below: views whose fields are marked
				// IS_SELECTED_VIEW for the class. Here {1} is the class key and {2} the group, in
				// the reverse order of result 2.
				sSql[3] = string.Format(@"*,SELECT DISTINCT OGF.GENO_KEY, OGF.VIEW_ID
                        FROM OBJECT_GENO_FIELDS OGF
                        WHERE OGF.IS_SELECTED_VIEW=1 AND OGF.CUSTOMIZE_OBJECT={0} AND OGF.GENO_KEY={1}
                            AND NOT EXISTS
                                (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                    WHERE RV.GENO_KEY =OGF.GENO_KEY AND RV.VIEW_ID =OGF.VIEW_ID 
                                    AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                )", 0, iGeno_key,iPrimaryGrp);

				//Geno User Project view Order

				sSql[4] = string.Format(@"*,SELECT  OGVL.GENO_KEY, PV.VIEW_ID,PV.ORDER_ID FROM  PROJECT_VIEW PV
                            INNER JOIN  OBJECT_GENO_VIEW_LINK OGVL ON OGVL.VIEW_ID=PV.VIEW_ID
                            WHERE PV.OBJECT_TYPE=0 AND OGVL.CUSTOMIZE_OBJECT={0} AND OGVL.GENO_KEY={1} and PV.ORDER_ID>0 
                             AND NOT EXISTS
                                    (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                        WHERE RV.GENO_KEY =OGVL.GENO_KEY AND RV.VIEW_ID =OGVL.VIEW_ID 
                                        AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                    )", 0, iGeno_key,iPrimaryGrp);

				//Geno Default views which are in restricted
				sSql[5] = string.Format(@"*, SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID
                            FROM OBJECT_GENO_VIEWS OGV 
                            CROSS APPLY
                            ( SELECT ISNULL(GENO_CORRES,0) GENO_CORRES, DP.GENO_KEY FROM DP_LEVEL_DOC DP WHERE  DP.GENO_KEY={0}) DP
                            WHERE OGV.CUSTOMIZE_VIEW=0 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW' 
                            AND DP.GENO_KEY={0} AND 
                            (
                                ( ISNULL(DP.GENO_CORRES,0) =0 AND  OGV.VIEW_NAME<>'Correspondence- Default' ) OR
	                             (ISNULL( DP.GENO_CORRES,0) =1 AND  OGV.VIEW_NAME<>'Document- Default' )
                            )", iGeno_key);


				// Result 6 (AVAILABLE_VIEWS): the union of the result-5 views with basic views
				// that have fields for this class, minus views restricted for the group.
				// ShowObjectProperties makes one option per row of this result.
				sSql[6] = string.Format(@"*,
                            SELECT GENO_KEY,VIEW_ID,VIEW_NAME,IS_BASIC 
                            FROM
                            (
	                            SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV 
	                            CROSS APPLY
		                            ( 
			                            SELECT ISNULL(GENO_CORRES,0) GENO_CORRES, DP.GENO_KEY FROM DP_LEVEL_DOC DP 
			                            WHERE	DP.GENO_KEY={0}
		                            ) DP
	                            WHERE OGV.CUSTOMIZE_VIEW=0 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW'	
	                            AND DP.GENO_KEY={0} AND 
		                            (
			                            ( ISNULL(DP.GENO_CORRES,0) =0 AND  OGV.VIEW_NAME<>'Correspondence- Default' ) OR
			                            (ISNULL( DP.GENO_CORRES,0) =1 AND  OGV.VIEW_NAME<>'Document- Default' )
		                            )
	                            UNION
	                            SELECT  distinct {0} GENO_KEY ,OGV.VIEW_ID,OGV.VIEW_NAME,OGV.IS_BASIC
	                            FROM OBJECT_GENO_VIEWS OGV
	                            WHERE CUSTOMIZE_VIEW =0 AND IS_BASIC=1 AND 
	                            EXISTS 
		                            (
			                            SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS OGF 
			                            WHERE  CUSTOMIZE_OBJECT= {1}  AND GENO_KEY={0} AND OGV.VIEW_ID=OGF.VIEW_ID
		                            )
		
	                        ) GENO_VIEWS 
                            WHERE NOT EXISTS 
	                            (
		                            SELECT GENO_KEY FROM OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
		                            WHERE RV.GROUP_CODE={2} AND RV.GENO_KEY=GENO_VIEWS.GENO_KEY AND RV.VIEW_ID=GENO_VIEWS.VIEW_ID AND RV.CUSTOMIZE_OBJECT= {1}
	                            )
                            ", iGeno_key, 0, iPrimaryGrp);

				#endregion

				// All seven statements go in one call, and the result tables come back in array
				// order, which the renaming below relies on.
				iReturn = this.oTools.GetData(this.oTools.Native, sSql, ref this.oDsDefaultViewsList, ref sMessage);

				if (iReturn != 1)
				{
					throw new Exception(sMessage);
				}
				// Names are set only when all seven tables came back; with fewer tables the
				// lookups by name in GetDefaultView and ShowObjectProperties find nothing and fall
				// back.
				if(this.oDsDefaultViewsList != null && this.oDsDefaultViewsList.Tables.Count > 6)
				{
					this.oDsDefaultViewsList.Tables[0].TableName = "GENO_DET";

					this.oDsDefaultViewsList.Tables[1].TableName = "CACHE_VIEW";

					this.oDsDefaultViewsList.Tables[2].TableName = "LOCK_DEFAULT_VIEW";

					this.oDsDefaultViewsList.Tables[3].TableName = "GENO_DEFAULT_VIEW";

					this.oDsDefaultViewsList.Tables[4].TableName = "PROJECT_GENO_VIEW";

					this.oDsDefaultViewsList.Tables[5].TableName = "WRENCH_DEFAULT_VIEW";

					this.oDsDefaultViewsList.Tables[6].TableName = "AVAILABLE_VIEWS";

					this.oDsDefaultViewsList.AcceptChanges();
				}
			}
			catch (Exception ex)
			{
				// Shows a localized message with the exception text, then logs it; the method
				// still returns iReturn rather than rethrowing.
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1247"), 2100073, true) + "\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
			return iReturn;
		}

		#endregion

		#region matching tasks
		/// <summary>
		/// Validates the form's custom properties against the allowed list values, packs them into
		/// the matching-tasks schema and runs MatchingTasks into oDs_MatchingTasks. Warnings from
		/// the preparation steps are shown but do not stop the run; any invalid list value stops it
		/// before MatchingTasks.
		/// </summary>
		private void navitMatchingTasks_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			int iReturn = -1;
			int iResultExt = -1;
			string sMessage = string.Empty;

			DocumentTools oDocumentTools = new DocumentTools(ref oTools);
			cDocument oDocument = null;

			try
			{
				string sErrMsg = string.Empty;
				oDocument = new cDocument(ref oTools);
				DataSet dsSchema = new DataSet();


				// The schema for the MATCHING_TASKS operation supplies the
				// DOCUMENT_CUSTOM_PROPERTY table that the loop below fills.
				if (oDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.MATCHING_TASKS, ref dsSchema, ref sErrMsg) !=
					 Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
					throw new Exception(sErrMsg);
				}

				// Gathers the form's document properties before the schema is mapped; it must run
				// before MappDocumentPropertiestoNucleus, which reads them.
				CollectDocPropertiesToCommonVariable();

				Cursor.Current = Cursors.WaitCursor;

				// A failure here only shows its message; the mapping and the matching still go
				// ahead.
				iResultExt = GetSchemaRevisionSeriesAndCustomProps(ref sMessage);
				if (iResultExt != (int)(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
				{
					if (sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				iResultExt = MappDocumentPropertiestoNucleus(ref dsSchema, ref sMessage);
				if (iResultExt != (int)(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
				{
					if (sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			
				// #custom lov validation 
				DataRow drNew = null;
				string[] sArrCustLOV = null;
				string[] sRevisionDesc = null;
				string sInvalidList = string.Empty;
				string sCharName = string.Empty; 
				int iCharID = -1, iClassID = -1, iLOVType = -1, iDataType = -1;
				int iLovID = -1;
				DataRow[] drSelect = null;
				DataRow[] drSelectLOV = null;
				bool blnCharDataProj = false;
				bool blnCharDataFolder = false;

				sRevisionDesc = new string[1];
				DataSet dsProjectFolderLOV = new DataSet();
				// Loads every list value of list-type characteristics for the class. The LEFT
				// JOINs fill ORDER_ID and FOLDER_ID only where a value is linked to this project
				// (iOrderID) or folder (iFolderID), so those columns let the code below tell
				// project-limited values from all values.
				sRevisionDesc[0] = string.Format(@"*,
                            SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY, CPV.ORDER_ID, CFV.FOLDER_ID
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR CM  ON CM.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0 AND OBJ_TYPE_ID={0} 
                            LEFT JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={1}
                            LEFT JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CFV on CFV.LOV_ID=CLM.LOV_ID AND CFV.FOLDER_ID={2}
                            WHERE CM.LOV_TYPE=1 
                            ORDER BY CLM.CLASS_ID,CLM.CHAR_ID", iDOC_GENO_Key, iOrderID, iFolderID);

				// GetData must return 1; anything else only shows the message.
				if (this.oTools.GetData(this.oTools.Native, sRevisionDesc, ref dsProjectFolderLOV, ref sMessage) !=1 )
				{
					if (sMessage.Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				if (dsProjectFolderLOV == null || dsProjectFolderLOV.Tables.Count == 0)
				{
					MessageBox.Show("Failed to validate custom property", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Each row of oDsCustom becomes zero or more DOCUMENT_CUSTOM_PROPERTY rows: one
				// per list value for list types, or one row for plain types and empty lists.
				if (this.oDsCustom != null && this.oDsCustom.Tables.Count > 0 && this.oDsCustom.Tables[0].Rows.Count > 0)
				{
					for (int iCount = 0; iCount < oDsCustom.Tables[0].Rows.Count; iCount++)
					{
						sArrCustLOV = null;
						sRevisionDesc = null;
						sCharName = string.Empty; 
						// Reset per row so that no value from the previous property carries over
						// into this one.
						iCharID = -1; iClassID = -1; iLOVType = -1;
						iDataType = -1;

						sCharName = oDsCustom.Tables[0].Rows[iCount]["CHAR_NAME"].ToString();
						iCharID = this.oTools.ConvertToInt(oDsCustom.Tables[0].Rows[iCount]["CHAR_ID"].ToString());
						iClassID = this.oTools.ConvertToInt(oDsCustom.Tables[0].Rows[iCount]["CLASS_ID"].ToString());
						iLOVType = this.oTools.ConvertToInt(oDsCustom.Tables[0].Rows[iCount]["LOV_TYPE"].ToString());
						iDataType = this.oTools.ConvertToInt(oDsCustom.Tables[0].Rows[iCount]["DATA_TYPE"].ToString());

						// LOV_TYPE 1 marks a list property, whose CHAR_VALUE may hold several
						// display values.
						if (iLOVType == 1)
						{
							// Example: "Red,,Blue" gives two entries, "Red" and "Blue", because
							// empty entries are dropped; an empty value gives none and goes to the
							// else branch below.
							sArrCustLOV = oDsCustom.Tables[0].Rows[iCount]["CHAR_VALUE"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
							if (sArrCustLOV.Length > 0)
							{
								drSelectLOV = null;
								drSelect = null;
								//blnCharDataProj = DataInCharMaster of Project 
								//blnCharDataFolder = DataIncharMaster of Folder
								blnCharDataProj = false;
								blnCharDataFolder = false;

								// With both a project and a folder, a row carrying both ids means
								// the property's values are limited by both.
								if (iOrderID > 0 && iFolderID > 0)
								{
									drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID
												+ " AND ORDER_ID=" + iOrderID + " AND FOLDER_ID=" + iFolderID);

									if (drSelect != null && drSelect.Length > 0)
									{
										blnCharDataProj = true;
										blnCharDataFolder = true;
									}
								}

								// Checked only when the combined test did not match: any row for
								// this project alone marks the values as project-limited.
								if (iOrderID > 0 && !blnCharDataProj)
								{
									drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrderID);
									if (drSelect != null && drSelect.Length > 0)
									{
										blnCharDataProj = true;
									}
								}

								// The same test for the folder alone. Example: iOrderID 5 with no
								// folder (0) skips this block and the first one, so only the
								// project test can set a flag.
								if (iFolderID > 0 && !blnCharDataFolder)
								{
									drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND FOLDER_ID=" + iFolderID);
									if (drSelect != null && drSelect.Length > 0)
									{
										blnCharDataFolder = true;
									}
								}
                              

								// Each display value is validated in turn; the first invalid one
								// ends the loop for this property.
								for (int iDsCount = 0; iDsCount < sArrCustLOV.Length; iDsCount++)
								{
									iLovID = -1;
								  
									//this is to get the LOV_ID using LOV_DISPLAY from Tlov_value dataset obj Type is 10
									if (oDsSelectedLOV != null && oDsSelectedLOV.Tables.Count != 0 && oDsSelectedLOV.Tables[0].Rows.Count > 0)
									{										
										drSelectLOV = oDsSelectedLOV.Tables[0].Select("CHAR_ID=" + iCharID + 
																	" AND CLASS_ID=" + iClassID + 
																	" AND LOV_DISPLAY='" + oTools.CompileSQL(sArrCustLOV[iDsCount].ToString()) + "'");
										if (drSelectLOV != null && drSelectLOV.Length > 0)
										{
											iLovID =this.oTools.ConvertToInt(drSelectLOV[0]["LOV_ID"].ToString());
										}
									}

									//cases.
									// A) only the projects contains custom property  for  folder  are also
									// B) only folder contains custom property folder are also
									// C) only orders contains custom property folder are also
									// D) niether project nor folder contain custom property 
									if(blnCharDataProj&&blnCharDataFolder)
									{
										if(iLovID>0)
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 
																	+ " AND LOV_ID=" + iLovID 
																	+ " AND ORDER_ID=" + iOrderID + " AND FOLDER_ID=" + iFolderID);
										}
										else
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 																	
																	+ " AND ORDER_ID=" + iOrderID + " AND FOLDER_ID=" + iFolderID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sArrCustLOV[iDsCount].ToString()) + "'");
										}
									}
									else if(blnCharDataProj && !blnCharDataFolder)
									{
										if(iLovID>0)
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 
																	+ " AND LOV_ID=" + iLovID
																	+ " AND ORDER_ID=" + iOrderID);
										}
										else
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 																	
																	+ " AND ORDER_ID=" + iOrderID+ " AND LOV_DISPLAY='" + oTools.CompileSQL(sArrCustLOV[iDsCount].ToString()) + "'");
										}
									}
									else if(!blnCharDataProj && blnCharDataFolder)
									{
										if(iLovID>0)
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 
																	+ " AND LOV_ID=" + iLovID 
																	+ " AND FOLDER_ID=" + iFolderID );
										}
										else
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 																	
																	+ " AND FOLDER_ID=" + iFolderID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sArrCustLOV[iDsCount].ToString()) + "'");
										}
									}
									else if (!blnCharDataProj && !blnCharDataFolder)
									{
										if(iLovID>0)
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 
																	+ " AND LOV_ID=" + iLovID);
										}
										else
										{
											drSelect = dsProjectFolderLOV.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID 																	
																	+ " AND LOV_DISPLAY='" + oTools.CompileSQL(sArrCustLOV[iDsCount].ToString()) + "'");
										}
									}

									// No matching row means the value is not allowed in this
									// scope; the property is noted once and its remaining values
									// are skipped.
									if (drSelect != null && drSelect.Length == 0)
									{
										sInvalidList += "Invalid LOV given for " + sCharName + ".\r\n";
										break;
									}

									// Row 10 of OBJECT_TYPE and PROCESS_ID 1 are written the same
									// way for every custom property row built in this method.
									drNew = dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
									drNew["PROCESS_ID"] = 1;
									drNew["OBJECT_ID"] = this.oDsCustom.Tables[0].Rows[iCount]["OBJ_TYPE_ID"].ToString();
									drNew["OBJECT_TYPE"] = 10;
									drNew["CHAR_FIELD"] = this.oDsCustom.Tables[0].Rows[iCount]["FIELD_NAME"].ToString();
									// A matched value is sent by its LOV_ID; a matched row without
									// an id is sent with an empty CHAR_VALUE instead.
									if (drSelect[0]["LOV_ID"].ToString() !="")
										drNew["LOV_ID"] = drSelect[0]["LOV_ID"].ToString();
									else
										drNew["CHAR_VALUE"] = string.Empty;												
									dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNew);	
								}
							}
							else
							{
								// A list property with no values is still sent, with an empty
								// value.
								drNew = dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
								drNew["PROCESS_ID"] = 1;
								drNew["OBJECT_ID"] = this.oDsCustom.Tables[0].Rows[iCount]["OBJ_TYPE_ID"].ToString();
								drNew["OBJECT_TYPE"] = 10;
								drNew["CHAR_FIELD"] = this.oDsCustom.Tables[0].Rows[iCount]["FIELD_NAME"].ToString();
								drNew["CHAR_VALUE"] = string.Empty;
								dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNew);
							}

						}
						else
						{
							drNew = dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
							drNew["PROCESS_ID"] = 1;
							drNew["OBJECT_ID"] = this.oDsCustom.Tables[0].Rows[iCount]["OBJ_TYPE_ID"].ToString();
							drNew["OBJECT_TYPE"] = 10;
							drNew["CHAR_FIELD"] = this.oDsCustom.Tables[0].Rows[iCount]["FIELD_NAME"].ToString();
							// DATA_TYPE 3 values are parsed with Convert.ToDateTime and rewritten
							// as "yyyy/MM/dd HH:mm" with the en-US culture. A value that does not
							// parse throws, and the outer catch shows the message.
							if (iDataType == 3 && oDsCustom.Tables[0].Rows[iCount]["CHAR_VALUE"].ToString().Trim().Length > 0)
								drNew["CHAR_VALUE"] = Convert.ToDateTime(this.oDsCustom.Tables[0].Rows[iCount]["CHAR_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
							else if (oDsCustom.Tables[0].Rows[iCount]["CHAR_VALUE"].ToString().Trim().Length > 0)
							{
								drNew["CHAR_VALUE"] = this.oDsCustom.Tables[0].Rows[iCount]["CHAR_VALUE"].ToString();
							}
							else
								drNew["CHAR_VALUE"] = System.DBNull.Value;
							dsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drNew);
						}
						
					}
					// Every invalid property is listed in one message, and MatchingTasks is not
					// called.
					if (sInvalidList.Length > 0)
					{
						MessageBox.Show(sInvalidList, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					dsSchema.AcceptChanges();
				}

				// iAllowCheck and the filled schema go in, and the matches come back into
				// oDs_MatchingTasks.
				iReturn = oDocumentTools.MatchingTasks(iAllowCheck, dsSchema, ref this.oDs_MatchingTasks, ref sMessage, null);
                // A return of -2 only shows an informational message; other codes are not checked
                // here.
                if (iReturn == -2)
                {
                     MessageBox.Show(MsgManager.GetMessage("M_17566"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

			}
			catch (Exception ex)
			{
				try {oTools.ErrorLog(ex.ToString(), ex.Message,System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
				catch { }
				if (ex.Message.Trim().Length > 0)
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

        #region wrench EditValue Changes

        /// <summary>
        /// The combo button opens the value list dialog for the focused property; the inline close
        /// button clears the value of the first selected row.
        /// </summary>
        private void rpiComboWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                {
                    // The pending edit is posted and accepted before the focused row is read, so
                    // the dialog works on the current value.
                    this.grdviewDoc.PostEditor();
                    this.grdviewDoc.RefreshData();
                    oDsDOCpropCommon.AcceptChanges();
                    // With no data bound there is no property row to work on.
                    if (grdDocProperties.DataSource == null)
                        return;
                    grdDocProperties.FocusedView.PostEditor();
                    this.oDsDOCpropCommon.AcceptChanges();

                    GridView view = grdDocProperties.FocusedView as GridView;
                    DataRow dr = view.GetFocusedDataRow();
                    // ShowWrenchLovValues reads sPropertyFieldName to find the value table, so it
                    // has to be set before the call.
                    sPropertyFieldName = dr["FIELD_NAME"].ToString();
                    ShowWrenchLovValues();
                  

                    try
                    {
                        DataRow drFocussed = null;
                        GridView gridview = null;
                        gridview = grdDocProperties.FocusedView as GridView;
                        // Re-reads the field name from the first selected row after the dialog;
                        // with no selection the index fails and the error is ignored, keeping the
                        // name read above.
                        drFocussed = gridview.GetDataRow(gridview.GetSelectedRows()[0]);
                        sPropertyFieldName = drFocussed["FIELD_NAME"].ToString();
                    }
                    catch { }

                }                
                else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.CloseInline)
                {
                    // oSelectedDataRows is filled elsewhere; only its first row is cleared, along
                    // with the active editor's text.
                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0)
                    {
                        oSelectedDataRows[0]["DEFAULT_VALUE"] = string.Empty;
                        grdviewDoc.ActiveEditor.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                try {oTools.ErrorLog(ex.ToString(), ex.Message,System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
                catch { }
                if (ex.Message.Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

       private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Sets the shared repository item, so from the first key press on, typing is
                // blocked in every cell that uses it and values can only come from the list.
                rpiComboWrench.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            }
            catch (Exception ex)
            {
                try {oTools.ErrorLog(ex.ToString(), ex.Message,System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
                catch { }
                if (ex.Message.Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

       private void rpiComboWrench_QueryPopUp(object sender, CancelEventArgs e)
       {
           try
           {
               // Cancelling every popup keeps the built-in dropdown closed; values are picked
               // through the dialog opened by the combo button.
               e.Cancel = true;
           }
           catch (Exception ex)
           {
               try {oTools.ErrorLog(ex.ToString(), ex.Message,System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
               catch { }
               if (ex.Message.Trim().Length > 0)
                   MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
           }
       }

       private void rpiComboWrench_SelectedValueChanged(object sender, EventArgs e)
       {
           try
           {               
               // Stores the chosen display text and its list id in the focused row.
               SaveLovComboValue();              
           }
           catch (Exception ex)
           {
               try {oTools.ErrorLog(ex.ToString(), ex.Message,System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace); }
               catch { }
               if (ex.Message.Trim().Length > 0)
                   MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
           }
       }

        #endregion
        #endregion

        /// <summary>
        /// Sources the add-document form can take files from.
        /// </summary>
        public enum FileOptions
        {
            Selectfileorfolder,
            WrenchDocuments,
            OutlooksMails,
            WrenchTemplates
        }
        /// <summary>
        /// How an added document relates to another one.
        /// </summary>
        private enum Relation
        {
            Link,
            Refer
        }
        /// <summary>
        /// Table names of the mail data set.
        /// </summary>
        private static class MailTables
        {
            internal const string MailDetails = "MailDetails";
            internal const string Attachments = "Attachments";
        }
        /// <summary>
        /// Column names of the MailDetails table.
        /// </summary>
        private static class Fields_MailDetails
        {
            internal const string MailID = "MailID";
            internal const string ReceivedTime = "ReceivedTime";
            internal const string SenderEmailAddress = "SenderEmailAddress";
            internal const string SenderName = "SenderName";
            internal const string Size = "Size";
            internal const string Subject = "Subject";
            internal const string MailFilePath = "MailFilePath";
            internal const string SelectMail = "SelectMail";
            internal const string CC = "CC";
            internal const string Body = "Body";
            internal const string To = "To";
        }
        /// <summary>
        /// Column names of the Attachments table; MailID ties each attachment to its mail.
        /// </summary>
        private static class Fields_Attachments
        {
            internal const string MailID = "MailID";
            internal const string FileName = "FileName";
            internal const string AttachmentFilePath = "AttachmentFilePath";
            internal const string SelectAttachment = "SelectAttachment";
        }

        #region Views and properties
        /// <summary>
        /// Picks the view to open for a class, returning -1 when none is found; it reloads the view
        /// tables only when the cached GENO_DET key differs from iGenoKey.
        /// </summary>
        private int GetDefaultView(int iGenoKey, int iOrder_ID)
        {
            int i_DefaultView = -1;
            try
            {
                if (!(oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Contains("GENO_DET") && oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count > 0
                    && oTools.ConvertToInt(oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"]) == iGenoKey))
                    GetDefaultViewslist(iGenoKey);
                // A failed or empty load leaves no GENO_DET row, and then -1 is returned.
                if (!(oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Contains("GENO_DET")) || oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count == 0)
                    return i_DefaultView;

                // The user's cached view, the group's locked default, the class default, a view of
                // the project and last the general default, each only while none is found.
                foreach (string sTable in new string[] { "CACHE_VIEW", "LOCK_DEFAULT_VIEW", "GENO_DEFAULT_VIEW" })
                {
                    // Only the first row of each table counts, and a later table is read only
                    // while the result is still 0 or below.
                    if (i_DefaultView <= 0 && oDsDefaultViewsList.Tables.Contains(sTable) && oDsDefaultViewsList.Tables[sTable].Rows.Count > 0)
                        i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables[sTable].Rows[0]["VIEW_ID"]);
                }
                // A project view wins over the choice above when that choice is not among the
                // project's views. Example: the cache gives view 12 and the project lists views 7
                // and 9, so 12 is not in the project and 7 is chosen.
                if (iOrder_ID > 0 && oDsDefaultViewsList.Tables.Contains("PROJECT_GENO_VIEW"))
                {
                    DataRow[] drlist = oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Select("GENO_KEY=" + iGenoKey.ToString() + " AND ORDER_ID=" + iOrder_ID.ToString());
                    bool bInProject = false;
                    foreach (DataRow oDr in drlist)
                        bInProject = bInProject || oTools.ConvertToInt(oDr["VIEW_ID"]) == i_DefaultView;
                    if (!bInProject && drlist.Length > 0 && oTools.ConvertToInt(drlist[0]["VIEW_ID"]) > 0)
                        i_DefaultView = oTools.ConvertToInt(drlist[0]["VIEW_ID"]);
                }
                // The general default is the last fallback, used only when no earlier step found a
                // view.
                if (i_DefaultView <= 0 && oDsDefaultViewsList.Tables.Contains("WRENCH_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows.Count > 0)
                    i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows[0]["VIEW_ID"]);
            }
            catch (Exception Ex)
            {
                // Errors are logged and the value found so far is returned.
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "GetDefaultView", this.Name, "Document"); }
                catch { }
            }
            return i_DefaultView;
        }

        /// <summary>
        /// Builds the properties of a document class: the fields of each of its views (copied
        /// from the field master with the values the class sets), one view option per view, and
        /// selects the given view (or the first). A class without views shows the field master.
        /// </summary>
        private void ShowObjectProperties(int iGenoKey, int iViewId)
        {
            string sErr = string.Empty;
            DataTable oDtFields = null;
            DataRow oDrNew = null;
            DataRow[] oDrBase = null;
            try
            {
                // The class key is kept on the form and on the genealogy tree's Tag for later
                // steps.
                iDOC_GENO_Key = iGenoKey;
                xtlGenealogy.Tag = iGenoKey;
                // The field master is loaded from the database only when the table is missing or
                // empty; after that the cached copy is reused for each class.
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0 || oDsDOCpropCommon.Tables[0].Rows.Count == 0)
                {
                    string[] sarrQuery = new string[] { " *,SELECT 0 as  IS_CUSTOM,0 as VIEW_ID,0 as  GENO_KEY,'' as  DEFAULT_VALUE_INTERNAL , 0 as DEFAULT_VALUE_INTERNAL_ID ,'' DEFAULT_VALUE ,FIELD_NAME,"
                        + "FIELD_DESCRIPTION,OFM.DATA_TYPE,IS_MANDATORY,IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION, 0 AS VIEW_TYPE "
                        + " FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID where CUSTOMIZE_OBJECT =0 AND ISNULL(CORR_SOURCE,0)=0 ;" };
                    if (oTools.GetData(oTools.Native, sarrQuery, ref oDsDOCpropCommon, ref sErr) != 1)
                        throw new Exception(sErr);
                }
                // Rows of an earlier class are dropped, the field master (view 0) stays.
                foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("VIEW_ID <> 0"))
                    oDsDOCpropCommon.Tables[0].Rows.Remove(oDr);
                // Values left from an earlier class are cleared from the master rows before the
                // views copy them.
                foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Rows)
                {
                    oDr["DEFAULT_VALUE"] = string.Empty;
                    oDr["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                }

                // Only fields with DISPLAY 1 or null are shown; GetParamData passes the class key
                // as @p0.
                oDtFields = GetParamData("SELECT * FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = @p0 AND CUSTOMIZE_OBJECT = 0 AND COALESCE(DISPLAY, 1) = 1", iGenoKey);
                foreach (DataRow oDrField in oDtFields.Rows)
                {
                    // A class field that has no master row is skipped.
                    oDrBase = oDsDOCpropCommon.Tables[0].Select("VIEW_ID = 0 AND FIELD_NAME='" + oTools.CompileSQL(oDrField["FIELD_NAME"].ToString()) + "'");
                    if (oDrBase.Length == 0)
                        continue;
                    oDrNew = oDsDOCpropCommon.Tables[0].NewRow();
                    // The copy keeps every master column, then takes the field's view, the class
                    // key and any of the four class-set columns that are not null.
                    oDrNew.ItemArray = oDrBase[0].ItemArray;
                    oDrNew["VIEW_ID"] = oDrField["VIEW_ID"];
                    oDrNew["GENO_KEY"] = iGenoKey;
                    foreach (string sColumn in new string[] { "DEFAULT_VALUE", "DEFAULT_VALUE_INTERNAL", "DEFAULT_VALUE_INTERNAL_ID", "IS_MANDATORY" })
                    {
                        if (oDtFields.Columns.Contains(sColumn) && oDrField[sColumn] != DBNull.Value)
                            oDrNew[sColumn] = oDrField[sColumn];
                    }
                    oDsDOCpropCommon.Tables[0].Rows.Add(oDrNew);
                }
                oDsDOCpropCommon.AcceptChanges();

                // One option per view of the class.
                navViewOptions.Controls.Clear();
                if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Contains("AVAILABLE_VIEWS"))
                {
                    // Sorted by VIEW_ID descending, so the last option added has the lowest id.
                    DataRow[] oDrViews = oDsDefaultViewsList.Tables["AVAILABLE_VIEWS"].Select("", "VIEW_ID DESC");
                    foreach (DataRow oDrView in oDrViews)
                    {
                        CheckEdit oChk = new CheckEdit();
                        oChk.Name = oDrView["VIEW_ID"].ToString();
                        oChk.Properties.Name = oChk.Name;
                        oChk.Text = oDrView["VIEW_NAME"].ToString();
                        // A shared RadioGroupIndex makes the options exclusive, so checking one
                        // unchecks the rest.
                        oChk.Properties.RadioGroupIndex = 1;
                        oChk.Dock = DockStyle.Top;
                        oChk.Click += new EventHandler(ViewOptions_CheckEdit_Click);
                        oChk.CheckedChanged += new EventHandler(ViewOptions_CheckEdit_CheckedChanged);
                        navViewOptions.Controls.Add(oChk);
                    }
                }

                // With no views the grid falls back to the field master (view 0, type 0), and the
                // revision series and custom properties are filled for view 0.
                if (navViewOptions.Controls.Count == 0)
                {
                    iPropertyViewValue = 0;
                    iViewType = 0;
                    iCurrentVId = 0;
                    FillRevisionSeries(0);
                    FillCustomProperties(0);
                    oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = " VIEW_ID = 0 AND VIEW_TYPE=0";
                    grdDocProperties.DataSource = oDsDOCpropCommon.Tables[0].DefaultView;
                    InheritDocumentProps();
                    PropertiesShowBasedOnGroupCaption(0);
                    return;
                }
                // Uses the requested view when an option of that name exists, otherwise the last
                // option added. Example: views 9, 4 and 2 with a request for 5 select 2.
                iViewID = iViewId > 0 && navViewOptions.Controls.Find(iViewId.ToString(), false).Length > 0 ? iViewId : oTools.ConvertToInt(navViewOptions.Controls[navViewOptions.Controls.Count - 1].Name);
                // Selecting the option loads the grid for that view through the option's handlers.
                SelectCheckEdit(iViewID);
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "ShowObjectProperties", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Letters the groups of the view in their order: "A. General", "B. Dates" ...
        /// </summary>
        private void PropertiesShowBasedOnGroupCaption(int iView)
        {
            int iCnt = 0;
            string sGroup = string.Empty;
            try
            {
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0 || !oDsDOCpropCommon.Tables[0].Columns.Contains("GROUP_DESCRIPTION"))
                    return;
                // The distinct group names of the view are listed in GROUP_ID order, keeping the
                // first appearance of each name.
                DataTable dtGroups = new DataView(oDsDOCpropCommon.Tables[0], "VIEW_ID=" + iView.ToString() + " AND VIEW_TYPE=" + iViewType.ToString(), "GROUP_ID", DataViewRowState.CurrentRows).ToTable(true, "GROUP_DESCRIPTION");
                foreach (DataRow oDrGroup in dtGroups.Rows)
                {
                    iCnt++;
                    sGroup = oDrGroup["GROUP_DESCRIPTION"].ToString();
                    // Letters run A to Z and then wrap: the 27th group gets "A. " again.
                    string sPrefix = ((char)('A' + (iCnt - 1) % 26)).ToString() + ". ";
                    // An existing "X. " prefix is removed before the new letter is added, so
                    // calling this again does not stack prefixes. Example: "B. Dates" becomes
                    // "Dates", then "A. Dates" when it is the first group.
                    string sPlain = sGroup.Length > 3 && sGroup[1] == '.' ? sGroup.Substring(3) : sGroup;
                    // ISNULL lets rows with a null group match the empty name, so they get a
                    // lettered prefix with no name after it.
                    foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("VIEW_ID=" + iView.ToString() + " AND VIEW_TYPE=" + iViewType.ToString() + " AND ISNULL(GROUP_DESCRIPTION,'')='" + oTools.CompileSQL(sGroup) + "'"))
                        oDr["GROUP_DESCRIPTION"] = sPrefix + sPlain;
                }
                oDsDOCpropCommon.AcceptChanges();
                // Grouping the grid by this column shows the lettered groups as headers in letter
                // order.
                if (grdviewDoc.Columns["GROUP_DESCRIPTION"] != null)
                    grdviewDoc.Columns["GROUP_DESCRIPTION"].GroupIndex = 0;
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "PropertiesShowBasedOnGroupCaption", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Fills the list editor of a property from its loaded list of values.
        /// </summary>
        private void LoadWrenchLov(string sFieldName, int iClassID, int iCharID, bool bRefresh, ref string sApplyTo)
        {
            try
            {
                rpiComboWrench.Items.Clear();
                // Each field's values sit in a table named by the field; a field without one
                // leaves the editor empty.
                if (!oDsWrenchLOVLoad.Tables.Contains(sFieldName))
                    return;
                foreach (DataRow oDr in oDsWrenchLOVLoad.Tables[sFieldName].Rows)
                    rpiComboWrench.Items.Add(oDr["LOV_DISPLAY"].ToString());
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "LoadWrenchLov", this.Name, "Document"); }
                catch { }
            }
        }

        private void ShowWrenchLovValues()
        {
            // The row is read from grdviewDoc before the dialog opens; the dialog writes its
            // choice into that same row.
            DataRow oDrFocused = grdviewDoc.GetFocusedDataRow();
            try
            {
                if (oDrFocused == null || !oDsWrenchLOVLoad.Tables.Contains(sPropertyFieldName))
                    return;
                // A plain modal list of the field's display values; only a double-click confirms,
                // and closing the form in any other way changes nothing.
                using (Form oFrm = new Form())
                {
                    ListBox oList = new ListBox();
                    oFrm.Text = oDrFocused["FIELD_DESCRIPTION"].ToString();
                    oList.Dock = DockStyle.Fill;
                    oList.DisplayMember = "LOV_DISPLAY";
                    oList.DataSource = oDsWrenchLOVLoad.Tables[sPropertyFieldName];
                    oList.DoubleClick += delegate { oFrm.DialogResult = DialogResult.OK; };
                    oFrm.Controls.Add(oList);
                    oFrm.StartPosition = FormStartPosition.CenterParent;
                    if (oFrm.ShowDialog(this) != DialogResult.OK || oList.SelectedItem == null)
                        return;
                    DataRowView oDrv = (DataRowView)oList.SelectedItem;
                    oDrFocused["DEFAULT_VALUE"] = oDrv["LOV_DISPLAY"];
                    // The id is kept only when the value table has a LOV_ID column; otherwise the
                    // internal value stays as it was.
                    if (oDrv.Row.Table.Columns.Contains("LOV_ID"))
                        oDrFocused["DEFAULT_VALUE_INTERNAL"] = oDrv["LOV_ID"];
                    oDsDOCpropCommon.AcceptChanges();
                    // The open editor is updated as well, so posting it later does not write back
                    // the old text.
                    if (grdviewDoc.ActiveEditor != null)
                        grdviewDoc.ActiveEditor.Text = oDrv["LOV_DISPLAY"].ToString();
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWrenchLovValues", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the chosen list value of the focused property with its id.
        /// </summary>
        private void SaveLovComboValue()
        {
            DataRow oDrFocused = null;
            DataRow[] oDrLov = null;
            try
            {
                // Posting first puts the editor's text into the row before it is read.
                grdviewDoc.PostEditor();
                oDrFocused = grdviewDoc.GetFocusedDataRow();
                if (oDrFocused == null)
                    return;
                // Falls back to the row's stored value when no editor is open.
                string sValue = grdviewDoc.ActiveEditor != null ? grdviewDoc.ActiveEditor.Text : oDrFocused["DEFAULT_VALUE"].ToString();
                oDrFocused["DEFAULT_VALUE"] = sValue;
                string sFieldName = oDrFocused["FIELD_NAME"].ToString();
                // The field's own value table is searched first, and oDsCustomLov only when that
                // table or its LOV_ID column is missing. Example: choosing "Blue" stores the
                // LOV_ID of the first row whose LOV_DISPLAY is "Blue".
                if (oDsWrenchLOVLoad.Tables.Contains(sFieldName) && oDsWrenchLOVLoad.Tables[sFieldName].Columns.Contains("LOV_ID"))
                {
                    oDrLov = oDsWrenchLOVLoad.Tables[sFieldName].Select("LOV_DISPLAY='" + oTools.CompileSQL(sValue) + "'");
                    // With no matching display text, DEFAULT_VALUE_INTERNAL keeps its previous id.
                    if (oDrLov.Length > 0)
                        oDrFocused["DEFAULT_VALUE_INTERNAL"] = oDrLov[0]["LOV_ID"];
                }
                else if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Columns.Contains("LOV_DISPLAY"))
                {
                    oDrLov = oDsCustomLov.Tables[0].Select("LOV_DISPLAY='" + oTools.CompileSQL(sValue) + "'");
                    if (oDrLov.Length > 0)
                        oDrFocused["DEFAULT_VALUE_INTERNAL"] = oDrLov[0]["LOV_ID"];
                }
                oDsDOCpropCommon.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SaveLovComboValue", this.Name, "Document"); }
                catch { }
            }
        }
        #endregion
    }
}
