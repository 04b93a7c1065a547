using System;
using System.ComponentModel;
using System.Linq;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the marital Status of an individual
    /// </summary>
    public enum MaritalStatus
    {
        /// <summary>
        /// Single
        /// </summary>
        [Description("Célibataire")]
        Single,
        /// <summary>
        /// Married
        /// </summary>
        [Description("Marié")]
        Married,
        /// <summary>
        /// Divorced
        /// </summary>
        [Description("Divorcé")]
        Divorced,
        /// <summary>
        /// Separated from Law
        /// </summary>
        [Description("Séparé(e) de droit")]
        SeparatedFromLaw,
        /// <summary>
        /// Concubinage
        /// </summary>
        [Description("Concubinage")]
        Concubinage,
        /// <summary>
        /// Widower
        /// </summary>
        [Description("Veuf (Veuve)")]
        Widower,
        /// <summary>
        /// Separation from agreement
        /// </summary>
        [Description("Séparé(e) de fait")]
        SeparationFromAgreement,
        /// <summary>
        /// Remarried
        /// </summary>
        [Description("Remariage")]
        Remarried,
        /// <summary>
        /// Pacs
        /// </summary>
        [Description("Pacte civil de solidatiré")]
        PACS,
        /// <summary>
        /// other
        /// </summary>
        [Description("Autre situation")]
        Other
    }
}
