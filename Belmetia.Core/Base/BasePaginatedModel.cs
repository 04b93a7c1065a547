namespace Belmetia.Core.Base
{
    /// <summary>
    /// A row of a paged list: ID gives its place in the list, LineNumber the line of the file.
    /// </summary>
    public abstract class BasePaginatedModel : BaseModel
    {
        public long ID { get; set; }

        public string LineNumber { get; set; }
    }
}
