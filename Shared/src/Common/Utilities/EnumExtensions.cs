/*
 * Gives an enum value's Description attribute text, or the value's name when the member has no
 * such attribute.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Shared.Common.Utilities
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Looks up the field named by the value's ToString, so the value must be a single declared
        /// member. The first non-inherited DescriptionAttribute supplies the text.
        /// </summary>
        public static string ToDescriptionString(this Enum source)
        {
            DescriptionAttribute attr =
                source.GetType().GetField(source.ToString())
                    .GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

            return attr == null ? source.ToString() : attr.Description;
        }
    }
}
