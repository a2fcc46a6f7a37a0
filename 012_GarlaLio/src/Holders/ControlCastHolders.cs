using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using MinoTia;

namespace Holders
{
    /// <summary>
    /// Casts the connected XAML element; a wrong element type throws InvalidCastException.
    /// </summary>
    internal sealed class RadioCheckBoxCastHelper
    {
        internal static SynRadioCheckBox Cast(object target)
        {
            // A null target passes through as null. Only a wrong non-null type throws.
            return (SynRadioCheckBox)target;
        }
    }

    internal sealed class SynGroupBoxCasts
    {
        internal static SynGroupBox CastToSynGroupBox(object target)
        {
            return (SynGroupBox)target;
        }
    }

    internal sealed class StackPanelCaster
    {
        internal static StackPanel CastToStackPanel(object target)
        {
            // Subclasses of the target type pass, and so does null. The same holds for every cast
            // helper below.
            return (StackPanel)target;
        }
    }

    internal sealed class TextBoxCasts
    {
        internal static TextBox CastToTextBox(object target)
        {
            return (TextBox)target;
        }
    }

    internal sealed class RichTextBoxExplicitCast
    {
        internal static RichTextBox CastToRichTextBox(object target)
        {
            return (RichTextBox)target;
        }
    }

    internal sealed class DockPanelCaster
    {
        internal static DockPanel CastToDockPanel(object target)
        {
            return (DockPanel)target;
        }
    }

    internal sealed class GridCaster
    {
        internal static Grid CastToGrid(object target)
        {
            return (Grid)target;
        }
    }

    internal sealed class TextBlockCast
    {
        internal static TextBlock CastToTextBlock(object target)
        {
            return (TextBlock)target;
        }
    }

    internal sealed class ListBoxCast
    {
        internal static ListBox CastToListBox(object target)
        {
            return (ListBox)target;
        }
    }

    internal sealed class LabelCaster
    {
        internal static Label CastToLabel(object target)
        {
            return (Label)target;
        }
    }

    internal sealed class DatePickerCast
    {
        internal static DatePicker CastToDatePicker(object target)
        {
            return (DatePicker)target;
        }
    }

    internal sealed class ComboBoxCastHelper
    {
        internal static ComboBox CastToComboBox(object target)
        {
            return (ComboBox)target;
        }
    }

    internal sealed class BorderCaster
    {
        internal static Border CastToBorder(object target)
        {
            return (Border)target;
        }
    }

    internal sealed class PagenumberPositionEditorCastHelper
    {
        internal static PagenumberPositionEditor Cast(object target)
        {
            // Fails at the cast if the XAML element was replaced by another control type.
            return (PagenumberPositionEditor)target;
        }
    }

    /// <summary>
    /// Hooks an event handler onto an element; the handler stays attached as long as the element lives.
    /// </summary>
    internal sealed class PreviewMouseDownHook
    {
        internal static void AddPreviewMouseDownHandler(UIElement element, MouseButtonEventHandler handler)
        {
            // Each call adds one more subscription. Hooking twice makes the handler run twice per
            // event.
            element.PreviewMouseDown += handler;
        }
    }

    internal sealed class MouseDownHook
    {
        internal static void AddMouseDownHandler(UIElement element, MouseButtonEventHandler handler)
        {
            // The element keeps a reference to the handler and its target until the handler is
            // removed.
            element.MouseDown += handler;
        }
    }

    internal sealed class TextChangedHook
    {
        internal static void AddTextChangedHandler(TextBoxBase textBox, TextChangedEventHandler handler)
        {
            // Takes TextBoxBase, so TextBox and RichTextBox can both be hooked.
            textBox.TextChanged += handler;
        }
    }

    internal sealed class ValueChangedHook
    {
        internal static void AddValueChangedHandler(SynRadioCheckBox checkBox, RoutedPropertyChangedEventHandler<bool> handler)
        {
            // The handler receives the old and new values as bool through
            // RoutedPropertyChangedEventArgs<bool>.
            checkBox.ValueChanged += handler;
        }
    }

    internal sealed class SelectedDateChangedHook
    {
        internal static void AddSelectedDateChangedHandler(DatePicker datePicker, System.EventHandler<SelectionChangedEventArgs> handler)
        {
            // SelectedDateChanged uses the general EventHandler with SelectionChangedEventArgs,
            // not a routed property-change handler.
            datePicker.SelectedDateChanged += handler;
        }
    }

    /// <summary>
    /// Reads the check state of a check box.
    /// </summary>
    internal sealed class CheckStateReader
    {
        internal static bool IsChecked(SynRadioCheckBox checkBox)
        {
            // The result is a plain bool, so no third state reaches the caller.
            return checkBox.IsChecked;
        }
    }
}
