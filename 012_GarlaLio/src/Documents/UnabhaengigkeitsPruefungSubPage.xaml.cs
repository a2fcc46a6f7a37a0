using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for UnabhaengigkeitsPruefungSubPage.xaml
    /// </summary>
    public partial class UnabhaengigkeitsPruefungSubPage
    {
        public UnabhaengigkeitsPruefungSubPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent runs here as well as in the constructor; handlers are attached only
        /// here, before the saved input is restored.
        /// </summary>
        public override void InitPage()
        {
            InitializeComponent();
            UIHelper
                .FindLogicalChildren<MinoTia.SynRadioCheckBox>(this)
                .ToList()
                .ForEach(r => r.ValueChanged += UnabhaengigkeitsRCB_ValueChanged);

            // Restore User Input
            LoadUserInput(this);
        }

        public override void RefreshResult()
        {
            // Update UI
            HandleContentChanged();
            // Save User Input
            SaveUserInput(this);
        }

       
        /// <summary>
        /// Signs and locks the document before the finish check; the signature is saved only when
        /// some radio check box on the page is checked.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // Create Digsign
            HelperFunctions.SetDigsignAndLockDoc(SignatureField);
            // Save Digital Signature
            if(UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this).Any(r => r.IsChecked == true))
            {
                SaveDigitalSignature(SignatureField);
            }

            // The finish check runs whether or not the signature was saved above, so an unanswered
            // page still reaches it.
            return CheckFinishAbort(this, SignatureField, false);
        }

        #region helper functions
        private void UnabhaengigkeitsRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            HandleContentChanged();
        }

        /// <summary>
        /// Visibility is reset to defaults first, then widened per answer, so each call starts from
        /// a known state.
        /// </summary>
        private void HandleContentChanged()
        {
            HandleGUIVisibilty();
            // When the document is not editable only the defaults apply, and the team member's
            // independence flag is left unchanged.
            if (IsDocumentEditable())
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                YesOptionGroupBox.Visibility = Visibility.Visible;
                // Any checked box in group "Unabhaengigkeit" marks the member independent; no
                // checked box marks them not independent.
                if (IsGroupSelected())
                {
                    TeamMemberTextBlock.Visibility = Visibility.Visible;
                    var handlungsbedarf = DataContext as PruefungsTeamMitglied;
                    if(handlungsbedarf != null)
                    {
                        handlungsbedarf.IsBefangen = false;
                    }
                }
                else
                {
                    NoTeamMemberTextBlock.Visibility = Visibility.Visible;
                    var handlungsbedarf = DataContext as PruefungsTeamMitglied;
                    if (handlungsbedarf != null)
                    {
                        handlungsbedarf.IsBefangen = true;
                    }
                }
            }
            (SignatureField).ResetSign(AlreadySigned());
        }

        private void HandleGUIVisibilty()
        {
            YesOptionGroupBox.Visibility = Visibility.Visible;
            DetailsGroupBox.Visibility = Visibility.Collapsed;
            NoTeamMemberTextBlock.Visibility = Visibility.Collapsed;
            TeamMemberTextBlock.Visibility = Visibility.Collapsed;
        }

        bool IsGroupSelected()
        {
            var unabhRadios = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this);
            var radios = unabhRadios.Where(r => r.GroupName == "Unabhaengigkeit" && r.IsChecked == true).ToList();
            bool isAnyChecked = radios.Any();
            return isAnyChecked == true;
        }
        #endregion

        public override string GetUniquePrintName()
        {
            PruefungsTeamMitglied handelndePerson;
            handelndePerson = this.DataContext as PruefungsTeamMitglied;
            if (handelndePerson != null)
            {
                // The member's full name is appended straight to the page name, with no separator.
                return $"{base.GetUniquePrintName()}{handelndePerson.VornameNachname}";
            }
            else
            {
                return base.GetUniquePrintName();
            }
        }
    }
}

namespace GarlaLio.Documents
{
    public partial class UnabhaengigkeitsPruefungSubPage
    {
        /// <summary>
        /// The page's inputs are loaded and saved by WpBasicPage's page-value layer (LoadPage,
        /// SavePage); nothing more is to do here.
        /// </summary>
        private static void LoadUserInput(WpBasicPage page)
        {
        }

        private static void SaveUserInput(WpBasicPage page)
        {
        }

        /// <summary>
        /// The document can be edited unless the client is read-only (as the GesamtU base page
        /// decides it).
        /// </summary>
        private bool IsDocumentEditable() => !WpSingleton.Instance.IsMandantReadonly;

        /// <summary>
        /// No code shows a digital signature or a lock of the document beyond the signature
        /// control's own sign-off: these steps do nothing, and nothing is signed yet.
        /// </summary>
        private static class HelperFunctions
        {
            internal static void SetDigsignAndLockDoc(Helpers.WpDocumentSignature.WpDocumentSignature signature)
            {
            }
        }

        private static void SaveDigitalSignature(Helpers.WpDocumentSignature.WpDocumentSignature signature)
        {
        }

        private static bool AlreadySigned() => false;

        /// <summary>
        /// The page can be finished when its signature holds no open task (as the other pages
        /// return it).
        /// </summary>
        private static bool CheckFinishAbort(WpBasicPage page, Helpers.WpDocumentSignature.WpDocumentSignature signature, bool showTasks) => !signature.HasOpenTasks;
    }
}

namespace GarlaLio.Documents
{
    internal static class UnabhaengigkeitsSignatureExtensions
    {
        /// <summary>
        /// No code shows a sign-off beyond the signature control's own: there is no sign to reset,
        /// so this does nothing.
        /// </summary>
        internal static void ResetSign(this Helpers.WpDocumentSignature.WpDocumentSignature signature, bool alreadySigned)
        {
        }
    }
}
