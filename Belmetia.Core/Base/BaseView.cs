using System.Windows;

namespace Belmetia.Core.Base
{
    /// <summary>
    /// Root of every window of the program: all open centred on the screen with the same title
    /// and minimum width.
    /// </summary>
    public class BaseView : Window
    {
        public BaseView()
        {
            Title = "BELMETIA Helper";
            MinWidth = 800;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
