/*
 * Builds the program's mails in two ways: SendMail writes one MAIL_QUEUE row per recipient and
 * sends nothing itself, while SendMailToOutlook fills an Outlook mail with recipients and copies
 * of document files and shows it to the user. Mail content travels as a DataSet whose TO and CC
 * tables hold LOGIN_NAME and EXT_MAIL_ID; CreateMailDatasetTemplate gives the empty shape, and
 * ValidateLoginAndMailId turns typed names into resolved user rows. Set DocMail and
 * oDtDistributionOption before calling SendMailToOutlook, which reads them for the subject and the
 * file kinds. Split is the shared parser for lists separated by ';' or ','.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Shared;

namespace Utilities
{
    /// <summary>The program's mails: they are put into MAIL_QUEUE, from which the mail service sends them, or handed to the user's mail program.</summary>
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
            // Logging failures are swallowed so reporting an error can never throw out of a catch
            // block.
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "MailTools", " Utilities"); } catch { }
        }

        /// <summary>The empty mail: TO and CC (LOGIN_NAME, EXT_MAIL_ID), REFERENCE (IDOC_ID, REVISION_NO) and ATTACHMENTS.</summary>
        public int CreateMailDatasetTemplate(ref DataSet roDs, ref string rsErr)
        {
            // Always a new DataSet with untyped string columns; the method always returns 1 and
            // never writes rsErr.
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
                    // Any table with a LOGIN_NAME column counts as a recipient list, not only TO
                    // and CC, except the two named ones.
                    if (!oDt.Columns.Contains("LOGIN_NAME") || oDt.TableName == "REFERENCE" || oDt.TableName == "ATTACHMENTS") continue;
                    foreach (DataRow oDr in oDt.Rows)
                    {
                        string sTo = Convert.ToString(oDr["LOGIN_NAME"]).Trim();
                        // The login name wins; the external address is used only when the login is
                        // blank, and a row with neither is skipped.
                        if (oDt.Columns.Contains("EXT_MAIL_ID") && sTo.Length == 0) sTo = Convert.ToString(oDr["EXT_MAIL_ID"]).Trim();
                        if (sTo.Length == 0) continue;
                        // IS_CC comes from the table name alone and is 1 only for the table named
                        // CC. Each recipient is its own insert with STATUS 0, so rows queued
                        // before a failing insert remain.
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
            // Forwards to SendMail with the object's enum name as OBJECT_TYPE; on failure it
            // appends the error text to rlstMessages and returns false.
            if (SendMail(sFrom, oDsUsers, sSubject, sBody, iPriority, eObject.ToString(), iObjectId, eMail, ref sErr) == 1) return true;
            rlstMessages.Add(sErr);
            return false;
        }

        /// <summary>Hands the mail to the mail program (Outlook), shown for the user to address and send: to sTo and the TO/CC tables of oDsMail,
        /// with the files of the documents in its ATTACHMENTS table (IDOC_ID, INT_REV_NO, VERSION_NO) of the kinds oDtDistributionOption names (the document's own file when none).</summary>
        public int SendMailToOutlook(string sFrom, DataSet oDsMail, string sTo, string sText, int iPriority, ref string rsErr, bool bShowMessage)
        {
            try
            {
                Outlook.MailItem oMail = new Outlook.OutlookApplication().CreateItem();
                oMail.SetField("From", sFrom);
                oMail.SetField("To", Recipients(oDsMail, "TO", sTo));
                oMail.SetField("CC", Recipients(oDsMail, "CC", string.Empty));
                // DocMail decides between the two fixed subjects.
                oMail.SetField("Subject", DocMail == 1 ? "Documents" : "Message");
                oMail.Body = sText;
                List<int> lstKinds = new List<int>();
                if (oDtDistributionOption != null)
                    foreach (DataRow oDr in oDtDistributionOption.Rows) lstKinds.Add(UtilData.ToInt(oDr["DOC_TYPE"]));
                // With no distribution option rows, only the document kind is attached.
                if (lstKinds.Count == 0) lstKinds.Add((int)NucleusEnumerators.Document.DocumentType.DOCUMENT);
                // Files go to a temp folder named after the mail item, each in a FILE_ID
                // subfolder, so two files with the same original name do not overwrite each other.
                string sFolder = Path.Combine(Path.GetTempPath(), "mail", Path.GetFileNameWithoutExtension(oMail.Name));
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // Each ATTACHMENTS row supplies IDOC_ID, INT_REV_NO and VERSION_NO. For every
                // kind, the query's first branch returns that version's own file only when the
                // kind is 1, and the second returns the document's associated files whose
                // ASSOCIATION_TYPE equals AssociationType(kind).
                if (oDsMail.Tables.Contains("ATTACHMENTS"))
                    foreach (DataRow oDoc in oDsMail.Tables["ATTACHMENTS"].Rows)
                        foreach (int iKind in lstKinds)
                            foreach (DataRow oFile in UtilData.Query(oTools, "SELECT F.FILE_ID, F.ORIGINAL_F_NAME FROM DOC_INFO_VER V JOIN FILE_INDEX F ON F.FILE_ID = V.FILE_ID " +
                                "WHERE @k = 1 AND V.IDOC_ID = @d AND V.INT_REV_NO = @r AND V.VERSION_NO = @v UNION ALL SELECT F.FILE_ID, F.ORIGINAL_F_NAME FROM DOC_INFO_ASSO A " +
                                "JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE A.LINK_OBJECT_ID = @d AND A.ASSOCIATION_TYPE = @a", "k", iKind, "d", UtilData.ToInt(oDoc["IDOC_ID"]),
                                "r", UtilData.ToInt(oDoc["INT_REV_NO"]), "v", UtilData.ToInt(oDoc["VERSION_NO"]), "a", AssociationType(iKind)).Rows)
                            {
                                string sPath = Path.Combine(sFolder, oFile["FILE_ID"].ToString(), Convert.ToString(oFile["ORIGINAL_F_NAME"]));
                                // A failed copy ends the method with -1 before the mail is saved
                                // or shown, keeping rsErr from the file manager; files already
                                // copied stay in the temp folder.
                                if (oFileManager.Copy(Convert.ToInt32(oFile["FILE_ID"]), sPath, ref rsErr) < 1) return -1;
                                oMail.Attachments.Add(sPath);
                            }
                oMail.Save();
                // Display rather than send: the user reviews the mail and sends it.
                oMail.Display();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "SendMailToOutlook");
                return -1;
            }
        }

        // The recipients of the table (login names, or the external mail ids) and of sMore, as the mail program takes them.
        private static string Recipients(DataSet oDsMail, string sTable, string sMore)
        {
            // Extra names come first, then the table rows: sMore "a; b" and one TO row with a
            // blank login and EXT_MAIL_ID "x@y" give "a; b; x@y".
            List<string> lst = new List<string>(Split(sMore));
            if (oDsMail.Tables.Contains(sTable))
                foreach (DataRow oDr in oDsMail.Tables[sTable].Rows)
                {
                    string sName = oDr.Table.Columns.Contains("LOGIN_NAME") ? Convert.ToString(oDr["LOGIN_NAME"]).Trim() : string.Empty;
                    if (sName.Length == 0 && oDr.Table.Columns.Contains("EXT_MAIL_ID")) sName = Convert.ToString(oDr["EXT_MAIL_ID"]).Trim();
                    if (sName.Length > 0) lst.Add(sName);
                }
            return string.Join("; ", lst);
        }

        // DOC_INFO_ASSO.ASSOCIATION_TYPE of the files of a distribution kind (-1 for the document's own file).
        private static int AssociationType(int iKind)
        {
            // Kinds without a case, including the document itself, map to -1.
            switch ((NucleusEnumerators.Document.DocumentType)iKind)
            {
                case NucleusEnumerators.Document.DocumentType.COMMENT: return (int)NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS;
                case NucleusEnumerators.Document.DocumentType.SPECTERFILE: return (int)NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR;
                case NucleusEnumerators.Document.DocumentType.ATTACHMENT: return (int)NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT;
                case NucleusEnumerators.Document.DocumentType.SQUADCHKCOMMENT: return (int)NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK;
                case NucleusEnumerators.Document.DocumentType.CLIENTCOMMENT: return (int)NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT;
                default: return -1;
            }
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
                // Index 0 is To, 1 is Cc and 2 is the distribution list; only index 1 sets CC to
                // 1, so distribution names are treated as To.
                string[][] aasLists = { Split(sTo), Split(sCc), Split(sDist) };
                for (int i = 0; i < aasLists.Length; i++)
                {
                    foreach (string sName in aasLists[i])
                    {
                        // A name matches either a login or the text of an external mail id; only
                        // the first matching user is used, and duplicate names in the input give
                        // duplicate rows.
                        DataTable oDtUser = UtilData.Query(oTools, "SELECT LOGIN_NAME, EXT_MAIL_ID FROM USER_MSTR WHERE LOGIN_NAME = @n OR CAST(EXT_MAIL_ID AS text) = @n", "n", sName);
                        // A name with no match is kept as an external address with a blank login
                        // when it contains '@'; anything else is unknown.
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
                // Unknown names do not stop the others: roDs still holds every resolved row, and
                // rsErr lists the unknown ones, as in "Unknown user or mail address: bob, ann".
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
            // Splits on both ';' and ',', trims each part and drops blanks; null gives an empty
            // array, and "a, ;b" gives ["a", "b"].
            foreach (string s in (sList ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (s.Trim().Length > 0) lst.Add(s.Trim());
            return lst.ToArray();
        }
    }
}
