namespace Belmetia.Core.Entities
{
    /// <summary>
    /// A person of the census file: the manager of the header, or a person of a detail line.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Sex { get; set; }

        public string BirthDate { get; set; }

        public string TownOfBirth { get; set; }

        public string CountyOfBirth { get; set; }

        public string CountryOfBirth { get; set; }

        public string ForeignCityOfBirth { get; set; }

        public string FirstNationality { get; set; }

        public string SecondNationality { get; set; }

        public Address HomeAddress { get; set; }

        public Address ResidenceAddress { get; set; }

        public string LandlinePhoneNumber { get; set; }

        public string MobilePhoneNumber { get; set; }
    }
}
