using System.Windows.Controls;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// The consolidation adjustment results of a group page; the page's finish check asks it whether
    /// it has none and shows its error message then.
    /// </summary>
    public class AdjustmentResultsControl : UserControl
    {
        public bool HasNoResults { get; set; }

        public string ErrorMessage { get; set; }
    }
}
