/*
 * Loads a data file from the path held in its model, parsing only a .txt extension with a
 * CSVParser. On success the screen closes and the parent, a MainViewModel, opens the header view
 * with the parsed output. A parse returning false, a ParserValidationException or an IOException
 * sets HasStructureError and a message, and any other extension does nothing.
 */
namespace Belmetia.UI.ViewModels
{
    using System.IO;
    using System.Windows.Input;
    using Belmetia.Core.Base;
    using Belmetia.Core.Exceptions;
    using Belmetia.Core.Parsers;
    using Belmetia.UI.Commands.LoadFile;
    using Belmetia.UI.Models;
    using Belmetia.UI.UserControls;

    public class LoadFileViewModel : BaseViewModel
    {
        private string validationErrorMessages;

        public ICommand LoadFileCommand { get; private set; }

        public ICommand ReloadFileCommand { get; private set; }

        public new LoadFileModel Model
        {
            get
            {
                return (LoadFileModel)base.Model;
            }
        }

        public string ValidationErrorMessages
        {
            get
            {
                return this.validationErrorMessages;
            }

            set
            {
                this.validationErrorMessages = value;
                this.OnPropertyChanged("ValidationErrorMessages");
            }
        }

        public LoadFileViewModel(BaseViewModel owner)
            : base(new LoadFileModel(), owner)
        {
            this.LoadFileCommand = new LoadFileCommand(this);
            this.ReloadFileCommand = new ReloadFileCommand(this);
        }

        public void LoadFile()
        {
            try
            {
                string extension = Path.GetExtension(this.Model.FileFullPath);
                // The shared static identifier list is cleared before the extension check, so it
                // is emptied even when no parse happens.
                FileDetailModel.lineIdList.Clear();

                if (extension.Equals(".txt", System.StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        CSVParser parser = new CSVParser(this.Model.FileFullPath);

                        if (parser.Parse())
                        {
                            this.Model.IsFileLoaded = true;
                            // This screen closes before the parent is asked to open the header
                            // view.
                            this.CloseAction();

                            ((MainViewModel)this.ParentViewModel).OpenHeaderView(parser.OutputData);
                        }
                        else
                        {
                            this.Model.HasStructureError = true;
                            this.ValidationErrorMessages = "The file is invalid";
                        }
                    }
                    catch (ParserValidationException pvex)
                    {
                        this.Model.HasStructureError = true;
                        // ToString keeps the exception type and stack trace in the displayed text,
                        // while the IOException handler keeps only Message.
                        this.ValidationErrorMessages = pvex.ToString();
                    }
                }
            }
            catch (System.IO.IOException ioex)
            {
                this.Model.HasStructureError = true;
                this.ValidationErrorMessages = ioex.Message;
            }
        }
    }
}
