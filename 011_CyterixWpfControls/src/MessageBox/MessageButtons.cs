namespace Cyterix.Wpf.Controls.MessageBox
{
    /// <summary>
    /// Button sets of SynMessageBox.
    /// </summary>
    public enum MessageButtons
    {
        Ok,
        YesNo,
        YesNoCancel,
        RetryCancel
    }
}
