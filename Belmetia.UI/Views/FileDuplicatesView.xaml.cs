/*
 * Shows the duplicates held by FileDuplicatesViewModel in a grid whose sorting is done by the view
 * model, and hooks the window into App.CreateClosedDelegate so that closing it shows the earlier
 * window again.
 */
using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Belmetia.UI.Views
{
    public partial class FileDuplicatesView : BaseView
    {
        public FileDuplicatesView()
        {
            InitializeComponent();
            App.CreateClosedDelegate(this);
        }

        public FileDuplicatesView(FileDuplicatesViewModel dataContext)
            : this()
        {
            this.DataContext = dataContext;

            DuplicatesGrid.Sorting += new DataGridSortingEventHandler(SortHandler);

            if (dataContext.CloseAction == null)
                dataContext.CloseAction = (() => this.Close());
        }

        private void SortHandler(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumn column = e.Column;
            e.Handled = true;

            // A column with no arrow is sorted on its SortMemberPath and marked Descending. A
            // marked column is reversed in place and its arrow flipped. Unlike the detail views,
            // no previous column is remembered.
            ListSortDirection direction = (column.SortDirection != ListSortDirection.Descending) ? ListSortDirection.Descending : ListSortDirection.Ascending;

            if (column.SortDirection != null)
            {
                ((FileDuplicatesViewModel)DataContext).ReverseOrder();
            }
            else
            {
                ((FileDuplicatesViewModel)DataContext).SortOn(column.SortMemberPath);
            }

            column.SortDirection = direction;
        }
    }
}
