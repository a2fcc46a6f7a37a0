namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl.Enums
{
    /// <summary>
    /// What a pressed mouse button is doing to an InteractiveContainer.
    /// </summary>
    public enum MouseHandlingMode
    {
        None,
        Resizing,
        Dragging
    }
}
