/*
 * Switches the header view into edit mode, only from read-only mode. SaveHeaderCommand or
 * CancelHeaderCommand then leave it, and Cancel restores the saved header.
 */
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Header
{
    /// <summary>
    /// Lets the user correct the header.
    /// </summary>
    public class CorrectHeaderCommand : BaseCommand<FileHeaderViewModel>
    {
        public CorrectHeaderCommand(FileHeaderViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.IsReadOnlyMode;
        }

        public override void Execute(object parameter)
        {
            ViewModel.IsEditMode = true;
        }
    }
}
