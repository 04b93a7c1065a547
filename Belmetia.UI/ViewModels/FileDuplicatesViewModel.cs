/*
 * Finds records in the loaded file that look like the same person and lists them as paged,
 * sortable rows. DetectDuplicates groups records by a normalized last name, the first token of the
 * first name, the birth date and the town of birth. It then rebuilds RowList from each group that
 * still has two or more records not excluded. Sorting, reversal, exclusion and deletion all act on
 * RowList, and row IDs are renumbered 1 to N to record the current order. Deleting a record
 * renumbers later line identifiers, rewrites the CSV file and hands off to the main view model.
 */
using Belmetia.Core.Abstract;
using Belmetia.Core.Base;
using Belmetia.Core.Parsers;
using Belmetia.UI.Commands;
using Belmetia.UI.Commands.FileDetailErrors;
using Belmetia.UI.Commands.Main;
using Belmetia.UI.Models;
using Belmetia.UI.UserControls;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Belmetia.Core.Extensions;
using Belmetia.Core.Entities;

namespace Belmetia.UI.ViewModels
{
    public class FileDuplicatesViewModel : BasePaginatedViewModel
    {
        /// <summary>
        /// The value must name a public property of the row type, because SortOn reads it by
        /// reflection; GetProperty returns null for an unknown name and GetValue then throws.
        /// </summary>
        private string LastMemberSort = "LineNumber";
        /// <summary>
        /// True when ReverseOrder has flipped the last SortOn; SortOn itself clears it.
        /// </summary>
        private bool IsSortInverted = false;

        public FileDuplicatesViewModel(FileDataModel model, BaseViewModel owner)
            : base(model, owner, new ConcurrentBag<BasePaginatedModel>())
        {


            // The base gets an empty bag, which DetectDuplicates replaces; rows are built before
            // any command exists.
            DetectDuplicates();

            NextCommand = new NextPageCommand(this);
            PreviousCommand = new PreviousPageCommand(this);
            FirstCommand = new FirstPageCommand(this);
            LastCommand = new LastPageCommand(this);
            MarkAsExcludedCommand = new MarkAsExcludedCommand(this);
            DeleteDuplicateCommand = new DeleteDuplicateCommand(this);
            OpenFileDetailViewCommand = new OpenFileDetailViewCommand(this);
            // The cast throws InvalidCastException unless the owner is a MainViewModel; the other
            // navigation and delete methods here make the same cast.
            OpenDetailListViewCommand = new OpenDetailListViewCommand((MainViewModel)ParentViewModel);
        }

        #region Properties

        public ICommand PreviousCommand { get; private set; }
        public ICommand NextCommand { get; private set; }
        public ICommand FirstCommand { get; private set; }
        public ICommand LastCommand { get; private set; }
        public ICommand MarkAsExcludedCommand { get; private set; }
        public ICommand DeleteDuplicateCommand { get; private set; }
        public ICommand OpenFileDetailViewCommand { get; private set; }
        public ICommand OpenDetailListViewCommand { get; private set; }

        public bool HasDuplicates { get { return RowList.Any(); } }

        #endregion

