/*
 * Builds a consolidation protocol page whose panels depend on group-report mode. InitPage
 * subscribes every logical-child SynRadioCheckBox to Cb_ValueChanged, then applies visibility. The
 * impact panel always shows, while the secondary panel, result group and signature control are
 * active only in group-report mode; otherwise a dummy result panel shows instead. Finishing is
 * blocked by an open task when consolidation is confirmed but no result radio is chosen.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents;
using MinoTia;
using System.Collections.Generic;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents
{
   /// <summary>
   /// Gibt es Aufwands- und Ertragskonsolidierungsprotokolle?
   /// </summary>
   public partial class AufwandsErtragsKonsolidierungPage : KonzernBasicPage
   {
      public AufwandsErtragsKonsolidierungPage() : base()
      {
         InitializeComponent();
      }

      /// <summary>The page belongs to a group report; nothing sets it, so it is false.</summary>
      public bool Is_GroupReport { get; set; }

      protected override bool ShowConsolidationImpacts => true;

      protected override string RelevantConsolidationStep
      {
         get { return "\t18. Konsolidierungsmaßnahmen"; }
      }

      public override void InitPage()
      {
         base.InitPage();
         // The using block disposes the enumerator once every radio checkbox found under this page
         // has been subscribed.
         using ( IEnumerator<SynRadioCheckBox> eSynRadioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>( this ).GetEnumerator() )
         {
            while ( eSynRadioButtons.MoveNext() )
            {
               SynRadioCheckBox cb = eSynRadioButtons.Current;
               cb.ValueChanged += Cb_ValueChanged;
            }
         }
         UpdateVisibility();
      }

      protected override void UpdateVisibility()
      {
         ImpactPanel.Visibility = ShowConsolidationImpacts.ToVisibility();
         SecondaryPanel.Visibility = Is_GroupReport ? 
            Visibility.Visible : Visibility.Collapsed;
         if ( Is_GroupReport )
         {
            ResultGroup.Visibility = Visibility.Visible;
            DummyResultPanel.Visibility = Visibility.Collapsed;
         }
         else
         {
            ResultGroup.Visibility = Visibility.Collapsed;
            DummyResultPanel.Visibility = Visibility.Visible;
         }
         SignatureControl.IsEnabled = Is_GroupReport;
      }

      public override bool CheckCanBeFinished()
      {
         bool result = base.CheckCanBeFinished();
         if ( Is_GroupReport )
         {
            // IsChecked is a nullable bool, so a result radio whose value is null does not match
            // false, and then no task is added.
            if ( ConsolidationYesRadio.IsChecked == true && 
               ( ResultYesRadio.IsChecked == false && ResultNoRadio.IsChecked == false ) )
            {
               SignatureControl.AddOpenTask( Res.ErrorNotSelected );
            }
         }
         // The outcome rests only on the signature control's open tasks, including any added
         // above.
         return !SignatureControl.HasOpenTasks;
      }
   }
}
