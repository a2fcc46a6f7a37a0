/*
 * Makes pairs of checkboxes on the page behave like a radio choice by clearing a partner box when
 * certain boxes change, and provides a recursive search for SynRadioCheckBox controls in the
 * logical tree. The value-changed handler forwards its sender to ApplyRadioSelection, which maps
 * it to its partner. The mouse-down handler casts its sender and passes it on to
 * UpdateRadioSelection.
 */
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
            // A null source ends the recursion without adding anything, so callers may pass a null
            // root safely and the list stays unchanged.
            if (sourceObject != null)
            {
                // Matches are appended to the caller's list, so the same list must be passed
                // through every recursive call to collect results in one place.
                targetList.AddRange(sourceObject.FindLogicalChildren<SynRadioCheckBox>());

                // Descends into each logical child, not just checkboxes, so boxes nested inside
                // panels or other containers are reached too.
                foreach (DependencyObject child in sourceObject.FindLogicalChildren<DependencyObject>())
                {
                    GetAllChildren (child, targetList);
                }
            }
        }

        private void ApplyRadioSelection (object? sender)
        {
            // Value changes raised while the page is still being built from XAML are ignored, so
            // initial bound or default values are never cleared.
            if (IsLoaded)
            {
                // Senders that are not SynRadioCheckBox, or are not in the chain below, fall
                // through and change nothing.
                SynRadioCheckBox? checkBox = sender as SynRadioCheckBox;

                if (checkBox != null)
                {
                    // Each listed box clears the box two numbers higher, e.g. a change on
                    // CheckBox96 sets CheckBox98 to unchecked. The new value of the sender is not
                    // read, so unchecking the sender clears the partner as well. Only this
                    // direction is handled here: the partner boxes are not matched as senders.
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

        /// <summary>
        /// Routes every value change of the attached boxes into the partner-clearing logic.
        /// </summary>
        private void cbAttachment_ValueChanged (object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            ApplyRadioSelection (sender);
        }

        private void CbNeugruendung_OnMouseDown (object sender, MouseButtonEventArgs e)
        {
            // The cast yields null when the sender is not a SynRadioCheckBox, and that null is
            // passed on unchanged.
            SynRadioCheckBox? checkbox = sender as SynRadioCheckBox;

            UpdateRadioSelection(checkbox);
        }
    }
}
