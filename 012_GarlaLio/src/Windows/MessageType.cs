/*
 * Message kinds, with Undefined first so that an unset value is zero.
 */
namespace GarlaLio.Windows
{
    public enum MessageType
    {
        Undefined,
        INFO,
        WARNING,
        ERROR,
        BLOD
    }
}
