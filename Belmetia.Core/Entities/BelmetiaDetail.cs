namespace Belmetia.Core.Entities
{
    /// <summary>
    /// A detail line of a census file: one person to take into account and his parents.
    /// </summary>
    public class BelmetiaDetail
    {
        public string LineIdentifier { get; set; }

        public string CensusOrganism { get; set; }

        public string CensusModality { get; set; }

        public Person Managed { get; set; }

        public Person ManagedFather { get; set; }

        public Person ManagedMother { get; set; }

        public string AppliesForAnInternationalConvention { get; set; }

        public string NumberOfSiblings { get; set; }

        public string MaritalStatus { get; set; }

        public string NumberOfDependentChildren { get; set; }

        public string Ward { get; set; }

        public string Exemption { get; set; }

        public string CensusCountry { get; set; }

        public string ForeignCensusCity { get; set; }
    }
}
