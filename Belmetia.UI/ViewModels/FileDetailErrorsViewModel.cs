/*
 * Builds and maintains a paginated list of validation errors for the detail lines of a file model.
 * Each detail model is asked, through its string indexer, for an error message per public
 * property, and every non-blank message becomes a FileDetailErrorsModel row that is blocking
 * unless its text is in BaseModel.NonBlockingErrors. Rows live in the errors bag and reach the
 * view through the Errors setter, which also sets the base RowList. After a rebuild the IDs are
 * renumbered 1..n, while sorting and reversing rewrite IDs and republish the bag ordered by ID.
 * LastMemberSort and IsSortInverted let UpdateErrors and RemoveDetailFromErrors restore the user's
 * last order.
 */
using Belmetia.UI.Commands;
using Belmetia.UI.UserControls;
using Belmetia.UI.Commands.FileDetailErrors;
using Belmetia.UI.Models;
using Belmetia.UI.Views;
using Belmetia.Core.Base;
using Belmetia.Core.Extensions;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Belmetia.UI.ViewModels
{
    public class FileDetailErrorsViewModel : BasePaginatedViewModel
    {
        /// <summary>
        /// A concurrent bag because ValidateModel adds to it from several Parallel.ForEach threads
        /// at once.
        /// </summary>
        private ConcurrentBag<BasePaginatedModel> errors = new ConcurrentBag<BasePaginatedModel>();
        /// <summary>
        /// Starts as "LineNumber", so ReproducePreviousOrder sorts by line even if the user never
        /// picked a column.
        /// </summary>
        private string LastMemberSort = "LineNumber";
        private bool IsSortInverted = false;

        private delegate void WaitingDelegate();

        /// <summary>
        /// Every row is cast to FileDetailErrorsModel, so RowList must hold only that type or this
        /// getter throws.
        /// </summary>
        public bool HasBlockingErrors =>
            RowList.Any(x => ((FileDetailErrorsModel)x).Blocking);

        /// <summary>
        /// Counts distinct lines, not rows: three errors on one line and one on another give 2.
        /// </summary>
        public int ManagedCount => Errors.GroupBy(x => x.LineNumber).Count();

        public bool HasErrors => ManagedCount != 0;

        public ICommand PreviousCommand { get; private set; }
        public ICommand NextCommand { get; private set; }
        public ICommand FirstCommand { get; private set; }
        public ICommand LastCommand { get; private set; }

        public ICommand DetectDuplicatesCommand { get; private set; }
        public ICommand OpenFileDetailViewCommand { get; private set; }

        public ConcurrentBag<BasePaginatedModel> GetListCopy()
        {
            // Gives callers a separate bag over the current rows, so later reassignments of the
            // errors field do not change what they hold.
            return new ConcurrentBag<BasePaginatedModel>(errors);
        }

        private ConcurrentBag<BasePaginatedModel> Errors
        {
            get => errors;
            // The field and RowList are pointed at the same bag here; only ManagedCount is
            // announced, so callers raise the other notifications themselves.
            set
            {
                errors = value;
                RowList = value;
                OnPropertyChanged("ManagedCount");
            }
        }

        public FileDetailErrorsViewModel(FileDataModel model, BaseViewModel owner)
            : base(model, owner, new ConcurrentBag<BasePaginatedModel>())
        {
            // ValidateModel fills the errors field, and only afterwards is that content sorted by
            // line and published through Errors.
            InvokeAndWait(ValidateModel, new WaitingView(this));
            Errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x =>
                x.LineNumber));

            NextCommand = new NextPageCommand(this);
            PreviousCommand = new PreviousPageCommand(this);
            FirstCommand = new FirstPageCommand(this);
            LastCommand = new LastPageCommand(this);

            DetectDuplicatesCommand = new DetectDuplicatesCommand(this);
            OpenFileDetailViewCommand = new OpenFileDetailViewCommand(this);
        }

        private void ValidateModel()
        {
            var tempBag = new ConcurrentBag<FileDetailErrorsModel>();
            var id = 0;
            Parallel.ForEach(Model.FileDetailModelList, (fileDetailModel) =>
                {
                    // Every public property of the detail is checked, including ones that may
                    // never report an error.
                    var fileDetailModelProperties = fileDetailModel.GetType().GetProperties();
                    foreach (var property in fileDetailModelProperties)
                    {
                        // The indexer returns the error text for the named property, and a blank
                        // result means that property is valid.
                        var propertyValueError = fileDetailModel[property.Name];
                        if(string.IsNullOrWhiteSpace(propertyValueError))
                            continue;//property valid, skipping
                        // Interlocked keeps IDs unique across parallel threads, though their order
                        // follows thread timing.
                        var localId = Interlocked.Increment(ref id);
                        var nonBlockingErrorIndicator = true;
                        foreach (var nonBlockingError in BaseModel.NonBlockingErrors)
                        {
                            // Blocking stays true only if the message matches none of the
                            // non-blocking texts, so a single match makes the row non-blocking.
                            nonBlockingErrorIndicator = nonBlockingErrorIndicator && nonBlockingError != propertyValueError;
                        }
                        errors.Add(new FileDetailErrorsModel
                        {
                            ID = localId,
                            LineNumber = fileDetailModel.LineIdentifier,
                            PropertyName = property.GetDescription(),
                            ErrorMessage = propertyValueError,
                            Blocking = nonBlockingErrorIndicator,
                            UnderlyingModel = fileDetailModel
                        });
                    }
                }
            );
            // IDs from the parallel pass depend on timing, so after sorting they are reset to a
            // contiguous 1..n.
            id = 0;
            errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x =>
                x.LineNumber));
            foreach (var model in errors)
            {
                model.ID = Interlocked.Increment(ref id);
            }
        }

        /// <summary>
        /// Hides the base Model with a cast, so the base model must be a FileDataModel.
        /// </summary>
        public new FileDataModel Model => (FileDataModel)base.Model;

        internal void SortOn(string columnName)
        {
            // columnName must name a public property of every row, or GetProperty returns null and
            // this throws.
            errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x =>
                x.GetType().GetProperty(columnName).GetValue(x, null)));
            LastMemberSort = columnName;
            // A fresh sort always starts uninverted; ReproducePreviousOrder relies on this before
            // calling ReverseOrder.
            IsSortInverted = false;
            var id = 0;
            foreach (var model in errors)
            {
                model.ID = Interlocked.Increment(ref id);
            }

            Errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x => x.ID));
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
        }

        internal void ReverseOrder()
        {
            IsSortInverted = !IsSortInverted;
            foreach (var model in errors)
            {
                // Mirrors the 1..n numbering: with 5 rows, ID 1 becomes 5, 5 becomes 1 and 3 stays
                // 3.
                model.ID = errors.Count + 1 - model.ID;
            }

            Errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x => x.ID));
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");
        }

        internal void ReproducePreviousOrder()
        {
            // SortOn clears IsSortInverted, so the following ReverseOrder flips it back to true
            // and restores the reversed view.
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

        internal void DetectDuplicates()
        {
            ((MainViewModel)ParentViewModel).ProceedToDuplicateDetection();
        }

        internal void OpenFileDetail(FileDetailModel modelReference)
        {
            // Single throws unless exactly one detail equals the reference.
            var fileDetailModel = Model.FileDetailModelList.Single(x => x.Equals(modelReference));
            // Reads HasErrors and discards the value, so only the getter's own effect matters
            // here.
            _ = fileDetailModel.HasErrors;
            ((MainViewModel)ParentViewModel).SetActive(GetType());
            ((MainViewModel)ParentViewModel).OpenFileDetailView(fileDetailModel);
        }

        internal void UpdateErrors(FileDetailModel fileDetailModel)
        {
            // Keeps only rows that are on another line, belong to another detail, and whose line
            // still exists in the file, so the updated line's old errors and those of deleted
            // lines are dropped.
            errors = new ConcurrentBag<BasePaginatedModel>(RowList.Where(x => x.LineNumber != fileDetailModel.LineIdentifier &&
                !((FileDetailErrorsModel)x).UnderlyingModel.Equals(fileDetailModel) &&
                Model.FileDetailModelList.Where(y=>y.LineIdentifier == x.LineNumber).Count() != 0));
            var id = 0;
            foreach (var model in errors)
            {
                // Starts new IDs above the highest kept one so they stay distinct until the full
                // renumbering below.
                id = Math.Max(id, (int)model.ID);
            }

            // Re-validates just this one detail, the same way ValidateModel does, without the
            // parallel loop.
            var fileDetailModelProperties = fileDetailModel.GetType().GetProperties();
            foreach (var property in fileDetailModelProperties)
            {
                var propertyValueError = fileDetailModel[property.Name];
                if (string.IsNullOrWhiteSpace(propertyValueError))
                    continue; //property valid, skipping
                var localId = Interlocked.Increment(ref id);
                var nonBlockingErrorIndicator = true;
                foreach (var nonBlockingError in BaseModel.NonBlockingErrors)
                {
                    nonBlockingErrorIndicator = nonBlockingErrorIndicator && nonBlockingError != propertyValueError;
                }
                errors.Add(new FileDetailErrorsModel
                {
                    ID = localId,
                    LineNumber = fileDetailModel.LineIdentifier,
                    PropertyName = property.GetDescription(),
                    ErrorMessage = propertyValueError,
                    Blocking = nonBlockingErrorIndicator,
                    UnderlyingModel = fileDetailModel
                });
            }
            
            id = 0;
            errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x =>
                x.LineNumber));
            foreach (var model in errors)
            {
                model.ID = Interlocked.Increment(ref id);
            }
            Errors = errors;

            OnPropertyChanged("HasBlockingErrors");
            OnPropertyChanged("HasErrors");
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");

            // The rebuilt list is ordered by line, so the user's last column sort and direction
            // are reapplied.
            ReproducePreviousOrder();
        }

        internal void RemoveDetailFromErrors(FileDetailModel model)
        {
            errors = new ConcurrentBag<BasePaginatedModel>(RowList.Where(x =>
                !((FileDetailErrorsModel)x).UnderlyingModel.Equals(model)));
            errors = new ConcurrentBag<BasePaginatedModel>(errors.OrderByDescending(x =>
                x.LineNumber));
            var id = 0;
            foreach (var error in errors)
            {
                if (error.LineNumber.AlphabetToInt() > model.LineIdentifier.AlphabetToInt() &&
                    Header.FileType != "MAE")
                {
                    error.LineNumber = StringExtensions.IntToAlphabet(error.LineNumber.AlphabetToInt() - 1);
                }
                error.ID = Interlocked.Increment(ref id);
            }
            Errors = errors;

            OnPropertyChanged("HasBlockingErrors");
            OnPropertyChanged("HasErrors");
            OnPropertyChanged("ViewList");
            OnPropertyChanged("RowList");

            ReproducePreviousOrder();
        }
    }
}
