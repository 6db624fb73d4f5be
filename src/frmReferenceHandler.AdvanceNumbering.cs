/*
 * Fills a cross-reference row's document fields by parsing its file name against the numbering
 * options in oDsNumOptions. It builds a one-row file table from the row's file path and passes it,
 * with a copy of the option table, to DocumentTools to derive properties and project IDs. It then
 * copies each derived property named in the options onto the row. The revision number comes from a
 * revision series chosen from the order, else from the genealogy key, else from a default series.
 * Returns 1 on success or when there is nothing to do, and -1 after showing a message.
 */
namespace Document
{
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        /// <summary>
        /// When oDrXref is null or no numbering options are loaded, the row is left untouched and 1
        /// is still returned.
        /// </summary>
        private int AdvanceNumberingOptionNew(System.Data.DataRow oDrXref, ref string rsErr)
        {
            string lsErr = string.Empty;
            // A single-element statement array, reused for the order query passed to GetData.
            string[] szSQL = new string[1];
            int liSheetsCount = -1;
            int liDocSeriesID = -1;
            // Starts at -1, so when no order query runs, the order-based series lookup is skipped.
            int liRet = -1;
            int liOrderID = -1;

            int liGenoKey = -1;
            System.Data.DataSet oDsFileInfo = new System.Data.DataSet();
            System.Data.DataSet oDsTemp = null;
            System.Data.DataSet oDsDocRevSeriesInfo = null;
            // FILE_ID and FILE_NAME are the input shape that CreateDocPropetiesBasedonFileName
            // works on; derived columns such as DOC_NO and ORDER_ID are read from its row 0
            // afterwards.
            oDsFileInfo.Tables.Add("FILE_INFO");
            oDsFileInfo.Tables[0].Columns.Add("FILE_ID", typeof(int));
            oDsFileInfo.Tables[0].Columns.Add("FILE_NAME", typeof(string));
            Document.DocumentTools oDocTools = new DocumentTools(ref oTools);

            if (oDrXref != null && oDsNumOptions != null && oDsNumOptions.Tables.Count > 0 && oDsNumOptions.Tables[0].Rows.Count > 0)
            {
                //*******************check if the DSN is having multiple same object columns.or not 
                try
                {
                    // Setting Unique to true throws if the column already holds duplicate values,
                    // so switching it on and off detects a repeated OBJECT_PROPERTIES entry and
                    // leaves no constraint behind. For example, two DOC_NO rows raise message
                    // M_3089 and return -1.
                    oDsNumOptions.Tables[1].Columns["OBJECT_PROPERTIES"].Unique = true;
                    oDsNumOptions.Tables[1].Columns["OBJECT_PROPERTIES"].Unique = false;
                }
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3089"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return -1;

                }

                // Only one file row is added, with ID 1, so every later read uses Rows[0].
                System.Data.DataRow oNewRow = oDsFileInfo.Tables[0].NewRow();
                oNewRow["FILE_ID"] = 1;
                oNewRow["FILE_NAME"] = System.IO.Path.GetFileName(oDrXref["file_path"].ToString());
                oDsFileInfo.Tables[0].Rows.Add(oNewRow);
                oDsFileInfo.Tables[0].AcceptChanges();
                System.Data.DataSet oDsDocPorpertyInfo = new System.Data.DataSet();
                // A DataTable can belong to only one DataSet, so a copy is added rather than
                // Tables[1] itself.
                System.Data.DataTable oDtNumOptions = oDsNumOptions.Tables[1].Copy();
                oDsDocPorpertyInfo.Tables.Add(oDtNumOptions);
                oDsDocPorpertyInfo.AcceptChanges();
                oDtNumOptions = null;
                if (oDocTools.CreateDocPropetiesBasedonFileName(ref oDsFileInfo, oDsDocPorpertyInfo, ref lsErr) == 1)
                {
                    // A failure here aborts with M_1321 before any field of oDrXref has been
                    // written.
                    if (oDocTools.CollectProjectIDs(ref oDsFileInfo, ref lsErr) != 1)
                    { System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information); return -1; }

                    string lsDocProperty = string.Empty;
                    // Each option row's OBJECT_PROPERTIES value selects which derived value is
                    // copied onto the row.
                    for (int i = 0; i < oDsDocPorpertyInfo.Tables[0].Rows.Count; i++)
                    {

                        lsDocProperty = oDsDocPorpertyInfo.Tables[0].Rows[i]["OBJECT_PROPERTIES"].ToString();
                        if (oDrXref != null)
                        {
                            if (lsDocProperty == "DOC_NO") { oDrXref["DOC_NO"] = oDsFileInfo.Tables[0].Rows[0]["DOC_NO"]; }
                            if (lsDocProperty == "CLIENT_DOC_NO")
                            {
                                // The target table may carry the column under either spelling; if
                                // it has neither, the value is not copied.
                                if (oDrXref.Table.Columns.Contains("CLIENT_DOC_NO")) oDrXref["CLIENT_DOC_NO"] = oDsFileInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"];
                                else if (oDrXref.Table.Columns.Contains("CLIENT_DOC__NO")) oDrXref["CLIENT_DOC__NO"] = oDsFileInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"];
                            }
                            if (lsDocProperty == "VENDOR_DOC_NO")
                            {
                                if (oDrXref.Table.Columns.Contains("VENDOR_DOC_NO")) oDrXref["VENDOR_DOC_NO"] = oDsFileInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"];
                                else if (oDrXref.Table.Columns.Contains("VENDOR_DOC__NO")) oDrXref["VENDOR_DOC__NO"] = oDsFileInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"];
                            }
                            if (lsDocProperty == "REV_NO_VALUE")
                            {
                                if (oDrXref.Table.Columns.Contains("REV_NO_VALUE")) oDrXref["REV_NO_VALUE"] = oDsFileInfo.Tables[0].Rows[0]["REV_NO_VALUE"];
                            }
                            // The derived DOC_DESCRIPTION value is stored in the row's DOC_DESC
                            // column.
                            if (lsDocProperty == "DOC_DESCRIPTION") { oDrXref["DOC_DESC"] = oDsFileInfo.Tables[0].Rows[0]["DOC_DESCRIPTION"]; }
                            if (lsDocProperty == "ORDER_NO") { oDrXref["ORDER_NO"] = oDsFileInfo.Tables[0].Rows[0]["ORDER_NO"]; }
                            if (lsDocProperty == "REV_NO")
                            {
                                oDsTemp = new System.Data.DataSet();
                                oDsDocRevSeriesInfo = new System.Data.DataSet();
                                // TryParse yields 0 when GENO_KEY is missing or not numeric.
                                int.TryParse(oDsDocPorpertyInfo.Tables[0].Rows[i]["GENO_KEY"].ToString(), out liGenoKey);

                                // A missing or non-numeric ORDER_ID parses to 0, which skips the
                                // order query.
                                int.TryParse(oDsFileInfo.Tables[0].Rows[0]["ORDER_ID"].ToString(), out liOrderID);
                                if (liOrderID > 0)
                                {
                                    // Reads the revision series assigned to the order.
                                    szSQL[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + liOrderID.ToString();
                                    liRet = oTools.GetData(oTools.Native, szSQL, ref oDsTemp, ref lsErr);
                                }
                                if (liRet != -1 && oDsTemp != null && oDsTemp.Tables.Count != 0 && oDsTemp.Tables[0].Rows.Count != 0)
                                {
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out liDocSeriesID);
                                    if (liDocSeriesID > 0) liRet = oDocTools.GetRevisionSeriesDetailsForDocument(liDocSeriesID, ref oDsDocRevSeriesInfo, ref lsErr);
                                }
                                // If the order gives no usable series, the genealogy series is
                                // tried, and then the default series.
                                if (oDsDocRevSeriesInfo == null || oDsDocRevSeriesInfo.Tables.Count == 0 || oDsDocRevSeriesInfo.Tables[0].Rows.Count == 0)
                                {
                                    liRet = oDocTools.GetGenealogyRevisionSeries(liGenoKey, ref liDocSeriesID, ref oDsDocRevSeriesInfo, ref lsErr);
                                    if (oDsDocRevSeriesInfo == null || oDsDocRevSeriesInfo.Tables.Count == 0 || oDsDocRevSeriesInfo.Tables[0].Rows.Count == 0)
                                    {
                                        liRet = oDocTools.DefaultRevisionSeries(ref oDsDocRevSeriesInfo);
                                    }
                                }
                                if (oDsDocRevSeriesInfo != null && oDsDocRevSeriesInfo.Tables.Count > 0 && oDsDocRevSeriesInfo.Tables[0].Rows.Count > 0)
                                {
                                    // Picks the series entry whose EXTERNAL_REV_NO equals the
                                    // parsed revision. For example, a parsed "B" selects the row
                                    // with EXTERNAL_REV_NO 'B' and copies its INTERNAL_REV_NO.
                                    System.Data.DataRow[] drRevSeries = oDsDocRevSeriesInfo.Tables[0].Select("EXTERNAL_REV_NO='" + oDsFileInfo.Tables[0].Rows[0]["REV_NO"].ToString() + "'");
                                    if (drRevSeries != null && drRevSeries.Length > 0)
                                    {
                                        oDrXref["REVISION_NO"] = drRevSeries[0]["INTERNAL_REV_NO"];
                                        // The series table names its ID column one of two ways;
                                        // either way the value goes into REV_SERIES_ID.
                                        if (oDsDocRevSeriesInfo.Tables[0].Columns.Contains("REV_SERIES_ID")) oDrXref["REV_SERIES_ID"] = drRevSeries[0]["REV_SERIES_ID"];
                                        else if (oDsDocRevSeriesInfo.Tables[0].Columns.Contains("REVISION_SERIES_ID")) oDrXref["REV_SERIES_ID"] = drRevSeries[0]["REVISION_SERIES_ID"];
                                    }
                                    else
                                    {
                                        // If no entry matches the parsed revision, the first row
                                        // of the series is used.
                                        oDrXref["REVISION_NO"] = oDsDocRevSeriesInfo.Tables[0].Rows[0]["INTERNAL_REV_NO"];
                                        if (oDsDocRevSeriesInfo.Tables[0].Columns.Contains("REV_SERIES_ID")) oDrXref["REV_SERIES_ID"] = oDsDocRevSeriesInfo.Tables[0].Rows[0]["REV_SERIES_ID"];
                                        else if (oDsDocRevSeriesInfo.Tables[0].Columns.Contains("REVISION_SERIES_ID")) oDrXref["REV_SERIES_ID"] = oDsDocRevSeriesInfo.Tables[0].Rows[0]["REVISION_SERIES_ID"];
                                    }
                                }

                            }
                            // Copied only when the parsed sheet number is non-empty, so an
                            // existing value is not cleared.
                            if (lsDocProperty == "SHEET_NO") { if (oDsFileInfo.Tables[0].Rows[0]["SHEET_NO"].ToString().Length > 0) oDrXref["SHEET_NO"] = oDsFileInfo.Tables[0].Rows[0]["SHEET_NO"]; }
                            // Copied only when the value parses as an integer; the original value
                            // is stored, and liSheetsCount serves only as the parse target.
                            if (lsDocProperty == "NO_OF_SHEETS") { if (int.TryParse(oDsFileInfo.Tables[0].Rows[0]["NO_OF_SHEETS"].ToString(), out liSheetsCount)) oDrXref["NO_OF_SHEETS"] = oDsFileInfo.Tables[0].Rows[0]["NO_OF_SHEETS"]; };
                        }
                    }
                }
                else
                {
                    // Shown when property derivation from the file name fails.
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return -1;

                }


            }


            // Also reached when the guard on oDrXref and the options is not met.
            return 1;
        }

    }
}
