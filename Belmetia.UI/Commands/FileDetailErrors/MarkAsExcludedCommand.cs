using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetailErrors
{
    /// <summary>
    /// Takes the row out of its group of duplicates.
    /// </summary>
    public class MarkAsExcludedCommand : BaseCommand<FileDuplicatesViewModel>
    {
        public MarkAsExcludedCommand(FileDuplicatesViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.MarkAsExcluded(((BasePaginatedModel)parameter).ID);
        }
    }
}
