namespace GarlaLio.Converters
{
    /// <summary>
    /// Translste between a boolean activation value of a tab activation to a string, which
    /// can be interpreted by a tab control for showing the named tab content.
    /// </summary>
    public class SchwerpunktpositionToTabNameConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// True, and any value that is not a bool, select the workload tab. Only false selects the
        /// data view.
        /// </summary>
        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string tabName = "content-workload-space";
                if ((bool)value == false)
                {
                    tabName = "content-data-view";
                }
                return tabName;
            }
            catch (System.Exception)
            {
                return "content-workload-space";
            }
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
