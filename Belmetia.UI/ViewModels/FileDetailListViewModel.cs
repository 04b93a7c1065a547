/*
 * Builds one summary row per file detail line and exposes a filtered, sorted subset of those rows
 * as RowList for paging. ValidateModel creates all rows into allItems. Filter rebuilds RowList
 * from allItems through IsFiltered, which checks three sets of accepted string codes that the Set
 * and Unset methods change. ReproducePreviousOrder then reapplies the last column sort and its
 * direction. Sorting works through the ID field: rows are renumbered and the bag is ordered by ID
 * descending, so ID carries each row's position. Filter-set changes take effect only on the next
 * Filter call, and each rebuild raises change notices so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belmetia.Core.Base;
using Belmetia.Core.Enums;
using Belmetia.UI.Models;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Belmetia.UI.Commands;
using System.Windows.Input;
using Belmetia.UI.Commands.Main;
using Belmetia.UI.Commands.DetailList;
using Belmetia.UI.Commands.FileDetailErrors;

namespace Belmetia.UI.ViewModels
{
    /// <summary>
    /// Create the Detail list View Model.
    /// </summary>
    public class FileDetailListViewModel :  BasePaginatedViewModel
    {
        /// <summary>
        /// Every row built from the model, before filtering. Filter always starts from this set, so
        /// rows hidden by one filter come back when that filter is relaxed.
        /// </summary>
        private ConcurrentBag<BasePaginatedModel> allItems;
        /// <summary>
        /// Counts only the rows left after filtering, not all lines. It is notified again whenever
        /// ValidateModel or Filter rebuilds RowList.
        /// </summary>
        public int ManagedCount{
            get
            {
                return this.RowList.Count;
            }
        }

        //Stocker si le tri est inversé ou si seule une double flèche est affichée.
        private String LastMemberSort = "LineNumber";
        /// <summary>
        /// Lets ReproducePreviousOrder apply ReverseOrder again after a refilter, since rebuilding
        /// RowList loses the flipped order.
        /// </summary>
        private Boolean IsSortInverted = false;

        /// <summary>
        /// Each set holds accepted codes as text, with enum values written as integers. A detail
        /// line passes a set only if its field text is contained in it, compared exactly.
        /// </summary>
        private HashSet<String> exemptionFilter;
        private HashSet<String> internationalConventionFilter;
        private HashSet<String> censusModalityFilter;
        /// <summary>
        /// Records whether SetConvention and SetExemption narrowed their sets. When both are true,
        /// IsFiltered accepts a line that matches either of the two sets.
        /// </summary>
        private Boolean convChecked;
        private Boolean exempChecked;
 
        /// <summary>
        /// Constructor for the Detail List View Model.
        /// </summary>
        /// <param name="model">File data list model.</param>

        public FileDetailListViewModel(FileDataModel model, BaseViewModel owner) : 
            base(model, owner, new ConcurrentBag<BasePaginatedModel>())
        {
            // Builds allItems and RowList. It never reads the filter sets, so creating those sets
            // afterwards does not affect it.
            ValidateModel();

            //On initialise les commandes
            NextCommand = new NextPageCommand(this);
            PreviousCommand = new PreviousPageCommand(this);
            FirstCommand = new FirstPageCommand(this);
            LastCommand = new LastPageCommand(this);
            OpenFileDetailViewCommand = new OpenFileDetailViewCommand(this);
            // These two commands take the parent cast to MainViewModel, so the parent must be a
            // MainViewModel or the constructor throws InvalidCastException.
            OpenFileDetailErrorsViewCommand = new OpenFileDetailErrorsViewCommand((MainViewModel)ParentViewModel);
            MarkAsValidCommand = new MarkAsValidCommand((MainViewModel)ParentViewModel);

            //Initialisation et remplissage des HashSet de filtrage
            exemptionFilter = new HashSet<String>();
            // The starting state accepts all three exemption codes, the same state that
            // SetNoExemption restores.
            exemptionFilter.Add(((int)Exemption.NoObject).ToString());
            exemptionFilter.Add(((int)Exemption.Invalid).ToString());
            exemptionFilter.Add(((int)Exemption.Medical).ToString());

            internationalConventionFilter = new HashSet<String>();
            internationalConventionFilter.Add(((int)YesNo.No).ToString());
            internationalConventionFilter.Add(((int)YesNo.Yes).ToString());
            // The empty string lets lines with a blank convention field pass. SetConvention
            // removes it along with the No code.
            internationalConventionFilter.Add("");

            censusModalityFilter = new HashSet<String>();
            censusModalityFilter.Add(((int)CensusModality.CensusList).ToString());
            censusModalityFilter.Add(((int)CensusModality.NonRecordedList).ToString());
            censusModalityFilter.Add(((int)CensusModality.OmittedList).ToString());
            censusModalityFilter.Add(((int)CensusModality.RegularizationList).ToString());

            convChecked = false;
            exempChecked = false;
        }

        public ICommand PreviousCommand { get; private set; }
        public ICommand NextCommand { get; private set; }
        public ICommand FirstCommand { get; private set; }
        public ICommand LastCommand { get; private set; }
        public ICommand OpenFileDetailViewCommand { get; private set; }
        public ICommand OpenFileDetailErrorsViewCommand { get; private set; }
        public ICommand MarkAsValidCommand { get; private set; }

        /// <summary>
        /// Get the Data File List Model for this View Model.
        /// </summary>
        public new FileDataModel Model { get { return (FileDataModel)base.Model; } }

        //Methods

        private void ValidateModel()
        {
            // Starts allItems from scratch on each call, so repeated calls through UpdateList do
            // not accumulate rows.
            allItems = new ConcurrentBag<BasePaginatedModel>();
            Int32 id = 0;
            // Lines are processed in parallel, which is why rows go into a ConcurrentBag and the
            // counter uses Interlocked. The IDs given here depend on thread timing and are
            // replaced below.
            Parallel.ForEach(Model.FileDetailModelList, (fileDetailModel) =>
            {
                var managedStatus = "Valide";
                // Reads every public property by name through the model's indexer. A single
                // non-blank value anywhere sets the status to "Non bloquant"; otherwise it stays
                // "Valide".
                foreach (var property in fileDetailModel.GetType().GetProperties())
                {
                    var value = fileDetailModel[property.Name];
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        managedStatus = "Non bloquant";
                    }
                }
                var currentId = Interlocked.Increment(ref id);
                allItems.Add(new FileDetailListModel(){
                    ID = currentId,
                    LineNumber = fileDetailModel.LineIdentifier,
                    ManagedLastName = fileDetailModel.ManagedLastName,
                    ManagedFirstName = fileDetailModel.ManagedFirstName,
                    ManagedCensusMode = fileDetailModel.CensusModality,
                    ManagedStatus = managedStatus
                });
            });
            id = 0;
            // Orders rows by line number, descending, then renumbers IDs 1..n in the enumeration
            // order of the new bag, giving one gap-free sequence.
            allItems = new ConcurrentBag<BasePaginatedModel>(allItems.OrderByDescending(x => x.LineNumber));
            foreach (FileDetailListModel item in allItems)
            {
                item.ID = Interlocked.Increment(ref id);
            }
            RowList = new ConcurrentBag<BasePaginatedModel>(allItems);
            OnPropertyChanged("RowList");
            OnPropertyChanged("ManagedCount");
        }

        /// <summary>
        /// Return a copy of the detail list.
        /// </summary>

        internal ConcurrentBag<BasePaginatedModel> GetListCopy()
        {
            // Returns a new bag holding the current filtered rows, so the caller's collection is
            // separate from RowList.
            return new ConcurrentBag<BasePaginatedModel>(RowList);

        }

        /// <summary>
        /// Open the file detail view for the given line.
        /// </summary>
        /// <param name="lineIdentifier">Identifier of the line to open.</param>

        internal void OpenFileDetail(String lineIdentifier)
        {
            // Single throws unless exactly one detail line has this identifier, so line
            // identifiers must be unique. The active view type is set before the detail view
            // opens.
            FileDetailModel model = Model.FileDetailModelList.Single(x => x.LineIdentifier == lineIdentifier);
            ((MainViewModel)ParentViewModel).SetActive(GetType());
            ((MainViewModel)ParentViewModel).OpenFileDetailView(model);
        }

        /// <summary>
        /// Each Set and Unset method adds or removes one census code. HashSet ignores a duplicate
        /// add or a missing remove, and the rows do not change until Filter runs.
        /// </summary>
        internal void SetCensusMode()
        {
            censusModalityFilter.Add(((int)CensusModality.CensusList).ToString());
        }
        internal void SetCensusModeNonRecorded()
        {
            censusModalityFilter.Add(((int)CensusModality.NonRecordedList).ToString());
        }
        internal void SetCensusModeOmitted()
        {
            censusModalityFilter.Add(((int)CensusModality.OmittedList).ToString());
        }
        internal void SetCensusModeRegularized()
        {
            censusModalityFilter.Add(((int)CensusModality.RegularizationList).ToString());
        }
        internal void UnsetCensusMode()
        {
            censusModalityFilter.Remove(((int)CensusModality.CensusList).ToString());
        }
        internal void UnsetCensusModeNonRecorded()
        {
            censusModalityFilter.Remove(((int)CensusModality.NonRecordedList).ToString());
        }
        internal void UnsetCensusModeOmitted()
        {
            censusModalityFilter.Remove(((int)CensusModality.OmittedList).ToString());
        }
        internal void UnsetCensusModeRegularized()
        {
            censusModalityFilter.Remove(((int)CensusModality.RegularizationList).ToString());
        }
        /// <summary>
        /// Restores the full convention set, including the empty string, and clears convChecked so
        /// that IsFiltered stops using the either-set rule.
        /// </summary>
        internal void SetNoConvention()
        {
            internationalConventionFilter.Clear();
            internationalConventionFilter.Add(((int)YesNo.No).ToString());
            internationalConventionFilter.Add(((int)YesNo.Yes).ToString());
            internationalConventionFilter.Add("");
            convChecked = false;
        }
        /// <summary>
        /// Narrows the set to the Yes code only. Blank and No lines then fail this set, though the
        /// combined rule in IsFiltered can still accept them through their exemption.
        /// </summary>
        internal void SetConvention()
        {
            internationalConventionFilter.Clear();
            internationalConventionFilter.Add(((int)YesNo.Yes).ToString());
            convChecked = true;
        }
        internal void SetNoExemption()
        {
            exemptionFilter.Clear();
            exemptionFilter.Add(((int)Exemption.NoObject).ToString());
            exemptionFilter.Add(((int)Exemption.Invalid).ToString());
            exemptionFilter.Add(((int)Exemption.Medical).ToString());
            exempChecked = false;
        }
        /// <summary>
        /// Drops the NoObject code and keeps Invalid and Medical.
        /// </summary>
        internal void SetExemption()
        {
            exemptionFilter.Clear();
            exemptionFilter.Add(((int)Exemption.Invalid).ToString());
            exemptionFilter.Add(((int)Exemption.Medical).ToString());
            exempChecked = true;
        }

        internal Boolean IsFiltered(BasePaginatedModel model)
        {
            // Finds the detail line behind the row by its line number. Single throws if there are
            // zero or several matches.
            var fileDetailModel = Model.FileDetailModelList.Single(x => x.LineIdentifier == model.LineNumber);
            // When both the convention and exemption checks are on, matching either set is enough,
            // provided the census mode is kept. For example, exemption "0" with convention ""
            // passes when its census mode is checked.
            if (convChecked && exempChecked)
            {
                if ((exemptionFilter.Contains(fileDetailModel.Exemption) || internationalConventionFilter.Contains(fileDetailModel.AppliesForAnInternationalConvention)) && censusModalityFilter.Contains(fileDetailModel.CensusModality))
                {
                    return true;
                }
            }
            // Reached when the combined rule is off or did not accept the line. Here the
            // exemption, convention and census codes must each be in their set, and the first one
            // missing returns false.
            if (exemptionFilter.Contains(fileDetailModel.Exemption) == false)
            {
                return false;
            }
            if (internationalConventionFilter.Contains(fileDetailModel.AppliesForAnInternationalConvention) == false)
            {
                return false;
            }
            if (censusModalityFilter.Contains(fileDetailModel.CensusModality) == false)
            {
                return false;
            }
            return true;
        }
        internal void Filter()
        {
            // Filters from allItems rather than the current RowList. ReproducePreviousOrder then
            // restores the sort, because the new bag keeps no useful order.
            RowList = new ConcurrentBag<BasePaginatedModel>(allItems.Where(x => IsFiltered(x) == true));
            ReproducePreviousOrder();
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
            OnPropertyChanged("ManagedCount");

        }


        internal void SortOn(String columnName)
        {
            // The column name must be a public property of each row's type; otherwise GetProperty
            // returns null and the call throws. The values must also be comparable for
            // OrderByDescending.
            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.GetType().GetProperty(columnName).GetValue(x, null)));
            //Stocker le nom de la colonne pour reproduire lorsqu'on repasse par un passage à jour de la liste.
            LastMemberSort = columnName;
            //L'ordre de toutes les colonnes(sauf ID) passe en décroissant.
            IsSortInverted = false;
            // Renumbers IDs 1..n in the enumeration order of the sorted bag, then orders by ID
            // descending, so ReverseOrder and ReproducePreviousOrder can rely on ID alone.
            Int32 id = 0;
            foreach (FileDetailListModel item in RowList)
            {
                item.ID = Interlocked.Increment(ref id);
            }
            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
        }
        internal void ReverseOrder()
        {
            //Lors d'une inversion de l'ID, on inverse les ID pour reproduire le tri inversé.
            IsSortInverted = !IsSortInverted;
            foreach (FileDetailListModel item in RowList)
            {
                // Assumes the IDs run from 1 to n. For five rows, ID 1 becomes 5, ID 2 becomes 4
                // and ID 3 stays 3, which mirrors the order.
                item.ID = RowList.Count + 1 - item.ID;
            }
            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));

            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
        }
        internal void ReproducePreviousOrder()
        {
            //Après une mise à jour de la liste, on refait un tri par ID pour remettre la liste dans l'ordre
            //qu'elle était avant une mise à jour.
            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));
            // After filtering, the surviving IDs can have gaps, such as 1, 4 and 7. Renumbering
            // them to 1, 2 and 3 keeps ReverseOrder's Count + 1 - ID result inside 1..Count.
            Int32 id = 0;
            foreach (FileDetailListModel item in RowList)
            {
                item.ID = Interlocked.Increment(ref id);
            }
            RowList = new ConcurrentBag<BasePaginatedModel>(RowList.OrderByDescending(x => x.ID));
            if (IsSortInverted == true)
            {
                // SortOn resets IsSortInverted to false and ReverseOrder flips it back to true.
                // The next line then sets the final state explicitly.
                SortOn(LastMemberSort);
                ReverseOrder();
                IsSortInverted = true;
            }
            else
            {
                SortOn(LastMemberSort);
            }
        }

        public void UpdateList(FileDetailModel model)
        {
            // This rebuilds the rows from every line, then applies the filter sets and restores
            // the sort.
            ValidateModel();
            // ValidateModel does not reset the filter sets or the sort fields, so the current
            // filters and sort still apply after the rebuild.
            Filter();
        }
    }

}
