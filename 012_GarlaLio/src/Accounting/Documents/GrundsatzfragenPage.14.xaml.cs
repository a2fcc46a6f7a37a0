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
        /// Each call adds another handler; attaching the same box twice runs CheckBox_ValueChanged
        /// twice per change.
        /// </summary>
        private void AttachCheckBoxValueChanged(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += CheckBox_ValueChanged;
        }

        /// <summary>
        /// PreviewMouseDown fires during tunnelling, before the check box handles the click itself.
        /// </summary>
        private void AttachPreviewMouseDown(SynRadioCheckBox checkBox)
        {
            checkBox.PreviewMouseDown += MicroBilGAnhang_PreviewMouseDown;
        }

        [Serializable]
        internal sealed class CharText
        {
            public static Func<SynRadioCheckBox, bool> IsCheckBoxEnabledFilter;
            public static Func<FontFamily, string> FontFamilyNameSelector;
            public static Func<SynGroupBox, bool> GroupBoxEnabledFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxVisibleFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxReadOnlyFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxFocusableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxHittableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxEditableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxSelectedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxCheckedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxActiveFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxPresentFilter;
            public static Func<TypeSelector, bool> TypeSelectorFilter;
            public static Func<SynGroupBox, bool> GroupBoxActiveFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxCheckedStateFilter;
            public static Func<GarlaLio.Models.Entities.Jahresabschluss, bool> JahresabschlussFilter;
            public static Func<SynGroupBox, bool> GroupBoxVisibleFilter;
            public static Func<SynGroupBox, bool> GroupBoxSelectedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxNamedFilter;
            public static Func<TextBox, bool> TextBoxFilter;
            public static Func<ComboBox, bool> ComboBoxFilter;
            public static Func<PrintMarginEditor, bool> PrintMarginEditorFilter;
            public static Func<TextStyleEditor, bool> TextStyleEditorFilter;

            /// <summary>
            /// One shared instance whose methods back the static filter delegates declared above.
            /// </summary>
            public static readonly CharText Instance = new CharText();

            internal bool MatchesCheckBoxName(SynRadioCheckBox checkBox)
            {
                return checkBox.Name == StringPool.ReadPackedString(546455);
            }

            internal string FontFamilyName(FontFamily font)
            {
                return font.Source;
            }

            internal bool GroupBoxNameMatches(SynGroupBox groupBox)
            {
                // A blank name skips the comparison, which keeps Equals from being called on a
                // null Name.
                if (!string.IsNullOrWhiteSpace(groupBox.Name))
                    return groupBox.Name.Equals(StringPool.ReadPackedString(546466), (StringComparison)EmbeddedData.ReadInt32(129152));

                return EmbeddedData.ReadInt32(129156) != 0;
            }

            internal bool IsCheckBoxVisible(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool CheckBoxTagEquals(SynRadioCheckBox checkBox)
            {
                return checkBox.CustomValue == StringPool.ReadPackedString(93881);
            }

            internal bool IsCheckBoxEnabled(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxChecked(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsVisibleCheckBoxUnchecked(SynRadioCheckBox checkBox)
            {
                // Only a box that is both checked and in the configured visibility has its
                // CustomValue inspected; every other box gets the fixed result.
                if (checkBox.IsChecked && checkBox.Visibility.Equals((Visibility)EmbeddedData.ReadInt32(129160)))
                    return string.IsNullOrWhiteSpace(checkBox.CustomValue) == (EmbeddedData.ReadInt32(129164) != 0);

                return EmbeddedData.ReadInt32(129168) != 0;
            }

            internal bool IsCheckBoxReadOnly(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxFocusable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxHittable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsTypeSelectorMode(TypeSelector selector)
            {
                return selector.Visibility == (Visibility)EmbeddedData.ReadInt32(129172);
            }

            internal bool IsGroupBoxVisibleOfType(SynGroupBox groupBox)
            {
                // Contains matches any name holding the pooled text, not just an exact name, so
                // several group boxes can pass this test.
                if (!string.IsNullOrWhiteSpace(groupBox.Name) && groupBox.Name.Contains(StringPool.ReadPackedString(546466)))
                    return groupBox.Visibility == (Visibility)EmbeddedData.ReadInt32(129176);

                return EmbeddedData.ReadInt32(129180) != 0;
            }

            internal bool IsCheckBoxEditable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsJahresabschlussInPeriod(GarlaLio.Models.Entities.Jahresabschluss jahresabschluss)
            {
                // Both sides go through GetRequiredGuid, so the entity is matched to the current
                // context's entry by identifier, not by reference.
                if (SingletonHolder0242.GetRequiredGuid(jahresabschluss) == SingletonHolder0242.GetRequiredGuid(Holder0103.GetCurrentContext().Jahresabschluss)
                    && jahresabschluss.IsAbgeschlossen)
                {
                    DateTime? stichtag = jahresabschluss.Stichtag;
                    DateTime? aktuellerStichtag = Holder0103.GetCurrentContext().Jahresabschluss.Stichtag;

                    // The single & evaluates both HasValue checks; if either date is missing, the
                    // stored fallback decides instead of a comparison against a default date.
                    if (!(stichtag.HasValue & aktuellerStichtag.HasValue))
                        return EmbeddedData.ReadInt32(129184) != 0;

                    // Both dates are known here, so GetValueOrDefault returns the real values; a
                    // Stichtag equal to the current one does not count as earlier.
                    return stichtag.GetValueOrDefault() < aktuellerStichtag.GetValueOrDefault();
                }

                return EmbeddedData.ReadInt32(129188) != 0;
            }

            internal bool IsGroupBoxEnabled(SynGroupBox groupBox)
            {
                return groupBox.IsEnabled;
            }

            internal bool IsGroupBoxActive(SynGroupBox groupBox)
            {
                return groupBox.IsEnabled;
            }

            internal bool IsCheckBoxSelected(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsTextBoxEmpty(TextBox textBox)
            {
                // Comparing against a stored flag lets one method mean either "blank" or "filled",
                // depending on that flag.
                return string.IsNullOrWhiteSpace(textBox.Text) == (EmbeddedData.ReadInt32(129192) != 0);
            }

            internal bool IsComboBoxEmpty(ComboBox comboBox)
            {
                return string.IsNullOrWhiteSpace(comboBox.Text) == (EmbeddedData.ReadInt32(129196) != 0);
            }

            internal bool IsTextStyleEditorVisible(TextStyleEditor editor)
            {
                return editor.IsVisible;
            }

            internal string CharToString(char character)
            {
                return character.ToString();
            }
        }

        private sealed class VisibleByNameFilter
        {
            public string ExpectedName;

            internal bool IsVisibleNamedCheckBox(SynRadioCheckBox checkBox)
            {
                // Name and checked state are tested first; visibility is looked at only when both
                // hold.
                if (checkBox.Name == ExpectedName && checkBox.IsChecked)
                    return checkBox.Visibility.Equals((Visibility)EmbeddedData.ReadInt32(129200));

                return EmbeddedData.ReadInt32(129204) != 0;
            }
        }

        private sealed class SettingNameFilter
        {
            public string SettingKey;

            internal bool MatchesSettingName(WpSetting setting)
            {
                // Only the key is trimmed; the setting's own Name must match the trimmed key
                // exactly, including case.
                return setting.Name == SettingKey.Trim();
            }

            internal bool TypeSelectorMatchesKey(TypeSelector selector)
            {
                // Hidden selectors never compare keys and always yield the stored default.
                if (selector.Visibility == Visibility.Visible)
                    return string.Equals(SettingKey, selector.Key, (StringComparison)EmbeddedData.ReadInt32(129208));

                return EmbeddedData.ReadInt32(129212) != 0;
            }
        }

        private sealed class ResourceKeyFilter
        {
            public string ResourceKey;

            internal bool IsCheckBoxMatchingKey(SynRadioCheckBox checkBox)
            {
                // A check box matches only when its name is the pooled prefix followed directly by
                // ResourceKey, with no separator added.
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
                // The holder carries the current check box so that Any over InvolvedGroupNames can
                // test each name against it.
                CheckBoxHolder holder = new CheckBoxHolder();
                holder.CheckBox = checkBox;

                // The box must carry one of the involved names and be unchecked; only then does
                // its GroupName decide.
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

        private sealed partial class GroupChildFinder
        {
            public SynRadioCheckBox AnchorCheckBox;
            public Func<SynRadioCheckBox, bool> CheckBoxPredicate;

            internal bool HasCheckBoxInGroup(SynGroupBox groupBox)
            {
                IEnumerable<SynRadioCheckBox> checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox);

                // The predicate is filled in lazily and kept, so IsValidRadioSelection is the
                // fallback only when none was assigned before the first call.
                if (CheckBoxPredicate == null)
                    CheckBoxPredicate = IsValidRadioSelection;

                // Any stops at the first matching child; a group box with no SynRadioCheckBox
                // children yields false.
                return checkBoxes.Any(CheckBoxPredicate);
            }
        }
    }
}
