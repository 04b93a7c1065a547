/*
 * Shows an error list in a grid whose sorting is taken over from the DataGrid: each header click
 * either makes FileDetailErrorsViewModel sort on the column's SortMemberPath or reverse its
 * current order, and the column's arrow is kept in step. Closing the window shows again the latest
 * window of the application's own namespace through App.CreateClosedDelegate. A view model without
 * a CloseAction gets one that closes this window.
 */
using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Belmetia.UI.Views
{
    public partial class FileDetailErrorsView : BaseView
    {
        public FileDetailErrorsView()
        {
            InitializeComponent();
            App.CreateClosedDelegate(this);
        }

        public FileDetailErrorsView(FileDetailErrorsViewModel dataContext)
            : this()
        {
            this.DataContext = dataContext;
            PreviousDirection = null;
            PreviousHeader = null;

            ErrorGrid.Sorting += new DataGridSortingEventHandler(SortHandler);

            if (dataContext.CloseAction == null)
                dataContext.CloseAction = (() => this.Close());
        }

        #region Sorting

        private ListSortDirection? PreviousDirection;
        private string PreviousHeader;

        private void SortHandler(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumn column = e.Column;
            e.Handled = true;

            // If the column's arrow was reset to null but this is the column sorted last, the
            // saved direction is put back, so the click reverses the existing order instead of
            // sorting afresh.
            if (column.SortDirection == null && PreviousDirection != null && PreviousHeader == (string)column.Header)
            {
                column.SortDirection = PreviousDirection;
            }

            ListSortDirection direction = (column.SortDirection != ListSortDirection.Descending) ? ListSortDirection.Descending : ListSortDirection.Ascending;
            // Save previous sorted column and its direction
            PreviousDirection = direction;
            PreviousHeader = (string)column.Header;

            if (column.SortDirection != null)
            {
                ((FileDetailErrorsViewModel)DataContext).ReverseOrder();
            }
            else
            {
                ((FileDetailErrorsViewModel)DataContext).SortOn(column.SortMemberPath);
            }

            column.SortDirection = direction;
        }

        #endregion
    }
}
