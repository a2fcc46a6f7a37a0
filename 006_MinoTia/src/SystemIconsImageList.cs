namespace MinoTia
{
    /// <summary>
    /// The icons Windows shows for files; the main window keeps one list for its menus.
    /// </summary>
    public class SystemIconsImageList
    {
    }
}
