using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Districts of the "arrondissement_deptmt" table (id_arrondissement;id_departement).
    /// </summary>
    public static class TownCounty
    {
        /// <summary>
        /// District id to the id of its county.
        /// </summary>
        public static readonly Dictionary<string, string> townCountyToID = new Dictionary<string, string>();

        static TownCounty()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.arrondissement_deptmt))
            {
                townCountyToID[row[0]] = row[1];
            }
        }
    }
}
