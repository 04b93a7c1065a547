using Belmetia.Core.Base;

namespace Belmetia.UI.Models
{
    /// <summary>
    /// Model of the main window: the loaded file is held by MainViewModel, so there is nothing to
    /// check here.
    /// </summary>
    public class MainModel : BaseModel
    {
        public override string this[string columnName]
        {
            get { return null; }
        }
    }
}
