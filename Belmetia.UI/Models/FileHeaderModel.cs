/*
 * Holds the editable header fields of a loaded file as strings bound to the view, and reports
 * their errors through the string indexer. The indexer first runs the data annotation attributes
 * by reflection. It then adds lookups against the county, zip code, town and format dictionaries,
 * a line count and a first-line/last-line comparison that both read the file at fileFullPath, and
 * a town–county consistency check. That check queues the paired property in ChangingProperties,
 * and the indexer call that started with an empty queue raises PropertyChanged for each queued
 * name and then clears it. The implicit operators convert to and from BelmetiaHeader, and CopyFrom
 * copies public properties by reflection.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using Belmetia.Core.Base;
using Belmetia.Core.Dictionnaries;
using Belmetia.Core.Entities;

namespace Belmetia.UI.Models
{
    public class FileHeaderModel : BaseModel
    {
        private string fileFullPath;
        private string fileName;
        private string censusYear;
        private string censusTrimester;
        private string censusTown;
       
        private string censusCounty;
        private string zipCode;
        private string fileNumber;
        private string versionNumber;
        private string managerName;
        private string managerPhone;
        private string managerEmail;
        private string managedCount;
        private string fileFormat;
        private string formatVersion;
        private List<String> CensusCountyTownConsistency = new List<String>();
        /// <summary>
        /// Snapshot of ChangingProperties.Count taken at the start of each indexer call; zero means
        /// this call owns the flush of queued notifications at its end.
        /// </summary>
        private int NbPropertyChanged = 0;
        /// <summary>
        /// Names whose PropertyChanged is raised later by the indexer so that a dependent column is
        /// re-validated; Contains checks keep each name in the list once.
        /// </summary>
        private List<string> ChangingProperties = new List<string>(); 


        #region Getter Setter

        /// <summary>
        /// Private, so the whole-object reflection pass in the indexer and CopyFrom both skip it;
        /// it is set through the BelmetiaHeader conversion and supplies the path that the
        /// file-reading checks open.
        /// </summary>
        private string FileFullPath
        {
            get { return fileFullPath; }
            set {
                fileFullPath = value;
                OnPropertyChanged("FileName");
            }
        }

        [Required(ErrorMessage = "Le nom du fichier est obligatoire")]
        public string FileName {
            get { return fileName; }
            set {
                fileName = value;
                OnPropertyChanged("FileName");
            }
        }

        [Required(ErrorMessage = "L'année de recensement est obligatoire")]
        [RegularExpression("^[0-9]{4}$", ErrorMessage = "L'année de recensement n'est pas valide")]
        public string CensusYear {
            get { return censusYear; }
            set {
                censusYear = value;
                OnPropertyChanged("CensusYear");
            }
        }

        [Required(ErrorMessage = "Le trimestre de recensement est obligatoire")]
        [RegularExpression("^[1-4]{1}$", ErrorMessage = "Le trimestre doit être compris entre 1 et 4")]
        public string CensusTrimester {
            get { return censusTrimester; }
            set {
                censusTrimester = value;
                OnPropertyChanged("CensusTrimester");
            }
        }

        [Required(ErrorMessage = "La commune de recensement est obligatoire")]
        [RegularExpression("^[0-9abAB]{5}$", ErrorMessage = "La commune de recensement n'est pas valide")]
        public string CensusTown {
            get { return censusTown; }
            set {
                censusTown = value;
                OnPropertyChanged("CensusTown");
            }
        }

        /// <summary>
        /// Static, so every instance shares it, and it holds whichever CensusCounty value was
        /// assigned last on any of them.
        /// </summary>
        public static string CountyCensus { get; set; }

        [Required(ErrorMessage = "Le département de recensement est obligatoire")]
        [RegularExpression("^[0-9abAB]{3}$", ErrorMessage = "Le département de recensement n'est pas valide")]
        public string CensusCounty
        {
            get { return censusCounty; }
            set {
                censusCounty = value;
                CountyCensus = value;
                OnPropertyChanged("CountyCensus");
                OnPropertyChanged("CensusCounty");
            }
        }

        [Required(ErrorMessage = "Le code postal est obligatoire")]
        [RegularExpression("^[0-9]{5}$", ErrorMessage = "Le code postal n'est pas valide")] 
        public string ZipCode {
            get { return zipCode; }
            set {
                zipCode = value;
                OnPropertyChanged("ZipCode");
            }
        }

        [Required(ErrorMessage = "Le numéro de fichier est obligatoire")]
        [RegularExpression("^\\d{1,2}$", ErrorMessage = "Le numéro de fichier n'est pas valide")]
        public string FileNumber {
            get { return fileNumber; }
            set {
                fileNumber = value;
                OnPropertyChanged("FileNumber");
            }
        }

        [Required(ErrorMessage = "Le numéro de version est obligatoire")]
        [RegularExpression("^\\d{1,2}$", ErrorMessage = "Le numéro de version n'est pas valide")]
        public string VersionNumber {
            get { return versionNumber; }
            set {
                versionNumber = value;
                OnPropertyChanged("VersionNumber");
            }
        }

        [Required(ErrorMessage = "Le nom du responsable est obligatoire")]
        [StringLength(40, ErrorMessage = "Le nom du responsable contient trop de caractères")]
        [RegularExpression("^[a-zA-ZàáâãäåçèéêëìíîïðòóôõöùúûüýÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßæñøþ\\-\\s]{0,50}$", ErrorMessage = "Le nom du responsable n'est pas valide")]
        public string ManagerName {
            get { return managerName; }
            set {
                managerName = value;
                OnPropertyChanged("ManagerName");
            }
        }

        /// <summary>
        /// RegularExpression accepts null or empty values, so without Required the phone may be
        /// left blank; only a filled value must be exactly ten digits.
        /// </summary>
        [RegularExpression("^[0-9]{10}$", ErrorMessage = "Le téléphone du responsable n'est pas valide")]
        public string ManagerPhone {
            get { return managerPhone; }
            set {
                managerPhone = value;
                OnPropertyChanged("ManagerPhone");
            }
        }

        [StringLength(100, ErrorMessage = "L'adresse email du responsable contient trop de caractères")]
        [RegularExpression(@"^[a-zA-Z0-9]+([\.\-_][a-zA-Z0-9]+)*@[a-zA-Z0-9]+([\.\-][a-zA-Z0-9]+)*(\.[a-zA-Z]{2,20})$", ErrorMessage = "L'adresse email du responsable n'est pas valide")]
        public string ManagerEmail {
            get { return managerEmail; }
            set {
                managerEmail = value;
                OnPropertyChanged("ManagerEmail");
            }
        }

        [Required(ErrorMessage = "Le nombre d'administrés est obligatoire")]
        public string ManagedCount {
            get { return managedCount; }
            set {
                managedCount = value;
                OnPropertyChanged("ManagedCount");
            }
        }

        public string FileFormat {
            get { return fileFormat; }
            set {
                fileFormat = value;
                OnPropertyChanged("FileFormat");
            }
        }

        public string FormatVersion {
            get { return formatVersion; }
            set {
                formatVersion = value;
                OnPropertyChanged("FormatVersion");
            }
        }

        #endregion

        #region IDataErrorInfo Implementation

      

        /// <summary>
        /// Queues the other member of a property pair for re-notification. An empty columnName does
        /// nothing. Otherwise, when the saved list is empty, the fallback list stands in;
        /// columnName is removed from it and the first name left, if any, is added to
        /// ChangingProperties once. For example, with {CensusTown, CensusCounty} and columnName
        /// "CensusTown", "CensusCounty" is queued.
        /// </summary>
        private void PropertyChangedManager(List<string> List_sauvegarde, List<string> Liste_if_vide, string columnName)
        {

            if (!string.IsNullOrEmpty(columnName))
            {
                if (List_sauvegarde.Count == 0)
                {
                    List_sauvegarde = Liste_if_vide;
                }
                List_sauvegarde.Remove(columnName);
                if (List_sauvegarde.Count > 0)
                {
                    string nom_propriete = List_sauvegarde[0];
                    if (!ChangingProperties.Contains(nom_propriete))
                    {
                        ChangingProperties.Add(nom_propriete);
                    }
                }
            }

        }

        /// <summary>
        /// Returns every error for columnName, or for all checks when columnName is null or empty,
        /// as one string of line-separated messages, or null when nothing failed. A whitespace-only
        /// name runs the attribute pass over all properties but none of the later checks, because
        /// those test IsNullOrEmpty or exact names.
        /// </summary>
        public override string this[string columnName] {
            get {
                StringBuilder error = new StringBuilder();
                // Taken before any check can queue names, so a call made while another call's
                // flush is running sees a non-zero count and only appends.
                NbPropertyChanged = ChangingProperties.Count;
                #region Validate attributes
                if (!string.IsNullOrWhiteSpace(columnName)) {
                    // Each failing attribute adds its own message, and the lookups below add more,
                    // so one value can produce several messages; for example, ZipCode "1234" fails
                    // the regex attribute and then the zip code lookup.
                    var prop = GetType().GetProperty(columnName);
                    var validationAttributes = prop.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();
                    foreach (var attribute in validationAttributes) {
                        try {
                            // Validate throws ValidationException on failure, and the catch turns
                            // that into the attribute's message. Required fails on null, empty or
                            // whitespace text, while RegularExpression and StringLength accept
                            // null, so optional fields pass when blank.
                            attribute.Validate(prop.GetValue(this, null), columnName);
                        } catch {
                            error.Append(attribute.ErrorMessage + Environment.NewLine);
                        }
                    }
                }

                else {
                    // GetProperties returns public instance and static properties, inherited ones
                    // included; only those carrying validation attributes add messages, and the
                    // private FileFullPath is left out.
                    var props = GetType().GetProperties();
                    foreach (var prop in props) {
                        var validationAttributes = prop.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();
                        foreach (var attribute in validationAttributes) {
                            try {
                                attribute.Validate(prop.GetValue(this, null), columnName);
                            } catch {
                                error.Append(attribute.ErrorMessage + Environment.NewLine);
                            }
                        }
                    }
                }
                #endregion

                if (string.IsNullOrEmpty(columnName) || columnName == "CensusYear") {
                    if (!string.IsNullOrEmpty(censusYear)) {
                        short year;
                        // Non-numeric years are left to the regex attribute; a parsed year outside
                        // 2014–2050 adds a message, for example "2013" or "2051".
                        if (short.TryParse(censusYear, out year) && (year < 2014 || year > 2050))
                            error.Append("L'année de recensement doit être comprise entre 2014 et 2050\n");
                    }
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "CensusCounty") {
                    if (censusCounty == null || !County.IdToCounty.ContainsKey(censusCounty))
                        error.Append("Le département de recensement n'a pas pu être identifié\n");
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "ZipCode") {
                    if (zipCode == null || !ZipCodes.ZipCodeToTown.ContainsKey(zipCode))
                        error.Append("Le code postal de la commune de recensement n'a pas pu être identifié\n");
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "CensusTown") {
                    if (censusTown == null || !City.INSEEActiveToTown.ContainsKey(censusTown))
                        error.Append("La commune de recensement n'a pas pu être identifié\n");
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "ManagedCount") {
                    if (!string.IsNullOrEmpty(ManagedCount))
                    {//Note : Il s'agit en principe de la première ligne d'administré mais comme elle corresponde à un doublon, on considère la seconde
                        // Re-reads the whole file each time this column is validated. The file
                        // needs at least one line.
                        string[] lineList = File.ReadAllLines(fileFullPath);
                        // Total lines minus two; a 12-line file gives 10, or 9 when the last line
                        // also starts with "@PEH".
                        int managedCountNo = lineList.Length - 2; //On retire la première ligne (commençant par "@PEH") et celle à afficher
                        string lastLine = lineList[lineList.Length - 1];
                        if (lastLine.StartsWith("@PEH"))
                        { //Cas ou il y a un écart de 3 entre managedCount et le nombre de ligne réel (doublon)
                            managedCountNo = lineList.Length - 3;
                        }
                        // ManagedCount has only Required, so a non-numeric value or one above
                        // 32767 is reported as not matching.
                        short managedCount;
                        if (!(short.TryParse(ManagedCount, out managedCount) && managedCount == managedCountNo))
                            error.Append(String.Format("Le champ \"nombre d'administrés\" ne correspond pas au nombre de lignes. {0} adminitrés dans le fichier\n", managedCountNo));
                    }
                }

                if (string.IsNullOrEmpty(columnName) || columnName == "FileName") {
                    // The same file is read again, independently of the ManagedCount check; the
                    // first line is compared with the last line, or with the line before it when
                    // the last begins with "@PEH".
                    string[] lineList = File.ReadAllLines(fileFullPath);
                    string firstLine = lineList[0];
                    string lastLine = lineList[lineList.Length - 1];
                    if (lastLine.StartsWith("@PEH"))
                    {
                        lastLine = lineList[lineList.Length - 2];
                    }

                    // Both lines drop their first four characters before the comparison, so each
                    // line needs at least four characters for Substring(4).
                    string firstLineWithoutIdentifier = firstLine.Substring(4);

                    if (!(firstLineWithoutIdentifier == lastLine.Substring(4))) {
                        // Counts the matching leading characters after the prefix and adds 5 to
                        // get the 1-based position of the first difference in the full line. For
                        // example, "@PEHABCD" against "@PEFABXD" matches 2 characters, giving
                        // position 7, where C and X differ. When one line is a prefix of the
                        // other, Zip stops at the shorter one and the position points just past
                        // its end.
                        int wrongIndex = firstLineWithoutIdentifier.Zip(lastLine.Substring(4), (c1, c2) => c1 == c2).TakeWhile(b => b).Count() + 5;
                        error.Append(String.Format("Les lignes d'entête et de fin de fichier doivent être identiques à l'exception des 4 premiers caractères or le caractère à la position {0} est différent !\n", wrongIndex));
                    }
                }
       
                if (string.IsNullOrEmpty(columnName) || columnName == "FileFormat" || columnName == "FormatVersion") {
                    // The format name must be a known key and the version must be one of its
                    // listed values; the check runs for either column because the two are judged
                    // together.
                    if (!FormatVersionHeaderBelmetia.FormatVersionHeaderBelmetiaDico.ContainsKey(fileFormat) || !FormatVersionHeaderBelmetia.FormatVersionHeaderBelmetiaDico[fileFormat].Contains(formatVersion))
                    {
                        error.Append("Le format du fichier est incorrect : Le format " + fileFormat + " de version " + formatVersion+" est inconnu\n");
                    }
                }
                
                if (string.IsNullOrEmpty(columnName) || columnName == "CensusTown" || columnName == "CensusCounty") {
                    if (!string.IsNullOrEmpty(censusCounty))
                    {
                        // A town or county missing from the lookups raises no error here,
                        // because the earlier checks already report it.
                        if (censusTown?.Length >= 3)
                        {
                            if (City.INSEEToDistrictCode.ContainsKey(censusTown) && County.countyINSEEtoID.ContainsKey(censusCounty))
                            {
                                string districtCode = City.INSEEToDistrictCode[censusTown];
                                string countyIdFromConverter = County.countyINSEEtoID[censusCounty];
                                // The town maps to a district code and the district maps to a
                                // county ID, which must equal the ID mapped from the entered
                                // county; a district absent from the table also counts as
                                // incoherent.
                                bool incoherence = !TownCounty.townCountyToID.ContainsKey(districtCode) || TownCounty.townCountyToID[districtCode] != countyIdFromConverter;
                                if (incoherence)
                                {
                                    error.Append("Une incohérence a été détectée entre le code INSEE et le département de la commune de recensement\n");
                                }
                            }

                            // Validating either the town or the county queues the other one, so
                            // PropertyChanged is raised for it at the flush below and a bound
                            // field can re-read its error.
                            PropertyChangedManager(CensusCountyTownConsistency, new List<string> { "CensusTown", "CensusCounty" }, columnName);
                        }
                    }
                }

                // Only the call that started with an empty queue flushes it. The for loop re-reads
                // Count, so names appended while the loop runs are raised too before Clear.
                if(NbPropertyChanged == 0)
                {
                    for (int i = 0; i < ChangingProperties.Count; i++ )
                    {
                        string nom_propriete = ChangingProperties[i];
                        OnPropertyChanged(nom_propriete);
                    }
                    ChangingProperties.Clear();
                }
                // Drops the last character, which is the '\n' ending the final message, and
                // returns null to mean no error, as IDataErrorInfo expects.
                return error.Length == 0 ? null : error.Remove(error.Length - 1, 1).ToString();
            }
        }
        #endregion

        /// <summary>
        /// Copies each public property of source onto this instance by name, skipping the names of
        /// BaseModel's public properties. Values go through the normal setters, so PropertyChanged
        /// fires for each one and CensusCounty also updates the shared CountyCensus. The private
        /// FileFullPath is not copied, so the file-based checks keep this instance's own path.
        /// </summary>
        public void CopyFrom(FileHeaderModel source) {
            PropertyInfo[] sourceProperties = source.GetType().GetProperties();
            PropertyInfo[] baseProperties = typeof(BaseModel).GetProperties();
            var list = sourceProperties.ToList();
            foreach (var property in baseProperties) {
                list = list.Where(x => x.Name != property.Name).ToList();
            }
            foreach (var propertyInfo in list) {
                GetType().GetProperty(propertyInfo.Name).SetValue(this, source.GetType().GetProperty(propertyInfo.Name).GetValue(source, null), null);
            }

        }

        #region Converter

        /// <summary>
        /// Numbers become strings through ToString, and a null Manager leaves the three manager
        /// fields null; the private FileFullPath setter is reachable here, so this conversion is
        /// where the path for the file checks comes in.
        /// </summary>
        public static implicit operator FileHeaderModel(BelmetiaHeader belmetiaHeader)
        {
            FileHeaderModel result = new FileHeaderModel {
                CensusCounty = belmetiaHeader.CensusCounty,
                CensusTown = belmetiaHeader.CensusTown,
                CensusTrimester = belmetiaHeader.CensusTrimester.ToString(),
                CensusYear = belmetiaHeader.CensusYear.ToString(),
                FileName = belmetiaHeader.FileName,
                FileFullPath = belmetiaHeader.FileFullPath,
                FileNumber = belmetiaHeader.FileNumber.ToString(),
                ManagedCount = belmetiaHeader.ManagedCount.ToString(),
                ManagerEmail = belmetiaHeader.Manager != null ? belmetiaHeader.Manager.Email : null,
                ManagerName = belmetiaHeader.Manager != null ? belmetiaHeader.Manager.Name : null,
                ManagerPhone = belmetiaHeader.Manager != null ? belmetiaHeader.Manager.Phone : null,
                VersionNumber = belmetiaHeader.VersionNumber.ToString(),
                ZipCode = belmetiaHeader.ZipCode,
                FileFormat = belmetiaHeader.FileFormat,
                FormatVersion = belmetiaHeader.FormatVersion
            };
            return result;
        }

        public static implicit operator BelmetiaHeader(FileHeaderModel fileHeaderModel)
        {
            // short.Parse on trimester, year, file number, managed count and version number throws
            // for null, non-numeric or out-of-range text, so these fields must hold valid numbers,
            // as their validation requires. Manager is always a new Person, even when all three of
            // its fields are null.
            BelmetiaHeader result = new BelmetiaHeader {
                CensusCounty = fileHeaderModel.CensusCounty,
                CensusTown = fileHeaderModel.CensusTown,
                CensusTrimester = short.Parse(fileHeaderModel.CensusTrimester),
                CensusYear = short.Parse(fileHeaderModel.CensusYear),
                FileName = fileHeaderModel.FileName,
                FileNumber = short.Parse(fileHeaderModel.FileNumber),
                FileFullPath = fileHeaderModel.FileFullPath,
                ManagedCount = short.Parse(fileHeaderModel.ManagedCount),
                Manager = new Person {
                    Email = fileHeaderModel.ManagerEmail,
                    Name = fileHeaderModel.ManagerName,
                    Phone = fileHeaderModel.ManagerPhone
                },
                ZipCode = fileHeaderModel.ZipCode,
                FormatVersion = fileHeaderModel.FormatVersion,
                FileFormat = fileHeaderModel.FileFormat,
                VersionNumber = short.Parse(fileHeaderModel.VersionNumber)
            };
            return result;
        }
        #endregion
    }

   
}
