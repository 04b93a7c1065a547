/*
 * Wraps one loaded data file for the grid: a header model, a list of detail models and four
 * display strings taken from the file's version record. The two implicit operators convert to and
 * from the core BelmetiaData entity, with each detail going through the FileDetailModel casts and
 * the header through FileHeaderModel's own operators. Every setter raises PropertyChanged, and
 * replacing the detail list also raises it for the derived ManagedCount.
 */
using System.Collections.Generic;
using System.Linq;
using Belmetia.Core.Base;
using Belmetia.Core.Entities;

namespace Belmetia.UI.Models
{
    public class FileDataModel : BaseModel
    {
        private FileHeaderModel fileHeaderModel;
        private IList<FileDetailModel> fileDetailModelList;

        //Donnée utile pour le datagrid
        private string version;
        private string fileType;
        private string status;
        private string date;

        #region Getter Setter

        //A utilisé pour l'affichage uniquement pas pour la modification des données
        public FileHeaderModel FileHeaderModel {
            get { return fileHeaderModel; }
            set
            {
                fileHeaderModel = value;
                OnPropertyChanged("FileHeaderModel");
            }
        }

        public IList<FileDetailModel> FileDetailModelList
        {
            get
            {
                return fileDetailModelList;
            }
            set
            {
                fileDetailModelList = value;
                OnPropertyChanged("FileDetailModelList");
                OnPropertyChanged("ManagedCount");
            }
        }

        public int ManagedCount
        {
            get
            {
                // Derived from the detail list's Count, so the list must be assigned before this
                // is read; the FileDetailModelList setter raises ManagedCount so that a bound
                // count refreshes when the list is replaced.
                return FileDetailModelList.Count;
            }
        }

        public string VersionNumber {
            get { return version; }
            set {
                version = value;
                OnPropertyChanged("VersionNumber");
            }
        }
        public string FileType {
            get { return fileType; }
            set {
                fileType = value;
                OnPropertyChanged("FileType");
            }
        }
        public string Status {
            get { return status; }
            set {
                status = value;
                OnPropertyChanged("Status");
            }
        }
        public string Date {
            get { return date; }
            set
            {
                date = value;
                OnPropertyChanged("Date");
            }
        }
        #endregion

        #region IDataErrorInfo Implementation
        public override string this[string columnName] {
            // No field-level checks at this level: null means no error for any column, while
            // header values are checked by FileHeaderModel's own indexer.
            get { return null; }
        }
        #endregion

        #region Converter
        public static implicit operator FileDataModel(BelmetiaData belmetiaData)
        {
            // FileType takes the header's FileFormat when it is non-empty, else "MAE" when MaeType
            // is true, else an empty string; for example, a null FileFormat with MaeType true
            // gives "MAE".
            FileDataModel result = new FileDataModel {
                FileHeaderModel = belmetiaData.Header,
                FileDetailModelList = belmetiaData.DetailList.ToList().ConvertAll(x => (FileDetailModel)x),
                Date = belmetiaData.Version.Date,
                Status = belmetiaData.Version.Status,
                VersionNumber = belmetiaData.Version.VersionNumber,
                FileType = !string.IsNullOrEmpty(belmetiaData.Header.FileFormat) ? belmetiaData.Header.FileFormat : belmetiaData.MaeType ? "MAE" : ""
            };
            return result;
        }

        /// <summary>
        /// FileType is not carried back; the version fields go into a new BelmetiaVersion.
        /// </summary>
        public static implicit operator BelmetiaData(FileDataModel fileDataModel)
        {
            // Header goes through FileHeaderModel's conversion, which short.Parses its numeric
            // fields, so converting a model whose header holds empty or non-numeric numbers throws
            // here.
            BelmetiaData result = new BelmetiaData {
                Header = fileDataModel.FileHeaderModel,
                DetailList = fileDataModel.FileDetailModelList.ToList().ConvertAll(x => (BelmetiaDetail)x),
                Version = new BelmetiaVersion {
                    Date = fileDataModel.Date,
                    Status = fileDataModel.Status,
                    VersionNumber = fileDataModel.VersionNumber
                }
            };
            return result;
        }

        private List<FileDetailModel> ConvertDetailListToModel(IList<BelmetiaDetail> input)
        {
            return input.ToList().ConvertAll(x => (FileDetailModel)x);
        }
        #endregion
    }
}
