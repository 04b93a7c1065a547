/*
 * Lists the census modalities, numbered 1 to 4 with French display labels, so a default value of 0
 * matches no member.
 */
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the census modality
    /// </summary>
    public enum CensusModality
    {
        [Description("Liste de recensement")]
        CensusList = 1,
        [Description("Liste de régularisation")]
        RegularizationList = 2,
        [Description("Liste des non-recensés")]
        NonRecordedList = 3,
        [Description("Omis administratifs")]
        OmittedList = 4
    }
}
