/*
 * Locks the input controls found in a logical tree. Text and rich text boxes become read-only,
 * radio check boxes and date pickers are disabled, and combo boxes become non-editable. Buttons
 * whose content matches one of three captions are disabled. The exception is the buttons in the
 * first attachment box whose tooltip matches one of two captions, which stay enabled.
 * UpdateThemeResources rewrites two opposite boolean keys in the application resources.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace Holders
{
    internal static class ControlStateHelper
    {
        public static void SetInputsEnabled(DependencyObject dependencyObject)
        {
            // A null root does nothing.
            if (dependencyObject != null)
            {
                foreach (SynRichTextBox rtf in UIHelper.FindLogicalChildren<SynRichTextBox>(dependencyObject))
                {
                    rtf.IsReadOnly = true;
                }
                foreach (TextBox txt in UIHelper.FindLogicalChildren<TextBox>(dependencyObject))
                {
                    txt.IsReadOnly = true;
                }
                foreach (SynRadioCheckBox rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(dependencyObject))
                {
                    rb.IsEnabled = false;
                }
                foreach (ComboBox cb in UIHelper.FindLogicalChildren<ComboBox>(dependencyObject))
                {
                    cb.IsEditable = false;
                    cb.IsReadOnly = true;
                }
                foreach (DatePicker dp in UIHelper.FindLogicalChildren<DatePicker>(dependencyObject))
                {
                    dp.IsEnabled = false;
                }

                // The query is deferred and only runs in the loop below. Comparing a string
                // literal with Equals means buttons whose content is not that exact string never
                // match.
                IEnumerable<Button> focusables = from e in UIHelper.FindLogicalChildren<Button>(dependencyObject) where
                                                     ("Новый".Equals(((Button)e).Content) ||
                                                     "Сохранить".Equals(((Button)e).Content) ||
                                                     "Закрыть".Equals(((Button)e).Content)) select e;

                // Only the first attachment box found is considered.
                var synAttachmentBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(dependencyObject).FirstOrDefault();
                if (synAttachmentBox != null)
                {
                    var synAttButton = from e in UIHelper.FindLogicalChildren<Button>(synAttachmentBox) where
                                              "Новый" == (string)((Button)e).ToolTip || "Открыть" == (string)((Button)e).ToolTip
                                          select e;
                                          
                    // Removing these buttons from the set keeps them enabled inside the attachment
                    // box.
                    focusables = focusables.Except(synAttButton);
                }

                foreach (Button button in focusables)
                {
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Each key is removed before it is added again because ResourceDictionary.Add throws on an
        /// existing key. Afterwards IsHistory equals isHistory and IsNotHistory holds its negation.
        /// </summary>
        public static void UpdateThemeResources(bool isHistory)
        {
            ResourceDictionary dico = Application.Current.Resources;

            if (dico.Contains("IsNotHistory"))
            {
                dico.Remove("IsNotHistory");
            }

            if (dico.Contains("IsHistory"))
            {
                dico.Remove("IsHistory");
            }

            dico.Add("IsNotHistory", !isHistory);
            dico.Add("IsHistory", isHistory);
        }
    }
}
