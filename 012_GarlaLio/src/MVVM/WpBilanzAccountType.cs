/*
 * Lists three account value modes, numbered 0, 1, 2 by default.
 */
namespace GarlaLio.MVVM
{
    public enum WpBilanzAccountType
    {
        Original,
        Negated,
        Absolute,
    }
}
