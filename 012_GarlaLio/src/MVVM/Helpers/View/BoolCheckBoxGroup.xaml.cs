/*
 * Code-behind for a user control whose two preview left-button handlers both call one shared
 * method, each passing a flag read from embedded data as isJa. The shared method reads the current
 * nullable bool from the view model in the DataContext and picks a new value from that value and
 * isJa. It then tries to write the new value back, and sets the mouse event's handled state only
 * if that write succeeds.
 */
using System.Windows.Controls;
using GarlaLio.MVVM.Helpers.ViewModel;
using System.Windows.Input;
using Holders;

namespace GarlaLio.MVVM.Helpers.View
{
    public partial class BoolCheckBoxGroup : UserControl
    {
        public BoolCheckBoxGroup()
        {
            InitializeComponent();
        }

        private void genericPreviewLeftButtonDown(bool isJa, MouseButtonEventArgs args)
        {
            var boolContent = BoolCheckBoxGroupViewModelTryCastHelper.TryCastToBoolCheckBoxGroupViewModel(
                DataContextReader.GetDataContext(this));
            // If the DataContext does not cast to the view model, the click is ignored and the
            // event is left untouched.
            if (boolContent != null)
            {
                bool? newValue = null;
                var oldValue = BoolValueReader.GetBoolValue(boolContent);

                // When there is no current value, isJa itself becomes the new value.
                if (!NullableHasValue.HasValue(ref oldValue))
                {
                    NullableBoolAssigner.Assign(ref newValue, isJa);
                }
                else if (NullableFallback.GetValueOrDefault(ref oldValue))
                {
                    // When the current value is true, isJa resets newValue; otherwise an embedded
                    // flag is assigned.
                    if (isJa)
                    {
                        NullableBoolResetter.ResetNullableBool(ref newValue);
                    }
                    else
                    {
                        NullableBoolAssigner.Assign(ref newValue,
                            EmbeddedData.ReadInt32(34752) != 0);
                    }
                }
                else
                {
                    // When the current value is false, the true branch is mirrored with the roles
                    // of isJa swapped.
                    if (isJa)
                    {
                        NullableBoolAssigner.Assign(ref newValue,
                            EmbeddedData.ReadInt32(34756) != 0);
                    }
                    else
                    {
                        NullableBoolResetter.ResetNullableBool(ref newValue);
                    }
                }

                var resp = BoolValueChanger.TrySetBoolValue(boolContent, newValue);
                // If the set is rejected, the event's handled state stays unchanged.
                if (resp)
                {
                    MouseEventHandledSetter.SetHandled(args,
                        EmbeddedData.ReadInt32(34760) != 0);
                }
            }
        }

        private void previewLeftButtonDownJa(object sender, MouseButtonEventArgs args)
        {
            genericPreviewLeftButtonDown(
                EmbeddedData.ReadInt32(34764) != 0, args);
        }

        private void previewLeftButtonDownNein(object sender, MouseButtonEventArgs args)
        {
            genericPreviewLeftButtonDown(
                EmbeddedData.ReadInt32(34768) != 0, args);
        }
    }
}
