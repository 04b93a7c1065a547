using Belmetia.Core.Base;

namespace Belmetia.UI.Commands
{
    /// <summary>
    /// Shows the last page of the list.
    /// </summary>
    public class LastPageCommand : BaseCommand<BasePaginatedViewModel>
    {
        public LastPageCommand(BasePaginatedViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.LastPage();
        }
    }
}
