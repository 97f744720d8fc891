// Stand-in for Telerik UI for WPF, written for this project: the grid is the WPF DataGrid, raising AddingNewDataItem
// from DataGrid's AddingNewItem; a handler that sets Cancel stops the new row.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data grid (columns as in the WPF DataGrid).
    /// </summary>
    public class RadGridView : DataGrid
    {
        private bool cancelNewItem;

        /// <summary>
        /// Raised when the user starts a new row; set Cancel to stop it.
        /// </summary>
        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        /// <summary>
        /// Raises AddingNewDataItem and remembers whether a handler cancelled the row.
        /// </summary>
        protected override void OnAddingNewItem(AddingNewItemEventArgs e)
        {
            base.OnAddingNewItem(e);
            var args = new GridViewAddingNewEventArgs();
            AddingNewDataItem?.Invoke(this, args);
            cancelNewItem = args.Cancel;
        }

        /// <summary>
        /// Cancels the edit that follows a cancelled new row, which makes the DataGrid drop the new item.
        /// </summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            if (cancelNewItem)
            {
                cancelNewItem = false;
                e.Cancel = true;
            }
            base.OnBeginningEdit(e);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Event data of RadGridView.AddingNewDataItem.
    /// </summary>
    public class GridViewAddingNewEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// True stops the new row.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
