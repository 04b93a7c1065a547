using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetailErrors
{
    /// <summary>
    /// Deletes the line of the row from the file.
    /// </summary>
    public class DeleteDuplicateCommand : BaseCommand<FileDuplicatesViewModel>
    {
        public DeleteDuplicateCommand(FileDuplicatesViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.DeleteDuplicate(((BasePaginatedModel)parameter).ID);
        }
    }
}
