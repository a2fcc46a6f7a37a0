/*
 * A WPF control that accepts either a WpFormalfeld or a SignatureViewModel as its DataContext. On
 * each DataContext change it rebinds CanBeFinishedProperty two-way to the view model, and its
 * CanBeFinished setter also writes into that view model directly. ExtractFormalFeld finds the
 * field from either kind of DataContext, and a public event passes mouse handlers through to the
 * finish check box.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Helpers.ViewModel;

namespace GarlaLio.MVVM.Helpers.View
{
    public partial class WpDocumentSignature : GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature
    {
        public WpDocumentSignature()
        {
            DataContextChanged += WpDocumentSignature_DataContextChanged;
        }


        private void WpDocumentSignature_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clearing first removes the binding to the previous view model, so a DataContext that
            // is not a SignatureViewModel leaves the property unbound.
            BindingOperations.ClearBinding(this, CanBeFinishedProperty);

            if (e.NewValue is SignatureViewModel vm)
            {
                Binding binding = new Binding(nameof(SignatureViewModel.CanBeFinished));
                binding.Mode = BindingMode.TwoWay;
                binding.Source = e.NewValue;

                BindingOperations.SetBinding(this, CanBeFinishedProperty, binding);
            }
        }


        protected override WpFormalfeld ExtractFormalFeld()
        {
            if (DataContext is WpFormalfeld formalFeld)
            {
                return formalFeld;
            }
            else if (DataContext is SignatureViewModel vm)
            {
                return vm.GetInnerFormalFeld();
            }
            else
            {
                // Null when the DataContext is neither a field nor a signature view model.
                return null;
            }
        }

        public override bool CanBeFinished
        {
            get => (bool)GetValue(CanBeFinishedProperty);
            set
            {
                // CanBeCancelled is always set to the opposite of CanBeFinished, so exactly one of
                // the two is true on the view model.
                if (DataContext is SignatureViewModel vm)
                {
                    vm.CanBeFinished = value == true;
                    vm.CanBeCancelled = value != true;
                }

                SetValue(CanBeFinishedProperty, value);
            }
        }

        public event MouseButtonEventHandler IsFinishedPreviewMouseLeftButtonDown
        {
            add
            {
                // Handlers are attached straight to the check box, so a handler can only be
                // removed by passing the same delegate.
                isFinishedCheckBox.PreviewMouseLeftButtonDown += value;
            }
            remove
            {
                isFinishedCheckBox.PreviewMouseLeftButtonDown -= value;
            }
        }
    }
}
