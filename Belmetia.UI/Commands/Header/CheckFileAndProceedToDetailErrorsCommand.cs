using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Header
{
    /// <summary>
    /// Checks the detail lines of a file whose header is right and opens their errors.
    /// </summary>
    public class CheckFileAndProceedToDetailErrorsCommand : BaseCommand<FileHeaderViewModel>
    {
        public CheckFileAndProceedToDetailErrorsCommand(FileHeaderViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.IsReadOnlyMode && !ViewModel.Model.HasErrors;
        }

        public override void Execute(object parameter)
        {
            ViewModel.CheckFileAndProceedToDetailErrors();
        }
    }
}
