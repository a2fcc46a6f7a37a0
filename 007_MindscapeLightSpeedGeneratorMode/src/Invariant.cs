/*
 * Argument guards that throw at once: null throws ArgumentNullException with the argument name,
 * and an empty string throws ArgumentOutOfRangeException with text formatted from a resource and
 * that name.
 */
using System;
using Mindscape.LightSpeed.Generator.Model.Properties;

namespace Mindscape.LightSpeed.Generator.Model
{
    internal static class Invariant
    {
        public static void ArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void ArgumentNotEmpty(string argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
            // Null is tested first, so Length is read only on a non-null string.
            if (argument.Length == 0)
                throw new ArgumentOutOfRangeException(StringUtils.FormatCurrentCulture(Resources.StringCannotBeEmpty, argumentName));
        }
    }
}
