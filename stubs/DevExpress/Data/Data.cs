// Stands in for the vendor's control library (DevExpress.Data): the data-side enums, selection event and controller switch.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public static class CurrencyDataController
    {
        /// <summary>
        /// Only stored here; this stub detects no threading problems, so setting it changes
        /// nothing.
        /// </summary>
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}

