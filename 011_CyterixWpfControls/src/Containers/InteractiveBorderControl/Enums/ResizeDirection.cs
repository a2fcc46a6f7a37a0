namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl.Enums
{
    /// <summary>
    /// Edge or corner a resize handle moves. Each handle in InteractiveContainer.xaml is named
    /// after one of these values.
    /// </summary>
    public enum ResizeDirection
    {
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
