using Belmetia.Core.Base;

namespace Belmetia.UI.Models
{
    /// <summary>
    /// A row of the error list: one message of one field of a detail line.
    /// </summary>
    public class FileDetailErrorsModel : BasePaginatedModel
    {
        public override string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// The description of the field in error.
        /// </summary>
        public string PropertyName { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// False for the warnings of BaseModel.NonBlockingErrors, which do not stop the file from
        /// being marked as valid.
        /// </summary>
        public bool Blocking { get; set; }

        /// <summary>
        /// The detail line in error.
        /// </summary>
        public FileDetailModel UnderlyingModel { get; set; }
    }
}
