using System;

namespace AMProg
{
    /// <summary>
    /// The numbered language texts the pages read. The text table is not part of this build, so
    /// every read fails.
    /// </summary>
    internal static class Language
    {
        internal static string c002e_CB_not_verified
        {
            get { throw new NotSupportedException("the text table is not part of this build"); }
        }

        internal static string c0031_Provide_all_comments
        {
            get { throw new NotSupportedException("the text table is not part of this build"); }
        }
    }
}
