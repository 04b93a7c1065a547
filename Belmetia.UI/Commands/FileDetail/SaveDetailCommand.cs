using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetail
{
    /// <summary>
    /// Writes the corrected line into the file.
    /// </summary>
    public class SaveDetailCommand : BaseCommand<FileDetailViewModel>
    {
        public SaveDetailCommand(FileDetailViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.SaveDetail();
        }
    }
}
