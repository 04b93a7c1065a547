/*
 * Lists ward statuses numbered 0 to 5, each with a French display label.
 */
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the ward an individuals
    /// </summary>
   public enum Ward
    {
       /// <summary>
       /// NoWard is 0, so it is the default value, and its empty label makes it show as blank text.
       /// </summary>
       [Description("")]
        NoWard = 0,
        [Description("Pupille de la nation")]
        WardOfTheNation = 1,
        [Description("Pupille de l'état")]
        WardOfTheState = 2,
        [Description("Pupille de la marine")]
        WardOfTheMarine = 3,
        [Description("Pupille de l'air")]
        WardOfTheAirForce = 4,
        [Description("Pupille du préfet")]
        WardOfTheGovernment = 5
    }
}
