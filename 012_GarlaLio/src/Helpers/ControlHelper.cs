using System.Linq;
using System.Windows;
using MinoTia;

namespace GarlaLio.Helpers
{
    /// <summary>
    /// The role name ("corporate identity type") a control of a report template carries, by which
    /// the report pages find their title text and Excel grid.
    /// </summary>
    public static class ControlHelper
    {
        public static readonly DependencyProperty CorporateIdentityTypeNameProperty =
            DependencyProperty.RegisterAttached("CorporateIdentityTypeName", typeof(string), typeof(ControlHelper), new PropertyMetadata(null));

        public static string GetCorporateIdentityTypeName(this DependencyObject element)
        {
            return (string)element.GetValue(CorporateIdentityTypeNameProperty);
        }

        public static void SetCorporateIdentityTypeName(DependencyObject element, string value)
        {
            element.SetValue(CorporateIdentityTypeNameProperty, value);
        }

        /// <summary>
        /// Gives the Excel grids of a template that carry the role name the table view model.
        /// </summary>
        public static void UpdateTemplateControl(this FrameworkElement template, string corporateIdentityTypeName, BrimeZoGridViewModel viewModel)
        {
            foreach (var grid in UIHelper.FindLogicalChildren<BrimeZoGrid>(template).Where(g => g.GetCorporateIdentityTypeName() == corporateIdentityTypeName))
            {
                grid.ExcelViewModel = viewModel;
            }
        }
    }
}

namespace GarlaLio.Interface.Constants
{
    /// <summary>Role names of report template controls (see ControlHelper.CorporateIdentityTypeName).</summary>
    public static class UIObjectConstants
    {
        public const string ReportTitelType = "ReportTitelType";
        public const string ExcelGrid = "ExcelGrid";
    }
}
