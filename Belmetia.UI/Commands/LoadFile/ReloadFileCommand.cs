using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.LoadFile
{
    /// <summary>
    /// Clears the structure error and loads the file again, once it has been corrected.
    /// </summary>
    public class ReloadFileCommand : BaseCommand<LoadFileViewModel>
    {
        public ReloadFileCommand(LoadFileViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.Model["FileFullPath"] == null;
        }

        public override void Execute(object parameter)
        {
            ViewModel.Model.HasStructureError = false;
            ViewModel.LoadFile();
        }
    }
}
