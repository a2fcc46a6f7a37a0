using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MinoTia
{
    /// <summary>
    /// Gives the system icon image for a SynMessageBoxIcons value, or null when it has none.
    /// </summary>
    internal static class SynMessageBoxIconsFactory
    {
        public static ImageSource CreateImageSource(SynMessageBoxIcons icon)
        {
            System.Drawing.Icon systemIcon;
            // Several values share one system icon: Stop shows Error, QuestionStrongWarning shows
            // Warning and ThreeStates shows Question.
            switch (icon)
            {
                case SynMessageBoxIcons.Application: systemIcon = System.Drawing.SystemIcons.Application; break;
                case SynMessageBoxIcons.Asterisk: systemIcon = System.Drawing.SystemIcons.Asterisk; break;
                case SynMessageBoxIcons.Information: systemIcon = System.Drawing.SystemIcons.Information; break;
                case SynMessageBoxIcons.Error: systemIcon = System.Drawing.SystemIcons.Error; break;
                case SynMessageBoxIcons.Stop: systemIcon = System.Drawing.SystemIcons.Error; break;
                case SynMessageBoxIcons.Hand: systemIcon = System.Drawing.SystemIcons.Hand; break;
                case SynMessageBoxIcons.Exclamation: systemIcon = System.Drawing.SystemIcons.Exclamation; break;
                case SynMessageBoxIcons.Warning: systemIcon = System.Drawing.SystemIcons.Warning; break;
                case SynMessageBoxIcons.QuestionStrongWarning: systemIcon = System.Drawing.SystemIcons.Warning; break;
                case SynMessageBoxIcons.Question: systemIcon = System.Drawing.SystemIcons.Question; break;
                case SynMessageBoxIcons.ThreeStates: systemIcon = System.Drawing.SystemIcons.Question; break;
                case SynMessageBoxIcons.Shield: systemIcon = System.Drawing.SystemIcons.Shield; break;
                case SynMessageBoxIcons.WinLogo: systemIcon = System.Drawing.SystemIcons.WinLogo; break;
                // Any value not listed gives null, so the box shows no image.
                default: return null;
            }
            // Int32Rect.Empty takes the whole icon at its own size, with no size options applied.
            return Imaging.CreateBitmapSourceFromHIcon(systemIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
