/*
 * cDataTransferObjects carries a result back from a dialog to its caller.
 * frmSelectLinkReferDoc.ShowDialog lists the documents linked to a task (WBS_OBJECTS rows with
 * OBJECT_TYPE 0, joined to DOC_INFO). It lets one be picked in frmPickRows and writes its IDOC_ID
 * into the caller's transfer object.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>What the workflow dialogs hand back to their caller.</summary>
    public class cDataTransferObjects
    {
        /// <summary>
        /// -1 until a document is picked; a cancel leaves it unchanged.
        /// </summary>
        public int SelectedDocId { get; set; } = -1;
    }

    /// <summary>Choosing one of the documents of a task; the choice goes to the transfer object's SelectedDocId.</summary>
    public class frmSelectLinkReferDoc : Form
    {
        private Tools oTools;
        private readonly int iTaskId;
        private readonly cDataTransferObjects oTransfer;

        public frmSelectLinkReferDoc(ref Tools roTools, int iTaskId, ref cDataTransferObjects roTransfer)
        {
            oTools = roTools;
            this.iTaskId = iTaskId;
            // Keeps the caller's own instance, so the SelectedDocId written later is visible to
            // the caller.
            oTransfer = roTransfer;
        }

        public new DialogResult ShowDialog()
        {
            DataTable oDocs = new cWFData(oTools).Table("SELECT DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID=WO.OBJECT_ID " +
                "WHERE WO.TASK_ID=@t AND WO.OBJECT_TYPE=0 ORDER BY DI.DOC_NO", "t", iTaskId);
            DataTable oPicked = frmPickRows.Pick("Document", oDocs, false);
            if (oPicked == null || oPicked.Rows.Count == 0) return DialogResult.Cancel;
            oTransfer.SelectedDocId = Convert.ToInt32(oPicked.Rows[0]["IDOC_ID"]);
            return DialogResult.OK;
        }
    }
}
