using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the sex of an individual
    /// </summary>
   public enum Sex
    {
        /// <summary>
        /// Male
        /// </summary>
       [Description("Masculin")]
        Male = 1,
        /// <summary>
        /// Female
        /// </summary>
       [Description("Féminin")]
        Female = 2
    }
}
