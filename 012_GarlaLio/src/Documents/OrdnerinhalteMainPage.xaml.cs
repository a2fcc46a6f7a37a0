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

            AttachmentWindow.Visibility = (App.Settings.GenerellDokumentAnlagenlisteUsed) ? Visibility.Visible : Visibility.Collapsed;
            PageTabControl.RegisterSaveButtonToTabChanges(this, FolderTabs);
            PageTabControl.SetupTabAfterSelectionChangedEvents(this, new RoutedEventHandler((sender, args) => 
                PageChanges(this, BaseViewModel.Change.ShowPrintButtonOnly)));
        }

        public override bool HasCollapsibleAttachments => App.Settings.GenerellDokumentAnlagenlisteinPDFIntegrieren;

        protected override string AttachmentWindowPageDescriptionText => "LabelKorrespondenzUebersicht";

        protected override string AttachmentWindowQuestionDescriptionText => "LabelKorrespondenzUebersichtFrage";

        #region Init
        public override void InitPage()
        {
            base.InitPage();
            // The tab name passed here is the FolderType name; the sub page parses it back with
            // Enum.Parse, so it must stay a valid FolderType member.
            PageTabControl.AddPageToTab(this, FirstTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Monatsrueckblick.ToString());
            PageTabControl.AddPageToTab(this, SecondTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Arbeitsordner.ToString());
            PageTabControl.AddPageToTab(this, ThirdTab, typeof(OrdnerinhalteSubPage), Ordnerinhalte.FolderType.Personalunterlagen.ToString());

            EmptyFolderView.SetVisibilityOfElement(FirstTab, true);
            EmptyFolderView.SetVisibilityOfElement(SecondTab, true);
            EmptyFolderView.SetVisibilityOfElement(ThirdTab, true);
        }
        #endregion Init

        #region Save
        /// <summary>
        /// Only the selected tab's sub page is saved; changes made on other tabs are not saved by
        /// this call.
        /// </summary>
        public override void SavePage()
        {
            WpBasicPage selectedPage = PageTabControl.GetSelectedPage(this);
            selectedPage.SavePage();
        }
        #endregion
    }
}
