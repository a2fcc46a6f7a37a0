namespace Cyterix.Wpf.Controls.Enums
{
    /// <summary>
    /// Input mode of an editor. None, the only value the controls use, puts no restriction on
    /// input.
    /// </summary>
    public enum TextBoxInputMode
    {
        None
    }
}
