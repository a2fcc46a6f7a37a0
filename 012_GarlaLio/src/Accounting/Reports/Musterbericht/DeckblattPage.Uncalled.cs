// Members of DeckblattPage that nothing calls on the live base page: HasPageNumber overrides a member of
// the repeat Accounting/Reports/Musterbericht/MusterberichtSubBasicPage (kept out; the built base is
// Documents/MusterberichtSubBasicPage, which has no HasPageNumber). Moved verbatim; kept out of the build.
using WpSoft.Properties;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class DeckblattPage
    {
        public override bool HasPageNumber => Settings.Default.MusterberichtControlDeckblattMitSeitenzahl;
    }
}
