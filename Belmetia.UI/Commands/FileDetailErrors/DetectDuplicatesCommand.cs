using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetailErrors
{
    /// <summary>
    /// Goes on to the duplicates once no blocking error is left.
    /// </summary>
    public class DetectDuplicatesCommand : BaseCommand<FileDetailErrorsViewModel>
    {
        public DetectDuplicatesCommand(FileDetailErrorsViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return !ViewModel.HasBlockingErrors;
        }

        public override void Execute(object parameter)
        {
            ViewModel.DetectDuplicates();
        }
    }
}
