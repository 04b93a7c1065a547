using System;

using Belmetia.Core.Base;

namespace Belmetia.UI.Models
{
    /// <summary>
    /// Représente les données à afficher dans la liste des fiches agents du contrôleur.
    /// </summary>
    public class FileDetailListModel : BasePaginatedModel
    {
        #region Validation

        /// <summary>
        /// This returns null for every column name, so no column ever reports a validation error
        /// and every value in this row is accepted.
        /// </summary>
        public override string this[string columnName]
        {
            get { return null; }
        }

        #endregion Validation

        #region Data

        /// <summary>
        /// Le nom du fichier géré.
        /// </summary>
        public String ManagedLastName { get; set; }

        /// <summary>
        /// Le prénom du fichier géré.
        /// </summary>
        public String ManagedFirstName { get; set; }

        /// <summary>
        /// Le mode de collecte.
        /// </summary>
        public String ManagedCensusMode { get; set; }

        /// <summary>
        /// Le statut du fichier géré.
        /// </summary>
        public String ManagedStatus { get; set; }

        #endregion Data
    }
}
