using System;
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
         // The label text must contain ": "; IndexOf returns -1 when it is missing, giving a start
         // of 1, so the first character would be dropped instead of the prefix.
         int beginStatementReason = reason.IndexOf(": ") + 2;
         // The part after ": " becomes the group value, and CheckCanBeFinished passes it to the
         // rating error message.
         FirstDetailOption.ValueOfGroupRadioButton = reason.Substring(beginStatementReason).Trim();
      }

      #region Methods ************************************************************************

      public override void InitPage()     
      {
         base.InitPage();

         // Every radio checkbox on the page gets the handler, so any toggle re-runs the visibility
         // switch.
         foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
         {
            cb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Cb_ValueChanged);
         }

         ShowHideControls();
      }

      void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
      {
         ShowHideControls();
      }

      /// <summary>
      /// Visibility depends only on IsSoLeADocument; Hidden keeps the row's layout space, unlike
      /// Collapsed.
      /// </summary>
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
         DocumentSignatureControl.SetSignatureCheckboxToReadOnly(IsSoLeADocument);
      }

      public override bool CheckCanBeFinished()
      {
         DocumentSignatureControl.ClearErrorStrings();

         #region Tagesdatum
         if (!IsSoLeADocument)  // SoLeA:: Das Tagesdatum wird beim Speichern automatisch eingetragen
         {
            DocumentSignatureControl.AddErrorMessageIf(UIHelper.EmptyStringInDatePicker(), ErrorMessages.pageerror_as_AnyDateisMissing());
         }
         #endregion

         #region Noten
         if (SecondActivityOption.IsOn())
         {
            DocumentSignatureControl.AddErrorMessageIf(true, "Die Bedingungen für eine Ausbildungsunterbrechung müssen erfüllt sein");
         }
         #endregion

         #region Textbausteine

         // The rating and reason checks run only while the details section is shown, so they never
         // fire for SoLeA documents.
         if (DetailsGroupBox.Visibility == Visibility.Visible)
         {
            #region Textbaustein: Bewertung
            if (!FirstDetailOption.IsOn()
             && !SecondDetailOption.IsOn())
               DocumentSignatureControl.AddErrorMessageIf(true, ErrorMessages.pageerror_as_Bewertung(FirstDetailOption.ValueOfGroupRadioButton));
            #endregion

            #region Textbaustein: Begründung bei Negativbewertung
            // A negative rating needs a written reason in the statement box.
            if (SecondDetailOption.IsOn())
            {
               if (!ResultStatementBox.ContainsText())
               {
                  DocumentSignatureControl.AddErrorMessageIf(true, ErrorMessages.pageerror_missingReasonOfNegativEvaluation());
               }
            }
            #endregion
         }

         #endregion

         // All collected errors decide whether the document can be finished.
         return this.RePaintPageEnd(DocumentSignatureControl, false);
      }

      private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
      {
      }
      #endregion Methods
   }
}
