using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    public partial class UnregelmaessigkeitenMainPage
    {
        /// <summary>
        /// The tab headers.
        /// </summary>
        private static class Texts
        {
            internal static class texte
            {
                internal const string TXT_002951_UNR_001_3_A__UMGANG_MIT_GESCHAEFTSPARTNERN__ARBEITSTEIL_MANDANT = "Umgang mit Geschäftspartnern - Arbeitsteil Mandant";
                internal const string TXT_002958_UNR_002_2_A__OFFENLEGUNG_VON_UNREGELMAESSIGKEITEN_ZULAESSIGE_LOESUNGEN = "Offenlegung von Unregelmäßigkeiten - zulässige Lösungen";
            }
        }

        /// <summary>
        /// Whether the client's list of persons changed since the page was opened; nothing in this program tracks
        /// it, so it stays false.
        /// </summary>
        private static bool HumanListChanged { get; set; }

        /// <summary>
        /// The page reports its result changed once both tabs have their state.
        /// </summary>
        private void UpdateBasicComplete()
        {
            RaiseResultChangedEvent();
        }
    }

    public partial class AufdeckungVonUnregelmaessigkeitenPage
    {
        /// <summary>
        /// Whether the uncovering is open for input (the judgement asks for it).
        /// </summary>
        public bool HUC_Available
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        /// <summary>
        /// Whether the uncovering was asked to be shown; nothing reads it.
        /// </summary>
        public bool HUC_RequestVisible { get; set; }

        /// <summary>
        /// The client's list of persons changed: the page reads its result again.
        /// </summary>
        public void AktualisiereAufgrundHumanListChange()
        {
            RefreshResult();
        }

        /// <summary>
        /// Another tab was chosen: the transfer controls follow the answers.
        /// </summary>
        public void TabPage_Inactivated()
        {
            UpdateDisplayIndicator();
        }
    }

    /// <summary>
    /// Whether a tab of a main page has its state (the main page marks it so).
    /// </summary>
    internal static class TabCompletion
    {
        internal static readonly DependencyProperty BasicCompleteProperty =
            DependencyProperty.RegisterAttached("BasicComplete", typeof(bool), typeof(TabCompletion), new PropertyMetadata(false));

        internal static void SetBasicComplete(this TabItem tab, bool complete)
        {
            tab.SetValue(BasicCompleteProperty, complete);
        }
    }
}