        #region Methods
        private void DetectDuplicates()
        {
            int dupIndex = 0;
            RowList = new ConcurrentBag<BasePaginatedModel>();
            // The anonymous-type key compares each member by value, so names match after
            // normalization while birth date and town must match exactly, case included. Grouping
            // ignores IsExcluded, which the next query applies.
            var potentialDuplicates = Model.FileDetailModelList
                .GroupBy(x => new { lastName = getLastNameForComparaison(x.ManagedLastName), firstName = getFirstNameForComparaison(x.ManagedFirstName), x.ManagedBirthDate, x.ManagedTownOfBirth })
                .Where(g => g.Skip(1).Any())
                .ToList();

            foreach (var duplicateGroup in potentialDuplicates)
            {
                // A group of three with one record excluded still yields two rows; a group of two
                // with one excluded leaves a single record.
                var dups = Model.FileDetailModelList.Where(x =>
                    getLastNameForComparaison(x.ManagedLastName) == duplicateGroup.Key.lastName &&
                    getFirstNameForComparaison(x.ManagedFirstName) == duplicateGroup.Key.firstName &&
                    x.ManagedBirthDate == duplicateGroup.Key.ManagedBirthDate &&
                    x.ManagedTownOfBirth == duplicateGroup.Key.ManagedTownOfBirth &&
                    x.IsExcluded == false);

                if (dups.Count() > 1)
                {
                    // IDs run on across groups, so with groups of 2 and 3 the rows get IDs 1 to 5
                    // before sorting renumbers them.
                    foreach (var duplicate in dups.OrderBy(x => x.LineIdentifier))
                    {
                        RowList.Add(new FileDuplicateModel
                        {
                            ID = ++dupIndex,
                            LineNumber = duplicate.LineIdentifier,
                            ManagedInformation = FormatInformationColumn(duplicate.ManagedLastName, duplicate.ManagedFirstName, duplicate.ManagedBirthDate),
                            ManagedTownOfBirth = duplicate.ManagedTownOfBirth,
                            FatherInformation = FormatInformationColumn(duplicate.ManagedFatherLastName, duplicate.ManagedFatherFirstName, duplicate.ManagedFatherBirthDate),
                            MotherInformation = FormatInformationColumn(duplicate.ManagedMotherLastName, duplicate.ManagedMotherFirstName, duplicate.ManagedMotherBirthDate),
                            DuplicateLineNumbers = string.Join(",", dups.Where(x => x != duplicate).Select(x => x.LineIdentifier))
                        });
                    }
                }
                else if (dups.Count() == 1)
                {
                    // A lone remaining record is excluded too, so it stays out of later
                    // detections.
                    var duplicate = dups.First();
                    duplicate.IsExcluded = true;
                    Model.FileDetailModelList.Single(x => x.LineIdentifier == duplicate.LineIdentifier).IsExcluded = true;
                }

            }
           OnPropertyChanged("HasDuplicates");
            // The rebuilt rows keep the column and direction sorted before, line number at first.
            ReproducePreviousOrder();
            Refresh();
        }

        /// <summary>
        /// Keeps the text before the first space or hyphen: "Jean-Pierre Marc" gives "jean". When
        /// only one separator is present, Max picks its index because the missing one is -1. A
        /// leading separator gives an empty result.
        /// </summary>
        public string getFirstNameForComparaison(string p)
        {
            if (string.IsNullOrEmpty(p))
            {
                return "";
            }
            int endIndex;
            if (p.IndexOf(' ') == -1 && p.IndexOf('-') == -1)
            {
                endIndex = p.Length;
            }
            else if (p.IndexOf(' ') != -1 && p.IndexOf('-') != -1)
            {
                endIndex = Math.Min(p.IndexOf('-'), p.IndexOf(' '));
            }
            else
            {
                endIndex = Math.Max(p.IndexOf('-'), p.IndexOf(' '));
            }

            // ToLower uses the current culture.
            return RemoveDiacritics(p.Substring(0,endIndex)).ToLower();
        }

