using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Opens the window where a file is chosen and loaded.
    /// </summary>
    public class OpenFileViewCommand : BaseCommand<MainViewModel>
    {
        public OpenFileViewCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.OpenFileView();
        }
    }
}
