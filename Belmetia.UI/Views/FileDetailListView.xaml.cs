/*
 * Lists file details in a grid that the user can sort and narrow with checkboxes. Each checkbox
 * handler passes its state to a matching set or unset method on FileDetailListViewModel, and
 * Filtering asks the view model to apply its filter. Header clicks are sorted by the view model,
 * with the last sorted column and direction remembered. The constructor sets the starting state:
 * the four census boxes ticked and the convention and exemption options unset. Closing the window
 * shows again the latest window of the application's own namespace.
 */
using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Belmetia.UI.Views
{
    public partial class FileDetailListView : BaseView
    {
        public FileDetailListView()
        {
            InitializeComponent();
            App.CreateClosedDelegate(this);
        }

        public FileDetailListView(FileDetailListViewModel dataContext)
            : this()
        {
            // DataContext is set first because every handler below casts it to
            // FileDetailListViewModel to reach the filter methods.
            this.DataContext = dataContext;
            PreviousDirection = null;
            PreviousHeader = null;

            DetailGrid.Sorting += new DataGridSortingEventHandler(SortHandler);

            NonRecorded.IsChecked = true;
            InTime.IsChecked = true;
            Omitted.IsChecked = true;
            Regularized.IsChecked = true;
            dataContext.SetNoConvention();
            dataContext.SetNoExemption();

            // A close action the caller already set is kept; only a missing one is replaced with
            // closing this window.
            if (dataContext.CloseAction == null)
                dataContext.CloseAction = (() => this.Close());
        }

        #region Sorting

        private ListSortDirection? PreviousDirection;
        private string PreviousHeader;

        private void SortHandler(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumn column = e.Column;
            // Marking the event handled stops the DataGrid from sorting its items itself, so the
            // order comes only from the view model.
            e.Handled = true;

            // Worked case: a fresh column has no arrow, so direction becomes Descending and SortOn
            // runs. Clicking it again finds Descending, so direction becomes Ascending and
            // ReverseOrder runs. If the arrow was reset to null on the column sorted last, the
            // saved direction is restored so the click reverses rather than re-sorts.
            if (PreviousDirection != null && column.SortDirection == null && PreviousHeader == (string)column.Header)
            {
                column.SortDirection = PreviousDirection;
            }

            ListSortDirection direction = (column.SortDirection != ListSortDirection.Descending) ? ListSortDirection.Descending : ListSortDirection.Ascending;
            // Save previous sorted column and its direction
            PreviousDirection = direction;
            // The header is compared as a string, so the remembered column is recognised by its
            // header text rather than by the column object.
            PreviousHeader = (string)column.Header;

            if (column.SortDirection != null)
            {
                ((FileDetailListViewModel)DataContext).ReverseOrder();
            }
            else
            {
                ((FileDetailListViewModel)DataContext).SortOn(column.SortMemberPath);
            }

            column.SortDirection = direction;
        }

        #endregion

        /// <summary>
        /// Méthodes appelées lors d'une sélection ou un déselection de la "checkbox" des exemptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Exemption_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetExemption();
        }

        private void Exemption_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetNoExemption();
        }

        /// <summary>
        /// Méthodes appelées lors d'une sélection ou un déselection de la "checkbox" des conventions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Convention_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetConvention();
        }

        private void Convention_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetNoConvention();
        }

        /// <summary>
        /// Méthode appelées lors d'une sélection ou un déselection de la "checkbox" des modalités de recensement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void CensusModalityInTime_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetCensusMode();
        }

        private void CensusModalityInTime_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).UnsetCensusMode();
        }

        private void CensusModalityRegularized_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetCensusModeRegularized();
        }

        private void CensusModalityRegularized_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).UnsetCensusModeRegularized();
        }

        private void CensusModalityOmitted_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetCensusModeOmitted();
        }

        private void CensusModalityOmitted_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).UnsetCensusModeOmitted();
        }

        private void CensusModalityNonRecorded_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).SetCensusModeNonRecorded();
        }

        private void CensusModalityNonRecorded_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).UnsetCensusModeNonRecorded();
        }

        /// <summary>
        /// Applies the filter on the view model; it is the one handler here that calls Filter.
        /// </summary>
        private void Filtering(object sender, System.Windows.RoutedEventArgs e)
        {
            ((FileDetailListViewModel)DataContext).Filter();
        }
    }
}
