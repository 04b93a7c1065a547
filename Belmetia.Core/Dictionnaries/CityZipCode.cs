using System;
using System.Collections.Generic;
using Belmetia.Core.Properties;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Links between towns and postal codes of the "commune_code_postal" table
    /// (id;id_commune;id_code_postal).
    /// </summary>
    public static class CityZipCode
    {
        /// <summary>
        /// (town id, postal code id) to the id of their link.
        /// </summary>
        public static readonly Dictionary<Tuple<string, string>, string> CityZipcodeToID = new Dictionary<Tuple<string, string>, string>();

        static CityZipCode()
        {
            foreach (string[] row in ReferenceTable.Rows(Resources.commune_code_postal))
            {
                CityZipcodeToID[new Tuple<string, string>(row[1], row[2])] = row[0];
            }
        }
    }
}
