namespace GarlaLio.Helpers
{
    /// <summary>
    /// Debug log lines for the start and end of a page method.
    /// </summary>
    public static partial class LoggingHelper
    {
        /// <summary>
        /// Log line for the start of a method: the method and the type it runs in.
        /// </summary>
        public static string MethodCalled(string method, string type)
        {
            return type + "." + method + " called";
        }

        /// <summary>
        /// Log line for the end of a method: the method and the type it runs in.
        /// </summary>
        public static string MethodFinished(string method, string type)
        {
            return type + "." + method + " finished";
        }
    }
}
