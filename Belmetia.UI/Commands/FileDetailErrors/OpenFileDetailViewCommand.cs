/*
 * One command opens a detail line from three paginated lists. Its three constructors take only the
 * error, duplicate and line-list view models, so the type tests in Execute cover each view model
 * it can hold. It is enabled only when WPF passes a row deriving from BasePaginatedModel.
 */
using Belmetia.Core.Base;
using Belmetia.UI.Models;
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.FileDetailErrors
{
    /// <summary>
    /// Opens the detail line of the row given as parameter, from the errors, the duplicates or the
    /// list of the lines.
    /// </summary>
    public class OpenFileDetailViewCommand : BaseCommand<BasePaginatedViewModel>
    {
        public OpenFileDetailViewCommand(FileDetailErrorsViewModel viewModel)
            : base(viewModel)
        {
        }

        public OpenFileDetailViewCommand(FileDuplicatesViewModel viewModel)
            : base(viewModel)
        {
        }

        public OpenFileDetailViewCommand(FileDetailListViewModel viewModel)
            : base(viewModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return parameter is BasePaginatedModel;
        }

        public override void Execute(object parameter)
        {
            BasePaginatedModel row = (BasePaginatedModel)parameter;
            // Error rows carry the line model itself, while duplicate and list rows give only the
            // LineNumber for their view model to look up.
            if (ViewModel is FileDetailErrorsViewModel errors)
            {
                errors.OpenFileDetail(((FileDetailErrorsModel)row).UnderlyingModel);
            }
            else if (ViewModel is FileDuplicatesViewModel duplicates)
            {
                duplicates.OpenFileDetail(row.LineNumber);
            }
            else
            {
                ((FileDetailListViewModel)ViewModel).OpenFileDetail(row.LineNumber);
            }
        }
    }
}
