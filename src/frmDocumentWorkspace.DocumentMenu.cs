/*
 * Handles the document workspace's context menu and grid events: check-out, check-in, view, copy,
 * replace, markups, comments and the details window. Most handlers first read the selection of the
 * focused grid view through DocumentTools.GetGridsSelectedObjectsAndGroupedObjects and then branch
 * on how many documents it holds: several go to a bulk dialog or bulk call, and one goes through
 * an existence check, a details load and HandlePrevFileTransportStatus before the single-document
 * action. Form fields are shared between the handlers: oDsSelectedDocs holds the last selection,
 * rwhndLFocused and rwhndLSelected hold the grid handles, and iReloadData, iSend and the previous
 * search word and key are set or cleared here. The details windows are fed a filtered copy of
 * oDsDocuments holding only the routed entry that was clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;

using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

using Utilities;
using Shared;


using WSecurity;
using Shared;


using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using System.Xml.Serialization;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Security.Cryptography;

namespace Document
{
	public partial class frmDocumentWorkspace : System.Windows.Forms.Form, Shared.IDocumentWorkspace
	{
		/// <summary>
		/// Writes the IDOC_ID of the first selected row of the focused view into iObjID. A failed
		/// cast, an empty selection (indexing an empty array) or a value that cannot be converted
		/// is swallowed, and iObjID then keeps the value it came in with.
		/// </summary>
		private void GetObjectIDFromGrid(ref int iObjID)
		{
			GridView oMasterGridView = null; DataRow drCurrentRow = null;
			try
			{
				oMasterGridView = (GridView)grdDocuments.FocusedView;
				if (oMasterGridView == null)
					return;
				drCurrentRow = oMasterGridView.GetDataRow(oMasterGridView.GetSelectedRows()[0]);
				iObjID = Convert.ToInt32(drCurrentRow["IDOC_ID"].ToString());
				oTools.PrintDiagResult("===LoadFormDetails===", oSpan1, "");
			}
			catch { }
		}

		/// <summary>
		/// AddDocMarkups logs its own errors. This catch only stops anything that escapes it, so a
		/// failure here leaves no message for the user.
		/// </summary>
		private void addMarkupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				AddDocMarkups();
			}
			catch { }
		}

		private void addCommentsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				AddDocComments();
			}
			catch { }
		}

		/// <summary>
		/// Checks out the selected documents. With several selected rows the whole ID list goes to
		/// the multiple check-out dialog, as long as at least one status contains "IN". With
		/// exactly one document, each selected row must first pass ValidateDocAlreadyCheckout, and
		/// then existence, details and the previous transport status are checked before
		/// CheckIn_CheckOut runs.
		/// </summary>
		private void checkOutDocToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ArrayList arNodes = new ArrayList();
			ArrayList arRows = new ArrayList();
			DevExpress.XtraGrid.GridControl oGrid;
			string sOrderId = string.Empty;
			int[] iArrHandle = new int[100];
			GridView oMasterGridView;
			int iSelDocId = 0;
			DataRow drSelectedRow = null;
			DataRow drRow = null;
			string sState = string.Empty;
			int iMultipleRow = 0;
			List<int> listObjIDs = new List<int>();
            Utilities.DocumentTools oDocumentTools = null;
			try
			{
				HandleGridFocusedRow(true);
				oMasterGridView = grdDocuments.FocusedView as GridView;
				// The focused and selected handles are saved into form fields before the selection
				// is rebuilt below.
				rwhndLFocused = oMasterGridView.FocusedRowHandle;
				rwhndLSelected = oMasterGridView.GetSelectedRows();
				int iLRowCount = 0;
                oDocumentTools = new Utilities.DocumentTools(ref oTools);
				// Fills oDsSelectedDocs with the selected documents, keyed on OBJECT_ID. It also
				// exposes SelectedDataRowHandles, which the grid selection is reset to just below.
				oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects(oMasterGridView, "OBJECT_ID", ref oDsSelectedDocs, "");
				CheckAndUpdateReadStatus();
				if (oDocumentTools.SelectedDataRowHandles != null && oDocumentTools.SelectedDataRowHandles.Count > 0)
				{
					try
					{
						// SelectionChanged is detached so that its handler does not run once for
						// every SelectRow call. The finally block attaches it again even when the
						// selection throws.
						gridView1.SelectionChanged -= gridView1_SelectionChanged;
						gridView1.ClearSelection();
						for (int r = 0; r < oDocumentTools.SelectedDataRowHandles.Count; r++)
						{
							gridView1.SelectRow(oDocumentTools.SelectedDataRowHandles[r]);
						}
					}
					catch { }
					finally { gridView1.SelectionChanged += gridView1_SelectionChanged; }
				}
				// When the selection set is null or empty, iMultipleRow stays 0 and neither branch
				// below runs; only the search fields are cleared.
				if (oDsSelectedDocs != null && oDsSelectedDocs.Tables.Count > 0 && oDsSelectedDocs.Tables[0].Rows.Count > 0) {
					iMultipleRow = oDsSelectedDocs.Tables[0].Rows.Count;
				}
				sOrderId = "ORDER_NO";
				oGrid = grdDocuments;
				oMasterGridView = grdDocuments.FocusedView as GridView;
				if (iMultipleRow > 1) {
					listObjIDs.Clear();
					iArrHandle = oMasterGridView.GetSelectedRows();
					for (int i = 0; i < oDsSelectedDocs.Tables[0].Rows.Count; i++) {
						drRow = oDsSelectedDocs.Tables[0].Rows[i];
						if (drRow != null) {
							listObjIDs.Add(oTools.ConvertToInt(drRow["IDOC_ID"].ToString()));
							// The statuses of all rows are joined into one string. For statuses
							// "OUT" and "IN" it becomes "OUTIN", which contains "IN", so the bulk
							// check-out goes ahead when any row's status contains it.
							sState += drRow["COUT_STATUS"].ToString();
						}
					}
					if (!sState.Contains("IN")) {
						MessageBox.Show(MsgManager.GetMessage("M_144"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					MultipleCheckOut(ref listObjIDs);
				}
				else if (iMultipleRow == 1) {
					// Negative handles are skipped. After the loop, iLRowCount and drRow refer to
					// the last selected non-negative handle, and sWhereCondition is built from
					// that row further down.
					int[] iarrRow = oMasterGridView.GetSelectedRows();
					foreach (int iRow in iarrRow) {
						if(iRow>=0){
							iLRowCount = iRow;
							drRow = (grdDocuments.FocusedView as GridView).GetDataRow(iLRowCount);
							// When the row is null or has no IDOC_ID column, -1 is passed to the
							// validation. A value that fails to parse gives 0, because
							// int.TryParse sets its output to 0 on failure.
							int iDocId1 = -1;
							string msg=string.Empty;
							if (drRow != null && drRow.Table.Columns.Contains("IDOC_ID"))
								int.TryParse(drRow["IDOC_ID"].ToString(), out iDocId1);
							// Any result other than 1 stops the check-out. The message is shown
							// only when the call filled one in.
							if (oDocumentTools.ValidateDocAlreadyCheckout(iDocId1, ref msg) != 1)
							{
								if (msg.Length > 0)
									MessageBox.Show(msg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
								return;
							}
						}
					}
					// The document that is checked out is the first row of oDsSelectedDocs, not
					// drRow from the loop above.
					iSelDocId = oTools.ConvertToInt(oDsSelectedDocs.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    DocumentTools oDocumentTools1 = new DocumentTools(ref oTools);
					bool bIsExists = false;
					string sErrMsg = string.Empty;
					// Existence is confirmed before details are loaded. A deleted document raises
					// an exception, whose message the outer catch shows to the user.
					if (oDocumentTools1.IsDocumentExists(iSelDocId, ref bIsExists, ref sErrMsg) < 1)
						throw new Exception(sErrMsg);
					if (!bIsExists)
						throw new Exception(oTools.GetMessage("Failed to show document details, Selected document seems to be deleted from 'WRENCH'", 700059, true));
					DataSet dsDocDetails = new DataSet();
					if (oDocumentTools1.Get_DocumentDetails(iSelDocId, ref dsDocDetails, ref sErrMsg) < 1)
						throw new Exception(sErrMsg);
					string sErrorMsg = string.Empty;
					// A result below 1 with a message becomes an exception and is shown. Without a
					// message, the workspace details are cleared and the method returns quietly,
					// so nothing is checked out.
					if (oDocumentTools1.HandlePrevFileTransportStatus(iSelDocId, dsDocDetails, Shared.Enumerators.FileOperationType.CHECKOUT, ref sErrorMsg) < 1)
					{
						if (sErrorMsg.Length > 0)
							throw new Exception(sErrorMsg);
						DisplayWorkspaceDetails(null, false);
						oDocumentTools1 = null;
						return;
					}
					// CheckIn_CheckOut shows and logs its own failures and does not rethrow, so
					// iReloadData is set below even when the check-out failed.
					CheckIn_CheckOut(iSelDocId);
					
					if (iLRowCount >= 0) {

						// Gives a filter fragment on the routed entry of drRow. RUN_ID 5,
						// ROUTING_ID 2 and ROUTING_SUB_ID 1 give " AND WFRH.RUN_ID=5 AND
						// WFRH.ROUTING_ID= 2 AND WFRH.ROUTING_SUB_ID=1".
						sWhereCondition = " AND WFRH.RUN_ID=" + drRow["RUN_ID"].ToString() + " AND WFRH.ROUTING_ID= " + drRow["ROUTING_ID"].ToString() +
							" AND WFRH.ROUTING_SUB_ID=" + drRow["ROUTING_SUB_ID"].ToString();
						try {
							gridView1.SelectionChanged -= gridView1_SelectionChanged;
							iDocId = 0;

						} catch { }
						finally {
							// Removing again and then adding leaves a single subscription when the
							// form started with one, because removing a handler that is not
							// attached does nothing.
							gridView1.SelectionChanged -= gridView1_SelectionChanged;
							gridView1.SelectionChanged += gridView1_SelectionChanged;
						}
					}
					// iReloadData is set only on the single-document path, not after
					// MultipleCheckOut.
					iReloadData = 1; 
				}
				// Clearing the previous search word and key happens whenever no early return or
				// exception cut the method short, even when nothing was selected.
				sPrevSearchWord = string.Empty;
				sPrevSearchKey = string.Empty;
			}
			catch (Exception ex)
			{
				// An exception with an empty message is swallowed without any message box.
				if (!string.IsNullOrEmpty(ex.Message))
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Mirrors the check-out handler. Several selected documents go to MultipleCheckIn as long
		/// as at least one status contains "OUT". A single document must be reported as checked out
		/// by IsCheckedout before the existence, details and transport-status checks and the
		/// toggle.
		/// </summary>
		private void checkInDocToolStripMenutem_Click(object sender, EventArgs e)
		{
			ArrayList arNodes = new ArrayList();
			ArrayList arRows = new ArrayList();
			DevExpress.XtraGrid.GridControl oGrid;
			string sOrderId = string.Empty;
			int[] iArrHandle = new int[100];
			List<int> listObjIDs = new List<int>();
			string sState = string.Empty;
			Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            Utilities.DocumentTools oDocumentTools1 = new Utilities.DocumentTools(ref oTools);
			try
			{
				HandleGridFocusedRow(true);
				iArrHandle = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
				GridView oMasterGridView = grdDocuments.FocusedView as GridView;
				rwhndLFocused = oMasterGridView.FocusedRowHandle;
				rwhndLSelected = oMasterGridView.GetSelectedRows();
				oDocumentTools1 = new Utilities.DocumentTools(ref oTools);
				oDocumentTools1.GetGridsSelectedObjectsAndGroupedObjects(oMasterGridView as DevExpress.XtraGrid.Views.Grid.GridView, "OBJECT_ID", ref oDsSelectedDocs, "");
				HandleGridFocusedRow(true);
				CheckAndUpdateReadStatus();
				if (oDsSelectedDocs != null && oDsSelectedDocs.Tables.Count > 0 && oDsSelectedDocs.Tables[0].Rows.Count > 0) {
					if (oDocumentTools1.SelectedDataRowHandles != null && oDocumentTools1.SelectedDataRowHandles.Count > 0) {
						try {
							gridView1.SelectionChanged -= gridView1_SelectionChanged;
							gridView1.ClearSelection();
							for (int r = 0; r < oDocumentTools1.SelectedDataRowHandles.Count; r++) {
								gridView1.SelectRow(oDocumentTools1.SelectedDataRowHandles[r]);
							}
						}
						catch {
						}
						finally {
							gridView1.SelectionChanged += gridView1_SelectionChanged;
						}
					}
					sOrderId = "ORDER_NO";
					oGrid = grdDocuments;
					FindAllExpandedRows((GridView)oGrid.MainView, ref arNodes, sOrderId);
					GridView oViewMain;
					oViewMain = grdDocuments.FocusedView as GridView;
					DataRow drRow = null;
					// The ID list is cleared and refilled from oDsSelectedDocs, so it holds one
					// entry for each selected document row.
					if (oDsSelectedDocs.Tables[0].Rows.Count > 1) {
						listObjIDs.Clear();
						iArrHandle = oViewMain.GetSelectedRows();
						for (int i = 0; i < oDsSelectedDocs.Tables[0].Rows.Count; i++) {
							drRow = oDsSelectedDocs.Tables[0].Rows[i];
							if (drRow != null) {
								listObjIDs.Add(oTools.ConvertToInt(drRow["IDOC_ID"].ToString()));
								sState += drRow["COUT_STATUS"].ToString();
							}
						}
						if (!sState.Contains("OUT")) {
							MessageBox.Show(MsgManager.GetMessage("M_143"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						MultipleCheckIn(ref listObjIDs);
					}
					else {
						// Only a focused handle above 0 is read from the grid. Handle 0, which is
						// the first row, and negative group handles fall back to the first row of
						// oDsSelectedDocs.
						int iSelRow = -1;
						int iSelHandle = oViewMain.FocusedRowHandle;
						if (iSelHandle > 0)
							drRow = (grdDocuments.FocusedView as ColumnView).GetDataRow(iSelHandle);
						else
							drRow = oDsSelectedDocs.Tables[0].Rows[0];
						if (drRow != null) {
							// iSelRow holds the document ID. It stays -1 when drRow is null and
							// becomes 0 when IDOC_ID does not parse.
							int.TryParse(drRow["IDOC_ID"].ToString(), out iSelRow);
							int iIsCheckedOut = 0;
							string sErrMsg = string.Empty;
							// iIsCheckedOut starts at 0. So when this call fails or reports not
							// checked out, the M_4135 warning follows and nothing is checked in,
							// even after its own error message has been shown.
							if (oDocumentTools.IsCheckedout(iSelRow, ref iIsCheckedOut, ref sErrMsg) != 1)
								MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							if (iIsCheckedOut == 0) {
								MessageBox.Show(MsgManager.GetMessage("M_4135"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
						// 07-09-2022: added to check document existence to prevent exception and program stop working
						DocumentTools oDocumentTools2 = new DocumentTools(ref oTools);
						bool bIsExists = false;
						string sErrMsg1 = string.Empty;
						// The same existence, details and transport-status sequence as check-out
						// is used here, with CHECKIN as the operation type.
						if (oDocumentTools2.IsDocumentExists(iSelRow,ref bIsExists, ref sErrMsg1) < 1)
							throw new Exception(sErrMsg1);
						if (!bIsExists)
							throw new Exception(oTools.GetMessage("Failed to show document details, Selected document seems to be deleted from 'WRENCH'", 700059, true));
						DataSet dsDocDetails = new DataSet();
						if (oDocumentTools2.Get_DocumentDetails(iSelRow,ref dsDocDetails,ref sErrMsg1) < 1)
							throw new Exception(sErrMsg1);
						string sErrorMsg = string.Empty;
						if (oDocumentTools2.HandlePrevFileTransportStatus(iSelRow, dsDocDetails, Shared.Enumerators.FileOperationType.CHECKIN, ref sErrorMsg) < 1) {
							if (sErrorMsg.Length > 0)
								throw new Exception(sErrorMsg);
							DisplayWorkspaceDetails(null, false);
							oDocumentTools2 = null;
							return;
						}
						// This is the same toggle that check-out calls. The CHECKIN checks above
						// are what keep it to documents that are checked out.
						CheckIn_CheckOut(iSelRow);
						iReloadData = 1;
					}
				}
				sPrevSearchWord = string.Empty;
				sPrevSearchKey = string.Empty;
			}
			catch (Exception ex)
			{
				if (!string.IsNullOrEmpty(ex.Message))
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Only one selected row is accepted. The ID is taken from the display text of the focused
		/// row's IDOC_ID cell, and any conversion failure is swallowed by the catch.
		/// </summary>
		private void viewDocumentToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				GridView oMasterGridView = grdDocuments.FocusedView as GridView;
				if (oMasterGridView == null)
					return;
				if (oMasterGridView.SelectedRowsCount == 0)
					return;

				if (oMasterGridView.SelectedRowsCount > 1)
				{
					MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				int viOBJ_ID = Convert.ToInt32(oMasterGridView.GetFocusedRowCellDisplayText("IDOC_ID").ToString());
				CheckAndUpdateReadStatus();
				DataSet dsTempFiles = new DataSet();
				// CheckMultipleDocsSelected must return 1 before the file is viewed. dsTempFiles
				// is not used after the call.
				if (CheckMultipleDocsSelected(ref dsTempFiles) != 1)
					return;
				ViewFile(viOBJ_ID);
			}
			catch { }
		}

		/// <summary>
		/// Copies the files of the selected documents out through CopyOut. Every result other than
		/// 1 becomes a warning that shows the returned message.
		/// </summary>
		private void copyDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string sErrorMessage = string.Empty;
				int iReturn = -1;
                
                CheckAndUpdateReadStatus();

				DataSet dsTempFiles = new DataSet();
				if (CheckMultipleDocsSelected(ref dsTempFiles) != 1)
					return;
				GridView oMasterGridView = grdDocuments.FocusedView as GridView;
				if (oMasterGridView == null)
					return;
				if (oMasterGridView.SelectedRowsCount == 0)
					return;
				DataRow[] dr;
                DataRow drRow;

				System.Data.DataTable dtSelectedDocs = new System.Data.DataTable();
				System.Data.DataSet dsSelectedDocs = new System.Data.DataSet();
				// The schema is cloned from the DataView the grid is bound to. If the DataSource
				// is not a DataView, the cast throws and the catch reports it.
				dtSelectedDocs = ((System.Data.DataView)grdDocuments.DataSource).ToTable().Clone();
				 int[] iSelRows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();

                for (int i = 0; i < iSelRows.Length; i++)
                {
                    drRow = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iSelRows[i]);
                    if (drRow == null)
                        continue;
                    // This lookup keeps one row for each IDOC_ID: selected handles for documents
                    // 7, 7 and 9 import two rows. Null rows, such as group rows, were skipped just
                    // above.
                    dr = dtSelectedDocs.Select("IDOC_ID=" + drRow["IDOC_ID"]);
                    if (dr.Length == 0)
                        dtSelectedDocs.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(iSelRows[i]));
                }
				// ToTable(true, ...) keeps only IDOC_ID and FILE_ID, distinct by the pair, so
				// these two columns are all that CopyOut receives.
				dsSelectedDocs.Merge(new DataView(dtSelectedDocs).ToTable(true, new string[] { "IDOC_ID", "FILE_ID" }));

				DocumentTools oDocumentTools = new DocumentTools(ref oTools);
				iReturn = oDocumentTools.CopyOut(dsSelectedDocs, ref sErrorMessage);
				// Any result other than 1 is turned into an exception whose message the catch
				// below shows.
				if (iReturn != 1)
				{
					throw new Exception(sErrorMessage);
				}
			}
			catch (Exception ex)
			{
				if (!string.IsNullOrEmpty(ex.Message))
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// More than one selected document goes to the bulk replace dialog, exactly one goes to
		/// Replace_Documents, and none does nothing. Errors are logged, not shown. The read status
		/// is updated in finally on every path, and a failure there is swallowed.
		/// </summary>
		private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string sErrorMessage = string.Empty;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
			DataSet dsSelectedDocs = new DataSet();
			try
			{
				oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsSelectedDocs, "");

                if (dsSelectedDocs != null && dsSelectedDocs.Tables.Count > 0 && dsSelectedDocs.Tables[0].Rows.Count > 1)
                {
                    MultipleReplace(ref sErrorMessage);
                }
                else if (dsSelectedDocs != null && dsSelectedDocs.Tables.Count > 0 && dsSelectedDocs.Tables[0].Rows.Count == 1)
                {
                    Replace_Documents();
                }				
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch{ }
			}
			finally
			{ 
				oDocumentTools = null;
				dsSelectedDocs = null;
				try { 
					CheckAndUpdateReadStatus(); 
				} catch { }
			}
		}

		/// <summary>
		/// Opens the bulk replace dialog for the selected objects. The wait cursor is reset in
		/// finally even when the selection or the dialog throws.
		/// </summary>
		private void MultipleReplace(ref string rsErr)
		{
			DataSet dSel_Doc = new DataSet();
			List<int> listObjIDs = new List<int>();
			Cursor.Current = Cursors.WaitCursor;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
			try
			{
				oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dSel_Doc, "");
				if (dSel_Doc != null && dSel_Doc.Tables.Count > 0 && dSel_Doc.Tables[0].Rows.Count > 0)
				{
					// Field<int> needs every OBJECT_ID to be a non-null int. Otherwise the
					// exception is logged and no dialog opens.
					listObjIDs.AddRange(dSel_Doc.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")).ToArray());
					frmMultipleReplace replace = new frmMultipleReplace(ref oTools, ref listObjIDs, ref dSel_Doc);
					replace.ObjectType = Enumerators.BulkReplace.DOCUMENT;
					replace.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
			finally
			{
				dSel_Doc = null;
				listObjIDs = null;
				oDocumentTools = null;
				Cursor.Current = Cursors.Default;

			}
		}
		
		/// <summary>
		/// Markups open only from the view named gridView3, on its first selected row, with mode 4
		/// passed as the associated display mode. Any other view gets the M_3228 warning instead.
		/// Exceptions are logged, not shown.
		/// </summary>
		private void AddDocMarkups()
		{
			string errMsg = "";
			GridView oMasterGridView = null;
			DataRow drSelRows = null;
			int iSelObjId = 0, iSelRoutingID = 0, iSelRoutingsubId = 0;
			try
			{
                // The direct cast throws for a focused view that is not a GridView, and that
                // exception ends in the catch below.
                oMasterGridView = (GridView)grdDocuments.FocusedView;
				if (oMasterGridView == null)
					return;
				if (oMasterGridView.Name.ToString() == "gridView3")
				{
					drSelRows = oMasterGridView.GetDataRow(oMasterGridView.GetSelectedRows()[0]);
					iSelObjId = Convert.ToInt32(drSelRows["IDOC_ID"].ToString());
					iSelRoutingID = Convert.ToInt32(drSelRows["ROUTING_ID"]);
					iSelRoutingsubId = Convert.ToInt32(drSelRows["ROUTING_SUB_ID"]);
					ShowDocDetails(iSelObjId, iSelRoutingID, iSelRoutingsubId, 4);
				}
				else
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3228"), 2400014, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			} 
		}
		
		/// <summary>
		/// Finds the master row of the focused detail row by matching ORDER_ID and returns that
		/// row's ORDER_NO. If parent rows have ORDER_IDs 10, 20 and 30 and the focused detail row
		/// has 20, the parent handle is 1. When several rows match, the last one wins; when none
		/// matches, handle 0 is used.
		/// </summary>
		private string FindFocusedParent(GridView oView)
		{
			string sOrderNo = string.Empty;
			int iCurrRow = oView.FocusedRowHandle;
			DataRow drCurrent = oView.GetDataRow(iCurrRow);
			sOrderNo = drCurrent["ORDER_ID"].ToString();
			int iParentHandle = 0;
			DataRow drParent;
			
			//In Single Detail mode it search and get link with master
			for (int i = 0; i < oView.ParentView.DataRowCount; i++)
			{
				if (((GridView)oView.ParentView).GetDataRow(i)["ORDER_ID"].ToString() == sOrderNo)
				{
					iParentHandle = i;
				}
			}
			drParent = ((GridView)oView.ParentView).GetDataRow(iParentHandle);
			return drParent["ORDER_NO"].ToString();
		}

		public int GetLocatedHandle(GridView oView)
		{
			return oView.FocusedRowHandle;
		}

		/// <summary>
		/// Focuses the first detail view of every master row whose ORDER_NO matches and moves it to
		/// iFhandle. MoveFirst followed by MoveBy(3) lands on row 3 when the detail view has at
		/// least 3 rows. With fewer rows the view is focused but not moved.
		/// </summary>
		private void SetFocusBack(DevExpress.XtraGrid.GridControl oGrid, GridView oView, string sOrderNo, int iFhandle)
		{
			for (int i = 0; i < oView.DataRowCount; i++)
			{
				DataRow oItemRow = oView.GetDataRow(i);
				if (oItemRow["ORDER_NO"].ToString() == sOrderNo)
				{
					BaseView oBview = oView.GetDetailView(i, 0);
					oGrid.FocusedView = oBview;
					if (!(oBview.DataRowCount < iFhandle))
					{
						((GridView)oBview).MoveFirst();
						((GridView)oBview).MoveBy(iFhandle);
					}
				}
			}
		}

		private void ExpandGridView(GridView oView, ArrayList oRowsToBeExpand, bool vbIsExpand, string vsField)
		{
			// DataView.Find only works on the sorted key, so the view is sorted on vsField first.
			// That sort remains on the bound view after the method returns.
			if (oView.DataSource != null)
			{
				(oView.DataSource as DataView).Sort = vsField;
				foreach (object oCurrItem in oRowsToBeExpand)
				{
					// The index that Find returns is used directly as the grid row handle, so it
					// matches only while the grid shows rows in the DataView's order. Keys that
					// are not found return a negative value and are skipped.
					int iLocatedRowHandle = (oView.DataSource as DataView).Find(oCurrItem);
					if (!(iLocatedRowHandle < 0))
					{
						oView.SetMasterRowExpanded(iLocatedRowHandle, vbIsExpand);
					}
				}
			}
		}
		/// <summary>
		/// Opens the details of the routed entry focused in gridView3, then restores the grid. The
		/// expanded master rows, keyed by ORDER_ID, the focused parent's ORDER_NO and the focused
		/// detail handle are captured before the dialog so they can be reapplied after it.
		/// RefreshWorkSpace runs on both branches.
		/// </summary>
		private void ShowDocDetails()
		{
			string errMsg = "";
			GridView oMasterGridView = null;
			DataRow drSelRows = null;
			ArrayList oExpandedRows = new ArrayList();
			DevExpress.XtraGrid.GridControl oGrid;
			string sOrderId = string.Empty;
			int iSelObjId = 0, iSelRoutingID = 0, iSelRoutingsubId = 0;
			try
			{
				oMasterGridView = (GridView)grdDocuments.FocusedView;
				if (oMasterGridView == null)
					return;
				if (oMasterGridView.Name.ToString() == "gridView3") {
					oGrid = grdDocuments;
					sOrderId = "ORDER_ID";
					FindAllExpandedRows((GridView)oGrid.MainView, ref oExpandedRows, sOrderId);
					string srtrFocusedMasterOrderNumber = FindFocusedParent((GridView)oGrid.FocusedView);
					// Despite its name, this is the focused row handle inside the detail view,
					// which SetFocusBack moves to later.
					int iFocuseMasterHandle = GetLocatedHandle((GridView)oGrid.FocusedView);
					drSelRows = oMasterGridView.GetDataRow(oMasterGridView.GetSelectedRows()[0]);
					iSelObjId = Convert.ToInt32(drSelRows["IDOC_ID"].ToString());
					iSelRoutingID = Convert.ToInt32(drSelRows["ROUTING_ID"]);
					iSelRoutingsubId = Convert.ToInt32(drSelRows["ROUTING_SUB_ID"]);
					ShowDocDetails(iSelObjId, iSelRoutingID, iSelRoutingsubId);
					ExpandGridView((GridView)oGrid.MainView, oExpandedRows, true, sOrderId);
					SetFocusBack(oGrid, (GridView)oGrid.MainView, srtrFocusedMasterOrderNumber, iFocuseMasterHandle);
				}
				else {
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3228"), 2400008, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
                RefreshWorkSpace();
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Opens the details window for one routed entry, or brings forward an already-open window
		/// titled with the document number. The entry's row is taken from a merged copy of
		/// oDsDocuments, so filtering it leaves the grid's data untouched.
		/// </summary>
		private void ShowDocDetails(int viDocID, int viRoutingId,int viRoutingSubId)
		{
			oTools.Msg("Initialising...");
			Cursor.Current = Cursors.WaitCursor;
			DataSet ds_ = null;
			string errMsg = string.Empty;
			bool blIsDocExternal = false;
			DataTable dtDocTransDets = null;
			ds_ = new DataSet();
			Workflow.cWorkFlow oWkfw = new Workflow.cWorkFlow(ref oTools);
			bool blDocExists = false;
			DocumentTools oDocTools = new DocumentTools(ref oTools);
            DataSet dsSelRow = new DataSet();
            dsSelRow.Merge(oDsDocuments);
            // The filter selects the routed entry: IDs 12, 3 and 1 give "IDOC_ID=12 And ROUTING_ID
            // = 3 And ROUTING_SUB_ID = 1". ToTable returns a new table, which can be added to ds_.
            dsSelRow.Tables[0].DefaultView.RowFilter = "IDOC_ID="+ viDocID.ToString()+" And ROUTING_ID = "+ viRoutingId.ToString() +" And ROUTING_SUB_ID = "+ viRoutingSubId.ToString();
            dtDocTransDets = dsSelRow.Tables[0].DefaultView.ToTable();
            ds_.Tables.Add(dtDocTransDets);
            ds_.AcceptChanges();
			int iDocExternal = 0;
			if (ds_ != null && ds_.Tables.Count > 0 && ds_.Tables[0].Rows.Count > 0) {
				// Only an IS_EXTERNAL value of 1 lets the details window update the status. A
				// missing or non-numeric value counts as 0.
				int.TryParse(ds_.Tables[0].Rows[0]["IS_EXTERNAL"].ToString(), out iDocExternal);
				if (iDocExternal == 1) {
					blIsDocExternal = true;
				}
			}
			if (ds_ != null && ds_.Tables.Count > 0) dsSelRow.Tables[0].DefaultView.RowFilter = "";
			try
			{
				// A failing existence call shows its message only when there is one. A document
				// that no longer exists gets M_6185. Both cases return before any window is
				// created.
				if (oDocTools.IsDocumentExists(viDocID, ref blDocExists, ref errMsg) != 1) {
					if (errMsg != "") {
						MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return;
				}
				
				if (blDocExists == false) {
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_6185"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				bool blAllowMultInst = true;
				string sDocno = string.Empty;
				// If the filter matched no row, reading DOC_NO throws, and the catch shows and
				// logs it.
				sDocno = ds_.Tables[0].Rows[0]["DOC_NO"].ToString();
				frmDocDetails oFrm = new frmDocDetails(ref oTools);
				oFrm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				Shared.UIOperations oUIOps = new Shared.UIOperations();
				// UIOperations looks the title up case-insensitively and returns 0 when no window
				// is recorded under it or the recorded one is disposed. Only in that case is the
				// new modal window configured and shown.
				if (oUIOps.ShowExistingForm(sDocno) < 1)
				{
					oFrm.Text = sDocno;
					oFrm.WindowState = FormWindowState.Normal;
					oFrm.DocumentID = viDocID;
					oFrm.WS_CalledFromWorkspace = 1;
					oFrm.WS_IsCalledFromRoutedDocument = 1;
					oFrm.WS_WorkSpaceDetails = ds_;
					oFrm.CanUpdateStatus = blIsDocExternal;
					// Only when iCalledForRcpt is 1 is the window told to expand group 5.
					if (iCalledForRcpt == 1) {
						oFrm.bExpandGroup = true;
						oFrm.iGroupToExpand = 5;
					}
					oFrm.ShowDialog();
					oFrm.BringToFront();
					// iSend is copied from the window after the modal dialog closes.
					iSend = oFrm.iSendShowWorkflow;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Check-out of several documents through the multiple check-out window; the workspace is
		/// reloaded afterwards.
		/// </summary>
		private void MultipleCheckOut(ref List<int> listDocIds)
		{
			try
			{
				// A null or empty list returns without opening the dialog. Otherwise the workspace
				// is refreshed after the dialog closes, whatever was done in it.
				if (listDocIds == null || listDocIds.Count == 0)
					return;
				frmMultipleCheckOut oMultipleCheckout = new frmMultipleCheckOut(ref oTools, ref listDocIds);
				oMultipleCheckout.StartPosition = FormStartPosition.CenterScreen;
				oMultipleCheckout.ShowDialog();
				RefreshDocWS();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Checks in several documents in one call. A non-blank error text, not the call's return
		/// value, decides failure. The workspace is refreshed only when no error text came back.
		/// </summary>
		private void MultipleCheckIn(ref List<int> listDocIds)
		{
			string sErr = string.Empty;
			try
			{
				if (listDocIds == null || listDocIds.Count == 0)
					return;
				DocumentTools oDocTools = new DocumentTools(ref oTools);
				oDocTools.MultipleCheckIn(ref listDocIds, ref sErr);
				if (sErr.Trim().Length > 0)
					throw new Exception(sErr);
				RefreshDocWS();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Checks the document out, or in when it is checked out; the workspace is reloaded afterwards.
		/// </summary>
		private void CheckIn_CheckOut(int iDocID)
		{
			try
			{
				DataSet dsCheckInOut = new DataSet();
				string sErr = string.Empty;
				DocumentTools oDocTools = new DocumentTools(ref oTools);
				if (oDocTools.Check_In_Out(iDocID, ref dsCheckInOut, ref sErr) < 1)
					throw new Exception(sErr);
			}
			catch (Exception ex)
			{
				if (!ex.Message.Trim().Equals(string.Empty))
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Opens the document's file for viewing after the existence check. A failed check shows
		/// its error, a missing document shows M_6185, and a failed View shows its message only
		/// when there is one. The status text and cursor are reset afterwards on every path.
		/// </summary>
		private void ViewFile(int iDocID)
		{
			bool bIsFileAvailable = false;
			int iReturn = -1;
			string sErr = string.Empty;
			oTools.Msg("Initialising");
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				DocumentTools oDocTools = new DocumentTools(ref oTools);
				iReturn = oDocTools.IsDocumentExists(iDocID, ref bIsFileAvailable, ref sErr);
				if (iReturn != 1)
					MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				else if (bIsFileAvailable == false)
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), 2400019, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else if (oDocTools.View(iDocID, ref sErr, -1, -1) != 1 && sErr.Trim().Length > 0)
					MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Collects the vsField value of every expanded master row, so ExpandGridView can expand them
		/// again after a reload.
		/// </summary>
		private void FindAllExpandedRows(GridView oView, ref ArrayList oExpandedRows, string vsField)
		{
			// The list is passed by ref, so a null list is replaced for the caller. Values are
			// appended without clearing, and rows without vsField are skipped.
			if (oExpandedRows == null)
				oExpandedRows = new ArrayList();
			for (int i = 0; i < oView.DataRowCount; i++)
			{
				if (oView.GetMasterRowExpanded(i))
				{
					DataRow drRow = oView.GetDataRow(i);
					if (drRow != null && drRow.Table.Columns.Contains(vsField))
						oExpandedRows.Add(drRow[vsField]);
				}
			}
		}

		/// <summary>
		/// Replaces the file of the one selected document.
		/// </summary>
		private void Replace_Documents()
		{
			DataSet dsSelectedDocs = new DataSet();
			Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
			try
			{
				// The selection is read again here, and only its first row is replaced. The
				// workspace is refreshed only when Replace_Doc returns 1 or more.
				oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsSelectedDocs, "");
				if (dsSelectedDocs == null || dsSelectedDocs.Tables.Count == 0 || dsSelectedDocs.Tables[0].Rows.Count == 0)
					return;
				int iDocID = oTools.ConvertToInt(dsSelectedDocs.Tables[0].Rows[0]["IDOC_ID"].ToString());
				DataSet odsDoc = new DataSet();
				string sErrMsg = string.Empty;
				DocumentTools oDocTools = new DocumentTools(ref oTools);
				if (oDocTools.Replace_Doc(iDocID, ref odsDoc, ref sErrMsg) < 1)
					throw new Exception(sErrMsg);
				RefreshDocWS();
			}
			catch (Exception ex)
			{
				if (!ex.Message.Trim().Equals(string.Empty))
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Opens the details of the selected routed document on its comments.
		/// </summary>
		private void AddDocComments()
		{
			GridView oMasterGridView = null;
			DataRow drSelRows = null;
			try
			{
				oMasterGridView = (GridView)grdDocuments.FocusedView;
				// Unlike AddDocMarkups, this accepts any focused grid view that has a selection,
				// not only gridView3.
				if (oMasterGridView == null || oMasterGridView.SelectedRowsCount == 0)
					return;
				drSelRows = oMasterGridView.GetDataRow(oMasterGridView.GetSelectedRows()[0]);
				ShowDocDetails(Convert.ToInt32(drSelRows["IDOC_ID"].ToString()), Convert.ToInt32(drSelRows["ROUTING_ID"]), Convert.ToInt32(drSelRows["ROUTING_SUB_ID"]), (int)Shared.Document.Attachment.FormName.Comments);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Opens the details window of a routed entry on the given associated list (attachments,
		/// markups, comments, spectre ...).
		/// </summary>
		private void ShowDocDetails(int viDocID, int viRoutingId, int viRoutingSubId, int viAssociatedDisplayMode)
		{
			oTools.Msg("Initialising...");
			Cursor.Current = Cursors.WaitCursor;
			string errMsg = string.Empty;
			bool blDocExists = false;
			DataSet ds_ = new DataSet();
			try
			{
				DocumentTools oDocTools = new DocumentTools(ref oTools);
				if (oDocTools.IsDocumentExists(viDocID, ref blDocExists, ref errMsg) != 1)
				{
					if (errMsg != "")
						MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (blDocExists == false)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_6185"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				DataSet dsSelRow = new DataSet();
				dsSelRow.Merge(oDsDocuments);
				dsSelRow.Tables[0].DefaultView.RowFilter = "IDOC_ID=" + viDocID.ToString() + " And ROUTING_ID = " + viRoutingId.ToString() + " And ROUTING_SUB_ID = " + viRoutingSubId.ToString();
				ds_.Tables.Add(dsSelRow.Tables[0].DefaultView.ToTable());
				using (frmDocDetails oFrm = new frmDocDetails(ref oTools))
				{
					oFrm.StartPosition = FormStartPosition.CenterScreen;
					oFrm.DocumentID = viDocID;
					oFrm.WS_CalledFromWorkspace = 1;
					oFrm.WS_IsCalledFromRoutedDocument = 1;
					oFrm.WS_WorkSpaceDetails = ds_;
					oFrm.AssociatedDisplayMode = viAssociatedDisplayMode;
					oFrm.EnableAssoicatedDisplayMode = true;
					oFrm.ShowDialog();
					iSend = oFrm.iSendShowWorkflow;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// The read status is updated first. gridView3 uses the parameterless overload, which
		/// restores expansion and focus and refreshes on its own. Any other view opens its first
		/// selected row and then calls RefreshDocWS.
		/// </summary>
		private void showDetailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				CheckAndUpdateReadStatus();
				GridView oMasterGridView = grdDocuments.FocusedView as GridView;
				if (oMasterGridView == null || oMasterGridView.SelectedRowsCount == 0)
					return;
				if (oMasterGridView.Name == "gridView3")
				{
					ShowDocDetails();
					return;
				}
				DataRow drRow = oMasterGridView.GetDataRow(oMasterGridView.GetSelectedRows()[0]);
				if (drRow == null)
					return;
				ShowDocDetails(Convert.ToInt32(drRow["IDOC_ID"].ToString()), Convert.ToInt32(drRow["ROUTING_ID"]), Convert.ToInt32(drRow["ROUTING_SUB_ID"]));
				RefreshDocWS();
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		/// <summary>
		/// Double-click opens the same details as the menu item for gridView3, but without updating
		/// the read status first.
		/// </summary>
		private void gridView3_DoubleClick(object sender, EventArgs e)
		{
			ShowDocDetails();
		}

		private void gridView3_RowStyle(object sender, RowStyleEventArgs e)
		{
			gridView1_RowStyle(sender, e);
		}

		/// <summary>
		/// Only the right button opens the menu. The screen cursor position is converted to grid
		/// client coordinates so the menu appears under the pointer.
		/// </summary>
		private void gridView3_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				cmnuDocuments.Show(grdDocuments, grdDocuments.PointToClient(Control.MousePosition));
		}

		private void gridView3_DragObjectDrop(object sender, DragObjectDropEventArgs e)
		{
		}
	}
}
