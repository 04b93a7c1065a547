using System.Collections.Generic;

namespace Belmetia.Core.Entities
{
    /// <summary>
    /// A whole census file: its header, its detail lines and the version line (@PEH) of the program.
    /// </summary>
    public class BelmetiaData
    {
        public BelmetiaHeader Header { get; set; }

        public List<BelmetiaDetail> DetailList { get; set; }

        public BelmetiaVersion Version { get; set; }

        public bool MaeType { get; set; }

        public bool MaeType2 { get; set; }
    }
}
