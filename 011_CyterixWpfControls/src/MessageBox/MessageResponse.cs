namespace Cyterix.Wpf.Controls.MessageBox
{
    /// <summary>
    /// Button chosen in SynMessageBox; None when it is closed with Escape.
    /// </summary>
    public enum MessageResponse
    {
        None,
        Yes,
        No,
        Ok,
        Cancel,
        Retry
    }
}
