using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Header
{
    /// <summary>
    /// Writes the corrected header into the file and leaves the edit mode.
    /// </summary>
    public class SaveHeaderCommand : BaseCommand<FileHeaderViewModel>
    {
        public SaveHeaderCommand(FileHeaderViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.IsEditMode && !ViewModel.Model.HasErrors;
        }

        public override void Execute(object parameter)
        {
            if (ViewModel.SaveHeader())
            {
                ViewModel.IsEditMode = false;
            }
        }
    }
}
