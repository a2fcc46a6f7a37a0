/*
 * Debt-consolidation page that shows its options panel only when the config does not ask for
 * simple consolidated values. It hooks a handler to every radio/check box and sets the visibility
 * of the result group and its placeholder. When the page is finished, it adds open tasks to the
 * document signature for answers that are missing or contradictory.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Konzern.Helpers;

namespace GarlaLio.Konzern.Documents
{
    public partial class SchuldenkonsolidierungPage : KonzernBasicPage
    {
        public SchuldenkonsolidierungPage()
        {
            // The XAML tree must exist before InitPage searches it for check boxes, otherwise no
            // handlers get attached.
            InitializeComponent();
            InitPage();
        }

        protected override bool ShowConsolidationImpacts => Config.KonzernSimpleConsolidatedValues == false;

        protected override string RelevantConsolidationStep => "Zu S1 Schuldenkonsolidierung";

        public override void InitPage()
        {
            base.InitPage();

            // Wir hängen uns an jede Änderung im Formular
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                cb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Cb_ValueChanged);

            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            OptionsPanel.Visibility = ShowConsolidationImpacts ? Visibility.Visible : Visibility.Collapsed;
            // ResultGroup and ResultPlaceholder take opposite config values here, and the pairing
            // swaps when impacts are hidden.
            if (ShowConsolidationImpacts)
            {
                ResultGroup.Visibility = (Visibility)Config.ShowHelperTableUnternehmenKleiner5oder20pzHack;
                ResultPlaceholder.Visibility = (Visibility)Config.NotShowHelperTableUnternehmenKleiner5oder20pzHack;
            } else
            {
                ResultGroup.Visibility = (Visibility)Config.NotShowHelperTableUnternehmenKleiner5oder20pzHack;
                ResultPlaceholder.Visibility = (Visibility)Config.ShowHelperTableUnternehmenKleiner5oder20pzHack;
            }

            // The signature control follows the page's own enabled state.
            DocumentSignature.IsEnabled = IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            if (ShowConsolidationImpacts)
            {
                // Plausibilisierung: Hinweis, wenn bei K4 nichts angegeben wird
                if (ConsolidationYesOption.IsChecked) // Ja
                {
                    // With Yes checked, leaving both result options unchecked counts as no answer
                    // and adds an open task.
                    if (ResultOptionA.IsChecked == false && ResultOptionB.IsChecked == false) // Keine Angabe weil Ergebnis 0
                        DocumentSignature.AddOpenTask(StringsKo.PlausiKeineBilanzIAS27);
                }

                // Plausibilisierung: Hinweis, wenn K4 Nein und K6 Ja
                if (ImpactOption14.IsChecked && ImpactOption19.IsChecked)
                    DocumentSignature.AddOpenTask(StringsKo.PlausiK4NichtPruefpflichtigK6GegenseitigeBeteiligung);
            }

            // Open tasks added above block finishing; HasOpenTasks is only read when the base
            // check passes.
            return base.CheckCanBeFinished() && !DocumentSignature.HasOpenTasks;
        }

    }
}
