namespace Belmetia.Core.Entities
{
    /// <summary>
    /// An address: Town is the INSEE code of the town, City its postal code.
    /// </summary>
    public class Address
    {
        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string Line3 { get; set; }

        public string Town { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string ForeignCity { get; set; }
    }
}
