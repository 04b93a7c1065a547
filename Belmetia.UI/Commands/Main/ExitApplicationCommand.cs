/*
 * Ends the whole WPF application through Application.Current.Shutdown. It is always enabled, as it
 * keeps the base CanExecute result.
 */
using System.Windows;
using Belmetia.UI.ViewModels;

namespace Belmetia.UI.Commands.Main
{
    /// <summary>
    /// Shuts the application down.
    /// </summary>
    public class ExitApplicationCommand : BaseCommand<MainViewModel>
    {
        public ExitApplicationCommand(MainViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            Application.Current.Shutdown();
        }
    }
}
