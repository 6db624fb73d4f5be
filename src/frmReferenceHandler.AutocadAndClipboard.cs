/*
 * Loads the AutoCAD external references of the current document into the xref tree and lets the
 * user edit their genealogy and part values. There are three ways to edit: dragging a value down
 * the tree, copy and paste, or pasting a part number from the clipboard. A drag works in two
 * steps: xtlXrefs_MouseMove keeps adding hovered rows to oDsDrag, and xtlXrefs_MouseUp writes them
 * into the XREFVIEW table of oDsXrefs and clears oDsDrag. mnuCopy_Click saves one genealogy or
 * part value in oDsCopy, and mnuPaste_Click writes it into the XREFVIEW row of every node in
 * oSlctdNode, which xtlXrefs_NodeCellStyle highlights. GetAutocadFilesFromCadLib_New fills the
 * FILES table of oDsXrefs from the source drawing, marks the files already stored in the database,
 * fills in default values and binds the tree to XREFVIEW.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DevExpress.XtraTreeList.Nodes;


namespace Document
{
	/// <summary>
	/// Summary description for frmReferenceHandler.
	/// </summary>
	public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        /// <summary>
        /// Grows the drag table while the mouse moves across cells of the GENO_NAME or PART_NO
        /// column. It only acts when oDsDrag already holds at least one row, the row the drag
        /// started from. Each new row takes the hovered node's SL_NO and copies the value columns
        /// from the first row in DRAG_ORDER, so the source value is carried down to every row
        /// passed over.
        /// </summary>
        private void xtlXrefs_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // CalcHitInfo finds the part of the tree under the pointer. The Cell hit type is
                // tested first, so hit.Column is only read when the pointer is over a cell.
                DevExpress.XtraTreeList.TreeListHitInfo hit = xtlXrefs.CalcHitInfo(e.Location);

                if (hit.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && oDsDrag != null && oDsDrag.Tables.Count > 0 && oDsDrag.Tables[0].Rows.Count > 0 && hit.Column.FieldName == "GENO_NAME")
                {

                    if (oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC").Length > 0)
                    {
                        // Each SL_NO is added only once, so moving the pointer back and forth over
                        // the same node never adds a second row for it.
                        if (oDsDrag.Tables[0].Select("SL_NO = '" + hit.Node.GetValue(xtlXrefs.Columns["SL_NO"])?.ToString() + "'").Length < 1)
                        {
                            DataRow dr = oDsDrag.Tables[0].NewRow();
                            // The new row goes at the end of the drag order. For example, with one
                            // source row present the first hovered node gets DRAG_ORDER 2 and the
                            // next one gets 3.
                            dr["DRAG_ORDER"] = oDsDrag.Tables[0].Rows.Count + 1;
                            // ToString() of DBNull gives an empty string, so the hovered SL_NO is
                            // stored only when the first drag row has a non-empty SL_NO.
                            if ((oDsDrag.Tables[0].Rows[0]["SL_NO"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["SL_NO"] != null) && oDsDrag.Tables[0].Rows[0]["SL_NO"].ToString() != string.Empty)
                                dr["SL_NO"] = hit.Node.GetValue(xtlXrefs.Columns["SL_NO"]);
                            if ((oDsDrag.Tables[0].Rows[0]["GENO_NAME"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["GENO_NAME"] != null) && oDsDrag.Tables[0].Rows[0]["GENO_NAME"].ToString() != string.Empty)
                                dr["GENO_NAME"] = oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC")[0]["GENO_NAME"];
                            if ((oDsDrag.Tables[0].Rows[0]["GENO_KEY"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["GENO_KEY"] != null) && oDsDrag.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                                dr["GENO_KEY"] = oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC")[0]["GENO_KEY"];

                            oDsDrag.Tables[0].Rows.Add(dr);
                            // AcceptChanges marks the added row as unchanged, so the drag table
                            // carries no pending row states.
                            oDsDrag.AcceptChanges();
                        }
                    }
                }
                else if (hit.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && oDsDrag != null && oDsDrag.Tables.Count > 0 && oDsDrag.Tables[0].Rows.Count > 0 && hit.Column.FieldName == "PART_NO")
                {

                    // Same fill-down as the genealogy branch, but it carries PART_NO and PART_ID
                    // instead of GENO_NAME and GENO_KEY.
                    if (oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC").Length > 0)
                    {
                        if (oDsDrag.Tables[0].Select("SL_NO = '" + hit.Node.GetValue(xtlXrefs.Columns["SL_NO"])?.ToString() + "'").Length < 1)
                        {
                            DataRow dr = oDsDrag.Tables[0].NewRow();
                            dr["DRAG_ORDER"] = oDsDrag.Tables[0].Rows.Count + 1;

                            if ((oDsDrag.Tables[0].Rows[0]["SL_NO"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["SL_NO"] != null) && oDsDrag.Tables[0].Rows[0]["SL_NO"].ToString() != string.Empty)
                                dr["SL_NO"] = hit.Node.GetValue(xtlXrefs.Columns["SL_NO"]);
                            if ((oDsDrag.Tables[0].Rows[0]["PART_NO"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["PART_NO"] != null) && oDsDrag.Tables[0].Rows[0]["PART_NO"].ToString() != string.Empty)
                                dr["PART_NO"] = oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC")[0]["PART_NO"];
                            if ((oDsDrag.Tables[0].Rows[0]["PART_ID"] != DBNull.Value || oDsDrag.Tables[0].Rows[0]["PART_ID"] != null) && oDsDrag.Tables[0].Rows[0]["PART_ID"].ToString() != string.Empty)
                                dr["PART_ID"] = oDsDrag.Tables[0].Select("", "DRAG_ORDER ASC")[0]["PART_ID"];
                            oDsDrag.Tables[0].Rows.Add(dr);
                            oDsDrag.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A logging failure is swallowed, so this handler never throws out to the tree
                // control.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Reference handler mouse move", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Ends a drag. If the button is released over a GENO_NAME or PART_NO cell, the matching
        /// two columns of each collected row are written into the XREFVIEW row with the same SL_NO.
        /// In every case that does not throw, oDsDrag is then set to null, so the next move
        /// collects nothing until a new drag table exists.
        /// </summary>
        private void xtlXrefs_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraTreeList.TreeListHitInfo hit = xtlXrefs.CalcHitInfo(e.Location);

                // The null-conditional hit.Column?.FieldName is needed because a release outside
                // any column gives no column, and that case must fall through to the else branch.
                if (oDsDrag != null && oDsDrag.Tables.Count > 0 && oDsDrag.Tables[0].Rows.Count > 0 && hit.Column?.FieldName == "GENO_NAME")
                {
                    foreach (DataRow dr in oDsDrag.Tables[0].Rows)
                    {
                        // Indexing [0] assumes that XREFVIEW holds a row with this SL_NO. With no
                        // match an IndexOutOfRangeException goes to the catch below, which logs
                        // it.
                        oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"].ToString() + "'")[0]["GENO_NAME"] = dr["GENO_NAME"];
                        oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"].ToString() + "'")[0]["GENO_KEY"] = dr["GENO_KEY"];
                    }
                    oDsDrag = null;
                }
                else if (oDsDrag != null && oDsDrag.Tables.Count > 0 && oDsDrag.Tables[0].Rows.Count > 0 && hit.Column?.FieldName == "PART_NO")
                {
                    foreach (DataRow dr in oDsDrag.Tables[0].Rows)
                    {
                        oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"].ToString() + "'")[0]["PART_NO"] = dr["PART_NO"];
                        oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"].ToString() + "'")[0]["PART_ID"] = dr["PART_ID"];
                    }
                    oDsDrag = null;
                }
                else
                {
                    // A release anywhere else ends the drag without writing anything.
                    oDsDrag = null;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Reference handler Mouse up", this.Name, "Document");
                }
                catch
                {
                }
            }
        }  
        
        /// <summary>
        /// Paints every node held in oSlctdNode with a light blue background and black text, so the
        /// rows that a paste will change can be seen. Any exception is ignored so that painting
        /// goes on.
        /// </summary>
        private void xtlXrefs_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            try
            {
                if (oSlctdNode.Contains(e.Node))
                {
                    e.Appearance.BackColor = Color.AliceBlue;
                    e.Appearance.ForeColor = Color.Black;
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Saves the current genealogy or part value as a one-row DataSet in oDsCopy. The genealogy
        /// wins when both are set. A key of -1 counts as "nothing selected", and a blank name is
        /// treated the same way. If neither value is set, oDsCopy is left as it was.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                if (sGenoName != null && sGenoName.Trim() != string.Empty && iGenoKey != -1)
                {
                    // A new DataSet is built on each copy, replacing the previous one. The table
                    // name and column names tell mnuPaste_Click which kind of value it holds.
                    oDsCopy = new DataSet();
                    oDsCopy.Tables.Add("GENALOGY");
                    oDsCopy.Tables[0].Columns.Add("GENO_NAME", typeof(string));
                    oDsCopy.Tables[0].Columns.Add("GENO_KEY", typeof(int));

                    DataRow dr = oDsCopy.Tables[0].NewRow();
                    dr["GENO_NAME"] = sGenoName;
                    dr["GENO_KEY"] = iGenoKey;

                    oDsCopy.Tables[0].Rows.Add(dr);
                    oDsCopy.AcceptChanges();
                }
                else if (sPartNo != null && sPartNo.Trim() != string.Empty && iPartId != -1)
                {
                    oDsCopy = new DataSet();
                    oDsCopy.Tables.Add("PART");
                    oDsCopy.Tables[0].Columns.Add("PART_NO", typeof(string));
                    oDsCopy.Tables[0].Columns.Add("PART_ID", typeof(int));

                    DataRow dr = oDsCopy.Tables[0].NewRow();
                    dr["PART_NO"] = sPartNo;
                    dr["PART_ID"] = iPartId;

                    oDsCopy.Tables[0].Rows.Add(dr);
                    oDsCopy.AcceptChanges();
                }
            }
            catch (System.Exception Ex)
            {
                // Any failure is shown to the user with message M_1217 and then logged.
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1217") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes a value into the XREFVIEW row of every selected node. A value saved by Copy is
        /// used first. Without one, and only in part mode, the part number is taken from the
        /// clipboard and checked against the database. oDsCopy is not cleared, so the same value
        /// can be pasted into later selections.
        /// </summary>
        private void mnuPaste_Click(object sender, EventArgs e)
        {
            try
            {
                if (oDsCopy != null && oDsCopy.Tables.Count > 0 && oDsCopy.Tables[0].Rows.Count > 0)
                {
                    // The genealogy columns are checked first, matching the priority that
                    // mnuCopy_Click uses when it builds the copy.
                    if (oDsCopy.Tables[0].Columns.Contains("GENO_KEY") && oDsCopy.Tables[0].Columns.Contains("GENO_NAME"))
                    {
                        // Each node is matched to its XREFVIEW row through SL_NO, and both the key
                        // and the name are written so the pair stays consistent.
                        foreach (TreeListNode dr in oSlctdNode)
                        {
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["GENO_KEY"] = oDsCopy.Tables[0].Rows[0]["GENO_KEY"];
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["GENO_NAME"] = oDsCopy.Tables[0].Rows[0]["GENO_NAME"];
                        }
                    }
                    else if (oDsCopy.Tables[0].Columns.Contains("PART_ID") && oDsCopy.Tables[0].Columns.Contains("PART_NO"))
                    {
                        foreach (TreeListNode dr in oSlctdNode)
                        {
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["PART_ID"] = oDsCopy.Tables[0].Rows[0]["PART_ID"];
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["PART_NO"] = oDsCopy.Tables[0].Rows[0]["PART_NO"];
                        }
                    }
                }
                else
                {
                    // The clipboard fallback applies only when the form is in part mode and not in
                    // genealogy mode; otherwise a paste with no copied value does nothing.
                    if (bIsPart && !bIsGenalogy)
                    {
                        // These locals hide the fields with the same names, so a clipboard paste
                        // never changes the value that mnuCopy_Click reads.
                        string sPartNo = string.Empty;
                        int iPartId = -1;

                        #region For checking Part no from clipboard


                        #region "Variable declaration"

                        string[] saSQL = new string[1];
                        int iRet = -1;
                        DataSet dsMasterData = new DataSet();
                        #endregion

                        // The clipboard text is trimmed, so surrounding spaces or a trailing line
                        // break do not stop the lookup from matching.
                        sPartNo = System.Windows.Forms.Clipboard.GetText(TextDataFormat.Text).Trim();
                        saSQL[0] = "*,SELECT PART_ID,PART_NO FROM PART_MASTER WHERE PART_NO =  N'" + oTools.CompileSQL(sPartNo) + "'";
                        iRet = oTools.GetData(oTools.Native, saSQL, ref dsMasterData, ref sErr);
                        // GetData is expected to return 1 on success. Any other result throws
                        // sErr, which the outer catch shows with message M_1454.
                        if (iRet != 1)
                        {
                            throw new Exception(sErr);
                        }
                        // The part is accepted only if the query returned a row whose PART_ID and
                        // PART_NO are both non-empty.
                        if (dsMasterData != null && dsMasterData.Tables.Count > 0 &&
                            dsMasterData.Tables[0].Rows.Count > 0 && dsMasterData.Tables[0].Rows[0]["PART_ID"] != null &&
                            dsMasterData.Tables[0].Rows[0]["PART_NO"] != null && dsMasterData.Tables[0].Rows[0]["PART_ID"].ToString().Length > 0 &&
                            dsMasterData.Tables[0].Rows[0]["PART_NO"].ToString().Length > 0)
                        {
                            // If PART_ID is not an integer, TryParse leaves iPartId at 0. The
                            // PART_NO stored in the database then replaces the clipboard text.
                            int.TryParse(dsMasterData.Tables[0].Rows[0]["PART_ID"].ToString(), out iPartId);
                            sPartNo = dsMasterData.Tables[0].Rows[0]["PART_NO"].ToString();
                        }
                        else
                        {
                            // M_495 is shown when the clipboard held no text. Otherwise M_4069 is
                            // shown together with the part number that was not found.
                            if (sPartNo.Trim() == string.Empty || sPartNo.Trim() == "")
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_495"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            else
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4069") + sPartNo + "' in Wrench. Please try another Part Number.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Returning here leaves all selected rows unchanged.
                            return;
                        }
                        #endregion
                        foreach (TreeListNode dr in oSlctdNode)
                        {
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["PART_ID"] = iPartId;
                            oDsXrefs.Tables["XREFVIEW"].Select("SL_NO = '" + dr["SL_NO"] + "'")[0]["PART_NO"] = sPartNo;
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1454") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns 1 when the xref tree was rebuilt. It returns -1 when the document details are
        /// missing, when CollectXrefPath returns -1, or when anything throws; on those failures
        /// sErr holds the reason. On its early exits it returns whatever CollectXrefPath returned.
        /// The steps are: choose the file to read, find the order number, collect the xrefs into
        /// oDsXrefs, mark the files already in the database, apply defaults, then rebind the tree.
        /// </summary>
        private int GetAutocadFilesFromCadLib_New(ref string sErr)
        {

            int iRetVal = -1;

            AppLink.WrenchAutoCADLink objLinkGateway = new AppLink.WrenchAutoCADLink();


            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            string sTargetFile = string.Empty;
            string sFileType = string.Empty;
            string sFileToServer = string.Empty;

            int iOrderId = -1;
            string sOrderNo = string.Empty;

            try
            {
                // Needs at least one row in both SOURCE_DATA and CREATION_DATA. Without them sErr
                // is set to M_6388 and -1 is returned.
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 &&
                                      oDsDocDetials.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsDocDetials.Tables["CREATION_DATA"].Rows.Count > 0)
                {


                    if (!oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString().Equals(""))
                    {
                        sFileToServer = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["SOURCE_FILE"].ToString();

                        // If the source file cannot be written, the temporary check-out copy is
                        // read instead, but only when that column exists, holds a path, and the
                        // file is present on disk.
                        if (!oTools.CanWrite(sFileToServer, ref sErr))
                        {
                            if (oDsDocDetials.Tables["SOURCE_DATA"].Columns.Contains("TEMP_CHECK_OUT_PATH") &&
                                                !string.IsNullOrWhiteSpace(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["TEMP_CHECK_OUT_PATH"].ToString()))
                            {
                                if (File.Exists(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["TEMP_CHECK_OUT_PATH"].ToString()))
                                    sFileToServer = oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["TEMP_CHECK_OUT_PATH"].ToString();
                            }
                        }


                        sTargetFile = Path.GetExtension(sFileToServer);
                        sFileType = Path.GetFileName(sFileToServer);
                    }

                    // Convert.ToInt32 throws if IORDER_ID is not numeric. The catch then returns
                    // -1 with the exception message in sErr.
                    iOrderId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());

                    #region GetOrderNo
                    string[] saSQL = new string[1];
                    DataSet dsOrders = new DataSet();
                    saSQL[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID=" + iOrderId.ToString();
                    // Here a result of 0 or less counts as failure, unlike the checks elsewhere
                    // that require exactly 1.
                    if (oTools.GetData(oTools.Native, saSQL, ref dsOrders, ref sErr) <= 0)
                    {
                        throw new Exception(sErr);
                    }
                    // If the order has no row, sOrderNo stays empty, and files with no ORDER_NO
                    // later receive that empty value.
                    if (dsOrders != null && dsOrders.Tables.Count > 0 && dsOrders.Tables[0].Rows.Count > 0)
                    {
                        sOrderNo = dsOrders.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }
                    #endregion

                    // The result of MakeXrefDataSet is overwritten on the next call. Only the
                    // result of CollectXrefPath decides whether processing goes on.
                    iRetVal = MakeXrefDataSet(ref oDsXrefs);
                    AddDocumentDetailsToDataset(ref oDsXrefs);

                    // Fills the FILES table of oDsXrefs with the root drawing and its references,
                    // read from sFileToServer.
                    iRetVal = objLinkGateway.CollectXrefPath(ref oDsXrefs, sFileToServer, ref sErr, iWFteamId, sWfTeamName);

                    if (iRetVal != -1)
                    {
                        string[] saSQLAll = new string[3];
                        int iRes = -1;

                        // No collected files means there is nothing to show.
                        if (oDsXrefs == null || oDsXrefs.Tables.Count == 0 || oDsXrefs.Tables["FILES"].Rows.Count == 0)
                        {
                            // In mode 1 the document's stored external links are removed for its
                            // IDOC_ID and IREV_NO.
                            if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                            {
                                #region if file move from local document no unused xrefs are not to be removed
                                oDocumentTools.RemoveExternalLinks(Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString()),
                                    Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IREV_NO"].ToString()));
                                #endregion
                            }
                            // Returns the CollectXrefPath result without rebuilding the tree.
                            return iRetVal;
                        }
                        #region Mark whether file exists or not

                        DataRow[] drFile = null;
                        string sFileToCheck = string.Empty;
                        DataSet dsGetFileList = new DataSet();
                        // Rows with IS_ROOT 0 are the references; the row with IS_ROOT 1 is the
                        // drawing itself.
                        drFile = oDsXrefs.Tables["FILES"].Select("IS_ROOT=0");

                        // If the drawing has no references, M_4508 is shown, and the tree is
                        // rebound to whatever XREFVIEW holds. The method returns 1 only if
                        // CreateXrefViewTable succeeds.
                        if (drFile.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4508"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            try
                            {
                                this.xtlXrefs.ClearNodes();
                                if (CreateXrefViewTable(ref oDsXrefs) == 1)
                                {
                                    this.xtlXrefs.DataSource = null;
                                    this.xtlXrefs.KeyFieldName = "SL_No";
                                    this.xtlXrefs.ParentFieldName = "SL_No";
                                    this.xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                                    this.xtlXrefs.ExpandAll();

                                    iRetVal = 1;
                                }
                            }
                            catch
                            {
                            }

                            return iRetVal;
                        }

                        #region Query for checking if Xrefs exist in Wrench           
                        // In mode 1 every FILES row is searched, the root included; in other modes
                        // only the references are searched.
                        if (Convert.ToInt32(oDsDocDetials.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1)
                        {
                            foreach (DataRow drFiles in oDsXrefs.Tables["FILES"].Rows)
                            {
                                if (!drFiles["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (sFileToCheck.Equals(""))
                                    {
                                        // Builds one OR clause for each file, with the name in
                                        // upper case. For files a.dwg and b.dwg in order 7 the
                                        // result is ( ORIGINAL_F_NAME =N'A.DWG' AND ORDER_ID =7 )
                                        // OR ( ORIGINAL_F_NAME =N'B.DWG' AND ORDER_ID =7 ).
                                        sFileToCheck = " ( ORIGINAL_F_NAME =N'" + oTools.CompileSQL(drFiles["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId +
                                                        " )";
                                    }
                                    else
                                    {
                                        sFileToCheck = sFileToCheck + " OR ( ORIGINAL_F_NAME =N'" + oTools.CompileSQL(drFiles["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId +
                                                      " )";
                                    }
                                }
                            }
                        }
                        else
                        {
                            drFile = oDsXrefs.Tables["FILES"].Select("IS_ROOT=0");
                            foreach (DataRow drFiles in drFile)
                            {
                                if (!drFiles["FILE_NAME"].ToString().Equals(""))
                                {
                                    if (sFileToCheck.Equals(""))
                                    {
                                        sFileToCheck = " ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drFiles["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId +
                                                        " )";
                                    }
                                    else
                                    {
                                        sFileToCheck = sFileToCheck + " OR ( ORIGINAL_F_NAME = N'" + oTools.CompileSQL(drFiles["FILE_NAME"].ToString().ToUpper()) + "' AND ORDER_ID =" + iOrderId +
                                                       " )";
                                    }
                                }
                            }
                        }
                        #endregion

                        // If every file name was empty, no query runs and the rows keep their
                        // collected values.
                        if (!sFileToCheck.Equals(""))
                        {
                            saSQLAll[0] = "";
                            saSQLAll[1] = "";
                            // The left joins to WF_RUN and WF_TEAM_MST keep documents that have no
                            // workflow run. For those rows RUN_ID and WF_TEAM_ID come back empty.
                            saSQLAll[0] = "*,SELECT FI.ORIGINAL_F_NAME, DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO,COUT_BY, COUT_PATH, WF_RUN.WF_TEAM_ID, " +
                                              "WF_TEAM_MST.WF_TEAM_NAME, WF_RUN.RUN_ID, IS_DEPENDENT "+
                                              " FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID" +
                                              " LEFT JOIN WF_RUN ON WF_RUN.OBJECT_ID = DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC'" +
                                              " LEFT JOIN  WF_TEAM_MST ON WF_TEAM_MST.WF_TEAM_ID = WF_RUN.WF_TEAM_ID " +
                                              " WHERE " + sFileToCheck + "";

                            iRes = oTools.GetData(oTools.Native, saSQLAll, ref dsGetFileList, ref sErr);
                            // If the query fails, the method returns before defaults are applied,
                            // and the tree is not rebuilt.
                            if (iRes != 1)
                            {
                                return iRetVal;

                            }
                            if (dsGetFileList != null && dsGetFileList.Tables.Count != 0)
                            {

                                foreach (DataRow drFilesToChk in dsGetFileList.Tables[0].Rows)
                                {
                                    // Every FILES row with this name is marked, since the same
                                    // file can appear more than once in the tree.
                                    drFile = oDsXrefs.Tables["FILES"].Select("FILE_NAME ='" + oTools.CompileSQL(drFilesToChk["ORIGINAL_F_NAME"].ToString()) + "'");
                                    if (drFile.Length != 0)
                                    {
                                        foreach (DataRow dr in drFile)
                                        {

                                            // WRENCH_STATUS 1 marks the file as already stored,
                                            // and the row takes that document's id, revision and
                                            // dependency flag.
                                            dr["WRENCH_STATUS"] = 1;
                                            dr["IDOC_ID"] = drFilesToChk["IDOC_ID"];
                                            dr["REVISION_NO"] = drFilesToChk["INT_REV_NO"];
                                            dr["IS_DEPENDENT"] = drFilesToChk["IS_DEPENDENT"];
                                            // An empty team id becomes -1.
                                            dr["WF_TEAM_ID"] = drFilesToChk["WF_TEAM_ID"].ToString() == string.Empty ? -1 : Convert.ToInt32(drFilesToChk["WF_TEAM_ID"].ToString());
                                            // A team name is set only when a workflow run exists.
                                            // A run with no team name is shown as "Manual
                                            // Workflow".
                                            if (drFilesToChk["RUN_ID"].ToString() != string.Empty)
                                            {
                                                dr["WF_TEAM_NAME"] = (drFilesToChk["WF_TEAM_NAME"].ToString() == string.Empty ? "Manual Workflow" : drFilesToChk["WF_TEAM_NAME"].ToString());
                                            }
                                            // COUT_BY is written only to the first matching row,
                                            // even when several rows share the name.
                                            if (drFilesToChk["COUT_BY"].ToString().Length > 0)
                                                drFile[0]["COUT_BY"] = drFilesToChk["COUT_BY"].ToString();
                                            if (drFilesToChk["COUT_PATH"].ToString().Length > 0)
                                            {
                                            }
                                        }
                                        drFile[0].AcceptChanges();
                                    }
                                }

                                oDsXrefs.AcceptChanges();
                            }
                            else
                            {
                                return iRetVal;
                            }

                        }
                        #endregion

                        // Called again after the status marking, so the document details are
                        // applied to the updated rows as well.
                        AddDocumentDetailsToDataset(ref oDsXrefs);

                        //Get Default Gneolagy Details and apply for autocad files as it did for microstation
                        DataSet dsDefaultGenealogy = GetDefaultGenealogy();

                        int iDefaultGenoKey = -1;
                        string sDefaultGenoName = string.Empty;

                        // Picks the default genealogy. Table 2 is used first when it exists. If no
                        // key above 0 was found and there are at least two tables, the first row
                        // of table 0 is used, or of table 1 when table 0 is empty. A single table
                        // falls back to its own first row.
                        if (dsDefaultGenealogy != null)
                        {
                            if (dsDefaultGenealogy.Tables.Count > 2 && dsDefaultGenealogy.Tables[2].Rows.Count > 0)
                            {
                                int.TryParse(dsDefaultGenealogy.Tables[2].Rows[0]["GENO_KEY"].ToString(), out iDefaultGenoKey);
                                sDefaultGenoName = dsDefaultGenealogy.Tables[2].Rows[0]["GENO_NAME"].ToString().Trim();
                            }
                            if (dsDefaultGenealogy.Tables.Count > 1 && iDefaultGenoKey<1)
                            {
                                if(dsDefaultGenealogy.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(dsDefaultGenealogy.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefaultGenoKey);
                                    sDefaultGenoName = dsDefaultGenealogy.Tables[0].Rows[0]["GENO_NAME"].ToString().Trim();
                                }
                                else if(dsDefaultGenealogy.Tables[1].Rows.Count > 0)
                                {
                                    int.TryParse(dsDefaultGenealogy.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iDefaultGenoKey);
                                    sDefaultGenoName = dsDefaultGenealogy.Tables[1].Rows[0]["GENO_NAME"].ToString().Trim();
                                }
                            }                            
                            else if(dsDefaultGenealogy.Tables.Count == 1 && dsDefaultGenealogy.Tables[0].Rows.Count > 0 && iDefaultGenoKey < 1)
                            {
                                int.TryParse(dsDefaultGenealogy.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDefaultGenoKey);
                                sDefaultGenoName = dsDefaultGenealogy.Tables[0].Rows[0]["GENO_NAME"].ToString().Trim();
                            }                      
                        }

                        // Numbering options are loaded only for a real genealogy key above 0.
                        if (iDefaultGenoKey > 0)
                        {
                            Get_NumberingOptions(iDefaultGenoKey, ref oDsNumOptions, ref sErr);
                        }

                        int iCount = 0;

                        // iCount follows the position of dr in FILES, so iCount - 1 reaches the
                        // previous row when sheet numbers are worked out.
                        foreach (DataRow dr in oDsXrefs.Tables["FILES"].Rows)
                        {
                            if (dr["IS_ROOT"].ToString() != "1")
                            {
                                // Empty order numbers and descriptions are filled from the order
                                // and the file name. Values that were already collected are kept.
                                if (dr["ORDER_NO"].ToString() == null || dr["ORDER_NO"].ToString() == "")
                                    dr["ORDER_NO"] = sOrderNo;
                                if (dr["DOC_DESC"].ToString() == null || dr["DOC_DESC"].ToString() == "")
                                    dr["DOC_DESC"] = dr["FILE_NAME"].ToString();

                                // Counts the FILES rows that share this file's base name with any
                                // extension. For example, FILE_NAME plan.dwg gives the pattern
                                // plan.% and matches plan.dwg and plan.dxf, so NO_OF_SHEETS is 2.
                                dr["NO_OF_SHEETS"] = oDsXrefs.Tables["FILES"].Select("FILE_NAME LIKE '" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(dr["FILE_PATH"].ToString()) +
                                    "\\" + oTools.CompileSQL(dr["FILE_NAME"].ToString())) + ".%'").Length;

                                if (dr["IS_ROOT"].ToString() == "1")
                                    dr["SHEET_NO"] = 1;

                                // A multi-sheet file without a SHEET_NO continues the previous
                                // row's numbering when both rows have the same DOC_NO, ignoring
                                // case, and starts at 1 otherwise. For example, if the previous
                                // row has sheet 2 of the same document, this row gets 3.
                                // Single-sheet files always get 1.
                                if (int.Parse(dr["NO_OF_SHEETS"].ToString()) > 1)
                                {
                                    if (dr["SHEET_NO"].ToString() == null || dr["SHEET_NO"].ToString().Trim() == "")
                                    {
                                        if (dr["DOC_NO"].ToString().ToUpper() == oDsXrefs.Tables["FILES"].Rows[iCount - 1]["DOC_NO"].ToString().ToUpper())
                                        {
                                            int iSheetNo = 0;
                                            int.TryParse(oDsXrefs.Tables["FILES"].Rows[iCount - 1]["SHEET_NO"].ToString(), out iSheetNo);
                                            dr["SHEET_NO"] = iSheetNo + 1;
                                        }
                                        else
                                            dr["SHEET_NO"] = 1;
                                    } 
                                }
                                else
                                    dr["SHEET_NO"] = 1;

                                // An empty genealogy takes the default whenever the default lookup
                                // returned any table, even if no key was found; otherwise the
                                // columns are set to DBNull.
                                if (dr["GENO_NAME"].ToString() == null || dr["GENO_NAME"].ToString() == "")
                                {
                                    if (dsDefaultGenealogy != null && dsDefaultGenealogy.Tables.Count > 0)
                                    {
                                        dr["GENO_NAME"] = sDefaultGenoName;
                                        dr["GENO_KEY"] = iDefaultGenoKey;
                                    }
                                    else
                                    {
                                        dr["GENO_NAME"] = DBNull.Value;
                                        dr["GENO_KEY"] = DBNull.Value;
                                    }
                                }

                                // drXref starts as the same row object, so values the callee
                                // writes land in dr directly. The copy back only matters if the
                                // callee points drXref at another row.
                                if (dr["DOC_NO"].ToString() == null || dr["DOC_NO"].ToString() == "")
                                {
                                    DataRow drXref = dr;
                                    // If no document number is produced, the file name without its
                                    // last extension is used. FILE_NAME is expected to contain a
                                    // dot: without one Substring throws and the method returns -1
                                    // through the catch.
                                    GenerateDocumentPropertiesBasedonFile(ref drXref, ref sErr);
                                    if (drXref["DOC_NO"].ToString() != string.Empty)
                                        dr["DOC_NO"] = drXref["DOC_NO"];
                                    else if (drXref["DOC_NO"].ToString() == string.Empty)
                                        dr["DOC_NO"] = dr["FILE_NAME"].ToString().Substring(0, dr["FILE_NAME"].ToString().LastIndexOf('.'));
                                }
                            }
                            iCount++;
                        }
                        oDsXrefs.AcceptChanges();

                        this.xtlXrefs.ClearNodes();
                        // The tree is cleared and unbound before the view table is rebuilt, then
                        // bound to the DefaultView of XREFVIEW and fully expanded. The method
                        // returns 1 only on this path or on the path with no references.
                        if (CreateXrefViewTable(ref oDsXrefs) == 1)
                        {
                            this.xtlXrefs.DataSource = null;
                            this.xtlXrefs.KeyFieldName = "SL_No";
                            this.xtlXrefs.ParentFieldName = "SL_No";
                            this.xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                            this.xtlXrefs.ExpandAll();

                            iRetVal = 1;
                        }
                    }

                }
                else
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6388");
                }

            }
            catch (Exception Ex)
            {
                // Every exception, including a missing table or column in oDsXrefs or
                // oDsDocDetials, becomes -1 with the message in sErr.
                sErr = Ex.Message;
                iRetVal = -1;

            }
            finally
            {
                // The wait cursor is reset to the default on every return path, including the
                // early returns.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            return iRetVal;
        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then passes the
        /// call on to the base form.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        
    }
}
