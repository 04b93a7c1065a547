using System;
using System.Globalization;

namespace Belmetia.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Digits of the line identifiers: numbers first, then letters, so that base 36 strings of
        /// the same length sort as their numbers.
        /// </summary>
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Gives the line identifier of a number: base 36, zero-padded to 8 characters. For
        /// example 1 gives "00000001" and 36 gives "00000010".
        /// </summary>
        public static string IntToAlphabet(this long value)
        {
            ulong rest = unchecked((ulong)value);
            string result = string.Empty;
            do
            {
                result = Alphabet[(int)(rest % 36)] + result;
                rest /= 36;
            }
            while (rest > 0);
            return result.PadLeft(8, '0');
        }

        /// <summary>
        /// Gives back the number of a line identifier made by IntToAlphabet.
        /// </summary>
        public static long AlphabetToInt(this string value)
        {
            long result = 0;
            foreach (char character in value.ToUpperInvariant())
            {
                int digit = Alphabet.IndexOf(character);
                if (digit < 0)
                {
                    throw new FormatException("L'identifiant ligne " + value + " n'est pas valide");
                }
                result = unchecked(result * 36 + digit);
            }
            return result;
        }

        /// <summary>
        /// Upper case in the named culture; an empty name is the invariant culture. Null stays null.
        /// </summary>
        public static string ToUpper(this string value, string cultureName)
        {
            return value == null ? null : value.ToUpper(CultureInfo.GetCultureInfo(cultureName));
        }
    }
}
