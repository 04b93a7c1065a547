/*
 * Carries the @DEB fields as CSVParser reads them; UpdateHeader writes them back into both the
 * @DEB and the @FIN line.
 */
namespace Belmetia.Core.Entities
{
    /// <summary>
    /// The header line (@DEB) of a census file.
    /// </summary>
    public class BelmetiaHeader
    {
        public string FileName { get; set; }

        public string FileFullPath { get; set; }

        public short CensusYear { get; set; }

        public short CensusTrimester { get; set; }

        public string CensusTown { get; set; }

        public string ZipCode { get; set; }

        public string CensusCounty { get; set; }

        public short FileNumber { get; set; }

        public short VersionNumber { get; set; }

        public Person Manager { get; set; }

        public short ManagedCount { get; set; }

        /// <summary>
        /// FileFormat and FormatVersion are both empty in an old-format file; otherwise they hold a
        /// tag and one of its versions, e.g. "BELMETIA+" and "v1.0".
        /// </summary>
        public string FileFormat { get; set; }

        public string FormatVersion { get; set; }
    }
}
