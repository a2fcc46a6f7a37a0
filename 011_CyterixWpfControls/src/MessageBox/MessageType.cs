namespace Cyterix.Wpf.Controls.MessageBox
{
    /// <summary>
    /// Kind of message SynMessageBox shows, for its template to pick a look by. No kind is named
    /// anywhere yet, so the enum holds no values.
    /// </summary>
    public enum MessageType
    {
    }
}
