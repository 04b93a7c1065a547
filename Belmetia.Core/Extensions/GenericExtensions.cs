/*
 * Returns the text of a property's DescriptionAttribute, or the property name when it has none,
 * and throws ArgumentNullException for a null property.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace Belmetia.Core.Extensions
{
    public static class GenericExtensions
    {
        public static String GetDescription(this PropertyInfo input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            // Passing false reads only attributes declared on this property itself, not inherited
            // ones. When several are present, the first DescriptionAttribute found wins.
            var attributes = input.GetCustomAttributes(false);

            if (attributes.Length == 0)
            {
                return input.Name;
            }
            else
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    var type = attributes[i] as DescriptionAttribute;
                    if (type != null)
                    {
                        return type.Description;
                    }
                }
                return input.Name;
            }
        }
    }
}
