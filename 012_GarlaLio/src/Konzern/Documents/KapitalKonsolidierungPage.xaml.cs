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
        Explanation.EnableExplanationSetting(true);
        }


      protected override bool ShowConsolidationImpacts
        {
        get { return false; }
        }

      protected override string RelevantConsolidationStep
        {
        get { return "kap-kon"; }
        }

      public override void InitPage ()
        {
        ImpactPanel.Visibility = UIHelper.GetVisibility(ShowConsolidationImpacts);
        IndustriestadtFileHeaderHelper.InitFileHeader(this);

        foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
          cb.ValueChanged += Cb_ValueChanged;

        ExplanationChanged();
        }

      protected override void UpdateVisibility ()
        {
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
        SetFocusedElement();
        return CheckSignatureIsCompleted(Signature, true);
        }
      }
  }
