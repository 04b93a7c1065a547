/*
 * Opens the header view of the loaded file through MainViewModel. It is enabled only once
 * ReadOnlyModel is set, so a fresh MainViewModel with no file leaves it disabled.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Opens the header of the loaded file.
    /// </summary>
    public class OpenHeaderViewCommand : BaseCommand<MainViewModel>
    {
        public OpenHeaderViewCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.ReadOnlyModel != null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.OpenHeaderView();
        }
    }
}
