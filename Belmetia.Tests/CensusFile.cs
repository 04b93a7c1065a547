using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Belmetia.Core.Abstract;
using Belmetia.Core.Parsers;
using Belmetia.UI.Models;

namespace Belmetia.Tests
{
    /// <summary>
    /// Writes census files of the v1.0 format in a temporary folder for the tests.
    /// </summary>
    internal static class CensusFile
    {
        /// <summary>
        /// Fields 1 to 10 of the header and footer: year, trimester, town, postal code, county,
        /// file number, version, manager's name, phone and e-mail.
        /// </summary>
        internal const string HeaderFields = "2024;1;75056;75011;075;1;1;Jean DUPONT;0102030405;mairie@paris.fr";

        /// <summary>
        /// A detail line of 60 fields that breaks no rule: a man born 17 years ago in Paris 11e,
        /// living there. Each field can be replaced by its index in CSVParser.Parse.
        /// </summary>
        internal static string Detail(string lineIdentifier, params (int Index, string Value)[] changes)
        {
            string[] fields = new string[60];
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = string.Empty;
            }
            fields[0] = lineIdentifier;
            fields[1] = "0";
            fields[2] = "1";
            fields[3] = "MARTIN";
            fields[4] = "Paul";
            fields[5] = "1";
            fields[7] = DateTime.Today.AddYears(-17).ToString("ddMMyyyy");
            fields[8] = "75111";
            fields[10] = "075";
            fields[11] = "00000";
            fields[31] = "00000";
            fields[33] = "0";
            fields[34] = "1 RUE DE LA ROQUETTE";
            fields[37] = "75111";
            fields[38] = "75011";
            fields[39] = "00000";
            fields[49] = "0";
            fields[51] = "0";
            fields[56] = "9";
            foreach (var change in changes)
            {
                fields[change.Index] = change.Value;
            }
            return string.Join(";", fields);
        }

        /// <summary>
        /// Writes the header line (HeaderFields, the number of detail lines and the v1.0 tag,
        /// unless the fields after "@DEB;" are given), the detail lines, the same line as footer,
        /// then the extra lines (such as a @PEH line), in UTF-8 with its byte order mark. Returns
        /// the file's path.
        /// </summary>
        internal static string Write(IList<string> details, string header = null, params string[] extraLines)
        {
            header = header ?? HeaderFields + ";" + details.Count + ";BELMETIA+;v1.0";
            string path = Path.Combine(Path.GetTempPath(), "belmetia-" + Guid.NewGuid().ToString("N"), "recensement.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new[] { "@DEB;" + header }.Concat(details).Concat(new[] { "@FIN;" + header }).Concat(extraLines), new UTF8Encoding(true));
            return path;
        }

        /// <summary>
        /// Writes a file and loads it as LoadFileViewModel and MainViewModel do: the list of line
        /// identifiers is cleared, the file parsed and its data converted to the models.
        /// </summary>
        internal static FileDataModel Load(IList<string> details, string header = null)
        {
            FileDetailModel.lineIdList.Clear();
            Parser parser = new CSVParser(Write(details, header));
            parser.Parse();
            return parser.OutputData;
        }
    }
}
