namespace MinoTia
{
    /// <summary>
    /// Names of the StackPanels in SynMessageBox.xaml that other code fills.
    /// </summary>
    internal static class StackPanels
    {
        /// <summary>The panel holding the warning header and the message text.</summary>
        public const string RichText = "textPanel";
    }
}
