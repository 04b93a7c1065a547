/*
 * Opens the next line of the list in the line detail view. CanExecute asks IsLast, so WPF disables
 * the command on the last line and asks again each time the command manager requeries.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Opens the next line of the list.
    /// </summary>
    public class NextDetailCommand : BaseCommand<FileDetailViewModel>
    {
        public NextDetailCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return !ViewModel.IsLast();
        }

        public override void Execute(object parameter)
        {
            ViewModel.NextDetail();
        }
    }
}
