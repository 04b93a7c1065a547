/*
 * Borderless window for any BaseViewModel: it uses the model as data context, lets the model close
 * it through CloseAction unless one is already set, and clears MinWidth.
 */
using System.Windows;
using System.Windows.Controls;
using Belmetia.Core.Base;

namespace Belmetia.UI.Views
{
    /// <summary>
    /// Interaction logic for WaitingView.xaml
    /// </summary>
    public partial class WaitingView : BaseView
    {
        public WaitingView(BaseViewModel dataContext)
        {
            this.InitializeComponent();
            this.DataContext = dataContext;
            if (dataContext.CloseAction == null)
                dataContext.CloseAction = () => this.Close();
            MinWidth = 0;
            WindowStyle = System.Windows.WindowStyle.None;
        }
    }
}
