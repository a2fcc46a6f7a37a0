/*
 * Sets up a selector for component auditors on top of SubsidiarySelector, with its own view model
 * as DataContext. The constructor sets the icon and the initial multi-selection header and
 * description. The SelectionMode dependency property then keeps the view model's mode and the
 * selector's header and description texts in step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Helpers
{
    public class ComponentAuditorSelector : SubsidiarySelector
    {
        /// <summary>
        /// One view model per control instance. It stays the DataContext and receives every
        /// SelectionMode change.
        /// </summary>
        ComponentAuditorSelectorViewModel vm = new ComponentAuditorSelectorViewModel();

        public ComponentAuditorSelector()
        {
            this.InitializeComponent();
            this.iconImage.Source = (ImageSource)new ImageSourceConverter().ConvertFromString("/GarlaLio;component/icon/22x22/Subsidiary.png");
            vm.Header = "CA_Pm";
            vm.DescriptionBlock = string.Empty;
            Description = "CA_Desc";
            // Assigned after the view model's texts are set, so the first binding pass already
            // sees the header.
            this.DataContext = vm;
        }

        /// <summary>
        /// Defaults to Multiple. The change callback fires only when a value differs from the
        /// current one, so the constructor's multi-mode texts cover the default case.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
        DependencyProperty.Register("SelectionMode", typeof(SelectionMode),
        typeof(SubsidiarySelector),
            new PropertyMetadata(SelectionMode.Multiple, OnSelectionModeChanged));

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            // The view model is also updated from OnSelectionModeChanged, so values applied by
            // binding or style reach vm.SelectionMode as well.
            set { SetValue(SelectionModeProperty, value); vm.SelectionMode = value; }
        }

        /// <summary>
        /// Runs for every effective value change, including bindings and styles. A DependencyObject
        /// that is not a ComponentAuditorSelector is ignored.
        /// </summary>
        private static void OnSelectionModeChanged(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ComponentAuditorSelector selector = d as ComponentAuditorSelector;
            if (selector != null)
            {
                SelectionMode newMode = (SelectionMode)e.NewValue;
                selector.vm.SelectionMode = newMode;
                // Single mode swaps the header but leaves Description as it was. Returning to
                // Multiple restores "CA_Pm" and "CA_Desc".
                if (newMode == SelectionMode.Single)
                {
                    selector.Header = "CA_SgP";
                    selector.DescriptionBlock = string.Empty;
                }
                else
                {
                    selector.Header = "CA_Pm";
                    selector.DescriptionBlock = string.Empty;

                    selector.Description = "CA_Desc";
                }
            }
        }
    }
}
