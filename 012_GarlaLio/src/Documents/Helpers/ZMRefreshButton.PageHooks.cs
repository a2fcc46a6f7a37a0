namespace GarlaLio.Documents.Helpers;

public partial class ZMRefreshButton
{
    /// <summary>
    /// Called by a page when it sets up and refreshes; the button needs no page of its own (it reads the open year itself
    /// and raises RefreshClicked to whoever hooked it), so there is nothing to do: no rule shown.
    /// </summary>
    public static void SetParentPage(WpBasicPage page)
    {
    }

    public static void Refresh(WpBasicPage page)
    {
    }

    /// <summary>Set by the group materiality page's XAML; nothing reads it.</summary>
    public bool IsUnabhaengig { get; set; }
}
