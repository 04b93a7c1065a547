using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;

namespace Belmetia.UI
{
    /// <summary>
    /// The home window: it offers the commands of MainViewModel and shows the loaded file.
    /// </summary>
    public partial class MainWindow : BaseView
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
            // This window is the home page, so its header has no link back to it.
            uxHeader.DisplayHomeCommand = false;
        }
    }
}
