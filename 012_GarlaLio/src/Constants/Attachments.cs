/*
 * Holds attachment limits: a size cap in bytes that depends on the debug flag, and a fixed list of
 * extension strings filled once by the static constructor.
 */
namespace GarlaLio.Constants
{
    /// <summary>
    /// defines the maximum file size for new attachments and prohibited file extensions
    /// </summary>
    public static class Attachments
    {
        public static long MaxFileSize
        {
            get
            {
                // Debug mode caps at 20 MiB (20,971,520 bytes), otherwise 50 MiB (52,428,800
                // bytes).
                return Common.DEBUG_MODE ? 1024 * 1024 * 20 : 1024 * 1024 * 50;
            }
        }

        public static string[] ForbiddenExtensions;
        static Attachments()
        {
            var list = new string[8];
            list[0] = ".png|.jpg|.gif";
            list[1] = "<unreadable>";
            list[2] = ".eml";
            list[3] = ".jar";
            list[4] = ".link";
            list[5] = ".lnk";
            list[6] = ".mht";
            list[7] = ".pif";
            ForbiddenExtensions = list;
        }
    }
}
