using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belmetia.Core.Enums;

namespace Belmetia.Core.Exceptions
{
    /// <summary>
    /// Raised when the structure of a file is invalid. The message gives the description of each
    /// error found, then the numbers of the faulty lines.
    /// </summary>
    public class ParserValidationException : Exception
    {
        public ParserValidationException(ValidationExceptionType errors, string lines)
            : base(BuildMessage(errors, lines))
        {
        }

        private static string BuildMessage(ValidationExceptionType errors, string lines)
        {
            List<string> messages = new List<string>();
            foreach (ValidationExceptionType error in Enum.GetValues(typeof(ValidationExceptionType)))
            {
                if (errors.HasFlag(error))
                {
                    var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(ValidationExceptionType).GetField(error.ToString()), typeof(DescriptionAttribute));
                    messages.Add(attribute.Description);
                }
            }
            if (!string.IsNullOrEmpty(lines))
            {
                messages.Add("Lignes : " + lines);
            }
            return string.Join(Environment.NewLine, messages);
        }
    }
}
