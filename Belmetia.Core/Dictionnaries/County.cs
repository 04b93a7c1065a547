using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Counties of the "departement" table (id;code;nom), keyed by their 3-character code.
    /// </summary>
    public static class County
    {
        /// <summary>
        /// County code to its name.
        /// </summary>
        public static readonly Dictionary<string, List<string>> IdToCounty = new Dictionary<string, List<string>>();

        /// <summary>
        /// County code to the id of the county in the tables.
        /// </summary>
        public static readonly Dictionary<string, string> countyINSEEtoID = new Dictionary<string, string>();

        static County()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.departement))
            {
                IdToCounty[row[1]] = new List<string> { row[2] };
                countyINSEEtoID[row[1]] = row[0];
            }
        }
    }
}
