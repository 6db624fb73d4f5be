using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Utilities
{
    /// <summary>The program's mails: they are put into MAIL_QUEUE, from which the mail service sends them.</summary>
    public class MailTools
    {
        private Tools oTools;

        /// <summary>1 when the mail carries documents.</summary>
        public int DocMail { get; set; }
        /// <summary>The distribution options (to, cc) chosen for the mail.</summary>
        public DataTable oDtDistributionOption { get; set; }

        public MailTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        private void LogError(Exception ex, string sMethod)
        {
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "MailTools", " Utilities"); } catch { }
        }

        /// <summary>The empty mail: TO and CC (LOGIN_NAME, EXT_MAIL_ID), REFERENCE (IDOC_ID, REVISION_NO) and ATTACHMENTS.</summary>
        public int CreateMailDatasetTemplate(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            foreach (string sTable in new[] { "TO", "CC" })
            {
                DataTable oDt = roDs.Tables.Add(sTable);
                oDt.Columns.Add("LOGIN_NAME");
                oDt.Columns.Add("EXT_MAIL_ID");
            }
            DataTable oDtRef = roDs.Tables.Add("REFERENCE");
            oDtRef.Columns.Add("IDOC_ID");
            oDtRef.Columns.Add("REVISION_NO");
            DataTable oDtAtt = roDs.Tables.Add("ATTACHMENTS");
            oDtAtt.Columns.Add("FILE_ID");
            oDtAtt.Columns.Add("FILE_NAME");
            oDtAtt.Columns.Add("FILE_PATH");
            return 1;
        }

        /// <summary>Queues one mail to each recipient of the TO and CC tables (login names or addresses). Returns 1, or -1 with the error.</summary>
        public int SendMail(string sFrom, DataSet oDsMail, string sSubject, string sBody, int iPriority, string sObjectType, int iObjectId, Enumerators.Mail.ExternalMailList eMail, ref string rsErr)
        {
            try
            {
                foreach (DataTable oDt in oDsMail.Tables)
                {
                    if (!oDt.Columns.Contains("LOGIN_NAME") || oDt.TableName == "REFERENCE" || oDt.TableName == "ATTACHMENTS") continue;
                    foreach (DataRow oDr in oDt.Rows)
                    {
                        string sTo = Convert.ToString(oDr["LOGIN_NAME"]).Trim();
                        if (oDt.Columns.Contains("EXT_MAIL_ID") && sTo.Length == 0) sTo = Convert.ToString(oDr["EXT_MAIL_ID"]).Trim();
                        if (sTo.Length == 0) continue;
                        UtilData.Execute(oTools, "INSERT INTO MAIL_QUEUE (MAIL_FROM, MAIL_TO, IS_CC, SUBJECT, BODY, OBJECT_TYPE, OBJECT_ID, MAIL_TYPE, CREATED_ON, STATUS) " +
                            "VALUES (@f, @t, @cc, @s, @b, @ot, @oi, @mt, now(), 0)",
                            "f", sFrom, "t", sTo, "cc", oDt.TableName == "CC" ? 1 : 0, "s", sSubject, "b", sBody, "ot", sObjectType, "oi", iObjectId, "mt", eMail.ToString());
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "SendMail");
                return -1;
            }
        }

        public bool SendMail_Nucleus(int iMode, NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, Enumerators.Mail.ExternalMailList eMail, DataSet oDsUsers, string sFrom,
            string sSubject, string sBody, DataSet oDsAttachments, int iPriority, ref List<string> rlstMessages, bool bShowMessage)
        {
            string sErr = string.Empty;
            if (SendMail(sFrom, oDsUsers, sSubject, sBody, iPriority, eObject.ToString(), iObjectId, eMail, ref sErr) == 1) return true;
            rlstMessages.Add(sErr);
            return false;
        }

        /// <summary>Queues the mail to sTo (and the TO/CC tables of oDsMail).</summary>
        public int SendMailToOutlook(string sFrom, DataSet oDsMail, string sTo, string sText, int iPriority, ref string rsErr, bool bShowMessage)
        {
            DataSet oDs = oDsMail.Copy();
            if (oDs.Tables.Contains("TO") && sTo.Trim().Length > 0)
            {
                if (!oDs.Tables["TO"].Columns.Contains("LOGIN_NAME")) oDs.Tables["TO"].Columns.Add("LOGIN_NAME");
                foreach (string sAddr in sTo.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    DataRow oDr = oDs.Tables["TO"].NewRow();
                    oDr["LOGIN_NAME"] = sAddr.Trim();
                    oDs.Tables["TO"].Rows.Add(oDr);
                }
            }
            string sSubject = DocMail == 1 ? "Documents" : "Message";
            return SendMail(sFrom, oDs, sSubject, sText, iPriority, "DOC", -1, Enumerators.Mail.ExternalMailList.DOC_MGMT, ref rsErr);
        }

        /// <summary>Resolves the names of To, Cc and the distribution list to users (Tables[0] LOGIN_NAME, EXT_MAIL_ID, CC 0/1); -1 names the unknown ones.</summary>
        public int ValidateLoginAndMailId(ref DataSet roDs, string sTo, string sCc, string sDist, bool bCheckLogin, bool bCheckMail, ref string rsErr)
        {
            try
            {
                DataTable oDt = new DataTable("USERS");
                oDt.Columns.Add("LOGIN_NAME");
                oDt.Columns.Add("EXT_MAIL_ID");
                oDt.Columns.Add("CC", typeof(int));
                List<string> lstUnknown = new List<string>();
                string[][] aasLists = { Split(sTo), Split(sCc), Split(sDist) };
                for (int i = 0; i < aasLists.Length; i++)
                {
                    foreach (string sName in aasLists[i])
                    {
                        DataTable oDtUser = UtilData.Query(oTools, "SELECT LOGIN_NAME, EXT_MAIL_ID FROM USER_MSTR WHERE LOGIN_NAME = @n OR CAST(EXT_MAIL_ID AS text) = @n", "n", sName);
                        if (oDtUser.Rows.Count > 0)
                            oDt.Rows.Add(oDtUser.Rows[0]["LOGIN_NAME"], oDtUser.Rows[0]["EXT_MAIL_ID"], i == 1 ? 1 : 0);
                        else if (sName.Contains("@"))
                            oDt.Rows.Add("", sName, i == 1 ? 1 : 0);
                        else
                            lstUnknown.Add(sName);
                    }
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                if (lstUnknown.Count == 0) return 1;
                rsErr = "Unknown user or mail address: " + string.Join(", ", lstUnknown);
                return -1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ValidateLoginAndMailId");
                return -1;
            }
        }

        private static string[] Split(string sList)
        {
            List<string> lst = new List<string>();
            foreach (string s in (sList ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (s.Trim().Length > 0) lst.Add(s.Trim());
            return lst.ToArray();
        }
    }
}
