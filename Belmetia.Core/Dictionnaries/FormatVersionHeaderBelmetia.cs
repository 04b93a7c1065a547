using System.Collections.Generic;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// The format tags a file header may carry, with the versions known for each. The files of
    /// the old format carry none: their format and version are empty.
    /// </summary>
    public static class FormatVersionHeaderBelmetia
    {
        public static readonly Dictionary<string, List<string>> FormatVersionHeaderBelmetiaDico = new Dictionary<string, List<string>>
        {
            { "BELMETIA+", new List<string> { "v1.0", "V1.0", "v2.0", "V2.0" } },
            { "", new List<string> { "" } }
        };
    }
}
