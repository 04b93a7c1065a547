using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Countries of the "pays" table (code;nom).
    /// </summary>
    public static class Country
    {
        /// <summary>
        /// Country code to its name.
        /// </summary>
        public static readonly Dictionary<string, List<string>> IdToCountry = new Dictionary<string, List<string>>();

        static Country()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.pays))
            {
                IdToCountry[row[0]] = new List<string> { row[1] };
            }
        }
    }
}
