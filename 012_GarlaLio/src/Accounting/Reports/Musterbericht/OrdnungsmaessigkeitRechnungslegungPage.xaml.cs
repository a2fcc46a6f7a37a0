/*
 * Code-behind for one Musterbericht sub-page, which passes a resource title and 46 to the base
 * page and binds to itself. On InitPage it hooks mouse-down handlers onto group boxes so a click
 * there only shows an information message. It then sets the print-type text and the secondary
 * region from the first radio box. LoadPage adds a title edit action after the base load.
 */
using log4net;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;
using Newtonsoft.Json;
using MinoTia;
using MinoTia.Moveable;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using Color = System.Drawing.Color;
using MessageBox = MinoTia.SynMessageBox;
using Visibility = System.Windows.Visibility;
using GarlaLio.Converters;
using GarlaLio.Documents;


namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for OrdnungsmaessigkeitRechnungslegungPage.xaml
    /// </summary>
    public partial class OrdnungsmaessigkeitRechnungslegungPage : MusterberichtSubBasicPage
    {

        #region Constructor
        public OrdnungsmaessigkeitRechnungslegungPage() : base(Resource.Musterbericht_OrdnungsmaessigkeitRechnungslegung, 46) //Ordnungsmäßigkeit der Rechungslegung
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this page's own properties.
            DataContext = this;
        }
        #endregion

        #region IMosDocument

        public override void InitPage()
        {
            base.InitPage();

            //create for each groupbox, which should have draggable content, a MouseDown event
            this.MouseDownMover(PrintOptionsGroupBox, (sender, e) => lagebericht_PreviewMouseDown(sender, e));

            // The two option group boxes get the handler only when the second radio box is checked
            // at the time InitPage runs, and this code makes that check just once.
            if (this.SecondRadioCheckBox.IsChecked)
            {
                this.MouseDownMover(FirstOptionGroupBox, (sender, e) => lagebericht_PreviewMouseDown(sender, e));
                this.MouseDownMover(SecondOptionGroupBox, (sender, e) => lagebericht_PreviewMouseDown(sender, e));
            }

            this.ResetPrintType();
        }

        public override void LoadPage()
        {
            //load page typical stuff
            base.LoadPage();
            this.AddEditTitle(new Action(this.EditTitle), this.Title);
        }
        #endregion

        #region PrintPdf

        #region print events
        private void lagebericht_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Setting Handled keeps the click from later handlers on the route that don't ask for
            // handled events, so only the message box responds.
            e.Handled = true;

            //show message...
            var result = MessageBox.Show(Resource.Musterbericht_Hinweis, Resource.Vortrag_Reset, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }




        #endregion

        /// <summary>
        /// Visibility and the bound print type follow the same check. With FirstRadioCheckBox
        /// checked, the text block and the secondary region show and the type is USt. Otherwise
        /// both collapse and the type is StB.
        /// </summary>
        private void ResetPrintType()
        {
            //set visibility
            this.PrintTypeTextBlock.Visibility = this.FirstRadioCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            this.SecondaryRegion.Visibility = this.FirstRadioCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;

            //set textblock
            this.PrintTypeTextBlock.SetBindingPrintType(this.FirstRadioCheckBox.IsChecked ? PrintType.USt : PrintType.StB);
        }

        #endregion
    }
}
