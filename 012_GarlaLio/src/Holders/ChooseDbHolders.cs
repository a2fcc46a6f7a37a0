using GarlaLio;

namespace Holders
{
    /// <summary>
    /// The two values ChooseDBDialog compares with an encoded constant to decide whether the
    /// database choice is needed. Nothing in this build shows what they stand for, so they pass the
    /// context on and give the neutral count; the comparison reads the encoded table and fails first anyway.
    /// </summary>
    internal sealed class ServiceHolder094
    {
        internal static WpSingleton Invoke(WpSingleton context) { return context; }
    }

    internal sealed class StaticHolder0182
    {
        internal static int Invoke(WpSingleton context) { return 0; }
    }
}
