/*
 * Backs the file-selection step: holds the chosen path plus two flags for whether a file is loaded
 * and whether it has a structure error, raising PropertyChanged on every set. Its indexer
 * validates only the path.
 */
using System;
using System.ComponentModel;
using System.IO;
using Belmetia.Core.Base;

namespace Belmetia.UI.Models
{
    public class LoadFileModel : BaseModel
    {
        private string fileFullPath;
        private bool isFileLoaded;
        private bool hasStructureError;

        #region Getter Setter
        public string FileFullPath
        {
            get { return fileFullPath; }
            set
            {
                fileFullPath = value;
                OnPropertyChanged("FileFullPath");
            }
        }

        public bool IsFileLoaded
        {
            get { return isFileLoaded; }
            set
            {
                isFileLoaded = value;
                OnPropertyChanged("IsFileLoaded");
            }
        }

        public bool HasStructureError
        {
            get { return hasStructureError; }
            set
            {
                hasStructureError = value;
                OnPropertyChanged("HasStructureError");
            }
        }
        #endregion

        #region IDataErrorInfo Implementation
        /// <summary>
        /// Checks the path only when columnName is null, whitespace or "FileFullPath", and returns
        /// the first failure alone. For example, an empty path gives the empty-name message and
        /// "notes.csv" gives the text-or-XML message. Every other column, the two flags included,
        /// returns null.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (string.IsNullOrWhiteSpace(columnName) || columnName == "FileFullPath")
                {
                    if (string.IsNullOrWhiteSpace(FileFullPath))
                        return "Le nom du fichier ne peut pas être vide.";
                    // The comparison ignores case, so "DATA.TXT" and "x.Xml" are accepted.
                    if(!FileFullPath.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) && !FileFullPath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    {
                        return "Veuillez importer un fichier texte ou XML";
                    }

                }

                return null;
            }
        }

       

        #endregion
    }
}
