/*
 * Drives a document page of linked check boxes whose answers decide which follow-up panels and
 * group boxes are shown, and which reports whether the page may be finished. InitPage sets each
 * panel's visibility from its check box and subscribes every SynRadioCheckBox on the page, so any
 * change reruns CheckChildRequired. CheckChildRequired collapses the group boxes, then reopens
 * them from the current panel visibility. CheckCanBeFinished reads that group box visibility, so
 * it depends on CheckChildRequired having run after the last change.
 */
using Cyterix.Wpf;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
	/// <summary>
	/// Interaction logic for InventurbeobachtungPage.xaml
	/// </summary>
	public partial class InventurbeobachtungPage : WpBasicPage
	{
		public InventurbeobachtungPage()
		{
			InitializeComponent();

			// The box is enabled only when the setting's boolean result is exactly true; any other
			// result, including null, leaves it disabled.
			notConductedSecondCheckBox.IsEnabled = WpSettingsManager.Instance.GetSetting("DocInventur_EnableDurchgaengeRB", null).GetBoolValue() == true;
		}

		// The program's pages have no edit bracket around their setup: these steps do nothing.
		private void StartEdit()
		{
		}

		private void EndEdit()
		{
		}

		// A list nothing in the program fills: it keeps its default.
		private List<string> EigeneDokVarsTableDict;

		public override void InitPage()
		{
			StartEdit();

			// Only logical children are searched, so boxes inside the page's logical tree get the
			// handler and drive the recompute.
			List<SynRadioCheckBox> childs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();

			foreach(SynRadioCheckBox child in childs)
			{
				// Panel visibility comes from the current check states, so answers already set
				// before the page opens are reflected at once.
				SetChildVisibility();

				child.ValueChanged += InventurbeobachtungRCB_ValueChanged;
			}

			EndEdit();
		}

		public override void RefreshResult()
		{
            // The box is made writable and emptied, so each refresh rebuilds its content rather
            // than appending to the previous result.
            resultRichTextBox.IsReadOnly = false;
            resultRichTextBox.Document.Blocks.Clear();

            // A null or empty list adds nothing and leaves the box's visibility as it was.
            if (EigeneDokVarsTableDict != null)
            {
                if (EigeneDokVarsTableDict.Count > 0)
                {
                    foreach (string key in EigeneDokVarsTableDict)
                    {
                        resultRichTextBox.Document.Blocks.Add(new Paragraph(new Run(key)));
                    }

                    resultRichTextBox.Visibility = Visibility.Visible;
                }
            }

            // In debug mode, a non-blank development setting is trimmed and shown, but only to
            // non-admin users.
            if (Common.DEBUG_MODE == true)
            {
                string text;
                WpSetting setting = WpSettingsManager.Instance.GetSetting("ModeDevelopment", null);

                if (!string.IsNullOrWhiteSpace(setting.Value))
                {
                    text = setting.Value.Trim();

                    if (!Properties.Settings.IsAdmin)
                    {
                        resultRichTextBox.Document.Blocks.Add(new Paragraph(new Run("" + text + "")));
                        resultRichTextBox.Visibility = Visibility.Visible;
                    }
                }
            }

            // Visibility is recomputed after the text is rebuilt, so the group boxes and the
            // signature control match the current answers.
            CheckChildRequired();

            EndEdit();
        }

		private void InventurbeobachtungRCB_ValueChanged(object sender, RoutedEventArgs e)
		{
			CheckChildRequired();
		}

        private void cbInventurteilnahmeHatStattgefunden_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbInventurteilnahmeHatNichtStattgefunden_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbOhneBeanstandung_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbMitBeanstandung_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbInventurTeilnahmeNichtNoetig_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbInventurTeilnahmeErforderlich_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbNichtDurchgefuert_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void cbDurchgefuert_ValueChanged(object sender, RoutedEventArgs e)
        {

        }

        private void ResetChilds()
        {
            // Collapses every group box and the summary, so CheckChildRequired starts from a known
            // state.
            notConductedGroupBox.Visibility = Visibility.Collapsed;
            conductedGroupBox.Visibility = Visibility.Collapsed;
            objectionGroupBox.Visibility = Visibility.Collapsed;
            resultSummary.Visibility = Visibility.Collapsed;
        }

        private void SetChildVisibility()
        {
            // Each panel follows exactly one check box: visible when it is checked, collapsed
            // otherwise.
            participationYesPanel.Visibility = participationYesCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            objectionPanel.Visibility = participationNoCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            observationFirstPanel.Visibility = observationFirstCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            observationSecondPanel.Visibility = observationSecondCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            notConductedPanel.Visibility = notConductedSecondCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            conductedPanel.Visibility = conductedSecondCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            objectionSecondPanel.Visibility = objectionSecondCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CheckChildRequired()
        {
            // Resetting first means that when nothing is checked, every group box and the summary
            // stay collapsed instead of keeping an earlier state.
            ResetChilds();
            SetChildVisibility();

            if (Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                // Example: with participation yes and first observation both checked, the
                // not-conducted group shows and the conducted group stays hidden; unchecking the
                // first observation swaps the two.
                notConductedGroupBox.Visibility = participationYesPanel.Visibility == Visibility.Visible &&
                    observationFirstPanel.Visibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;

                conductedGroupBox.Visibility = participationYesPanel.Visibility == Visibility.Visible &&
                    observationFirstPanel.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;

                objectionGroupBox.Visibility = objectionPanel.Visibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;

                resultSummary.Visibility = Visibility.Visible;
            }

            // The signature control is given the page's current entity on every recompute.
            documentSignature.DocumentEntity = DocumentEntity;
		}

		public override bool CheckCanBeFinished()
		{
            // Clearing first keeps repeated calls from piling up duplicate open tasks.
            documentSignature.ClearOpenTasks();

            if (EigeneDokVarsTableDict == null)
			{
				documentSignature.AddOpenTask(Res.MsgProtokollNichtFertig);
			}

			// A group counts only while it is visible and has neither of its two boxes checked;
			// collapsed groups never add the missing-data task.
			if ((notConductedGroupBox.Visibility == Visibility.Visible &&
				notConductedSecondCheckBox.IsChecked == false &&
				notConductedFirstCheckBox.IsChecked == false) ||
				(conductedGroupBox.Visibility == Visibility.Visible &&
				conductedSecondCheckBox.IsChecked == false &&
				conductedFirstCheckBox.IsChecked == false) ||
				(objectionGroupBox.Visibility == Visibility.Visible &&
				objectionSecondCheckBox.IsChecked == false &&
				objectionFirstCheckBox.IsChecked == false))
			{
				documentSignature.AddOpenTask(Res.MsgFehlendeAngaben);
			}

            // The page can be finished only when neither check above added an open task.
            return !documentSignature.HasOpenTasks;
		}
	}
}
