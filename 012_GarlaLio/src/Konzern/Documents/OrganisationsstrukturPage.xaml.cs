/*
 * Shows the event and structure group boxes together or collapses them together depending on
 * NebenRolleActive, and enables the signature whenever IsValid holds. InitPage sets that layout,
 * hooks every SynRadioCheckBox so each change reruns UpdateVisibility, copies the page's enabled
 * state onto ContentGrid and refreshes the result. After the base save, SavePage collapses the
 * nearest enclosing Button when AllowAllFields is true.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using MinoTia;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Konzern.Documents
{
    public partial class OrganisationsstrukturPage : WpGesamtUBasicPage
    {
        #region Construktor
        public OrganisationsstrukturPage()
        {
            InitializeComponent();

            // CanBeSigned reads Signature.CanBeFinished at this moment, so IsMandatory keeps that
            // value and is not recomputed later.
            IsMandatory = SettingsHelper.AskForSignature && CanBeSigned();
        }
        #endregion Construktor

        /// <summary>Flags of the page nothing sets, so they keep their defaults.</summary>
        public bool NebenRolleActive { get; set; }
        public bool AllowAllFields { get; set; }

        /// <summary>The page must be signed (read by nothing else in this build).</summary>
        public bool IsMandatory { get; set; }

        /// <summary>The page can be signed: its signature lets the page be finished.</summary>
        private bool CanBeSigned() => Signature.CanBeFinished;

        private void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateVisibility();
        }

        #region Metoden

        #region öffentlich

        public override void InitPage()
        {
            base.InitPage();
            
            // Runs before the handlers are attached, so the first layout does not wait for a value
            // change.
            UpdateVisibility();
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            // Copied once here; later changes to the page's IsEnabled are not passed on to
            // ContentGrid.
            ContentGrid.IsEnabled = IsEnabled;
            
            RefreshResult();
        }

        protected override void UpdateVisibility()
        {
            if (NebenRolleActive)
            {
                EventGroupBox.Visibility = Visibility.Visible;
                StructureGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                EventGroupBox.Visibility = Visibility.Collapsed;
                StructureGroupBox.Visibility = Visibility.Collapsed;
            }

            // Recomputed on every visibility update, so each checkbox change re-evaluates whether
            // signing is enabled.
            Signature.IsEnabled = IsValid;
        }

        public override void SavePage()
        {
            base.SavePage();
            if (AllowAllFields)
            {
                HideSignatureSetting();
            }
        }

        private void HideSignatureSetting()
        {
            Button settings = UIHelper.TryFindParent<Button>(this);
            // With no Button among the ancestors, nothing is hidden and no error is raised.
            if (settings == null)
            {
                return;
            }

            settings.Visibility = Visibility.Collapsed;
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            bool valid = IsValid;
        }
        #endregion öffentlich

        #endregion Metoden
    }
}
