/*
 * Sets up one report page. When the application is not flagged as a Baubetreuungsunternehmen, it
 * blocks five movable group boxes: clicking one shows an info message instead. The page also shows
 * two print-type icons, refreshed after init and after each checkbox change. One icon follows
 * PrintTypeRadioCheckBox. The other turns Invalid if any checked radio check box in
 * PrintTypeRegion carries the invalid tag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using MinoTia.Moveable;
using GarlaLio.Converters;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class FeststellungenErweiterungenPage : MusterberichtSubBasicPage
    {
        public FeststellungenErweiterungenPage()
            : base("FeststellungenErweiterungenPage", 43)
        {
            InitializeComponent();
            // Binds XAML bindings to the page itself, so they resolve against its own properties.
            DataContext = this;
        }

        public override void InitPage()
        {
            base.InitPage();
            // The group boxes stay untouched in Baubetreuungsunternehmen mode and are only blocked
            // otherwise.
            if (!ApplicationResource.IsBaubetreuungsunternehmen)
            {
                SynMoveableGroupBox grpKapitalertragsteuersystem = FirstMoveableGroupBox;
                this.MakeMoveableElementResetable(grpKapitalertragsteuersystem, ApplicationResource.BaubetreuungsunternehmenText, new MouseButtonEventHandler(border_PreviewMouseDown));
                SynMoveableGroupBox grpFristigkeitsuebersicht = SecondMoveableGroupBox;
                this.MakeMoveableElementResetable(grpFristigkeitsuebersicht, ApplicationResource.BaubetreuungsunternehmenText, new MouseButtonEventHandler(border_PreviewMouseDown));
                SynMoveableGroupBox grpInvestmentAbzugsteuer = ThirdMoveableGroupBox;
                this.MakeMoveableElementResetable(grpInvestmentAbzugsteuer, ApplicationResource.BaubetreuungsunternehmenText, new MouseButtonEventHandler(border_PreviewMouseDown));
                SynMoveableGroupBox grpBestätigungErfüllungHSVG = FourthMoveableGroupBox;
                this.MakeMoveableElementResetable(grpBestätigungErfüllungHSVG, ApplicationResource.BaubetreuungsunternehmenText, new MouseButtonEventHandler(border_PreviewMouseDown));
                SynMoveableGroupBox grpKenntnisAnlegerregister = FifthMoveableGroupBox;
                this.MakeMoveableElementResetable(grpKenntnisAnlegerregister, ApplicationResource.BaubetreuungsunternehmenText, new MouseButtonEventHandler(border_PreviewMouseDown));
            }
            // Runs after the branch, so the icons reflect the loaded state in both modes.
            ShowPrintTypeIcon();
        }

        private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops it from being routed on to the group box.
            e.Handled = true;
            SynMessageBox.Show(Resource.messageInfoNotPossibleText, Resource.messageInfoNotPossibleTitle, MinoTia.SynMessageBoxButtons.Ok, MinoTia.SynMessageBoxIcons.Information);
        }

        protected override void CheckBoxValueChanged(object sender, RoutedEventArgs e)
        {
            base.CheckBoxValueChanged(sender, e);
            // Runs after the base handling so the icons read the checkbox states it has just
            // updated.
            ShowPrintTypeIcon();
        }

        private void ShowPrintTypeIcon()
        {
            // Only an explicit true gives Invalid; false or null (indeterminate) gives Check.
            PrintTypeTextBlock.SetPrintTypeByBool(PrintTypeRadioCheckBox.IsChecked == true ? PrintType.Invalid : PrintType.Check);
            // An empty region, or one with no checked invalid-tagged box, yields Check.
            ResultTextBlock.SetPrintTypeByBool(UIHelper.FindLogicalChildren<SynRadioCheckBox>(PrintTypeRegion).Any(IsInvalidSelection) ? PrintType.Invalid : PrintType.Check);
        }

        private static bool IsInvalidSelection(SynRadioCheckBox radioCheckBox)
        {
            // Unchecked and indeterminate boxes never count as invalid, whatever their Tag.
            if (radioCheckBox.IsChecked == true)
                return string.Equals(Convert.ToString(radioCheckBox.Tag), PrintTypeHelper.InvalidTag);
            return false;
        }

        public override void LoadPage()
        {
            base.LoadPage();
            // Title editing runs only after the base class has finished loading the page.
            EditTitle();
        }
    }
}
