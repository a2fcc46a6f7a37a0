/*
 * Fills five basis values from the document result, computes a control risk into two text blocks
 * and decides whether the page can be finished. InitPage hooks every SynRadioCheckBox to the
 * finish check and then calls RefreshResult. RefreshResult runs in a fixed order: basis values,
 * risk calculation, finish check, risk value, grid binding, then the result-changed event. The
 * risk value reads RiskResultTextBlock, so it relies on CalculateRisc having filled that block
 * first.
 */
using System.Linq;
using System.Windows;
using Holders;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Page result 
    /// </summary>
    public partial class KontrollRisikoErgebnisPage
    {
        public KontrollRisikoErgebnisPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when the embedded integer is nonzero.
        /// </summary>
        protected override bool HasAttachmentBox => EmbeddedData.ReadInt32(78328) != 0;



        public override void InitPage()
        {
            base.InitPage();

            // The children are copied with ToList before the loop subscribes to each one.
            foreach (var ctrl in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList())
            {
                ctrl.ValueChanged += RadioCheckBox_ValueChanged;
            }

            RefreshResult();
        }

        /// <summary>
        /// Any radio change re-runs the finish check, which in turn calls CheckCanBeFinished on
        /// this page.
        /// </summary>
        private void RadioCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            PageFinishCheck.CheckCanBeFinished(this);
        }

        protected void CalculateRisc()
        {
            ControlRiskCalculation.Calculate(this, StringPool.ReadPackedString(243779), RiskLevelTextBlock, RiskResultTextBlock);
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks on the signature are cleared first, so each call rebuilds them from the
            // current values.
            var signature = SignatureControl;
            OpenTaskClearer.ClearOpenTasks(signature);
            // All five value blocks must equal the same pooled string. Any single mismatch adds
            // exactly one open task, however many values differ; only when all five match is the
            // signature step applied.
            if (!StringEquality.AreEqual(TextBlockText.GetText(FirstValueTextBlock), StringPool.ReadPackedString(227288))
                || !StringEquality.AreEqual(TextBlockText.GetText(SecondValueTextBlock), StringPool.ReadPackedString(227288))
                || !StringEquality.AreEqual(TextBlockText.GetText(ThirdValueTextBlock), StringPool.ReadPackedString(227288))
                || !StringEquality.AreEqual(TextBlockText.GetText(FourthValueTextBlock), StringPool.ReadPackedString(227288))
                || !StringEquality.AreEqual(TextBlockText.GetText(FifthValueTextBlock), StringPool.ReadPackedString(227288)))
            {
                OpenTaskAdder.AddOpenTask(signature, StringPool.ReadPackedString(340656));
            }
            else
            {
                ControlRiskSignatureStep.Apply(this, signature);
            }

            // The page counts as finishable only if no open tasks remain; the third argument comes
            // from an embedded flag.
            return OpenTasksCheck.HasNoOpenTasks(this, signature, EmbeddedData.ReadInt32(78332) != 0);
        }

        public override void RefreshResult()
        {
            SetBasisDaten();

            CalculateRisc();
            PageFinishCheck.CheckCanBeFinished(this);
            var riskValue = DeterminTrueRiskValues();

            ElementDataContext.Set(ResultGrid, WpDocument);
            ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        private void SetBasisDaten()
        {
            // A missing result entry yields null through ?., which is then passed to the text
            // block.
            TextBlockText.Set(FirstValueTextBlock, Result.Find(StringPool.ReadPackedString(343738))?.ControlValue);
            TextBlockText.Set(ThirdValueTextBlock, Result.Find(StringPool.ReadPackedString(343803))?.ControlValue);
            TextBlockText.Set(FourthValueTextBlock, Result.Find(StringPool.ReadPackedString(343860))?.ControlValue);
            TextBlockText.Set(SecondValueTextBlock, Result.Find(StringPool.ReadPackedString(343911))?.ControlValue);
            TextBlockText.Set(FifthValueTextBlock, Result.Find(StringPool.ReadPackedString(343968))?.ControlValue);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Only the visibility changes made inside DeterminTrueRiskValues take effect here; the
            // returned number is discarded.
            var riskValue = DeterminTrueRiskValues();
        }

        protected double DeterminTrueRiskValues()
        {
            // This embedded default is returned unchanged if a checked radio's Tag matches none of
            // the four strings.
            var result = EmbeddedData.ReadDouble(78336);
            // Both risk blocks get an initial visibility from an embedded flag; a later branch may
            // override it.
            Visib(EmbeddedData.ReadInt32(78344) != 0);
            if (CheckStateReader.IsChecked(OtherAgreementCheckBox))
            {
                // Only the first checked radio in RadioStackPanel decides the result.
                var pruefCtrl = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RadioStackPanel).FirstOrDefault(ctrl => CheckStateReader.IsChecked(ctrl));
                if (pruefCtrl is not null)
                {
                    Visib(EmbeddedData.ReadInt32(78348) != 0);
                    var pruefErgebnis = pruefCtrl.Tag;
                    // object.Equals matches only when Tag is a string with the same content.
                    if (object.Equals(pruefErgebnis, StringPool.ReadPackedString(341317)))
                    {
                        result = EmbeddedData.ReadDouble(78352);
                    }
                    else if (object.Equals(pruefErgebnis, StringPool.ReadPackedString(238822)))
                    {
                        result = EmbeddedData.ReadDouble(78360);
                    }
                    else if (object.Equals(pruefErgebnis, StringPool.ReadPackedString(239735)))
                    {
                        result = EmbeddedData.ReadDouble(78368);
                    }
                    else if (object.Equals(pruefErgebnis, StringPool.ReadPackedString(341340)))
                    {
                        result = EmbeddedData.ReadDouble(78376);
                    }
                }
                else
                {
                    // The risk block's text must parse as a double in the current culture, so it
                    // depends on CalculateRisc having run.
                    result = System.Convert.ToDouble(TextBlockText.GetText(RiskResultTextBlock));
                }
            }
            else
            {
                result = System.Convert.ToDouble(TextBlockText.GetText(RiskResultTextBlock));
            }
            return result;
        }

        private void Visib(bool isVisib)
        {
            // Both risk text blocks always share one visibility.
            RiskLevelTextBlock.Visibility = RiskResultTextBlock.Visibility = isVisib ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
