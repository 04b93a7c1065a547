/*
 * Holds one census detail line as string properties and validates it through the overriding string
 * indexer: a property name checks that field's attributes and the cross-field rules keyed to that
 * name, a null or empty name checks the whole record, and the French messages come back joined by
 * line breaks, or null when none apply. Setters raise PropertyChanged, which the class's own
 * handler relays as Error and HasErrors and records in ModelChanged. For paired rules,
 * PropertyChangedManager queues the partner field and the indexer re-raises it afterwards. A
 * static id list flags duplicate line identifiers, and implicit conversions map to and from
 * BelmetiaDetail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Belmetia.Core;
using Belmetia.Core.Base;
using Belmetia.Core.Dictionnaries;
using Belmetia.Core.Entities;
using Belmetia.Core.Enums;
using Belmetia.Core.Extensions;

// Le framework Microsoft .NET permet de faire la différence entre tous les caractères alphabétiques en y incluant les caractères majuscules à accents et minuscules à accents. Les caractères alphabétiques peuvent se situer dans n’importe quelle plage de [A – Z], [a – z], [À - ÿ], [Œ - œ], [Ÿ - Ÿ]
namespace Belmetia.UI.Models
{
    /// <summary>
    /// Editable model for one detail line of the census file. Field rules come from data
    /// annotations plus the checks in the indexer, and messages are in French. Converts implicitly
    /// to and from BelmetiaDetail.
    /// </summary>
    public class FileDetailModel : BaseModel
    {
        /// <summary>
        /// Three characters, each a digit or the letter a or b in either case. The anchors make the
        /// whole value match, so "01" or "0123" fails. The county-of-birth properties of the
        /// person, the father and the mother share this pattern, and the indexer separately
        /// requires exactly 3 characters for them.
        /// </summary>
        private const string _regExpCounty = "^[0-9abAB]{3}$";
        /// <summary>
        /// Same character set as the county pattern but exactly five characters. Used by the three
        /// town-of-birth properties and by both address Town properties; the group parentheses
        /// change nothing about what matches.
        /// </summary>
        private const string _regExpTown = "^([0-9abAB]{5})$";
        /// <summary>
        /// Up to 32 characters taken from digits, unaccented and accented Latin letters, hyphen,
        /// whitespace and apostrophe. The {0,32} bound repeats the StringLength(32) limit on every
        /// foreign-city property, so an over-long value fails both attributes and yields two
        /// messages.
        /// </summary>
        private const string _regExpForeignCity = @"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s\']{0,32}$";
        /// <summary>
        /// Backing fields for the public properties. Every value, numeric codes included, is kept
        /// as text, so codes such as "000" or "00000" keep their leading zeros and the indexer's
        /// rules compare strings, not numbers. Several cross-field rules in the indexer read these
        /// fields directly instead of going through the properties.
        /// </summary>
        private string lineIdentifier;
        private string censusOrganism;
        private string censusModality;
        private string managedLastName;
        private string managedFirstName;
        private string managedSex;
        private string managedName;
        private string managedBirthDate;
        private string managedTownOfBirth;
        private string managedCountyOfBirth;
        private string managedCountryOfBirth;
        private string managedForeignCityOfBirth;
        private string managedFatherLastName;
        private string managedFatherFirstName;
        private string managedFatherBirthDate;
        private string managedFatherTownOfBirth;
        private string managedFatherCountyOfBirth;
        private string managedFatherCountryOfBirth;
        private string managedFatherForeignCityOfBirth;
        private string managedFatherFirstNationality;
        private string managedMotherLastName;
        private string managedMotherFirstName;
        private string managedMotherBirthDate;
        private string managedMotherTownOfBirth;
        private string managedMotherCountyOfBirth;
        private string managedMotherCountryOfBirth;
        private string managedMotherForeignCityOfBirth;
        private string managedMotherFirstNationality;
        private string managedFirstNationality;
        private string managedSecondNationality;
        private string appliesForAnInternationalConvention;
        private string managedHomeAddressLine1;
        private string managedHomeAddressLine2;
        private string managedHomeAddressLine3;
        private string managedHomeAddressCity;
        private string managedHomeAddressTown;
        private string managedHomeAddressCountry;
        private string managedHomeAddressForeignCity;
        private string managedResidenceAddressLine1;
        private string managedResidenceAddressLine2;
        private string managedResidenceAddressLine3;
        private string managedResidenceAddressCity;
        private string managedResidenceAddressTown;
        private string managedResidenceAddressCountry;
        private string managedResidenceAddressForeignCity;
        private string numberOfSiblings;
        private string maritalStatus;
        private string numberOfDependentChildren;
        private string ward;
        private string exemption;
        private string censusCountry;
        private string foreignCensusCity;
        private string managedLandlinePhoneNumber;
        private string managedMobilePhoneNumber;
        private string managedEmail;

        /// <summary>
        /// Maps a property name to the exact length a non-empty value must have; the indexer's
        /// length rule looks the validated name up here. Example: ManagedCountyOfBirth set to "01"
        /// has length 2, not 3, and yields the message that the field must have 3 characters
        /// exactly. Empty or null values skip the rule, so optional fields stay optional. Each
        /// instance builds its own dictionary through the static factory.
        /// </summary>
        private Dictionary<string, int> ExactCarFields = GetExactCarFields();
        /// <summary>
        /// Property names whose value must name a member of the given enum; the indexer runs
        /// Enum.Parse and Enum.IsDefined with the type stored here. Seven one-character coded
        /// fields get this check.
        /// </summary>
        private Dictionary<string, Type> LDFields = GetLDValues();
        /// <summary>
        /// Property names whose non-empty value must be a key of the given Belmetia.Core table.
        /// Only the keys are consulted, never the values the tables map to.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<string>>> ACFields = GetACValues();
        /// <summary>
        /// Property names whose non-empty value must parse as an Int64. Town and county fields are
        /// not listed, and their patterns allow the letters a and b, which this parse would reject.
        /// </summary>
        private List<string> NumericalFields = GetNumericalFields();
        /// <summary>
        /// Tracking list for the residence line rule: PropertyChangedManager refills it from a copy
        /// of ResidenceWithoutLine and removes names from it as those fields are validated, so it
        /// must stay a separate list from ResidenceWithoutLine.
        /// </summary>
        private List<string> LinesToUpdate = new List<string>();
        /// <summary>
        /// Every residence address field except ForeignCity. The residence line rule runs only when
        /// the validated name is one of these or the whole record is checked.
        /// </summary>
        private List<string> ResidenceInfo = new List<string> { "ManagedResidenceAddressTown", "ManagedResidenceAddressCity", "ManagedResidenceAddressCountry", "ManagedResidenceAddressLine1", "ManagedResidenceAddressLine2", "ManagedResidenceAddressLine3" };
        private List<string> ResidenceWithoutLine = new List<string> { "ManagedResidenceAddressTown", "ManagedResidenceAddressCity", "ManagedResidenceAddressCountry" };
        /// <summary>
        /// Home counterpart of LinesToUpdate, refilled from a copy of DomicileWithoutLine during
        /// the home line rule.
        /// </summary>
        private List<string> DomicileToUpdate = new List<string>();
        /// <summary>
        /// Home address fields except ForeignCity; same role for the home line rule as
        /// ResidenceInfo has for the residence one.
        /// </summary>
        private List<string> DomicileInfo = new List<string> { "ManagedHomeAddressTown", "ManagedHomeAddressCity", "ManagedHomeAddressCountry", "ManagedHomeAddressLine1", "ManagedHomeAddressLine2", "ManagedHomeAddressLine3" };
        private List<string> DomicileWithoutLine = new List<string> { "ManagedHomeAddressTown", "ManagedHomeAddressCity", "ManagedHomeAddressCountry" };
        /// <summary>
        /// One tracking list per cross-field rule, each passed by ref to PropertyChangedManager. An
        /// empty list means no round is in progress: the next validation of one of the rule's
        /// fields refills it with the rule's names, drops the validated one and queues the next.
        /// COR_015, COR_016, BirthFatherTownCountryConsistency and
        /// BirthMotherTownCountryConsistency are used by more than one rule, so those rules share a
        /// round.
        /// </summary>
        private List<string> COR_008 = new List<string>();
        private List<string> COR_008Bis = new List<string>();
        private List<string> COR_015 = new List<string>();
        private List<string> COR_015Bis = new List<string>();
        private List<string> COR_016 = new List<string>();
        private List<string> BirthCountyTownConsistency = new List<string>();
        private List<string> FatherBirthCountyTownConsistency = new List<string>();
        private List<string> MotherBirthCountyTownConsistency = new List<string>();
        private List<string> BirthTownCountryConsistency = new List<string>();
        private List<string> BirthFatherTownCountryConsistency = new List<string>();
        private List<string> BirthMotherTownCountryConsistency = new List<string>();
        private List<string> BirthCountyCountryConsistency = new List<string>();
        private List<string> BirthFatherCountyCountryConsistency = new List<string>();
        private List<string> BirthMotherCountyCountryConsistency = new List<string>();
        private List<string> BirthCountyCountryRequirement = new List<string>();
        private List<string> BirthTownCountryRequirement = new List<string>();
        private List<string> HomeAddressTownCountryConsistency = new List<string>();
        private List<string> HomeAddressCityCountryConsistency = new List<string>();
        private List<string> ResidenceAddressTownCountryConsistency = new List<string>();
        private List<string> ResidenceAddressCityCountryConsistency = new List<string>();
        private List<string> BirthForeignCityCountryRequirement = new List<string>();
        private List<string> HomeForeignCityCountryRequirement = new List<string>();
        private List<string> ResidenceForeignCityCountryRequirement = new List<string>();

        /// <summary>
        /// Length of ChangingProperties when the current indexer call began. Zero means nothing was
        /// pending, and only a call that began at zero raises and clears the queue at its end.
        /// </summary>
        private int NbPropertyChanged = 0;
        /// <summary>
        /// Partner field names waiting for a re-notification. PropertyChangedManager adds each name
        /// at most once; the names are raised in insertion order and the list is cleared at the end
        /// of an indexer call that began with it empty.
        /// </summary>
        private List<string> ChangingProperties = new List<string>();

        /// <summary>
        /// Line identifiers of the FileDetailModel instances in the process, maintained by the
        /// LineIdentifier setter; an id appears once per instance currently holding it. The
        /// duplicate rule counts occurrences here, so a count of two means two instances share the
        /// id. Being static and public, the list is shared by all instances.
        /// </summary>
        public static List<string> lineIdList = new List<string>();

        /// <summary>
        /// Subscribes the instance to its own PropertyChanged, so every setter's notification also
        /// refreshes the error properties and marks the model as changed.
        /// </summary>
        public FileDetailModel()
        {
            this.PropertyChanged += FileDetailModel_PropertyChanged; // Passage de la Method PropertyChanged en Event
            // Starts unchanged. Conversion from BelmetiaDetail and Copy clear the flag again after
            // their assignments, because each setter sets it through the handler.
            this.ModelChanged = false;
        }

        /// <summary>
        /// Relays property notifications to the error properties. One ordinary setter produces
        /// three notifications in turn: the property itself, then Error raised here, then HasErrors
        /// when Error comes back through this same handler.
        /// </summary>
        private void FileDetailModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Error")
            {
                OnPropertyChanged("HasErrors");
            }

            // The error-related names are excluded so that raising Error here does not re-enter
            // this branch and raise Error again without end, and so that refreshing errors does
            // not count as an edit in ModelChanged.
            if (e.PropertyName != "Error" && e.PropertyName != "HasErrors" && e.PropertyName != "ErrorCopy" && e.PropertyName != "ErrorCopyBlocking" && e.PropertyName != "ErrorCopyNonBlocking")
            {
                OnPropertyChanged("Error");
                this.ModelChanged = true;
            }
        }

        /// <summary>
        /// The counts are the exact lengths the indexer enforces on non-empty values, e.g. 8 for
        /// the ddMMyyyy birth dates, 5 for country, town and postal codes, 3 for county codes and 1
        /// for single-character coded fields.
        /// </summary>
        private static Dictionary<string, int> GetExactCarFields()
        {
            Dictionary<string, int> fields = new Dictionary<string, int> {
                { "CensusOrganism", 1 },
                { "CensusModality", 1 },
                { "ManagedSex", 1 },
                { "ManagedBirthDate", 8 },
                { "ManagedTownOfBirth", 5},
                { "ManagedCountyOfBirth", 3 },
                { "ManagedCountryOfBirth", 5 },
                { "ManagedFatherBirthDate", 8 },
                { "ManagedFatherTownOfBirth", 5 },
                { "ManagedFatherCountyOfBirth", 3 },
                { "ManagedFatherCountryOfBirth", 5 },
                { "ManagedFatherFirstNationality", 5 },
                { "ManagedMotherBirthDate", 8 },
                { "ManagedMotherTownOfBirth", 5 },
                { "ManagedMotherCountyOfBirth", 3 },
                { "ManagedMotherCountryOfBirth", 5 },
                { "ManagedMotherFirstNationality", 5 },
                { "ManagedFirstNationality", 5 },
                { "ManagedSecondNationality", 5 },
                { "AppliesForAnInternationalConvention", 1 },
                {"ManagedHomeAddressCity", 5 },
                {"ManagedHomeAddressTown", 5 },
                {"ManagedHomeAddressCountry", 5 },
                { "ManagedResidenceAddressCity", 5 },
                { "ManagedResidenceAddressTown", 5 },
                { "ManagedResidenceAddressCountry", 5 },
                 { "MaritalStatus", 1 },
                 { "Ward", 1},
                 { "Exemption", 1},
                 { "CensusCountry", 5 }
            };
            return fields;
        }

        /// <summary>
        /// Each entry names the Belmetia.Core enum that a one-character coded field must belong to.
        /// </summary>
        private static Dictionary<string, Type> GetLDValues()
        {
            Dictionary<string, Type> fields = new Dictionary<string, Type>
            {
                { "CensusOrganism", typeof(CensusOrganism) },
                { "CensusModality", typeof(CensusModality) },
                { "ManagedSex", typeof(Sex) },
                { "AppliesForAnInternationalConvention", typeof(YesNo) },
                { "MaritalStatus", typeof(MaritalStatus) },
                { "Ward", typeof(Ward) },
                { "Exemption", typeof(Exemption) }
            };
            return fields;
        }

        /// <summary>
        /// A town of birth is looked up in City.INSEEToTown, while both address Town fields use
        /// City.INSEEActiveToTown, so birth towns and address towns are checked against different
        /// tables. CensusCountry and every nationality field share Country.IdToCountry with the
        /// countries of birth.
        /// </summary>
        private static Dictionary<string, Dictionary<string, List<string>>> GetACValues()
        {
            var fields = new Dictionary<string, Dictionary<string, List<string>>> {
                { "ManagedTownOfBirth", City.INSEEToTown },
                { "ManagedCountyOfBirth", County.IdToCounty },
                { "ManagedCountryOfBirth", Country.IdToCountry },
                { "ManagedFatherTownOfBirth", City.INSEEToTown },
                { "ManagedFatherCountyOfBirth", County.IdToCounty },
                { "ManagedFatherCountryOfBirth", Country.IdToCountry },
                { "ManagedFatherFirstNationality", Country.IdToCountry },
                { "ManagedMotherTownOfBirth", City.INSEEToTown },
                { "ManagedMotherCountyOfBirth", County.IdToCounty },
                { "ManagedMotherCountryOfBirth", Country.IdToCountry },
                { "ManagedMotherFirstNationality", Country.IdToCountry },
                { "ManagedFirstNationality", Country.IdToCountry },
                { "ManagedSecondNationality", Country.IdToCountry },
                { "ManagedResidenceAddressCity", ZipCodes.ZipCodeToTown },
                { "ManagedResidenceAddressTown", City.INSEEActiveToTown },
                { "ManagedResidenceAddressCountry", Country.IdToCountry },
                { "ManagedHomeAddressCity", ZipCodes.ZipCodeToTown },
                { "ManagedHomeAddressTown", City.INSEEActiveToTown },
                { "ManagedHomeAddressCountry", Country.IdToCountry },
                { "CensusCountry", Country.IdToCountry }
            }; 
            return fields;
        }

        /// <summary>
        /// Each field listed here, when non-empty, must satisfy Int64.TryParse. Under its default
        /// integer style a leading sign or surrounding whitespace also parses, so the
        /// regular-expression attributes on these fields are what limit them to plain digits.
        /// </summary>
        private static List<string> GetNumericalFields()
        {
            var fields = new List<string>();
            fields.Add("CensusOrganism");
            fields.Add("CensusModality");
            fields.Add("ManagedSex");
            fields.Add("ManagedBirthDate");
            fields.Add("ManagedCountryOfBirth");
            fields.Add("ManagedFatherBirthDate");
            fields.Add("ManagedFatherCountryOfBirth");
            fields.Add("ManagedFatherFirstNationality");
            fields.Add("ManagedMotherBirthDate");
            fields.Add("ManagedMotherCountryOfBirth");
            fields.Add("ManagedMotherFirstNationality");
            fields.Add("ManagedFirstNationality");
            fields.Add("ManagedSecondNationality");
            fields.Add("AppliesForAnInternationalConvention");
            fields.Add("ManagedHomeAddressCity");
            fields.Add("ManagedHomeAddressCountry");
            fields.Add("ManagedResidenceAddressCity");
            fields.Add("ManagedResidenceAddressCountry");
            fields.Add("NumberOfSiblings");
            fields.Add("MaritalStatus");
            fields.Add("NumberOfDependentChildren");
            fields.Add("Ward");
            fields.Add("Exemption");
            fields.Add("CensusCountry");
            fields.Add("ManagedLandlinePhoneNumber");
            fields.Add("ManagedMobilePhoneNumber");
            return fields;
        }

        #region PROPRIETEES ET TESTS

        /// <summary>
        /// Le champ ModelChanged est un booléen initialisé à « false » par défaut et qui ne peut pas être modifié par l’utilisateur.
        /// ModelChanged indique si le modèle a été modifié.
        /// </summary>
        bool ModelChanged { get;set;}

        /// <summary>
        /// Format :
        ///		-	Chaîne de 8 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 » ou alphabétique de « A » à « Z »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "L'identifiant ligne est obligatoire")]
        [StringLength(8, ErrorMessage = "L'identifiant ligne ne doit pas excéder 8 caractères")]
        [RegularExpression(@"^([0-9A-Z]{0,8})$", ErrorMessage = "L'identifiant ligne n'est pas valide")]
        [Description("Identifiant Ligne")]
        public string LineIdentifier
        {
            get { return lineIdentifier; }
            set
            {
                // The old id is removed before the new one is added so the static list keeps one
                // entry per instance. List.Remove drops only the first match, which suits shared
                // ids: two models holding "A1" leave it twice in the list, and when one switches
                // to "B2" a single "A1" remains, so neither is flagged anymore.
                lineIdList.Remove(lineIdentifier);
                lineIdentifier = value;
                lineIdList.Add(lineIdentifier);
                OnPropertyChanged("LineIdentifier");
            }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Caractère numérique de « 0 » à « 9 »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "L'organisme de recensement est obligatoire")]
        [RegularExpression(@"^[0-9]{1}$", ErrorMessage = "L'organisme de recensement n'est pas valide")]
        [Description("Organisme de recensement")]
        public string CensusOrganism
        {
            // Checked by four layers: the one-digit pattern, the exact length of 1, the Int64
            // parse and membership in the CensusOrganism enum. Each layer adds its own message, so
            // a single bad character can produce several lines.
            get { return censusOrganism; }
            set { censusOrganism = value; OnPropertyChanged("CensusOrganism"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Caractère numérique de « 0 » à « 9 »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "La modalité de recensement est obligatoire")]
        [RegularExpression(@"^[0-9]{1}$", ErrorMessage = "La modalité de recensement n'est pas valide")]
        [Description("Modalité de recensement")]
        public string CensusModality
        {
            // The value "3" changes how the indexer treats addresses: every home and residence
            // address field is cleared, and the home-country and home-town requirements of COR 015
            // are not applied.
            get { return censusModality; }
            set { censusModality = value; OnPropertyChanged("CensusModality"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 50 caractères maximum (Attention pour les noms composés, le caractère tiret « - » est pris en compte dans cette longueur)
        ///		-	Composée de caractère alphabétique majuscules de « A » à « Z », avec les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "Le nom de l'administré est obligatoire")]
        [StringLength(50, ErrorMessage = "Le nom de l'administré ne doit pas excéder 50 caractères")]
        [RegularExpression(@"^[A-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ\-\s]{0,50}$", ErrorMessage = "Le format du nom de l'administré est incorrect, il doit être composé des caractères « A » à « Z » ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ -» ")]
        [Description("Nom")]
        public string ManagedLastName
        {
            get { return managedLastName; }
            set { managedLastName = value; OnPropertyChanged("ManagedLastName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 100 caractères maximum
        ///		-	Composée de caractère alphabétique minuscules de « a » à « z » ou des caractères alphabétiques majuscules de « A » à « Z », avec les caractères accentués alphabétiques minuscules (« àâäçéèêëîïôöùûüÿæœ ») et les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "Le prénom de l'administré est obligatoire")]
        [StringLength(100, ErrorMessage = "Le prénom de l'administré ne doit pas excéder 100 caractères")]
        [RegularExpression(@"^[a-zA-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ\-\s]{0,100}$", ErrorMessage = "Le format du prénom de l'administré est incorrect, il doit être composé des caractères « a » à « z » minuscules ou majuscules ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ -» ")]
        [Description("Prénom")]
        public string ManagedFirstName
        {
            get { return managedFirstName; }
            set { managedFirstName = value; OnPropertyChanged("ManagedFirstName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Caractère numérique « 1 » ou « 2 »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "Le sexe est obligatoire")]
        [RegularExpression(@"^[1-2]{1}$", ErrorMessage = "Le sexe n'est pas valide")]
        [Description("Sexe")]
        public string ManagedSex
        {
            get { return managedSex; }
            set { managedSex = value; OnPropertyChanged("ManagedSex"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 50 caractères maximum (Attention pour les noms composés, le caractère tiret « - » est pris en compte dans cette longueur)
        ///		-	Composée de caractère alphabétique majuscules de « A » à « Z », avec les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(50, ErrorMessage = "Le nom d'usage de l'administré ne doit pas excéder 50 caractères")]
        [RegularExpression(@"^[A-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ\-\s]{0,50}$", ErrorMessage = "Le format du nom d'usage de l'administré est incorrect, il doit être composé des caractères « A » à « Z » ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ -» ")]
        [Description("Nom d'usage")]
        public string ManagedName
        {
            get { return managedName; }
            set { managedName = value; OnPropertyChanged("ManagedName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 8 caractères numériques au format jjmmaaaa
        ///		-	Date de naissance de l'administré
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "La date de naissance est obligatoire")]
        [StringLength(8, ErrorMessage = "La date de naissance contient trop de caractères")]
        [RegularExpression(@"^[0-9]{8}$", ErrorMessage = "La date de naissance n'est pas valide")]
        [Description("Date de naissance")]
        public string ManagedBirthDate
        {
            // The pattern only requires eight digits. The indexer also parses the value as
            // ddMMyyyy and checks the age window, so a day 31 in February passes the pattern but
            // fails the date parse.
            get { return managedBirthDate; }
            set { managedBirthDate = value; OnPropertyChanged("ManagedBirthDate"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(_regExpTown, ErrorMessage = "La commune de naissance n'est pas valide")]
        [Description("Commune de naissance")]
        public string ManagedTownOfBirth
        {
            get { return managedTownOfBirth; }
            set { managedTownOfBirth = value; OnPropertyChanged("ManagedTownOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 3 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(3)]
        [RegularExpression(_regExpCounty, ErrorMessage = "Le département de naissance n'est pas valide")]
        [Description("Département de naissance")]
        public string ManagedCountyOfBirth
        {
            get { return managedCountyOfBirth; }
            set { managedCountyOfBirth = value; OnPropertyChanged("ManagedCountyOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Oui
        /// </summary>
        [StringLength(5)]
        [Required(ErrorMessage = "Le pays de naissance est obligatoire")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de naissance n'est pas valide")]
        [Description("Pays de naissance")]
        public string ManagedCountryOfBirth
        {
            // The birth country drives most birth-place rules in the indexer: with "00000" a
            // county and a town are required and a foreign city is forbidden, and with "99999"
            // town and county may only be empty or the matching all-nines code.
            get { return managedCountryOfBirth; }
            set { managedCountryOfBirth = value; OnPropertyChanged("ManagedCountryOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 » ou alphabétique de « A » à « Z »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "La ville étrangère de naissance de l'administré ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "La ville étrangère de naissance de l'administré n'est pas valide")]
        [Description("Ville étrangère de naissance")]
        public string ManagedForeignCityOfBirth
        {
            get { return managedForeignCityOfBirth; }
            set { managedForeignCityOfBirth = value; OnPropertyChanged("ManagedForeignCityOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 50 caractères maximum (Attention pour les noms composés, le caractère tiret « - » est pris en compte dans cette longueur)
        ///		-	Composée de caractère alphabétique majuscules de « A » à « Z », avec les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(50, ErrorMessage = "Le nom du père de l'administré ne doit pas excéder 50 caractères")]
        [RegularExpression(@"^[A-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ\-\s]{0,50}$", ErrorMessage = "Le format du nom du père de l'administré est incorrect, il doit être composé des caractères « A » à « Z » ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ -» ")]
        [Description("Nom du père")]
        public string ManagedFatherLastName
        {
            get { return managedFatherLastName; }
            set { managedFatherLastName = value; OnPropertyChanged("ManagedFatherLastName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 100 caractères maximum
        ///		-	Composée de caractère alphabétique minuscules de « a » à « z » ou des caractères alphabétiques majuscules de « A » à « Z », avec les caractères accentués alphabétiques minuscules (« àâäçéèêëîïôöùûüÿæœ ») et les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(100, ErrorMessage = "Le prénom du père de l'administré ne doit pas excéder 100 caractères")]
        [RegularExpression(@"^[a-zA-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ\-\s]{0,100}$", ErrorMessage = "Le prénom du père de l'administré est incorrect, il doit être composé des caractères « a » à « z » minuscules ou majuscules ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ -» ")]
        [Description("Prénom du père")]
        public string ManagedFatherFirstName
        {
            get { return managedFatherFirstName; }
            set { managedFatherFirstName = value; OnPropertyChanged("ManagedFatherFirstName"); }
        }
        /// <summary>
        /// Format :
        ///		-	Chaîne de 8 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(8, ErrorMessage = "La date de naissance du père de l'administré contient trop de caractères")]
        [RegularExpression(@"^[0-9]{8}$", ErrorMessage = "La date de naissance du père de l'administré n'est pas valide")]
        [Description("Date de naissance du père")]
        public string ManagedFatherBirthDate
        {
            get { return managedFatherBirthDate; }
            set { managedFatherBirthDate = value; OnPropertyChanged("ManagedFatherBirthDate"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(_regExpTown, ErrorMessage = "La commune de naissance du père de l'administré n'est pas valide")]
        [Description("Commune de naissance du père")]
        public string ManagedFatherTownOfBirth
        {
            get { return managedFatherTownOfBirth; }
            set { managedFatherTownOfBirth = value; OnPropertyChanged("ManagedFatherTownOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 3 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(3)]
        [RegularExpression(_regExpCounty, ErrorMessage = "Le département de naissance du père de l'administré n'est pas valide")]
        [Description("Département de naissance du père")]
        public string ManagedFatherCountyOfBirth
        {
            get { return managedFatherCountyOfBirth; }
            set { managedFatherCountyOfBirth = value; OnPropertyChanged("ManagedFatherCountyOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de naissance du père de l'administré n'est pas valide")]
        [Description("Pays de naissance du père")]
        public string ManagedFatherCountryOfBirth
        {
            get { return managedFatherCountryOfBirth; }
            set { managedFatherCountryOfBirth = value; OnPropertyChanged("ManagedFatherCountryOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 » ou alphabétique de « A » à « Z »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "La ville étrangère de naissance du père de l'administré ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "La ville étrangère de naissance du père de l'administré n'est pas valide")]
        [Description("Ville étrangère de naissance du père")]
        public string ManagedFatherForeignCityOfBirth
        {
            get { return managedFatherForeignCityOfBirth; }
            set { managedFatherForeignCityOfBirth = value; OnPropertyChanged("ManagedFatherForeignCityOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(@"^[0-9]{0,5}$", ErrorMessage = "La nationalité du père de l'administré n'est pas valide")]
        [Description("Nationalité du père")]
        public string ManagedFatherFirstNationality
        {
            // The pattern accepts 0 to 5 digits, but ExactCarFields also lists this field, so any
            // non-empty value must in the end have exactly 5 characters and be a key of
            // Country.IdToCountry.
            get { return managedFatherFirstNationality; }
            set { managedFatherFirstNationality = value; OnPropertyChanged("ManagedFatherFirstNationality"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 50 caractères maximum (Attention pour les noms composés, le caractère tiret « - » est pris en compte dans cette longueur)
        ///		-	Composée de caractère alphabétique majuscules de « A » à « Z », avec les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(50, ErrorMessage = "Le nom de la mère de l'administré ne doit pas excéder 50 caractères")]
        [RegularExpression(@"^[A-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ\-\s]{0,50}$", ErrorMessage = "Le nom de la mère de l'administré eest incorrect, il doit être composé des caractères « A » à « Z » ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ -» ")]
        [Description("Nom de la mère")]
        public string ManagedMotherLastName
        {
            get { return managedMotherLastName; }
            set { managedMotherLastName = value; OnPropertyChanged("ManagedMotherLastName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 100 caractères maximum
        ///		-	Composée de caractère alphabétique minuscules de « a » à « z » ou des caractères alphabétiques majuscules de « A » à « Z », avec les caractères accentués alphabétiques minuscules (« àâäçéèêëîïôöùûüÿæœ ») et les caractères accentués alphabétiques majuscules (« ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ ») et des caractères spéciaux tiret « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(100, ErrorMessage = "Le prénom de la mère de l'administré ne doit pas excéder 100 caractères")]
        [RegularExpression(@"^[a-zA-ZÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ\-\s]{0,100}$", ErrorMessage = "Le prénom de la mère de l'administré est incorrect, il doit être composé des caractères « a » à « z » minuscules ou majuscules ou des caractères suivants « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸàâäçéèêëîïôöùûüÿÆŒæœ -» ")]
        [Description("Prénom de la mère")]
        public string ManagedMotherFirstName
        {
            get { return managedMotherFirstName; }
            set { managedMotherFirstName = value; OnPropertyChanged("ManagedMotherFirstName"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 8 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(8, ErrorMessage = "La date de naissance de la mère de l'administré contient trop de caractères")]
        [RegularExpression(@"^[0-9]{8}$", ErrorMessage = "La date de naissance de la mère de l'administré n'est pas valide")]
        [Description("Date de naissance de la mère")]
        public string ManagedMotherBirthDate
        {
            get { return managedMotherBirthDate; }
            set { managedMotherBirthDate = value; OnPropertyChanged("ManagedMotherBirthDate"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(_regExpTown, ErrorMessage = "La commune de naissance de la mère de l'administré n'est pas valide")]
        [Description("Commune de naissance de la mère")]
        public string ManagedMotherTownOfBirth
        {
            get { return managedMotherTownOfBirth; }
            set { managedMotherTownOfBirth = value; OnPropertyChanged("ManagedMotherTownOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 3 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(3)]
        [RegularExpression(_regExpCounty, ErrorMessage = "Le département de naissance de la mère de l'administré n'est pas valide")]
        [Description("Département de naissance de la mère")]
        public string ManagedMotherCountyOfBirth
        {
            get { return managedMotherCountyOfBirth; }
            set { managedMotherCountyOfBirth = value; OnPropertyChanged("ManagedMotherCountyOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de naissance de la mère de l'administré n'est pas valide")]
        [Description("Pays de naissance de la mère")]
        public string ManagedMotherCountryOfBirth
        {
            get { return managedMotherCountryOfBirth; }
            set { managedMotherCountryOfBirth = value; OnPropertyChanged("ManagedMotherCountryOfBirth"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 » ou alphabétique de « A » à « Z »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "La ville étrangère de naissance de la mère de l'administré ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "La ville étrangère de naissance de la mère de l'administré n'est pas valide")]
        [Description("Ville étrangère de naissance de la mère")]
        public string ManagedMotherForeignCityOfBirth
        {
            get { return managedMotherForeignCityOfBirth; }
            set { managedMotherForeignCityOfBirth = value; OnPropertyChanged("ManagedMotherForeignCityOfBirth"); }

        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(@"^[0-9]{0,5}$", ErrorMessage = "La nationalité de la mère de l'administré n'est pas valide")]
        [Description("Nationalité de la mère")]
        public string ManagedMotherFirstNationality
        {
            get { return managedMotherFirstNationality; }
            set { managedMotherFirstNationality = value; OnPropertyChanged("ManagedMotherFirstNationality"); }

        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Oui
        /// </summary>
        [StringLength(5)]
        [Required(ErrorMessage = "La nationalité est obligatoire")]
        [RegularExpression(@"^[0-9]{0,5}$", ErrorMessage = "La nationalité de l'administré n'est pas valide")]
        [Description("Nationalité")]
        public string ManagedFirstNationality
        {
            // Required, numeric, exactly 5 characters and a key of Country.IdToCountry; in
            // addition COR_045 in the indexer rejects "99999".
            get { return managedFirstNationality; }
            set { managedFirstNationality = value; OnPropertyChanged("ManagedFirstNationality"); }

        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5)]
        [RegularExpression(@"^[0-9]{0,5}$", ErrorMessage = "La seconde nationalité de l'administré n'est pas valide")]
        [Description("Seconde nationalité")]
        public string ManagedSecondNationality
        {
            get { return managedSecondNationality; }
            set { managedSecondNationality = value; OnPropertyChanged("ManagedSecondNationality"); }
        }

        /// <summary>
        /// Format : 
        ///		-	Chaîne de 1 caractère
        ///		-	Composée de caractère numériques : valeurs possibles « 0 » ou « 1 »
        /// Obligatoire : Non
        /// </summary>
        [RegularExpression(@"^[0-1]{1}$", ErrorMessage = "Le champ bénéficier d'une convention internationale n'est pas valide")]
        [Description("Demande à bénéficier d'une convention internationale")]
        public string AppliesForAnInternationalConvention
        {
            get { return appliesForAnInternationalConvention; }
            set { appliesForAnInternationalConvention = value; OnPropertyChanged("AppliesForAnInternationalConvention"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 1 de l'adresse (Rattachement) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 1 de l'adresse (Rattachement) n'est pas valide")]
        [Description("Ligne 1 de l'adresse (Rattachement)")]
        public string ManagedHomeAddressLine1
        {
            get { return managedHomeAddressLine1; }
            set { managedHomeAddressLine1 = value; OnPropertyChanged("ManagedHomeAddressLine1"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 2 de l'adresse (Rattachement) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 2 de l'adresse (Rattachement) n'est pas valide")]
        [Description("Ligne 2 de l'adresse (Rattachement)")]
        public string ManagedHomeAddressLine2
        {
            get { return managedHomeAddressLine2; }
            set { managedHomeAddressLine2 = value; OnPropertyChanged("ManagedHomeAddressLine2"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 3 de l'adresse (Rattachement) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 3 de l'adresse (Rattachement) n'est pas valide")]
        [Description("Ligne 3 de l'adresse (Rattachement)")]
        public string ManagedHomeAddressLine3
        {
            get { return managedHomeAddressLine3; }
            set { managedHomeAddressLine3 = value; OnPropertyChanged("ManagedHomeAddressLine3"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "Le code postal de l'adresse (Rattachement) contient trop de caractères")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le code postal de l'adresse (Rattachement) n'est pas valide")]
        [Description("Code Postal (Rattachement)")]
        public string ManagedHomeAddressCity
        {
            // Five digits, numeric, and a key of ZipCodes.ZipCodeToTown. The indexer also checks
            // it against the home town, the home country and the census county.
            get { return managedHomeAddressCity; }
            set { managedHomeAddressCity = value; OnPropertyChanged("ManagedHomeAddressCity"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "La commune de l'adresse (Rattachement) contient trop de caractères")]
        [RegularExpression(_regExpTown, ErrorMessage = "La commune de l'adresse (Rattachement) n'est pas valide")]
        [Description("Commune (Rattachement)")]
        public string ManagedHomeAddressTown
        {
            // The pattern allows a and b in either case, so this field is absent from
            // NumericalFields; the value must be a key of City.INSEEActiveToTown and must pair
            // with the home postal code in the zip-code tables.
            get { return managedHomeAddressTown; }
            set { managedHomeAddressTown = value; OnPropertyChanged("ManagedHomeAddressTown"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "Le pays de l'adresse (Rattachement) contient trop de caractères")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de l'adresse (Rattachement) n'est pas valide")]
        [Description("Pays (Rattachement)")]
        public string ManagedHomeAddressCountry
        {
            get { return managedHomeAddressCountry; }
            set { managedHomeAddressCountry = value; OnPropertyChanged("ManagedHomeAddressCountry"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "Le nom de la ville étrangère de l'adresse (Rattachement) ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "Le nom de la ville étrangère de l'adresse (Rattachement) n'est pas valide")]
        [Description("Nom de la ville étrangère (Rattachement)")]
        public string ManagedHomeAddressForeignCity
        {
            get { return managedHomeAddressForeignCity; }
            set { managedHomeAddressForeignCity = value; OnPropertyChanged("ManagedHomeAddressForeignCity"); }

        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 1 de l'adresse (Contact) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 1 de l'adresse (Contact) n'est pas valide")]
        [Description("Ligne 1 de l'adresse (Contact)")]
        public string ManagedResidenceAddressLine1
        {
            get { return managedResidenceAddressLine1; }
            set { managedResidenceAddressLine1 = value; OnPropertyChanged("ManagedResidenceAddressLine1"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 2 de l'adresse (Contact) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 2 de l'adresse (Contact) n'est pas valide")]
        [Description("Ligne 2 de l'adresse (Contact)")]
        public string ManagedResidenceAddressLine2
        {
            get { return managedResidenceAddressLine2; }
            set { managedResidenceAddressLine2 = value; OnPropertyChanged("ManagedResidenceAddressLine2"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 38 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » ou du caractère « - »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(38, ErrorMessage = "La ligne 3 de l'adresse (Contact) ne doit pas excéder 38 caractères")]
        [RegularExpression(@"^[0-9a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\-\s]{0,38}$", ErrorMessage = "La ligne 3 de l'adresse (Contact) n'est pas valide")]
        [Description("Ligne 3 de l'adresse (Contact)")]
        public string ManagedResidenceAddressLine3
        {
            get { return managedResidenceAddressLine3; }
            set { managedResidenceAddressLine3 = value; OnPropertyChanged("ManagedResidenceAddressLine3"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "Le code postal de l'adresse (Contact) contient trop de caractères")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "La code postal de l'adresse (Contact) n'est pas valide")]
        [Description("Code postal (Contact)")]
        public string ManagedResidenceAddressCity
        {
            get { return managedResidenceAddressCity; }
            set { managedResidenceAddressCity = value; OnPropertyChanged("ManagedResidenceAddressCity"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 » et des lettres « A » ou « B » (majuscules ou minuscules)
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "La commune de l'adresse (Contact) contient trop de caractères")]
        [RegularExpression(_regExpTown, ErrorMessage = "La commune de l'adresse (Contact) n'est pas valide")]
        [Description("Commune (Contact)")]
        public string ManagedResidenceAddressTown
        {
            get { return managedResidenceAddressTown; }
            set { managedResidenceAddressTown = value; OnPropertyChanged("ManagedResidenceAddressTown"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Si ligne 1 de l'adresse non vide, sinon non
        /// </summary>
        [StringLength(5, ErrorMessage = "Le pays de l'adresse (Contact) contient trop de caractères")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de l'adresse (Contact) n'est pas valide")]
        [Description("Pays (Contact)")]
        public string ManagedResidenceAddressCountry
        {
            get { return managedResidenceAddressCountry; }
            set { managedResidenceAddressCountry = value; OnPropertyChanged("ManagedResidenceAddressCountry"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        ///		-	Composée de caractère alphanumériques de « 0 » à « 9 » et de caractères alphabétiques majuscules de « A » à « Z » ou de caractères alphabétiques minuscules de « a » à « z » ou des caractères alphabétiques majuscules accentués « ÀÂÄÇÉÈÊËÎÏÔÖÙÛÜŸÆŒ » ou des caractères alphabétiques minuscules accentués « àâäçéèêëîïôöùûüÿæœ » et les caractères spéciaux d’apostrophe « ' » du tiret « - » ou de l’espace « blanc »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "Le nom de la ville étrangère de l'adresse (Contact) ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "Le nom de la ville étrangère de l'adresse (Contact) n'est pas valide")]
        [Description("Nom de la ville étrangère (Contact)")]
        public string ManagedResidenceAddressForeignCity
        {
            get { return managedResidenceAddressForeignCity; }
            set { managedResidenceAddressForeignCity = value; OnPropertyChanged("ManagedResidenceAddressForeignCity"); }

        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 2 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(2, ErrorMessage = "Le nombre de frères et soeurs vivants ne doit pas excéder 2 caractères")]
        [RegularExpression(@"^[0-9]{0,2}$", ErrorMessage = "Le nombre de frères et soeurs vivants doit être compris entre 0 et 99")]
        [Description("Nombre de frères et soeurs vivants")]
        public string NumberOfSiblings
        {
            // Numeric but absent from ExactCarFields, so both "7" and "07" pass; the pattern caps
            // the value at two digits.
            get { return numberOfSiblings; }
            set { numberOfSiblings = value; OnPropertyChanged("NumberOfSiblings"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Caractère numérique de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(1, ErrorMessage = "La situation familiale contient trop de caractères")]
        [RegularExpression(@"^[0-9]{1}$", ErrorMessage = "La situation familiale n'est pas valide")]
        [Description("Situation familiale")]
        public string MaritalStatus
        {
            get { return maritalStatus; }
            set { maritalStatus = value; OnPropertyChanged("MaritalStatus"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 2 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(2, ErrorMessage = "Le nombre d'enfants à charge ne doit pas excéder 2 caractères")]
        [RegularExpression(@"^[0-9]{0,2}$", ErrorMessage = "Le nombre d'enfants à charge doit être compris entre 0 et 99")]
        [Description("Nombre d'enfants à charge")]
        public string NumberOfDependentChildren
        {
            get { return numberOfDependentChildren; }
            set { numberOfDependentChildren = value; OnPropertyChanged("NumberOfDependentChildren"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Caractère numérique de « 0 » à « 5 » (valeurs possibles 0,1,2,3,4,5)
        /// Obligatoire : Non
        /// </summary>
        [StringLength(1, ErrorMessage = "Le champ pupille contient trop de caractères")]
        [RegularExpression(@"^[0-5]{1}$", ErrorMessage = "Le champ pupille n'est pas valide")]
        [Description("Pupille")]
        public string Ward
        {
            // Besides the 0-to-5 pattern, the value must be a defined member of the Ward enum, so
            // a digit the pattern accepts can still be reported as unknown.
            get { return ward; }
            set { ward = value; OnPropertyChanged("Ward"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 1 caractère
        ///		-	Composée de caractère numériques de « 0 » à « 9 » : valeurs possibles « 0 »ou « 1 »ou « 9 »
        /// Obligatoire : Oui
        /// </summary>
        [Required(ErrorMessage = "Le champ exemption est obligatoire")]
        [StringLength(1, ErrorMessage = "Le champ exemption contient trop de caractères")]
        [RegularExpression(@"^([0-1]|[9]){1}$", ErrorMessage = "Le champ exemption n'est pas valide")]
        [Description("Exemption")]
        public string Exemption
        {
            // The pattern accepts only "0", "1" or "9"; the Exemption enum check and the numeric
            // and exact-length rules apply on top.
            get { return exemption; }
            set { exemption = value; OnPropertyChanged("Exemption"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 5 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(5, ErrorMessage = "Le pays de recensement contient trop de caractères")]
        [RegularExpression(@"^[0-9]{5}$", ErrorMessage = "Le pays de recensement n'est pas valide")]
        [Description("Pays de recensement")]
        public string CensusCountry
        {
            // Five digits and a key of Country.IdToCountry; no other rule in the indexer reads
            // this field.
            get { return censusCountry; }
            set { censusCountry = value; OnPropertyChanged("CensusCountry"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 32 caractères maximum
        ///		-	Composée de caractère numériques de « 0 » à « 9 » ou alphabétique de « A » à « Z »
        /// Obligatoire : Non
        /// </summary>
        [StringLength(32, ErrorMessage = "La ville étrangère de recensement ne doit pas excéder 32 caractères")]
        [RegularExpression(_regExpForeignCity, ErrorMessage = "La ville étrangère de recensement n'est pas valide")]
        [Description("Libellé de la ville étrangère de recensement")]
        public string ForeignCensusCity
        {
            get { return foreignCensusCity; }
            set { foreignCensusCity = value; OnPropertyChanged("ForeignCensusCity"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 10 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [RegularExpression(@"^[0-9]{10}$", ErrorMessage = "Le numéro de téléphone fixe n'est pas valide")]
        [Description("Téléphone fixe")]
        public string ManagedLandlinePhoneNumber
        {
            // No StringLength attribute: the 10-digit pattern alone fixes the length, and the
            // Int64 parse accepts any 10-digit value since it is far inside the type's range.
            get { return managedLandlinePhoneNumber; }
            set { managedLandlinePhoneNumber = value; OnPropertyChanged("ManagedLandlinePhoneNumber"); }
        }

        /// <summary>
        /// Format :
        ///		-	Chaîne de 10 caractères
        ///		-	Composée de caractère numériques de « 0 » à « 9 »
        /// Obligatoire : Non
        /// </summary>
        [RegularExpression(@"^[0-9]{10}$", ErrorMessage = "Le numéro de téléphone portable n'est pas valide")]
        [Description("Téléphone portable")]
        public string ManagedMobilePhoneNumber
        {
            get { return managedMobilePhoneNumber; }
            set { managedMobilePhoneNumber = value; OnPropertyChanged("ManagedMobilePhoneNumber"); }
        }

        /// <summary>
        /// Format :
        ///		-	Adresse e-mail au format « identifiant@domaine.extension »
        /// Obligatoire : Non
        /// </summary>
        [RegularExpression(@"^[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+)*@[a-zA-Z0-9]+([\.\-][a-zA-Z0-9]+)*(\.[a-zA-Z]{2,20})$", ErrorMessage = "L'adresse e-mail n'est pas valide")]
        [Description("Adresse e-mail")]
        public string ManagedEmail
        {
            // No other rule reads this field, and the pattern attribute lets null or empty
            // through. A value needs a local part of the listed characters, an @, dot- or
            // hyphen-separated alphanumeric labels and a final dot followed by 2 to 20 letters.
            get { return managedEmail; }
            set { managedEmail = value; OnPropertyChanged("ManagedEmail"); }
        }

        #endregion



        #region BLOQUANT

        /// <summary>
        /// Decides whether a postal code and a town code go together by joining three Belmetia.Core
        /// tables: the town code becomes a city code, every id whose postal code equals the given
        /// one is collected, and the pair matches when any (city code, postal id) tuple is
        /// registered in CityZipcodeToID. An unknown town or an unknown postal code gives false.
        /// </summary>
        private bool ZipCodeCityMatches(string valueZipCode, string valueTown)
        {
            var match = false;
            // Only the both-empty case returns early. Its caller tests emptiness first, so one
            // empty and one filled never reaches this point, and a null town never reaches
            // ContainsKey below, which throws on a null key.
            if (string.IsNullOrEmpty(valueZipCode) && string.IsNullOrEmpty(valueTown))
            {
                return true;
            }
            if (City.INSEEToCityCode.ContainsKey(valueTown))
            {
                var codeCommune = City.INSEEToCityCode[valueTown];
                // IDToZipCode is keyed by id, not by postal code, so the whole table is scanned.
                // One postal code may sit under several ids and any of them pairing with the city
                // code is enough: if ids 7 and 9 both hold the code and only (city, 9) is
                // registered, the loop still sets match to true.
                var listeIdsCodesPostaux = ZipCodes.IDToZipCode.Where(x => x.Value == valueZipCode).Select(pair => pair.Key).ToList();
                foreach (var codePostal in listeIdsCodesPostaux)
                {
                    var tuple = new Tuple<string, string>(codeCommune, codePostal);
                    if (CityZipCode.CityZipcodeToID.ContainsKey(tuple))
                    {
                        match = true;
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Both values empty counts as consistent. The town's district code and the county's id are
        /// looked up, and the pair matches when townCountyToID maps that district to that county. A
        /// town or county missing from the lookups, or empty while the other is filled, gives false.
        /// </summary>
        private bool TownCountyMatches(string valueTown, string valueCounty)
        {
            var match = false;

            if (string.IsNullOrEmpty(valueTown) && string.IsNullOrEmpty(valueCounty))
            {
                return true;
            }

            // Both values are null-checked because Dictionary.ContainsKey throws on a null key.
            // With one side empty and the other filled, the lookups fail and the method returns
            // false.
            if (valueTown != null && valueCounty != null && City.INSEEToDistrictCode.ContainsKey(valueTown) && County.countyINSEEtoID.ContainsKey(valueCounty))
            {
                var idArrondissement = City.INSEEToDistrictCode[valueTown];
                var idCounty = County.countyINSEEtoID[valueCounty];

                // The county is reached through the town's district code: townCountyToID maps the
                // district to a county id, which must equal the id found for the given county
                // code.
                match = TownCounty.townCountyToID.ContainsKey(idArrondissement) && TownCounty.townCountyToID[idArrondissement] == idCounty;
            }
            return match;
        }

        /// <summary>
        /// Runs one round of partner re-notification for a rule that ties fields together. The
        /// saved list holds the names of the round not yet validated; the validated name is removed
        /// and the first remaining one is queued. Example with town and county: validating the town
        /// leaves [county] and queues it; validating the county then empties the list and queues
        /// nothing, ending the round instead of bouncing between the two fields.
        /// </summary>
        private void PropertyChangedManager(ref List<string> List_sauvegarde, List<string> Liste_if_vide, string columnName)
        {
            // Whole-record checks pass an empty name and do nothing here, so they never queue
            // re-notifications.
            if (!string.IsNullOrEmpty(columnName))
            {
                if (List_sauvegarde.Count == 0)
                {
                    // The refill list itself becomes the saved list, so the Remove below edits it.
                    // Passing a shared list such as DomicileWithoutLine instead of a copy would
                    // strip names from it for good.
                    List_sauvegarde = Liste_if_vide;
                }
                List_sauvegarde.Remove(columnName);
                if (List_sauvegarde.Count > 0)
                {
                    var firstProperty = List_sauvegarde[0];
                    if (!ChangingProperties.Contains(firstProperty))
                    {
                        ChangingProperties.Add(firstProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the messages for one property, or for the whole record when columnName is null
        /// or empty. Attribute checks run first, then numeric, length, date, age, duplicate-id,
        /// enum and code-table checks, then the COR cross-field rules; each failure appends a line.
        /// Besides validating, the getter clears the address fields when CensusModality is "3" and
        /// raises PropertyChanged for partner fields queued during the call.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                var lastTimeModelChanged = this.ModelChanged; // Permet de connaître l'anciennne valeur de ModelChanged afin de lui attribuer si besoin
                // A non-zero count means an earlier indexer call has queued names it has not
                // raised yet, so this call is nested inside it and must leave the flush to that
                // call.
                this.NbPropertyChanged = this.ChangingProperties.Count;
                var erreursError = new StringBuilder();

                #region TESTS SUR CHANGEMENTS DE PROPRIETES
                // For a single property, only that property's own attributes run here.
                if (!string.IsNullOrWhiteSpace(columnName))
                {

                    #region TESTS VALIDATEATTRIBUTES

                    
                        // columnName must be a property of this class, matched by exact,
                        // case-sensitive name through reflection.
                        var prop = this.GetType().GetProperty(columnName);
                        var validationAttributes = prop.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();

                        foreach (var attribute in validationAttributes)
                        {
                            try
                            {
                                // Validate throws a ValidationException when the value fails, and
                                // the catch turns it into the attribute's ErrorMessage. By the
                                // framework's rules RequiredAttribute rejects null, empty and
                                // whitespace-only strings, while RegularExpressionAttribute and
                                // StringLengthAttribute accept null and empty values, so an empty
                                // optional field passes.
                                attribute.Validate(prop.GetValue(this, null), columnName);
                            }
                            catch (Exception)
                            {
                                erreursError.AppendLine(attribute.ErrorMessage);
                            }
                        }
                    

                    #endregion
                }
                else
                {
                    // Whole record: every public property is scanned, and those without validation
                    // attributes, such as IsExcluded, contribute nothing.
                    var Properties = this.GetType().GetProperties();
                    foreach (var prop in Properties)
                    {
                        var validationAttributes = prop.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();

                        foreach (var attribute in validationAttributes)
                        {
                            try
                            {
                                attribute.Validate(prop.GetValue(this, null), columnName);
                            }
                            catch (Exception)
                            {
                                erreursError.AppendLine(attribute.ErrorMessage);
                            }
                        }
                    }
                }
                #endregion

                #region TEST SUR STRING NUMÉRIQUE (B1.2)

                // True for a null or empty columnName: every rule below then checks the whole
                // record.
                bool isWholeRecord = (string.IsNullOrEmpty(columnName));
                // A value such as "12a" fails Int64.TryParse and adds a "doit être numérique"
                // message with the field's label; null and empty values fail TryParse too but are
                // exempted by the second condition.
                if (isWholeRecord || NumericalFields.Contains(columnName))
                {
                    if (isWholeRecord)
                    {
                        foreach (string key in NumericalFields)
                        {
                            var value = (string)this.GetType().GetProperty(key).GetValue(this, null);
                            long n;
                            if (!Int64.TryParse(value, out n) && !string.IsNullOrEmpty(value))
                            {
                                var prop = this.GetType().GetProperty(key);
                                // The label comes from GetDescription on the property; each
                                // property here carries a [Description] attribute with its French
                                // label.
                                erreursError.Append("Le champ " + prop.GetDescription() + " doit être numérique \n");
                            }
                        }
                    }
                    else if (NumericalFields.Contains(columnName))
                    {
                        var value = (string)this.GetType().GetProperty(columnName).GetValue(this, null);
                        long n;
                        if (!Int64.TryParse(value, out n) && !string.IsNullOrEmpty(value))
                        {
                            var prop = this.GetType().GetProperty(columnName);
                            erreursError.Append("Le champ " + prop.GetDescription() + " doit être numérique \n");
                        }
                    }
                }

                #endregion

                #region TEST SUR LONGUEUR EGALE CHAMPS(B1.3,B2.3)

                // In the single-field branch, ExactCarFields[columnName] cannot miss, because the
                // outer condition already required the key.
                if (isWholeRecord || ExactCarFields.ContainsKey(columnName))
                {
                    if (isWholeRecord)
                    {
                        foreach (string key in ExactCarFields.Keys)
                        {
                            var value = (string)this.GetType().GetProperty(key).GetValue(this, null);
                            if (!string.IsNullOrEmpty(value) && (value.Length != ExactCarFields[key]))
                            {
                                var prop = this.GetType().GetProperty(key);
                                erreursError.Append("Le champ " + prop.GetDescription() + " doit avoir " + ExactCarFields[key] + " caractères exactement \n");
                            }
                        }
                    }
                    else
                    {
                        var value = (string)this.GetType().GetProperty(columnName).GetValue(this, null);
                        if (!string.IsNullOrEmpty(value) && (value.Length != ExactCarFields[columnName]))
                        {
                            var prop = this.GetType().GetProperty(columnName);
                            erreursError.Append("Le champ " + prop.GetDescription() + " doit avoir " + ExactCarFields[columnName] + " caractères exactement \n");
                        }
                    }
                }

                #endregion

                #region NON BLOQUANT

                #region B1.4,B2.3

                // Only the three birth dates are parsed. ParseExact with "ddMMyyyy" and the
                // invariant culture needs a two-digit day, two-digit month and four-digit year
                // forming a real date, so a month 13 or a day the month lacks throws and is
                // reported with the jjmmaaaa hint.
                if (isWholeRecord || (columnName == "ManagedBirthDate") || (columnName == "ManagedFatherBirthDate") || (columnName == "ManagedMotherBirthDate"))
                {
                    if (isWholeRecord)
                    {
                        var keyOfBirthDates = new List<string> { "ManagedBirthDate", "ManagedFatherBirthDate", "ManagedMotherBirthDate" };
                        foreach (string key in keyOfBirthDates)
                        {
                            var prop = this.GetType().GetProperty(key);
                            var valueStr = (string)prop.GetValue(this, null);
                            if (!string.IsNullOrEmpty(valueStr))
                            {
                                try
                                {
                                    DateTime.ParseExact(valueStr, "ddMMyyyy", CultureInfo.InvariantCulture);
                                }
                                catch (Exception)
                                {
                                    erreursError.Append("Le champ " + prop.GetDescription() + " n'est pas valide. La date de naissance doit être au format jjmmaaaa. \n");
                                }

                            }
                        }
                    }
                    else
                    {
                        var prop = this.GetType().GetProperty(columnName);
                        var valueStr = (string)prop.GetValue(this, null);
                        if (!string.IsNullOrEmpty(valueStr))
                        {
                            try
                            {
                                DateTime.ParseExact(valueStr, "ddMMyyyy", CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                erreursError.Append("Le champ " + prop.GetDescription() + " n'est pas valide. La date de naissance doit être au format jjmmaaaa. \n");
                            }
                        }
                    }
                }

                #endregion

                #region B1.6

                // Age window bounds, all at midnight of today's date: 16 years ago, 25 years ago,
                // and 25 years and 3 months ago.
                DateTime today = DateTime.Today;
                DateTime todayMinus16years = today.AddYears(-16);
                DateTime todayMinus25Years = today.AddYears(-25);
                DateTime todayMinus25years3Months = todayMinus25Years.AddMonths(-3);

                if (isWholeRecord || (columnName == "ManagedBirthDate"))
                {
                    try
                    {
                        // Reads the backing field. When it is null, empty or unparseable,
                        // ParseExact throws and the empty catch skips the age rule, leaving the
                        // date check above to report the format.
                        var managedDate = DateTime.ParseExact(managedBirthDate, "ddMMyyyy", CultureInfo.InvariantCulture).Date;

                        // A birth date outside the open interval (25 years 3 months ago, 16 years
                        // ago) gets the wider message. Someone born exactly 16 years ago today is
                        // not earlier than the upper bound and is reported; so is someone aged 25
                        // years and 4 months.
                        if (!(managedDate > todayMinus25years3Months) || !(managedDate < todayMinus16years))
                        {
                            erreursError.Append("Les administrés pris en compte doivent avoir entre 16 ans et 25 ans et 3 mois \n");
                        } else if (!(managedDate > todayMinus25Years) || !(managedDate < todayMinus16years))
                        {
                            // Reached only inside the wide window, so this fires for birth dates
                            // from just after 25 years 3 months ago up to exactly 25 years ago:
                            // someone aged 25 years and 1 month gets this message instead of the
                            // first.
                            erreursError.Append("Les administrés pris en compte doivent avoir moins de 25 ans \n");
                        }
                    }
                    catch { }



                }

                #endregion

                #region B1.1

                // Counts the current id in the static list shared with every other instance; two
                // or more occurrences mean another model holds the same identifier.
                if (isWholeRecord || (columnName == "LineIdentifier"))
                {
                    var prop = this.GetType().GetProperty("LineIdentifier");
                    string LineID = (string)prop.GetValue(this, null);
                    int nbOccurences = lineIdList.Count(x => x == LineID);
                    if (nbOccurences > 1)
                    {
                        erreursError.Append("Cet identifiant ligne existe déjà \n");
                    }
                }

                #endregion

                #region B2.5

                // A value such as "7" parses even when the enum has no member 7, because
                // Enum.Parse accepts any numeric string; IsDefined then rejects it. Text that is
                // neither a number nor a member name makes Parse throw, and the catch gives the
                // same message.
                if (isWholeRecord || LDFields.ContainsKey(columnName))
                {
                    if (!isWholeRecord)
                    {
                        var prop = this.GetType().GetProperty(columnName);
                        var value = (string)prop.GetValue(this, null);
                        if (!string.IsNullOrEmpty(value))
                        {
                            try
                            {
                                Object parsed = Enum.Parse(LDFields[columnName], value);

                                if (!Enum.IsDefined(LDFields[columnName], parsed))
                                {
                                    erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");

                                }
                            }
                            catch
                            {
                                erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");
                            }
                        }
                    }
                    else
                    {
                        foreach (string key in LDFields.Keys)
                        {
                            var prop = this.GetType().GetProperty(key);
                            var value = (string)prop.GetValue(this, null);
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    Object parsed = Enum.Parse(LDFields[key], value);

                                    if (!Enum.IsDefined(LDFields[key], parsed))
                                    {
                                        erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");
                                    }
                                }
                                catch
                                {
                                    erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");
                                }
                            }
                        }
                    }

                }

                #endregion

                #region B3.9

                // A non-empty value must be a key of its field's table. Empty values are left to
                // the Required attributes and the cross-field rules.
                if (isWholeRecord || ACFields.ContainsKey(columnName))
                {

                    if (!isWholeRecord)
                    {
                        var prop = this.GetType().GetProperty(columnName);
                        var value = (string)prop.GetValue(this, null);
                        if (!string.IsNullOrEmpty(value) && !ACFields[columnName].ContainsKey(value))
                        {
                            erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");
                        }
                    }
                    else
                    {
                        foreach (string key in ACFields.Keys)
                        {
                            var prop = this.GetType().GetProperty(key);
                            var value = (string)prop.GetValue(this, null);
                            if (!string.IsNullOrEmpty(value) && !ACFields[key].ContainsKey(value))
                            {
                                erreursError.Append("Champ " + prop.GetDescription() + " : valeur inconnue \n");
                            }
                        }
                    }
                }

                #endregion

                #region COR 015

                // COR 015 applies to every census modality except "3": the home country must be
                // set and must not be "99999".
                if (isWholeRecord || (columnName == "CensusModality") || (columnName == "ManagedHomeAddressCountry") || (columnName == "HomeCountry"))
                {

                    string modCensus = (string)this.GetType().GetProperty("CensusModality").GetValue(this, null);
                    string paysRatt = (string)this.GetType().GetProperty("ManagedHomeAddressCountry").GetValue(this, null);

                    // The message is withheld while CensusModality itself is validated.
                    // PropertyChangedManager then queues ManagedHomeAddressCountry, whose
                    // re-validation reports it on the country field instead. In a whole-record
                    // check columnName is empty, so the message is added directly.
                    if ((modCensus != "3") && ((string.IsNullOrEmpty(paysRatt) || paysRatt.Equals("99999"))) && (columnName != "CensusModality"))
                    {
                        erreursError.Append("Le champ Pays (rattachement) est obligatoire \n");
                    }
                    // Ties CensusModality and the home country into one round, so editing either
                    // one re-validates the other.
                    PropertyChangedManager(ref COR_015, new List<String> { "ManagedHomeAddressCountry", "CensusModality" }, columnName);
                }
                #endregion

                #region COR 015 Bis

                if (isWholeRecord || (columnName == "CensusModality") || (columnName == "ManagedHomeAddressTown"))
                {

                    string modCensus = (string)this.GetType().GetProperty("CensusModality").GetValue(this, null);
                    string communeRatt = (string)this.GetType().GetProperty("ManagedHomeAddressTown").GetValue(this, null);

                    // Unlike COR 015, an empty home town is not reported here; only the value
                    // "99999" is.
                    if ((modCensus != "3") && (communeRatt == "99999") && (columnName != "CensusModality"))
                    {
                        erreursError.Append("Le champ Commune (rattachement) est obligatoire \n");
                    }
                    // Same round mechanism as COR 015, pairing CensusModality with the home town.
                    PropertyChangedManager(ref COR_015Bis, new List<String> { "ManagedHomeAddressTown", "CensusModality" }, columnName);
                }

                #endregion

                #region Colonnes 31,0 et 35,0 vides ou si modalité = 3

                // Modality "3" clears every home and residence address field from inside the
                // getter. Each assignment goes through its setter and raises PropertyChanged,
                // which the handler turns into an Error notification and sets ModelChanged to
                // true.
                string modality = (string)this.GetType().GetProperty("CensusModality").GetValue(this, null);
                if (modality == "3")
                {

                    // Comparing with "" before assigning means a field already cleared is not set
                    // again, so later validations raise no further notifications. A null field
                    // differs from "" and is set to empty once. With every address field empty,
                    // the address rules further down add no message.
                    if (ManagedResidenceAddressTown != "")
                    {
                        ManagedResidenceAddressTown = "";
                    }
                    if (ManagedResidenceAddressCity != "")
                    {
                        ManagedResidenceAddressCity = "";
                    }
                    if (ManagedResidenceAddressCountry != "")
                    {
                        ManagedResidenceAddressCountry = "";
                    }
                    if (ManagedResidenceAddressLine1 != "")
                    {
                        ManagedResidenceAddressLine1 = "";
                    }
                    if (ManagedResidenceAddressLine2 != "")
                    {
                        ManagedResidenceAddressLine2 = "";
                    }
                    if (ManagedResidenceAddressLine3 != "")
                    {
                        ManagedResidenceAddressLine3 = "";
                    }
                    if (ManagedResidenceAddressForeignCity != "")
                    {
                        ManagedResidenceAddressForeignCity = "";
                    }

                    if (ManagedHomeAddressTown != "")
                    {
                        ManagedHomeAddressTown = "";
                    }
                    if (ManagedHomeAddressCity != "")
                    {
                        ManagedHomeAddressCity = "";
                    }
                    if (ManagedHomeAddressCountry != "")
                    {
                        ManagedHomeAddressCountry = "";
                    }
                    if (ManagedHomeAddressLine1 != "")
                    {
                        ManagedHomeAddressLine1 = "";
                    }
                    if (ManagedHomeAddressLine2 != "")
                    {
                        ManagedHomeAddressLine2 = "";
                    }
                    if (ManagedHomeAddressLine3 != "")
                    {
                        ManagedHomeAddressLine3 = "";
                    }
                    if (ManagedHomeAddressForeignCity != "")
                    {
                        ManagedHomeAddressForeignCity = "";
                    }
                }
                else
                {
                    #region NON BLOQUANT

                    #region COR_008 et 008Bis

                    // The residence postal code and town must be both empty, or both filled and
                    // registered together, as tested by testerSiCodePostalCorrespondCommune.
                    if (isWholeRecord || (columnName == "ManagedResidenceAddressCity") || (columnName == "ManagedResidenceAddressTown"))
                    {
                        erreursError.Append(testerSiCodePostalCorrespondCommune("ManagedResidenceAddressCity", "ManagedResidenceAddressTown"));
                        PropertyChangedManager(ref COR_008, new List<String> { "ManagedResidenceAddressCity", "ManagedResidenceAddressTown" }, columnName);
                    }


                    // Home counterpart of the residence check, followed by the comparison of the
                    // postal code's leading digits with the census county.
                    if (isWholeRecord || (columnName == "ManagedHomeAddressCity") || (columnName == "ManagedHomeAddressTown"))
                    {
                        erreursError.Append(testerSiCodePostalCorrespondCommune("ManagedHomeAddressCity", "ManagedHomeAddressTown"));
                        string value = (string)this.GetType().GetProperty("ManagedHomeAddressCity").GetValue(this, null);

                        // An empty code, codes of two characters or fewer, as well as "00000" and
                        // "99999", skip the county comparison. Substring(0, 3) below needs at
                        // least three characters.
                        if (value?.Count() > 2 && !value.Equals("00000") && !value.Equals("99999"))
                        {
                            // CountyCensus is a static member of FileHeaderModel, so every detail
                            // line is compared against the same county.
                            var departementCensusCode = FileHeaderModel.CountyCensus;

                            if (departementCensusCode.Length > 2)
                            {
                                // For codes longer than two characters the first "0" anywhere in
                                // the string is removed: "031" becomes "31" and "120" becomes
                                // "12", while a code with no zero stays whole.
                                departementCensusCode = new Regex("0").Replace(FileHeaderModel.CountyCensus, "", 1);
                            }

                            // The postal code matches when its first two or first three characters
                            // equal the adjusted county. Example: county "031" becomes "31" and
                            // postal code "31200" matches on two characters; a county "974" has no
                            // zero and matches "97400" on three.
                            if ((value.Substring(0, 2) != departementCensusCode) && (value.Substring(0, 3) != departementCensusCode))
                            {
                                erreursError.Append("L'administré réside dans un département différent de la mairie de recensement \n");
                            }
                        }
                        PropertyChangedManager(ref COR_008Bis, new List<String> { "ManagedHomeAddressCity", "ManagedHomeAddressTown" }, columnName);
                    }
                    #endregion

                    #region COR_017

                    if (isWholeRecord || DomicileInfo.Contains(columnName))
                    {
                        // testSiPaysDifferentInconnu returns null when the country is fine, and
                        // Append adds nothing for null.
                        erreursError.Append(testSiPaysDifferentInconnu("ManagedHomeAddressCountry", "rattachement"));
                        if (isWholeRecord)
                        {
                            foreach (var info in DomicileWithoutLine)
                            {
                                // In the whole-record pass at most one structure message is added,
                                // because both branches break out of the loop at the first field
                                // that fails.
                                string erreur = testSiLigneAdresseNonVide("ManagedHomeAddressLine1", "ManagedHomeAddressLine2", "ManagedHomeAddressLine3", info, "rattachement");
                                if (erreur != null)
                                {
                                    erreursError.Append(erreur);
                                    break;
                                }

                                if (string.IsNullOrEmpty((string)this.GetType().GetProperty("ManagedHomeAddressLine1").GetValue(this, null)) && (!string.IsNullOrEmpty((string)this.GetType().GetProperty(info).GetValue(this, null))))
                                {
                                    erreursError.Append("Si la commune, le code postal ou le pays de rattachement est renseignés la ligne 1 de l'adresse doit être renseignée \n");
                                    PropertyChangedManager(ref COR_015, new List<String> { "ManagedHomeAddressLine1", "CensusModality" }, columnName);
                                    break;

                                }
                            }
                        }
                        else
                        {
                            if (DomicileWithoutLine.Contains(columnName))
                            {
                                erreursError.Append(testSiLigneAdresseNonVide("ManagedHomeAddressLine1", "ManagedHomeAddressLine2", "ManagedHomeAddressLine3", columnName, "rattachement"));
                            }
                            else if (columnName == "ManagedHomeAddressLine1")
                            {
                                foreach (var info in DomicileWithoutLine)
                                {
                                    string managedHomeAddressLine1 = (string)this.GetType().GetProperty("ManagedHomeAddressLine1").GetValue(this, null);
                                    string managedHomeInfo = (string)this.GetType().GetProperty(info).GetValue(this, null);

                                    if (string.IsNullOrEmpty(managedHomeAddressLine1) && (!string.IsNullOrEmpty(managedHomeInfo)))
                                    {
                                        erreursError.Append("Si la commune, le code postal ou le pays de rattachement est renseignés la ligne 1 de l'adresse doit être renseignée \n");
                                        PropertyChangedManager(ref DomicileToUpdate, new List<String> { "ManagedHomeAddressLine1" }, columnName);
                                        break;
                                    }
                                }
                            }
                            // A fresh copy is passed as the refill list. Editing the town with an
                            // empty DomicileToUpdate refills it with town, postal code and
                            // country, removes the town and queues the postal code; validating the
                            // postal code queues the country; validating the country empties the
                            // list and the ripple stops.
                            PropertyChangedManager(ref DomicileToUpdate, new List<String>(DomicileWithoutLine), columnName);
                        }
                    }
                    #endregion

                    #region COR_018

                    // Residence counterpart of the home structure rule, with LinesToUpdate as its
                    // tracking list and messages naming the contact address.
                    if (isWholeRecord || ResidenceInfo.Contains(columnName))
                    {
                        erreursError.Append(testSiPaysDifferentInconnu("ManagedResidenceAddressCountry", "contact"));
                        if (isWholeRecord)
                        {
                            foreach (var info in ResidenceWithoutLine)
                            {
                                string erreur = testSiLigneAdresseNonVide("ManagedResidenceAddressLine1", "ManagedResidenceAddressLine2", "ManagedResidenceAddressLine3", info, "Contact");
                                if (erreur != null)
                                {
                                    erreursError.Append(erreur);
                                    break;
                                }

                                if (string.IsNullOrEmpty((string)this.GetType().GetProperty("ManagedResidenceAddressLine1").GetValue(this, null)) && (!string.IsNullOrEmpty((string)this.GetType().GetProperty(info).GetValue(this, null))))
                                {
                                    erreursError.Append("Si la commune, le code postal ou le pays de contact est renseignés la ligne 1 de l'adresse doit être renseignée \n");
                                    break;

                                }
                            }
                        }
                        else
                        {
                            if (ResidenceWithoutLine.Contains(columnName))
                            {
                                erreursError.Append(testSiLigneAdresseNonVide("ManagedResidenceAddressLine1", "ManagedResidenceAddressLine2", "ManagedResidenceAddressLine3", columnName, "Contact"));
                            }
                            else if (columnName == "ManagedResidenceAddressLine1")
                            {
                                foreach (var info in ResidenceWithoutLine)
                                {
                                    string managedResidenceAddressLine1 = (string)this.GetType().GetProperty("ManagedResidenceAddressLine1").GetValue(this, null);
                                    string managedResidenceInfo = (string)this.GetType().GetProperty(info).GetValue(this, null);

                                    if (string.IsNullOrEmpty(managedResidenceAddressLine1) && (!string.IsNullOrEmpty(managedResidenceInfo)))
                                    {
                                        erreursError.Append("Si la commune, le code postal ou le pays de rattachement est renseignés la ligne 1 de l'adresse doit être renseignée \n");
                                        PropertyChangedManager(ref LinesToUpdate, new List<String> { "ManagedResidenceAddressLine1" }, columnName);
                                        break;
                                    }
                                }
                            }
                            // Same ripple as for the home address, moving through residence town,
                            // postal code and country.
                            PropertyChangedManager(ref LinesToUpdate, new List<String>(ResidenceWithoutLine), columnName);
                        }
                    }
                    #endregion

                    #endregion
                }
                #endregion

                #region COR_029

                // Home town against home country, read from the backing fields. A country other
                // than "00000" and "99999", an empty one included, allows only an empty town or
                // "00000"; "99999" allows only empty or "99999"; "00000" rejects the town "00000".
                // Example: country "00000" with town "00000" is flagged, while an empty country
                // with an empty town passes.
                if (isWholeRecord || (columnName == "ManagedHomeAddressCountry") || (columnName == "ManagedHomeAddressTown"))
                {
                    if ((managedHomeAddressCountry != "00000") && (managedHomeAddressCountry != "99999"))
                    {
                        if ((managedHomeAddressTown != "00000") && !string.IsNullOrEmpty(managedHomeAddressTown))
                        {
                            erreursError.Append("La commune de rattachement et le pays de rattachement ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedHomeAddressCountry == "99999" && !string.IsNullOrEmpty(managedHomeAddressTown) && managedHomeAddressTown != "99999")
                    {
                        erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Commune doit être vide ou valoir « 99999 ».\n");
                    }
                    else if (managedHomeAddressCountry == "00000" && managedHomeAddressTown == "00000")
                    {
                        erreursError.Append("La commune de rattachement et le pays de rattachement ne sont pas cohérents.\n");
                    }
                    // Pairs the home town and country in one round, so editing either field
                    // re-validates the other.
                    PropertyChangedManager(ref HomeAddressTownCountryConsistency, new List<String> { "ManagedHomeAddressTown", "ManagedHomeAddressCountry" }, columnName);
                }

                #endregion

                #region COR_030

                // Same three-way rule as COR_029, applied to the home postal code instead of the
                // town.
                if (isWholeRecord || (columnName == "ManagedHomeAddressCountry") || (columnName == "ManagedHomeAddressCity"))
                {
                    if ((managedHomeAddressCountry != "00000") && (managedHomeAddressCountry != "99999"))
                    {
                        if ((managedHomeAddressCity != "00000") && !string.IsNullOrEmpty(managedHomeAddressCity))
                        {
                            erreursError.Append("Le code postal de rattachement et le pays de rattachement ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedHomeAddressCountry == "99999" && !string.IsNullOrEmpty(managedHomeAddressCity) && managedHomeAddressCity != "99999")
                    {
                        erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Code postal doit être vide ou valoir « 99999 ».\n");
                    }
                    else if (managedHomeAddressCountry == "00000" && managedHomeAddressCity == "00000")
                    {
                        erreursError.Append("Le code postal de rattachement et le pays de rattachement ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref HomeAddressCityCountryConsistency, new List<String> { "ManagedHomeAddressCity", "ManagedHomeAddressCountry" }, columnName);
                }

                #endregion

                #region COR_027

                // Runs only when the residence country is "00000", and only for the country field
                // or the whole record. Editing the residence town or postal code alone still
                // re-runs it, because COR_031 and COR_034 queue the country for re-validation.
                if ((isWholeRecord || (columnName == "ManagedResidenceAddressCountry")) && managedResidenceAddressCountry == "00000")
                {
                    if (string.IsNullOrEmpty(managedResidenceAddressTown) || managedResidenceAddressTown == "99999" || string.IsNullOrEmpty(managedResidenceAddressCity) || managedResidenceAddressCity == "99999")
                    {
                        erreursError.Append("Si le pays de contact est la France, la commune et le code postal de contact doivent être renseignés.\n");
                    }
                }
                #endregion

                #region COR_031

                // Residence counterpart of COR_029 for the town.
                if (isWholeRecord || (columnName == "ManagedResidenceAddressCountry") || (columnName == "ManagedResidenceAddressTown"))
                {
                    if ((managedResidenceAddressCountry != "00000") && (managedResidenceAddressCountry != "99999"))
                    {
                        if ((managedResidenceAddressTown != "00000") && !string.IsNullOrEmpty(managedResidenceAddressTown))
                        {
                            erreursError.Append("La commune de contact et le pays de contact ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedResidenceAddressCountry == "99999" && !string.IsNullOrEmpty(managedResidenceAddressTown) && managedResidenceAddressTown != "99999")
                    {
                        erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Commune doit être vide ou valoir « 99999 ».\n");
                    }
                    else if (managedResidenceAddressCountry == "00000" && managedResidenceAddressTown == "00000")
                    {
                        erreursError.Append("La commune de contact et le pays de contact ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref ResidenceAddressTownCountryConsistency, new List<String> { "ManagedResidenceAddressTown", "ManagedResidenceAddressCountry" }, columnName);
                }

                #endregion

                #region COR_034

                // Residence counterpart of COR_030 for the postal code.
                if (isWholeRecord || (columnName == "ManagedResidenceAddressCountry") || (columnName == "ManagedResidenceAddressCity"))
                {
                    if ((managedResidenceAddressCountry != "00000") && (managedResidenceAddressCountry != "99999"))
                    {
                        if ((managedResidenceAddressCity != "00000") && !string.IsNullOrEmpty(managedResidenceAddressCity))
                        {
                            erreursError.Append("Le code postal de contact et le pays de contact ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedResidenceAddressCountry == "99999" && !string.IsNullOrEmpty(managedResidenceAddressCity) && managedResidenceAddressCity != "99999")
                    {
                        erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Code postal doit être vide ou valoir « 99999 ».\n");
                    }
                    else if (managedResidenceAddressCountry == "00000" && managedResidenceAddressCity == "00000")
                    {
                        erreursError.Append("Le code postal de contact et le pays de contact ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref ResidenceAddressCityCountryConsistency, new List<String> { "ManagedResidenceAddressCity", "ManagedResidenceAddressCountry" }, columnName);
                }

                #endregion

                #region COR_016

                // With home country "00000", the home town is required and may not be "99999".
                if (isWholeRecord || (columnName == "ManagedHomeAddressTown") || (columnName == "ManagedHomeAddressCountry")) //COR_016, COR_017
                {
                    // Skipped while the country itself is validated; the tracking call below
                    // queues the town, so the message shows on the town field.
                    if (columnName != "ManagedHomeAddressCountry")
                    {
                        string managedHomeAddressTown = (string)this.GetType().GetProperty("ManagedHomeAddressTown").GetValue(this, null);
                        string managedHomeAddressCountry = (string)this.GetType().GetProperty("ManagedHomeAddressCountry").GetValue(this, null);
                        if (managedHomeAddressCountry == "00000" && (string.IsNullOrEmpty(managedHomeAddressTown) || managedHomeAddressTown == "99999"))
                        {
                            erreursError.Append("Le champ " + this.GetType().GetProperty("ManagedHomeAddressTown").GetDescription() + " est obligatoire \n");
                        }
                    }
                    PropertyChangedManager(ref COR_016, new List<String> { "ManagedHomeAddressTown", "ManagedHomeAddressCountry" }, columnName);
                }

                #endregion

                #region COR_016 Bis

                if (isWholeRecord || (columnName == "ManagedHomeAddressCity") || (columnName == "ManagedHomeAddressCountry")) //COR_016, COR_017
                {
                    if (columnName != "ManagedHomeAddressCountry")
                    {
                        string managedHomeAddressCity = (string)this.GetType().GetProperty("ManagedHomeAddressCity").GetValue(this, null);
                        string managedHomeAddressCountry = (string)this.GetType().GetProperty("ManagedHomeAddressCountry").GetValue(this, null);
                        if (managedHomeAddressCountry == "00000" && (string.IsNullOrEmpty(managedHomeAddressCity) || managedHomeAddressCity == "99999"))
                        {
                            erreursError.Append("Le champ " + this.GetType().GetProperty("ManagedHomeAddressCity").GetDescription() + " est obligatoire \n");
                        }
                    }
                    // Shares the COR_016 list with the rule above. Validating the country with
                    // that list empty: the block above leaves [town] and queues the town, then
                    // this call finds [town] and queues the town again, which the queue ignores as
                    // a duplicate.
                    PropertyChangedManager(ref COR_016, new List<String> { "ManagedHomeAddressCountry", "ManagedHomeAddressCity" }, columnName);
                }

                #endregion

                #region COR_003-A Bis

                // TownCountyMatches accepts both empty and otherwise needs the town's district to
                // belong to the county; the father and mother rules below use the same helper.
                if (isWholeRecord || (columnName == "ManagedTownOfBirth") || (columnName == "ManagedCountyOfBirth")) //COR_019, COR_020
                {
                    if (!TownCountyMatches(managedTownOfBirth, managedCountyOfBirth))
                    {
                        erreursError.Append("Le département de naissance et la commune de naissance ne sont pas cohérents.\n");
                    }
                    // Pairs the birth town and birth county in one round, so an edit to either
                    // re-validates the other.
                    PropertyChangedManager(ref BirthCountyTownConsistency, new List<String> { "ManagedTownOfBirth", "ManagedCountyOfBirth" }, columnName);
                }

                #endregion

                #region COR_025-A

                if (isWholeRecord || (columnName == "ManagedFatherTownOfBirth") || (columnName == "ManagedFatherCountyOfBirth"))
                {
                    if (!TownCountyMatches(managedFatherTownOfBirth, managedFatherCountyOfBirth))
                    {
                        erreursError.Append("Le département de naissance du père et la commune de naissance du père ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref FatherBirthCountyTownConsistency, new List<String> { "ManagedFatherTownOfBirth", "ManagedFatherCountyOfBirth" }, columnName);
                }

                #endregion

                #region COR_026-A

                if (isWholeRecord || (columnName == "ManagedMotherTownOfBirth") || (columnName == "ManagedMotherCountyOfBirth"))
                {
                    if (!TownCountyMatches(managedMotherTownOfBirth, managedMotherCountyOfBirth))
                    {
                        erreursError.Append("Le département de naissance de la mère et la commune de naissance de la mère ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref MotherBirthCountyTownConsistency, new List<String> { "ManagedMotherTownOfBirth", "ManagedMotherCountyOfBirth" }, columnName);
                }

                #endregion

                #region COR_021 

                // Birth town against birth country. "99999" allows only empty or "99999"; any
                // other country except "00000", empty included, allows only empty or "00000"; with
                // "00000" the towns "00000" and "99999" are rejected, while the later town
                // requirement covers an empty town.
                if (isWholeRecord || (columnName == "ManagedTownOfBirth") || (columnName == "ManagedCountryOfBirth"))
                {
                    if (managedCountryOfBirth == "99999")
                    {
                        if ((managedTownOfBirth != "99999") && !string.IsNullOrEmpty(managedTownOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Commune doit être vide ou valoir « 99999 ».\n");
                        }
                    }
                    else if (managedCountryOfBirth != "00000")
                    {
                        if ((managedTownOfBirth != "00000") && !string.IsNullOrEmpty(managedTownOfBirth))
                        {
                            erreursError.Append("La commune de naissance et le pays de naissance ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedCountryOfBirth == "00000" && (managedTownOfBirth == "00000" || managedTownOfBirth == "99999"))
                    {
                        erreursError.Append("La commune de naissance et le pays de naissance ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthTownCountryConsistency, new List<String> { "ManagedTownOfBirth", "ManagedCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_022 

                // Father counterpart of COR_021, with messages naming the father.
                if (isWholeRecord || (columnName == "ManagedFatherTownOfBirth") || (columnName == "ManagedFatherCountryOfBirth"))
                {
                    if (managedFatherCountryOfBirth == "99999")
                    {
                        if ((managedFatherTownOfBirth != "99999") && !string.IsNullOrEmpty(managedFatherTownOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Commune doit être vide ou valoir « 99999 ».\n");
                        }
                    }
                    else if (managedFatherCountryOfBirth != "00000")
                    {
                        if ((managedFatherTownOfBirth != "00000") && !string.IsNullOrEmpty(managedFatherTownOfBirth))
                        {
                            erreursError.Append("La commune de naissance du père et le pays de naissance du père ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedFatherCountryOfBirth == "00000" && (managedFatherTownOfBirth == "00000" || managedFatherTownOfBirth == "99999"))
                    {
                        erreursError.Append("La commune de naissance du père et le pays de naissance du père ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthFatherTownCountryConsistency, new List<String> { "ManagedFatherTownOfBirth", "ManagedFatherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_036

                // The father's country of birth is required only in the combination of an empty
                // country, town "00000" and county "000"; the rule runs only for the country field
                // or the whole record.
                if (isWholeRecord || (columnName == "ManagedFatherCountryOfBirth"))
                {
                    if (string.IsNullOrEmpty(managedFatherCountryOfBirth) && managedFatherTownOfBirth == "00000" && managedFatherCountyOfBirth == "000")
                    {
                        erreursError.Append("Le pays de naissance du père est obligatoire.\n");
                    }
                    // Reuses the COR_022 list with three names. When the father's country is
                    // validated, COR_022's call has already left [town], so this call queues the
                    // father's town again.
                    PropertyChangedManager(ref BirthFatherTownCountryConsistency, new List<String> { "ManagedFatherTownOfBirth", "ManagedFatherCountyOfBirth", "ManagedFatherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_037

                // Mother counterpart of COR_036, using the mother's town-and-country tracking
                // list.
                if (isWholeRecord || (columnName == "ManagedMotherCountryOfBirth"))
                {
                    if (string.IsNullOrEmpty(managedMotherCountryOfBirth) && managedMotherTownOfBirth == "00000" && managedMotherCountyOfBirth == "000")
                    {
                        erreursError.Append("Le pays de naissance de la mère est obligatoire.\n");
                    }
                    PropertyChangedManager(ref BirthMotherTownCountryConsistency, new List<String> { "ManagedMotherTownOfBirth", "ManagedMotherCountyOfBirth", "ManagedMotherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_025

                // Mother counterpart of COR_021.
                if (isWholeRecord || (columnName == "ManagedMotherTownOfBirth") || (columnName == "ManagedMotherCountryOfBirth"))
                {
                    if (managedMotherCountryOfBirth == "99999")
                    {
                        if ((managedMotherTownOfBirth != "99999") && !string.IsNullOrEmpty(managedMotherTownOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Commune doit être vide ou valoir « 99999 ».\n");
                        }
                    }
                    else if (managedMotherCountryOfBirth != "00000")
                    {
                        if ((managedMotherTownOfBirth != "00000") && !string.IsNullOrEmpty(managedMotherTownOfBirth))
                        {
                            erreursError.Append("La commune de naissance de la mère et le pays de naissance de la mère ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedMotherCountryOfBirth == "00000" && (managedMotherTownOfBirth == "00000" || managedMotherTownOfBirth == "99999"))
                    {
                        erreursError.Append("La commune de naissance de la mère et le pays de naissance de la mère ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthMotherTownCountryConsistency, new List<String> { "ManagedMotherTownOfBirth", "ManagedMotherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_023

                // Birth county against birth country, mirroring COR_021 with three-character
                // codes: "99999" allows only an empty county or "999", other countries allow only
                // empty or "000", and "00000" rejects "000" and "999".
                if (isWholeRecord || (columnName == "ManagedCountyOfBirth") || (columnName == "ManagedCountryOfBirth"))
                {
                    if (managedCountryOfBirth == "99999")
                    {
                        if ((managedCountyOfBirth != "999") && !string.IsNullOrEmpty(managedCountyOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Département doit être vide ou valoir « 999 ».\n");
                        }
                    }
                    else if (managedCountryOfBirth != "00000")
                    {
                        if ((managedCountyOfBirth != "000") && !string.IsNullOrEmpty(managedCountyOfBirth))
                        {
                            erreursError.Append("Le département de naissance et le pays de naissance ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedCountryOfBirth == "00000" && (managedCountyOfBirth == "000" || managedCountyOfBirth == "999"))
                    {
                        erreursError.Append("Le département de naissance et le pays de naissance ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthCountyCountryConsistency, new List<String> { "ManagedCountyOfBirth", "ManagedCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_024

                // Father counterpart of COR_023.
                if (isWholeRecord || (columnName == "ManagedFatherCountyOfBirth") || (columnName == "ManagedFatherCountryOfBirth"))
                {
                    if (managedFatherCountryOfBirth == "99999")
                    {
                        if ((managedFatherCountyOfBirth != "999") && !string.IsNullOrEmpty(managedFatherCountyOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Département doit être vide ou valoir « 999 ».\n");
                        }
                    }
                    else if (managedFatherCountryOfBirth != "00000")
                    {
                        if ((managedFatherCountyOfBirth != "000") && !string.IsNullOrEmpty(managedFatherCountyOfBirth))
                        {
                            erreursError.Append("Le département de naissance du père et le pays de naissance du père ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedFatherCountryOfBirth == "00000" && (managedFatherCountyOfBirth == "000" || managedFatherCountyOfBirth == "999"))
                    {
                        erreursError.Append("Le département de naissance du père et le pays de naissance du père ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthFatherCountyCountryConsistency, new List<String> { "ManagedFatherCountyOfBirth", "ManagedFatherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_027 Bis

                // Mother counterpart of COR_023.
                if (isWholeRecord || (columnName == "ManagedMotherCountyOfBirth") || (columnName == "ManagedMotherCountryOfBirth"))
                {
                    if (managedMotherCountryOfBirth == "99999")
                    {
                        if ((managedMotherCountyOfBirth != "999") && !string.IsNullOrEmpty(managedMotherCountyOfBirth))
                        {
                            erreursError.Append("Si la valeur du champ Pays est « 99999 », le champ Département doit être vide ou valoir « 999 ».\n");
                        }
                    }
                    else if (managedMotherCountryOfBirth != "00000")
                    {
                        if ((managedMotherCountyOfBirth != "000") && !string.IsNullOrEmpty(managedMotherCountyOfBirth))
                        {
                            erreursError.Append("Le département de naissance de la mère et le pays de naissance de la mère ne sont pas cohérents.\n");
                        }
                    }
                    else if (managedMotherCountryOfBirth == "00000" && (managedMotherCountyOfBirth == "000" || managedMotherCountyOfBirth == "999"))
                    {
                        erreursError.Append("Le département de naissance de la mère et le pays de naissance de la mère ne sont pas cohérents.\n");
                    }
                    PropertyChangedManager(ref BirthMotherCountyCountryConsistency, new List<String> { "ManagedMotherCountyOfBirth", "ManagedMotherCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_028

                // Together with COR_023 this makes the county required, and neither "000" nor
                // "999", when the birth country is "00000".
                if (isWholeRecord || (columnName == "ManagedCountyOfBirth") || (columnName == "ManagedCountryOfBirth"))
                {
                    if (managedCountryOfBirth == "00000" && string.IsNullOrEmpty(managedCountyOfBirth))
                    {
                        erreursError.Append("Le département de naissance est obligatoire.\n");
                    }
                    PropertyChangedManager(ref BirthCountyCountryRequirement, new List<String> { "ManagedCountyOfBirth", "ManagedCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_029

                // Together with COR_021, a birth country "00000" requires a town that is neither
                // empty, "00000" nor "99999".
                if (isWholeRecord || (columnName == "ManagedTownOfBirth") || (columnName == "ManagedCountryOfBirth"))
                {
                    if (managedCountryOfBirth == "00000" && string.IsNullOrEmpty(managedTownOfBirth))
                    {
                        erreursError.Append("La commune de naissance est obligatoire.\n");
                    }
                    PropertyChangedManager(ref BirthTownCountryRequirement, new List<String> { "ManagedTownOfBirth", "ManagedCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_040

                // A birth country "00000", which the message calls France, forbids a foreign city
                // of birth; an empty country leaves the foreign city unchecked.
                if (isWholeRecord || (columnName == "ManagedForeignCityOfBirth") || (columnName == "ManagedCountryOfBirth"))
                {
                    if (managedCountryOfBirth == "00000" && !string.IsNullOrEmpty(managedForeignCityOfBirth))
                    {
                        erreursError.Append("Quand le pays de naissance est la France, la ville étrangère de naissance doit être vide.\n");
                    }
                    PropertyChangedManager(ref BirthForeignCityCountryRequirement, new List<String> { "ManagedForeignCityOfBirth", "ManagedCountryOfBirth" }, columnName);
                }

                #endregion

                #region COR_041

                // Home counterpart of COR_040, read from the backing fields.
                if (isWholeRecord || (columnName == "ManagedHomeAddressForeignCity") || (columnName == "ManagedHomeAddressCountry"))
                {
                    if (managedHomeAddressCountry == "00000" && !string.IsNullOrEmpty(managedHomeAddressForeignCity))
                    {
                        erreursError.Append("Quand le pays de rattachement est la France, la ville étrangère de rattachement doit être vide.\n");
                    }
                    PropertyChangedManager(ref HomeForeignCityCountryRequirement, new List<String> { "ManagedHomeAddressForeignCity", "ManagedHomeAddressCountry" }, columnName);
                }

                #endregion

                #region COR_042

                // Residence counterpart of COR_040.
                if (isWholeRecord || (columnName == "ManagedResidenceAddressForeignCity") || (columnName == "ManagedResidenceAddressCountry"))
                {
                    if (managedResidenceAddressCountry == "00000" && !string.IsNullOrEmpty(managedResidenceAddressForeignCity))
                    {
                        erreursError.Append("Quand le pays de Contact est la France, la ville étrangère de Contact doit être vide.\n");
                    }
                    PropertyChangedManager(ref ResidenceForeignCityCountryRequirement, new List<String> { "ManagedResidenceAddressForeignCity", "ManagedResidenceAddressCountry" }, columnName);
                }

                #endregion

                #region COR_045

                // Only "99999" is caught here; an empty nationality is left to the Required
                // attribute on the property.
                if (isWholeRecord || (columnName == "ManagedFirstNationality"))
                {
                    if (managedFirstNationality == "99999")
                    {
                        erreursError.Append("La nationalite ne peut pas être vide ou inconnue.\n");

                    }

                }

                #endregion

                #region COR_050

                // The name pattern allows hyphens anywhere; this rule adds only that the last
                // character may not be one.
                if (isWholeRecord || (columnName == "ManagedLastName"))
                {
                    if (!string.IsNullOrEmpty(managedLastName))
                    {
                        if (managedLastName.EndsWith("-"))
                        {
                            erreursError.Append("Le nom ne doit pas se terminer par un tiret.\n");
                        }
                    }

                }

                #endregion

                #region COR_051

                // Same trailing-hyphen rule for the first name.
                if (isWholeRecord || (columnName == "ManagedFirstName"))
                {
                    if (!string.IsNullOrEmpty(managedFirstName))
                    {
                        if (managedFirstName.EndsWith("-"))
                        {
                            erreursError.Append("Le prénom ne doit pas se terminer par un tiret.\n");
                        }
                    }
                }

                #endregion

                #endregion

                #region PARTIE ANTI-BOUCLE INFINIE
                // Raises the queued notifications only in a call that began with an empty queue.
                // The loop reads Count on every pass, so names appended by indexer calls made from
                // listeners during the loop are raised too; those nested calls start with a
                // non-empty queue and do not flush themselves.
                if (this.NbPropertyChanged == 0)
                {
                    for (int index = 0; index < this.ChangingProperties.Count; index++)
                    {
                        this.OnPropertyChanged(this.ChangingProperties[index]);
                    }
                    this.ChangingProperties.Clear();
                    // Raising the queue goes through the handler, which sets ModelChanged to true,
                    // so the value seen on entry is restored and re-notifications caused by
                    // validation do not count as edits.
                    this.ModelChanged = lastTimeModelChanged;
                }
                #endregion

                // Drops the final two characters. Messages ending in " \n" lose the space and line
                // break, AppendLine's Environment.NewLine is two characters on Windows, and
                // messages ending in ".\n" lose the period as well.
                return erreursError.Length == 0 ? null : erreursError.Remove(erreursError.Length - 2, 2).ToString();
            }
        }

        /// <summary>
        /// ModelChanged itself is private, so these three methods are how other classes set, clear
        /// and read the edit flag.
        /// </summary>
        public void ModelIsChanged()
        {
            ModelChanged = true;
        }



        public void ModelIsUnchanged()
        {
            ModelChanged = false;
        }

        public bool IsModelChanged()
        {
            return ModelChanged;
        }

        /// <summary>
        /// True when the property carries RequiredAttribute; LineIdentifier, CensusOrganism,
        /// ManagedBirthDate and the other fields marked Required qualify.
        /// </summary>
        public static bool RequiredProperty(PropertyInfo Property)
        {
            return Attribute.IsDefined(Property, typeof(RequiredAttribute));
        }
        #endregion

        /// <summary>
        /// Builds a model from a core BelmetiaDetail by assigning every property through its
        /// setter, flattening Managed, its HomeAddress and ResidenceAddress, ManagedFather and
        /// ManagedMother into the prefixed properties. Each setter raises PropertyChanged and sets
        /// ModelChanged, and the LineIdentifier setter registers the id in the static list.
        /// </summary>
        public static implicit operator FileDetailModel(BelmetiaDetail belmetiaDetail)
        {
            var fileDetailModel = new FileDetailModel()
            {
                AppliesForAnInternationalConvention = belmetiaDetail.AppliesForAnInternationalConvention,
                CensusCountry = belmetiaDetail.CensusCountry,
                CensusModality = belmetiaDetail.CensusModality,
                CensusOrganism = belmetiaDetail.CensusOrganism,
                Exemption = belmetiaDetail.Exemption,
                ForeignCensusCity = belmetiaDetail.ForeignCensusCity,
                LineIdentifier = belmetiaDetail.LineIdentifier,
                MaritalStatus = belmetiaDetail.MaritalStatus,
                NumberOfDependentChildren = belmetiaDetail.NumberOfDependentChildren,
                NumberOfSiblings = belmetiaDetail.NumberOfSiblings,
                Ward = belmetiaDetail.Ward,
                ManagedFirstName = belmetiaDetail.Managed.FirstName,
                ManagedFirstNationality = belmetiaDetail.Managed.FirstNationality,
                ManagedForeignCityOfBirth = belmetiaDetail.Managed.ForeignCityOfBirth,
                ManagedBirthDate = belmetiaDetail.Managed.BirthDate,
                ManagedCountryOfBirth = belmetiaDetail.Managed.CountryOfBirth,
                ManagedCountyOfBirth = belmetiaDetail.Managed.CountyOfBirth,
                ManagedEmail = belmetiaDetail.Managed.Email,
                ManagedLandlinePhoneNumber = belmetiaDetail.Managed.LandlinePhoneNumber,
                ManagedLastName = belmetiaDetail.Managed.LastName,
                ManagedMobilePhoneNumber = belmetiaDetail.Managed.MobilePhoneNumber,
                ManagedName = belmetiaDetail.Managed.Name,
                ManagedSecondNationality = belmetiaDetail.Managed.SecondNationality,
                ManagedSex = belmetiaDetail.Managed.Sex,
                ManagedTownOfBirth = belmetiaDetail.Managed.TownOfBirth,
                ManagedFatherBirthDate = belmetiaDetail.ManagedFather.BirthDate,
                ManagedFatherCountryOfBirth = belmetiaDetail.ManagedFather.CountryOfBirth,
                ManagedFatherCountyOfBirth = belmetiaDetail.ManagedFather.CountyOfBirth,
                ManagedFatherFirstName = belmetiaDetail.ManagedFather.FirstName,
                ManagedFatherFirstNationality = belmetiaDetail.ManagedFather.FirstNationality,
                ManagedFatherForeignCityOfBirth = belmetiaDetail.ManagedFather.ForeignCityOfBirth,
                ManagedFatherLastName = belmetiaDetail.ManagedFather.LastName,
                ManagedFatherTownOfBirth = belmetiaDetail.ManagedFather.TownOfBirth,
                ManagedMotherBirthDate = belmetiaDetail.ManagedMother.BirthDate,
                ManagedMotherCountryOfBirth = belmetiaDetail.ManagedMother.CountryOfBirth,
                ManagedMotherCountyOfBirth = belmetiaDetail.ManagedMother.CountyOfBirth,
                ManagedMotherFirstName = belmetiaDetail.ManagedMother.FirstName,
                ManagedMotherFirstNationality = belmetiaDetail.ManagedMother.FirstNationality,
                ManagedMotherForeignCityOfBirth = belmetiaDetail.ManagedMother.ForeignCityOfBirth,
                ManagedMotherLastName = belmetiaDetail.ManagedMother.LastName,
                ManagedMotherTownOfBirth = belmetiaDetail.ManagedMother.TownOfBirth,
                ManagedHomeAddressCity = belmetiaDetail.Managed.HomeAddress.City,
                ManagedHomeAddressCountry = belmetiaDetail.Managed.HomeAddress.Country,
                ManagedHomeAddressForeignCity = belmetiaDetail.Managed.HomeAddress.ForeignCity,
                ManagedHomeAddressLine1 = belmetiaDetail.Managed.HomeAddress.Line1,
                ManagedHomeAddressLine2 = belmetiaDetail.Managed.HomeAddress.Line2,
                ManagedHomeAddressLine3 = belmetiaDetail.Managed.HomeAddress.Line3,
                ManagedHomeAddressTown = belmetiaDetail.Managed.HomeAddress.Town,
                ManagedResidenceAddressCity = belmetiaDetail.Managed.ResidenceAddress.City,
                ManagedResidenceAddressCountry = belmetiaDetail.Managed.ResidenceAddress.Country,
                ManagedResidenceAddressForeignCity = belmetiaDetail.Managed.ResidenceAddress.ForeignCity,
                ManagedResidenceAddressLine1 = belmetiaDetail.Managed.ResidenceAddress.Line1,
                ManagedResidenceAddressLine2 = belmetiaDetail.Managed.ResidenceAddress.Line2,
                ManagedResidenceAddressLine3 = belmetiaDetail.Managed.ResidenceAddress.Line3,
                ManagedResidenceAddressTown = belmetiaDetail.Managed.ResidenceAddress.Town
            };
            // Clears the flag the initializer's setters raised, so a freshly loaded record reads
            // as unchanged.
            fileDetailModel.ModelIsUnchanged();
            return fileDetailModel;

        }

        /// <summary>
        /// Value equality over this class's public properties, skipping any name BaseModel also
        /// exposes and any indexer. Values are compared by ToString, so IsExcluded counts while the
        /// private ModelChanged flag does not; two nulls match and a single null does not.
        /// </summary>
        public override bool Equals(object parameter)
        {
            if (this.GetType() != parameter.GetType())
            {
                return false;
            }
            FileDetailModel other = (FileDetailModel)parameter;
            var AllProperties = other.GetType().GetProperties(); // toutes propriétés
            var BasedProperties = typeof(Belmetia.Core.Base.BaseModel).GetProperties(); // propriétés de BaseModel qu'il faudra enlever
            var ThisProperties = AllProperties.ToList();
            foreach (var property in BasedProperties)
            {
                ThisProperties = ThisProperties.Where(x => x.Name != property.Name).ToList(); // Ici, un .ToList à la place du .ToArray pour éviter un tas de problèmes plus loin (GetIndexParameters par exemple)
            }
            AllProperties = ThisProperties.ToArray();
            foreach (var prop in AllProperties)
            {
                if (this.GetType().GetProperty(prop.Name).GetIndexParameters().Length == 0) //On ne va pas comparer les indexers (item[])
                {
                    if ((this.GetType().GetProperty(prop.Name).GetValue(this, null) == null) && (other.GetType().GetProperty(prop.Name).GetValue(other, null) == null))
                    {
                        continue;
                    }
                    if ((this.GetType().GetProperty(prop.Name).GetValue(this, null) == null) || (other.GetType().GetProperty(prop.Name).GetValue(other, null) == null))
                    {
                        return false;
                    }
                    if (this.GetType().GetProperty(prop.Name).GetValue(this, null).ToString() != other.GetType().GetProperty(prop.Name).GetValue(other, null).ToString())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies every public property whose name BaseModel does not also expose from source into
        /// this instance through reflection. Setters run for each value, so PropertyChanged fires
        /// per property and the LineIdentifier setter swaps this instance's old id for the source's
        /// in the static list.
        /// </summary>
        public void Copy(FileDetailModel source)
        {
            var AllProperties = source.GetType().GetProperties(); // toutes propriétés
            var BasedProperties = typeof(Belmetia.Core.Base.BaseModel).GetProperties(); // propriétés de BaseModel qu'il faudra enlever
            var ThisProperties = AllProperties.ToList();
            foreach (var property in BasedProperties)
            {
                ThisProperties = ThisProperties.Where(x => x.Name != property.Name).ToList(); // Ici, un .ToList à la place du .ToArray pour éviter un tas de problèmes plus loin (GetIndexParameters par exemple)
            }
            AllProperties = ThisProperties.ToArray();
            foreach (PropertyInfo prop in AllProperties)
            {
                this.GetType().GetProperty(prop.Name).SetValue(this, source.GetType().GetProperty(prop.Name).GetValue(source, null), null);
            }
            // Undoes the ModelChanged that each copied setter set through the handler.
            this.ModelIsUnchanged();
        }

        /// <summary>
        /// Builds the core record from the model, regrouping the flat properties into a Person with
        /// HomeAddress and ResidenceAddress for the managed person and two Persons for the parents.
        /// The parents receive only name, birth and first-nationality fields, and IsExcluded is not
        /// carried over.
        /// </summary>
        public static implicit operator BelmetiaDetail(FileDetailModel fileDetailModel)
        {
            var belmetiaDetail = new BelmetiaDetail()
            {
                AppliesForAnInternationalConvention = fileDetailModel.AppliesForAnInternationalConvention,
                CensusCountry = fileDetailModel.CensusCountry,
                CensusModality = fileDetailModel.CensusModality,
                CensusOrganism = fileDetailModel.CensusOrganism,
                Exemption = fileDetailModel.Exemption,
                ForeignCensusCity = fileDetailModel.ForeignCensusCity,
                LineIdentifier = fileDetailModel.LineIdentifier,
                MaritalStatus = fileDetailModel.MaritalStatus,
                NumberOfDependentChildren = fileDetailModel.NumberOfDependentChildren,
                NumberOfSiblings = fileDetailModel.NumberOfSiblings,
                Ward = fileDetailModel.Ward,
                Managed = new Person()
                {
                    FirstName = fileDetailModel.ManagedFirstName,
                    FirstNationality = fileDetailModel.ManagedFirstNationality,
                    ForeignCityOfBirth = fileDetailModel.ManagedForeignCityOfBirth,
                    BirthDate = fileDetailModel.ManagedBirthDate,
                    CountryOfBirth = fileDetailModel.ManagedCountryOfBirth,
                    CountyOfBirth = fileDetailModel.ManagedCountyOfBirth,
                    Email = fileDetailModel.ManagedEmail,
                    LandlinePhoneNumber = fileDetailModel.ManagedLandlinePhoneNumber,
                    LastName = fileDetailModel.ManagedLastName,
                    MobilePhoneNumber = fileDetailModel.ManagedMobilePhoneNumber,
                    Name = fileDetailModel.ManagedName,
                    SecondNationality = fileDetailModel.ManagedSecondNationality,
                    Sex = fileDetailModel.ManagedSex,
                    TownOfBirth = fileDetailModel.ManagedTownOfBirth,
                    HomeAddress = new Address()
                    {
                        City = fileDetailModel.ManagedHomeAddressCity,
                        Country = fileDetailModel.ManagedHomeAddressCountry,
                        ForeignCity = fileDetailModel.ManagedHomeAddressForeignCity,
                        Line1 = fileDetailModel.ManagedHomeAddressLine1,
                        Line2 = fileDetailModel.ManagedHomeAddressLine2,
                        Line3 = fileDetailModel.ManagedHomeAddressLine3,
                        Town = fileDetailModel.ManagedHomeAddressTown
                    },
                    ResidenceAddress = new Address()
                    {
                        City = fileDetailModel.ManagedResidenceAddressCity,
                        Country = fileDetailModel.ManagedResidenceAddressCountry,
                        ForeignCity = fileDetailModel.ManagedResidenceAddressForeignCity,
                        Line1 = fileDetailModel.ManagedResidenceAddressLine1,
                        Line2 = fileDetailModel.ManagedResidenceAddressLine2,
                        Line3 = fileDetailModel.ManagedResidenceAddressLine3,
                        Town = fileDetailModel.ManagedResidenceAddressTown
                    }
                },
                ManagedFather = new Person()
                {
                    BirthDate = fileDetailModel.ManagedFatherBirthDate,
                    CountryOfBirth = fileDetailModel.ManagedFatherCountryOfBirth,
                    CountyOfBirth = fileDetailModel.ManagedFatherCountyOfBirth,
                    FirstName = fileDetailModel.ManagedFatherFirstName,
                    FirstNationality = fileDetailModel.ManagedFatherFirstNationality,
                    ForeignCityOfBirth = fileDetailModel.ManagedFatherForeignCityOfBirth,
                    LastName = fileDetailModel.ManagedFatherLastName,
                    TownOfBirth = fileDetailModel.ManagedFatherTownOfBirth
                },
                ManagedMother = new Person()
                {
                    BirthDate = fileDetailModel.ManagedMotherBirthDate,
                    CountryOfBirth = fileDetailModel.ManagedMotherCountryOfBirth,
                    CountyOfBirth = fileDetailModel.ManagedMotherCountyOfBirth,
                    FirstName = fileDetailModel.ManagedMotherFirstName,
                    FirstNationality = fileDetailModel.ManagedMotherFirstNationality,
                    ForeignCityOfBirth = fileDetailModel.ManagedMotherForeignCityOfBirth,
                    LastName = fileDetailModel.ManagedMotherLastName,
                    TownOfBirth = fileDetailModel.ManagedMotherTownOfBirth
                }
            };
            return belmetiaDetail;
        }

        /// <summary>
        /// Plain flag with no validation or notification; Equals and Copy include it, but neither
        /// conversion to or from BelmetiaDetail does.
        /// </summary>
        public bool IsExcluded { get; set; }

        /// <summary>
        /// Cette fonction vérifie grâce aux informations qu'elle prend en entrée si le contenu des 3 lignes venant de l'utilisateur sont vides ou non.
        /// Si au moins une ligne est renseignée alors que le champ demandé est vide, 
        /// elle renvoie le string d'erreur spécifiée par le type d'adresse souhaité en entrée, sinon null.
        /// </summary>
        private string testSiLigneAdresseNonVide(string nomLigne1, string nomLigne2, string nomLigne3, string columnName, string typeAdresse)
        {
            var ligne1 = (string)this.GetType().GetProperty(nomLigne1).GetValue(this, null);
            var ligne2 = (string)this.GetType().GetProperty(nomLigne2).GetValue(this, null);
            var ligne3 = (string)this.GetType().GetProperty(nomLigne3).GetValue(this, null);
            var typeAdresseColonne = (string)this.GetType().GetProperty(columnName).GetValue(this, null);

            // columnName here is the address field being checked, town, postal code or country,
            // which in the whole-record pass is not the property that triggered validation.
            if ((!string.IsNullOrEmpty(ligne1) || !string.IsNullOrEmpty(ligne2) || !string.IsNullOrEmpty(ligne3)) && string.IsNullOrEmpty(typeAdresseColonne))
            {
                return "Si une ligne de l'adresse de " + typeAdresse + " est non vide, la commune, le code postal et le pays de Contact " + typeAdresse + " doivent être renseignés \n";
            }

            // Returning null is enough for callers, because StringBuilder.Append with a null
            // string appends nothing.
            return null;
        }

        /// <summary>
        /// Cette fonction vérifie que le code postal de l'administré correspond bien à la commune
        /// </summary>
        private string testerSiCodePostalCorrespondCommune(string codePostalProperty, string communeProperty)
        {
            var codePostalProp = this.GetType().GetProperty(codePostalProperty);
            var communeProp = this.GetType().GetProperty(communeProperty);
            var codePostReside = (string)codePostalProp.GetValue(this, null);
            var communeReside = (string)communeProp.GetValue(this, null);
            var texteErreur = "Les champs " + codePostalProp.GetDescription() + " et " + communeProp.GetDescription() + " sont incohérents \n";
            // The emptiness comparison short-circuits the ||, so ZipCodeCityMatches only sees
            // pairs that are both empty or both filled. A postal code with an empty town is
            // reported without any lookup; both filled but not registered together is reported
            // after the table join.
            if ((string.IsNullOrEmpty(codePostReside) != string.IsNullOrEmpty(communeReside)) || !ZipCodeCityMatches(codePostReside, communeReside))
            {
                return texteErreur;
            }
            return null;
        }

        /// <summary>
        /// Cette fonction renvoie le texte d'erreur si le pays sélectionné est inconnu sinon elle renvoie null
        /// </summary>
        private string testSiPaysDifferentInconnu(string pays, string typeAdresse)
        {
            var paysReside = (string)this.GetType().GetProperty(pays).GetValue(this, null);
            // Only "99999" is reported, which the message calls an unknown country; empty values
            // pass here and are left to other rules.
            if (!string.IsNullOrEmpty(paysReside) && paysReside == "99999")
            {
                return "Pour être valide l'adresse de " + typeAdresse + " doit avoir un pays différent d'inconnu \n";
            }
            return null;
        }
    }
}
