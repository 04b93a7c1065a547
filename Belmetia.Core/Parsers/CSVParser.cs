/*
 * Reads, validates and rewrites semicolon-separated census files. Each file starts with an @DEB
 * header row, continues with content rows, ends with an @FIN row and may carry a trailing @PEH
 * row. Validate infers the file structure from the header's width and format tag and from each
 * content row's width, stores it in InputFile.Structure, and throws ParserValidationException with
 * the failing row numbers. Parse first rewrites the file trimmed and without blank lines, then
 * validates it and maps every row into a BelmetiaData object. UpdateFile validates again so that
 * Structure is set before it writes detail values back into the same column positions Parse reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Text;
using System.Windows;
using System.Collections.Generic;

using Microsoft.VisualBasic.FileIO;

using Belmetia.Core.Entities;
using Belmetia.Core.Enums;
using Belmetia.Core.Utils;
using Belmetia.Core.Exceptions;
using Belmetia.Core.Abstract;

namespace Belmetia.Core.Parsers
{
    public class CSVParser : Parser
    {
        /// <summary>
        /// This field is static, so the version text from the most recent v1.0 or v2.0 header is
        /// shared by every CSVParser instance. It is not reset when a later header has no format
        /// tag.
        /// </summary>
        public static string m_FormatFichier = "";

        /// <summary>
        /// The constructor only wraps the path in a CSVInputFile. Nothing is read until Validate,
        /// Parse or an update method runs.
        /// </summary>
        public CSVParser(String path)
        {
            this.InputFile = new CSVInputFile(path);
        }

        /// <summary>
        /// Validation codes are accumulated as bit flags: the first error replaces null and later
        /// ones are OR-ed in. Example: null plus RG_PEH_STR_001 gives RG_PEH_STR_001. Adding
        /// RG_PEH_STR_003 then sets both flags, while adding the same code twice changes nothing.
        /// </summary>
        internal ValidationExceptionType? addException(ValidationExceptionType? validationErrors, ValidationExceptionType Error)
        {
            if (!validationErrors.HasValue)
            {
                validationErrors = Error;
            }
            else
            {
                validationErrors |= Error;
            }
            return validationErrors;
        }

        /// <summary>
        /// Every row is walked once, and IsValid and InputFile.Structure are set as the checks run.
        /// IsValid ends with the outcome of the last check made. Every failure is still kept in
        /// innerException and surfaces through the exception thrown in the finally block.
        /// </summary>
        internal override void Validate()
        {
            ValidationExceptionType? innerException = null;
            // This holds a semicolon-separated list of content row numbers that failed the width
            // check.
            string line = "";
            // MaeDeb is set when a 12-field header has field 3 = 00000, field 4 = 00000 and field
            // 5 = 000. It decides whether 57-field or 59-field content rows are accepted.
            bool MaeDeb = false;

            try
            {
                // TextFieldParser splits on ';' and honours quoted fields, unlike the plain string
                // Split used by UpdateHeader and UpdateFile. No explicit encoding is passed here.
                using (TextFieldParser parser = new TextFieldParser(InputFile.Path))
                {
                    parser.Delimiters = new string[] { ";" };

                    // An empty file is marked invalid. ReadFields then returns null at once, so
                    // the loop ends without raising any error code.
                    if (parser.EndOfData)
                    {
                        IsValid = false;
                    }

                    while (true)
                    {
                        // The number is read before ReadFields, so it belongs to the row about to
                        // be parsed. The header is row 1.
                        long linenumber = parser.LineNumber;
                        var fields = parser.ReadFields();

                        if (fields == null)
                            break;

                        // DEB Line Validation

                        if (fields[0] == "@DEB")
                        {
                            // Twelve fields is the header without a format tag. The structure is
                            // then inferred from the content rows.
                            if (fields.Length == 12)
                            {
                                if (fields[3] == "00000" && fields[4] == "00000" && fields[5] == "000")
                                {
                                    MaeDeb = true;
                                    System.Console.WriteLine("MaeDeb" + MaeDeb.ToString());
                                }
                                IsValid = true;
                            }
                            else if (fields.Length == 14)
                            {
                                // A 14-field header must end with BELMETIA+ and version v1.0 or
                                // v2.0, with either case of v. Anything else raises
                                // RG_PEH_STR_009.
                                if (fields[12] != "BELMETIA+" || (fields[13] != "v1.0" && fields[13] != "V1.0" && fields[13] != "v2.0" && fields[13] != "V2.0"))
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_009);
                                }

                                // v1.0 selects BELMETIA_V1 and v2.0 selects BELMETIA_MAE_V2. In
                                // both cases the raw version text is kept in m_FormatFichier.
                                if (fields[12] == "BELMETIA+" && (fields[13] == "v1.0" || fields[13] == "V1.0"))
                                {
                                    IsValid = true;
                                    this.InputFile.Structure = InputFileStructure.BELMETIA_V1;
                                    CSVParser.m_FormatFichier = fields[13];
                                }
                                if (fields[12] != "BELMETIA+" && (fields[13] != "v2.0" && fields[13] == "v1.0" || fields[13] != "V2.0" && fields[13] == "V1.0"))
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_009);
                                }
                                if (fields[12] == "BELMETIA+" && (fields[13] == "v2.0" || fields[13] == "V2.0"))
                                {
                                    IsValid = true;
                                    this.InputFile.Structure = InputFileStructure.BELMETIA_MAE_V2;

                                    CSVParser.m_FormatFichier = fields[13];
                                }

                            }
                            else
                            {
                                // Any other header width raises RG_PEH_STR_002.
                                IsValid = false;
                                innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_002);

                            }
                        }

                        // Content Lines Validation
                        if (linenumber > 1 && fields[0] != "@FIN" && fields[0] != "@PEH")
                        {

                            // Rows after the first that are not @FIN or @PEH are content rows. For
                            // the two tagged structures, every content row must have exactly 60
                            // fields.
                            if (this.InputFile.Structure == InputFileStructure.BELMETIA_V1)
                            {
                                if (fields.Length == 60)
                                {
                                    IsValid = true;
                                }
                                else
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_001);
                                    // Failing row numbers build up as, for example, 3;7; and are
                                    // trimmed to 3;7 before being thrown.
                                    line = line + linenumber.ToString() + ";";
                                }
                            }
                            else if (this.InputFile.Structure == InputFileStructure.BELMETIA_MAE_V2)
                            {
                                if (fields.Length == 60)
                                {
                                    IsValid = true;
                                }
                                else
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_001);
                                    line = line + linenumber.ToString() + ";";
                                }

                            }

                            else if (fields.Length == 57)
                            {
                                // Without a format tag, 57 fields means BELMETIA and is accepted
                                // only when the header was not the MaeDeb form. Each accepted row
                                // sets Structure again.
                                if (MaeDeb)
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_001);
                                    line = line + linenumber.ToString() + ";";

                                }
                                else
                                {
                                    IsValid = true;
                                    this.InputFile.Structure = InputFileStructure.BELMETIA;
                                }

                            }
                            else if (fields.Length == 59)
                            {

                                // 59 fields means BELMETIA_MAE and requires the MaeDeb header. A
                                // MaeDeb file with 57-field rows, or a plain file with 59-field
                                // rows, therefore fails on each such row.
                                if (!MaeDeb)
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_001);
                                    line = line + linenumber.ToString() + ";";
                                }
                                else
                                {
                                    IsValid = true;
                                    this.InputFile.Structure = InputFileStructure.BELMETIA_MAE;
                                }


                            }
                            else
                            {
                                // Any other width fails with RG_PEH_STR_001.
                                IsValid = false;
                                innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_001);
                                line = line + linenumber.ToString() + ";";
                            }

                        }


                        // End of File Validation

                        else if (fields[0] == "@FIN")
                        {
                            // The footer must repeat the header's tagged format: 14 fields ending
                            // in BELMETIA+ with the matching version, otherwise RG_PEH_STR_010. A
                            // footer of the wrong width raises RG_PEH_STR_003.
                            if (this.InputFile.Structure == InputFileStructure.BELMETIA_V1)
                            {
                                if (fields.Length == 14)

                                    if (fields[12] != "BELMETIA+" || (fields[13] != "v1.0" && fields[13] != "V1.0"))
                                    {
                                        IsValid = false;
                                        innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_010);
                                    }
                                    else
                                    {
                                        IsValid = true;

                                    }
                                else
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_003);


                                }
                            }
                            else if (this.InputFile.Structure == InputFileStructure.BELMETIA_MAE_V2)
                            {

                                if (fields.Length == 14)
                                {

                                    if (fields[12] != "BELMETIA+" || (fields[13] != "v2.0" && fields[13] != "V2.0"))
                                    {
                                        IsValid = false;
                                        innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_010);
                                    }
                                    else
                                    {
                                        IsValid = true;
                                    }
                                }
                                else
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_003);
                                }
                            }
                            else
                            {

                                // For files without a format tag, a footer of either 12 or 14
                                // fields is accepted and its tag is not checked.
                                if (fields.Length == 12 || fields.Length == 14)
                                    IsValid = true;
                                else
                                {
                                    IsValid = false;
                                    innerException = addException(innerException, ValidationExceptionType.RG_PEH_STR_003);
                                }
                            }

                        }
                    }

                }
            }
            catch
            {
                // Any read or parse exception only marks the file invalid. The finally block still
                // runs and throws if codes were collected before the failure.
                IsValid = false;
            }
            finally
            {

                if (innerException != null)
                {
                    if (line != "")
                        line = line.Remove(line.Length - 1);
                    // RG_PEH_STR_007 is OR-ed into every thrown code set, which is passed together
                    // with the list of failing rows.
                    throw new ParserValidationException(innerException.Value | ValidationExceptionType.RG_PEH_STR_007, line);
                }

            }




        }

        /// <summary>
        /// The file on disk is normalised before it is read, so calling Parse changes the file even
        /// when validation then fails.
        /// </summary>
        public override bool Parse()
        {

            // The encoding is chosen from the byte-order mark, and the cleaned lines are written
            // back with that same encoding.
            Encoding encoding = FileUtils.GetEncoding(InputFile.Path);
            // Whitespace-only lines are dropped and each remaining line is trimmed, so no empty
            // line can end the file. The footer branches below depend on @FIN or @PEH being the
            // final row.
            IEnumerable<string> lines = System.IO.File.ReadAllLines(InputFile.Path, encoding).Where(arg => !string.IsNullOrWhiteSpace(arg));
            List<string> trimmedLines = new List<string>();
            foreach (string line in lines)
            {

                trimmedLines.Add(line.Trim());

            }
            File.WriteAllLines(InputFile.Path, trimmedLines, encoding);
            // Validate may throw ParserValidationException here, in which case nothing is parsed.
            // It also sets InputFile.Structure, which every mapping step below reads.
            Validate();

            if (IsValid)
            {
                // MaeType is raised only for BELMETIA_MAE, and MaeType2 stays false for every
                // structure.
                OutputData = new BelmetiaData();
                OutputData.MaeType = false;
                OutputData.MaeType2 = false;
                OutputData.DetailList = new List<BelmetiaDetail>();


                using (TextFieldParser parser = new TextFieldParser(InputFile.Path, encoding))
                {
                    parser.Delimiters = new string[] { ";" };
                    parser.TrimWhiteSpace = false; //Paramètre très important pour notre application (Sinon le champ NumPays et autre renvoie ""! ==> impossible de faire la différence entre null et "" )
                    while (true)
                    {
                        // As in Validate, this is the number of the row about to be read.
                        long linenumber = parser.LineNumber;
                        var fields = parser.ReadFields();

                        if (fields == null)
                            break;

                        //// Input file Header
                        if (fields[0] == "@DEB")
                        {
                            OutputData.Header = new BelmetiaHeader();
                            OutputData.Header.FileName = Path.GetFileName(InputFile.Path);
                            OutputData.Header.FileFullPath = InputFile.Path;
                            System.Console.WriteLine(InputFile.Structure);
                            // Numeric header fields go through short.TryParse, so a blank or
                            // non-numeric value leaves the property at its default instead of
                            // failing the parse.
                            short number;
                            if (short.TryParse(fields[1], out number))
                                OutputData.Header.CensusYear = number;
                            if (short.TryParse(fields[2], out number))
                                OutputData.Header.CensusTrimester = number;
                            if (short.TryParse(fields[6], out number))
                                OutputData.Header.FileNumber = number;
                            if (short.TryParse(fields[7], out number))
                                OutputData.Header.VersionNumber = number;
                            if (short.TryParse(fields[11], out number))
                                OutputData.Header.ManagedCount = number;
                            OutputData.Header.CensusTown = fields[3];
                            OutputData.Header.ZipCode = fields[4];
                            OutputData.Header.CensusCounty = fields[5];
                            OutputData.Header.Manager = new Person()
                            {
                                Name = fields[8],
                                Phone = fields[9],
                                Email = fields[10]
                            };


                            // Only the 14-field headers of V1 and MAE_V2 have format tag fields 12
                            // and 13. The other structures get empty strings.
                            if (InputFile.Structure == InputFileStructure.BELMETIA)
                            {
                                OutputData.Header.FileFormat = "";
                                OutputData.Header.FormatVersion = "";
                            }
                            if (InputFile.Structure == InputFileStructure.BELMETIA_MAE)
                            {
                                OutputData.Header.FileFormat = "";
                                OutputData.Header.FormatVersion = "";
                                OutputData.MaeType = true;
                            }
                            if (InputFile.Structure == InputFileStructure.BELMETIA_V1)
                            {
                                OutputData.Header.FileFormat = fields[12];
                                OutputData.Header.FormatVersion = fields[13];
                            }
                            if (InputFile.Structure == InputFileStructure.BELMETIA_MAE_V2)
                            {

                                OutputData.Header.FileFormat = fields[12];
                                OutputData.Header.FormatVersion = fields[13];
                            }

                        }
                        //// Input file Content Line
                        else if (linenumber > 1 && fields[0] != "@FIN" && fields[0] != "@PEH")
                        {
                            // Fields are mapped by fixed position. Indices 9, 17, 26 and 52 to 55
                            // are not read, and UpdateFile skips the same indices, so their
                            // original text survives a rewrite.
                            BelmetiaDetail detail = new BelmetiaDetail();
                            detail.LineIdentifier = fields[0];
                            detail.CensusOrganism = fields[1];
                            detail.CensusModality = fields[2];
                            detail.Managed = new Person();
                            detail.Managed.LastName = fields[3];
                            detail.Managed.FirstName = fields[4];
                            detail.Managed.Sex = fields[5];
                            detail.Managed.Name = fields[6];
                            detail.Managed.BirthDate = fields[7];

                            detail.Managed.TownOfBirth = fields[8];
                            detail.Managed.CountyOfBirth = fields[10];
                            detail.Managed.CountryOfBirth = fields[11];
                            detail.Managed.ForeignCityOfBirth = fields[12];

                            detail.ManagedFather = new Person();
                            detail.ManagedFather.LastName = fields[13];
                            detail.ManagedFather.FirstName = fields[14];
                            detail.ManagedFather.BirthDate = fields[15];

                            detail.ManagedFather.TownOfBirth = fields[16];
                            detail.ManagedFather.CountyOfBirth = fields[18];
                            detail.ManagedFather.CountryOfBirth = fields[19];
                            detail.ManagedFather.ForeignCityOfBirth = fields[20];
                            detail.ManagedFather.FirstNationality = fields[21];

                            detail.ManagedMother = new Person();
                            detail.ManagedMother.LastName = fields[22];
                            detail.ManagedMother.FirstName = fields[23];
                            detail.ManagedMother.BirthDate = fields[24];

                            detail.ManagedMother.TownOfBirth = fields[25];
                            detail.ManagedMother.CountyOfBirth = fields[27];
                            detail.ManagedMother.CountryOfBirth = fields[28];
                            detail.ManagedMother.ForeignCityOfBirth = fields[29];
                            detail.ManagedMother.FirstNationality = fields[30];

                            detail.Managed.FirstNationality = fields[31];
                            detail.Managed.SecondNationality = fields[32];
                            detail.AppliesForAnInternationalConvention = fields[33];

                            detail.Managed.HomeAddress = new Address();
                            detail.Managed.HomeAddress.Line1 = fields[34];
                            detail.Managed.HomeAddress.Line2 = fields[35];
                            detail.Managed.HomeAddress.Line3 = fields[36];
                            detail.Managed.HomeAddress.Town = fields[37];
                            detail.Managed.HomeAddress.City = fields[38];
                            detail.Managed.HomeAddress.Country = fields[39];
                            detail.Managed.HomeAddress.ForeignCity = fields[40];

                            detail.Managed.ResidenceAddress = new Address();
                            detail.Managed.ResidenceAddress.Line1 = fields[41];
                            detail.Managed.ResidenceAddress.Line2 = fields[42];
                            detail.Managed.ResidenceAddress.Line3 = fields[43];
                            detail.Managed.ResidenceAddress.Town = fields[44];
                            detail.Managed.ResidenceAddress.City = fields[45];
                            detail.Managed.ResidenceAddress.Country = fields[46];
                            detail.Managed.ResidenceAddress.ForeignCity = fields[47];

                            detail.NumberOfSiblings = fields[48];
                            detail.MaritalStatus = fields[49];
                            detail.NumberOfDependentChildren = fields[50];
                            detail.Ward = fields[51];
                            detail.Exemption = fields[56];

                            // Columns 57 to 59 depend on the structure. MAE adds census country
                            // and foreign city, V1 adds landline, mobile and e-mail, and MAE_V2
                            // adds census country, foreign city and e-mail. BELMETIA rows stop at
                            // column 56.
                            if (InputFile.Structure == InputFileStructure.BELMETIA_MAE)
                            {
                                detail.CensusCountry = fields[57];
                                detail.ForeignCensusCity = fields[58];

                            }
                            if (InputFile.Structure == InputFileStructure.BELMETIA_V1)
                            {
                                detail.Managed.LandlinePhoneNumber = fields[57];
                                detail.Managed.MobilePhoneNumber = fields[58];
                                detail.Managed.Email = fields[59];
                            }

                            if (InputFile.Structure == InputFileStructure.BELMETIA_MAE_V2)
                            {
                                detail.CensusCountry = fields[57];
                                detail.ForeignCensusCity = fields[58];
                                detail.Managed.Email = fields[59];
                            }

                            OutputData.DetailList.Add(detail);
                        }
                        //// Input File Footer
                        else if (parser.LineNumber == -1 && fields[0] == "@FIN")
                        {
                            // This branch is reached only when @FIN is the very last row, since
                            // LineNumber is -1 once the parser has no more data. The version is
                            // built from this assembly's Major.Minor.Build, for example 1.4.2,
                            // with status Nouveau and today's date.
                            System.Version ver = typeof(CSVParser).Assembly.GetName().Version;
                            string VersionNumber = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString();
                            OutputData.Version = new BelmetiaVersion() { VersionNumber = VersionNumber, Status = "Nouveau", Date = DateTime.Now.ToString("dd/MM/yyyy") };


                        }
                        //// Input File hiden footer PEH
                        else if (parser.LineNumber == -1 && fields[0] == "@PEH")
                        {
                            // When a @PEH row ends the file, @FIN is not last and the branch above
                            // is skipped, so Version comes only from this row. Field 1 is the
                            // version and field 3 the date. The status is Valide only for code 2VA
                            // and En cours otherwise.
                            string etat = "En cours";
                            if (fields[2] == "2VA")
                            {
                                etat = "Valide";
                            }
                            OutputData.Version = new BelmetiaVersion() { VersionNumber = fields[1], Status = etat, Date = fields[3] };
                        }





                    }
                }
            }
            // This returns the IsValid left by Validate. When it is false, OutputData is not
            // rebuilt.
            return IsValid;
        }
        public override void UpdateHeader(BelmetiaHeader belmetiaHeader, BelmetiaData headerData)
        {
            #region Mise à jour entête seulement
            Encoding encoding = FileUtils.GetEncoding(InputFile.Path);
            string[] allRows = System.IO.File.ReadAllLines(InputFile.Path, encoding);

            // The header is split on ';' directly, so it must already have at least 12 fields.
            // Indices 1 to 11 are overwritten from belmetiaHeader, and fields 12 and 13 are kept
            // when present.
            string[] data = allRows[0].Split(';');
            data[1] = belmetiaHeader.CensusYear.ToString();
            data[2] = belmetiaHeader.CensusTrimester.ToString();
            data[3] = belmetiaHeader.CensusTown;
            data[4] = belmetiaHeader.ZipCode.ToString();
            data[5] = belmetiaHeader.CensusCounty;
            data[6] = belmetiaHeader.FileNumber.ToString();
            data[7] = belmetiaHeader.VersionNumber.ToString();
            data[8] = belmetiaHeader.Manager.Name;
            data[9] = belmetiaHeader.Manager.Phone;
            data[10] = belmetiaHeader.Manager.Email;
            data[11] = belmetiaHeader.ManagedCount.ToString();


            allRows[0] = string.Join(";", data);
            // The last row is used twice: to locate the footer and to decide whether a @PEH row
            // must be appended.
            string[] lastline = allRows[allRows.Length - 1].Split(';');
            string footerline = allRows[allRows.Length - 1];
            int footerindex = allRows.Length - 1;


            // When the file ends with @PEH, the footer is the row before it.
            if (lastline[0] == "@PEH")
            {
                footerline = allRows[allRows.Length - 2];
                footerindex = allRows.Length - 2;
            }

            // The footer is rebuilt from the updated header row with only field 0 changed to @FIN,
            // so header and footer carry the same values, including any format tag fields.
            footerline = allRows[0];
            string[] footerdata = footerline.Split(';');
            footerdata[0] = "@FIN";
            allRows[footerindex] = string.Join(";", footerdata);

            // The file is rewritten in code page 1252 whatever encoding was detected above.
            System.IO.File.WriteAllLines(InputFile.Path, allRows, System.Text.Encoding.GetEncoding(1252)); /// Ajoute l'encodage par default de win 1252


            // An existing @PEH row is kept unchanged. Only a file without one gets a new row.
            if (lastline[0] != "@PEH")
            {

                string etat = "1EC";  // 1EC=ENVOI1, 2VA=VALIDATION
                if (headerData.Version.Status == "Valide")
                {
                    etat = "2VA";
                }
                // Example: version 3 with status Valide gives @PEH;3;2VA followed by today's date
                // as dd/MM/yyyy. WriteAllLines ended the file with a newline, so this row becomes
                // the new last line, itself without a trailing newline.
                string hiddenRow = string.Format("{0};{1};{2};{3}", "@PEH", headerData.Version.VersionNumber, etat, DateTime.Now.ToString("dd/MM/yyyy"));
                System.IO.File.AppendAllText(InputFile.Path, hiddenRow, System.Text.Encoding.GetEncoding(1252)); //Ajoute l'encodage par default de win 1252
            }
            #endregion
        }
        /// <summary>
        /// The whole file is rebuilt from belmetiaData and rewritten in code page 1252.
        /// </summary>
        public override void UpdateFile(BelmetiaData belmetiaData)
        {

            #region Mise à jour complete
            long lineNumber = 0;
            // Validate runs first to set InputFile.Structure for the mapping of columns 57 to 59.
            // If it throws, the file is left unchanged.
            Validate();
            List<string> result = new List<string>();

            // If the file is missing, result stays empty and the writer below creates an empty
            // file at the path.
            if (System.IO.File.Exists(InputFile.Path))
            {
                Encoding encoding = FileUtils.GetEncoding(InputFile.Path);
                using (StreamReader reader = new StreamReader(InputFile.Path, encoding))
                {
                    string text;
                    while ((text = reader.ReadLine()) != null)
                    {
                        string[] data = text.Split(';');
                        lineNumber++;

                        // Header fields 6 and 7 keep their values from the file, while field 11
                        // becomes the number of details.
                        if (lineNumber == 1)
                        {
                            data[1] = belmetiaData.Header.CensusYear.ToString();
                            data[2] = belmetiaData.Header.CensusTrimester.ToString();
                            data[3] = belmetiaData.Header.CensusTown;
                            data[4] = belmetiaData.Header.ZipCode.ToString();
                            data[5] = belmetiaData.Header.CensusCounty;
                            data[8] = belmetiaData.Header.Manager.Name;
                            data[9] = belmetiaData.Header.Manager.Phone;
                            data[10] = belmetiaData.Header.Manager.Email;
                            data[11] = belmetiaData.DetailList.Count.ToString();
                            result.Add(string.Join(";", data));
                        }
                        else if (lineNumber > 1 && (lineNumber - 2 < belmetiaData.DetailList.Count) && data[0] != "@FIN" && data[0] != "@PEH")
                        {
                            // Content rows are matched to details by position, so row n takes
                            // DetailList[n - 2]. Rows beyond the list and rows whose detail is
                            // null are left out of result, and details beyond the file's rows are
                            // never written. Example: with 3 content rows and a list of 2, the
                            // third content row is dropped and field 11 becomes 2.
                            BelmetiaDetail detail = belmetiaData.DetailList[(int)(lineNumber - 2)];
                            if (detail != null)
                            {
                                data[0] = detail.LineIdentifier;
                                data[1] = detail.CensusOrganism;
                                data[2] = detail.CensusModality;
                                data[3] = detail.Managed.LastName;
                                data[4] = detail.Managed.FirstName;
                                data[5] = detail.Managed.Sex;
                                data[6] = detail.Managed.Name;
                                data[7] = detail.Managed.BirthDate;
                                data[8] = detail.Managed.TownOfBirth;
                                data[10] = detail.Managed.CountyOfBirth;
                                data[11] = detail.Managed.CountryOfBirth;
                                data[12] = detail.Managed.ForeignCityOfBirth;
                                data[13] = detail.ManagedFather.LastName;
                                data[14] = detail.ManagedFather.FirstName;
                                data[15] = detail.ManagedFather.BirthDate;
                                data[16] = detail.ManagedFather.TownOfBirth;
                                data[18] = detail.ManagedFather.CountyOfBirth;
                                data[19] = detail.ManagedFather.CountryOfBirth;
                                data[20] = detail.ManagedFather.ForeignCityOfBirth;
                                data[21] = detail.ManagedFather.FirstNationality;
                                data[22] = detail.ManagedMother.LastName;
                                data[23] = detail.ManagedMother.FirstName;
                                data[24] = detail.ManagedMother.BirthDate;
                                data[25] = detail.ManagedMother.TownOfBirth;
                                data[27] = detail.ManagedMother.CountyOfBirth;
                                data[28] = detail.ManagedMother.CountryOfBirth;
                                data[29] = detail.ManagedMother.ForeignCityOfBirth;
                                data[30] = detail.ManagedMother.FirstNationality;
                                data[31] = detail.Managed.FirstNationality;
                                data[32] = detail.Managed.SecondNationality;
                                data[33] = detail.AppliesForAnInternationalConvention;
                                data[34] = detail.Managed.HomeAddress.Line1;
                                data[35] = detail.Managed.HomeAddress.Line2;
                                data[36] = detail.Managed.HomeAddress.Line3;
                                data[37] = detail.Managed.HomeAddress.Town;
                                data[38] = detail.Managed.HomeAddress.City;
                                data[39] = detail.Managed.HomeAddress.Country;
                                data[40] = detail.Managed.HomeAddress.ForeignCity;
                                data[41] = detail.Managed.ResidenceAddress.Line1;
                                data[42] = detail.Managed.ResidenceAddress.Line2;
                                data[43] = detail.Managed.ResidenceAddress.Line3;
                                data[44] = detail.Managed.ResidenceAddress.Town;
                                data[45] = detail.Managed.ResidenceAddress.City;
                                data[46] = detail.Managed.ResidenceAddress.Country;
                                data[47] = detail.Managed.ResidenceAddress.ForeignCity;
                                data[48] = detail.NumberOfSiblings;
                                data[49] = detail.MaritalStatus;
                                data[50] = detail.NumberOfDependentChildren;
                                data[51] = detail.Ward;
                                data[56] = detail.Exemption;

                                if (InputFile.Structure == InputFileStructure.BELMETIA_MAE)
                                {
                                    data[57] = detail.CensusCountry;
                                    data[58] = detail.ForeignCensusCity;
                                }
                                if (InputFile.Structure == InputFileStructure.BELMETIA_V1)
                                {
                                    data[57] = detail.Managed.LandlinePhoneNumber;
                                    data[58] = detail.Managed.MobilePhoneNumber;
                                    data[59] = detail.Managed.Email;
                                }
                                if (InputFile.Structure == InputFileStructure.BELMETIA_MAE_V2)
                                {
                                    data[57] = detail.CensusCountry;
                                    data[58] = detail.ForeignCensusCity;
                                    data[59] = detail.Managed.Email;
                                }

                                result.Add(string.Join(";", data));
                            }
                        }
                        else if (data[0] == "@FIN")
                        {
                            // @FIN receives the same header values as row 1, including the detail
                            // count. Fields 6 and 7 keep their file values here too.
                            data[1] = belmetiaData.Header.CensusYear.ToString();
                            data[2] = belmetiaData.Header.CensusTrimester.ToString();
                            data[3] = belmetiaData.Header.CensusTown;
                            data[4] = belmetiaData.Header.ZipCode.ToString();
                            data[5] = belmetiaData.Header.CensusCounty;
                            data[8] = belmetiaData.Header.Manager.Name;
                            data[9] = belmetiaData.Header.Manager.Phone;
                            data[10] = belmetiaData.Header.Manager.Email;
                            data[11] = belmetiaData.DetailList.Count.ToString();
                            result.Add(string.Join(";", data));
                        }
                    }
                    // A @PEH row read from the file matches none of the branches above and is
                    // dropped, so a single fresh @PEH row built from belmetiaData.Version ends the
                    // output.
                    string etat = "1EC";  // 1EC=ENVOI1, 2VA=VALIDATION
                    if (belmetiaData.Version.Status == "Valide")
                    {
                        etat = "2VA";
                    }

                    result.Add(string.Format("{0};{1};{2};{3}", "@PEH", belmetiaData.Version.VersionNumber, etat, DateTime.Now.ToString("dd/MM/yyyy")));
                }
            }


            // Passing false for append truncates the file, so its whole content is replaced by
            // result.
            using (StreamWriter writer = new StreamWriter(InputFile.Path, false, System.Text.Encoding.GetEncoding(1252)))
            {
                foreach (string line in result)
                    writer.WriteLine(line);
            }



            #endregion

        }
        public override bool DeleteLine(string lineIdentifier)
        {
            throw new NotImplementedException();


        }

    }

}
