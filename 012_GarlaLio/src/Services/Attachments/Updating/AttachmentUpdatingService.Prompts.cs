using System;
using MinoTia;

namespace GarlaLio.Services.Attachments.Updating;

/// <summary>
/// The questions and error boxes the updating service shows.
/// </summary>
public sealed partial class AttachmentUpdatingService
{
    private static class UserPrompt
    {
        internal const string YES_CAPTION = "_Ja";

        internal const string NO_CAPTION = "_Nein";

        /// <summary>A question with two buttons under the given captions; No is the default.</summary>
        internal static SynMessageBoxResult ShowYesNo(string text, string yesCaption, string noCaption, SynMessageBoxIcons icon)
        {
            var buttons = new[]
            {
                new SynMessageBoxButton(SynMessageBoxResult.Yes, yesCaption, false),
                new SynMessageBoxButton(SynMessageBoxResult.No, noCaption, true)
            };
            return SynMessageBox.Show(text, "Anhänge", buttons, icon);
        }

        internal static void ShowError(string text)
        {
            SynMessageBox.ShowError(text, "Fehler");
        }
    }
}

internal static class AttachmentTimeStampExtensions
{
    /// <summary>
    /// True when the file's write time and the time stamp of the attachment's local copy are more
    /// than two seconds apart (the step in which some file systems store write times), or when
    /// the attachment has no time stamp.
    /// </summary>
    internal static bool HasSignificantDifference(this DateTime lastWriteTime, DateTime? timeStamp)
    {
        return timeStamp == null || Math.Abs((lastWriteTime - timeStamp.Value).TotalSeconds) > 2;
    }
}
