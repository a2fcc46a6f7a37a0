/*
 * Modes for the freezing window, from Freeze through Location; Freeze is the default zero.
 */
namespace GarlaLio.Windows.FreezingWindow
{
    public enum WindowMode
    {
        Freeze,
        UnFreeze,
        Open,
        OpenSecured,
        SetPassword,
        Authenticate,
        Location
    }
}
