/*
 * Cancels open commenting or review sessions for a list of documents. One query lists the sessions
 * from both session tables, limited to the current login unless the user is in the admin group.
 * The branch taken depends on the row count. Several rows open the cancel form, where the choice
 * is made. A single row owned by the current login is confirmed and deleted here, and a single row
 * owned by someone else goes to the same form. All data access, messages and the login name come
 * from the shared oTools member.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace Document
{
    /// <summary>
    /// Implements Document Handling Related Operation.
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Takes numeric document IDs and looks up their commenting and review sessions, then
        /// cancels them directly or through the cancel form.
        /// </summary>
        public void CancelCommentingOrReview(List<int> iDocIDList)
        {
            DataSet dsDoc = new DataSet();
            string[] strSQLArr = new string[2];
            string strError = string.Empty;

            int nStatus = -1;
            int iSessionType = -1;

            string strSessionType = string.Empty;
            string strUserCondition = string.Empty;

            try
            {
                // Joins the IDs into a comma list for the IN clause, so [12, 40] becomes "12,40".
                // An empty list yields an empty IN ().
                string[] iDocIDArr = iDocIDList.Select(i => i.ToString()).ToArray();
                string strIDocIDs = string.Join(",", iDocIDArr);

                // Admin-group users see every user's sessions. Other users get an extra condition
                // so that only their own sessions are returned.
                if (oTools.bAdminGroupUser == true)
                {
                    strUserCondition = string.Empty;
                }
                else
                {
                    strUserCondition = "AND DC.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                }

                // Each half of the UNION tags its rows with SESSION_TYPE, 1 for commenting and 2
                // for review, so later code knows which table to delete from. FILE_NAME is the
                // text after the last backslash: for C:\Docs\A.dwg the reversed path has its first
                // backslash at position 6, so RIGHT takes 5 characters, giving A.dwg.
                strSQLArr[0] = @"SELECT '0' As ICHK, ID, PATH, MACHINE_NAME, DC.IDOC_ID, DC.VERSION_NO, DI.DOC_NO,DI.SHEET_NO, DI.REV_NO_INDEX, 1 AS SESSION_TYPE,'Open for Commenting' AS SESSION_TYPE_DESC,UM.USER_NAME,DC.LOGIN_NAME,CASE WHEN CHARINDEX('\',REVERSE(PATH))>0 THEN RIGHT(PATH, CHARINDEX('\',REVERSE(PATH))-1)  ELSE PATH END AS FILE_NAME 
                                                    FROM DOCUMENT_COMMENTING DC 
                                                    LEFT JOIN DOC_INFO DI ON DC.IDOC_ID=DI.IDOC_ID
                                                    LEFT JOIN USER_MSTR UM ON DC.LOGIN_NAME=UM.LOGIN_NAME WHERE DC.IDOC_ID IN ({0}) {1}
                                                    UNION
                                                    SELECT '0' As ICHK, ID, PATH, MACHINE_NAME, DC.IDOC_ID, DC.VERSION_NO, DI.DOC_NO,DI.SHEET_NO, DI.REV_NO_INDEX, 2 AS SESSION_TYPE,'Open for Review' AS SESSION_TYPE_DESC,UM.USER_NAME,DC.LOGIN_NAME,CASE WHEN CHARINDEX('\',REVERSE(PATH))>0 THEN RIGHT(PATH, CHARINDEX('\',REVERSE(PATH))-1)  ELSE PATH END AS FILE_NAME 
                                                    FROM DOCUMENT_REVIEW_COMMENTING DC 
                                                    LEFT JOIN DOC_INFO DI ON DC.IDOC_ID=DI.IDOC_ID
                                                    LEFT JOIN USER_MSTR UM ON DC.LOGIN_NAME=UM.LOGIN_NAME WHERE DC.IDOC_ID IN  ({0}) {1}";

                // {0} takes the ID list and {1} takes the user condition. {1} fills both halves of
                // the UNION.
                strSQLArr[0] = string.Format(strSQLArr[0], strIDocIDs, strUserCondition);
                // A status of 1 means the query ran. A status of -1 ends the method, and any other
                // value matches no branch below.
                nStatus = oTools.GetData(oTools.Native, strSQLArr, ref dsDoc, ref strError);

                // More than one row sends the user to the form, which receives the full result set
                // and the number of requested documents.
                if (nStatus == 1 && dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 1)
                {
                    frmCancelCommentingReview objfrmCancelCommentingReview = new frmCancelCommentingReview(ref oTools, dsDoc, iDocIDList.Count);
                    objfrmCancelCommentingReview.StartPosition = FormStartPosition.CenterScreen;
                    objfrmCancelCommentingReview.ShowDialog();
                }
                else if (nStatus == 1 && dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count == 1)
                {
                    // With exactly one row, the code checks whether that session belongs to the
                    // current login.
                    DataRow[] drMyDocs = null;
                    // Filters the fetched rows in memory by LOGIN_NAME rather than querying again.
                    drMyDocs = dsDoc.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'");
                    if (drMyDocs != null && drMyDocs.Length > 0)
                    {
                        // The prompt names the session kind from SESSION_TYPE. Any value other
                        // than 1 or 2 leaves the name empty.
                        int.TryParse(dsDoc.Tables[0].Rows[0]["SESSION_TYPE"].ToString(), out iSessionType);
                        if (iSessionType == 1)
                        {
                            strSessionType = "Commenting";
                        }
                        else if (iSessionType == 2)
                        {
                            strSessionType = "Review";
                        }
                        // No is the default button, so the session is deleted only after an
                        // explicit Yes.
                        if (MessageBox.Show(oTools.GetMessage("Do you want to cancel the " + strSessionType + " session?", 708071, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            string[] iSQLArr = new string[100];
                            string[] iOutputArr = new string[1];
                            try
                            {
                                // Builds one DELETE per matching row, sized to the matches. In
                                // this branch there is only one.
                                if (drMyDocs.Length == 1)
                                {
                                    iSQLArr = new string[drMyDocs.Length];
                                    for (int i = 0; i < drMyDocs.Length; i++)
                                    {
                                        int.TryParse(drMyDocs[i]["SESSION_TYPE"].ToString(), out iSessionType);
                                        if (iSessionType == 1)
                                        {
                                            // The delete is keyed by document and login name, so
                                            // only this user's commenting session for the document
                                            // is removed.
                                            iSQLArr[i] = @"Delete From DOCUMENT_COMMENTING  Where IDOC_ID = " + oTools.ConvertToInt(drMyDocs[i]["IDOC_ID"].ToString()) + " And LOGIN_NAME =  N'" + oTools.CompileSQL(drMyDocs[i]["LOGIN_NAME"].ToString()) + "' ";

                                        }
                                        else if (iSessionType == 2)
                                        {
                                            iSQLArr[i] = @"Delete From DOCUMENT_REVIEW_COMMENTING  Where IDOC_ID = " + oTools.ConvertToInt(drMyDocs[i]["IDOC_ID"].ToString()) + " And LOGIN_NAME =  N'" + oTools.CompileSQL(drMyDocs[i]["LOGIN_NAME"].ToString()) + "' ";
                                        }
                                    }
                                    // Runs the delete batch. The success message appears only when
                                    // the status is 1.
                                    nStatus = oTools.ExecuteSQL(oTools.Native, iSQLArr, ref iOutputArr, ref strError);

                                    if (nStatus == 1)
                                    {
                                        MessageBox.Show("Commenting/Review session cancelled successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    else
                    {
                        // The single session belongs to another login, so it is shown in the form
                        // instead of being deleted here.
                        frmCancelCommentingReview objfrmCancelCommentingReview = new frmCancelCommentingReview(ref oTools, dsDoc, iDocIDList.Count);
                        objfrmCancelCommentingReview.StartPosition = FormStartPosition.CenterScreen;
                        objfrmCancelCommentingReview.ShowDialog();
                    }
                }
                else if (nStatus == 1 && dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count == 0)
                {
                    // No session exists for these documents within the user's visibility.
                    MessageBox.Show("You have not opened this document for Commenting/Review.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (nStatus == -1)
                {
                    // The query failed with status -1, so the method exits without any message.
                    return;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
