/*
 * Argument guards: ArgumentNotNull throws ArgumentNullException on null, and ArgumentNotEmpty also
 * rejects a zero-length string with ArgumentOutOfRangeException, built from a resource string
 * formatted in the current culture.
 */
using System;
using Mindscape.LightSpeed.Migrations.Properties;

namespace Mindscape.LightSpeed.Migrations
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
            ArgumentNotNull(argument, argumentName);

            // Runs only after the null check, so Length is never read on null; whitespace-only
            // strings pass.
            if (argument.Length == 0)
                        throw new ArgumentOutOfRangeException(
                            StringUtils.FormatCurrentCulture(Resources.StringCannotBeEmpty, argumentName));
        }
    }
}
