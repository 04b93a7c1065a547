using Belmetia.Core.Enums;

namespace Belmetia.Core.Entities
{
    /// <summary>
    /// The census file a parser reads and writes back, and the structure found in it.
    /// </summary>
    public class CSVInputFile
    {
        public CSVInputFile(string path)
        {
            Path = path;
        }

        public string Path { get; set; }

        public InputFileStructure Structure { get; set; }
    }
}
