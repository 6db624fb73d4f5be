/*
 * Picks the property view a document opens with, offers the other views as radio options, and
 * updates or replaces associated documents. GetDefaultView asks GetDefaultViewslist to run seven
 * queries for a genealogy key in one call and keeps the named result tables in
 * oDsDefaultViewsList, reusing them while the key stays the same. It then takes a view id from
 * those tables in a fixed order of precedence. AddGenealogyViews builds one radio option per row
 * of the AVAILABLE_VIEWS table in that same dataset, and each option's Tag carries the view id and
 * view type to ViewOption_CheckedChanged. Both Get Latest handlers lead to
 * UpdateAssoDocumentToLatest, which sends one input row through cDocument and refreshes the
 * associated and referenced document lists when it passes.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;


using NucleusConstants = Shared.Nucleus.Constants;

using Shared;
using WSecurity;
using Nucleus_GateWay;
using Workflow;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using CreatePS;

#endregion

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region GetDefaultView
        /// <summary>
        /// Precedence: user cache view, then group default, then the view selected in
        /// OBJECT_GENO_FIELDS, then a project view when iOrderID is positive, then the
        /// WRENCH_DEFAULT_VIEW row. Each later step runs only while the id found so far is zero or
        /// less, except the project step. Returns -1 when no table gives a positive id.
        /// </summary>
        private int GetDefaultView(int iGenoKey, int iOrderID = -1)
        {
            // -1 stands for no view found and is what callers get when nothing matches.
            int i_DefaultView = -1;
            try
            {
                // Loads the list when it has no tables or its first table has no rows. Otherwise
                // the loaded tables are kept and reused.
                if (!(oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count != 0) || oDsDefaultViewsList.Tables[0].Rows.Count == 0)
                {
                    GetDefaultViewslist(iGenoKey);
                }
                else
                {
                    // The loaded list belongs to another genealogy key, so it is dropped and
                    // loaded again for iGenoKey.
                    if (oTools.ConvertToInt(oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"].ToString()) != iGenoKey)
                    {
                        oDsDefaultViewsList = new DataSet();
                        GetDefaultViewslist(iGenoKey);
                    }
                }

                // With no GENO_DET row for the key, no view table is read and -1 is returned.
                if (!(oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count != 0 && oDsDefaultViewsList.Tables.Contains("GENO_DET")) || oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count == 0)
                {
                    return i_DefaultView;
                }

                // A view the user has cached for this key wins over every default that follows.
                if (oDsDefaultViewsList.Tables.Contains("CACHE_VIEW") && oDsDefaultViewsList.Tables["CACHE_VIEW"].Rows.Count > 0)
                    i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables["CACHE_VIEW"].Rows[0]["VIEW_ID"].ToString());

                // The primary group's default is used only when no positive cached view was found.
                if (i_DefaultView <= 0 && oDsDefaultViewsList.Tables.Contains("LOCK_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["LOCK_DEFAULT_VIEW"].Rows.Count > 0)
                    i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables["LOCK_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());

                // Next fallback is the view flagged as selected in OBJECT_GENO_FIELDS for this
                // key.
                if (i_DefaultView <= 0 && oDsDefaultViewsList.Tables.Contains("GENO_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["GENO_DEFAULT_VIEW"].Rows.Count > 0)
                    i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables["GENO_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());

                // With an order, a project view can replace whatever was chosen above, the cache
                // view included. For example, with a cache view of 12 and project rows for order 5
                // holding views 20 and 30, the result becomes 20; with a cache view of 20 it stays
                // 20.
                if (iOrderID > 0)
                {
                    if (oDsDefaultViewsList.Tables.Contains("PROJECT_GENO_VIEW") && oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Rows.Count > 0)
                    {
                        DataRow[] drlist = null;
                        int _flag = 0;
                        // The current choice is kept when the project rows for this key and order
                        // already list it.
                        if (i_DefaultView > 0)
                        {
                            drlist = oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Select("GENO_KEY=" + iGenoKey.ToString() + " AND ORDER_ID=" + iOrderID.ToString() + " AND VIEW_ID=" + i_DefaultView.ToString());
                            if (drlist != null && drlist.Length > 0)
                            {
                                _flag = 1;
                            }
                        }
                        if (_flag != 1)
                        {
                            // Otherwise the first project row for this key and order is taken, but
                            // only when its VIEW_ID is positive.
                            drlist = oDsDefaultViewsList.Tables["PROJECT_GENO_VIEW"].Select("GENO_KEY=" + iGenoKey.ToString() + " AND ORDER_ID=" + iOrderID.ToString());
                            if (drlist != null && drlist.Length > 0 && oTools.ConvertToInt(drlist[0]["VIEW_ID"].ToString()) > 0)
                                i_DefaultView = oTools.ConvertToInt(drlist[0]["VIEW_ID"].ToString());
                        }
                    }
                }

                // Last fallback, reached only if every step above left the id at zero or less.
                if (i_DefaultView <= 0 && oDsDefaultViewsList.Tables.Contains("WRENCH_DEFAULT_VIEW") && oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows.Count > 0)
                    i_DefaultView = oTools.ConvertToInt(oDsDefaultViewsList.Tables["WRENCH_DEFAULT_VIEW"].Rows[0]["VIEW_ID"].ToString());

            }
            catch (Exception Ex)
            {
                // After an exception the message is shown and the id found so far is still
                // returned. That id is -1 if the failure came before any view was read.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1247"), 2100073, true) + "\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            return i_DefaultView;
        }

        /// <summary>
        /// Runs seven queries in a single GetData call and names the seven result tables that
        /// GetDefaultView and AddGenealogyViews read by name. Returns GetData's code (1 means
        /// success), or -1 when it fails before that call.
        /// </summary>
        private int GetDefaultViewslist(int iGeno_key)
        {
            int result = -1;
            string[] _sQuery = new string[7];
            string sMessage = string.Empty;
            // Cleared first, so tables from a previous genealogy key do not survive into this
            // load.
            oDsDefaultViewsList = new DataSet();
            try
            {
                if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 0 && oDsDefaultViewsList.Tables.Contains("GENO_DET") && oDsDefaultViewsList.Tables["GENO_DET"].Rows.Count > 0)
                {
                    if (oDsDefaultViewsList.Tables["GENO_DET"].Rows[0]["GENO_KEY"].ToString().Equals(iGeno_key.ToString()))
                    {
                        return 1;
                    }
                }

                if (Shared.Tools.oDsGenealogy != null && Shared.Tools.oDsGenealogy.Tables.Count > 0 && Shared.Tools.oDsGenealogy.Tables[0].Rows.Count > 0 && Shared.Tools.oDsGenealogy.Tables[0].Columns.Contains("PARENT_GENO_KEY"))
                {
                    DataRow[] drChildren = Shared.Tools.oDsGenealogy.Tables[0].Select("PARENT_GENO_KEY=" + iGeno_key.ToString());
                    if (drChildren != null && drChildren.Length > 0)
                    {
                        oDsDefaultViewsList = new DataSet();
                    }
                }
                // Becomes GENO_DET. Its GENO_CORRES is read as 0 when null, and GetDefaultView
                // compares its GENO_KEY to decide whether to reload.
                _sQuery[0] = string.Format("*,SELECT GENO_KEY ,ISNULL(GENO_CORRES,0) GENO_CORRES  FROM DP_LEVEL_DOC WHERE GENO_KEY={0}", iGeno_key); //0

                // Becomes CACHE_VIEW. The placeholders are 1 for the customize object, the login
                // name passed through oTools.CompileSQL, the primary group and the key. Views
                // restricted for the primary group are excluded.
                _sQuery[1] = string.Format(@"*,SELECT OVC.VIEW_ID, OVC.GENO_KEY 
                        FROM OBJECT_VIEWS_CACHE OVC
                        WHERE OVC.CUSTOMIZE_OBJECT = {0} AND OVC.LOGIN_NAME = N'{1}' AND OVC.GENO_KEY={3}
                        AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OVC.GENO_KEY AND RV.VIEW_ID =OVC.VIEW_ID 
                                AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 1, oTools.CompileSQL(oTools.LoginName), iPrimaryGrp, iGeno_key);  //1


                // Becomes LOCK_DEFAULT_VIEW: the default view stored for the primary group and
                // this key, minus views restricted for that group.
                _sQuery[2] = string.Format(@"*,SELECT OGD.VIEW_ID, OGD.GENO_KEY 
                    FROM OBJECT_GENO_GROUPS_DEFAULT_VIEW OGD
                    WHERE OGD.CUSTOMIZE_OBJECT = {0} AND OGD.GROUP_CODE = {1} AND OGD.GENO_KEY={2}
                     AND NOT EXISTS
                            (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                WHERE RV.GENO_KEY =OGD.GENO_KEY AND RV.VIEW_ID =OGD.VIEW_ID 
                                AND  RV.GROUP_CODE={1} AND RV.CUSTOMIZE_OBJECT= {0}
                            )", 1, iPrimaryGrp, iGeno_key);

                // Becomes GENO_DEFAULT_VIEW: views marked IS_SELECTED_VIEW=1 in
                // OBJECT_GENO_FIELDS, minus restricted ones.
                _sQuery[3] = string.Format(@"*,SELECT DISTINCT OGF.GENO_KEY, OGF.VIEW_ID
                        FROM OBJECT_GENO_FIELDS OGF
                        WHERE OGF.IS_SELECTED_VIEW=1 AND OGF.CUSTOMIZE_OBJECT={0} AND OGF.GENO_KEY={1}
                            AND NOT EXISTS
                                (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                    WHERE RV.GENO_KEY =OGF.GENO_KEY AND RV.VIEW_ID =OGF.VIEW_ID 
                                    AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                )", 1, iGeno_key, iPrimaryGrp);

                // Becomes PROJECT_GENO_VIEW. Only rows with ORDER_ID > 0 and OBJECT_TYPE 0 are
                // returned, and GetDefaultView filters them further by key and order.
                _sQuery[4] = string.Format(@"*,SELECT  OGVL.GENO_KEY, PV.VIEW_ID,PV.ORDER_ID FROM  PROJECT_VIEW PV
                            INNER JOIN  OBJECT_GENO_VIEW_LINK OGVL ON OGVL.VIEW_ID=PV.VIEW_ID
                            WHERE PV.OBJECT_TYPE=0 AND OGVL.CUSTOMIZE_OBJECT={0} AND OGVL.GENO_KEY={1} and PV.ORDER_ID>0 
                             AND NOT EXISTS
                                    (   SELECT 1 FROM  OBJECT_GENO_VIEW_RESTRICTED_GROUPS RV 
                                        WHERE RV.GENO_KEY =OGVL.GENO_KEY AND RV.VIEW_ID =OGVL.VIEW_ID 
                                        AND  RV.GROUP_CODE={2} AND RV.CUSTOMIZE_OBJECT= {0}
                                    )", 1, iGeno_key, iPrimaryGrp);

                // Becomes WRENCH_DEFAULT_VIEW. It returns non-basic, non-custom views, leaving out
                // the default meant for the other document kind. When GENO_CORRES is 0
                // 'Correspondence- Default' is dropped, and when it is 1 'Document- Default' is
                // dropped.
                _sQuery[5] = string.Format(@"*, SELECT DISTINCT DP.GENO_KEY, OGV.VIEW_ID
                            FROM OBJECT_GENO_VIEWS OGV 
                            CROSS APPLY
                            ( SELECT ISNULL(GENO_CORRES,0) GENO_CORRES, DP.GENO_KEY FROM DP_LEVEL_DOC DP WHERE  DP.GENO_KEY={0}) DP
                            WHERE OGV.CUSTOMIZE_VIEW=0 AND OGV.IS_BASIC=0 AND OGV.VIEW_NAME<>'CUSTOM VIEW' 
                            AND DP.GENO_KEY={0} AND 
                            (
                                ( ISNULL(DP.GENO_CORRES,0) =0 AND  OGV.VIEW_NAME<>'Correspondence- Default' ) OR
	                             (ISNULL( DP.GENO_CORRES,0) =1 AND  OGV.VIEW_NAME<>'Document- Default' )
                            )",iGeno_key);

                // Becomes AVAILABLE_VIEWS. It is the union of the non-basic views chosen as in the
                // query above and the basic views that have fields for this key. The
                // restricted-group filter is applied once to the whole union, and VIEW_NAME is
                // what the radio options show.
                _sQuery[6] = string.Format(@"*,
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
                            ",iGeno_key, 1, iPrimaryGrp);


                // All seven queries go out in one call. Any result other than 1 is thrown with
                // GetData's message and reported by the catch below.
                result = oTools.GetData(oTools.Native, _sQuery, ref this.oDsDefaultViewsList, ref sMessage);
                if (result != 1)
                {
                    throw new Exception(sMessage);
                }

                // Names are set only when at least seven tables come back. With fewer tables, the
                // lookups by name elsewhere find no table to read.
                if (oDsDefaultViewsList != null && oDsDefaultViewsList.Tables.Count > 6)
                {
                    oDsDefaultViewsList.Tables[0].TableName = "GENO_DET";
                    oDsDefaultViewsList.Tables[1].TableName = "CACHE_VIEW";
                    oDsDefaultViewsList.Tables[2].TableName = "LOCK_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[3].TableName = "GENO_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[4].TableName = "PROJECT_GENO_VIEW";
                    oDsDefaultViewsList.Tables[5].TableName = "WRENCH_DEFAULT_VIEW";
                    oDsDefaultViewsList.Tables[6].TableName = "AVAILABLE_VIEWS";
                    oDsDefaultViewsList.AcceptChanges();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1247"), 2100073, true) + "\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            return result;
        }
        #endregion GetDefaultView

        #region Update associated document to latest
        /// <summary>
        /// Toolbar entry for updating the selected associated document to its latest version. This
        /// is refused while the form shows an old revision.
        /// </summary>
        private void tsbtnGetLatest_Click(object sender, EventArgs e)
        {
            try
            {
                // Throwing here sends the refusal text through the same logging and message path
                // as any other failure.
                if (iCalledForOldRev == true)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9551"));
                }
                UpdateAssoDocumentToLatest();

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                // An exception with a blank message is logged but not shown.
                if (Ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName
                       , MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Menu entry with the same old-revision check and error handling as the toolbar button.
        /// </summary>
        private void tsmGetLatest_Click(object sender, EventArgs e)
        {
            try
            {
                if (iCalledForOldRev == true)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9551"));
                }
                UpdateAssoDocumentToLatest();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (Ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName
                       , MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }//tsmGetLatest_Click
        /// <summary>
        /// Needs exactly one selected node that is not the referenced-documents header. It builds
        /// one INPUT_MAIN row, and only a Passed result triggers the reload of the lists. It
        /// catches its own failures, so callers only see the message box.
        /// </summary>
        private void UpdateAssoDocumentToLatest()
        {
            try
            {
                // Several selected nodes are refused before the tree is checked for content, so
                // the update always works on one document.
                if (xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), oTools.ApplicationName
                           , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (xtlAD.Nodes.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708025, true), oTools.ApplicationName
									, MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return;
                }

                // Reached only when the tree has nodes, so this message is about an empty
                // selection, not an empty list.
                if (xtlAD.Selection.Count == 0)
                {
                   MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2623"), 708026, true), oTools.ApplicationName
                       , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
				
                // Detects the group header: column 0 reads "REFERENCED DOCUMENTS" and column 5 is
                // empty.
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0
                    && xtlAD.Selection[0].GetValue(0).ToString().Equals("REFERENCED DOCUMENTS")
                    && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    // Both branches return, so a header node never reaches the update. Only the
                    // warning text depends on whether it has children.
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3384"), oTools.ApplicationName
                           , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2623"), oTools.ApplicationName
                           , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }


                string sErrorMessage = string.Empty;

                DataSet ogetSchama_DS = new DataSet();

                DataRow drnew = null;
                Nucleus_GateWay.cDocument oDoc = new cDocument(ref oTools);

                // The schema is fetched first because the input row must be created from the
                // INPUT_MAIN table it returns.
                if (oDoc.GetSchemaUpdateAssoDocumentWithLatest(ref ogetSchama_DS, ref sErrorMessage)
                     != NucleusEnumerators.ReturnCode_Nucleus.Passed)
                {
                    throw new Exception(sErrorMessage);
                }
                // The associated document id comes from column 1 of the selected node. PROCESS_ID,
                // ASSO_TYPE and the parent id iDocID complete the row.
                drnew = ogetSchama_DS.Tables["INPUT_MAIN"].NewRow();
                drnew["PROCESS_ID"] = 1; //updating the asso doc with latest
                drnew["PARENT_IDOC_ID"] = iDocID;
                drnew["ASSO_IDOC_ID"] = oTools.ConvertToInt(xtlAD.Selection[0].GetValue(1).ToString());
                drnew["ASSO_TYPE"] = 13;
                ogetSchama_DS.Tables["INPUT_MAIN"].Rows.Add(drnew);
                ogetSchama_DS.AcceptChanges();
                // The result is kept in the form-level eSuccess. Anything other than Passed is
                // thrown with the returned message.
                eSuccess = oDoc.UpdateAssoDocumentWithLatest(ref ogetSchama_DS, ref sErrorMessage);
                if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Passed)
                {
                    // The associated details and attachments are reloaded before their datasets
                    // are accepted. The reference tree is then rebound so it shows the new data.
                    FillAssoDocDetails();
                    RefreshAttachment();
                    if (oDsAssociated != null)
                        oDsAssociated.AcceptChanges();
                    oDsRefDocDetails.AcceptChanges();
                    xtlRD.RefreshDataSource();
                    xtlRD.Refresh();

                }
                else
                    throw new Exception(sErrorMessage);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (Ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName
                       , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion


        #region Check Doc in with comments & replace
        /// <summary>
        /// Logs the document in recent items and loads its details into roDs. It then shows the
        /// check-in comments dialog and, unless that dialog was cancelled, replaces the associated
        /// document with the temp file the dialog returns. Messages are written to the form's sErr
        /// field.
        /// </summary>
        private void ReplaceAssoDocument(int viDocID
                                , ref DataSet roDs, ref string sErrorMessage)
        {
            int iRetVal = -1;
            bool b_Replace = true;

            DataSet ReplaceTempFile_DS = new DataSet();

            WSecurity.Tools oTSec = new WSecurity.Tools(ref oTools);
            Workflow.cWorkFlow clocal = new Workflow.cWorkFlow(ref oTools);
            bool isReplaceCancelled = false;
            // Saving to recent items is the first step, so it happens even when the user later
            // cancels.
            try
            {
                // ADDED THE FUNCTION TO REFLECT THEM IN RECENT ITEMS
                oTools.saveRecentItems(viDocID, 1,
                                    1,
                                    null, null, oTools.LoginName, ref sErr);

                DocumentTools OclsDocumentTools = new DocumentTools(ref oTools);

                // roDs is filled here and then passed by ref into the check-in dialog. A code
                // other than 1 aborts with sErr.
                iRetVal = OclsDocumentTools.Get_DocumentDetails
                    (viDocID, ref roDs, ref sErr);
                if (iRetVal != 1)
                    throw new Exception(sErr);

                Nucleus_GateWay.cDocument oDoc = null;

                oDoc = new cDocument(ref oTools);

                frmCheckInComments frmcheckin = new frmCheckInComments(ref oTools, ref roDs, viDocID, ref b_Replace);
                // The dialog is modal, so the code below runs only after the user closes it.
                frmcheckin.ShowDialog();

                // The replacement temp-file data is read from the dialog after it closes and
                // passed to ReplaceAssosiationDoc.
                ReplaceTempFile_DS = frmcheckin.ReplaceTempFileURL;

                // get out of Document Update, if user clicked Cancel button in commented preview dialog
                if (frmcheckin.bReplaceCancelled)
                    isReplaceCancelled = true;
                else
                    isReplaceCancelled = false;
                // The cancel state is also stored on oTools.ReplaceCancelled, so it is visible
                // beyond this method.
                oTools.ReplaceCancelled = isReplaceCancelled;
                if (isReplaceCancelled == false)
                {
                    // A return of -1 skips the blank-property check and the attachment refresh.
                    iRetVal = ReplaceAssosiationDoc(viDocID, ReplaceTempFile_DS, ref sErr);
                    if (iRetVal != -1)
                    {
                        //check & show props window if any property has been blank
                        if (OclsDocumentTools.IsMandatoryCustomPropertyBlank(viDocID, ref sErr))
                        {
                            iRetVal = OclsDocumentTools.Show(viDocID, ref sErr);
                        }

                        RefreshAttachment();
                    }
                }
                else
                {
                    // On cancel only sErr is set. No message box is shown and nothing is replaced.
                    sErr = WMsg.MsgManager.GetMessage("M_6610");
                }
            }
            catch (Exception eX)
            {
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (eX.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(eX.Message
                        , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
            #region View options

        /// <summary>
        /// Placement cursor for the view radio buttons. x stays at 3, while y moves down by each
        /// added button's height plus 3.
        /// </summary>
        private int x = 3;
        private int y = 3;

        /// <summary>
        /// One option per view of the document's genealogy (AVAILABLE_VIEWS), placed from (x, y)
        /// down the view options group; the view in use is checked.
        /// </summary>
        private void AddGenealogyViews()
        {
            try
            {
                if (oDsDefaultViewsList == null || !oDsDefaultViewsList.Tables.Contains("AVAILABLE_VIEWS")) return;
                foreach (DataRow oDr in oDsDefaultViewsList.Tables["AVAILABLE_VIEWS"].Rows)
                {
                    int iView = oTools.ConvertToInt(oDr["VIEW_ID"].ToString());
                    // The option is checked when its id equals iViewID, or iDefaultViewId when
                    // iViewID is not positive. For example, with iViewID 0 and iDefaultViewId 14,
                    // the row with VIEW_ID 14 is checked. Genealogy views use type 1.
                    AddViewOption(oDr["VIEW_NAME"].ToString(), iView, 1, iView == (iViewID > 0 ? iViewID : iDefaultViewId));
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged only. No message is shown to the user.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddGenealogyViews", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Adds the personalized view as type 2 only for a positive id. It starts checked only when
        /// the current view type is 2 and iViewID matches.
        /// </summary>
        private void AddPersonalizedRadioBtn(int iPersonalViewID)
        {
            if (iPersonalViewID <= 0) return;
            AddViewOption(nbiPersonalizeView.Caption, iPersonalViewID, 2, iViewType == 2 && iViewID == iPersonalViewID);
        }

        /// <summary>
        /// Creates one radio option at the cursor and adds it to the view options container. The
        /// Tag holds {view id, view type}, and ViewOption_CheckedChanged casts it back to int[].
        /// </summary>
        private void AddViewOption(string sCaption, int iView, int iTypeOfView, bool bChecked)
        {
            RadioButton oRb = new RadioButton();
            oRb.AutoSize = true;
            oRb.Text = sCaption;
            oRb.Tag = new int[] { iView, iTypeOfView };
            oRb.Location = new System.Drawing.Point(x, y);
            // Checked is set before the handler is attached, so the starting selection does not
            // trigger a property reload.
            oRb.Checked = bChecked;
            oRb.CheckedChanged += new EventHandler(ViewOption_CheckedChanged);
            // All options share one container, so WinForms keeps at most one of them checked.
            nbgViewOptions.ControlContainer.Controls.Add(oRb);
            // For example, a button 17 pixels high placed at y 3 moves the next one to y 23.
            y += oRb.Height + 3;
        }

        /// <summary>
        /// Shows the properties through the chosen view, starting again from all properties.
        /// </summary>
        private void ViewOption_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton oRb = sender as RadioButton;
            // CheckedChanged fires on the button losing its check as well, so only the newly
            // checked one goes on. Nothing happens while bLoadViews is set or before all
            // properties are loaded.
            if (oRb == null || !oRb.Checked || bLoadViews || oDsDocAllProperties == null) return;
            string sMessage = string.Empty;
            try
            {
                // View id and view type come from the Tag written by AddViewOption.
                int[] aiView = (int[])oRb.Tag;
                iViewID = aiView[0];
                iViewType = aiView[1];
                // Works on a copy, so applying the view never alters oDsDocAllProperties and the
                // next switch starts again from every property.
                oDsProperties = oDsDocAllProperties.Copy();
                GetCustomizeDocDetails(ref oDsProperties, iViewID, ref sMessage);
                // Sorting by SEQUENCE only when that column exists avoids an error on views
                // without it.
                if (oDsProperties.Tables[0].Columns.Contains("SEQUENCE"))
                    oDsProperties.Tables[0].DefaultView.Sort = "SEQUENCE ASC";
                // The grid is bound to the sorted view before the custom characters, internal
                // values and correspondence handling are applied to it in that order.
                grdDocProperties.DataSource = oDsProperties.Tables[0].DefaultView;
                grdviewDoc.SetRowExpanded(-1, true);
                getSelectedCustomChars();
                ReplaceInternalValues();
                ManageCorrespondence();
            }
            catch (Exception ex)
            {
                // A failure is shown as a warning and also logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ViewOption_CheckedChanged", this.Name, "Document"); }
                catch { }
            }
        }

        #endregion
    }
}
