/*
 * Builds the XML element that carries a signature block's printable values for export, as a set of
 * Label children appended to one root. Which values are read depends on the current section: the
 * two order-planning sections take them from the Signature view model of whichever planning tab is
 * the export's view model, while every other section reads them straight from the signature
 * control's check boxes, text boxes, combo boxes and date pickers. Only the shared `BuildFormXml`
 * helper state, `currentSection` and `viewModel`, decides the branch, so both must be set before
 * this method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using GarlaLio.MVVM.Helpers.ViewModel;
using GarlaLio.Reports;
using GarlaLio.MVVM.Helpers;
using GarlaLio.Extensions;
using GarlaLio.Helpers;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Converters
{
   public partial class SynXmlDocument : BaseExport
   {
      /// <summary>
      /// Returns the root element created for PrintType.DocumentSignature, filled in one of two
      /// ways. Children are appended in a fixed order in the planning branch. In the other branch
      /// the order follows the logical-tree order of the found controls.
      /// </summary>
      private XmlElement BuildFormXml(UIElement uiElement)
      {
         // The `as` cast yields null when the element is not a WpDocumentSignature, and the
         // null-conditional reads further down depend on that.
         WpDocumentSignature doc = uiElement as WpDocumentSignature;
         XmlElement xmlElement = CreateElement(PrintType.DocumentSignature);

         // Only these two exact section strings use view-model values; any other section,
         // including null, falls through to the control-reading branch.
         if (currentSection == "InterneAuftragPlanung" || currentSection == "ExterneAuftragPlanung")
         {
            SignatureViewModel viewModel = null;
            // At most one cast succeeds, and tab 1 is checked first. If neither succeeds,
            // `viewModel` stays null.
            AuftragsPlanungTab1ViewModel tab1ViewModel = this.viewModel as AuftragsPlanungTab1ViewModel;
            AuftragsPlanungTab2ViewModel tab2ViewModel = this.viewModel as AuftragsPlanungTab2ViewModel;

            if (tab1ViewModel != null)
            {
               viewModel = tab1ViewModel.Signature;
            }
            else if (tab2ViewModel != null)
            {
               viewModel = tab2ViewModel.Signature;
            }

            // With no Signature view model, nothing is appended and the bare root element is
            // returned.
            if (viewModel != null)
            {
               // The combo boxes are only used here to tell which Absatz variants the form
               // contains. Their displayed text is not read, because the values come from the view
               // model.
               List<ComboBox> cbSignatures = doc.FindLogicalChildren<ComboBox>().Where(x => x.Name.Contains("Signature")).ToList();
               List<XmlAttribute> xmlAttributes = new List<XmlAttribute>();
               xmlAttributes.Add(MakeAttribute(AtributeType.Name, "lbInhaftungshinweis"));
               xmlAttributes.Add(MakeAttribute(AtributeType.Visible, "false"));
               // Boolean.ToString writes "True" or "False", so the printed Text attribute carries
               // the finished flag in that form.
               xmlAttributes.Add(MakeAttribute(AtributeType.Text, viewModel.IsFinished.ToString()));
               xmlAttributes.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

               List<XmlAttribute> attributes = xmlAttributes;
               Label lbDatum = doc.FindLogicalChildren<Label>().FirstOrDefault(x => x.Name.Contains("Datum"));

               // The Datum label's Tag is used only when its Content is a string and the signature
               // is not finished. Otherwise the label is written with an empty value.
               if ((lbDatum?.Content as string) != null && !viewModel.IsFinished)
               {
                  xmlElement.AppendChild(AddElement
                     (PrintType.Label, attributes, (string)lbDatum.Tag));
               }
               else
               {
                  xmlElement.AppendChild(AddElement(PrintType.Label, attributes, string.Empty));
               }

               List<XmlAttribute> xmlAttributes2 = new List<XmlAttribute>();
               xmlAttributes2.Add(MakeAttribute(AtributeType.Name, "lbInhaftungshinweis2"));
               xmlAttributes2.Add(MakeAttribute(AtributeType.Visible, "true"));
               // The approved flag travels in the Text attribute, while the element value is
               // ABSchriftI.
               xmlAttributes2.Add(MakeAttribute(AtributeType.Text, viewModel.IsApproved.ToString()));
               xmlAttributes2.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

               attributes = xmlAttributes2;

               xmlElement.AppendChild(AddElement(PrintType.Label, attributes, viewModel.ABSchriftI));

               // lbAbsatzI is written unconditionally in this branch, with the same ABSchriftI
               // value as lbInhaftungshinweis2.
               List<XmlAttribute> xmlAttributes3 = new List<XmlAttribute>();
               xmlAttributes3.Add(MakeAttribute(AtributeType.Name, "lbAbsatzI"));
               xmlAttributes3.Add(MakeAttribute(AtributeType.Visible, "false"));
               xmlAttributes3.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

               attributes = xmlAttributes3;
               xmlElement.AppendChild(AddElement(PrintType.Label, attributes, viewModel.ABSchriftI));

               // Each flag is true only if a combo box with exactly that name exists. The Contains
               // filter above alone would also accept other names.
               bool absatzI = cbSignatures.Any(x => x.Name == "cbSignatureAbsatzI");
               bool absatzII = cbSignatures.Any(x => x.Name == "cbSignatureAbsatzII");
               bool absatzIII = cbSignatures.Any(x => x.Name == "cbSignatureAbsatzIII");

               if (absatzI)
               {
                  List<XmlAttribute> xmlAttributes4 = new List<XmlAttribute>();
                  xmlAttributes4.Add(MakeAttribute(AtributeType.Name, "cbAbsatzI"));
                  xmlAttributes4.Add(MakeAttribute(AtributeType.Visible, "false"));
                  xmlAttributes4.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes4, viewModel.SignatureAbsatzI));
               }

               // Absatz III is appended before Absatz II, so a consumer that reads the children in
               // order sees I, III, II.
               if (absatzIII)
               {
                  List<XmlAttribute> xmlAttributes5 = new List<XmlAttribute>();
                  xmlAttributes5.Add(MakeAttribute(AtributeType.Name, "cbAbsatzIII"));
                  xmlAttributes5.Add(MakeAttribute(AtributeType.Visible, "false"));
                  xmlAttributes5.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes5, viewModel.SignatureAbsatzIII));
               }

               if (absatzII)
               {
                  // The label found here supplies the Text attribute of cbAbsatzII. When no
                  // matching label exists, that attribute falls back to an empty string.
                  Label lbAbsatzII = doc.FindLogicalChildren<Label>().Where(x => x.Name.Contains("ABFaellidatumII")).FirstOrDefault();
                  List<XmlAttribute> xmlAttributes6 = new List<XmlAttribute>();
                  xmlAttributes6.Add(MakeAttribute(AtributeType.Name, "cbAbsatzII"));
                  // The Tag is read only after the null check on the label itself.
                  xmlAttributes6.Add(MakeAttribute(AtributeType.Text, lbAbsatzII == null ? string.Empty : lbAbsatzII.Tag.ToString()));
                  xmlAttributes6.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes6, viewModel.SignatureAbsatzII));
               }

               // A due-date label is written only when its Absatz combo box exists and the
               // matching date has a value. A missing date means the element is omitted, not
               // written as empty.
               if (absatzI && viewModel.ABFaellidatum.HasValue)
               {
                  List<XmlAttribute> xmlAttributes7 = new List<XmlAttribute>();
                  xmlAttributes7.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumI"));
                  xmlAttributes7.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  // In "dd.MM.yyyy" the dots are literal and day and month are zero-padded, so day
                  // 5 of month 3 prints as "05.03." followed by the four-digit year.
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes7, viewModel.ABFaellidatum.Value.ToString("dd.MM.yyyy")));
               }

               if (absatzIII && viewModel.ABFaellidatumIII.HasValue)
               {
                  List<XmlAttribute> xmlAttributes8 = new List<XmlAttribute>();
                  xmlAttributes8.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumIII"));
                  xmlAttributes8.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes8, viewModel.ABFaellidatumIII.Value.ToString("dd.MM.yyyy")));
               }

               if (absatzII && viewModel.ABFaellidatumII.HasValue)
               {
                  List<XmlAttribute> xmlAttributes9 = new List<XmlAttribute>();
                  xmlAttributes9.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumII"));
                  xmlAttributes9.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes9, viewModel.ABFaellidatumII.Value.ToString("dd.MM.yyyy")));
               }
            }
         }
         else
         {
            // This branch reads the same logical values from the control's own widgets, using the
            // same element names as the view-model branch.
            List<XmlAttribute> xmlAttributes = new List<XmlAttribute>();
            xmlAttributes.Add(MakeAttribute(AtributeType.Name, "lbInhaftungshinweis"));
            xmlAttributes.Add(MakeAttribute(AtributeType.Visible, "false"));
            // If doc is null, the whole chain is null and the fallback gives an empty string. A
            // nullable IsChecked that is null also prints as an empty string, while true or false
            // prints "True" or "False".
            xmlAttributes.Add(MakeAttribute(AtributeType.Text, doc?.isFinishedCheckBox.IsChecked.ToString() ?? string.Empty));
            xmlAttributes.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

            List<XmlAttribute> attributes = xmlAttributes;
            Label lbDatum = doc.FindLogicalChildren<Label>().FirstOrDefault(x => x.Name.Contains("Datum"));

            // This applies the same rule as the view-model branch, but also requires doc to be
            // non-null and uses the control's IsFinished.
            if (doc != null && (lbDatum?.Content as string) != null && !doc.IsFinished)
            {
               xmlElement.AppendChild(AddElement
                  (PrintType.Label, attributes, (string)lbDatum.Tag));
            }
            else
            {
               xmlElement.AppendChild(AddElement(PrintType.Label, attributes, string.Empty));
            }

            List<XmlAttribute> xmlAttributes2 = new List<XmlAttribute>();
            xmlAttributes2.Add(MakeAttribute(AtributeType.Name, "lbInhaftungshinweis2"));
            xmlAttributes2.Add(MakeAttribute(AtributeType.Visible, "true"));
            xmlAttributes2.Add(MakeAttribute(AtributeType.Text, doc?.isApprovedCheckBox.IsChecked.ToString() ?? string.Empty));
            xmlAttributes2.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

            attributes = xmlAttributes2;

            // Unlike the view-model branch, lbInhaftungshinweis2 gets an empty value here; only
            // its Text attribute carries the approved state.
            xmlElement.AppendChild(AddElement(PrintType.Label, attributes, string.Empty));

            // The Contains filter selects candidates, and the exact-name test below keeps only
            // lbAbsatzI. If several text boxes share that name, each produces its own element.
            IEnumerable<TextBox> textBoxes = doc.FindLogicalChildren<TextBox>().Where(x => x.Name.Contains("Absatz"));

            foreach (TextBox textBox in textBoxes)
            {
               if (textBox.Name == "lbAbsatzI")
               {
                  List<XmlAttribute> xmlAttributes3 = new List<XmlAttribute>();
                  xmlAttributes3.Add(MakeAttribute(AtributeType.Name, "lbAbsatzI"));
                  xmlAttributes3.Add(MakeAttribute(AtributeType.Visible, "false"));
                  xmlAttributes3.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));

                  attributes = xmlAttributes3;
                  xmlElement.AppendChild(AddElement(PrintType.Label, attributes, textBox.Text));
               }
            }

            IEnumerable<ComboBox> cbSignatures = doc.FindLogicalChildren<ComboBox>().Where(x => x.Name.Contains("Signature"));

            // Combo boxes whose names contain "Signature" but match none of the three exact names
            // are skipped silently.
            foreach (ComboBox cbSignature in cbSignatures)
            {
               string name = cbSignature.Name;

               if (name == "cbSignatureAbsatzI")
               {
                  List<XmlAttribute> xmlAttributes4 = new List<XmlAttribute>();
                  xmlAttributes4.Add(MakeAttribute(AtributeType.Name, "cbAbsatzI"));
                  xmlAttributes4.Add(MakeAttribute(AtributeType.Visible, "false"));
                  xmlAttributes4.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes4, cbSignature.Text));
               }
               else if (name == "cbSignatureAbsatzIII")
               {
                  List<XmlAttribute> xmlAttributes5 = new List<XmlAttribute>();
                  xmlAttributes5.Add(MakeAttribute(AtributeType.Name, "cbAbsatzIII"));
                  xmlAttributes5.Add(MakeAttribute(AtributeType.Visible, "false"));
                  xmlAttributes5.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes5, cbSignature.Text));
               }
               else if (name == "cbSignatureAbsatzII")
               {
                  // This searches the logical tree again for each matching combo box; it is only
                  // needed in this case.
                  Label lbAbsatzII = doc.FindLogicalChildren<Label>().FirstOrDefault(x => x.Name.Contains("ABFaellidatumII"));
                  List<XmlAttribute> xmlAttributes6 = new List<XmlAttribute>();
                  xmlAttributes6.Add(MakeAttribute(AtributeType.Name, "cbAbsatzII"));
                  // This branch takes the label's Content, whereas the view-model branch takes its
                  // Tag. An absent label yields an empty string.
                  xmlAttributes6.Add(MakeAttribute(AtributeType.Text, lbAbsatzII?.Content.ToString() ?? string.Empty));
                  xmlAttributes6.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes6, cbSignature.Text));
               }
            }

            // Date pickers whose names contain "Absatz" are matched by exact name below. Any
            // others are ignored.
            IEnumerable<DatePicker> datePickers = doc.FindLogicalChildren<DatePicker>().Where(x => x.Name.Contains("Absatz"));

            foreach (DatePicker datePicker in datePickers)
            {
               string name = datePicker.Name;

               if (name == "dpAbsatzI")
               {
                  // `continue` skips only this picker, so later pickers in the sequence are still
                  // processed.
                  if (!datePicker.SelectedDate.HasValue)
                  {
                     continue;
                  }

                  List<XmlAttribute> xmlAttributes7 = new List<XmlAttribute>();
                  xmlAttributes7.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumI"));
                  xmlAttributes7.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  // The picker's Text is written as displayed, so its format follows the picker's
                  // own date format rather than the explicit "dd.MM.yyyy" used for view-model
                  // dates.
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes7, datePicker.Text));
               }
               else if (name == "dpAbsatzIII")
               {
                  if (!datePicker.SelectedDate.HasValue)
                  {
                     continue;
                  }

                  List<XmlAttribute> xmlAttributes8 = new List<XmlAttribute>();
                  xmlAttributes8.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumIII"));
                  xmlAttributes8.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                  xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes8, datePicker.Text));
               }
               else if (name == "dpAbsatzII")
               {
                  // This applies the same no-date rule as the two cases above, written as a
                  // guarded block instead of `continue`.
                  if (datePicker.SelectedDate.HasValue)
                  {
                     List<XmlAttribute> xmlAttributes9 = new List<XmlAttribute>();
                     xmlAttributes9.Add(MakeAttribute(AtributeType.Name, "lbFaellidatumII"));
                     xmlAttributes9.Add(CreateTypeAttribute(AtributeType.Format, FormatType.String));
                     xmlElement.AppendChild(AddElement(PrintType.Label, xmlAttributes9, datePicker.Text));
                  }
               }
            }
         }

         // The root is returned even when no child was appended, for example when the planning
         // branch found no Signature view model.
         return xmlElement;
      }
   }
}
