/*
 * Manages the reference-file tree list xtlXrefs, whose rows come from the XREFVIEW table of
 * oDsXrefs, along with form fields that other handlers read. The genealogy button opens a project
 * search and checks read access. ShowRevSeries and ShowGenealogySheetSize then write the revision
 * series, revision number and sheet size into the selected row. The check-in and replace toggles
 * rewrite row flags based on root status and on who has the file checked out, and check-in also
 * updates the paired part or drawing row. Mouse down records which kind of cell was clicked,
 * builds a one-row drag set, and maintains the multi-selection list used by copy and paste.
 */
using System;
using System.Data;
using System.ComponentModel;
using WSecurity;

namespace Document
{
	public partial class frmReferenceHandler : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finds a sheet size description for a genealogy key by sending three queries in one
		/// GetData call and using the first result table that has a row. The order is: the current
		/// user's own cross-reference sheet size for that key, then the link defaults, then the
		/// level document's sheet size. The description goes to the form field sSheetSize and, when
		/// a row is selected, to that row's SHEET_SIZE. Any exception is logged, with a logging
		/// failure ignored, and replaced by a generic one, so callers see only that message.
		/// </summary>
		private void ShowGenealogySheetSize(int iGenKey, bool isBrowseButtonClicked)
		{
			string[] sSql = new string[3];
			int i = -1;
			string sErr = string.Empty;
			System.Data.DataSet oDsSheet = new System.Data.DataSet();

			try
			{
				// Single quotes in the login name are doubled so the name stays one string literal
				// inside the N'...' text.
				sSql[0] = "*,SELECT USER_MSTR.XREF_SHT_SIZE AS SHT_SIZE,DOC_SIZE_MSTR.SHT_DESC FROM USER_MSTR INNER JOIN " +
					"DOC_SIZE_MSTR ON USER_MSTR.XREF_SHT_SIZE=DOC_SIZE_MSTR.SHT_SIZE WHERE USER_MSTR.XREF_GENO_KEY=" + iGenKey.ToString() +
					" AND USER_MSTR.LOGIN_NAME = N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
					
				sSql[1] = "*,SELECT DOC_LINK_DEFAULTS.SHT_SIZE,DOC_SIZE_MSTR.SHT_DESC FROM DOC_LINK_DEFAULTS INNER JOIN " +
					"DOC_SIZE_MSTR ON DOC_LINK_DEFAULTS.SHT_SIZE=DOC_SIZE_MSTR.SHT_SIZE";

				sSql[2] = "*,SELECT SHEET_SIZE_ID AS SHT_SIZE,SHT_DESC FROM DP_LEVEL_DOC INNER JOIN DOC_SIZE_MSTR ON DP_LEVEL_DOC.SHEET_SIZE_ID=DOC_SIZE_MSTR.SHT_SIZE " + 
					"WHERE GENO_KEY="+ iGenKey.ToString();

				// Only a return of 1 counts as success; any other value leaves sSheetSize and the
				// row unchanged without raising.
				i = oTools.GetData(oTools.Native, sSql, ref oDsSheet, ref sErr);
				
				if (i == 1)
				{
					// Example: if the user query returns no row but the defaults query returns
					// one, the second branch supplies SHT_DESC; the level document's size is used
					// only when both earlier tables are empty.
					if (oDsSheet != null && oDsSheet.Tables.Count > 0 && oDsSheet.Tables[0].Rows.Count > 0)
					{
						sSheetSize = oDsSheet.Tables[0].Rows[0]["SHT_DESC"].ToString();
						if (xtlXrefs.Selection.Count > 0)
						{
							xtlXrefs.Selection[0][ "SHEET_SIZE"] = oDsSheet.Tables[0].Rows[0]["SHT_DESC"].ToString();
						}
					}
					else if (oDsSheet != null && oDsSheet.Tables.Count > 1 && oDsSheet.Tables[1].Rows.Count > 0)
					{
						sSheetSize = oDsSheet.Tables[1].Rows[0]["SHT_DESC"].ToString();
						if (xtlXrefs.Selection.Count > 0)
						{
							xtlXrefs.Selection[0][ "SHEET_SIZE"] = oDsSheet.Tables[1].Rows[0]["SHT_DESC"].ToString();
						}
					}
					else if (oDsSheet != null && oDsSheet.Tables.Count > 2 && oDsSheet.Tables[2].Rows.Count > 0)
					{
						sSheetSize = oDsSheet.Tables[2].Rows[0]["SHT_DESC"].ToString();
						if (xtlXrefs.Selection.Count > 0)
						{
							xtlXrefs.Selection[0][ "SHEET_SIZE"] = oDsSheet.Tables[2].Rows[0]["SHT_DESC"].ToString();
						}
					}
				}
			}
			catch(System.Exception e)
			{
				try
				{
					oTools.ErrorLog( e.ToString(), e.Message, "Sheet Size", this.Name, "Document");
				}
				catch{}

				throw new System.Exception("Failed to get the Sheet Size.");
			}
		}

