/*
 * Code-behind for a WPF page that shows size-class rates and decides whether its document can be
 * finished. A checkbox change goes to GroessenKlasseRCB_ValueChanged, which unchecks the other
 * boxes in the same group, refreshes the rate labels and then updates section visibility.
 * CheckCanBeFinished clears the signature control's open tasks, reads which Border and group-box
 * elements are visible, and adds an open task when required entries are missing. The final answer
 * comes from the open-task check. Both the finish rules and the label layout change when
 * AktuellerMitarbeiterSingleton.Instance.IsInitial is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for _GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        public override bool CheckCanBeFinished()
        {
            // Clearing first means each call starts with no open tasks, so a task added by an
            // earlier call cannot block this one.
            Holders.OpenTaskClearer.ClearOpenTasks(DocumentSignatureControl);

            bool kannNichtFertiggestellt = false;

            // The limit is strict: at exactly 1200 the box is collapsed, and at 1201 it is shown.
            if (repeatCount > 1200)
            {
                ThirteenthGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                ThirteenthGroupBox.Visibility = Visibility.Collapsed;
            }

            // The first matching branch decides. The visibility of the Borders stands for the
            // state of the form. In the initial case the page is incomplete when BorderSeven is
            // not visible or BorderSix is visible.
            if (AktuellerMitarbeiterSingleton.Instance.IsInitial) // #32213
            {
                kannNichtFertiggestellt = !BorderSeven.IsVisible || BorderSix.IsVisible;
            }
            else if (BorderTwo.IsVisible == false || BorderFour.IsVisible == false)
            {
                // If BorderTwo or BorderFour is hidden, nothing is flagged, whatever the other
                // borders show.
                kannNichtFertiggestellt = false;
            }
            else if (BorderOne.IsVisible == false)
            {
                kannNichtFertiggestellt = true;
            }
            else if (BorderThree.IsVisible == false)
            {
                // Here BorderOne is visible and BorderThree is hidden, so the result follows
                // FourteenthGroupBox. ApplyDummyVisibility collapses that box, which turns this
                // result into false.
                kannNichtFertiggestellt = FourteenthGroupBox.IsVisible;
            }
            else if (BorderFive.IsVisible == false)
            {
                kannNichtFertiggestellt = true;
            }
            else if (BorderEight.IsVisible == false)
            {
                // If every border checked here is visible, no branch matches and the flag stays
                // false.
                kannNichtFertiggestellt = FourteenthGroupBox.IsVisible;
            }

            // The message is set only for a failure found here. The final check below refuses
            // while the signature holds an open task, so this task is what blocks finishing.
            if (kannNichtFertiggestellt)
            {
                DocumentSignatureControl.AddOpenTask(Res.MsgFehlendeAngaben);
            }


			return Holders.OpenTasksCheck.HasNoOpenTasks(this, DocumentSignatureControl, kannNichtFertiggestellt);
        }

        #region group box ergebnis click
        private void GroessenKlasseRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            // A sender of another type becomes null, so no boxes are unchecked, but the labels and
            // visibility still refresh.
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                if (rcb.IsChecked)
                {
                    // Only checking a box clears its siblings. Unchecking leaves the group alone,
                    // so a group can end up with no box checked.
                    UncheckSiblingGroup(rcb);
                }
            }

            RefreshResultLabels();
            UpdateSectionVisibility();
        }

        private void UncheckSiblingGroup(SynRadioCheckBox o)
        {
            // The Tag string picks the group, and a box with any other tag clears nothing. Every
            // box sent here needs a non-null Tag, because Equals is called on it.
            if (o.Tag.Equals("GroBoxPanelT"))
            {
                // The reference comparison keeps the sender itself checked.
                foreach (var obj in HeightCheckBoxes.Where(c => c != o))
                {
                    obj.IsChecked = false;
                }
            }

            if (o.Tag.Equals("GroBoxPanelR"))
            {
                foreach (var obj in WidthCheckBoxes.Where(c => c != o))
                {
                    obj.IsChecked = false;
                }
            }
        }

        private void GroupBoxErgebnisKleinGrosseJapJa_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Only a change to true sets SecondOptionRadioBox. Turning the value off leaves
            // SecondOptionRadioBox unchanged.
            if (e.NewValue)
            {
                SecondOptionRadioBox.IsChecked = true;
            }
        }

        private void RefreshResultLabels()
        {
            // Each getter is asked for the same four size classes with the same flag. N2 gives two
            // decimals with the current culture's separators; for example, 1234.5 shows as
            // 1,234.50 under an English culture.
            FillTextBlock(DetailLabelOne, "{0:N2} €", GetRate(GroessenKlasse.Untergrenze, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(DetailLabelTwo, "{0:N2} €", GetRate(GroessenKlasse.Kleinst, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(DetailLabelThree, "{0:N2} €", GetRate(GroessenKlasse.Klein, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(FourthNoteLabel, "{0:N2} €", GetRate(GroessenKlasse.Mittelgross, DevSettingsHelper.IsGroessenKlasseBeiK(this)));

            FillTextBlock(ThirdLabelTwo, "{0:N2} €", GetSecondaryRate(GroessenKlasse.Untergrenze, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(ThirdLabelThree, "{0:N2} €", GetSecondaryRate(GroessenKlasse.Kleinst, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(ThirdLabelFour, "{0:N2} €", GetSecondaryRate(GroessenKlasse.Klein, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(FourthTitleLabel, "{0:N2} €", GetSecondaryRate(GroessenKlasse.Mittelgross, DevSettingsHelper.IsGroessenKlasseBeiK(this)));

            // The % sign is literal text, not the P format, so the value is not multiplied by 100:
            // 12.5 shows as 12.50 %.
            FillTextBlock(FourthLabelTwo, "{0:N2} %", GetTertiaryRate(GroessenKlasse.Untergrenze, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(FourthLabelThree, "{0:N2} %", GetTertiaryRate(GroessenKlasse.Kleinst, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(FourthLabelFour, "{0:N2} %", GetTertiaryRate(GroessenKlasse.Klein, DevSettingsHelper.IsGroessenKlasseBeiK(this)));
            FillTextBlock(FourthSubtitleLabel, "{0:N2} %", GetTertiaryRate(GroessenKlasse.Mittelgross, DevSettingsHelper.IsGroessenKlasseBeiK(this)));


            OptionsStackPanel.Visibility = Holders.VisibleOrCollapsed.ToVisibility(DevSettingsHelper.HasGroessenKlasseOptionen(this));

            // The initial branch returns early, so the SizePanel lines below run only for other
            // users. In each pair of labels, exactly one is shown, chosen by IsGroessenKlasseBeiK.
            if (AktuellerMitarbeiterSingleton.Instance.IsInitial) // #32213
            {
                SizePanel.Visibility = Visibility.Collapsed;
                SizeLabel.Visibility = Visibility.Collapsed;
                SizeUnitLabel.Visibility = Visibility.Collapsed;
                FourthPanel.Visibility = Visibility.Visible;

                FourthUnitLabel.Visibility = Holders.VisibleOrCollapsed.ToVisibility(DevSettingsHelper.IsGroessenKlasseBeiK(this));
                FourthValueLabel.Visibility = Holders.VisibleOrCollapsed.ToVisibility(!DevSettingsHelper.IsGroessenKlasseBeiK(this));
                return;
            }

            SizePanel.Visibility = Visibility.Visible;
            SizeLabel.Visibility = Holders.VisibleOrCollapsed.ToVisibility(DevSettingsHelper.IsGroessenKlasseBeiK(this));
            SizeUnitLabel.Visibility = Holders.VisibleOrCollapsed.ToVisibility(!DevSettingsHelper.IsGroessenKlasseBeiK(this));
        }

        private void GroessenKlasseTB_PreviewMouseDoubleClick(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // A double-click writes the text box's value to the database through XmlSupportTB.
                XmlSupportTB.WriteValuesToDataBase(tb);
            }
        }

        #endregion

        private void ApplyDummyVisibility()
        {
            // Collapsing FourteenthGroupBox changes CheckCanBeFinished, because two of its
            // branches read this box's IsVisible.
            DummyResult.Visibility = Visibility.Collapsed;
            FourteenthGroupBox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Finde alle SynRadioCheckBoxen im logischen Baum
        /// </summary>
        /// <param name="o"></param>
        private void HookRadioCheckBoxes(UIElement o)
        {
            // Takes the SynRadioCheckBox descendants that UIHelper.FindLogicalChildren returns for
            // o and unchecks each one. No handlers are attached here.
            List<SynRadioCheckBox> childs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(o).ToList();
            childs.ForEach(c => c.IsChecked = false);

        }

    }
}
