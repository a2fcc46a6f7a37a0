/*
 * Drives a checkbox page tied to the LatenteSteuern consolidation step. InitPage hooks every
 * SynRadioCheckBox to Cb_ValueChanged and then applies visibility once. UpdateVisibility hides the
 * details and result when any of the second to fifth options is on. CheckCanBeFinished records
 * open tasks on the signature control for incomplete option combinations, and those tasks decide
 * the result.
 */
using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using GarlaLio.Documents;
using GarlaLio.Konzern.Models.Constants;

namespace GarlaLio.Konzern.Documents
{
    public partial class LatenteSteuernPage : KonzernBasicPage
    {
        public LatenteSteuernPage()
        {
            InitializeComponent();
        }

        /// <summary>The signature is hidden on this page; nothing sets it, so it is false.</summary>
        public bool HideSignatur { get; set; }

        protected override bool ShowConsolidationImpacts
        {
            get { return false; }
        }

        protected override string RelevantConsolidationStep
        {
            get { return ConsolidationSteps.LatenteSteuern; }
        }

        public override void InitPage()
        {
            base.InitPage();

            // The search walks the logical tree, so every SynRadioCheckBox on the page gets the
            // same handler; the handler is added, not replaced, so each InitPage call adds another
            // subscription.
            foreach (SynRadioCheckBox current in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                current.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(this.Cb_ValueChanged);
            }

            // triggers updating 
            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            OptionsPanel.Visibility = Visibility.Visible;

            // Tracks whether the collapse branch ran, so the block below can show the details
            // again once the second to fifth options are all off.
            bool detailsHidden = false;

            if (RelevantConsolidationStep == ConsolidationSteps.LatenteSteuern)
            {
                if (SecondOptionCheckBox.IsOn() || ThirdOptionCheckBox.IsOn() || FourthOptionCheckBox.IsOn() || FifthOptionCheckBox.IsOn())
                {
                    DetailsGroupBox.Visibility = Visibility.Collapsed;
                    ResultView.Visibility = Visibility.Collapsed;
                    detailsHidden = true;
                }
            }

            if (!detailsHidden)
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                ResultView.Visibility = Visibility.Visible;
            }

            // This is set on every call, independent of the options.
            SignatureControl.Visibility = HideSignatur ? Visibility.Collapsed : Visibility.Visible;
        }

        public override bool CheckCanBeFinished()
        {
            bool canBeFinished = base.CheckCanBeFinished();

            if (RelevantConsolidationStep == ConsolidationSteps.LatenteSteuern)
            {
                if (FirstOptionCheckBox.IsOn())
                {
                    // For example, with First and Third on but neither Fifteenth nor Sixteenth,
                    // this test passes and the else branch adds the IstUngueltig task.
                    if (!(ThirdOptionCheckBox.IsOn() || FourthOptionCheckBox.IsOn() || FifthOptionCheckBox.IsOn()))
                    {
                        SignatureControl.AddOpenTask("Bitte Aussage zum latente Steuern treffen.");
                    }
                    else if (!(FifteenthOptionCheckBox.IsOn() || SixteenthOptionCheckBox.IsOn()))
                    {
                        SignatureControl.AddOpenTask(StringsKo.IstUngueltig);
                    }
                }       
            }

            // HideSignatur lets the page finish even when open tasks were added above.
            return HideSignatur || !SignatureControl.HasOpenTasks;
        }


    }
}
