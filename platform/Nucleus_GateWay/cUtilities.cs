/*
 * Collects the gateway's helper services: it builds and shows a per-object outcome table, keeps a
 * per-login key/value cache in USER_OBJECT_CACHE, reads one day's working hours, maps client
 * object names to codes and fills mail templates from a document row. The database methods catch
 * their own exceptions and pass them to Fail, which puts the message in rsErr, tries to log the
 * full text through Tools and returns Failure; the two table builders return -1 instead. The
 * outcome table is always Tables[0], so callers build it with CreateErrorTable or
 * CreateHelpDataSet, add rows, then hand the same DataSet to ShowHelpWindow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Nucleus_GateWay
{
    // Shared gateway services: error and help tables and their window, the user's cache (USER_OBJECT_CACHE), the calendar, mail texts.
    public class cUtilities
    {
        /// <summary>
        /// Error, EmptyResults and Success are -1, 0 and 1, the same numbers the table builders
        /// below return as plain ints.
        /// </summary>
        public enum MethodReturnType { Error = -1, EmptyResults = 0, Success = 1 }
        public enum ObjCommentType { Comment = 1 }
        public enum eCache_ItemTypes { DOC_ASSOCIATION = 1 }
        public enum eCache_ObjectTypes { DOC_ASSO_LINKED_DOCS_COMMENTS = 1 }
        public enum eCache_ProcessType { ESTABLISH_RELATION = 1 }

        private Tools oTools;
        private GwData oData;

        public cUtilities(ref Tools oApp)
        {
            // Both fields are set once and shared by every method: oTools gives the login name,
            // the window title and the error log, and oData runs all SQL.
            oTools = oApp;
            oData = new GwData(oApp);
        }

        /// <summary>
        /// An exception thrown by the logger itself is swallowed, so reporting an error never
        /// throws out of a catch block; rsErr gets only the short message, while the log gets the
        /// full stack text.
        /// </summary>
        private NucleusEnumerators.ReturnCode_Nucleus Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "cUtilities", " Nucleus_GateWay"); } catch { }
            return NucleusEnumerators.ReturnCode_Nucleus.Failure;
        }

        /// <summary>
        /// Every outcome table gets these seven columns, all typed string, whatever values are
        /// later stored in them.
        /// </summary>
        private static readonly string[] asHelpColumns = { "OBJECT_ID", "OBJECT_NAME", "PROCESS_ID", "_PROCESS_STATUS_", "_PROCESS_STATUS_DESC_", "_NUCLEUS_ERROR_MESSAGE_", "TASK_ID" };

        /// <summary>
        /// Only missing columns are added, so calling it again on a filled table keeps its rows and
        /// columns. With no table it creates ERROR_DETAILS; otherwise it extends whatever table is
        /// first, whatever its name. asExtra appends further columns after the common seven.
        /// </summary>
        private static void HelpColumns(DataSet roDs, params string[] asExtra)
        {
            if (roDs.Tables.Count == 0) roDs.Tables.Add("ERROR_DETAILS");
            DataTable oDt = roDs.Tables[0];
            foreach (string s in asHelpColumns) if (!oDt.Columns.Contains(s)) oDt.Columns.Add(s, typeof(string));
            foreach (string s in asExtra) if (!oDt.Columns.Contains(s)) oDt.Columns.Add(s, typeof(string));
        }

        // The table of failures that ShowHelpWindow lists (Tables[0]); rows already there are kept.
        public int CreateErrorTable(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Because roDs is passed by ref, a caller that passes null gets the new DataSet
                // back.
                if (roDs == null) roDs = new DataSet();
                HelpColumns(roDs);
                return 1;
            }
            catch (Exception ex) { Fail(ex, "CreateErrorTable", ref rsErr); return -1; }
        }

        public int CreateErrorTableforDocument(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (roDs == null) roDs = new DataSet();
                HelpColumns(roDs, "IDOC_ID", "DOC_NO", "SHEET_NO");
                return 1;
            }
            catch (Exception ex) { Fail(ex, "CreateErrorTableforDocument", ref rsErr); return -1; }
        }

        /// <summary>
        /// Unlike CreateErrorTable, this always discards the caller's DataSet and any rows it held.
        /// </summary>
        public int CreateHelpDataSet(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            return CreateErrorTable(ref roDs, ref rsErr);
        }

        // Lists Tables[0] under the message; riHelpOpen is 1 once the window was shown.
        public void ShowHelpWindow(DataSet dsTable, string sMessage, int iSaveSuccess, ref int iHelpOpen)
        {
            // With no table the window is not shown and iHelpOpen keeps its old value.
            if (dsTable == null || dsTable.Tables.Count == 0) return;
            // The form never offers Cancel here; ShowDialog blocks until it is closed, and the
            // using block disposes it afterwards.
            using (frmHelpWindow oFrm = new frmHelpWindow(dsTable.Tables[0], sMessage, false, oTools.ApplicationName))
                oFrm.ShowDialog();
            iHelpOpen = 1;
        }

        // Lists the rows with OK and Cancel; rbCancelClicked tells which was pressed.
        public void ShowHelpWindow(ref DataSet roDsTable, DataSet oDsDetails, string sMessage, bool bShowButtons, ref bool rbCancelClicked, bool bModal, bool bShowCancel)
        {
            // The first table of roDsTable wins, then that of oDsDetails; with neither, an empty
            // table still lets the message be shown.
            DataTable oDt = roDsTable != null && roDsTable.Tables.Count > 0 ? roDsTable.Tables[0] : (oDsDetails != null && oDsDetails.Tables.Count > 0 ? oDsDetails.Tables[0] : new DataTable());
            using (frmHelpWindow oFrm = new frmHelpWindow(oDt, sMessage, bShowCancel, oTools.ApplicationName))
                rbCancelClicked = oFrm.ShowDialog() == DialogResult.Cancel;
        }

        // The user's cache (USER_OBJECT_CACHE): one value per type, item type and item.
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaCreateCache(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // GwSchema builds the template from a key naming this method; the DataSet is
                // replaced, not merged.
                roDs = GwSchema.Build("cUtilities.GetSchemaCreateCache");
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetSchemaCreateCache", ref rsErr); }
        }

        public NucleusEnumerators.ReturnCode_Nucleus CreateCache(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // INPUT_MAIN is used when present, else whatever table is first.
                DataTable oDt = roDs.Tables.Contains("INPUT_MAIN") ? roDs.Tables["INPUT_MAIN"] : roDs.Tables[0];
                // All rows go through a single InTransaction call, so one failing row ends the
                // loop and the whole call returns Failure through Fail.
                oData.InTransaction(() =>
                {
                    foreach (DataRow oDr in oDt.Rows)
                    {
                        // @p0–@p3 form the key and @p4 the value. Deleting before inserting keeps
                        // one row per login, type, item type and item: two input rows with key (1,
                        // 1, "7") leave only the second row's value.
                        object[] aoKeyAndValue = { oTools.LoginName, GwData.Int(oDr, "CACHE_TYPE"), GwData.Int(oDr, "CACHE_ITEM_TYPE"), GwData.Text(oDr, "CACHE_ITEM_ID"), GwData.Text(oDr, "CACHE_VALUE") };
                        oData.Exec("DELETE FROM USER_OBJECT_CACHE WHERE LOGIN_NAME = @p0 AND CACHE_TYPE = @p1 AND CACHE_ITEM_TYPE = @p2 AND CACHE_ITEM_ID = @p3", aoKeyAndValue);
                        oData.Exec("INSERT INTO USER_OBJECT_CACHE (LOGIN_NAME, CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE, LAST_EDITED_ON) VALUES (@p0, @p1, @p2, @p3, @p4, now())", aoKeyAndValue);
                    }
                });
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "CreateCache", ref rsErr); }
        }

        // The user's cached values of the type (and item type and item, when given).
        public NucleusEnumerators.ReturnCode_Nucleus GetCacheDetails(ref DataSet roDs, int iCacheType, int iCacheItemType, string sCacheItemId, ref string rsErr)
        {
            try
            {
                // An item type of 0 or an empty item id switches that filter off, and a null id
                // becomes empty. Example: type 1, item type 0, id null returns all of this login's
                // type-1 rows, newest edit first.
                roDs = oData.Fill("SELECT CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE FROM USER_OBJECT_CACHE WHERE LOGIN_NAME = @p0 AND CACHE_TYPE = @p1" +
                    " AND (@p2 = 0 OR CACHE_ITEM_TYPE = @p2) AND (@p3 = '' OR CACHE_ITEM_ID = @p3) ORDER BY LAST_EDITED_ON DESC", oTools.LoginName, iCacheType, iCacheItemType, sCacheItemId ?? string.Empty);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetCacheDetails", ref rsErr); }
        }

        // The working hours of the day in the project's calendar (PROJECT_CALENDAR), else of the default calendar (ORDER_ID 0).
        public NucleusEnumerators.ReturnCode_Nucleus GetCalendarDetailsOfTheDay(DateTime dtDay, int iOrderId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // ORDER_ID DESC puts the project's rows before the default calendar's rows, so a
                // project weekday rule beats a default dated entry; within one calendar, NULLS
                // LAST puts a dated entry before the weekday rule. WEEK_DAY uses .NET DayOfWeek
                // numbering, Sunday 0 to Saturday 6. LIMIT 1 keeps only the winner, and
                // DAY_END_TIME repeats END_TIME.
                roDs = oData.Fill("SELECT CAL_DATE, START_TIME, END_TIME, END_TIME AS DAY_END_TIME FROM PROJECT_CALENDAR WHERE ORDER_ID IN (@p0, 0) AND (CAL_DATE = @p1 OR (CAL_DATE IS NULL AND WEEK_DAY = @p2))" +
                    " ORDER BY ORDER_ID DESC, CAL_DATE NULLS LAST LIMIT 1", iOrderId, dtDay.Date, (int)dtDay.DayOfWeek);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetCalendarDetailsOfTheDay", ref rsErr); }
        }

        // 0 for a document, 1 for a task, -1 for other objects.
        public int GetNucleusObjectAgainstClientObject(int iObjectId, string sClientObject)
        {
            // Null becomes empty, and trimming and upper-casing make " doc " and "Doc" both map to
            // 0.
            switch ((sClientObject ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "DOC": case "DOCUMENT": case "IDOC": return 0;
                case "TASK": case "WBS": return 1;
                default: return -1;
            }
        }

        // Puts the document's values in place of the [COLUMN] fields of the mail's subject and body.
        public NucleusEnumerators.ReturnCode_Nucleus MailMessageInterpreter(ref string[] rasMail, int iObjectType, int iObjectId, ref string rsErr, int iServerId, int iRevNo, int iVersion)
        {
            try
            {
                // Every column of DOC_INFO, the original file name and the order number can be
                // used as a field; only the first row is read.
                DataTable oDt = oData.Table("SELECT DI.*, FI.ORIGINAL_F_NAME, OM.ORDER_NO FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID WHERE DI.IDOC_ID = @p0", iObjectId);
                // An unknown document leaves the texts unchanged and still returns Success.
                if (oDt.Rows.Count == 0) return NucleusEnumerators.ReturnCode_Nucleus.Success;
                for (int i = 0; i < rasMail.Length; i++)
                {
                    // Null entries are skipped, so callers can leave a subject or body slot empty.
                    if (rasMail[i] == null) continue;
                    // Matching is exact and case-sensitive: "[DOC_NO]" is replaced but "[doc_no]"
                    // is not. A DBNull value becomes an empty string, and fields with no matching
                    // column stay as written.
                    foreach (DataColumn oCol in oDt.Columns)
                        rasMail[i] = rasMail[i].Replace("[" + oCol.ColumnName + "]", Convert.ToString(oDt.Rows[0][oCol]));
                }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "MailMessageInterpreter", ref rsErr); }
        }
    }

    // The window that lists the outcome of an operation per object.
    internal class frmHelpWindow : Form
    {
        /// <summary>
        /// The grid is added first so it is docked last and fills the space left by the bottom
        /// panel and the top label.
        /// </summary>
        public frmHelpWindow(DataTable oDt, string sMessage, bool bCancel, string sTitle)
        {
            Text = sTitle;
            Width = 640; Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            Label lblMessage = new Label { Text = sMessage, Dock = DockStyle.Top, Height = 40 };
            // The grid is read-only and hides the empty new-row line, so it only displays the
            // table.
            DataGridView grd = new DataGridView { Dock = DockStyle.Fill, DataSource = oDt, ReadOnly = true, AllowUserToAddRows = false };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            pnl.Controls.Add(btnOK);
            // The right-to-left flow puts OK rightmost and Cancel to its left; CancelButton lets
            // Escape press Cancel.
            if (bCancel) { Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }; pnl.Controls.Add(btnCancel); CancelButton = btnCancel; }
            AcceptButton = btnOK;
            Controls.Add(grd);
            Controls.Add(pnl);
            Controls.Add(lblMessage);
        }
    }
}
