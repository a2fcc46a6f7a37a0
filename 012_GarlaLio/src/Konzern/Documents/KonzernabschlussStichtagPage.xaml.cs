using log4net;
using Unity;
using MinoTia;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Page for the reporting date of the consolidated financial statements.
    /// </summary>
    public partial class KonzernabschlussStichtagPage : KonzernBasicPage
    {
        public KonzernabschlussStichtagPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The group company stands on its own (no group result needed); nothing sets it, so it is false.
        /// </summary>
        public bool IsSelbststaendig { get; set; }
        /// <summary>
        /// Called if page is initialized for the first time, to connect all toggle buttons with a method to handle user input.
        /// </summary>
        public override void InitPage()
        {
            //Get all toggle buttons and apply eventhandler for User input.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                // Each call adds the handler again, so running this more than once would fire
                // Cb_ValueChanged several times per change.
                cb.ValueChanged += Cb_ValueChanged;
            }

            base.InitPage();
        }
        /// <summary>
        /// Updates the visibility of input, based on the last choice by the user.
        /// </summary>
        protected override void UpdateVisibility()
        {
            OptionsPanel.UpdateLayout();

            if (IsSelbststaendig)
            {
                // Exactly one of the result box and the placeholder is visible at a time.
                ResultGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }
            else
            {
                ResultGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            
            SignatureControl.RefreshMembers();

            
        }
        /// <summary>
        /// Checks whether the users input is enough to proceed to the next page.
        /// </summary>
        /// <returns>True if user can proceed to next page.</returns>
        public override bool CheckCanBeFinished()
        {
            var baseResult = base.CheckCanBeFinished();
            if (IsSelbststaendig)
            {
                if (ExemptionOptionOne.IsChecked == false 
                    && ExemptionOptionTwo.IsChecked == false)
                {
                    // Side effect: with both exemption options unchecked the signature is hidden,
                    // so the check below lets the page finish. IsChecked is a nullable bool, so a
                    // null state does not count as unchecked.
                    SignatureControl.Visibility = Visibility.Collapsed;
                }
            }
            // The page can finish when the signature is hidden or has no open tasks.
            var result = SignatureControl.Visibility != Visibility.Visible || !SignatureControl.HasOpenTasks;
            
            return result;
        }
    }
}
