/*
 * Three sealed classes each hold one static field: a logger, a stream and a text box, each null
 * until assigned.
 */
namespace Holders
{
    internal sealed class LoggerHolder
    {
        internal static GarlaLio.Models.Entities.Logging Logger;

    }
    internal sealed class BufferHolder
    {
        internal static System.IO.Stream Buffer;
    }
    internal sealed class DisplayHolder
    {
        internal static System.Windows.Controls.TextBox Display;
    }
}