        public string getLastNameForComparaison(string p)
        {
            if (string.IsNullOrEmpty(p))
            {
                return "";
            }

            return RemoveDiacritics(p).ToLower();
        }
        /// <summary>
        /// FormD splits letters from their accents, the marks are dropped and FormC recombines the
        /// rest, so "é" becomes "e".
        /// </summary>
        private static string RemoveDiacritics(string text) =>
         string.Concat(
             text.Normalize(NormalizationForm.FormD)
             .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) !=
                                           UnicodeCategory.NonSpacingMark)
           ).Normalize(NormalizationForm.FormC);

        /// <summary>
        /// string.Join writes null items as empty text, so the column keeps one line per item.
        /// </summary>
        private string FormatInformationColumn(params string[] input)
        {
            return string.Join(Environment.NewLine, input);
        }

        #region File Detail Model

        public new FileDataModel Model { get { return (FileDataModel)base.Model; } }
        #endregion
        #region public methods

        /// <summary>
        /// The bag is new but holds the same row objects, so changing a row changes it in RowList
        /// too.
        /// </summary>
        internal ConcurrentBag<BasePaginatedModel> GetListCopy()
        {
            return new ConcurrentBag<BasePaginatedModel>(RowList);
        }

        internal void OpenFileDetail(string lineIdentifier)
        {
            // Single throws if no record, or more than one, has this line identifier.
            FileDetailModel fileDetailModel = Model.FileDetailModelList.Single(x => x.LineIdentifier == lineIdentifier);

            ((MainViewModel)base.ParentViewModel).SetActive(this.GetType());
            ((MainViewModel)base.ParentViewModel).OpenFileDetailView(fileDetailModel);
        }

        /// <summary>
        /// Sorts descending by the named property, then renumbers IDs from 1 in enumeration order,
        /// so the ID records the sort for pagination after rebuilding the bag.
        /// </summary>
        internal void SortOn(string columnName)
        {
            RowList = new ConcurrentBag<BasePaginatedModel>(
                RowList.OrderByDescending(x => x.GetType().GetProperty(columnName).GetValue(x, null))
                    .ToList());
            LastMemberSort = columnName;
            // A new sort always starts in the normal direction; ReproducePreviousOrder relies on
            // this reset.
            IsSortInverted = false;

            int dupIndex = 0;
            foreach (FileDuplicateModel row in RowList)
            {
                row.ID = Interlocked.Increment(ref dupIndex);
            }

            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));

            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
        }

        /// <summary>
        /// Mirrors the IDs: with 5 rows, ID 1 becomes 5, 2 becomes 4 and 3 stays 3. This needs the
        /// contiguous 1 to N IDs that SortOn leaves.
        /// </summary>
        internal void ReverseOrder()
        {
            IsSortInverted = !IsSortInverted;
            foreach (FileDuplicateModel row in RowList)
            {
                row.ID = RowList.Count + 1 - row.ID;
            }

            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));

            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");




        }

        /// <summary>
        /// SortOn clears IsSortInverted, so the inverted case must call ReverseOrder afterwards to
        /// flip it back to true and mirror the IDs.
        /// </summary>
        internal void ReproducePreviousOrder()
        {
            if (IsSortInverted)
            {
                SortOn(LastMemberSort);
                ReverseOrder();
            }
            else
            {
                SortOn(LastMemberSort);
            }
       }

        /// <summary>
        /// If the row's group had two records, rerunning detection leaves the other one alone and
        /// excludes it as well, so both rows disappear; a group of three keeps two rows.
        /// </summary>
        internal void  MarkAsExcluded(long id)
        {
          // Single throws unless exactly one row has this ID.
          FileDuplicateModel row =(FileDuplicateModel) RowList.Single(x => x.ID==id);
          Model.FileDetailModelList.Single(x => x.LineIdentifier == row.LineNumber).IsExcluded=true;
          DetectDuplicates();
        }

        internal void DeleteDuplicate(long id)
        {
            FileDuplicateModel row = (FileDuplicateModel)RowList.Single(x => x.ID == id);
            FileDetailModel fileDetailModel = Model.FileDetailModelList.Single(x => x.LineIdentifier == row.LineNumber);
            // The identifier leaves the static list before the record leaves the model list.
            FileDetailModel.lineIdList.Remove(fileDetailModel.LineIdentifier);
            Model.FileDetailModelList.Remove(fileDetailModel);
            // Line identifiers above the deleted one shift down by one; if the deleted line's
            // value is 3, the line at 5 becomes 4. The shift happens before the file is written,
            // so the file gets the new identifiers.
            if (UserControls.Header.FileType != "MAE")
            {
                foreach (var filedetail in ((MainViewModel)ParentViewModel).FileDataModel.FileDetailModelList)
                {
                    if (filedetail.LineIdentifier.AlphabetToInt() > fileDetailModel.LineIdentifier.AlphabetToInt())
                    {
                        filedetail.LineIdentifier = (filedetail.LineIdentifier.AlphabetToInt() - 1).IntToAlphabet();
                    }
                }
            }
            // The parser writes the main view model's data back to the file loaded on the load
            // screen.
            Parser parser = new CSVParser(((MainViewModel)ParentViewModel).LoadFileViewModel.Model.FileFullPath);
            parser.UpdateFile(((MainViewModel)ParentViewModel).FileDataModel);
            // Line numbers and row IDs have changed: RemoveDetail rebuilds the groups through
            // UpdateDuplicates, and updates the other screens.
            ((MainViewModel)ParentViewModel).RemoveDetail(fileDetailModel);
        }

        /// <summary>
        /// The argument is unused; every call rescans the whole list.
        /// </summary>
        public void UpdateDuplicates(FileDetailModel model)
        {
            DetectDuplicates();
        }
        #endregion

        #endregion

    }
}
