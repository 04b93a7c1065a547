/*
 * Lists the census organisms, numbered 0 to 3 with French display labels; CityHall is 0, so it is
 * the default value.
 */
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the census organism
    /// </summary>
    public enum CensusOrganism
    {
        [Description("Mairie")]
        CityHall =0,
        [Description("Ambassade")]
        Embassy = 1,
        [Description("Consulat général")]
        ConsulateGeneral = 2,
        [Description("Consulat")]
        Consulate = 3
    }
}
