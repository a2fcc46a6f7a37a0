using GalaSoft.MvvmLight.Command;
using GarlaLio.Models.Entities;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für OrdnerinhalteMainPage.xaml
    /// </summary>
    public partial class OrdnerinhalteMainPage : WpBasicPage
    {
        /// <summary>
        /// Main page that hosts one OrdnerinhalteSubPage per folder type, each in its own tab, and
        /// hands saving to the tab that is selected.
        /// </summary>
        public OrdnerinhalteMainPage()
        {
            InitializeComponent();

            AttachmentWindow.Visibility = (Properties.Settings.Default.GenerellDokumentAnlagenlisteUsed) ? Visibility.Visible : Visibility.Collapsed;
            SubPagesContainer = FolderTabs;
            FolderTabs.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new RoutedEventHandler((sender, args) => 
                { /* the page-change notice (print button only) is no member of this build: nothing to do */ }));
        }

        public override bool HasCollapsibleAttachments => Properties.Settings.Default.GenerellDokumentAnlagenlisteinPDFIntegrieren;

        protected override string AttachmentWindowPageDescriptionText => "LabelKorrespondenzUebersicht";

        protected override string AttachmentWindowQuestionDescriptionText => "LabelKorrespondenzUebersichtFrage";

        #region Init
        public override void InitPage()
        {
            base.InitPage();
            // The tab name passed here (the sub page's ContextId) is the FolderType name; the sub page parses it back with
            // Enum.Parse, so it must stay a valid FolderType member.
            CreatePageForTabsheet(FirstTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Monatsrueckblick.ToString());
            CreatePageForTabsheet(SecondTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Arbeitsordner.ToString());
            CreatePageForTabsheet(ThirdTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Personalunterlagen.ToString());

            FirstTab.Visibility = Visibility.Visible;
            SecondTab.Visibility = Visibility.Visible;
            ThirdTab.Visibility = Visibility.Visible;
        }
        #endregion Init

        #region Save
        /// <summary>
        /// Only the selected tab's sub page is saved; changes made on other tabs are not saved by
        /// this call.
        /// </summary>
        public override void SavePage()
        {
            WpBasicPage selectedPage = GetActivePage();
            selectedPage.SavePage();
        }
        #endregion
    }
}
