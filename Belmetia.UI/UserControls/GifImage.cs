using System.Windows.Controls;

namespace Belmetia.UI.UserControls
{
    /// <summary>
    /// The waiting animation of WaitingView. Its art is not part of the sources, so the image is
    /// blank.
    /// </summary>
    public class GifImage : Image
    {
    }
}
