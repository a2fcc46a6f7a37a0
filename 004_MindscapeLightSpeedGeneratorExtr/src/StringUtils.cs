using System;
using System.Globalization;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    internal static class StringUtils
    {
        /// <summary>
        /// Singularizes every table name.
        /// </summary>
        private class ClrConventions : IOverrideClrConventions
        {
            public bool ShouldSingularize(string tableName)
            {
                return true;
            }
        }

        public static readonly IOverrideClrConventions DefaultClrConventions = new ClrConventions();

        /// <summary>
        /// Formats with invariant culture, so numbers and dates read the same on every machine.
        /// </summary>
        public static string FormatInvariant(this string formatString, params object[] objects)
        {
            return string.Format(CultureInfo.InvariantCulture, formatString, objects);
        }

        /// <summary>
        /// Formats with the current culture; suited to text shown to users.
        /// </summary>
        public static string FormatCurrentCulture(this string formatString, params object[] objects)
        {
            return string.Format(CultureInfo.CurrentCulture, formatString, objects);
        }

        /// <summary>
        /// Replaces every occurrence of oldValue, matched ignoring case.
        /// </summary>
        public static string ReplaceIgnoreCase(this string text, string oldValue, string newValue)
        {
            int index = text.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                text = text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
                index = text.IndexOf(oldValue, index + newValue.Length, StringComparison.OrdinalIgnoreCase);
            }
            return text;
        }

        public static string Singularize(string word)
        {
            return Inflector.Singularize(word);
        }

        public static string Pluralize(string word)
        {
            return Inflector.Pluralize(word);
        }

        public static string Pascalize(string word)
        {
            return Inflector.Pascalize(word);
        }

        public static string Underscore(string word)
        {
            return Inflector.Underscore(word);
        }

        public static string Titleize(string word)
        {
            return Inflector.Titleize(word);
        }

        /// <summary>
        /// Strips an "Id" suffix (and an underscore before it): "CustomerId" and "Customer_ID" give
        /// "Customer" with followsConvention true; a name without the suffix comes back unchanged
        /// with followsConvention false.
        /// </summary>
        public static string RemoveIdentity(string name, out bool followsConvention)
        {
            followsConvention = name.Length > 2 && name.EndsWith("Id", StringComparison.OrdinalIgnoreCase);
            if (!followsConvention)
                return name;
            return name.Substring(0, name.Length - 2).TrimEnd('_');
        }
    }

    /// <summary>
    /// The table name the conventions give an entity.
    /// </summary>
    internal static class Naming
    {
        public static string GenerateTableName(string entityName, bool pluralize)
        {
            return pluralize ? Inflector.Pluralize(entityName) : entityName;
        }
    }
}
