/*
 * Loads the file chosen in the load view. It is enabled only while the FileFullPath rule returns
 * no message, so an empty path or another extension keeps it disabled.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.LoadFile
{
    /// <summary>
    /// Loads the chosen file.
    /// </summary>
    public class LoadFileCommand : BaseCommand<LoadFileViewModel>
    {
        public LoadFileCommand(LoadFileViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.Model["FileFullPath"] == null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.LoadFile();
        }
    }
}
