/*
 * Lists exemptions with French display labels; Invalid and Medical take the implicit values 0 and
 * 1, and NoObject is fixed at 9.
 */
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the Exemption
    /// </summary>
    public enum Exemption
    {
        [Description("Sur présentation de la carte d'invalidité")]
        Invalid,
        [Description("Sur présentation d'un certificat medical")]
        Medical,
        [Description("Sans Objet")]
        NoObject = 9
    }
}
