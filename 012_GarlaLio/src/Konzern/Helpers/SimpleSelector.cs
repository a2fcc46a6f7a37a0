using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Helpers
{
    public class SimpleSelector
        : SubsidiarySelector
    {
        protected SimpleSelectorViewModel viewModel = new SimpleSelectorViewModel();

        /// <summary>
        /// Introducing the dependency property for the preselect behavior.
        /// </summary>
        public static readonly DependencyProperty PreSelectAllProperty = DependencyProperty.Register(
            "PreSelectAll", typeof(bool), typeof(SimpleSelector),
            new PropertyMetadata(true, OnPreSelectAllChanged));

        #region constructor

        public SimpleSelector()
        {
            InitializeComponent();

            // The pack URI resolves the logo from this assembly's resources (a blank placeholder);
            // the "as" cast leaves the icon empty if conversion yields no ImageSource.
            iconImage.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/GarlaLio;component/Assets/Logo_32x32.png") as ImageSource;

            // ViewModel instances
            this.viewModel.WindowHeader = "Projekte auswählen";
            this.viewModel.Header = "Verfügbare Projekte";
            this.viewModel.PreSelectAll = this.PreSelectAll;

            // Initialize the DataContext
            DataContext = viewModel;
        }
        #endregion constructor

        /// <summary>
        /// PreSelectAll property that gets or sets if the preselect mechanism is used or not.
        /// </summary>
        public bool PreSelectAll
        {
            get { return (bool)GetValue(PreSelectAllProperty); }
            set
            {
                // Bindings, styles and XAML call SetValue directly and skip this setter, so
                // OnPreSelectAllChanged is what keeps the view model in step in those cases.
                SetValue(PreSelectAllProperty, value);

                this.viewModel.PreSelectAll = value;
            }
        }

        /// <summary>
        /// Callback method for PreSelectAllProperty.
        /// Activates the preselection mechanism on change.
        /// </summary>
        private static void OnPreSelectAllChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it only forwards the value when the changed
            // object is a SimpleSelector.
            var owner = d as SimpleSelector;

            if( owner != null )
                owner.viewModel.PreSelectAll = (bool)e.NewValue;
        }

        /// <summary>
        /// Write-only. A null array is ignored and leaves the previous list in place, and each call
        /// replaces the whole list.
        /// </summary>
        public string[] Selections
        {
            set
            {
                if (this.viewModel != null)
                {
                    if (value != null)
                    {
                        List<Subsidiary> subsidiaries = new List<Subsidiary>();

                        foreach (String subsidiaryString in value)
                        {
                            // Each name becomes a new Subsidiary carrying only Name; duplicate
                            // names are kept as separate entries, so { "A", "A" } yields two
                            // items.
                            subsidiaries.Add(new Subsidiary() { Name = subsidiaryString });
                        }

                        this.viewModel.AllSelections = subsidiaries;
                    }
                }
            }
        }
    }
}
