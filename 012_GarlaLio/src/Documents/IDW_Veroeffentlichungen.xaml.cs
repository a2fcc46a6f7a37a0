/*
 * Drives a document page whose answers are partly prefilled from the current client. InitPage runs
 * LoadPage, derives lazily cached flags (partnership, KMO, AG, size class) from the client and
 * checks the matching radio boxes in tagged group boxes. Mouse presses on some prefilled groups
 * are caught in PreviewMouseDown and answered with a warning. Each radio box change and each
 * RefreshResult recomputes whether the signature control may be finished, while CheckCanBeFinished
 * runs the full check that also records open tasks. CanPageBeOpened refuses the page unless a
 * selected client has a valid key.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für IDWVeroeffentlichungenPage.xaml
    /// </summary>
    public partial class IDWVeroeffentlichungenPage
    {
        /// <summary>
        /// Caches for the flag properties below: null means not yet computed. After the first read
        /// the value is kept for the life of the page, so later changes to the current client are
        /// not picked up.
        /// </summary>
        private bool? isPersonengesellschaft;
        private bool? isKmo;
        private bool? isAg;
        private bool? isGroessenKlasseKleinMittel;

        public IDWVeroeffentlichungenPage()
        {
            InitializeComponent();
            // Whether the page itself is a tab stop follows UseKeyboard.
            KeyboardNavigation.SetIsTabStop(this, UseKeyboard);
        }

        public bool IsPersonengesellschaft
        {
            get
            {
                // With no current client the three client terms compare null to true and give
                // false. IsPersonenhandelsgesellschaft is read only when all three are false.
                return isPersonengesellschaft ?? (isPersonengesellschaft =
                    (WpSingleton.Instance.CurrentMandant?.RechtsformGmbhCoKg == true
                     || WpSingleton.Instance.CurrentMandant?.IsHancICPC == true
                     || WpSingleton.Instance.CurrentMandant?.IsSTJ == true
                     || IsPersonenhandelsgesellschaft)).Value;
            }
        }

        public bool IsKmo
        {
            get
            {
                // A missing client yields false, and that false is cached too.
                return isKmo ?? (isKmo = WpSingleton.Instance.CurrentMandant?.RechtsformKmoAg == true).Value;
            }
        }

        public bool IsAg
        {
            get
            {
                return isAg ?? (isAg = WpSingleton.Instance.CurrentMandant?.RechtsformAg == true).Value;
            }
        }

        public bool IsGroessenKlasseKleinMittel
        {
            get
            {
                // Unlike the other flags this reads CurrentMandant and its Id directly,
                // so it needs an opened client.
                return isGroessenKlasseKleinMittel ?? (isGroessenKlasseKleinMittel =
                    (DataAccessHelper.Mandant.GetGroessenKlasse(DataAccessHelper.SQLServerIDWConnectString, WpSingleton.Instance.CurrentMandant.Id) == GroessenKlasse.Mittelgross.ToString() ||
                     DataAccessHelper.Mandant.GetGroessenKlasse(DataAccessHelper.SQLServerIDWConnectString, WpSingleton.Instance.CurrentMandant.Id) == GroessenKlasse.Klein.ToString()) == true).Value;
            }
        }

        public override bool CanPageBeOpened()
        {
            // The null test comes first, so the key check never dereferences a missing client.
            if (WpSingleton.Instance.CurrentMandant == null || !DataAccessHelper.Mandant.IsMandantPKValid(DataAccessHelper.SQLServerIDWConnectString, WpSingleton.Instance.CurrentMandant.Id))
            {
                SynMessageBox.Show(Translations.T(Loc.k_txt_0_you_must_first_select_a_client_before_you_can_create_documentation), Translations.T(Loc.k_txt_information), SynMessageBoxButtons.OK, SynMessageBoxIcons.Stop);
                return false;
            }
            return base.CanPageBeOpened();
        }

        public override bool CheckCanBeFinished()
        {
            // The flag is reset before the checks, so a failing check cannot leave it true from an
            // earlier run.
            documentSignature2.CanBeFinished = false;
            // The base result only adds an open task; the value returned comes from CheckAll
            // alone.
            if (!base.CheckCanBeFinished())
            {
                documentSignature2.AddOpenTask(Translations.T(Loc.k_txt_2_errors_in_the_punch_through_4_));
            }
            return CheckCanBeFinishedHelper.CheckAll(this, documentSignature2, true);
        }

        public override void InitPage()
        {
            // LoadPage runs first so the marks below are applied on top of the loaded values.
            LoadPage();

            if (!IsPersonenhandelsgesellschaft)
            {
                MarkSelection("StackPanel_Personenhandelsgesellschaft", true, "Nein");
            }
            else
            {
                MarkSelection("StackPanel_Personenhandelsgesellschaft", true, "Ja");
            }

            // A partnership takes precedence over KMO, and KMO over the remaining case. A client
            // that is none of partnership, KMO or AG gets no mark and is left to the user.
            if (IsPersonengesellschaft)
            {
                MarkSelection("StackPanel_Kmo", true, "Nein");
                MarkSelection("StackPanel_KmoOrAg", true, "K");
            }
            else if (IsKmo)
            {
                // For a KMO client the selection text is also replaced, besides the marks.
                // Example: an AG client that is neither partnership nor KMO gets Kmo "Ja" and
                // KmoOrAg "A".
                selectionTextBlock.Text = Translations.T(Loc.k_erika_muster__KMO_oder_AG);
                MarkSelection("StackPanel_Kmo", true, "Ja");
                MarkSelection("StackPanel_KmoOrAg", true, "K");
            }
            else if (IsAg)
            {
                MarkSelection("StackPanel_Kmo", true, "Ja");
                MarkSelection("StackPanel_KmoOrAg", true, "A");
            }

            // Only the "Nein" answer is preset. For a group client nothing is marked.
            if (!IsKonzern)
            {
                MarkSelection("StackPanel_Konzern", true, "Nein");
            }

            // "Ja" is preset when the stored size class is Klein or Mittelgross, "Nein" for any
            // other value.
            if (!IsGroessenKlasseKleinMittel)
            {
                MarkSelection("StackPanel_Unternehmensgroesse", true, "Nein");
            }
            else
            {
                MarkSelection("StackPanel_Unternehmensgroesse", true, "Ja");
            }

            // The handler is attached after the marks above are set.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(x => x.ValueChanged += IDWVeroeffentlichungen_ValueChanged);
            // Read-only handling runs last, after MarkSelection has made its group boxes editable,
            // so read-only wins where it applies.
            ValidationHelper.MakeReadOnlyIfNecessary(this);
        }

        public override void RefreshResult()
        {
            UpdateSignatureControl();
            ValidationHelper.MakeReadOnlyIfNecessary(this);
        }

        void IDWVeroeffentlichungen_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateSignatureControl();
        }

        private void UpdateSignatureControl()
        {
            // Unlike CheckCanBeFinished, this only sets the flag from the visible controls and
            // records no open tasks.
            documentSignature2.CanBeFinished = CheckCanBeFinishedHelper.CheckAllVisible(this);
        }

        private void StackPanel_Personenhandelsgesellschaft_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Always blocked: the answer is taken from the client, not from the user.
            StackPanelValueChanged(sender, e, true, "Nein", "Ja");
        }

        private void StackPanel_Unternehmensgroesse_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            StackPanelValueChanged(sender, e, true, "Ja", "Nein");
        }

        private void StackPanel_Konzern_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Blocked only when the client is not a group. For a group client the press goes
            // through unchanged.
            StackPanelValueChanged(sender, e, !IsKonzern, "Ja", "Nein");
        }

        private void StackPanelValueChanged(object sender, MouseButtonEventArgs e, bool isFirstStackPanelOption, string currentSelection, string otherSelection)
        {
            // Presses from anything other than a StackPanel are ignored.
            StackPanel stackPanel = sender as StackPanel;

            if (stackPanel == null)
            {
                return;
            }
            if (isFirstStackPanelOption)
            {
                // With the three handlers here both strings are non-empty, so the message names
                // the current answer, then the other answer, then the current answer again.
                StringBuilder stringBuilder = new StringBuilder();
                if (!String.IsNullOrWhiteSpace(currentSelection))
                {
                    stringBuilder.Append(Translations.T(Loc.k_txt_0_specification_for_) + "\"" + currentSelection + "\" " + Translations.T(Loc.k_txt_0_are_missing));
                }
                else
                {
                    stringBuilder.Append(Translations.T(Loc.k_txt_0_there_is_no_specification));
                }

                if (!String.IsNullOrWhiteSpace(otherSelection))
                {
                    stringBuilder.AppendLine(Translations.T(Loc.k_txt_0_specification_for_) + "\"" + otherSelection + "\" " + Translations.T(Loc.k_txt_0_are_missing));
                }

                if (!String.IsNullOrWhiteSpace(currentSelection))
                {
                    stringBuilder.AppendLine(Translations.T(Loc.k_txt_0_specification_for) + " \"" + currentSelection + "\"");
                }

                SynMessageBox.Show(stringBuilder.ToString(), Translations.T(Loc.k_txt_1_error), SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                // Marking the preview event handled keeps the press from changing the selection in
                // the panel.
                e.Handled = true;
            }
        }

        private void MarkSelection(string groupName, bool isCurrentSelection, string content)
        {
            // The group is found by Tag, not by name. If no group box has that Tag, the call does
            // nothing.
            var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => Equals(x.Tag, groupName));
            if (groupBox != null)
            {
                var radioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).ToList();
                foreach (var radioButton in radioButtons)
                {
                    // Only the matching box is checked; the others keep whatever LoadPage
                    // loaded. A content with no matching Tag checks nothing.
                    if (Equals(radioButton.Tag, content))
                    {
                        radioButton.IsChecked = true;
                    }
                    // Every box in the group gets the IgnoreValue setting, not only the checked
                    // one.
                    radioButton.SetValue(IgnoreValueProperty, isCurrentSelection);
                }
                ValidationHelper.MakeEditableIfNecessary(groupBox);
            }
        }
    }
}
