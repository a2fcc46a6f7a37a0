/*
 * This partial page code decides whether the page may open and prepares its controls.
 * CanPageBeOpened lets assistant documents through to the base check. For other documents it shows
 * a message box and refuses when the client lacks the quality-assurance app, or when the current
 * annual statement has no Groessenklassen document whose formal field holds a ValueId.
 * InitErstpruefungControls presets and locks the Erstpruefung choice, and LoadDetailTexts fills
 * several rich text boxes through AppendTextRun. SaveTypeSelectorSettings matches each
 * TypeSelector on the page to a setting.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using LinqToDB;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using Unity;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage
    {
        public override bool CanPageBeOpened()
        {
            if (!WpSingleton.Instance.IsAssistentDocument(this))
            {
                if (!WpSingleton.Instance.IsDSQualityAssuranceAppAssignedToClient())
                {
                    SynMessageBox.Show(ExceptionMessages.AssistantNoteFound, ExceptionMessages.AssistantNoteFoundTitle, MessageBoxButton.YesNo, SynMessageBoxIcons.Question);

                    return false;
                }

                // A separate connection is opened from the shared connection string and disposed
                // once the lookup ends.
                using (WpSoftDatabase _db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // If no matching document exists, dokument stays null and the refusal below
                    // applies.
                    var wpDocument = _db.WpDocuments.FirstOrDefault(document => document.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && document.WpDefaultDocumentId == WpDefaultDocumentGuid.Groessenklassen);
                    WpFormalfeld dokument = null;

                    if (wpDocument is not null)
                    {
                        dokument = _db.WpFormalfelders.FirstOrDefault(field => field.WpDocumentId == wpDocument.Id);
                    }

                    // A formal field without a ValueId counts the same as a missing one. The
                    // button chosen in the message box is not read, and the page stays closed
                    // either way.
                    if (dokument is null || dokument.ValueId is null)
                    {
                        SynMessageBox.Show(ExceptionMessages.DocumentCheckigungspflichtNotFound, ExceptionMessages.DocumentCheckigungspflichtNotFoundTitle, MessageBoxButton.YesNo, SynMessageBoxIcons.Question);

                        return false;
                    }
                }

            }

            return base.CanPageBeOpened();
        }

        private void InitErstpruefungControls()
        {
            if (WpSingleton.Instance.IsRufbereitschaftUnlocked())
            {
                if (WpSingleton.Instance.IsWpAppAssignedToClient(WpAppClientAccess.WpCHECK))
                {
                    // GetValueOrDefault turns a null answer into false, so an unanswered lookup
                    // checks CheckBox10.
                    bool? jaNein = WpSingleton.Instance.IsJaNeinDocument(this, ExceptionMessages.AssistantNoteAdvanceWithSadPalmFaceSelection, KpIntelliDb.DokumentTypeJaNein);

                    if (jaNein.GetValueOrDefault())
                    {
                        CheckBox9.IsChecked = true;
                    }
                    else
                    {
                        CheckBox10.IsChecked = true;
                    }

                    // Disabling the group blocks edits, so the border handler is how the user gets
                    // feedback when clicking the locked area.
                    ErstpruefungGroup.IsEnabled = false;
                    ErstpruefungBorder.MouseDown += BorderOnMouseDownErstpruefung;
                }
            }
        }

        private static void BorderOnMouseDownErstpruefung(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the mouse-down from routing further before the
            // warning is shown.
            e.Handled = true;
            SynMessageBox.Show(ExceptionMessages.Condition, ExceptionMessages.TitleWarning, MessageBoxButton.YesNo,
                SynMessageBoxIcons.Warning);
        }

        private void SaveTypeSelectorSettings(WpSettingsManager settingsManager)
        {
            foreach (var typeSelector in UIHelper.FindLogicalChildren<TypeSelector>(this))
            {
                // Each selector is copied into a local before the lambda captures it.
                TypeSelector c = typeSelector;
                var wpSetting = settingsManager.Settings.FirstOrDefault(setting => setting.DomainId == c.RelatedId);

                if (wpSetting is not null)
                {
                    // Convert.ToInt32 throws if the stored value is not numeric.
                    int settingType = Convert.ToInt32(wpSetting.Value);
                    settingsManager.Update(wpSetting);

                    // Only a value equal to TrueFalse.True changes the text. Convert.ToBoolean of
                    // a nonzero int is true, so the appended name is "True" after DateDefault.
                    if (settingType == (int)SynchronizedData.TrueFalse.True)
                    {
                        var name = Convert.ToString(Convert.ToBoolean(settingType));
                        c.Text = string.Concat(c.Text, KpIntelliDb.DateDefault, name);
                    }
                }
            }
        }

        private void LoadDetailTexts()
        {
            if (WpSingleton.Instance.IsWpCheckUnlocked())
            {
                AppendTextRun(ErstpruefungTextBox, ExceptionMessages._190271());

                AppendTextRun(RichText6, ExceptionMessages._192773());


                // CheckBox161 is always cleared when WpCheck is unlocked, whatever it held before.
                CheckBox161.IsChecked = false;


                AppendTextRun(RichText5, ExceptionMessages._196920());

                AppendTextRun(DetailTextBoxTwo, ExceptionMessages._197564());

                AppendTextRun(DetailTextBoxFour, ExceptionMessages._200608());

                // DetailTextBoxThree and DetailTextBoxFive receive the same message.
                AppendTextRun(DetailTextBoxThree, ExceptionMessages._207358());

                AppendTextRun(DetailTextBoxFive, ExceptionMessages._207358());

                AppendTextRun(DetailTextBoxSix, ExceptionMessages._214661());
            }
        }

        /// <summary>
        /// This replaces the box's entire content with a single paragraph. A null box, or a null or
        /// empty message, leaves the existing content untouched.
        /// </summary>
        private void AppendTextRun(RichTextBox richTextBox, string initWarningMessage)
        {
            if (richTextBox is not null)
            {
                if (!string.IsNullOrEmpty(initWarningMessage))
                {
                    var runwarning = new Run(initWarningMessage);

                    var paragraph = new Paragraph(runwarning);

                    // Clearing the blocks first means repeated calls replace the text rather than
                    // adding to it.
                    richTextBox.Document.Blocks.Clear();

                    richTextBox.Document.Blocks.Add(paragraph);
                }
            }
        }
    }
}
