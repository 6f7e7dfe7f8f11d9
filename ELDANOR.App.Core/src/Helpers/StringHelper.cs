using System.Linq;

namespace ELDANOR.App.Core.Helpers
{
    public static class StringHelper
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Make first letter of string upper-cased.
        /// </summary>
        /// <param name="value">String value</param>
        /// <returns>String with first letter upper-cased</returns>
        public static string FirstCharToUpper(this string value)
        {
            if (value.IsNullOrEmpty()) return value;
            // Only the first character changes, upper-cased in the current culture: "friday"
            // becomes "Friday".
            return value.ToCharArray().First().ToString().ToUpper() + value.Substring(1);
        }
    }
}
