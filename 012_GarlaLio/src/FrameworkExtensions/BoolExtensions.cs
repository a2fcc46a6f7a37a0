namespace GarlaLio
{
    /// <summary>
    /// A yes/no answer that may still be open.
    /// </summary>
    public enum DefaultBoolean
    {
        True,
        False,
        MidState
    }

    /// <summary>
    /// Reads yes/no values from text and from answers that may be open.
    /// </summary>
    public static class BoolExtensions
    {
        /// <summary>
        /// True only for the text of true ("True", any case).
        /// </summary>
        public static bool ToBool(this string value)
        {
            return bool.TryParse(value, out var result) && result;
        }

        /// <summary>
        /// Writes the parsed value into result; text that is no bool leaves result as it was.
        /// </summary>
        public static bool ToBool(this string value, ref bool result)
        {
            if (bool.TryParse(value, out var parsed))
            {
                result = parsed;
                return true;
            }
            return false;
        }

        /// <summary>
        /// An open answer counts as no.
        /// </summary>
        public static bool ToBool(this bool? value)
        {
            return value.GetValueOrDefault();
        }
    }
}
