using Belmetia.Core.Entities;

namespace Belmetia.Core.Abstract
{
    /// <summary>
    /// Base of the input file parsers: the structure of InputFile is validated, the file is read
    /// into OutputData, and the corrected data are written back into the same file.
    /// </summary>
    public abstract class Parser
    {
        public CSVInputFile InputFile { get; protected set; }

        public bool IsValid { get; protected set; }

        public BelmetiaData OutputData { get; protected set; }

        internal abstract void Validate();

        public abstract bool Parse();

        public abstract void UpdateHeader(BelmetiaHeader belmetiaHeader, BelmetiaData headerData);

        public abstract void UpdateFile(BelmetiaData belmetiaData);

        public abstract bool DeleteLine(string lineIdentifier);
    }
}
