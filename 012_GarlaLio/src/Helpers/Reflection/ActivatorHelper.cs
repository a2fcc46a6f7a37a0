/*
 * Turns a stored class name into a live object. The name is first mapped from the WpSoft. prefix
 * to GarlaLio., then resolved with Type.GetType and built through its parameterless constructor.
 * The generic overload casts the result and yields default(T) when the object is not a T.
 */
using System;

namespace GarlaLio.Helpers.Reflection
{
    public class ActivatorHelper
    {
        /// <summary>
        /// Stored page names (WpDefaultDocument rows) also read WpSoft.*, the same classes under
        /// GarlaLio.*; this gives the name the code uses.
        /// </summary>
        public static string ToCodeName(string storedName)
        {
            // For example "WpSoft.Pages.Home" becomes "GarlaLio.Pages.Home", while null or any
            // other prefix is returned unchanged.
            return storedName != null && storedName.StartsWith("WpSoft.") ? "GarlaLio." + storedName.Substring("WpSoft.".Length) : storedName;
        }

        public static object CreateInstance(string fullClassName)
        {
            var result = default(object);
            // A null, empty or whitespace name skips resolution and yields null.
            if (string.IsNullOrWhiteSpace(fullClassName) == false)
            {
                fullClassName = ToCodeName(fullClassName);
                // With throwOnError set, an unknown type throws rather than returning null, so the
                // check below only guards the assignment.
                var instanceType = Type.GetType(fullClassName, true);
                if (instanceType != null)
                    result = Activator.CreateInstance(instanceType);
            }
            return result;
        }
        public static T CreateInstance<T>(string fullClassName) 
        {
            // A null instance also fails the pattern test, so both a missing type name and a type
            // mismatch give default(T).
            var instance = CreateInstance(fullClassName);
            if(instance is T result)
                return result;
            return default(T);
        }
    }
}
