/*
 * Capital consolidation page built on KonzernBasicPage: InitPage sets the impact panel's
 * visibility, runs the base setup, subscribes Cb_ValueChanged to every SynRadioCheckBox found
 * among its logical children, then applies UpdateVisibility. Finishing depends on the signature's
 * open tasks.
 */
using System.Windows;
using MinoTia;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaction logic for KapitalKonsolidierungPage.xaml
    /// </summary>
    public partial class KapitalKonsolidierungPage : KonzernBasicPage
      {
      public KapitalKonsolidierungPage ()
        {
        InitializeComponent();
        }

      // The light edition; nothing in this build sets the edition.
      private bool showOnlyInLightVersion = false;

      /// <summary>The phase determination was skipped; nothing sets it, so it is false.</summary>
      public bool IsPhasenermittlungSkipped { get; set; }


      protected override bool ShowConsolidationImpacts
        {
        get { return false; }
        }

      protected override string RelevantConsolidationStep
        {
        // Identifies which consolidation step this page belongs to.
        get { return "kap-kon"; }
        }

      public override void InitPage ()
        {
        // Runs before base.InitPage; the getter always returns false.
        ImpactPanel.Visibility = ShowConsolidationImpacts.ToVisibility();
        base.InitPage();

        // Each InitPage call adds one more subscription per checkbox.
        foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
          cb.ValueChanged += Cb_ValueChanged;

        UpdateVisibility();
        }

      protected override void UpdateVisibility ()
        {
        // Exactly one of the result group and the placeholder is visible.
        if (IsPhasenermittlungSkipped)
          {
          ResultGroup.Visibility = Visibility.Collapsed;
          ResultPlaceholder.Visibility = Visibility.Visible;
          }
        else
          {
          ResultGroup.Visibility = Visibility.Visible;
          ResultPlaceholder.Visibility = Visibility.Collapsed;
          }

        Signature.BearbeiterOnly = showOnlyInLightVersion;
        }

      public override bool CheckCanBeFinished ()
        {
        // The base result is discarded; only open signature tasks decide.
        base.CheckCanBeFinished();
        return !Signature.HasOpenTasks;
        }
      }
  }
