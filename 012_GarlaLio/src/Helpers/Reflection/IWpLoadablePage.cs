namespace GarlaLio.Helpers.Reflection
{
    /// <summary>
    /// Marks a page whose data WpPageLoader refreshes (RefreshData) when it creates the page.
    /// </summary>
    public interface IWpLoadablePage
    {
    }
}
