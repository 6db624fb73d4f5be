/*
 * Holds the watermark the viewer windows apply and prints vault files in bulk. Print_Bulk copies
 * each permitted row's file out through FileManager into the temp folder and sends it to its
 * printer with CreatePS.CreateFile, recording failures back into the same rows.
 */
using System;
using System.Data;
using System.IO;
using Shared;

namespace AutoVue
{
    // The viewer's settings (watermark, part) and bulk printing of vault files.
    public class AutoVueTools
    {
        private Tools oTools;

        /// <summary>The watermark the viewer shows over the files it opens in this session.</summary>
        internal static string sWatermark = string.Empty;

        public string PartNo { get; set; }
        public string PartRevNo { get; set; }

        public AutoVueTools(ref Tools roTools) { oTools = roTools; }

        public int SetAutoViewWaterMark(string sText, string sField, ref string rsErr)
        {
            // ?? binds tighter than ?:, so a non-empty sText wins, else sField, else an empty
            // string. For example, ("", "F") gives "F" and (null, null) gives "". Being static,
            // the value reaches every viewer window shown later.
            sWatermark = string.IsNullOrEmpty(sText) ? sField ?? string.Empty : sText;
            return 1;
        }

        // Prints each permitted row (FILE_ID, ORIGINAL_F_NAME, PRINTER_NAME) of roDsPrintInfo.Tables[0]; a failed row gets IS_PERMITTED 0 and ERROR_DESC.
        public int Print_Bulk(DataSet oDsPrintInfo, ref string rsErr)
        {
            try
            {
                DataTable oDt = oDsPrintInfo.Tables[0];
                if (!oDt.Columns.Contains("ERROR_DESC")) oDt.Columns.Add("ERROR_DESC", typeof(string));
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                CreatePS.CreateFile oPrint = new CreatePS.CreateFile();
                int iFailed = 0;
                foreach (DataRow oDr in oDt.Rows)
                {
                    // Rows already marked IS_PERMITTED "0", including rows an earlier run marked
                    // as failed, are skipped.
                    if (oDt.Columns.Contains("IS_PERMITTED") && Convert.ToString(oDr["IS_PERMITTED"]) == "0") continue;
                    string sErr = string.Empty;
                    string sPath = Path.Combine(Path.GetTempPath(), Convert.ToString(oDr["ORIGINAL_F_NAME"]));
                    string sPrinter = oDt.Columns.Contains("PRINTER_NAME") ? Convert.ToString(oDr["PRINTER_NAME"]) : string.Empty;
                    // || short-circuits, so a failed copy skips printing; sErr then holds the
                    // message of whichever step failed.
                    if (oFileManager.Copy(Convert.ToInt32(oDr["FILE_ID"]), sPath, ref sErr) < 1 || oPrint.PrintToDevice(sPath, sPrinter, ref sErr) < 1)
                    {
                        iFailed++;
                        if (oDt.Columns.Contains("IS_PERMITTED")) oDr["IS_PERMITTED"] = "0";
                        oDr["ERROR_DESC"] = sErr;
                        rsErr = sErr;
                    }
                }
                oDt.AcceptChanges();
                // One failed row out of three gives -1, with rsErr holding the last failure's
                // message.
                return iFailed == 0 ? 1 : -1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "AutoVueTools", " AutoVue");
                return -1;
            }
        }
    }
}
