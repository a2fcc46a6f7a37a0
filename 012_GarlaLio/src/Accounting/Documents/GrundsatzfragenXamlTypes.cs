namespace GarlaLio.DataAccess
{
    // Types GrundsatzfragenPage.xaml names in its ObjectDataProviders ("firmaVisibility",
    // "TwgNames"); no binding of the page reads those providers and no code lists values, so
    // the types carry no members.

    public enum EntityVisibilities
    {
    }

    public class DataAccessHelpers
    {
    }
}
