using System;
using System.Collections.Generic;
using System.Linq;

namespace Belmetia.Core.Dictionnaries
{
    /// <summary>
    /// Reads a reference table embedded in Properties/Resources: a header line, then one row a
    /// line with its fields separated by ';'.
    /// </summary>
    internal static class ReferenceTable
    {
        internal static IEnumerable<string[]> Rows(string table)
        {
            return table.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(line => line.Split(';'));
        }
    }
}
