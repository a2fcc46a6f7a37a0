/*
 * Builds the license manager window and, when client settings are given, rearranges its seven
 * input fields to match them. The constructor pairs each configured field type with its label and
 * text box through GetAllFieldInfo. It then removes the controls of unconfigured types from the
 * grid, places the configured ones in grid rows 1 to 7 in settings order and collapses the unused
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTec
{
    /// <summary>
    /// Interaction logic for LicenseManagerWindow.xaml
    /// </summary>
    public partial class LicenseManagerWindow : Window
    {
        /// <summary>
        /// Chains to the settings constructor with null, so the window keeps the layout declared in
        /// XAML.
        /// </summary>
        public LicenseManagerWindow()
            : this(null)
        {
        }

        public LicenseManagerWindow(ClientSettings.Settings settings)
        {
            InitializeComponent();

            // Without settings, the XAML layout and background stay as they are.
            if (settings == null)
            {
                return;
            }

            if (settings.WindowBackground != null)
            {
                Background = settings.WindowBackground;
            }

            // When Fields is null, every field stays as declared in XAML and only the background
            // may have changed.
            if (settings.Fields == null)
            {
                return;
            }

            FieldInfo[] allFields = GetAllFieldInfo();
            List<FieldInfo> shownFields = new List<FieldInfo>();

            foreach (ClientSettings.FieldSettings field in settings.Fields)
            {
                FieldInfo info = allFields.FirstOrDefault(f => f.FieldType == field.FieldType);
                info.Setting = field;
                shownFields.Add(info);
            }

            // Controls whose type is not listed in the settings are removed from the grid, not
            // just hidden.
            foreach (FieldInfo hidden in allFields.Except(shownFields))
            {
                mainGrid.Children.Remove(hidden.Label);
                mainGrid.Children.Remove(hidden.TextBox);
            }

            // Rows are filled in settings order: Fields [Email, Company] puts Email in row 1 and
            // Company in row 2, and rows 3 to 7 get height 0.
            for (int row = 1; row < 8; row++)
            {
                FieldInfo info = row - 1 < shownFields.Count ? shownFields[row - 1] : null;
                if (info != null)
                {
                    mainGrid.RowDefinitions[row].Height = GridLength.Auto;
                    Grid.SetRow(info.Label, row);
                    Grid.SetRow(info.TextBox, row);
                    info.Label.Visibility = Visibility.Visible;
                    info.TextBox.Visibility = Visibility.Visible;

                    // When Text or Tooltip is empty, the label content and tooltips from XAML are
                    // kept.
                    if (!string.IsNullOrEmpty(info.Setting.Text))
                    {
                        info.Label.Content = info.Setting.Text;
                    }

                    if (!string.IsNullOrEmpty(info.Setting.Tooltip))
                    {
                        info.Label.ToolTip = info.Setting.Tooltip;
                        info.TextBox.ToolTip = info.Setting.Tooltip;
                    }
                }
                else
                {
                    mainGrid.RowDefinitions[row].Height = new GridLength(0d);
                }
            }
        }

        /// <summary>
        /// A new array is built on each call, so Setting starts null on every entry until the
        /// constructor assigns it.
        /// </summary>
        private FieldInfo[] GetAllFieldInfo()
        {
            return new[]
            {
                new FieldInfo { FieldType = ClientSettings.FieldType.Company, Label = lblCompany, TextBox = tbCompany },
                new FieldInfo { FieldType = ClientSettings.FieldType.Email, Label = lblEmail, TextBox = tbEmail },
                new FieldInfo { FieldType = ClientSettings.FieldType.FamilyName, Label = lblFamilyName, TextBox = tbFamilyName },
                new FieldInfo { FieldType = ClientSettings.FieldType.Forename, Label = lblForename, TextBox = tbForename },
                new FieldInfo { FieldType = ClientSettings.FieldType.FullName, Label = lblFullName, TextBox = tbFullName },
                new FieldInfo { FieldType = ClientSettings.FieldType.UserDefined1, Label = lblUserDefined1, TextBox = tbUserDefined1 },
                new FieldInfo { FieldType = ClientSettings.FieldType.UserDefined2, Label = lblUserDefined2, TextBox = tbUserDefined2 }
            };
        }

        /// <summary>
        /// Ties one field type to its label, its text box and, once configured, its settings entry.
        /// </summary>
        private class FieldInfo
        {
            public ClientSettings.FieldType FieldType;
            public ClientSettings.FieldSettings Setting;
            public Label Label;
            public TextBox TextBox;
        }
    }
}
