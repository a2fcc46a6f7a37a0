using System.Windows.Controls;
using GarlaLio.Models.Entities;
using MinoTia.Moveable;
using System;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Linq;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for AnlagenverzeichnisPage.xaml
    /// </summary>
    public partial class AnlagenverzeichnisPage : GarlaLio.Documents.MusterberichtSubBasicPage
    {
        /// <summary>
        /// Builds the list of annexes from its XAML (the first-commit LoadPage did so; it is in
        /// AnlagenverzeichnisPage.Uncalled.cs).
        /// </summary>
        public AnlagenverzeichnisPage()
        {
            InitializeComponent();
        }
    }
}
