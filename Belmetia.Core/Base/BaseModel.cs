using System.ComponentModel;
using System.Linq;

namespace Belmetia.Core.Base
{
    /// <summary>
    /// Base of the models: change notification for the bindings, and the messages of the
    /// validation rules that each model gives through its indexer.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// The warnings a file may keep and still be marked as valid, as the indexers return them.
        /// </summary>
        public static readonly string[] NonBlockingErrors =
        {
            "Les administrés pris en compte doivent avoir entre 16 ans et 25 ans et 3 mois",
            "Les administrés pris en compte doivent avoir moins de 25 ans",
            "L'administré réside dans un département différent de la mairie de recensement"
        };

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The messages of the named property, or of the whole model for an empty name; null when
        /// there is none.
        /// </summary>
        public abstract string this[string columnName] { get; }

        public string Error
        {
            get { return this[string.Empty]; }
        }

        public bool HasErrors
        {
            get { return !string.IsNullOrWhiteSpace(Error); }
        }

        /// <summary>
        /// A property blocks when it has a message that is not exactly one of NonBlockingErrors.
        /// </summary>
        public bool HasBlockingErrors
        {
            get
            {
                return GetType().GetProperties()
                    .Where(property => property.DeclaringType != typeof(BaseModel) && property.GetIndexParameters().Length == 0)
                    .Select(property => this[property.Name])
                    .Any(message => !string.IsNullOrWhiteSpace(message) && !NonBlockingErrors.Contains(message));
            }
        }

        /// <summary>
        /// A shallow copy, made without running any setter.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
