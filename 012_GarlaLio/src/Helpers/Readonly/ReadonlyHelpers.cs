/*
 * Puts WPF views into a read-only state. MakeChildrenReadonly walks the logical tree below a
 * container and locks each kind of input control in the way that type allows, while navigation,
 * printing and closing stay usable. UpdateReadonlyValuesInAppDictionary publishes the read-only
 * state as two opposite boolean application resources for bindings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.Documents;

namespace GarlaLio.Helpers.Readonly
{
    /// <summary>
    ///     Class ReadonlyHelpers.
    /// </summary>

    #region ReadonlyHelpers

    // **************************************************************************************************
    internal static class ReadonlyHelpers
    {
        // **************************************************************************************************
        public static void MakeChildrenReadonly(DependencyObject targetContainer)
        {
            // A null container is ignored instead of raising an exception.
            if (targetContainer == null)
            {
                return;
            }

            foreach (var richTextBox in UIHelper.FindLogicalChildren<SynRichTextBox>(targetContainer))
            {
                richTextBox.IsReadOnly = true;
            }

            foreach (var textBox in UIHelper.FindLogicalChildren<TextBox>(targetContainer))
            {
                textBox.IsReadOnly = true;
            }

            foreach (var synRadioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(targetContainer))
            {
                synRadioCheckBox.IsEnabled = false;
            }

            foreach (var comboBox in UIHelper.FindLogicalChildren<ComboBox>(targetContainer))
            {
                // Combo boxes are cut off from mouse and keyboard input instead of being disabled,
                // so they keep their normal, readable look.
                comboBox.IsHitTestVisible = false;
                comboBox.Focusable = false;
            }

            foreach (var datePicker in UIHelper.FindLogicalChildren<DatePicker>(targetContainer))
            {
                datePicker.IsEnabled = false;
            }

            // Buttons bound to the print, next-page and close commands stay enabled; every other
            // button found is disabled below.
            var buttons = UIHelper.FindLogicalChildren<Button>(targetContainer).Where(
                b =>
                    b.Command != WpPageCommands.PrintPage && b.Command != WpPageCommands.NextPage &&
                    b.Command != WpCommands.CloseWpDocument).ToList();
            // Only the first attachment box counts, and its open and print buttons stay enabled so
            // attachments can still be viewed.
            var attachmentBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(targetContainer).FirstOrDefault();

            if (attachmentBox != null)
            {
                var attachmentButtons = UIHelper.FindLogicalChildren<Button>(attachmentBox).Where(b => b.Name == "OpenFileButton" || b.Name == "PrintFileButton");
                buttons = buttons.Except(attachmentButtons).ToList();
            }

            foreach (var button in buttons)
            {
                button.IsEnabled = false;
            }
        }

        public static void UpdateReadonlyValuesInAppDictionary(bool isReadonly)
        {
            var appResources = Application.Current.Resources;
            if (appResources.Contains("S_IsMandantEditable"))
            {
                appResources.Remove("S_IsMandantEditable");
            }
            if (appResources.Contains("S_IsMandantReadonly"))
            {
                appResources.Remove("S_IsMandantReadonly");
            }

            // Existing keys are removed first because ResourceDictionary.Add throws for a key that
            // is already present; the two values are always opposites.
            appResources.Add("S_IsMandantEditable", !isReadonly);
            appResources.Add("S_IsMandantReadonly", isReadonly);
        }
    } // ReadonlyHelpers

    #endregion ReadonlyHelpers
}
