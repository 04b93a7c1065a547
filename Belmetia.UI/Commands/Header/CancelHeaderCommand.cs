using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Header
{
    /// <summary>
    /// Restores the header as it was saved and leaves the edit mode.
    /// </summary>
    public class CancelHeaderCommand : BaseCommand<FileHeaderViewModel>
    {
        public CancelHeaderCommand(FileHeaderViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.IsEditMode;
        }

        public override void Execute(object parameter)
        {
            ViewModel.CancelHeader();
            ViewModel.IsEditMode = false;
        }
    }
}
