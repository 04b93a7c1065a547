using Belmetia.Core.Base;

namespace Belmetia.UI.Commands
{
    /// <summary>
    /// Shows the next page of the list.
    /// </summary>
    public class NextPageCommand : BaseCommand<BasePaginatedViewModel>
    {
        public NextPageCommand(BasePaginatedViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.NextPage();
        }
    }
}
