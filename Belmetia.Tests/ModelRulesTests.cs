/*
 * Tests the validation rules of the header and detail-line models on files built by
 * CensusFile.Load from detail lines and an optional header string. Each test reads errors through
 * the models' string indexer. A property name gives that field's message, and an empty name gives
 * text that must contain the message. Some tests first set a property by reflection, so one theory
 * can cover several properties.
 */
using System;
using System.Collections.Generic;
using Belmetia.UI.Models;
using Xunit;

namespace Belmetia.Tests
{
    /// <summary>
    /// The rules of the header and of the detail lines, on files loaded as the program loads them.
    /// FileDetailModel.lineIdList and FileHeaderModel.CountyCensus are static, so these tests do
    /// not run beside the others that use them.
    /// </summary>
    [Collection("Static models")]
    public class ModelRulesTests
    {
        [Fact]
        public void ALoadedHeaderThatBreaksNoRuleHasNoError()
        {
            // A single detail line and no header argument, so CensusFile supplies the header; a
            // null Error means the loaded header breaks none of its rules.
            FileHeaderModel header = CensusFile.Load(new[] { CensusFile.Detail("00000001") }).FileHeaderModel;

            Assert.Null(header.Error);
        }

        [Theory]
        [InlineData("2013;1;75056;75011;075;1;1;Jean DUPONT;0102030405;mairie@paris.fr;1;BELMETIA+;v1.0", "CensusYear", "L'année de recensement doit être comprise entre 2014 et 2050")]
        [InlineData("2024;1;90010;90000;075;1;1;Jean DUPONT;0102030405;mairie@paris.fr;1;BELMETIA+;v1.0", "CensusTown", "Une incohérence a été détectée entre le code INSEE et le département de la commune de recensement")]
        [InlineData("2024;1;75056;75011;075;1;1;Jean DUPONT;0102030405;mairie@paris.fr;3;BELMETIA+;v1.0", "ManagedCount", "Le champ \"nombre d'administrés\" ne correspond pas au nombre de lignes. 1 adminitrés dans le fichier")]
        public void AWrongHeaderFieldIsReported(string header, string property, string message)
        {
            // Each header row differs from a correct one in a single field. In the third row the
            // eleventh field is 3 while one detail line is loaded, so the message reports 1.
            FileHeaderModel model = CensusFile.Load(new[] { CensusFile.Detail("00000001") }, header).FileHeaderModel;

            Assert.Equal(message, model[property]);
        }

        [Theory]
        [InlineData("CensusCounty", null, "Le département de recensement n'a pas pu être identifié")]
        [InlineData("ZipCode", null, "Le code postal de la commune de recensement n'a pas pu être identifié")]
        [InlineData("CensusTown", null, "La commune de recensement n'a pas pu être identifié")]
        [InlineData("ManagedCount", "40000", "Le champ \"nombre d'administrés\" ne correspond pas au nombre de lignes. 1 adminitrés dans le fichier")]
        public void AnEmptiedOrUnreadableHeaderFieldIsReported(string property, string value, string message)
        {
            FileHeaderModel model = CensusFile.Load(new[] { CensusFile.Detail("00000001") }).FileHeaderModel;

            // Reflection lets one theory set any property by name, to null or to an unreadable
            // value such as "40000".
            typeof(FileHeaderModel).GetProperty(property).SetValue(model, value);

            // Assert.Contains on strings checks for a substring, so the whole-model text may hold
            // other messages as well.
            Assert.Contains(message, model[""]);
        }

        [Fact]
        public void ALoadedLineThatBreaksNoRuleHasNoError()
        {
            FileDetailModel line = CensusFile.Load(new[] { CensusFile.Detail("00000001") }).FileDetailModelList[0];

            Assert.Null(line.Error);
            Assert.False(line.HasBlockingErrors);
        }

        public static IEnumerable<object[]> FaultyFields()
        {
            // Each row holds the field position in the detail line, the value put there, the
            // property, the expected message and whether the error must block. This date is
            // written with dashes, unlike the ddMMyyyy form of the next row, and it gives a
            // blocking error.
            yield return new object[] { 7, "2000-01-01", "ManagedBirthDate", "La date de naissance n'est pas valide", true };
            // Computed from today, so the person is 30 on any day the test runs: the date reads,
            // but the age rule only warns, hence false.
            yield return new object[] { 7, DateTime.Today.AddYears(-30).ToString("ddMMyyyy"), "ManagedBirthDate", "Les administrés pris en compte doivent avoir entre 16 ans et 25 ans et 3 mois", false };
            yield return new object[] { 8, "75999", "ManagedTownOfBirth", "Champ Commune de naissance : valeur inconnue", true };
        }

        [Theory]
        [MemberData(nameof(FaultyFields))]
        public void AFaultyFieldIsReportedAndBlocksUnlessItIsAWarning(int index, string value, string property, string message, bool blocking)
        {
            FileDetailModel line = CensusFile.Load(new[] { CensusFile.Detail("00000001", (index, value)) }).FileDetailModelList[0];

            Assert.Contains(message, line[property]);
            // HasBlockingErrors separates the warnings of row two from the blocking errors of rows
            // one and three.
            Assert.Equal(blocking, line.HasBlockingErrors);
        }

        [Theory]
        [InlineData("ManagedHomeAddressTown", "Les champs Code Postal (Rattachement) et Commune (Rattachement) sont incohérents")]
        [InlineData("ManagedHomeAddressCity", "Les champs Code Postal (Rattachement) et Commune (Rattachement) sont incohérents")]
        [InlineData("ManagedCountyOfBirth", "Le département de naissance et la commune de naissance ne sont pas cohérents.")]
        public void AnEmptiedFieldOfALineIsReported(string property, string message)
        {
            FileDetailModel line = CensusFile.Load(new[] { CensusFile.Detail("00000001") }).FileDetailModelList[0];

            // Emptying either half of a pair of fields gives the same coherence message, as the
            // town and city rows show.
            typeof(FileDetailModel).GetProperty(property).SetValue(line, null);

            Assert.Contains(message, line[""]);
        }
    }
}