		/// <summary>
		/// Sets iRevId and iRevNo from either the order's revision series or the series on the
		/// selected genealogy level, and copies them into the selected row. An iOrderID above -2
		/// marks an order as present; in that case iOrderRev picks the source, 0 for the order and
		/// 1 for the level. When no series row is found, DefaultRevisionSeries is tried and, if it
		/// returns -1, the user is warned with the genealogy path. Failures are logged and rethrown
		/// as one generic exception.
		/// </summary>
		private void ShowRevSeries()
		{
			string[] sSql = new string[1];
			int i = 0;
			string sErr="";
			int iGenoKey = -1;
			string sMessage = string.Empty;
			DocumentTools oDocumentTools = new DocumentTools(ref oTools);

			try
			{
				try
				{
					// First check if order id is attached with revision series.
					if (iOrderID > -2)
					{
						try
						{
							// iOrderRev is recomputed only when this call throws; if it returns
							// normally, iOrderRev keeps whatever value it already held.
							oDocumentTools.CheckOrderIsAttahedWithRevisionSeries(iOrderID);
						}
						catch
						{
							if (this.iSelectedGENO_ID != 0)
							{
								iGenoKey = this.iSelectedGENO_ID;

								// A result below 1 means the selected level has no series
								// attached, so the order's series is used (iOrderRev 0); otherwise
								// the level's series is used (iOrderRev 1).
								if (oDocumentTools.CheckDocumentIsAttahedWithRevisionSeries(iGenoKey, ref sErr) < 1)
								{
									iOrderRev = 0;
								}
								else
								{
									iOrderRev = 1;
								}
							}
							else
							{
								iOrderRev = 0;
							}
						}
				
					}

					if (iOrderID > -2)
					{
						// The order query runs when iOrderRev is 0; otherwise the level query
						// runs, but only if a genealogy is selected.
						if (iOrderRev == 0)
						{
							sSql[0] = "*, " +
								"SELECT ORDER_MASTER.DOC_REV_SERIES_ID, " +
								"REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, " +
								"REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO, " +
								"REV_SERIES_HDR_MST.DESCR " +
								"FROM ORDER_MASTER INNER JOIN " +
								"REV_SERIES_DTL_MSTR ON ORDER_MASTER.DOC_REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID INNER JOIN " +
								"REV_SERIES_HDR_MST ON REV_SERIES_DTL_MSTR.REV_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID " +
								"WHERE ORDER_MASTER.ORDER_ID =" + iOrderID.ToString();
						
						}
						else
						{
							if (this.iSelectedGENO_ID != 0)
							{
								sSql[0] = "*, " +
									"SELECT DP_LEVEL_DOC.REVISION_SERIES_ID, " +
									"REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO " +
									"FROM  DP_LEVEL_DOC INNER JOIN " +
									"REV_SERIES_HDR_MST ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID INNER JOIN " +
									"REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
									"WHERE DP_LEVEL_DOC.GENO_KEY=" + iSelectedGENO_ID.ToString();
							}
						}
					}
					else
					{
						if (this.iSelectedGENO_ID != 0)
						{
							sSql[0] = "*, " +
								"SELECT DP_LEVEL_DOC.REVISION_SERIES_ID, " +
								"REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO " +
								"FROM  DP_LEVEL_DOC INNER JOIN " +
								"REV_SERIES_HDR_MST ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID INNER JOIN " +
								"REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
								"WHERE DP_LEVEL_DOC.GENO_KEY=" + iSelectedGENO_ID.ToString();
						}
					}

					// Results land in the form-level oDsRevisionSeriesMapping, so the rows stay
					// available after this method returns.
					i = oTools.GetData(oTools.Native, sSql, ref oDsRevisionSeriesMapping, ref sErr);
					
					if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
					{
						i = DefaultRevisionSeries();

						if (i == -1)
						{
							if (iSelectedGENO_ID != 0)
							{
								LevelManager.LevelTools oChildSearch = new LevelManager.LevelTools(ref oTools);
								// Fills sMessage with the genealogy path of the selected key for
								// the warning text.
								i = oChildSearch.Get_Genealogy_String(Shared.Enumerators.Objects.PLM, iSelectedGENO_ID, ref sMessage, ref sErr);
							}

							// Example: an empty path appends "." to the message text; a path X
							// appends ", X.".
							if (sMessage == string.Empty)
							{
								sMessage = ".";
							}
							else
							{
								sMessage = ", " + sMessage + ".";
							}

							System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1135") + sMessage, 702003, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
					else
					{
						// INTERNAL_REV_NO, not EXTERNAL_REV_NO, is what becomes the row's
						// REVISION_NO.
						iRevNo = System.Convert.ToInt32(oDsRevisionSeriesMapping.Tables[0].Rows[0]["INTERNAL_REV_NO"]);

						// This condition must match the query choice above. The order query names
						// the column DOC_REV_SERIES_ID, while the level query names it
						// REVISION_SERIES_ID.
						if (iOrderID > -2 && iOrderRev == 0)
						{
							iRevId = System.Convert.ToInt32(oDsRevisionSeriesMapping.Tables[0].Rows[0]["DOC_REV_SERIES_ID"]);
						}
						else
						{
							iRevId = System.Convert.ToInt32(oDsRevisionSeriesMapping.Tables[0].Rows[0]["REVISION_SERIES_ID"]);
						}

						if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
							throw new System.Exception("There are no Revision Series attached to the Project/Category-Type");

						if (xtlXrefs.Selection.Count > 0)
						{
							xtlXrefs.Selection[0][ "REV_SERIES_ID"] = iRevId;
							xtlXrefs.Selection[0][ "REVISION_NO"] = iRevNo;
						}
					}
				}
				catch (System.Exception e)
				{
					sErr = e.Message;

					try
					{
						oTools.ErrorLog( e.ToString(), e.Message, "ShowRevSeries", this.Name, "Document");
					}
					catch { }

					throw new System.Exception("Failed to get Revision Series.");
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Lets the user pick a project genealogy for the selected reference row. The row's current
		/// part number, genealogy name and key are saved first so they can be written back when the
		/// search returns key 0. A chosen key must pass a read-only genealogy security check. The
		/// revision series and sheet size are then loaded and the row's genealogy replaced; when
		/// iDocNoEqualPartNoGenoCode is 1, a non-empty DOC_NO is rebuilt from the part number plus
		/// the level code. Exceptions, including the generic ones thrown by the two helpers, are
		/// shown in a message box and logged.
		/// </summary>
		private void rpiDocGen_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int i = 0;
			string[] sSql = null;
			int iResult = -1;
			string sSearchErr = string.Empty;
			string sMessage = string.Empty;
			string sGenoName = string.Empty;
			string sPartNo = string.Empty;
			int iGenoKey = 0;
			DataTable oDt = new DataTable();
			DataSet oDs = new DataSet();
			Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
			CSecurity oSecurity = null;

			try
			{
				sPartNo = xtlXrefs.Selection[0][ "PART_NO"].ToString();
				sGenoName = xtlXrefs.Selection[0][ "GENO_NAME"].ToString();
				if (xtlXrefs.Selection[0][ "GENO_KEY"].ToString() != string.Empty)
					iGenoKey = System.Convert.ToInt32(xtlXrefs.Selection[0][ "GENO_KEY"].ToString());

				// On a return of 1, i holds the chosen genealogy key (0 when none was chosen),
				// sMessage its name and oDt the search rows.
				if (oCommomSearch.Get_Genealogy((Shared.Enumerators.Objects)Shared.NucleusEnumerators.Nucleus_Objects.Project, true, ref i, ref sMessage, ref oDt, ref sSearchErr) == 1)
				{
					if (i != 0)
					{
						try
						{
							LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
							if (oSecurity == null) oSecurity = new CSecurity(ref oTools);
							bSecurity = false;
							// Uses the form-level sErr. Access is refused with a warning only when
							// the check fails and also supplies error text, so a false result with
							// an empty sErr carries on.
							bSecurity = oSecurity.SM_CheckGenealogySecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.Nucleus_Objects.Project, i, oTools.LoginName, CSecurity.SecurityAccess.ReadOnly, ref sErr);

							if (!bSecurity && sErr != string.Empty)
							{
								System.Windows.Forms.MessageBox.Show(oTools.GetMessage(sErr, 702003, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								return;
							}

							// Must be set before ShowRevSeries, which reads iSelectedGENO_ID to
							// choose and build its level query.
							iSelectedGENO_ID = i;

							if (oDt != null && oDt.Rows.Count > 0)
							{
								// Show Revision Series attached to selected Geno_Key as project.
								ShowRevSeries();

								// Show Sheet Size.
								ShowGenealogySheetSize(i, true);

								// Name and key are written after both helpers, so if either
								// throws, the row keeps its previous genealogy.
								xtlXrefs.Selection[0][ "GENO_NAME"] = sMessage;
								xtlXrefs.Selection[0][ "GENO_KEY"] = i;

								sSql = new string[1];
								sSql[0] = "*,SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY =" + i.ToString();

								iResult = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);

								// A failed level-code query ends the handler quietly, after name,
								// key, series and sheet size have already been updated.
								if (iResult != 1)
								{
									return;
								}

								if (iDocNoEqualPartNoGenoCode == 1)
								{
									if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
									{
										// Example: part number P100 and level code A1 give DOC_NO
										// P100A1; an empty DOC_NO is left empty.
										if (xtlXrefs.Selection[0][ "DOC_NO"].ToString().Length > 0)
											xtlXrefs.Selection[0][ "DOC_NO"] = sPartNo + oDs.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
									}
								}
							}
						}
						catch
						{
							throw;
						}
					}
					else
					{
						// Writes back the values read at the start, since no genealogy was chosen.
						xtlXrefs.Selection[0][ "GENO_NAME"] = sGenoName;
						xtlXrefs.Selection[0][ "GENO_KEY"] = iGenoKey;
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
				}
				catch
				{
					// do nothing
				}
			}
		}
		
		/// <summary>
		/// Handles the check-in toggle of the selected row and sets CHECK_IN itself rather than
		/// taking the editor's value. Root rows are forced to 1. For other rows, a row being turned
		/// on must be checked out by the current user, or it stays 0. Otherwise the row is flipped
		/// and its paired file row updated. Each path commits with AcceptChanges and ends the grid
		/// edit.
		/// </summary>
		private void rpiCheckIn_CheckStateChanged(object sender, System.EventArgs e)
		{
			string sFileName = string.Empty;
			int iCheckIn = -1;
			int iIsRoot = -1;
			try
			{
				// If IS_ROOT does not parse, TryParse leaves iIsRoot at 0, so the row is treated
				// as non-root.
				int.TryParse(xtlXrefs.Selection[0]["IS_ROOT"].ToString(), out iIsRoot);

				if (iIsRoot != 1)
				{
					// This is the value before the flip further down, so 1 means the row is about
					// to be cleared.
					int.TryParse(xtlXrefs.Selection[0][ "CHECK_IN"].ToString(), out iCheckIn);
					if (iCheckIn == 1)
					{
						try
						{
							// The handler is detached so that clearing the master checkbox does
							// not run chkCheckIn_CheckedChanged, which would reset CHECK_IN on
							// every row the user has checked out. The finally block reattaches it
							// even if the assignment throws.
							chkCheckIn.CheckedChanged -= new EventHandler(chkCheckIn_CheckedChanged);
							chkCheckIn.Checked = false;
						}
						finally
						{
							chkCheckIn.CheckedChanged += new EventHandler(chkCheckIn_CheckedChanged);
						}
					}
					else if (iCheckIn == 0)
					{
						// An empty COUT_BY also blocks check-in, unlike the replace toggle, which
						// blocks only on another user's name.
						if (xtlXrefs.Selection[0][ "COUT_BY"].ToString().Length == 0
							|| xtlXrefs.Selection[0][ "COUT_BY"].ToString() != oTools.LoginName)
						{
							xtlXrefs.Selection[0][ "CHECK_IN"] = 0;
							oDsXrefs.AcceptChanges();
							xtlXrefs.EndCurrentEdit();
							return;
						}
					}

					if (xtlXrefs.Selection.Count > 0)
					{
						sFileName = xtlXrefs.Selection[0]["FILE_NAME"].ToString();

						//realted file need to check intheir files
						if (System.IO.Path.GetExtension(sFileName) == ".SLDPRT")
						{
							sFileName = sFileName.Replace(".SLDPRT", "");
							DataRow[] rows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" + sFileName.Replace("'", "''") + ".SLDDRW'");
							if (rows.Length != 0)
							{
								foreach (DataRow dr in rows)
								{
									// Example: a selected CHECK_IN of 1 becomes 0 below, so the
									// drawing rows get 0; a 0 becomes 1, and they get 1.
									dr["CHECK_IN"] = Convert.ToInt32(xtlXrefs.Selection[0]["CHECK_IN"]) == 1 ? 0 : 1;
								}
							}
						}
						else if (System.IO.Path.GetExtension(sFileName) == ".SLDDRW")
						{
							sFileName = sFileName.Replace(".SLDDRW", "");
							// For a drawing file, only non-root rows with the matching .SLDPRT
							// name get a CHECK_IN value written.
							DataRow[] rows = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" + sFileName.Replace("'", "''") + ".SLDPRT' AND IS_ROOT = 0 ");
							if (rows.Length != 0)
							{
								foreach (DataRow dr in rows)
								{
									dr["CHECK_IN"] = Convert.ToInt32(xtlXrefs.Selection[0]["CHECK_IN"]) == 1 ? 0 : 0;
								}
							}
						}

						// Flips the selected row: 1 becomes 0, and 0 or an unparsable value
						// becomes 1.
						int iCI = 0;

						int.TryParse(xtlXrefs.Selection[0]["CHECK_IN"].ToString(), out iCI);

						xtlXrefs.Selection[0]["CHECK_IN"] = iCI == 1 ? 0 : 1;

						// AcceptChanges marks every XREFVIEW edit as unchanged, including the
						// paired rows, before the grid ends its edit.
						oDsXrefs.AcceptChanges();
						xtlXrefs.EndCurrentEdit();
					}
				}
				else if (iIsRoot == 1)
				{
					xtlXrefs.Selection[0][ "CHECK_IN"] = 1;
					oDsXrefs.AcceptChanges();
					xtlXrefs.EndCurrentEdit();
					return;
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
				}
				catch
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// Handles the replace toggle of the selected row. Root rows are forced to 0. For other
		/// rows, a current value of 0 is kept when another user's name is in COUT_BY, and a value
		/// of 1 is kept with COUT_BY set from the current login. A value of 0 on a row that is free
		/// or already the user's makes no change here.
		/// </summary>
		private void rpiReplace_CheckStateChanged(object sender, System.EventArgs e)
		{
			string sFileName = string.Empty;
			int iReplace = -1;
			int iIsRoot = -1;
			int iIsCheckedOut = -1;

			try
			{
				int.TryParse(xtlXrefs.Selection[0]["IS_ROOT"].ToString(), out iIsRoot);

				if (iIsRoot != 1)
				{
					int.TryParse(xtlXrefs.Selection[0]["REPLACE"].ToString(), out iReplace);
					if (iReplace == 0)
					{
						// Blocks only when COUT_BY is non-empty and names someone else; an empty
						// COUT_BY falls through with no change.
						if (xtlXrefs.Selection[0]["COUT_BY"].ToString().Length > 0
							&& xtlXrefs.Selection[0]["COUT_BY"].ToString() != oTools.LoginName)
						{
							xtlXrefs.Selection[0]["REPLACE"] = 0;
							oDsXrefs.AcceptChanges();
							xtlXrefs.EndCurrentEdit();
							return;
						}
					}
					else if (iReplace == 1)
					{
						xtlXrefs.Selection[0]["REPLACE"] = 1;
						// Writes the login name through oTools.CompileSQL, the same form that
						// chkCheckIn_CheckedChanged uses to match COUT_BY.
						xtlXrefs.Selection[0]["COUT_BY"] = oTools.CompileSQL(oTools.LoginName);
						oDsXrefs.AcceptChanges();
						xtlXrefs.EndCurrentEdit();
						return;
					}
				}
				else if (iIsRoot == 1)
				{
					xtlXrefs.Selection[0]["REPLACE"] = 0;
					oDsXrefs.AcceptChanges();
					xtlXrefs.EndCurrentEdit();
					return;
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
				}
				catch
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// Applies the master check-in box to every non-root XREFVIEW row whose COUT_BY matches the
		/// current login passed through CompileSQL. CHECK_IN is set to 1 when the box is checked
		/// and 0 when cleared. Unlike the row handlers, it does not call AcceptChanges, and errors
		/// are only logged.
		/// </summary>
		private void chkCheckIn_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (chkCheckIn.Checked)
				{
					if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
					{
						DataRow[] rows = oDsXrefs.Tables["XREFVIEW"].Select("COUT_BY = '" + oTools.CompileSQL(oTools.LoginName) + "' AND IS_ROOT = 0 ");
						if (rows.Length != 0)
						{
							for (int i = 0; i < rows.Length; i++)
							{
								rows[i]["CHECK_IN"] = 1;
							}
						}
					}
				}
				else
				{
					if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
					{
						DataRow[] rows = oDsXrefs.Tables["XREFVIEW"].Select("COUT_BY = '" + oTools.CompileSQL(oTools.LoginName) + "' AND IS_ROOT = 0 ");
						if (rows.Length != 0)
						{
							for (int i = 0; i < rows.Length; i++)
							{
								rows[i]["CHECK_IN"] = 0;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "Reference handler check in", this.Name, "Document");
				}
				catch
				{
					// do nothing
				}
			}
		}
				
		/// <summary>
		/// Records what was clicked in the tree list for later copy, paste and drag. A left click
		/// on a genealogy or part cell builds oDsDrag with one row for that reference, stores its
		/// SL_NO and the matching key or id, and clears the other kind's fields so only one kind is
		/// active. Ctrl-click adds or removes the node in oSlctdNode when matching copy data
		/// exists; a plain click restarts the list with that node. A right click on those cells
		/// shows the copy and paste items; elsewhere they are hidden. Errors, such as no XREFVIEW
		/// row matching SL_NO, are only logged.
		/// </summary>
		private void xtlXrefs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				DevExpress.XtraTreeList.TreeListHitInfo hitInfo = xtlXrefs.CalcHitInfo(e.Location);

				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && hitInfo.Column.FieldName == "GENO_NAME")
					{
						// Enable the flags to copy the Genealogy for this Reference File
						bIsGenalogy = true;
						bIsPart = false;

						// Create a new Dataset for Copy this row
						oDsDrag = new System.Data.DataSet();
						oDsDrag.Tables.Add("GENALOGY");
						oDsDrag.Tables[0].Columns.Add("DRAG_ORDER", typeof(int));
						oDsDrag.Tables[0].Columns.Add("SL_NO", typeof(int));
						oDsDrag.Tables[0].Columns.Add("GENO_NAME", typeof(string));
						oDsDrag.Tables[0].Columns.Add("GENO_KEY", typeof(int));

						DataRow oRow = oDsDrag.Tables[0].NewRow();
						oRow["DRAG_ORDER"] = 1;
						oRow["SL_NO"] = hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]);
						oRow["GENO_NAME"] = hitInfo.Node.GetValue(xtlXrefs.Columns["GENO_NAME"]);
						// GENO_KEY comes from the first XREFVIEW row with this SL_NO, since the
						// tree node is read only for SL_NO and the name.
						oRow["GENO_KEY"] = oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (oRow["SL_NO"]).ToString() + "'")[0]["GENO_KEY"];

						oDsDrag.Tables[0].Rows.Add(oRow);
						oDsDrag.AcceptChanges();

						// When oDsCopy is null or has no rows, oSlctdNode is left as it was.
						if (oDsCopy != null && oDsCopy.Tables.Count > 0 && oDsCopy.Tables[0].Rows.Count > 0)
						{
							if (oDsCopy.Tables[0].Columns.Contains("GENO_KEY") && oDsCopy.Tables[0].Columns.Contains("GENO_NAME"))
							{
								// Equality with Keys.Control means Ctrl alone; Ctrl together with
								// Shift or Alt counts as a plain click.
								if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
								{
									if (!oSlctdNode.Contains(hitInfo.Node))
										oSlctdNode.Add(hitInfo.Node);
									else
										oSlctdNode.Remove(hitInfo.Node);
								}
								else
								{
									oSlctdNode = new System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
									oSlctdNode.Add(hitInfo.Node);
								}
							}
							else
							{
								// Copied data of the other kind is discarded along with the
								// selection.
								oSlctdNode = new System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
								oDsCopy = new DataSet();
							}
						}

						int.TryParse(hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]).ToString(), out iSlNo);
						sGenoName = hitInfo.Node.GetValue(xtlXrefs.Columns["GENO_NAME"]).ToString();
						int.TryParse(oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (iSlNo).ToString() + "'")[0]["GENO_KEY"].ToString(), out iGenoKey);

						sPartNo = string.Empty;
						iPartId = -1;
					}
					else if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && hitInfo.Column.FieldName == "PART_NO")
					{
						// Enable the flags to copy the Part for this Reference File
						bIsGenalogy = false;
						bIsPart = true;

						// Create a new Dataset for Copy this row
						oDsDrag = new System.Data.DataSet();
						oDsDrag.Tables.Add("PART");
						oDsDrag.Tables[0].Columns.Add("DRAG_ORDER", typeof(int));
						oDsDrag.Tables[0].Columns.Add("SL_NO", typeof(int));
						oDsDrag.Tables[0].Columns.Add("PART_NO", typeof(string));
						oDsDrag.Tables[0].Columns.Add("PART_ID", typeof(int));

						DataRow oRow = oDsDrag.Tables[0].NewRow();
						oRow["DRAG_ORDER"] = 1;
						oRow["SL_NO"] = hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]);
						oRow["PART_NO"] = hitInfo.Node.GetValue(xtlXrefs.Columns["PART_NO"]);
						oRow["PART_ID"] = oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (oRow["SL_NO"]).ToString() + "'")[0]["PART_ID"];

						oDsDrag.Tables[0].Rows.Add(oRow);
						oDsDrag.AcceptChanges();

						// && binds tighter than ||, so text on the clipboard alone also enables
						// Ctrl multi-selection of part cells, even with no copied part rows.
						if (oDsCopy != null && oDsCopy.Tables.Count > 0 && oDsCopy.Tables[0].Rows.Count > 0 &&
							oDsCopy.Tables[0].Columns.Contains("PART_NO") && oDsCopy.Tables[0].Columns.Contains("PART_ID") ||
							System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Text))
						{
							if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
							{
								if (!oSlctdNode.Contains(hitInfo.Node))
									oSlctdNode.Add(hitInfo.Node);
								else
									oSlctdNode.Remove(hitInfo.Node);
							}
							else
							{
								oSlctdNode = new System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
								oSlctdNode.Add(hitInfo.Node);
							}
						}

						int.TryParse(hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]).ToString(), out iSlNo);
						sPartNo = hitInfo.Node.GetValue(xtlXrefs.Columns["PART_NO"]).ToString();
						int.TryParse(oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (iSlNo).ToString() + "'")[0]["PART_ID"].ToString(), out iPartId);

						sGenoName = string.Empty;
						iGenoKey = -1;
					}
					else
					{
						// A click outside both cell kinds drops the selection and any copied data.
						bIsGenalogy = false;
						bIsPart = false;
						oSlctdNode = new System.Collections.Generic.List<DevExpress.XtraTreeList.Nodes.TreeListNode>();

						oDsCopy = new System.Data.DataSet();
					}
				}
				else if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && hitInfo.Column.FieldName == "GENO_NAME")
					{
						// Disable the flags to copy the Part for this Reference File
						bIsGenalogy = true;
						bIsPart = false;

						toolStripSeparator1.Visible = true;
						mnuPaste.Visible = true;
						mnuCopy.Visible = true;

						// Paste is enabled whenever oDsCopy exists, whether or not it holds rows.
						if (oDsCopy == null)
							mnuPaste.Enabled = false;
						else
							mnuPaste.Enabled = true;

						int.TryParse(hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]).ToString(), out iSlNo);
						sGenoName = hitInfo.Node.GetValue(xtlXrefs.Columns["GENO_NAME"]).ToString();
						int.TryParse(oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (iSlNo).ToString() + "'")[0]["GENO_KEY"].ToString(), out iGenoKey);

						sPartNo = string.Empty;
						iPartId = -1;
						// oDsDrag is cleared, so the row prepared by an earlier left click is not
						// kept.
						oDsDrag = null;
					}
					else if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && hitInfo.Column.FieldName == "PART_NO")
					{
						// Disable the flags to copy the Genealogy for this Reference File
						bIsGenalogy = false;
						bIsPart = true;

						toolStripSeparator1.Visible = true;
						mnuPaste.Visible = true;
						mnuCopy.Visible = true;

						// For part cells, text on the clipboard also enables paste.
						if (oDsCopy == null && !System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Text))
							mnuPaste.Enabled = false;
						else
							mnuPaste.Enabled = true;

						int.TryParse(hitInfo.Node.GetValue(xtlXrefs.Columns["SL_NO"]).ToString(), out iSlNo);
						sPartNo = hitInfo.Node.GetValue(xtlXrefs.Columns["PART_NO"]).ToString();
						int.TryParse(oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + (iSlNo).ToString() + "'")[0]["PART_ID"].ToString(), out iPartId);

						sGenoName = string.Empty;
						iGenoKey = -1;
						oDsDrag = null;
					}
					else
					{
						bIsGenalogy = false;
						bIsPart = false;

						toolStripSeparator1.Visible = false;
						mnuPaste.Visible = false;
						mnuCopy.Visible = false;
					}
				}
			}
			catch (System.Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "Reference handler treelist mouse down", this.Name, "Document");
				}
				catch
				{
					// do nothing
				}
			}
		}
	}
}
