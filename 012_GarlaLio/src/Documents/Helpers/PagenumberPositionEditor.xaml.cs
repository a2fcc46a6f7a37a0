/*
 * Six page-number position options, mapped to and from fixed position codes. PagenumberPosition
 * reads and writes the codes. ShowOnlyTop swaps which options are visible. The change handler
 * makes sure one option always stays selected, falling back to the same option the setter uses for
 * unknown codes.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace GarlaLio.Documents.Helpers;
/// <summary>
/// Interaktionslogik für PagenumberPositionEditor.xaml
/// </summary>
public partial class PagenumberPositionEditor : UserControl
{
    private bool _showOnlyTop;
    public bool ShowOnlyTop
    {
        get => _showOnlyTop;
        set
        {
            // The visibilities are set only when the value really changes, so assigning false
            // while it is still false leaves all three options as they are.
            if (value != _showOnlyTop)
            {
                _showOnlyTop = value;
                PositionOption1.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                PositionOption5.Visibility = !value ? Visibility.Visible : Visibility.Collapsed;
                PositionOption6.Visibility = !value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }


    public PagenumberPositionEditor()
    {
        InitializeComponent();
    }

    public string PagenumberPosition
    {
        get
        {
            // Before the control is loaded it reports no position at all, rather than reading
            // options that have not been set.
            if (!IsLoaded)
                return null;

            // The options are checked in order and each match overwrites the previous one, so if
            // several are checked the last in this order wins, e.g. BOTTOM and TOP together give
            // "TOP".
            string result = null;
            if (PositionOption1.IsChecked == true)
                result = "NO";

            if (PositionOption2.IsChecked == true)
                result = "BOTTOM";

            if (PositionOption3.IsChecked == true)
                result = "TOP";

            if (PositionOption4.IsChecked == true)
                result = "BOTTOM_LEFT";
            
            if (PositionOption5.IsChecked == true)
                result = "TOP_LEFT";
            
            if (PositionOption6.IsChecked == true)
                result = "TOP_RIGHT";


            return result;
        }
        set
        {

            // The flag is set whenever one of the first five codes matched and decides whether the
            // fallback below runs.
            var checkboxwasCheckedNotAtAll = false;
            // Matching ignores case, so "top_left" selects the same option as "TOP_LEFT".
            if (string.Compare("NO", value, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                PositionOption1.IsChecked = true;
                checkboxwasCheckedNotAtAll = true;
            }
            if (string.Compare("BOTTOM", value, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                PositionOption2.IsChecked = true;
                checkboxwasCheckedNotAtAll = true;
            }
            if (string.Compare("TOP", value, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                PositionOption3.IsChecked = true;
                checkboxwasCheckedNotAtAll = true;
            }
            if (string.Compare("BOTTOM_LEFT", value, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                PositionOption4.IsChecked = true;
                checkboxwasCheckedNotAtAll = true;
            }
            if (string.Compare("TOP_LEFT", value, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                PositionOption5.IsChecked = true;
                checkboxwasCheckedNotAtAll = true;
            }
            // TOP_RIGHT, null or any unknown code lands here: it selects option 3 (TOP) when
            // ShowOnlyTop is set, otherwise option 6.
            if (string.Compare("TOP_RIGHT", value, StringComparison.InvariantCultureIgnoreCase) == 0 || !checkboxwasCheckedNotAtAll)
            {
                if (ShowOnlyTop)
                    PositionOption3.IsChecked = true;
                else
                    PositionOption6.IsChecked = true;
            }
        }
    }

    private void Checkbox_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
    {
        // The fallback runs only when all six options are unchecked. The chosen default depends on
        // ShowOnlyTop in the same way as the setter's fallback.
        if (!PositionOption1.IsChecked)
            if (!PositionOption2.IsChecked)
                if (!PositionOption3.IsChecked)
                    if (!PositionOption4.IsChecked)
                        if (!PositionOption5.IsChecked)
                            if (!PositionOption6.IsChecked)
                            {
                                if (ShowOnlyTop)
                                    PositionOption3.IsChecked = true;
                                else
                                    PositionOption6.IsChecked = true;
                            }


    }
}
