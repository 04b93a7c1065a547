/*
 * Calls FileDetailViewModel.DeleteDetail on the line shown. It is always enabled, as it keeps the
 * base CanExecute result of true.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Deletes the line from the file.
    /// </summary>
    public class DeleteDetailCommand : BaseCommand<FileDetailViewModel>
    {
        public DeleteDetailCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.DeleteDetail();
        }
    }
}
