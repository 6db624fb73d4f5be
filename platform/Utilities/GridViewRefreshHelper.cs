/*
 * Remembers a DevExpress grid's focused row and selected rows by the string value of a key column,
 * and restores them once the rows have been reloaded. Call SaveViewInfo before the reload and
 * LoadViewInfo after it; the keys held between the two calls are the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using Shared;

namespace Utilities
{
    /// <summary>Keeps a grid's focused and selected rows (by key) across a reload of its data.</summary>
    public class GridViewRefreshHelper
    {
        private GridView oView;
        private Tools oTools;
        private string sKeyField;
        private string sFocusedKey;
        private List<string> lstSelectedKeys = new List<string>();

        public GridViewRefreshHelper(GridView roView, Tools roTools, string vsKeyField)
        {
            oView = roView;
            oTools = roTools;
            sKeyField = vsKeyField;
        }

        private string KeyOf(int iHandle)
        {
            DataRow oDr = iHandle >= 0 ? oView.GetDataRow(iHandle) : null;
            // Negative handles and rows without the key column give null, which is never saved and
            // never matches a saved key.
            return oDr != null && oDr.Table.Columns.Contains(sKeyField) ? Convert.ToString(oDr[sKeyField]) : null;
        }

        public void SaveViewInfo()
        {
            sFocusedKey = KeyOf(oView.FocusedRowHandle);
            lstSelectedKeys.Clear();
            foreach (int iHandle in oView.GetSelectedRows())
            {
                string sKey = KeyOf(iHandle);
                if (sKey != null) lstSelectedKeys.Add(sKey);
            }
        }

        /// <summary>
        /// Works only on rows that exist after the reload, so saved keys with no matching row are
        /// dropped; when several rows share the focused key, the last one gets the focus, and a
        /// null focused key leaves the focus where the reload put it.
        /// </summary>
        public void LoadViewInfo()
        {
            oView.ClearSelection();
            // focus first: moving the focus of a multi-select view selects only the focused row
            for (int iHandle = 0; iHandle < oView.RowCount; iHandle++)
                if (sFocusedKey != null && KeyOf(iHandle) == sFocusedKey) oView.FocusedRowHandle = iHandle;
            for (int iHandle = 0; iHandle < oView.RowCount; iHandle++)
            {
                string sKey = KeyOf(iHandle);
                if (sKey == null) continue;
                // The saved keys are searched linearly for every row, so the cost is rows times
                // saved keys.
                if (lstSelectedKeys.Contains(sKey)) oView.SelectRow(iHandle);
            }
        }
    }
}
