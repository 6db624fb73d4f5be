/*
 * Offers pick lists and saved searches for property screens. Every picker builds its SQL and hands
 * it to the private Pick, which queries through SmallDb, shows frmPickList and wraps the chosen
 * rows in a new DataSet. Public fields set by the caller beforehand (the release-transmittal
 * project, iGenoCorr, iSave_Open_Staus, IViewFileID) change what is listed or saved. Saved
 * searches keep their criteria DataSets as XML in SAVED_SEARCH, and recent search texts are kept
 * per user and module in USER_RECENT_SEARCH and shown in combo boxes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Search
{
    // The pickers of the module's property screens: each reads its list from the schema, lets the user
    // choose, and returns the chosen rows in Tables[0] (no rows when the user closed the list).
    public class CommomSearch
    {
        public enum SearhModule { User = 1, TemplateVersionIndependant = 2 }

        private Tools oTools;
        public bool bDisableProjectSelection;
        public bool bFromRelTransDocAdd;
        public int iRelTransOrderId;
        public bool bFromTaskDefault;
        public bool bIsWrench;
        /// <summary>
        /// -1 means no correspondence filter; any other value must equal the genealogy's
        /// GENO_CORRES, with a missing value counting as 0.
        /// </summary>
        public int iGenoCorr = -1;
        /// <summary>
        /// 1 makes Open_SaveSearch save; any other value opens a saved search.
        /// </summary>
        public int iSave_Open_Staus;
        public int IUserOrigin;
        /// <summary>
        /// Stored with every saved search.
        /// </summary>
        public int IViewFileID;

        public CommomSearch(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Logs the exception under the given method name and returns -1 with the message in rsErr.
        /// </summary>
        private int Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "CommomSearch", " Search");
            return -1;
        }

        // Runs the list query, shows it and puts the choice in roDs.Tables[0].
        private int Pick(string sTitle, bool bMulti, ref DataSet roDs, ref string rsErr, string sSql, params object[] aoArgs)
        {
            try
            {
                // A failure in the query or in the list is logged under sTitle and returns -1,
                // leaving roDs untouched.
                DataTable oDtList = SmallDb.Query(oTools, sSql, aoArgs).Tables[0];
                // A null result from the list becomes an empty clone, so the caller always gets
                // the query's columns.
                DataTable oDtChosen = frmPickList.Pick(oDtList, sTitle, bMulti) ?? oDtList.Clone();
                roDs = new DataSet();
                roDs.Tables.Add(oDtChosen);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, sTitle, ref rsErr); }
        }

        // Projects; from a release transmittal only the transmittal's project.
        public int Get_Order(ref DataSet roDs, bool bMulti, ref string rsErr, string sFilter, bool bAll)
        {
            // -1 lists every project; from a release transmittal the list is cut to
            // iRelTransOrderId.
            int iOnly = bFromRelTransDocAdd ? iRelTransOrderId : -1;
            // An empty filter lists everything; otherwise ORDER_NO must start with the filter,
            // ignoring case, so "p1" matches "P100".
            return Pick("Projects", bMulti, ref roDs, ref rsErr,
                "SELECT ORDER_ID, ORDER_NO, ORDER_DESCRIPTION FROM ORDER_MASTER WHERE (@p0 <= 0 OR ORDER_ID = @p0) AND (@p1 = '' OR CAST(ORDER_NO AS text) ILIKE @p1 || '%') ORDER BY ORDER_NO",
                iOnly, sFilter ?? string.Empty);
        }

        public int Get_Order(ref DataSet roDs, bool bMulti, ref string rsErr)
        {
            return Get_Order(ref roDs, bMulti, ref rsErr, string.Empty, false);
        }

        // Genealogies of an object type (only correspondence or only other types when iGenoCorr is set); the choice is returned in riGenoKey and roDtGenealogy.
        public int Get_Genealogy(Enumerators.Objects eObject, ref int riGenoKey, ref DataTable roDtGenealogy, ref string rsErr, bool bMulti)
        {
            DataSet oDs = null;
            // ObjectCode's result is compared with GENEALOGY.OBJECT. The LEFT JOIN keeps
            // genealogies with no DP_LEVEL_DOC row, and their GENO_CORRES counts as 0.
            if (Pick("Genealogy", bMulti, ref oDs, ref rsErr,
                "SELECT G.GENO_KEY, G.GENEALOGY_STRING, G.LEVEL_CODE, G.LEVEL_DESCRIPTION FROM GENEALOGY G LEFT JOIN DP_LEVEL_DOC D ON D.GENO_KEY = G.GENO_KEY " +
                "WHERE G.OBJECT = @p0 AND (@p1 < 0 OR COALESCE(D.GENO_CORRES, 0) = @p1) ORDER BY G.GENEALOGY_STRING", LevelManager.LevelTools.ObjectCode(eObject), iGenoCorr) != 1)
                return -1;
            roDtGenealogy = oDs.Tables[0];
            // With several rows chosen only the first key is returned; when none is chosen the key
            // is 0.
            riGenoKey = roDtGenealogy.Rows.Count > 0 ? Convert.ToInt32(roDtGenealogy.Rows[0]["GENO_KEY"]) : 0;
            return 1;
        }

        // As above, with the chosen genealogy's string in rsGenoDesc; 0 when the user closed the list.
        public int Get_Genealogy(Enumerators.Objects eObject, bool bSingle, ref int riGenoKey, ref string rsGenoDesc, ref DataTable roDtGenealogy, ref string rsErr)
        {
            DataTable oDt = null;
            // A copy of the key is used, so riGenoKey and roDtGenealogy keep their values on
            // failure or when the list was closed.
            int iKey = riGenoKey;
            if (Get_Genealogy(eObject, ref iKey, ref oDt, ref rsErr, !bSingle) != 1) return -1;
            if (oDt.Rows.Count == 0) return 0;
            roDtGenealogy = oDt;
            riGenoKey = iKey;
            rsGenoDesc = Convert.ToString(oDt.Rows[0]["GENEALOGY_STRING"]);
            return 1;
        }

        // Lifecycle statuses of the project, or every status when no project is given (iOrderId below 1).
        public int Get_LifeCycleStatus(int iStatusType, int iSingle, int iOrderId, ref DataSet roDs, ref string rsErr, bool bMulti)
        {
            // For a project, its own statuses are joined to the master. A missing REV_SERIES_ID
            // becomes -1, and a missing master row gives USE_EXT_REV_SERIES 0.
            if (iOrderId > 0)
                return Pick("Lifecycle status", bMulti, ref roDs, ref rsErr,
                    "SELECT L.STATUS_CODE, L.STATUS_DESC, COALESCE(L.REV_SERIES_ID, -1) AS REV_SERIES_ID, COALESCE(M.USE_EXT_REV_SERIES, 0) AS USE_EXT_REV_SERIES FROM ORDER_LCS L LEFT JOIN LIFECYCLE_STATUS_MASTER M ON M.STATUS_CODE = L.STATUS_CODE WHERE L.ORDER_ID = @p0 ORDER BY L.STATUS_DESC", iOrderId);
            // Without a project, an iStatusType below 0 lists every status; otherwise STATUS_TYPE
            // must match it, compared as text.
            return Pick("Lifecycle status", bMulti, ref roDs, ref rsErr,
                "SELECT STATUS_CODE, STATUS_DESC, COALESCE(REV_SERIES_ID, -1) AS REV_SERIES_ID, COALESCE(USE_EXT_REV_SERIES, 0) AS USE_EXT_REV_SERIES FROM LIFECYCLE_STATUS_MASTER WHERE (@p0 < 0 OR CAST(STATUS_TYPE AS text) = CAST(@p0 AS text)) ORDER BY STATUS_DESC", iStatusType);
        }

        public int Get_LifeCycleStatus(int iStatusType, int iSingle, int iOrderId, ref DataSet roDs, ref string rsErr)
        {
            return Get_LifeCycleStatus(iStatusType, iSingle, iOrderId, ref roDs, ref rsErr, false);
        }

        // Internal status codes of the project (all codes when the project has none of its own).
        public int Get_InternalStatus(ref DataSet odsInetrnalStatusCode, ref string sErrorMesage, int iOrder_Id)
        {
            // The second part of the UNION ALL contributes only when the project has no codes of
            // its own, so the two never mix. The project's description wins over the master's,
            // REVISION_REQUIRED becomes the text '0' when missing, and ORDER BY 2 sorts by
            // description.
            return Pick("Internal status", false, ref odsInetrnalStatusCode, ref sErrorMesage,
                "SELECT C.INT_STATUS_CODE AS INTR_STAT_CODE, COALESCE(C.INT_STATUS_DESC, M.INTR_STAT_DESC) AS INTR_STAT_DESC, COALESCE(CAST(M.REVISION_REQUIRED AS text), '0') AS REVISION_REQUIRED FROM ORDER_INT_STATUS_CODES C LEFT JOIN INT_STAT_MSTR M ON M.INTR_STAT_CODE = C.INT_STATUS_CODE WHERE C.ORDER_ID = @p0 " +
                "UNION ALL SELECT INTR_STAT_CODE, INTR_STAT_DESC, COALESCE(CAST(REVISION_REQUIRED AS text), '0') FROM INT_STAT_MSTR WHERE NOT EXISTS (SELECT 1 FROM ORDER_INT_STATUS_CODES WHERE ORDER_ID = @p0) ORDER BY 2", iOrder_Id);
        }

        public int Get_ApprovalRequest(ref DataSet roDs, ref string rsErr)
        {
            return Pick("Approval request", false, ref roDs, ref rsErr, "SELECT APR_REQ_CODE, APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR ORDER BY APR_REQ_DESC");
        }

        public int Get_GroupUsers(ref DataSet roDs, ref string rsErr)
        {
            // Gives one row per enabled user. MIN picks the lowest group code, which is null for a
            // user in no group because of the LEFT JOIN.
            return Pick("Users", false, ref roDs, ref rsErr,
                "SELECT U.LOGIN_NAME, U.USER_NAME, MIN(G.GROUP_CODE) AS GROUP_CODE FROM USER_MSTR U LEFT JOIN USERS_IN_GROUP G ON G.LOGIN_NAME = U.LOGIN_NAME WHERE U.USERDISABLED = 0 GROUP BY U.LOGIN_NAME, U.USER_NAME ORDER BY U.USER_NAME");
        }

        public int Get_AssocPurpose(ref DataSet roDs, ref string rsErr)
        {
            return Pick("Purpose", false, ref roDs, ref rsErr, "SELECT ASSOC_PURPOSE FROM ASSOCIATION_PURPOSE ORDER BY ASSOC_PURPOSE");
        }

        public int Get_OrderStructure(ref int riOrderId, ref DataSet roDs, ref string rsErr, ref Tools roTools)
        {
            // SYSTEM_CODE is returned twice, the second time as GROUP_DESC.
            return Pick("Systems", false, ref roDs, ref rsErr,
                "SELECT S.ORD_SYS_ID, S.SYSTEM_CODE, S.SYSTEM_CODE AS GROUP_DESC FROM ORDER_SYSTEM S WHERE S.ORDER_ID = @p0 ORDER BY S.SYSTEM_CODE", riOrderId);
        }

        public int Get_ProjectArea(int iOrderId, ref DataSet roDs, ref string rsErr, ref Tools roTools)
        {
            return Pick("Areas", false, ref roDs, ref rsErr,
                "SELECT ORD_AREA_ID, AREA_CODE, AREA_DESCRIPTION FROM ORDER_AREA WHERE ORDER_ID = @p0 ORDER BY AREA_CODE", iOrderId);
        }

        // Tasks of the work breakdown (all of them when iWbsId is below 1).
        public int Get_Task(ref DataSet roDs, int iOrderId, int iSingle, ref string rsInSyntax, ref string rsUpdateSyntax, int iWbsId)
        {
            string sErr = string.Empty;
            // GENO_KEY and GENEALOGY_STRING are each returned under two names. Errors stay in the
            // local sErr, so the caller sees only -1.
            int iRet = Pick("Tasks", false, ref roDs, ref sErr,
                "SELECT T.TASK_ID, T.TASK_NAME, T.DOC_NO, T.CLIENT_DOC_NO, T.VENDOR_DOC_NO, T.SHEET_NO, T.GENO_KEY AS DOC_GENO_KEY, T.GENO_KEY AS GENO_KEY, G.GENEALOGY_STRING, G.GENEALOGY_STRING AS DOC_GENEALOGY_STRING " +
                "FROM WBS_DETAILS T LEFT JOIN GENEALOGY G ON G.GENO_KEY = T.GENO_KEY WHERE (@p0 <= 0 OR T.WBS_ID = @p0) ORDER BY T.TASK_NAME", iWbsId);
            if (iRet == 1 && roDs.Tables[0].Rows.Count > 0)
                rsInSyntax = string.Join(",", Array.ConvertAll(roDs.Tables[0].Select(), r => Convert.ToString(r["TASK_ID"])));
            return iRet;
        }

        // Users to add to a list: the rows already in roDs stay, the chosen users are added with ROW_STATUS 'A'.
        public int Get_SelectUsers(ref DataSet roDs, ref string rsErr, bool bSingle, object oFilter)
        {
            DataSet oDsChosen = null;
            if (Pick("Users", !bSingle, ref oDsChosen, ref rsErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE USERDISABLED = 0 ORDER BY USER_NAME") != 1) return -1;
            // When the caller gives no table, one with LOGIN_NAME, USER_NAME and ROW_STATUS is
            // created.
            if (roDs == null || roDs.Tables.Count == 0)
            {
                roDs = new DataSet();
                DataTable oDt = roDs.Tables.Add();
                oDt.Columns.Add("LOGIN_NAME", typeof(string)); oDt.Columns.Add("USER_NAME", typeof(string)); oDt.Columns.Add("ROW_STATUS", typeof(string));
            }
            DataTable oDtUsers = roDs.Tables[0];
            if (!oDtUsers.Columns.Contains("ROW_STATUS")) oDtUsers.Columns.Add("ROW_STATUS", typeof(string));
            foreach (DataRow oRow in oDsChosen.Tables[0].Rows)
            {
                string sLogin = Convert.ToString(oRow["LOGIN_NAME"]);
                // Single quotes are doubled so the login fits the DataTable.Select filter literal;
                // a'b becomes a''b.
                DataRow[] aoHave = oDtUsers.Select("LOGIN_NAME = '" + sLogin.Replace("'", "''") + "'");
                // A user already listed is not added twice. A row marked "D" is set back to "U",
                // and other existing rows keep their status.
                if (aoHave.Length > 0) { if (Convert.ToString(aoHave[0]["ROW_STATUS"]) == "D") aoHave[0]["ROW_STATUS"] = "U"; continue; }
                DataRow oNew = oDtUsers.NewRow();
                oNew["LOGIN_NAME"] = sLogin;
                // USER_NAME is copied only when the caller's table has that column.
                if (oDtUsers.Columns.Contains("USER_NAME")) oNew["USER_NAME"] = oRow["USER_NAME"];
                oNew["ROW_STATUS"] = "A";
                oDtUsers.Rows.Add(oNew);
            }
            return 1;
        }

        // Users who may take part in the object's routing: the chosen users with the stage of the object's workflow team.
        public int Get_SelectUsers(object oObjectId, int iOrderId, Enumerators.ObjectType eType, bool bSingle, ref DataSet roDs, ref string rsErr)
        {
            DataSet oDsChosen = null;
            if (Pick("Users", !bSingle, ref oDsChosen, ref rsErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE USERDISABLED = 0 ORDER BY USER_NAME") != 1) return -1;
            DataTable oDt = oDsChosen.Tables[0];
            // The routing columns are added to the chosen table itself, which becomes roDs.
            foreach (string sCol in new string[] { "ROW_STATUS", "RESOURCE_TYPE", "CRITERIA", "IDENTIFIER", "STAGE_NAME" }) oDt.Columns.Add(sCol, typeof(string));
            foreach (string sCol in new string[] { "ROW_NUM", "LOCK_SEQUENCE", "SEND_MAIL", "STAGE_ID", "WF_TEAM_ID" }) oDt.Columns.Add(sCol, typeof(int));
            int iNum = 0;
            foreach (DataRow oRow in oDt.Rows)
            {
                oRow["ROW_STATUS"] = "A"; oRow["RESOURCE_TYPE"] = "U"; oRow["IDENTIFIER"] = oRow["LOGIN_NAME"];
                // Each chosen user becomes a user resource identified by login, numbered from 1 in
                // the order chosen, with lock sequence 0 and mail on.
                oRow["ROW_NUM"] = ++iNum; oRow["LOCK_SEQUENCE"] = 0; oRow["SEND_MAIL"] = 1;
            }
            roDs = oDsChosen;
            return 1;
        }

        // The characteristic template of the given type: returns its id and name (0 and "" when none was chosen).
        public int Get_CharacteristicTempaltes(ref int riOption, int iSingle, ref int riTemplateId, ref string rsTemplateName, ref string rsTemplateFileFromDisk, int iOrderId, string sTemplateType, ref string rsErr)
        {
            DataSet oDs = null;
            // An empty or null type lists templates of every type.
            if (Pick("Templates", false, ref oDs, ref rsErr,
                "SELECT TEMPLATE_ID, TEMPLATE_NAME, TEMPLATE_TYPE FROM TEMPLATE_HDR WHERE (@p0 = '' OR TEMPLATE_TYPE = @p0) ORDER BY TEMPLATE_NAME", sTemplateType ?? string.Empty) != 1)
                return -1;
            if (oDs.Tables[0].Rows.Count == 0) { riTemplateId = 0; rsTemplateName = string.Empty; return 1; }
            riTemplateId = Convert.ToInt32(oDs.Tables[0].Rows[0]["TEMPLATE_ID"]);
            rsTemplateName = Convert.ToString(oDs.Tables[0].Rows[0]["TEMPLATE_NAME"]);
            return 1;
        }

        // The empty criteria sets a search is saved from: BASIC_TABLE (the fields) and the custom properties.
        public int Get_Save_Search_Dataset(ref DataSet roDsSave, ref DataSet roDsCustom, ref string rsName)
        {
            // The criteria tables are created empty, with text columns only; rsName is not
            // touched.
            roDsSave = new DataSet();
            DataTable oDt = roDsSave.Tables.Add("BASIC_TABLE");
            foreach (string sCol in new string[] { "CONTROL_NAME", "CONTROL_VALUE", "INTERNAL_VALUE", "IS_MASTER_DATA", "MULTY_VALUE", "OPERATOR_ORG", "SEARCH_LOCATION", "SEARCH_VALUE" })
                oDt.Columns.Add(sCol, typeof(string));
            roDsCustom = new DataSet();
            DataTable oDtC = roDsCustom.Tables.Add("CUSTOM_TABLE");
            foreach (string sCol in new string[] { "CLASS_ID", "CHAR_ID", "CHAR_VALUE", "FIELD", "VALUE", "OPERATOR_ORG" })
                oDtC.Columns.Add(sCol, typeof(string));
            return 1;
        }

        private static string ToXml(DataSet oDs)
        {
            if (oDs == null) return null;
            // WriteSchema keeps the table and column definitions so FromXml can rebuild them with
            // ReadSchema. A null DataSet is stored as null.
            using (StringWriter oW = new StringWriter()) { oDs.WriteXml(oW, XmlWriteMode.WriteSchema); return oW.ToString(); }
        }

        private static DataSet FromXml(object oXml)
        {
            DataSet oDs = new DataSet();
            // A null or DBNull column gives an empty DataSet with no tables.
            if (oXml != null && oXml != DBNull.Value) using (StringReader oR = new StringReader(oXml.ToString())) oDs.ReadXml(oR, XmlReadMode.ReadSchema);
            return oDs;
        }

        // Saves the criteria under a name the user gives (iSave_Open_Staus 1), or opens a saved search of the user's (2).
        // Returns 1 when criteria were saved or opened, 0 when the user gave up, -1 on failure.
        public int Open_SaveSearch(int iType, ref DataSet roDsSave, ref DataSet roDsCustom, ref string rsName, int iMetaData)
        {
            try
            {
                if (iSave_Open_Staus == 1)
                {
                    string sName = AskName(rsName);
                    // A cancelled or blank name returns 0 and nothing is written.
                    if (sName.Length == 0) return 0;
                    // Deleting first means that saving under an existing name for the same user
                    // and type replaces that search.
                    SmallDb.Exec(oTools, "DELETE FROM SAVED_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_TYPE = @p1 AND SEARCH_NAME = @p2", oTools.LoginName, iType, sName);
                    SmallDb.Exec(oTools, "INSERT INTO SAVED_SEARCH (LOGIN_NAME, SEARCH_TYPE, SEARCH_NAME, META_DATA, VIEW_FILE_ID, CRITERIA, CUSTOM_CRITERIA) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        oTools.LoginName, iType, sName, iMetaData, IViewFileID, ToXml(roDsSave), ToXml(roDsCustom));
                    rsName = sName;
                    return 1;
                }
                DataSet oDs = null;
                string sErr = string.Empty;
                // A failing list is rethrown, so the catch below shows a warning box as well as
                // logging.
                if (Pick("Saved searches", false, ref oDs, ref sErr,
                    "SELECT SEARCH_NAME, CRITERIA, CUSTOM_CRITERIA FROM SAVED_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_TYPE = @p1 ORDER BY SEARCH_NAME", oTools.LoginName, iType) != 1)
                    throw new ApplicationException(sErr);
                // Closing the list returns 0 with the criteria untouched.
                if (oDs.Tables[0].Rows.Count == 0) return 0;
                rsName = Convert.ToString(oDs.Tables[0].Rows[0]["SEARCH_NAME"]);
                roDsSave = FromXml(oDs.Tables[0].Rows[0]["CRITERIA"]);
                roDsCustom = FromXml(oDs.Tables[0].Rows[0]["CUSTOM_CRITERIA"]);
                return 1;
            }
            catch (Exception ex)
            {
                string sErr = string.Empty;
                Fail(ex, "Open_SaveSearch", ref sErr);
                // Both saving and opening end here on failure, with the message shown to the user.
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        private static string AskName(string sDefault)
        {
            using (Form oFrm = new Form())
            {
                // The text box starts with the current name. OK is the AcceptButton, so Enter
                // confirms; closing the window any other way returns an empty string.
                TextBox txtName = new TextBox { Text = sDefault, Dock = DockStyle.Top };
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                oFrm.Text = "Save search as";
                oFrm.Size = new System.Drawing.Size(320, 110);
                oFrm.StartPosition = FormStartPosition.CenterParent;
                oFrm.Controls.Add(txtName);
                oFrm.Controls.Add(btnOK);
                oFrm.AcceptButton = btnOK;
                // The name is trimmed, so a name made only of spaces counts as empty.
                return oFrm.ShowDialog() == DialogResult.OK ? txtName.Text.Trim() : string.Empty;
            }
        }

        // The text of the combo is kept as the user's latest search of the module, first in the list.
        private void SaveSearchText(string sText, SearhModule eModule, System.Collections.IList oItems)
        {
            sText = sText.Trim();
            // Blank text is not stored.
            if (sText.Length == 0) return;
            try
            {
                // Deleting and then inserting keeps one row per text, module and user.
                SmallDb.Exec(oTools, "DELETE FROM USER_RECENT_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_MODULE = @p1 AND SEARCH_TEXT = @p2", oTools.LoginName, (int)eModule, sText);
                SmallDb.Exec(oTools, "INSERT INTO USER_RECENT_SEARCH (LOGIN_NAME, SEARCH_MODULE, SEARCH_TEXT) VALUES (@p0, @p1, @p2)", oTools.LoginName, (int)eModule, sText);
                if (oItems.Contains(sText)) oItems.Remove(sText);
                // The text moves to the top of the list, but after a leading empty item when the
                // list has one.
                oItems.Insert(oItems.Count > 0 && Convert.ToString(oItems[0]) == string.Empty ? 1 : 0, sText);
            }
            catch (Exception ex)
            {
                string sErr = string.Empty;
                // Failures are only logged; the combo keeps its items.
                Fail(ex, "SaveSearchCombo", ref sErr);
            }
        }

        public void SaveSearchCombo(ComboBox cboSearch, SearhModule eModule)
        {
            // The text is read first and set back after the item list changes, since changing the
            // items can change what the box shows.
            string sText = cboSearch.Text;
            SaveSearchText(sText, eModule, cboSearch.Items);
            cboSearch.Text = sText;
        }

        public void SaveSearchCombo(ToolStripComboBox cboSearch, SearhModule eModule)
        {
            string sText = cboSearch.Text;
            SaveSearchText(sText, eModule, cboSearch.Items);
            cboSearch.Text = sText;
        }

        // The user's searches of the module, latest first.
        public void FillSearchCombo(ComboBox cboSearch, SearhModule eModule)
        {
            try
            {
                // Reads at most 20 texts, latest first by USED_ON. Texts already in the list are
                // skipped, and the rest are appended after the existing items.
                DataSet oDs = SmallDb.Query(oTools, "SELECT SEARCH_TEXT FROM USER_RECENT_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_MODULE = @p1 ORDER BY USED_ON DESC LIMIT 20", oTools.LoginName, (int)eModule);
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                    if (!cboSearch.Items.Contains(oRow[0].ToString())) cboSearch.Items.Add(oRow[0].ToString());
            }
            catch (Exception ex)
            {
                string sErr = string.Empty;
                Fail(ex, "FillSearchCombo", ref sErr);
            }
        }
    }
}
