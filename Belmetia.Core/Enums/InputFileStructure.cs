namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the structure of a BELMETIA input file. BELMETIA comes first: it is the default
    /// structure a file has until its header or detail lines tell another one.
    /// </summary>
    public enum InputFileStructure
    {
        BELMETIA,
        BELMETIA_MAE,
        BELMETIA_V1,
        BELMETIA_MAE_V2
    }
}
