/*
 * Tests the view models built with a fresh MainViewModel as parent: commands offered before
 * loading, load errors, header correction, duplicate groups, modality filters and paging. Files
 * come from CensusFile.Load, or from CensusFile.Write, which gives a path for LoadFileViewModel to
 * read.
 */
using System.Linq;
using Belmetia.Core.Base;
using Belmetia.UI.Models;
using Belmetia.UI.ViewModels;
using Xunit;

namespace Belmetia.Tests
{
    /// <summary>
    /// The view models as MainViewModel builds them, with it as their parent, on loaded files.
    /// None of these steps opens a window.
    /// </summary>
    [Collection("Static models")]
    public class ViewModelTests
    {
        [Fact]
        public void OnlyLoadingAFileIsOfferedBeforeAFileIsLoaded()
        {
            MainViewModel main = new MainViewModel();

            // With no file loaded, only the load command is enabled and HeaderStatus stays null.
            Assert.True(main.OpenFileViewCommand.CanExecute(null));
            Assert.False(main.OpenHeaderViewCommand.CanExecute(null));
            Assert.False(main.OpenDetailListViewCommand.CanExecute(null));
            Assert.Null(main.HeaderStatus);
        }

        [Fact]
        public void LoadingAFileWithAFaultyStructureShowsItsErrors()
        {
            LoadFileViewModel load = new LoadFileViewModel(new MainViewModel());
            // A lone line of four fields cannot have the expected column count, so loading sets
            // HasStructureError instead of building models.
            load.Model.FileFullPath = CensusFile.Write(new[] { "00000001;0;1;MARTIN" });

            Assert.True(load.LoadFileCommand.CanExecute(null));
            load.LoadFileCommand.Execute(null);

            Assert.True(load.Model.HasStructureError);
            Assert.Contains("ne contient pas le bon nombre de colonnes sur les lignes", load.ValidationErrorMessages);
        }

        [Theory]
        [InlineData("", "Le nom du fichier ne peut pas être vide.")]
        [InlineData("recensement.csv", "Veuillez importer un fichier texte ou XML")]
        public void AnEmptyPathOrAnotherExtensionIsRefused(string path, string message)
        {
            LoadFileViewModel load = new LoadFileViewModel(new MainViewModel());
            load.Model.FileFullPath = path;

            // The model's indexer checks the path. LoadFileCommand is enabled only when that check
            // returns null, so both refusals also disable it.
            Assert.Equal(message, load.Model["FileFullPath"]);
            Assert.False(load.LoadFileCommand.CanExecute(null));
        }

        [Fact]
        public void CancellingACorrectionOfTheHeaderRestoresIt()
        {
            FileDataModel data = CensusFile.Load(new[] { CensusFile.Detail("00000001") });
            FileHeaderViewModel header = new FileHeaderViewModel(data.FileHeaderModel, new MainViewModel());

            header.CorrectHeaderCommand.Execute(null);
            // 2013 breaks the year rule (2014 to 2050), so saving is disabled; cancelling must
            // bring back the saved 2024 and leave edit mode.
            header.Model.CensusYear = "2013";
            Assert.False(header.SaveHeaderCommand.CanExecute(null));
            header.CancelHeaderCommand.Execute(null);

            Assert.Equal("2024", header.Model.CensusYear);
            Assert.False(header.IsEditMode);
            Assert.True(header.CheckFileAndProceedToDetailErrorsCommand.CanExecute(null));
        }

        [Fact]
        public void LinesOfTheSamePersonFormAGroupUntilOneIsExcluded()
        {
            FileDataModel data = CensusFile.Load(new[]
            {
                CensusFile.Detail("00000001", (3, "LEFÈVRE")),
                CensusFile.Detail("00000002", (3, "LEFEVRE")),
                CensusFile.Detail("00000003", (3, "LEFEVRE"), (4, "Pierre")),
                CensusFile.Detail("00000004", (3, "Lefevre"))
            });
            FileDuplicatesViewModel duplicates = new FileDuplicatesViewModel(data, new MainViewModel());

            Assert.Equal(new[] { "00000001", "00000002", "00000004" }, duplicates.ViewList.Select(row => row.LineNumber));
            Assert.Equal("00000002,00000004", ((FileDuplicateModel)duplicates.ViewList[0]).DuplicateLineNumbers);

            // After reversing, 00000004 comes first; excluding it leaves 00000002 and 00000001 in
            // that reversed order. Excluding one more leaves a single line, so no group remains.
            duplicates.ReverseOrder();
            duplicates.MarkAsExcludedCommand.Execute(duplicates.ViewList[0]);
            Assert.Equal(new[] { "00000002", "00000001" }, duplicates.ViewList.Select(row => row.LineNumber));

            duplicates.MarkAsExcludedCommand.Execute(duplicates.ViewList[0]);
            Assert.False(duplicates.HasDuplicates);
        }

        [Fact]
        public void FilteringOutACensusModalityKeepsTheOtherLines()
        {
            FileDataModel data = CensusFile.Load(new[]
            {
                CensusFile.Detail("00000001"),
                CensusFile.Detail("00000002", (2, "2")),
                CensusFile.Detail("00000003"),
                CensusFile.Detail("00000004", (56, "0")),
                CensusFile.Detail("00000005", (2, "2"), (56, "0"))
            });
            FileDetailListViewModel list = new FileDetailListViewModel(data, new MainViewModel());

            list.UnsetCensusMode();
            list.Filter();

            Assert.Equal(new[] { "00000002", "00000005" }, list.ViewList.Select(row => row.LineNumber));
            Assert.Equal(2, list.ManagedCount);

            list.SetExemption();
            list.SetConvention();
            list.Filter();
            Assert.Equal(new[] { "00000005" }, list.ViewList.Select(row => row.LineNumber));

            // Updating a line that the filters exclude does not bring it back into the list.
            list.UpdateList(data.FileDetailModelList[0]);
            Assert.Equal(new[] { "00000005" }, list.ViewList.Select(row => row.LineNumber));
        }

        [Fact]
        public void TheListIsShownPageByPageInLineOrder()
        {
            // PageSize + 5 lines; the expected last page 00000021 to 00000025 implies PageSize is
            // 20 here, so there are two pages.
            FileDataModel data = CensusFile.Load(Enumerable.Range(1, BasePaginatedViewModel.PageSize + 5)
                .Select(number => CensusFile.Detail(number.ToString("00000000"))).ToList());
            FileDetailListViewModel list = new FileDetailListViewModel(data, new MainViewModel());

            Assert.Equal("00000001", list.ViewList.First().LineNumber);
            list.LastCommand.Execute(null);
            Assert.Equal(new[] { "00000021", "00000022", "00000023", "00000024", "00000025" }, list.ViewList.Select(row => row.LineNumber));
            // From the last page, NextCommand is expected to leave CurrentPage at 2.
            list.NextCommand.Execute(null);
            Assert.Equal(2, list.CurrentPage);
            list.FirstCommand.Execute(null);
            Assert.Equal(BasePaginatedViewModel.PageSize, list.ViewList.Count);
        }
    }
}
