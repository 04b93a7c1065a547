/*
 * Backs the header screen of a loaded file, keeping a ReadOnlyModel snapshot of the header that a
 * cancel restores and a save refreshes. Saving writes the header through a CSVParser built from
 * the loaded file's path and sets the file data status to "En cours" unless it is already
 * "Valide". The version, type, date and status getters and the proceed-to-errors action all
 * delegate to the parent, which must be a MainViewModel or the casts throw.
 */
namespace Belmetia.UI.ViewModels
{
    using System.Windows;
    using System.Windows.Input;
    using Belmetia.Core.Abstract;
    using Belmetia.Core.Base;
    using Belmetia.Core.Parsers;
    using Belmetia.UI.Commands.Header;
    using Belmetia.UI.Models;
    using Belmetia.UI.UserControls;

    /// <summary>
    /// The File Header View Model.
    /// </summary>
    public class FileHeaderViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts false, so the screen opens read-only; IsReadOnlyMode is always the negation of
        /// this field.
        /// </summary>
        private bool isEditMode = false;

        private FileHeaderModel readOnlyModel;

        /// <summary>
        /// Gets a value indicating whether or not the datacontext is in edit mode (DisplayFormat is ReadWrite)
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return this.isEditMode;
            }

            // Both names are raised because IsReadOnlyMode has no setter and is derived from this
            // field.
            set
            {
                this.isEditMode = value;
                this.OnPropertyChanged("IsEditMode");
                this.OnPropertyChanged("IsReadOnlyMode");
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the datacontext is in read only mode (DisplayFormat is Read Only)
        /// </summary>
        public bool IsReadOnlyMode
        {
            get
            {
                return !this.isEditMode;
            }
        }

        /// <summary>
        /// Gets the CancelImportCommand
        /// </summary>
        public ICommand CancelImportCommand { get; private set; }

        /// <summary>
        /// Gets the CorrectHeaderCommand
        /// </summary>
        public ICommand CorrectHeaderCommand { get; private set; }

        /// <summary>
        /// Gets the CancelHeaderCommand
        /// </summary>
        public ICommand CancelHeaderCommand { get; private set; }

        /// <summary>
        /// Gets the CheckFileAndProceedToDetailErrorsCommand
        /// </summary>
        public ICommand CheckFileAndProceedToDetailErrorsCommand { get; private set; }

        /// <summary>
        /// Gets the SaveHeaderCommand.
        /// </summary>
        public ICommand SaveHeaderCommand { get; private set; }

        public FileHeaderViewModel(FileHeaderModel model, BaseViewModel owner)
            : base(model, owner)
        {
            // Commands initialization
            this.CancelImportCommand = new CancelImportCommand(this);
            this.CorrectHeaderCommand = new CorrectHeaderCommand(this);
            this.CancelHeaderCommand = new CancelHeaderCommand(this);
            this.SaveHeaderCommand = new SaveHeaderCommand(this);
            this.CheckFileAndProceedToDetailErrorsCommand = new CheckFileAndProceedToDetailErrorsCommand(this);
            // Taken from the model as received, so CancelHeader before any save returns to these
            // values.
            this.ReadOnlyModel = (FileHeaderModel)this.Model.Clone();
        }

        public new FileHeaderModel Model
        {
            get
            {
                return (FileHeaderModel)base.Model;
            }

            set
            {
                base.Model = value;
            }
        }

        /// <summary>
        /// Replaced only by the constructor and SaveHeader; the private setter raises the
        /// notification for bindings.
        /// </summary>
        public FileHeaderModel ReadOnlyModel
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

        /// <summary>
        /// Copies the snapshot back into the same Model object, then sets the static
        /// FileHeaderModel.CountyCensus from the restored CensusCounty so the shared value matches
        /// it again. Raising Model lets bindings reread every field.
        /// </summary>
        internal void CancelHeader()
        {
            this.Model.CopyFrom(this.ReadOnlyModel);
            FileHeaderModel.CountyCensus = this.Model.CensusCounty;

            this.OnPropertyChanged("Model");
        }

        internal string GetVersion()
        {
            return ((MainViewModel)this.ParentViewModel).GetVersion();
        }

        internal string GetFileType()
        {
            return ((MainViewModel)this.ParentViewModel).GetFileType();
        }

        internal string GetDate()
        {
            return ((MainViewModel)this.ParentViewModel).GetDate();
        }

        internal string GetStatus()
        {
            return ((MainViewModel)this.ParentViewModel).GetStatus();
        }

        internal void CheckFileAndProceedToDetailErrors()
        {
            ((MainViewModel)this.ParentViewModel).CheckFileAndProceedToDetailErrors();
        }

        /// <summary>
        /// Always returns true; parser exceptions are not caught here and reach the caller. The
        /// status is adjusted in memory before UpdateHeader receives the file data, and the
        /// snapshot is retaken only after the write.
        /// </summary>
        internal bool SaveHeader()
        {
            Parser parser = new CSVParser(((MainViewModel)this.ParentViewModel).LoadFileViewModel.Model.FileFullPath);

            if (((MainViewModel)this.ParentViewModel).FileDataModel.Status != "Valide")
            {
                ((MainViewModel)this.ParentViewModel).FileDataModel.Status = "En cours";
            }

            parser.UpdateHeader(this.Model, ((MainViewModel)this.ParentViewModel).FileDataModel);
            this.ReadOnlyModel = (FileHeaderModel)this.Model.Clone();
            return true;
        }
    }
}
