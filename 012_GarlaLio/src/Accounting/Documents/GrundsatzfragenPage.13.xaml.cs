using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using Button = System.Windows.Controls.Button;

#nullable enable

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaktionslogik für GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        /// <summary>
        /// Fügt alle Kindelemente von <paramref name="sourceObject"/> vom Typ SynRadioCheckBox rekursiv zu <paramref name="targetList"/> hinzu
        /// </summary>
        public void GetAllChildren (DependencyObject? sourceObject, List<SynRadioCheckBox> targetList)
        {
            // A null source adds nothing, which also ends the recursion.
            if (sourceObject != null)
            {
                // Finds SynRadioCheckBox elements among the direct logical children; the recursion
                // below picks up deeper ones.
                targetList.AddRange(sourceObject.FindLogicalChildren<SynRadioCheckBox>());

                // Recursing into every logical child means a checkbox that is a direct child gets
                // added once here and can then be added again when that child's own subtree is
                // scanned, so the list may contain duplicates.
                foreach (DependencyObject child in sourceObject.FindLogicalChildren<DependencyObject>())
                {
                    GetAllChildren (child, targetList);
                }
            }
        }

        private void Rumpfgeschaeft_OnSelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GrundsatzfragenBlatt_Update();

            if (IsInited)
            {
                DocumentSignature.IdentifySigner (this);
                GroupBox5.UpdateLayout();
                GroupBox6.UpdateLayout();
                IsDirty = true;
            }
        }

        private void CbRumpfgeschaeft_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox? checkbox = sender as SynRadioCheckBox;

            // This branch runs only while the page is not loaded yet; once it is loaded, the
            // mouse-down always clears CheckBox1 instead.
            if (!IsLoaded)
            {
                if (checkbox != null)
                {
                    // Compares the checkbox Tag with the company's Rechtsform by reference,
                    // because both are typed as object here; when there is no company, the
                    // comparison is against null.
                    if (checkbox.Tag == GetFirma()?.Rechtsform)
                    {
                        // The casts throw if either checkbox is in the indeterminate (null) state.
                        if (!(bool)CheckBox1.IsChecked! && !(bool)CheckBox2.IsChecked!)
                        {
                            // The message box result is not read, so the checkbox is cleared
                            // whatever the user answers.
                            SynMessageBox.Show ("Wollen Sie die Voreinstellungen für", "Neugründung löschen?", WpApplication.Current, SynMessageBoxIcons.Question);

                            checkbox.IsChecked = false;
                            GrundsatzfragenBlatt_Update();
                            return;
                        }
                    }
                }
            }

            if (IsLoaded)
            {
                CheckBox1.IsChecked = false;
            }

            // CheckBox13 and CheckBox16 behave as a pair: ticking one clears the other.
            if (checkbox == CheckBox13)
            {
                CheckBox16.IsChecked = false;
                GroupBox6.UpdateLayout();
            }
            else if (checkbox == CheckBox15)
            {
                CheckBox14.IsChecked = false;
                GroupBox5.UpdateLayout();
                CheckBox12.IsChecked = false;
            }

            // Runs on every path except the early return, which has already refreshed the sheet.
            GrundsatzfragenBlatt_Update();
        }

        private void cbAttachment_ValueChanged (object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            ApplyRadioSelection (sender);
        }

        private void ApplyRadioSelection (object? sender)
        {
            // Before the page is loaded, value changes come from restoring saved state, so
            // partners are not cleared and stored pairs stay as loaded.
            if (IsLoaded)
            {
                SynRadioCheckBox? checkBox = sender as SynRadioCheckBox;

                if (checkBox != null)
                {
                    // Each pair is three numbers apart and clears the box two numbers up (96
                    // clears 98, 99 clears 101, and so on up to 153 clears 155). Adding a pair
                    // means adding another branch here.
                    if (checkBox == CheckBox96)
                    {
                        CheckBox98.IsChecked = false;
                    }
                    else if (checkBox == CheckBox99)
                    {
                        CheckBox101.IsChecked = false;
                    }
                    else if (checkBox == CheckBox102)
                    {
                        CheckBox104.IsChecked = false;
                    }
                    else if (checkBox == CheckBox105)
                    {
                        CheckBox107.IsChecked = false;
                    }
                    else if (checkBox == CheckBox108)
                    {
                        CheckBox110.IsChecked = false;
                    }
                    else if (checkBox == CheckBox111)
                    {
                        CheckBox113.IsChecked = false;
                    }
                    else if (checkBox == CheckBox114)
                    {
                        CheckBox116.IsChecked = false;
                    }
                    else if (checkBox == CheckBox117)
                    {
                        CheckBox119.IsChecked = false;
                    }
                    else if (checkBox == CheckBox120)
                    {
                        CheckBox122.IsChecked = false;
                    }
                    else if (checkBox == CheckBox123)
                    {
                        CheckBox125.IsChecked = false;
                    }
                    else if (checkBox == CheckBox126)
                    {
                        CheckBox128.IsChecked = false;
                    }
                    else if (checkBox == CheckBox129)
                    {
                        CheckBox131.IsChecked = false;
                    }
                    else if (checkBox == CheckBox132)
                    {
                        CheckBox134.IsChecked = false;
                    }
                    else if (checkBox == CheckBox135)
                    {
                        CheckBox137.IsChecked = false;
                    }
                    else if (checkBox == CheckBox138)
                    {
                        CheckBox140.IsChecked = false;
                    }
                    else if (checkBox == CheckBox141)
                    {
                        CheckBox143.IsChecked = false;
                    }
                    else if (checkBox == CheckBox144)
                    {
                        CheckBox146.IsChecked = false;
                    }
                    else if (checkBox == CheckBox147)
                    {
                        CheckBox149.IsChecked = false;
                    }
                    else if (checkBox == CheckBox150)
                    {
                        CheckBox152.IsChecked = false;
                    }
                    else if (checkBox == CheckBox153)
                    {
                        CheckBox155.IsChecked = false;
                    }
                }
            }
        }

        private void CbNeugruendung_OnMouseDown (object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox? checkbox = sender as SynRadioCheckBox;

            UpdateRadioSelection(checkbox);
        }

        private void cbNeueGrundsaetze_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            DocumentSignature.IdentifySigner (this);
            UpdateControlVisibility();
            // Marked handled so the value change does not bubble up to handlers on parent
            // elements.
            e.Handled = true;
        }

        private void cbBisherigeGrundsaetze_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            DocumentSignature.IdentifySigner (this);
            UpdateControlVisibility();
            // Marked handled so the value change does not bubble up to handlers on parent
            // elements.
            e.Handled = true;
        }

        /// <summary>
        /// Öffnet eine OpenFileDialogbox und speichert den Namen der ausgewählten Datei in das Setting, dessen Id im Tag des Buttons steht
        /// </summary>
        private void AddButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Button? button = sender as Button;
            string? id = StringConsts.STRING_EMPTY;

            if (button != null)
            {
                // A Tag that is not a string gives null, so a button without a string Tag does
                // nothing.
                id = button.Tag as string;
            }

            if (id.IsNotNullOrEmptyOrWhiteSpace())
            {
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();

                // Reports sind Word-Docs
                fileDialog.Filter = "Dokumente (.docx)|*.docx";

                var dialogResult = fileDialog.ShowDialog();

                if (dialogResult == true)
                {
                    WpSettingsManager wpSettings = WpSettingsManager.CreateDefaultSettings();

                    // The setting id is the Tag with the "cb" text taken out; for example, "cb12"
                    // becomes "12". Convert.ToInt32 below throws if anything left over is not a
                    // number.
                    string intId = id!.RemoveStringContent("cb");

                    // The update runs only when the call returns a WpSetting.
                    if (wpSettings.CreateSettingIfNotExists (intId, id) is WpSetting setting)
                    {
                        wpSettings.Update (this, setting.Id, Convert.ToInt32 (intId), fileDialog.FileName);
                    }

                    DocumentSignature.IdentifySigner (this);
                }

                // Set whenever the Tag holds an id, even if the dialog was cancelled.
                IsDirty = true;
            }
        }

        /// <summary>
        /// Öffnet den Report
        /// </summary>
        private void OpenButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Button? button = sender as Button;
            string? id = StringConsts.STRING_EMPTY;

            if (button != null)
            {
                id = button.Tag as string;
            }

            // The id can be null or empty here, because unlike the add button this handler does
            // not check it before asking for the document.
            WpDocument? document = WpSettingsManager.CreateDefaultSettings().GetDocument(id);

            if (document != null)
            {
                // Nothing happens when no document is stored for the id.
                EmailHelper.GetModuleForDocument (WpApplication.Current).LoadFile (document);
            }
        }
    }
}
