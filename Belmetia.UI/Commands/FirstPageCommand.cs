using Belmetia.Core.Base;

namespace Belmetia.UI.Commands
{
    /// <summary>
    /// Shows the first page of the list.
    /// </summary>
    public class FirstPageCommand : BaseCommand<BasePaginatedViewModel>
    {
        public FirstPageCommand(BasePaginatedViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.FirstPage();
        }
    }
}
