using Belmetia.Core.Base;

namespace Belmetia.UI.Models
{
    /// <summary>
    /// A row of the duplicates list: a detail line and the lines it may duplicate.
    /// </summary>
    public class FileDuplicateModel : BasePaginatedModel
    {
        public override string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// Last name, first name and birth date of the person, one a line.
        /// </summary>
        public string ManagedInformation { get; set; }

        public string ManagedTownOfBirth { get; set; }

        public string FatherInformation { get; set; }

        public string MotherInformation { get; set; }

        /// <summary>
        /// The identifiers of the other lines of the group, separated by commas.
        /// </summary>
        public string DuplicateLineNumbers { get; set; }
    }
}
