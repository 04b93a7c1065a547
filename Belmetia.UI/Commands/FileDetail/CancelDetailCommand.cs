using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Restores the line as it was saved.
    /// </summary>
    public class CancelDetailCommand : BaseCommand<FileDetailViewModel>
    {
        public CancelDetailCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.CancelDetail();
        }
    }
}
