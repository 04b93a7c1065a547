/*
 * Runs CSVParser on files that CensusFile writes to their own temporary folders. Parse must read a
 * v1.0 file into OutputData, reject a detail line of the wrong width, and read the @PEH status.
 * UpdateHeader and UpdateFile must then write the data back into the same file.
 */
using System;
using System.IO;
using System.Linq;
using Belmetia.Core.Abstract;
using Belmetia.Core.Entities;
using Belmetia.Core.Exceptions;
using Belmetia.Core.Parsers;
using Xunit;

namespace Belmetia.Tests
{
    public class CSVParserTests
    {
        [Fact]
        public void ParseReadsTheHeaderAndTheDetailLinesOfAVersion1File()
        {
            // The second line puts "DURAND" in field 3, the last name, so the two rows can be told
            // apart in order. The header's count of 2 comes from CensusFile.Write.
            string path = CensusFile.Write(new[] { CensusFile.Detail("00000001"), CensusFile.Detail("00000002", (3, "DURAND")) });
            Parser parser = new CSVParser(path);

            Assert.True(parser.Parse());

            BelmetiaHeader header = parser.OutputData.Header;
            Assert.Equal(2024, header.CensusYear);
            Assert.Equal("75056", header.CensusTown);
            Assert.Equal("075", header.CensusCounty);
            Assert.Equal(2, header.ManagedCount);
            Assert.Equal("Jean DUPONT", header.Manager.Name);
            Assert.Equal("v1.0", header.FormatVersion);
            Assert.Equal(new[] { "MARTIN", "DURAND" }, parser.OutputData.DetailList.Select(detail => detail.Managed.LastName));
            // Field 38 of the default detail, the postal code "75011", goes into HomeAddress.City.
            // Field 37 holds "75111", the town's INSEE code.
            Assert.Equal("75011", parser.OutputData.DetailList[0].Managed.HomeAddress.City);
            // This file has no @PEH line, and its version status reads as "Nouveau".
            Assert.Equal("Nouveau", parser.OutputData.Version.Status);
        }

        [Fact]
        public void ParseRefusesADetailLineWithTheWrongNumberOfFields()
        {
            // The second detail line has 4 fields instead of 60.
            string path = CensusFile.Write(new[] { CensusFile.Detail("00000001"), "00000002;0;1;MARTIN" });

            var exception = Assert.Throws<ParserValidationException>(() => new CSVParser(path).Parse());

            Assert.Contains("le détail du fichier ne contient pas le bon nombre de colonnes", exception.Message);
            Assert.EndsWith("Lignes : 3", exception.Message);
        }

        [Fact]
        public void ParseReadsTheStatusOfTheVersionLine()
        {
            // The @PEH fields are the program version, a status code and a date. The code 2VA
            // reads back as "Valide".
            string path = CensusFile.Write(new[] { CensusFile.Detail("00000001") }, null, "@PEH;1.0.0;2VA;01/02/2025");
            Parser parser = new CSVParser(path);

            parser.Parse();

            Assert.Equal("Valide", parser.OutputData.Version.Status);
            Assert.Equal("01/02/2025", parser.OutputData.Version.Date);
        }

        [Fact]
        public void UpdateHeaderRewritesHeaderAndFooterAndAddsTheVersionLine()
        {
            string path = CensusFile.Write(new[] { CensusFile.Detail("00000001") });
            Parser parser = new CSVParser(path);
            parser.Parse();
            BelmetiaHeader header = parser.OutputData.Header;
            header.CensusYear = 2025;
            header.Manager.Name = "Anne LEROY";

            parser.UpdateHeader(header, parser.OutputData);

            string[] lines = File.ReadAllLines(path);
            // The lines are @DEB, the one detail, @FIN, and the @PEH line that UpdateHeader added
            // to a file that had none.
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("@DEB;2025;1;75056;75011;075;1;1;Anne LEROY;", lines[0]);
            // Substring(4) drops the "@DEB" tag, so the footer must repeat every rewritten header
            // field.
            Assert.Equal("@FIN" + lines[0].Substring(4), lines[2]);
            Assert.Equal("@PEH;" + parser.OutputData.Version.VersionNumber + ";1EC;" + DateTime.Now.ToString("dd/MM/yyyy"), lines[3]);
        }

        [Fact]
        public void UpdateFileWritesTheDetailLinesBackAndMarksAValidFile()
        {
            string path = CensusFile.Write(new[] { CensusFile.Detail("00000001"), CensusFile.Detail("00000002") });
            Parser parser = new CSVParser(path);
            parser.Parse();
            BelmetiaData data = parser.OutputData;
            data.DetailList[1].Managed.LastName = "DURAND";
            data.Version.Status = "Valide";

            parser.UpdateFile(data);

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(5, lines.Length);
            // The expected line differs from the default only in field 3, so every other field
            // must be written back unchanged.
            Assert.Equal(CensusFile.Detail("00000002", (3, "DURAND")), lines[2]);
            // Status "Valide" is saved as code 2VA, the code that Parse reads as "Valide" above.
            Assert.Equal("@PEH;" + data.Version.VersionNumber + ";2VA;" + DateTime.Now.ToString("dd/MM/yyyy"), lines[4]);
        }
    }
}
