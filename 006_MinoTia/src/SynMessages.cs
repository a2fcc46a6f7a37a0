using System;

namespace MinoTia
{
    /// <summary>
    /// Keys of the texts that message boxes put around a list of changed items.
    /// </summary>
    public enum AppTrans
    {
        changes,
        clickSave
    }

    /// <summary>
    /// The text of a key in the user interface language (German).
    /// </summary>
    public static class SynMessagesTranslation
    {
        public static string Data(AppTrans key)
        {
            switch (key)
            {
                case AppTrans.changes:
                    return Environment.NewLine + Environment.NewLine + "Geänderte Seiten:" + Environment.NewLine;
                case AppTrans.clickSave:
                    return Environment.NewLine + Environment.NewLine + "Klicken Sie auf \"Ja\", um die Änderungen zu speichern." + Environment.NewLine + Environment.NewLine;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Fills the list of changed items into a message text at its "[CHANGES]" marker.
    /// </summary>
    public static class SynMessages
    {
        public const string ChangesMarker = "[CHANGES]";

        public static string ReplaceValues(string text, string values)
        {
            return text == null ? null : text.Replace(ChangesMarker, values);
        }
    }
}
