/*
 * Two document content options, with ALL as the default zero value.
 */
namespace GarlaLio.Reports.WordReports
{
    public enum DocumentContentOptions
    {
        ALL,
        MENU_V
    }
}
