using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Opens the list of the detail lines of the loaded file.
    /// </summary>
    public class OpenDetailListViewCommand : BaseCommand<MainViewModel>
    {
        public OpenDetailListViewCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.FileDetailErrorsViewModel != null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.OpenDetailListView();
        }
    }
}
