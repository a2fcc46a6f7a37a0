using System;

namespace GarlaLio.Helpers
{
    /// <summary>
    /// Texts for the debug log.
    /// </summary>
    public static partial class LoggingHelper
    {
        /// <summary>
        /// Log line for a constructor run: the constructed type and the instance.
        /// </summary>
        public static string ConstructorCalled(Type type, object instance)
        {
            return type.Name + " constructor called for " + instance;
        }
    }
}
