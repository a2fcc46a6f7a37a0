using System.Windows;
using GarlaLio.MVVM.Helpers.ViewModel;

namespace Holders
{
    internal static partial class DataContextReader { internal static object GetDataContext(FrameworkElement element) { return element.DataContext; } }

    /// <summary>
    /// Null when the DataContext is not this view model, or is null.
    /// </summary>
    internal static class BoolCheckBoxGroupViewModelTryCastHelper { internal static BoolCheckBoxGroupViewModel TryCastToBoolCheckBoxGroupViewModel(object value) { return value as BoolCheckBoxGroupViewModel; } }

    internal static class BoolValueReader { internal static bool? GetBoolValue(BoolCheckBoxGroupViewModel viewModel) { return viewModel.BoolValue; } }

    /// <summary>
    /// Writes through the reference, so the caller's variable always ends up non-null.
    /// </summary>
    internal static class NullableBoolAssigner { internal static void Assign(ref bool? target, bool value) { target = value; } }

    /// <summary>
    /// Sets the value only when no BeforeValueChange handler cancels it; returns whether it was accepted.
    /// </summary>
    internal static class BoolValueChanger { internal static bool TrySetBoolValue(BoolCheckBoxGroupViewModel viewModel, bool? value) { if (!viewModel.OnBeforeValueChange(value)) return false; viewModel.BoolValue = value; return true; } }

    /// <summary>
    /// Setting Handled to true keeps later handlers from running, except those registered with
    /// handledEventsToo.
    /// </summary>
    internal static class MouseEventHandledSetter { internal static void SetHandled(RoutedEventArgs args, bool handled) { args.Handled = handled; } }
}
