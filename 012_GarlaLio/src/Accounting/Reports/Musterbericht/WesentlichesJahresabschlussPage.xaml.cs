/*
 * Drives a report page whose controls react to radio check boxes: two section radios unlock their
 * text fields and mirror their state onto partner radios, while two hidden-item radios show or
 * collapse a region. The constructor records three group boxes as the moveable set, and choosing
 * yes on the hidden toggle unchecks their yes-labelled radios and refreshes each box. InitPage
 * should run after construction so the hidden region matches the radios' starting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GalaSoft.MvvmLight.Command;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for WesentlichesJahresabschlussPage.xaml
    /// </summary>
    public partial class WesentlichesJahresabschlussPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Filled once in the constructor and read only by SetUseHidden.
        /// </summary>
        readonly List<MinoTia.SynGroupBox> moveableGroupBoxes;

        public WesentlichesJahresabschlussPage() : base("Wesentliches", 6)
        {
            InitializeComponent();
            DataContext = this;

            moveableGroupBoxes = new List<MinoTia.SynGroupBox>() { SectionTenGroup, SectionElevenGroup, SectionTwelveGroup };
        }

        public override void InitPage()
        {
            base.InitPage();
            // Runs after base initialisation so the region reflects whichever hidden radio starts
            // checked.
            ChangeHidden();
        }

        public override void LoadPage()
        {
            base.LoadPage();

            BenutzerdefinierteTitelTextbox(new RelayCommand(EditTitle), Title);
        }

        private void SynRadioCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var thisControl = sender as MinoTia.SynRadioCheckBox;
            if (thisControl != null)
            {
                if (thisControl == SectionTwoRadio)
                {
                    // SectionOneText is editable only while SectionTwoRadio is checked, and
                    // AssetsValueRadio takes the same state before AssetsGroup refreshes.
                    SectionOneText.IsReadOnly = (thisControl.IsChecked ? 1 : 0) != 1;

                    AssetsValueRadio.IsChecked = thisControl.IsChecked;

                    // Set MoveableGroupbox
                    AssetsGroup.Update();
                }

                if (thisControl == AssetsShowRadio)
                {
                    SectionTwoText.IsReadOnly = (thisControl.IsChecked ? 1 : 0) != 1;

                    SectionTwoAltRadio.IsChecked = thisControl.IsChecked;

                    // Set MoveableGroupbox
                    SectionTwoGroup.Update();
                }

                // Runs for every sender, so whenever both section radios are unchecked both texts
                // end up locked, whichever control fired.
                if (!SectionTwoRadio.IsChecked)
                {
                    if (!AssetsShowRadio.IsChecked)
                    {
                        SectionTwoText.IsReadOnly = true;
                        SectionOneText.IsReadOnly = true;
                    }
                }
            }
        }

        private void ChangeHidden()
        {
            // Either radio being checked is enough to show the region; with both unchecked it
            // collapses and takes no layout space.
            if (ShowHiddenRadio.IsChecked || ShowHiddenAltRadio.IsChecked)
            {
                HiddenRegion.Visibility = Visibility.Visible;
            }
            else
            {
                HiddenRegion.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows or hides the hidden items and applies the selection to the group boxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbHidden_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Visibility is updated before the group boxes are reset.
            ChangeHidden();
            SetUseHidden(sender);
        }

        /// <summary>
        /// Sets the use hidden parameter of the group boxes
        /// </summary>
        /// <param name="sender">Sender control.</param>
        private void SetUseHidden(object sender)
        {
            var thisControl = sender as MinoTia.SynRadioCheckBox;
            if (thisControl != null)
            {
                // The sender is matched to _yesValue by Name, but the children below are matched
                // by Label, both ignoring case.
                if (string.Equals(thisControl.Name, _yesValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var box in moveableGroupBoxes)
                    {
                        // ToList gathers every match before any is unchecked; for example, two
                        // checked yes radios in SectionTenGroup are both cleared, then that box is
                        // updated.
                        var boxes = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(box)
                                            .Where(p => p.IsChecked && string.Equals(p.Label, _yesValue, StringComparison.InvariantCultureIgnoreCase))
                                            .ToList();

                        boxes.ForEach(p => p.IsChecked = false);
                        box.Update();
                    }
                }
            }
        }

    }
}
