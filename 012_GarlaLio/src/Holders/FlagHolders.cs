using System;

namespace Holders
{
    /// <summary>
    /// Flag test of an enum value (Enum.HasFlag).
    /// </summary>
    internal sealed class EnumFlagCheck
    {
        internal static bool HasFlag(Enum value, Enum flag) { return value.HasFlag(flag); }
    }
}
