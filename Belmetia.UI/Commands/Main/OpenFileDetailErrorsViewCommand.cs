using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Opens the errors of the detail lines of the loaded file.
    /// </summary>
    public class OpenFileDetailErrorsViewCommand : BaseCommand<MainViewModel>
    {
        public OpenFileDetailErrorsViewCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.FileDetailErrorsViewModel != null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.OpenFileDetailErrorsView();
        }
    }
}
