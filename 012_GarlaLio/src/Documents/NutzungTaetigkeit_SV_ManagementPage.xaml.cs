/*
 * Runs a document page whose form can be finished only once its required entries are in place. The
 * constructor takes the first detail option's label text, cuts it to the part after the separator
 * and stores it as that option's group value. InitPage subscribes every radio or check box to
 * re-run ShowHideControls. ShowHideControls uses IsSoLeADocument to choose between the details box
 * and the result panel, and to lock or unlock the signature control. CheckCanBeFinished rebuilds
 * the open-task list on the signature control and reports success only when that list is empty.
 */
using System;
using System.Linq;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents
{
   public partial class NutzungTaetigkeitSvManagementPage : WpBasicPage
   {
      public NutzungTaetigkeitSvManagementPage()
      {
         InitializeComponent();

         string reason = FirstDetailOption.ToLanguageString();
         int beginStatementReason = reason.IndexOf(": ") + 2;
         // Keeps the trimmed text after the first ": ". For "Rating: passed", IndexOf gives 6, so
         // Substring(8) yields "passed", which later fills the missing-rating message.
         FirstDetailOption.ValueOfGroupRadioButton = reason.Substring(beginStatementReason).Trim();
      }

      #region Methods ************************************************************************

      public override void InitPage()     
      {
         base.InitPage();

         // Subscribing every SynRadioCheckBox found among the logical children makes any toggle
         // re-apply visibility, so the layout follows the current selection.
         foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
         {
            cb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Cb_ValueChanged);
         }

         // Applies the initial layout before any change event has fired.
         ShowHideControls();
      }

      void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
      {
         ShowHideControls();
      }

      private void ShowHideControls()
      {
         if (IsSoLeADocument)
         {
            DetailsGroupBox.Visibility = Visibility.Hidden;
            ResultPanel.Visibility = Visibility.Visible;
         }
         else
         {
            DetailsGroupBox.Visibility = Visibility.Visible;
            ResultPanel.Visibility = Visibility.Hidden;
         }

         // Bestätigung der Lehrkraft kann nur im SoLeA in bearbeitet werden
         DocumentSignatureControl.IsEnabled = !IsSoLeADocument;
      }

      // A flag nothing in the program sets: it keeps its default.
      private bool IsSoLeADocument { get; set; }

      public override bool CheckCanBeFinished()
      {
         // Clearing first keeps tasks from an earlier check from piling up, because HasOpenTasks
         // at the end decides the result.
         DocumentSignatureControl.ClearOpenTasks();

         #region Tagesdatum
         if (!IsSoLeADocument)  // SoLeA:: Das Tagesdatum wird beim Speichern automatisch eingetragen
         {
            if (UIHelper.FindLogicalChildren<DatePicker>(this).Any(d => d.SelectedDate == null))
               DocumentSignatureControl.AddOpenTask(Res.AnyDateIsMissing);
         }
         #endregion

         #region Noten
         if (SecondActivityOption.IsOn())
         {
            DocumentSignatureControl.AddOpenTask("Die Bedingungen für eine Ausbildungsunterbrechung müssen erfüllt sein");
         }
         #endregion

         #region Textbausteine

         // The rating rules apply only while the details box is shown, which ShowHideControls ties
         // to IsSoLeADocument being false.
         if (DetailsGroupBox.Visibility == Visibility.Visible)
         {
            #region Textbaustein: Bewertung
            if (!FirstDetailOption.IsOn()
             && !SecondDetailOption.IsOn())
               DocumentSignatureControl.AddOpenTask(string.Format(Res.RatingMissing, FirstDetailOption.ValueOfGroupRadioButton));
            #endregion

            #region Textbaustein: Begründung bei Negativbewertung
            // A negative rating also needs a written reason in ResultStatementBox.
            if (SecondDetailOption.IsOn())
            {
               if (ResultStatementBox.IsEmpty())
               {
                  DocumentSignatureControl.AddOpenTask(Res.MissingReasonOfNegativeEvaluation);
               }
            }
            #endregion
         }

         #endregion

         return !DocumentSignatureControl.HasOpenTasks;
      }

      private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
      {
      }
      #endregion Methods
   }
}
