/*
 * Drives editing of one detail record, keeping the live Model beside a ReadOnlyModel snapshot that
 * is retaken whenever a record is loaded or saved. Saving normalises names and place fields. Only
 * when no blocking errors remain does it rewrite the file from the parent's file data and refresh
 * errors for the record and for each record sharing its original line identifier. Deleting reverts
 * edits, removes the record, renumbers later lines unless the file type is MAE, and rewrites the
 * file. Previous and Next swap in the model the parent supplies, and IsFirst and IsLast scan the
 * parent's list copy.
 */
namespace Belmetia.UI.ViewModels
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Belmetia.Core.Abstract;
    using Belmetia.Core.Base;
    using Belmetia.Core.Entities;
    using Belmetia.Core.Extensions;
    using Belmetia.Core.Parsers;
    using Belmetia.UI.Commands.FileDetail;
    using Belmetia.UI.Models;
    using Belmetia.UI.UserControls;

    public class FileDetailViewModel : BaseViewModel
    {
        private string footerLink;

        /// <summary>
        /// Holds the last loaded or saved state. CancelCurrentModifications copies it back into
        /// Model, and its LineIdentifier, not the possibly edited one on Model, selects sibling
        /// records when saving or deleting.
        /// </summary>
        private FileDetailModel readOnlyModel;

        public ICommand CancelDetailCommand { get; private set; }

        public ICommand DeleteDetailCommand { get; private set; }

        public ICommand SaveDetailCommand { get; private set; }

        public ICommand NextDetailCommand { get; private set; }

        public ICommand PreviousDetailCommand { get; private set; }

        public ICommand CancelDetailAndReturnCommand { get; private set; }

        public FileDetailViewModel(FileDetailModel model, BaseViewModel owner)
            : base(model, owner)
        {
            // Commands initialization
            this.CancelDetailCommand = new CancelDetailCommand(this);
            this.DeleteDetailCommand = new DeleteDetailCommand(this);
            this.SaveDetailCommand = new SaveDetailCommand(this);
            this.NextDetailCommand = new NextDetailCommand(this);
            this.PreviousDetailCommand = new PreviousDetailCommand(this);
            this.CancelDetailAndReturnCommand = new CancelDetailAndReturnCommand(this);
            // The snapshot is cloned before ModelIsUnchanged marks the incoming model as the
            // unmodified baseline, so a cancel before any save returns to exactly these values.
            this.ReadOnlyModel = (FileDetailModel)this.Model.Clone();
            this.Model.ModelIsUnchanged();
        }

        /// <summary>
        /// Recomputed on every read from the parent's Active view type. It gives the errors-list
        /// text when the errors view is active, the detail-list text when the list view is active,
        /// and an empty string otherwise. A parent that is not a MainViewModel makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public string FooterLink
        {
            get
            {
                this.footerLink = string.Empty;
                if (((MainViewModel)this.ParentViewModel).Active == typeof(FileDetailErrorsViewModel))
                {
                    this.footerLink = "Liste des erreurs dans les lignes de détail";
                }

                if (((MainViewModel)this.ParentViewModel).Active == typeof(FileDetailListViewModel))
                {
                    this.footerLink = "Liste des lignes de détail";
                }

                return this.footerLink;
            }
        }

        /// <summary>
        /// Hides the base Model with a typed view of the same stored object; the getter casts on
        /// every read.
        /// </summary>
        public new FileDetailModel Model
        {
            get
            {
                return (FileDetailModel)base.Model;
            }

            set
            {
                base.Model = value;
            }
        }

        public FileDetailModel ReadOnlyModel
        {
            get
            {
                return this.readOnlyModel;
            }

            private set
            {
                this.readOnlyModel = value;
                this.OnPropertyChanged("ReadOnlyModel");
            }
        }

        internal bool SaveDetail()
        {
            // Names are reformatted in place before the blocking-error check below, and the
            // father's and mother's names go through the same first- and last-name formatters as
            // the record's own.
            this.Model.ManagedFirstName = this.firstNameFormat(this.Model.ManagedFirstName);
            this.Model.ManagedLastName = this.lastNameFormat(this.Model.ManagedLastName);
            this.Model.ManagedName = this.Model.ManagedName.ToUpper(string.Empty);
            this.Model.ManagedFatherFirstName = this.firstNameFormat(this.Model.ManagedFatherFirstName);
            this.Model.ManagedFatherLastName = this.lastNameFormat(this.Model.ManagedFatherLastName);
            this.Model.ManagedMotherFirstName = this.firstNameFormat(this.Model.ManagedMotherFirstName);
            this.Model.ManagedMotherLastName = this.lastNameFormat(this.Model.ManagedMotherLastName);

            // When a country field equals this constant, its paired county and town fields are
            // blanked. The same constant is applied to both parents' birthplaces and to the home
            // and residence addresses, where city and town are cleared. A null or blank country
            // leaves the fields as they are.
            string countryCodeWhenTownOfBirthIsCorrect = "99999";
            if (!string.IsNullOrWhiteSpace(this.Model.ManagedCountryOfBirth) && this.Model.ManagedCountryOfBirth == countryCodeWhenTownOfBirthIsCorrect)
            {
                this.Model.ManagedCountyOfBirth = string.Empty;
                this.Model.ManagedTownOfBirth = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(this.Model.ManagedFatherCountryOfBirth) && this.Model.ManagedFatherCountryOfBirth == countryCodeWhenTownOfBirthIsCorrect)
            {
                this.Model.ManagedFatherCountyOfBirth = string.Empty;
                this.Model.ManagedFatherTownOfBirth = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(this.Model.ManagedMotherCountryOfBirth) && this.Model.ManagedMotherCountryOfBirth == countryCodeWhenTownOfBirthIsCorrect)
            {
                this.Model.ManagedMotherCountyOfBirth = string.Empty;
                this.Model.ManagedMotherTownOfBirth = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(this.Model.ManagedHomeAddressCountry) && this.Model.ManagedHomeAddressCountry == countryCodeWhenTownOfBirthIsCorrect)
            {
                this.Model.ManagedHomeAddressCity = string.Empty;
                this.Model.ManagedHomeAddressTown = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(this.Model.ManagedResidenceAddressCountry) && this.Model.ManagedResidenceAddressCountry == countryCodeWhenTownOfBirthIsCorrect)
            {
                this.Model.ManagedResidenceAddressCity = string.Empty;
                this.Model.ManagedResidenceAddressTown = string.Empty;
            }

            // With blocking errors nothing is written: a message is shown, false is returned and
            // the edits stay in Model.
            if (this.Model.HasBlockingErrors == false)
            {
                // Update backing file
                Parser parser = new CSVParser(((MainViewModel)this.ParentViewModel).LoadFileViewModel.Model.FileFullPath);

                // Single throws InvalidOperationException unless exactly one list entry equals the
                // model, and nothing in this method catches it. Reassigning the local changes only
                // what is passed to Remove and Update below; the list is not modified.
                var detail = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Single(x => x.Equals(this.Model));
                detail = this.Model;

                // Save all details that concern the line
                var siblings = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Where(x => x.LineIdentifier == this.ReadOnlyModel.LineIdentifier).ToList();
                siblings.Remove(detail);

                // The snapshot is retaken before the file is rewritten, so a later cancel returns
                // to the saved values rather than those loaded originally.
                this.ReadOnlyModel = (FileDetailModel)this.Model.Clone();
                parser.UpdateFile(((MainViewModel)this.ParentViewModel).FileDataModel);

                this.OnPropertyChanged("ViewList"); // Update the Errors and Slider view according to the DetailList
                this.OnPropertyChanged("RowList"); // Update the DetailList

                // Remove and Update errors that concern the line
                ((MainViewModel)this.ParentViewModel).Update(detail);

                
                // Each other record on the original line is passed to the parent's Update after
                // the edited record.
                foreach (var sibling in siblings)
                {
                    ((MainViewModel)this.ParentViewModel).Update(sibling);
                }

                this.Model.ModelIsUnchanged();

                if (((MainViewModel)this.ParentViewModel).HasBlockingErrorsMessage() == true)
                {
                    MessageBox.Show("Il n'y a plus d'erreur bloquante");
                }

                return true;
            }

            MessageBox.Show("La ligne de détail contient encore des erreurs bloquantes", "Sauvegarde impossible");
            return false;
        }

        /// <summary>
        /// Reverting first makes the list entry match the snapshot, so the removal and renumbering
        /// below use the identifier as loaded rather than an unsaved edit.
        /// </summary>
        internal void DeleteDetail()
        {
            // Undo all modifications in the filedata, do not save modifications in the model
            this.CancelCurrentModifications();
            
            // Update backing file
            Parser parser = new CSVParser(((MainViewModel)this.ParentViewModel).LoadFileViewModel.Model.FileFullPath);

            var siblings = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Where(x => x.LineIdentifier == this.ReadOnlyModel.LineIdentifier).ToList();

            // remove the model in the datas in memory
            var detail = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Single(x => x.Equals(this.Model));
            siblings.Remove(detail);
            ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Remove(detail);

            // For any file type other than MAE, identifiers above the removed one shift down by
            // one to close the gap. If the removed identifier converts to 3, an entry converting
            // to 5 becomes the IntToAlphabet form of 4, and one converting to 2 is kept. The
            // removed entry is already out of the list, so it keeps its identifier for the calls
            // below.
            if (Header.FileType != "MAE")
            {
                foreach (var data in ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList)
                {
                    if (data.LineIdentifier.AlphabetToInt() > detail.LineIdentifier.AlphabetToInt())
                    {
                        data.LineIdentifier = (data.LineIdentifier.AlphabetToInt() - 1).IntToAlphabet();
                    }
                }
            }

            parser.UpdateFile(((MainViewModel)this.ParentViewModel).FileDataModel);
            this.OnPropertyChanged("ViewList"); // Update the Errors and Slider view according to the DetailList
            this.OnPropertyChanged("RowList"); // Update the DetailList

            // Remove and Update Errors that concern the line
            FileDetailModel.lineIdList.Remove(this.Model.LineIdentifier);
            ((MainViewModel)this.ParentViewModel).RemoveDetail(this.Model);

            
            // Siblings share the removed identifier, so the renumbering left them unchanged; each
            // is refreshed after the parent drops the removed record.
            foreach (var sibling in siblings)
            {
                ((MainViewModel)this.ParentViewModel).Update(sibling);
            }

            this.Model.ModelIsUnchanged();

            this.CloseAction();
        }

        /// <summary>
        /// Only the Model of the view model returned by the parent is kept, and the snapshot and
        /// unchanged baseline are rebuilt for that record. Reading Error and discarding it keeps
        /// just the getter's side effects. NextDetail follows the same steps with
        /// NextFileDetailModel.
        /// </summary>
        internal void PreviousDetail()
        {
            this.Model = ((MainViewModel)this.ParentViewModel).PreviousFileDetailModel(this).Model;
            this.ReadOnlyModel = (FileDetailModel)this.Model.Clone();
            _ = this.Model.Error;
            this.Model.ModelIsUnchanged();
            this.OnPropertyChanged("ReadOnlyModel");
            this.OnPropertyChanged("Model");
        }

        internal void NextDetail()
        {
            this.Model = ((MainViewModel)this.ParentViewModel).NextFileDetailModel(this).Model;
            this.ReadOnlyModel = (FileDetailModel)this.Model.Clone();
            _ = this.Model.Error;
            this.Model.ModelIsUnchanged();
            this.OnPropertyChanged("ReadOnlyModel");
            this.OnPropertyChanged("Model");
        }

        internal bool IsFirst()
        {
            if (((MainViewModel)this.ParentViewModel).FileDetailErrorsViewModel == null)
            {
                return false;
            }

            try
            {
                long lineId = this.Model.LineIdentifier.AlphabetToInt();
                var copy = ((MainViewModel)this.ParentViewModel).GetListCopy();
                foreach (var item in copy)
                {
                    long id = item.LineNumber.AlphabetToInt();
                    if (id < lineId)
                    {
                        return false;
                    }

                    if (id == lineId && ((MainViewModel)this.ParentViewModel).Active == typeof(FileDetailErrorsViewModel))
                    {
                        // Own errors are recomputed for every same-line entry by casting each list
                        // item to FileDetailErrorsModel; an item that cannot be cast throws and
                        // ends in false.
                        var ownErrors = ((MainViewModel)this.ParentViewModel).GetListCopy().Where(x => ((FileDetailErrorsModel)x).UnderlyingModel.Equals(this.Model)).ToList();
                        if (ownErrors.Count > 0)
                        {
                            long minID = ownErrors[0].ID;
                            foreach (var err in ownErrors)
                            {
                                if (minID > err.ID)
                                {
                                    minID = err.ID;
                                }
                            }

                            if (item.ID < minID)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
            }

            // Reached when there is no errors view model or when anything in the scan throws, so
            // both cases read as not first.
            return false;
        }

        /// <summary>
        /// Mirrors IsFirst. It returns false as soon as an entry lies on a later line, or, with the
        /// errors view active, sits on the same line with an ID above the largest own error ID.
        /// With own error IDs 11 and 12, a same-line entry with ID 13 gives false. No errors view
        /// model or any exception also gives false.
        /// </summary>
        internal bool IsLast()
        {
            if (((MainViewModel)this.ParentViewModel).FileDetailErrorsViewModel == null)
            {
                return false;
            }

            try
            {
                long lineId = this.Model.LineIdentifier.AlphabetToInt();
                var copy = ((MainViewModel)this.ParentViewModel).GetListCopy();
                foreach (var item in copy)
                {
                    long id = item.LineNumber.AlphabetToInt();
                    if (id > lineId)
                    {
                        return false;
                    }

                    if (id == lineId && ((MainViewModel)this.ParentViewModel).Active == typeof(FileDetailErrorsViewModel))
                    {
                        var ownErrors = ((MainViewModel)this.ParentViewModel).GetListCopy().Where(x => ((FileDetailErrorsModel)x).UnderlyingModel.Equals(this.Model)).ToList();
                        if (ownErrors.Count > 0)
                        {
                            long maxID = ownErrors[0].ID;
                            foreach (var err in ownErrors)
                            {
                                if (maxID < err.ID)
                                {
                                    maxID = err.ID;
                                }
                            }

                            if (item.ID > maxID)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The list entry is located while Model still holds the edits. Model is then overwritten
        /// from the snapshot, and the entry at that index from Model, so both revert even when they
        /// are distinct objects. If Single finds no match or several, the exception is swallowed
        /// before anything is copied and the edits stay.
        /// </summary>
        internal void CancelCurrentModifications()
        {
            try
            {
                FileDetailModel detail = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.Single(x => x.Equals(this.Model));                
                this.Model.Copy(this.ReadOnlyModel);
                int index = ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList.IndexOf(detail);
                ((MainViewModel)this.ParentViewModel).FileDataModel.FileDetailModelList[index].Copy(this.Model);
                
                _ = this.Model.HasBlockingErrors;
                this.OnPropertyChanged("Model");
                this.Model.ModelIsUnchanged();
            }
            catch 
            {
            }
        }

        internal void CancelDetail()
        {
            this.CancelCurrentModifications();
        }

        /// <summary>
        /// Closes whether or not the revert above succeeded.
        /// </summary>
        internal void CancelDetailAndReturn()
        {
            this.CancelCurrentModifications();
            this.CloseAction();
        }
    }
}
