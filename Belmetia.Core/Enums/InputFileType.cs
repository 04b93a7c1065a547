namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the input file types
    /// </summary>
    public enum InputFileType
    {
        CSV,
        XML
    }
}
