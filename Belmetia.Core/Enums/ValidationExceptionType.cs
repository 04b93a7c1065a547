/*
 * Names file validation errors, each with a French message in its Description attribute. The type
 * is marked Flags and each value is a distinct power of two from 1 to 512, so several errors can
 * be combined in one value with bitwise OR and tested one by one with a mask or HasFlag. No member
 * is 0, so a value of 0 means no error flag is set.
 */
using System;
using System.ComponentModel;

namespace Belmetia.Core.Enums
{
    /// <summary>
    /// Specify the Validation Exception type.
    /// </summary>
   [Flags]
   public enum ValidationExceptionType
    {
        /// <summary>
        /// Going by their messages, values 1, 2 and 4 cover a wrong column count on detail, header
        /// and footer lines respectively.
        /// </summary>
        [Description("La structure du fichier est incorrecte: le détail du fichier ne contient pas le bon nombre de colonnes sur les lignes ")]
        RG_PEH_STR_001 = 1,
         [Description("La structure du fichier est incorrecte: la ligne d'entête de fichier ne contient pas le bon nombre de colonnes.")]
       RG_PEH_STR_002 = 2,
         [Description("La structure du fichier est incorrecte: La ligne de fin de fichier ne contient pas le bon nombre de colonnes.")]
       RG_PEH_STR_003 = 4,
         [Description("Structure invalide: absence d'une balise d'identification du format.")]
       RG_PEH_STR_004 = 8,
         [Description("Cette version du format n'est pas reconnue sur ce format de fichier BELMETIA.")]
       RG_PEH_STR_005 = 16,
         [Description("La structure du fichier est incorrecte: une rubrique 'personne' du fichier n'a pas la bonne structure.")]
       RG_PEH_STR_006 = 32,
         [Description("Le fichier ne peut être vérifié, il convient de corriger la structure de votre fichier avant de le réimporter.")]
       RG_PEH_STR_007 = 64,
         [Description("La structure du fichier est incorrecte: la rubrique \'recensement\' du fichier n'a pas la bonne structure.")]
       RG_PEH_STR_008 = 128,
         /// <summary>
         /// RG_PEH_STR_009 and RG_PEH_STR_010 pair with 002 and 003 for the header and footer
         /// lines, checking their content rather than their column count.
         /// </summary>
         [Description("La structure du fichier est incorrecte: la ligne d'entête de fichier ne contient pas 'BELMETIA+' / 'v1.0' ou 'V1.0'.")]
       RG_PEH_STR_009 = 256,
         [Description("La structure du fichier est incorrecte: la ligne de fin de fichier ne contient pas 'BELMETIA+' / 'v1.0' ou 'V1.0'.")]
       RG_PEH_STR_010 = 512
    }
}
