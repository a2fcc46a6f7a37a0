using MinoTia;

// Names the general-questions page (GrundsatzfragenPage) uses that exist nowhere else in the build
// and that must stand outside the page (an extension method, names the callers qualify or other
// classes take). Each does only what its name and the page's calls show.

namespace GarlaLio.Accounting.Documents
{
    internal static class GrundsatzfragenCheckBoxExtensions
    {
        /// <summary>Sets the box to the given default state.</summary>
        public static void SetValue(this SynRadioCheckBox checkBox, bool value)
        {
            checkBox.IsChecked = value;
        }
    }
}

namespace GarlaLio.Interface.Constants
{
    /// <summary>Default states of check boxes.</summary>
    internal static class WpDefaultCheckBox
    {
        /// <summary>The English-description box of the general questions is ticked.</summary>
        public const bool Grundsatz_EN = true;
    }
}

namespace GarlaLio.Models
{
    /// <summary>The current page state and user as the general-questions page reads them; nothing fills them.</summary>
    internal sealed class WpSoftDataProvider
    {
        public static readonly WpSoftDataProvider Current = new WpSoftDataProvider();

        public PageStateData PageState { get; } = new PageStateData();

        public UserData CurrentUser { get; } = new UserData();

        internal sealed class PageStateData
        {
            /// <summary>The shareholders' capital is underestimated; a plain flag nothing sets.</summary>
            public bool? HasUnderestimation { get; set; }
        }

        internal sealed class UserData
        {
            /// <summary>The audit-team record of the current user; nothing sets it.</summary>
            public TeamMember TeamMitglied { get; set; }
        }

        internal sealed class TeamMember
        {
            public string Init { get; set; }

            public string Timestamp { get; set; }
        }
    }
}
