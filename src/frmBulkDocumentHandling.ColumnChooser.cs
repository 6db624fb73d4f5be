/*
 * Opens the column chooser for the grid the form uses: the menu click calls ShowColCustomization,
 * which picks the task-related grid view when the form came from a task, else the documents view.
 */
using System;
using System.Windows.Forms;

using WSecurity;
using Nucleus_GateWay;
using WBizLogics;
using FileManager;
using Utilities;
using WMsg;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        private void chooseColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowColCustomization();
        }

        private void ShowColCustomization()
        {
            // Any exception from opening the chooser is swallowed, so the user sees no message.
            try
            {
                // Only FromTask selects the task view; every other mode uses gvDocuments.
                if (this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.FromTask) 
                {                    
                    gvTaskrelDocuments.ColumnsCustomization();
                }
                else
                {                    
                    gvDocuments.ColumnsCustomization();
                }
            }
            catch { }
        }
    }
}
