using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Postal codes of the "code_postal" table (id;code_postal;libelle_acheminement) and the towns
    /// that "commune_code_postal" links to them. One postal code may have several ids.
    /// </summary>
    public static class ZipCodes
    {
        /// <summary>
        /// Postal code to the names of its towns.
        /// </summary>
        public static readonly Dictionary<string, List<string>> ZipCodeToTown = new Dictionary<string, List<string>>();

        /// <summary>
        /// Id of a postal code in the tables to the postal code.
        /// </summary>
        public static readonly Dictionary<string, string> IDToZipCode = new Dictionary<string, string>();

        /// <summary>
        /// Postal code to its delivery labels.
        /// </summary>
        public static readonly Dictionary<string, List<string>> zipCodeToTech = new Dictionary<string, List<string>>();

        static ZipCodes()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.code_postal))
            {
                IDToZipCode[row[0]] = row[1];
                AddTo(zipCodeToTech, row[1], row[2]);
            }

            Dictionary<string, string> townNames = new Dictionary<string, string>();
            foreach (string[] row in ReferenceTable.Rows(Resources.commune))
            {
                townNames[row[0]] = row[2];
            }
            foreach (string[] row in ReferenceTable.Rows(Resources.commune_code_postal))
            {
                AddTo(ZipCodeToTown, IDToZipCode[row[2]], townNames[row[1]]);
            }
        }

        private static void AddTo(Dictionary<string, List<string>> dictionary, string key, string name)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary[key] = new List<string>();
            }
            if (!dictionary[key].Contains(name))
            {
                dictionary[key].Add(name);
            }
        }
    }
}
