#region Usings

using Belmetia.Core.Abstract;
using Belmetia.Core.Base;
using Belmetia.Core.Entities;
using Belmetia.Core.Extensions;
using Belmetia.Core.Parsers;
using Belmetia.UI.Commands.Main;
using Belmetia.UI.Models;
using Belmetia.UI.UserControls;
using Belmetia.UI.Views;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

#endregion Usings

namespace Belmetia.UI.ViewModels
{
    /// <summary>
    /// Main view model, that handles windows instantiation and their transitions
    /// It also does some elemental initialisation for entities when initial file is valid
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Is the file already validated
        /// </summary>
        private bool _isFileValidationOk;
        /// <summary>
        /// Boolean, if we do not show popup several times when scrolling
        /// </summary>
        private bool popupAlreadyPoped;
        /// <summary>
        /// File Header Readonly Model. Need to cache for rules, as we update the base
        /// one with rules. And this one is provided to the version controler
        /// </summary>
        private FileHeaderModel readOnlyModel;
        /// <summary>
        /// Original belmetia entity of csv file
        /// </summary>
        private BelmetiaData belmetiaOutput;
        /// <summary>
        /// Main view model, that handles windows instantiation and their transitions
        /// It also does some elemental initialisation for entities when initial file is valid
        /// </summary>
        public MainViewModel() : base(new MainModel(), null)
        {
            // Each command is given this view model so its handler can call back into the
            // navigation methods below.
            OpenFileViewCommand = new OpenFileViewCommand(this); //Open Load file window
            OpenHeaderViewCommand = new OpenHeaderViewCommand(this);
            OpenFileDetailErrorsViewCommand = new OpenFileDetailErrorsViewCommand(this);
            OpenDuplicatesViewCommand = new OpenDuplicatesViewCommand(this);
            OpenDetailListViewCommand = new OpenDetailListViewCommand(this);
            ExitApplicationCommand = new ExitApplicationCommand(this); //Exit application

            readOnlyModel = new FileHeaderModel();

            // Both flags start false, so the first move away from the error page can raise the
            // pop-up, and the file counts as not yet validated.
            popupAlreadyPoped = false;
            _isFileValidationOk = false;
            _IsVisibleLabel = true;
        }

