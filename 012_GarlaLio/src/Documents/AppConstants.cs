using System.Windows.Controls;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Switches and ids the page layer reads (WpBasicPage.PostInitPage, ClosePage). Nothing in the program sets them, so
    /// each keeps its default: no LECD module, no active qualification.
    /// </summary>
    public static class AppConstants
    {
        public static bool HasLecdHemlet { get; set; }

        public static int ActiveQualifyPatientNr { get; set; }

        public static int ActiveQualifyDocumentId { get; set; }
    }

    /// <summary>
    /// Tests on the tab control a page sits in (WpBasicPage.PostInitPage). The program has no patient or procedure tabs,
    /// so no tab control is one.
    /// </summary>
    public static class WpTabControlHelper
    {
        public static bool IsPatientPICsOrProcedure(TabControl tabControl) => false;

        public static bool IsPatientOfFirstLineProcedure(TabControl tabControl) => false;
    }
}
