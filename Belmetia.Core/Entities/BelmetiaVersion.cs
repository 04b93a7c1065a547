namespace Belmetia.Core.Entities
{
    /// <summary>
    /// The version line (@PEH) that the program adds to a file: program version, state and date.
    /// </summary>
    public class BelmetiaVersion
    {
        public string VersionNumber { get; set; }

        public string Status { get; set; }

        public string Date { get; set; }
    }
}
