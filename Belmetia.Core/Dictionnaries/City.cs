using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Towns of the "commune" table (id;code_insee;nom;id_arrondissement;actif), keyed by INSEE code.
    /// </summary>
    public static class City
    {
        /// <summary>
        /// Every town, active or not: INSEE code to its name.
        /// </summary>
        public static readonly Dictionary<string, List<string>> INSEEToTown = new Dictionary<string, List<string>>();

        /// <summary>
        /// The active towns only: INSEE code to its name.
        /// </summary>
        public static readonly Dictionary<string, List<string>> INSEEActiveToTown = new Dictionary<string, List<string>>();

        /// <summary>
        /// INSEE code to the id of the town in the tables.
        /// </summary>
        public static readonly Dictionary<string, string> INSEEToCityCode = new Dictionary<string, string>();

        /// <summary>
        /// INSEE code to the id of the town's district.
        /// </summary>
        public static readonly Dictionary<string, string> INSEEToDistrictCode = new Dictionary<string, string>();

        static City()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.commune))
            {
                INSEEToTown[row[1]] = new List<string> { row[2] };
                if (row[4] == "1")
                {
                    INSEEActiveToTown[row[1]] = new List<string> { row[2] };
                }
                INSEEToCityCode[row[1]] = row[0];
                INSEEToDistrictCode[row[1]] = row[3];
            }
        }
    }
}
