/*
 * Supplies the page's checkbox helpers: two methods hook page handlers onto a SynRadioCheckBox's
 * events, and small classes each hold one value (a name, a key or a group name) and expose a
 * method that tests a checkbox against it. CheckBoxFilter wraps each checkbox in a CheckBoxHolder
 * so that the holder's name test can be passed to Any over InvolvedGroupNames. Where a filter's
 * main condition does not hold, it returns a stored integer read as a boolean.
 */
using MinoTia;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Holders;

using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaktionslogik für GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        /// <summary>
        /// Each call adds another subscription, so attaching the same checkbox twice runs
        /// CheckBox_ValueChanged twice per change.
        /// </summary>
        private void AttachCheckBoxValueChanged(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += CheckBox_ValueChanged;
        }

        private void AttachPreviewMouseDown(SynRadioCheckBox checkBox)
        {
            checkBox.PreviewMouseDown += MicroBilGAnhang_PreviewMouseDown;
        }

        private sealed class VisibleByNameFilter
        {
            public string ExpectedName;

            /// <summary>
            /// Only a checked checkbox whose name equals ExpectedName has its Visibility compared
            /// with the stored value; every other checkbox gets the stored flag.
            /// </summary>
            internal bool IsVisibleNamedCheckBox(SynRadioCheckBox checkBox)
            {
                if (checkBox.Name == ExpectedName && checkBox.IsChecked)
                    return checkBox.Visibility.Equals((Visibility)EmbeddedData.ReadInt32(129200));

                return EmbeddedData.ReadInt32(129204) != 0;
            }
        }

        private sealed class ResourceKeyFilter
        {
            public string ResourceKey;

            internal bool IsCheckBoxMatchingKey(SynRadioCheckBox checkBox)
            {
                // The expected name is a stored prefix followed by ResourceKey; a null ResourceKey
                // concatenates as empty, leaving just the prefix.
                if (string.Concat(StringPool.ReadPackedString(546501), ResourceKey) == checkBox.Name)
                    return checkBox.IsChecked;

                return EmbeddedData.ReadInt32(129216) != 0;
            }
        }

        private sealed class CheckBoxFilter
        {
            public string TargetName;

            internal bool HasUncheckedGroupMember(SynRadioCheckBox checkBox)
            {
                CheckBoxHolder holder = new CheckBoxHolder();
                holder.CheckBox = checkBox;

                // Only an unchecked checkbox whose name appears in InvolvedGroupNames is judged by
                // its GroupName.
                if (InvolvedGroupNames.Any(holder.IsNamedCheckBox) && !holder.CheckBox.IsChecked)
                    return holder.CheckBox.GroupName == TargetName;

                return EmbeddedData.ReadInt32(129220) != 0;
            }
        }

        private sealed class CheckBoxHolder
        {
            public SynRadioCheckBox CheckBox;

            internal bool IsNamedCheckBox(string name)
            {
                return CheckBox.Name == name;
            }
        }

        private sealed class DocumentSelection
        {
            public Guid? Identifier;
        }

    }
}
