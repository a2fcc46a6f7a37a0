using System;

namespace CastHelpers
{
    /// <summary>
    /// Reader of the encoded integer table. The table is not part of this build, so every read
    /// fails instead of inventing a value.
    /// </summary>
    public static class BinaryBlobReader
    {
        public static int ReadInt32(int offset)
        {
            throw new NotSupportedException("the encoded table is not part of this build");
        }
    }
}
