using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Restores the line as it was saved and goes back to the list.
    /// </summary>
    public class CancelDetailAndReturnCommand : BaseCommand<FileDetailViewModel>
    {
        public CancelDetailAndReturnCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.CancelDetailAndReturn();
        }
    }
}
