using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Header
{
    /// <summary>
    /// Drops the loaded file and closes the header.
    /// </summary>
    public class CancelImportCommand : BaseCommand<FileHeaderViewModel>
    {
        public CancelImportCommand(FileHeaderViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ((MainViewModel)ViewModel.ParentViewModel).CancelImport();
            ViewModel.CloseAction();
        }
    }
}
