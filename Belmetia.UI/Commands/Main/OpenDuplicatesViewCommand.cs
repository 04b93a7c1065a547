using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Looks for the duplicates of the loaded file and opens them.
    /// </summary>
    public class OpenDuplicatesViewCommand : BaseCommand<MainViewModel>
    {
        public OpenDuplicatesViewCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.FileDetailErrorsViewModel != null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.ProceedToDuplicateDetection();
        }
    }
}
