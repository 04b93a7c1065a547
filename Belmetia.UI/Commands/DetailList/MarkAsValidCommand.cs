using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.DetailList
{
    /// <summary>
    /// Marks the file as valid once no blocking error is left.
    /// </summary>
    public class MarkAsValidCommand : BaseCommand<MainViewModel>
    {
        public MarkAsValidCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return ViewModel.FileDetailErrorsViewModel != null && !ViewModel.FileDetailErrorsViewModel.HasBlockingErrors;
        }

        public override void Execute(object parameter)
        {
            ViewModel.MarkAsValid();
        }
    }
}
