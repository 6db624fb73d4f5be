/*
 * Downloads mail from a POP3 mailbox with the MailBee library and turns the messages dated within
 * a given range into rows of a caller-supplied DataSet plus files on disk. The caller builds a
 * cMailBee with the account and server, may set POP3Port and DataPath, then calls
 * ImportMailUsingMailbee. That method connects, logs in and reads message headers, taking the
 * newest 50 when the inbox holds more than 50. For each message in range it downloads the full
 * message, writes two HTML files under DataPath, adds a row to the first table, and saves each
 * attachment to the temp folder with a row in the "Attachments" table linked by MailID.
 * GetTableStruct builds a table with the same columns that the first table is filled with.
 */
using System;
using System.Data;
using System.IO;
using MailBee.Mime;
using System.Windows.Forms;
using MailBee.Pop3Mail;
using Nucleus_GateWay;
using Shared;

namespace Document
{
    /// <summary>
    /// Summary description for cMailBee
    /// </summary>
    /// 

    public class cMailBee
    {
        /// <summary>
        /// Default 110 is the standard POP3 port and is passed to Connect.
        /// </summary>
        private int m_pop3port = 110;
        private string m_Server = string.Empty;
        private string m_EmailId = string.Empty;
        private string m_EmailPassword = string.Empty;
        /// <summary>
        /// A backslash is appended to this folder when building file paths, so with the default
        /// empty value the paths begin with a single backslash.
        /// </summary>
        private string m_DataPath = string.Empty;

        public int POP3Port
        {
            get
            {
                return m_pop3port;
            }
            set
            {
                m_pop3port = value;
            }
        }

        public string DataPath
        {
            get
            {
                return m_DataPath;
            }
            set
            {
                m_DataPath=value;
            }
        }
        /// <summary>
        /// Only stores the credentials and server; nothing connects until ImportMailUsingMailbee
        /// runs.
        /// </summary>
        public cMailBee(string sEmailId, string sEmailPassword, string sServer)
        {
            m_Server = sServer;
            m_EmailId = sEmailId;
            m_EmailPassword = sEmailPassword;
        }

