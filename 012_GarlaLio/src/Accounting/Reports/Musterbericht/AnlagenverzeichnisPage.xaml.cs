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
    public partial class AnlagenverzeichnisPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Builds the list of annexes from its XAML (the first-commit LoadPage did so; it is in
        /// AnlagenverzeichnisPage.Uncalled.cs). The list of annexes is no chapter, so it has no
        /// default chapter number.
        /// </summary>
        public AnlagenverzeichnisPage()
            : base("AnlagenverzeichnisPage", null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main page saves this page itself (MusterberichtMainPage.SavePage) and reads its values
        /// with the other tabs', so, unlike the base, the save is not handed back to the main page,
        /// which would call this again. The first-commit body, which stores the annexes' order, needs
        /// names existing nowhere and is in AnlagenverzeichnisPage.Uncalled.cs.
        /// </summary>
        public override void SavePage()
        {
        }
    }
}
