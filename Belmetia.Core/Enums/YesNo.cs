/*
 * A yes/no choice with French labels; No is 0, the default.
 */
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
   public enum YesNo
    {
        [Description("Non")]
        No,
        [Description("Oui")]
        Yes
    }
}
