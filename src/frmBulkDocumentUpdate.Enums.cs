/*
 * Declares two enums nested in the form: one public drag direction, and one private kind with
 * Document and PartOfDoc values.
 */
#region USING DIRECTIVES

using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;

#endregion

namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        #region Enum

        public enum MouseDragDirection
        {
            UpWard,
            DownWard
        }

        /// <summary>
        /// Private, so only code inside this partial form class can use it.
        /// </summary>
        private enum enumDocType { Document, PartOfDoc }

        #endregion
    }
}
