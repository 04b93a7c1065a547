/*
 * Code-behind for a window that registers itself with App.CreateClosedDelegate. When given a
 * LoadFileViewModel, it uses the model as its data context and sets its own Close as the model's
 * CloseAction if none is set.
 */
using System.Windows;
using System.Windows.Controls;
using Belmetia.UI.ViewModels;
using Belmetia.Core.Base;

namespace Belmetia.UI.Views
{
    /// <summary>
    /// Interaction logic for LoadFileView.xaml
    /// </summary>
    public partial class LoadFileView : BaseView
    {
        public LoadFileView()
        {
            this.InitializeComponent();
            App.CreateClosedDelegate(this);
        }

        public LoadFileView(LoadFileViewModel dataContext)
            : this()
        {
            this.DataContext = dataContext;
            if (dataContext.CloseAction == null)
                dataContext.CloseAction = () => this.Close();
        }
    }
}
