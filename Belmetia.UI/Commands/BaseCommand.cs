using System;
using System.Windows.Input;
using Belmetia.Core.Base;

namespace Belmetia.UI.Commands
{
    /// <summary>
    /// Base of the commands: each is built with the view model it acts on. WPF asks again whether
    /// a command can run whenever the command manager suggests it.
    /// </summary>
    public abstract class BaseCommand<TViewModel> : ICommand where TViewModel : BaseViewModel
    {
        protected BaseCommand(TViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        protected TViewModel ViewModel { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);
    }
}