        /// <summary>
        /// Returns 1 after a full run, even when no message matches. Returns -1 if any step throws,
        /// with the exception text in sErr. The DataSet must already hold Tables[0] with the
        /// columns from GetTableStruct and a table named "Attachments" with ATT_ID, MailID,
        /// DisplayName, FileName, PATHNAME, POSITION and ATTACHMENTFILEPATH. Rows added before a
        /// failure stay in the tables, unaccepted.
        /// </summary>
        public int ImportMailUsingMailbee(DateTime rdFrom, ref DataSet oDsPop3Mails, string sFromDate, string sToDate, ref string sErr)
        {
            int ret = -1;
            string sPath = string.Empty;
            string sMailPath = string.Empty;
            int iCount = 0;
            int iMailCount = 0;

            var dr = (DataRow)null;
            MailBee.Pop3Mail.Pop3 imap = null;
            MailMessageCollection coll = null;

            string sContent = string.Empty;
            string sConHTML = string.Empty;
            string sSubject = string.Empty;

            int attCounter = 1;


            // Holds six HTML fragments, one per line of the summary file; each entry is
            // overwritten for every matching message.
            string[] l = new string[6]; 
         
            try
            {

                MailBee.Pop3Mail.Pop3.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
                imap = new MailBee.Pop3Mail.Pop3();

                bool connected = false;
                // A false result leads to the "Could not connect" exception below, which the catch
                // turns into sErr.
                connected = imap.Connect(m_Server, m_pop3port);

                if (connected)
                {
                    if (imap.Login(m_EmailId, m_EmailPassword, MailBee.AuthenticationMethods.Auto))
                    {
                        // Example: with 120 messages the start is 120 - 49 = 71 and the count is
                        // 50, so headers 71 through 120 are read.
                        if (imap.InboxMessageCount > 50)
                        {
                            coll = imap.DownloadMessageHeaders(imap.InboxMessageCount - 49, 50);
                        }
                        else
                        {
                            coll = imap.DownloadMessageHeaders(1, -1);
                        }

                        // Set after the header download, so it applies to the full-message
                        // downloads in the loop.
                        imap.Timeout = 40000;

                        if (coll != null && coll.Count > 0)
                        {

                            iMailCount = coll.Count;

                            sPath = m_DataPath + "\\";

                            iCount = 0;

                            for (int i = 0; i < iMailCount; i++)
                            
                            {
                                // Both bounds are inclusive and the strings are parsed again on
                                // every pass; a string Convert.ToDateTime cannot parse aborts the
                                // whole import through the catch. Only headers are known here, so
                                // full messages are downloaded just for matches.
                                if (coll[i].Date >= Convert.ToDateTime(sFromDate) && coll[i].Date <= Convert.ToDateTime(sToDate))
                                {
                                    var msg = imap.DownloadEntireMessage(coll[i].IndexOnServer);

                                    dr = oDsPop3Mails.Tables[0].NewRow();

                                    // MailID is the position in the header collection, not the
                                    // server index, which goes to INBOX_POSITION; attachment rows
                                    // reuse this value to point back to the mail.
                                    dr["MailID"] = i;
                                    dr["BODY"] = msg.BodyPlainText;
                                    dr["CC"] = msg.Cc.ToString();
                                    dr["RECEIVEDTIME"] = msg.DateReceived.ToString("dd-MMM-yyyy HH:mm");
                                    dr["SenderName"] = msg.From.AsString;
                                    dr["SentOn"] = msg.Date.ToString("dd-MMM-yyyy HH:mm");
                                    dr["Subject"] = msg.Subject;
                                    dr["TO"] = msg.To.ToString();

                                    sContent = msg.BodyHtmlText.ToString();

                                    // For HTML bodies, text before "Content-Transfer-Encoding:" is
                                    // dropped, then everything up to the first newline; the
                                    // newline itself is kept because Substring starts at its
                                    // index.
                                    if (sContent.Contains("<html"))
                                    {
                                        if (sContent.Contains("Content-Transfer-Encoding:"))
                                            sContent = sContent.Substring(sContent.IndexOf("Content-Transfer-Encoding:"));

                                        if (sContent.Contains("\n"))
                                            sContent = sContent.Substring(sContent.IndexOf("\n"), sContent.Length - sContent.IndexOf("\n"));
                                    }


                                    sConHTML = sContent;

                                    sConHTML = sConHTML.Replace("<br />", "\n");

                                    // Newlines become <BR/> so line breaks survive inside the
                                    // summary's table cell.
                                    sContent = sContent.Replace("\n", "<BR/>");


                                    sSubject = msg.Subject ?? string.Empty;

                                    // Keeps the file name below from being empty.
                                    if (sSubject == string.Empty)
                                        sSubject = "No Subject";

                                    l[0] = "<P><TABLE cellSpacing=0 cellPadding=4 width='100%' border='0'><TBODY><TR><TD>&nbsp;From:</TD></TR>"
                                     + "<TR><TD>&nbsp;" + msg.From.AsString + "</TD></TR>";
                                    l[1] = "<TR><TD>&nbsp;To:</TD></TR><TR><TD>&nbsp;" + msg.To + "</TD></TR>";
                                    l[2] = "<TR><TD>&nbsp;Cc:</TD></TR><TR><TD>&nbsp;" + msg.Cc + "</TD></TR><TR>";
                                    l[3] = "<TD>&nbsp;Subject:</TD></TR><TR><TD>&nbsp;" + msg.Subject + "</TD></TR><TR>";
                                    l[4] = "<TD>&nbsp;Message:</TD></TR><TR><TD>&nbsp;" + sContent + "</TD></TR></TBODY></TABLE></P>";

                                    l[5] = "<TR><TD>&nbsp;Attachments:</TD></TR><TR><TD>&nbsp;"
                                       + msg.Attachments.ToString() + "</TD></TR></TBODY></TABLE>";


                                    if (sSubject != null && sSubject != string.Empty)
                                    {
                                        // A longer subject keeps 100 characters starting at index
                                        // 1. For example, a 150-character subject becomes its
                                        // characters 2 through 101.
                                        if (sSubject.Length > 100)
                                             sSubject = sSubject.Substring(1 ,100);
                                            
                                    }

                                    // Every character Windows forbids in file names becomes '_',
                                    // so the subject can serve as a file name.
                                    foreach (char cInvalid in System.IO.Path.GetInvalidFileNameChars())
                                        sSubject = sSubject.Replace(cInvalid, '_');

                                    // The summary file is named after the subject, so two messages
                                    // with the same cleaned subject write the same path and the
                                    // later one replaces the earlier.
                                    System.IO.File.WriteAllLines(sPath + sSubject + ".html", l);

                                    // The raw HTML body goes to Mail_<MailID>.html, and it is this
                                    // path, not the summary file, that is stored in MAILFILEPATH.
                                    System.IO.File.WriteAllText(System.IO.Path.Combine(sPath, "Mail_"+i.ToString() +".html"), msg.BodyHtmlText);

                                    dr["MAILFILEPATH"] = System.IO.Path.Combine(sPath, "Mail_" + i.ToString() + ".html");
                                    dr["INBOX_POSITION"] = msg.IndexOnServer.ToString();

                                    oDsPop3Mails.Tables[0].Rows.Add(dr);

                                    // Attachments go to the system temp folder, not DataPath. The
                                    // mail position and counter in each name keep equal file names
                                    // from different attachments apart, and GetFileName strips any
                                    // folder part from att.Filename.
                                    string sAttFolder = System.IO.Path.GetTempPath();
                                    // Restarts per message, so ATT_ID and POSITION count from 1
                                    // within each mail, and MailID with ATT_ID identifies an
                                    // attachment.
                                    attCounter = 1;

                                    foreach (Attachment att in msg.Attachments)
                                    {
                                        DataRow drAtt = null;
                                        drAtt = oDsPop3Mails.Tables["Attachments"].NewRow();

                                        string sAttPath = System.IO.Path.Combine(sAttFolder, "Mail_" + i.ToString() + "_" + attCounter.ToString() + "_" + System.IO.Path.GetFileName(att.Filename));

                                        att.Save(sAttPath, true);

                                        drAtt["ATT_ID"] = attCounter;
                                        drAtt["MailID"] = i;
                                        drAtt["DisplayName"] = att.Name;
                                        drAtt["FileName"] = att.Filename;
                                        drAtt["PATHNAME"] = sAttPath;
                                        drAtt["POSITION"] = attCounter;
                                        drAtt["ATTACHMENTFILEPATH"] = sAttPath;

                                        oDsPop3Mails.Tables["Attachments"].Rows.Add(drAtt);
                                        attCounter++;
                                    }

                                }
                            }

                            // Marks all rows added in this run as unchanged; this is reached only
                            // when at least one header was read.
                            oDsPop3Mails.AcceptChanges();
                        }
                    }
                    else
                        throw new Exception("Login to the mail server " + m_Server + " failed.");
                }
                else
                    throw new Exception("Could not connect to the mail server " + m_Server + ".");

                ret = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            finally
            {
                // Runs on both success and failure, so a connected session is always closed before
                // returning.
                if (imap != null && imap.IsConnected)
                    imap.Disconnect();
            }
            return ret;
        }

        /// <summary>
        /// Builds a new DataSet with one table whose columns match those ImportMailUsingMailbee
        /// writes to Tables[0], and returns that table still attached to its DataSet; no
        /// "Attachments" table is created.
        /// </summary>
        private DataTable GetTableStruct()
        {
            DataSet ds = null;
            DataTable dt = null;
            try
            {
                ds = new DataSet();
                dt = ds.Tables.Add();

                dt.Columns.Add("MailID", typeof(int));
                dt.Columns.Add("BODY", typeof(string));
                dt.Columns.Add("CC", typeof(string));
                dt.Columns.Add("RECEIVEDTIME", typeof(string));
                dt.Columns.Add("SenderName", typeof(string));
                dt.Columns.Add("SentOn", typeof(string));
                dt.Columns.Add("Subject", typeof(string));
                dt.Columns.Add("TO", typeof(string));
                dt.Columns.Add("MAILFILEPATH", typeof(string));
                dt.Columns.Add("INBOX_POSITION", typeof(string));

                ds.AcceptChanges();
            }
            finally
            {

            }
            return dt;
        }

    }
}
