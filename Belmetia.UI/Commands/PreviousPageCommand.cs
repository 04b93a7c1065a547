using Belmetia.Core.Base;

namespace Belmetia.UI.Commands
{
    /// <summary>
    /// Shows the previous page of the list.
    /// </summary>
    public class PreviousPageCommand : BaseCommand<BasePaginatedViewModel>
    {
        public PreviousPageCommand(BasePaginatedViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.PreviousPage();
        }
    }
}
