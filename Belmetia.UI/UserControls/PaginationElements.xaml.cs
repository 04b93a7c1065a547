/*
 * Code-behind for a WPF user control whose constructor just loads its XAML-defined layout.
 */
namespace Belmetia.UI.UserControls
{
    using System.Windows.Controls;

    public partial class PaginationElements : UserControl
    {
        public PaginationElements()
        {
            this.InitializeComponent();
        }
    }
}
