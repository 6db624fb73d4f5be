/*
 * Turns a list of documents into one consolidated mail on the queue. SendConsolidatedMail looks up
 * each input row's document and marks the row, then queues a single MAIL_QUEUE row whose body
 * lists every document found, all within one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Mails about documents go to the mail queue (MAIL_QUEUE), one per kind and document, with the document's data.
    public class cMail : GwBase
    {
        public cMail(ref Tools oApp) : base(oApp, "cMail") { }

        /// <summary>
        /// Errors come back as a one-element array; on success rasErr is left as the caller passed
        /// it.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaSendConsolidatedMail(Enumerators.Mail.ExternalMailList eMail, ref DataSet roDs, ref string[] rasErr)
        {
            string sErr = string.Empty;
            NucleusEnumerators.ReturnCode_Nucleus e = Schema("GetSchemaSendConsolidatedMail", ref roDs, ref sErr);
            if (sErr.Length > 0) rasErr = new[] { sErr };
            return e;
        }

        public NucleusEnumerators.ReturnCode_Nucleus SendConsolidatedMail(Enumerators.Mail.ExternalMailList eMail, ref DataSet roDs, ref string[] rasErr)
        {
            try
            {
                // A ref parameter cannot be used inside the lambda, so the DataSet is read through
                // a local.
                DataSet oDs = roDs;
                List<string> lDocs = new List<string>();
                oData.InTransaction(() =>
                {
                    foreach (DataRow oDr in Main(oDs).Rows)
                    {
                        DataTable oDt = oData.Table("SELECT DOC_NO, SHEET_NO, REV_NO_VALUE, DOC_DESCRIPTION FROM DOC_INFO WHERE IDOC_ID = @p0", GwData.Int(oDr, "IDOC_ID"));
                        // An unknown document marks its row -1 and is left out of the mail, while
                        // the rest still go.
                        if (oDt.Rows.Count == 0) { Status(oDr, -1, "Document " + GwData.Text(oDr, "IDOC_ID") + " does not exist."); continue; }
                        DataRow oDoc = oDt.Rows[0];
                        // Each document becomes one body line, e.g. "D-100 / 2 / B  Pump layout"
                        // for DOC_NO D-100, sheet 2, revision B.
                        lDocs.Add(oDoc["DOC_NO"] + " / " + oDoc["SHEET_NO"] + " / " + oDoc["REV_NO_VALUE"] + "  " + oDoc["DOC_DESCRIPTION"]);
                        Status(oDr, 1, string.Empty);
                    }
                    // When no document is found nothing is queued, yet the method still returns
                    // Success.
                    if (lDocs.Count == 0) return;
                    // The subject counts the lines, e.g. "X: 3 document(s)" for mail kind X; the
                    // queued row starts at STATUS 0 and names the logged-in user.
                    oData.Exec("INSERT INTO MAIL_QUEUE (MAIL_TYPE, SUBJECT, BODY, CREATED_BY, CREATED_ON, STATUS) VALUES (@p0, @p1, @p2, @p3, now(), 0)",
                        eMail.ToString(), eMail.ToString() + ": " + lDocs.Count + " document(s)", string.Join(Environment.NewLine, lDocs), oTools.LoginName);
                });
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "SendConsolidatedMail", ref rasErr); }
        }
    }
}
