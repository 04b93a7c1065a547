/*
 * Opens the previous line of the list in the line detail view. CanExecute asks IsFirst, so WPF
 * disables the command on the first line and asks again each time the command manager requeries.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Opens the previous line of the list.
    /// </summary>
    public class PreviousDetailCommand : BaseCommand<FileDetailViewModel>
    {
        public PreviousDetailCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return !ViewModel.IsFirst();
        }

        public override void Execute(object parameter)
        {
            ViewModel.PreviousDetail();
        }
    }
}