        /// <summary>
        /// Get file validation boolean
        /// </summary>
        public bool IsFileValidationOk
        {
            get
            {
                return _isFileValidationOk;
            }
        }
        /// <summary>
        /// Get belmetia output entity
        /// </summary>
        public BelmetiaData BelmetiaData
        {
            get
            {
                return belmetiaOutput;
            }
            set
            {
                belmetiaOutput = value;
                OnPropertyChanged("BelmetiaData");
            }
        }
        /// <summary>
        /// We hide the previous window when we need to change window
        /// </summary>
        private void HidePreviousWindows()
        {
            // Windows are hidden rather than closed, so they stay in memory. MarkAsValid is the
            // place where they get closed.
            foreach (Window OpenWindow in Application.Current.Windows)
                OpenWindow.Hide();
        }
        /// <summary>
        /// Get Header Status
        /// </summary>
        public string HeaderStatus
        {
            get
            {
                // This is computed on every read from FileDataModel, so bindings refresh only when
                // a HeaderStatus change is raised.
                return GetStatus();
            }
        }
        /// <summary>
        /// Get Header Date
        /// </summary>
        public string HeaderDate
        {
            get
            {
                return GetDate();
            }
        }
        /// <summary>
        /// Active window
        /// </summary>
        internal Type Active
        {
            get;
            private set;
        }
        /// <summary>
        /// Page call when we choose a file at the start of the program
        /// </summary>
        internal LoadFileViewModel LoadFileViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Page to watch the header and to modify it
        /// </summary>
        internal FileHeaderViewModel FileHeaderViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Page to show errors and navigate to details
        /// </summary>
        internal FileDetailErrorsViewModel FileDetailErrorsViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Page to watch the detail and modify it
        /// </summary>
        internal FileDetailViewModel FileDetailViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Page to see duplicates of students in the file
        /// </summary>
        internal FileDuplicatesViewModel FileDuplicatesViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Page to see all detail and delete some of them
        /// </summary>
        internal FileDetailListViewModel FileDetailListViewModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Entity Readonly cache, need to be updated by calling UpdateAfterShow()
        /// </summary>
        public FileHeaderModel ReadOnlyModel
        {
            get
            {
                // This is null after CancelImport and while a new file is being chosen. That is
                // why UpdateAfterShow re-raises it after each transition.
                return FileDataModel == null ? null : FileDataModel.FileHeaderModel;
            }
        }
        /// <summary>
        /// Entity Header Model
        /// </summary>
        internal FileHeaderModel FileHeaderModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Entity Detail Model
        /// </summary>
        internal FileDetailModel FileDetailModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Entity Data Model
        /// </summary>
        internal FileDataModel FileDataModel
        {
            get;
            private set;
        }
        /// <summary>
        /// Load a new file command
        /// </summary>
        public ICommand OpenFileViewCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Open the header view command
        /// </summary>
        public ICommand OpenHeaderViewCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Open the detail error view command
        /// </summary>
        public ICommand OpenFileDetailErrorsViewCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Open the duplicates view command
        /// </summary>
        public ICommand OpenDuplicatesViewCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Open the detail list view command
        /// </summary>
        public ICommand OpenDetailListViewCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Exit application command
        /// </summary>
        public ICommand ExitApplicationCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Open file view command handler
        /// </summary>
        public void OpenFileView()
        {
            // The cached models are cleared before the load window shows, so the refresh in
            // UpdateAfterShow sees null header values.
            HidePreviousWindows(); //We hide the current window
            LoadFileViewModel = new LoadFileViewModel(this); //We show the load file window
            FileDataModel = null; //And clear all the previous cached information if someone is here
            FileDuplicatesViewModel = null;
            FileDetailErrorsViewModel = null;
            FileDetailListViewModel = null;
            FileDetailModel = null;
            FileHeaderViewModel = null;
            new LoadFileView(LoadFileViewModel).Show();
            UpdateAfterShow();
        }
        /// <summary>
        /// Save the actual window type for navigation
        /// </summary>
        /// <param name="ActiveType"></param>
        public void SetActive(Type ActiveType)
        {
            // GetListCopy and the previous/next navigation compare against this type to decide
            // which list they walk.
            Active = ActiveType;
            Console.WriteLine("Active" + Active);
        }
        /// <summary>
        /// Opent the Header View
        /// </summary>
        public void OpenHeaderView()
        {
            // The header view model is rebuilt on each visit from FileHeaderModel, so that
            // property must already be set. The BelmetiaData overload sets it.
            FileHeaderViewModel = new FileHeaderViewModel(FileHeaderModel, this);
            Header.Version = FileHeaderViewModel.GetVersion();
            Header.FileType = FileHeaderViewModel.GetFileType();
            Header.Status = FileHeaderViewModel.GetStatus();
            Header.Date = FileHeaderViewModel.GetDate();
            FileHeaderView view = new FileHeaderView(FileHeaderViewModel);
            // A new window joins Application.Current.Windows as soon as it is constructed, so it
            // is hidden here as well. That is why Show must come after this call.
            HidePreviousWindows();
            view.Show();
            UpdateAfterShow();
        }
        /// <summary>
        /// Open the header view from a belmetia data file
        /// </summary>
        /// <param name="belmetiaData"></param>
        public void OpenHeaderView(BelmetiaData belmetiaData)
        {
            // The conversion throws if the data cannot be converted. FileHeaderModel must be
            // set before the call below, because that call reads it.
            FileDataModel = belmetiaData;
            BelmetiaData = belmetiaData;
            FileHeaderModel = FileDataModel.FileHeaderModel;
            OpenHeaderView();
        }
        /// <summary>
        /// Get Version from Header Model
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // These getters return null instead of throwing when no file is loaded.
            return FileDataModel == null ? null : FileDataModel.VersionNumber;
        }
        /// <summary>
        /// Get File Type from Header Model
        /// </summary>
        /// <returns></returns>
        public string GetFileType()
        {
            return FileDataModel == null ? null : FileDataModel.FileType;
        }
        /// <summary>
        /// Get File Status from Header Model
        /// </summary>
        /// <returns></returns>
        public string GetStatus()
        {
            return FileDataModel == null ? null : FileDataModel.Status;
        }
        /// <summary>
        /// Get Date From Header Model
        /// </summary>
        /// <returns></returns>
        public string GetDate()
        {
            return FileDataModel == null ? null : FileDataModel.Date;
        }
        /// <summary>
        /// Open Detail Error page from file load
        /// </summary>
        public void CheckFileAndProceedToDetailErrors()
        {
            if (Header.Status != "Valide")
            {
                Version version = typeof(CSVParser).Assembly.GetName().Version;
                string semVer = $"{version.Major}.{version.Minor}.{version.Build}";
                FileDataModel.VersionNumber = semVer;
                Header.Version = semVer;
            }
            // A five-character birth town or three-character county that is all nines or all zeros
            // counts as a placeholder. It is blanked, but only when the matching country of birth
            // is ZipMax.
            string ZipMin = "00000";
            string ZipMax = "99999";
            List<string> extremas = new List<string>{ ZipMax, ZipMin };
            List<string> shortExtremas = new List<string>{ "999", "000" };
            // Identifiers are renumbered from 1 in list order through IntToAlphabet, so the first
            // model gets the value for 1. Files of type "MAE" keep the identifiers they were
            // loaded with.
            long nextId = 1;
            foreach (FileDetailModel model in FileDataModel.FileDetailModelList)
            {
                #region Firstname Lastname

                model.ManagedFirstName			= firstNameFormat(model.ManagedFirstName);
                model.ManagedLastName			= lastNameFormat(model.ManagedLastName);
                model.ManagedName				= model.ManagedName.ToUpper(string.Empty);

                model.ManagedFatherFirstName	= firstNameFormat(model.ManagedFatherFirstName);
                model.ManagedFatherLastName		= lastNameFormat(model.ManagedFatherLastName);

                model.ManagedMotherFirstName	= firstNameFormat(model.ManagedMotherFirstName);
                model.ManagedMotherLastName		= lastNameFormat(model.ManagedMotherLastName);
                #endregion

                #region ID
                if (Header.FileType != "MAE")
                {
                    model.LineIdentifier = nextId.IntToAlphabet();
                    nextId++;
                }

                #endregion
                
                if (extremas.Contains(model.ManagedTownOfBirth) && model.ManagedCountryOfBirth == ZipMax)
                    model.ManagedTownOfBirth = "";
                if (extremas.Contains(model.ManagedFatherTownOfBirth) && model.ManagedFatherCountryOfBirth == ZipMax)
                    model.ManagedFatherTownOfBirth = "";
                if (extremas.Contains(model.ManagedMotherTownOfBirth) && model.ManagedMotherCountryOfBirth == ZipMax)
                    model.ManagedMotherTownOfBirth = "";
                if (shortExtremas.Contains(model.ManagedCountyOfBirth) && model.ManagedCountryOfBirth == ZipMax)
                    model.ManagedCountyOfBirth = "";
                if (shortExtremas.Contains(model.ManagedFatherCountyOfBirth) && model.ManagedFatherCountryOfBirth == ZipMax)
                    model.ManagedFatherCountyOfBirth = "";
                if (shortExtremas.Contains(model.ManagedMotherCountyOfBirth) && model.ManagedMotherCountryOfBirth == ZipMax)
                    model.ManagedMotherCountyOfBirth = "";

                #region addresses
                // An empty, whitespace or ZipMin home country leaves the address untouched. With
                // ZipMax only the "99999" town and city are cleared, and any other country
                // overwrites both with "00000".
                if (!string.IsNullOrWhiteSpace(model.ManagedHomeAddressCountry) && model.ManagedHomeAddressCountry != ZipMin)
                {
                    if (model.ManagedHomeAddressCountry == ZipMax) // étranger
                    {
                        if (model.ManagedHomeAddressTown == ZipMax) model.ManagedHomeAddressTown = "";
                        if (model.ManagedHomeAddressCity == ZipMax) model.ManagedHomeAddressCity = "";
                    }
                    else // france
                    {
                        model.ManagedHomeAddressTown = ZipMin;
                        model.ManagedHomeAddressCity = ZipMin;
                    }
                }

                // A ZipMax residence wipes the whole residence address, including the country
                // itself. A second pass over the same model therefore leaves it untouched.
                if (!string.IsNullOrWhiteSpace(model.ManagedResidenceAddressCountry) && model.ManagedResidenceAddressCountry != ZipMin)
                {
                    if (model.ManagedResidenceAddressCountry == ZipMax) // étranger
                    {
                        model.ManagedResidenceAddressTown = "";
                        model.ManagedResidenceAddressCity = "";
                        model.ManagedResidenceAddressCountry = "";

                        model.ManagedResidenceAddressLine1 = "";
                        model.ManagedResidenceAddressLine2 = "";
                        model.ManagedResidenceAddressLine3 = "";
                        model.ManagedResidenceAddressForeignCity = "";
                    }
                    else // france
                    {
                        model.ManagedResidenceAddressTown = ZipMin;
                        model.ManagedResidenceAddressCity = ZipMin;
                    }
                }
                #endregion

                // This stays after every normalising assignment above, so those edits happen
                // before the reset.
                model.ModelIsUnchanged(); //We clear validation history in case of a reload
            }
            // An already valid file is neither restamped nor rewritten here. Otherwise the date
            // uses a two-digit day and month and a four-digit year, separated by slashes.
            if (Header.Status != "Valide")
            {
                Header.Date = DateTime.Now.ToString("dd/MM/yyyy");
                FileDataModel.Date = Header.Date;
                OnPropertyChanged("HeaderDate"); // we update date and rewrite it because FileDataModel change happend after load file

                // The file is rewritten at the path chosen on load, so LoadFileViewModel must
                // still be set at this point.
                new CSVParser(LoadFileViewModel.Model.FileFullPath).UpdateFile(FileDataModel); // we update the csv as the init file was incorrect
                OnPropertyChanged("HeaderStatus"); //We update the Header status
            }
            // The error page is built only after normalisation, so it checks the normalised
            // values.
            OpenFileDetailErrorsView();
        }
        /// <summary>
        /// Handle page transition from detail error to duplicate detection
        /// </summary>
        internal void ProceedToDuplicateDetection()
        {
            // Setting this here means reaching the duplicates or the list uses up the one-time
            // pop-up in HasBlockingErrorsMessage.
            popupAlreadyPoped = true;
            FileDuplicatesViewModel = new FileDuplicatesViewModel(FileDataModel, this);
            HidePreviousWindows();
            new FileDuplicatesView(FileDuplicatesViewModel).Show();
            UpdateAfterShow();
        }
        /// <summary>
        /// Handle page transition to detail list
        /// </summary>
        internal void OpenDetailListView()
        {
            popupAlreadyPoped = true;
            FileDetailListViewModel = new FileDetailListViewModel(FileDataModel, this);
            HidePreviousWindows();

            new FileDetailListView(FileDetailListViewModel).Show();
            UpdateAfterShow();
        }
        /// <summary>
        /// Open File detail error page
        /// </summary>
        internal void OpenFileDetailErrorsView()
        {
            // A new error view model is built on every visit, so the list reflects the current
            // FileDataModel.
            FileDetailErrorsViewModel = new FileDetailErrorsViewModel(FileDataModel, this); //We build a new detail error page
            HidePreviousWindows(); //We hide all previous window
            new FileDetailErrorsView(FileDetailErrorsViewModel).Show(); //And we show the detail error view
            UpdateAfterShow();
        }
        /// <summary>
        /// Return the active ViewModel ListItem
        /// </summary>
        /// <returns></returns>
        internal ConcurrentBag<BasePaginatedModel> GetListCopy()
        {
            Console.WriteLine("Active" + Active);
            // Any other active page, the duplicates included, yields an empty bag, which gives
            // navigation nothing to walk.
            if (Active == typeof(FileDetailErrorsViewModel))
            {
                return FileDetailErrorsViewModel.GetListCopy();
            }
            else if (Active == typeof(FileDetailListViewModel))
            {
                return FileDetailListViewModel.GetListCopy();
            }
            else return new ConcurrentBag<BasePaginatedModel>();
        }
        /// <summary>
        /// Open file details view from a model, if user clicks in the
        /// detail error table, or detail list, and if user click edit
        /// in duplicate view window
        /// </summary>
        /// <param name="model"></param>
        internal void OpenFileDetailView(FileDetailModel model)
        {
            FileDetailModel = model;
            FileDetailViewModel = new FileDetailViewModel(FileDetailModel, this);
            FileDetailView view = new FileDetailView(FileDetailViewModel);
            HidePreviousWindows();
            view.Show();
            UpdateAfterShow();
        }
        /// <summary>
        /// Open the precedent model in FileDetailErrors
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal FileDetailViewModel PreviousFileDetailModel(FileDetailViewModel model)
        {
            //First attempt: find the nearest LineIdentifier
            long itrLine = model.Model.LineIdentifier.AlphabetToInt();
            // First pass: find the largest line number below the current one. On the error page,
            // the entry with the highest ID seen while that maximum rises is kept as a fallback.
            long targetLine = long.MinValue;

            long selectedID = -1;

            bool isCurrentLine = false;
            FileDetailModel PreviousModel = null;

            ConcurrentBag<BasePaginatedModel> allErrors = GetListCopy();
            foreach (BasePaginatedModel error in allErrors)
            {
                long modelItrLine = error.LineNumber.AlphabetToInt();
                // Another error entry on the same line but for a different model keeps the target
                // on the current line.
                if (modelItrLine == itrLine && Active == typeof(FileDetailErrorsViewModel) && !((FileDetailErrorsModel)error).UnderlyingModel.Equals(model.Model))
                {
                    isCurrentLine = true;
                }

                if (modelItrLine < itrLine && !(modelItrLine < targetLine))
                {
                    targetLine = modelItrLine;
                    //biggest error id for this line
                    if (Active == typeof(FileDetailErrorsViewModel) && error.ID > selectedID)
                    {
                        selectedID = error.ID;
                        PreviousModel = ((FileDetailErrorsModel)error).UnderlyingModel;
                    }

                }
            }

            if (isCurrentLine) targetLine = itrLine;

            //Second attempt: find the biggest ID for this lines
            try
            {
                // Single throws when no model, or more than one, has that identifier, including
                // while targetLine is still long.MinValue. The catch then chooses among the error
                // entries on that line.
                FileDetailModel = FileDataModel.FileDetailModelList.Single(x => x.LineIdentifier == targetLine.IntToAlphabet());
            }
            catch
            {
                List<BasePaginatedModel> possibleModel = GetListCopy().Where(x => x.LineNumber == targetLine.IntToAlphabet()).ToList();
                long smallest = int.MinValue;
                // This holds the lowest ID among the current model's entries. The highest ID below
                // it on the target line wins. For example, with current IDs 7 and 9 and line
                // entries 4, 6 and 8, entry 6 is chosen. With no entries for the current model
                // nothing qualifies, and the first-pass choice stands.
                List<BasePaginatedModel> ReferenceModel = GetListCopy().Where(x => ((FileDetailErrorsModel)x).UnderlyingModel == model.Model).ToList();
                if (ReferenceModel.Count > 0)
                {
                    smallest = ReferenceModel[0].ID;
                    foreach (BasePaginatedModel value in ReferenceModel)
                    {
                        if (smallest > value.ID)
                        {
                            smallest = value.ID;
                        }
                    }
                }
                else { smallest = long.MinValue; }
                long bigger = -1;
                foreach (BasePaginatedModel value in possibleModel)
                {
                    if (value.ID > bigger && value.ID < smallest)
                    {
                        bigger = value.ID;
                        PreviousModel = ((FileDetailErrorsModel)value).UnderlyingModel;
                    }
                }
                FileDetailModel = FileDataModel.FileDetailModelList.Single(x => x == PreviousModel);
            }
            FileDetailViewModel = new FileDetailViewModel(FileDetailModel, this);
            return FileDetailViewModel;
        }
        /// <summary>
        /// Open next model in FileDetailErrors
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal FileDetailViewModel NextFileDetailModel(FileDetailViewModel model)
        {
            //First attempt: find the nearest LineIdentifier which is greater than this line id
            long itrLine = model.Model.LineIdentifier.AlphabetToInt();
            // This mirrors the previous method: find the smallest line number above the current
            // one and keep the entry with the lowest ID as a fallback.
            long selectedID = long.MaxValue;
            long targetLine = long.MaxValue;

            bool isCurrentLine = false;

            ConcurrentBag<BasePaginatedModel> allErrors = GetListCopy();

            FileDetailModel NextModel = null;
            foreach (BasePaginatedModel error in allErrors)
            {
                long modelItrLine = error.LineNumber.AlphabetToInt();
                if (modelItrLine == itrLine && Active == typeof(FileDetailErrorsViewModel) && !((FileDetailErrorsModel)error).UnderlyingModel.Equals(model.Model))
                {
                    isCurrentLine = true;
                }
                if (modelItrLine > itrLine && !(modelItrLine > targetLine))
                {
                    targetLine = modelItrLine;
                    //smallest error id for this line
                    if (Active == typeof(FileDetailErrorsViewModel) && error.ID < selectedID)
                    {
                        selectedID = error.ID;
                        NextModel = ((FileDetailErrorsModel)error).UnderlyingModel;
                    }
                }
            }

            if (isCurrentLine) targetLine = itrLine;

            //Select from FileDataModel.FileDetailModelList, model with a lineIdentifier equals to targetLine
            try
            {
                FileDetailModel = FileDataModel.FileDetailModelList.Single(x => x.LineIdentifier == targetLine.IntToAlphabet());
            }
            catch
            {
                List<BasePaginatedModel> possibleModel = GetListCopy().Where(x => x.LineNumber == targetLine.IntToAlphabet()).ToList();
                long largest = long.MaxValue;
                // This holds the highest ID among the current model's entries. The lowest ID above
                // it on the target line wins. For example, with current IDs 3 and 5 and line
                // entries 4, 6 and 8, entry 6 is chosen.
                List<BasePaginatedModel> ReferenceModel = GetListCopy().Where(x => ((FileDetailErrorsModel)x).UnderlyingModel == model.Model).ToList();
                if (ReferenceModel.Count > 0)
                {
                    largest = ReferenceModel[0].ID;
                    foreach (BasePaginatedModel value in ReferenceModel)
                    {
                        if (largest < value.ID)
                        {
                            largest = value.ID;
                        }
                    }
                }
                else { largest = long.MinValue; }
                long smaller = long.MaxValue;
                foreach (BasePaginatedModel value in possibleModel)
                {
                    if (value.ID < smaller && value.ID > largest)
                    {
                        smaller = value.ID;
                        NextModel = ((FileDetailErrorsModel)value).UnderlyingModel;
                    }
                }
                FileDetailModel = FileDataModel.FileDetailModelList.Single(x => x == NextModel);
            }
            FileDetailViewModel = new FileDetailViewModel(FileDetailModel, this);
            return FileDetailViewModel;
        }
        /// <summary>
        /// Called when we cancel the actual file import
        /// </summary>
        internal void CancelImport()
        {
            // The header fields are reset to empty strings, not null, for the bound header
            // display.
            Header.FileType = "";
            Header.Version = "";
            Header.Status	= "";
            Header.Date		= "";
            
            LoadFileViewModel		= null;
            FileHeaderViewModel		= null;
            FileDataModel	        = null;
            FileDetailErrorsViewModel	= null;
            FileDetailModel			= null;
            FileDetailViewModel		= null;
            FileDuplicatesViewModel = null;
            FileHeaderModel			= null;
            FileDetailListViewModel = null;

            ParentViewModel = null;
            popupAlreadyPoped = false;
            _isFileValidationOk = false;
            UpdateAfterShow();
            FileDetailModel.lineIdList.Clear();
        }
        /// <summary>
        /// Action handler when we mark a file as valid
        /// </summary>
        internal void MarkAsValid()
        {
            // Mark file as valid as no blocking errors
            Header.Status = "Valide";
            // Status is set on both the header and the data model, so the display and the saved
            // file agree.
            FileDataModel.Status = "Valide";

            Version version = typeof(CSVParser).Assembly.GetName().Version;
            string semVer = $"{version.Major}.{version.Minor}.{version.Build}";
            FileDataModel.VersionNumber = semVer;
            Header.Version = semVer;

            // This uses the path from the load step, so it depends on LoadFileViewModel, which
            // CancelImport sets to null.
            Parser csvParser = new CSVParser(LoadFileViewModel.Model.FileFullPath);
            csvParser.UpdateFile(FileDataModel); //We update the file only when we mark it as valide or when we go navigate through details
            _isFileValidationOk = true;

            // Close all windows except MainWindow
            foreach (Window OpenWindow in Application.Current.Windows)
            {
                // Only windows whose type namespace starts with the application's namespace are
                // touched. MainWindow is shown again and every other such window is closed.
                if(OpenWindow.GetType().Namespace.StartsWith(Application.Current.GetType().Namespace))
                {
                    if(OpenWindow.GetType() != typeof(MainWindow))
                        OpenWindow.Close();
                    else
                        OpenWindow.Show();
                }
            }
            UpdateAfterShow();
        }
        /// <summary>
        /// Remove a model from all inheriting viewModel when we need to delete a FileDetail
        /// </summary>
        /// <param name="model">pointer to model that need removal</param>
        internal void RemoveDetail(FileDetailModel model)
        {
            // The count is stored as text and parsed as Int16, so text that is not a number or
            // exceeds 32767 throws. Both the read-only and the editable header drop by one, for
            // example "120" becomes "119". The header and error view models must already exist.
            FileHeaderViewModel.ReadOnlyModel.ManagedCount = (Int16.Parse(FileHeaderViewModel.ReadOnlyModel.ManagedCount) - 1).ToString();
            FileHeaderViewModel.Model.ManagedCount = (Int16.Parse(FileHeaderViewModel.Model.ManagedCount) - 1).ToString();
            FileDetailErrorsViewModel.RemoveDetailFromErrors(model);
            if (FileDuplicatesViewModel != null)
                FileDuplicatesViewModel.UpdateDuplicates(model);
            if(FileDetailListViewModel != null)
				FileDetailListViewModel.UpdateList(model);

        }
        /// <summary>
        /// Update viewModel when we change FileDetail
        /// </summary>
        /// <param name="model">pointer to changed model</param>
        internal void Update(FileDetailModel model)
        {
            // The error page must exist. The duplicates and list pages are refreshed only if they
            // have been opened.
            FileDetailErrorsViewModel.UpdateErrors(model);
            if (FileDuplicatesViewModel != null)
                FileDuplicatesViewModel.UpdateDuplicates(model);
            if (FileDetailListViewModel != null)
                FileDetailListViewModel.UpdateList(model);
        }
        /// <summary>
        /// Update Page because WPF keeps everything in memory
        /// And when we cancel and load a new file we have to renotify properties
        /// </summary>
        private void UpdateAfterShow()
        {
            // These names must match the computed properties above. A name that does not match is
            // never refreshed after a cancel or reload.
            OnPropertyChanged("ReadOnlyModel");
            OnPropertyChanged("HeaderStatus");
            OnPropertyChanged("HeaderDate");
            OnPropertyChanged("IsFileValidationOk");
        }
        /// <summary>
        /// Check if we should show a message pop when the user switch
        /// from one window to another
        /// </summary>
        /// <returns></returns>
        internal bool HasBlockingErrorsMessage()
        {
            // This returns true at most once until CancelImport resets the flag, and only when the
            // error page reports no blocking errors.
            if (!popupAlreadyPoped && !FileDetailErrorsViewModel.HasBlockingErrors)
            {
                popupAlreadyPoped = true;
                return true;
            }
            else return false;
        }

        private bool _IsVisibleLabel;
        public bool IsVisibleLabel
        {
            get { return _IsVisibleLabel; }
            set { _IsVisibleLabel = value; OnPropertyChanged("IsVisibleLabel"); }
        }
    }
}
