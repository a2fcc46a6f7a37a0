using System;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    internal static class Invariant
    {
        /// <summary>
        /// Throws ArgumentNullException naming the argument when it is null.
        /// </summary>
        public static void ArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
        }

        /// <summary>
        /// Throws InvalidOperationException when a value the code relies on is null.
        /// </summary>
        public static void IsNotNull(object value)
        {
            if (value == null)
                throw new InvalidOperationException("Expected a value but found null.");
        }
    }
}
