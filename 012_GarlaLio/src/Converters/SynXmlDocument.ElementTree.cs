/*
 * Turns a WPF visual tree into XML elements for a print export by walking each visual's logical
 * children recursively. BuildElements picks one branch per visual from its control type, print
 * type and print format. It also reads and changes shared instance state: allElements carries
 * bar-code values forward until an inline value absorbs them, and keys collects image sources.
 * CreateFolderElement and CreateNamedElement wrap BuildElements output in a single parent element.
 * CreateFolderElement also fixes currentFolderName the first time it finds one, which changes how
 * later calls treat folder paths.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Xml;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Reports;


namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// Returns the elements for one visual, possibly empty, recursing into logical children for
        /// container-like branches. Branches are tested in order, so a print element is never
        /// treated as a grid, image or toggle, even if it also is one.
        /// </summary>
        private List<XmlElement> BuildElements(UIElement currentVisual)
        {
            var xmlElements = new List<XmlElement>();
            // Print type and format are read once here and reused by most branches below; the
            // image branch reads the format again from the image.
            PrintType Printtype = UIHelper.GetPrintType(currentVisual);
            PrintFormat PrintFormat = UIHelper.GetPrintFormat(currentVisual);

            if (IsPrintElement(currentVisual))
            {
                // A lone radio or check box goes through the same radio builder as a group, as a
                // one-item list.
                if (currentVisual is SynRadioCheckBox)
                {
                    var checkboxes = new List<SynRadioCheckBox>();
                    checkboxes.Add(currentVisual as SynRadioCheckBox);
                    xmlElements.AddRange(BuildRadioElements(checkboxes, PrintFormat));
                }
                else if (Printtype == PrintType.Placeholder)
                {
                    xmlElements.Add(BuildPanelElement(currentVisual, Printtype, PrintFormat));
                }
                else if (Printtype == PrintType.PlaceholderWPM)
                {
                    xmlElements.Add(BuildChildElement(currentVisual, Printtype, PrintFormat));
                }
                else
                {
                    XmlElement valueElement = BuildValueElement(currentVisual);
                    if (PrintFormat == PrintFormat.BarCode)
                    {
                        // Bar-code values are held back and not returned here, so nothing is
                        // registered for them at this step.
                        allElements.Add(valueElement);
                    }
                    else if (PrintFormat == PrintFormat.Inline)
                    {
                        // Every held bar-code value is prefixed to this inline value in the order
                        // it was queued, then the queue is emptied. Example: held "AB" and "C"
                        // with inline "D" gives "ABCD".
                        var rowstring = "";
                        foreach (var preassignedElement in allElements)
                        {
                            rowstring = rowstring + preassignedElement.InnerText;
                        }
                        allElements.Clear();
                        valueElement.InnerText = rowstring + valueElement.InnerText;
                        xmlElements.Add(valueElement);
                    }
                    else if (PrintFormat == PrintFormat.IgnoreEmpty)
                    {
                        // A null element or one with empty text is dropped.
                        if (!string.IsNullOrEmpty(valueElement != null ? valueElement.InnerText : string.Empty))
                            xmlElements.Add(valueElement);
                    }
                    else
                    {
                        xmlElements.Add(valueElement);
                    }
                }

                // Each produced element is registered under the visual's own value. This includes
                // every radio element built from a single box.
                string elementName = UIHelper.GetMyValue(currentVisual);
                xmlElements.ForEach(element => RegisterElement(elementName, element));
            }
            else if (IsGridElement(currentVisual))
            {
                xmlElements.AddRange(ExportGridRows(currentVisual));
            }
            else if (IsMyImage(currentVisual))
            {
                List<XmlElement> imageElements = BuildImageElements(currentVisual);
                if (imageElements == null)
                {
                    // A null result from the image builder means no output and no entry in keys.
                    return xmlElements;
                }
                bool IsSet = true;
                // A single element with no child nodes counts as set only when the image's format
                // is BarCode. Otherwise the element is discarded and the image's non-empty source
                // is added to keys.
                if (imageElements.Count == 1)
                {
                    if (imageElements[0].ChildNodes.Count == 0)
                    {
                        PrintFormat printFormat = UIHelper.GetPrintFormat(currentVisual);
                        IsSet = printFormat == PrintFormat.BarCode;
                    }
                }
                if (IsSet)
                {
                    xmlElements.AddRange(imageElements);
                }
                else
                {
                    string imageSource = UIHelper.GetMyValue(currentVisual);
                    if (!string.IsNullOrEmpty(imageSource))
                        keys.Add(imageSource);
                }
            }
            else if (Printtype == PrintType.Image)
            {
                // The format comes from the contained image, not from the visual itself.
                PrintFormat format = UIHelper.GetPrintFormat(UIHelper.GetImage(currentVisual));
                xmlElements.AddRange(CollectElements(currentVisual, format));
            }
            else if (Printtype == PrintType.ListBox)
            {
                xmlElements.AddRange(CollectListBoxElements(currentVisual));
            }
            else if (Printtype == PrintType.Display)
            {
                xmlElements.AddRange(BuildDisplayElements(currentVisual));
            }
            else if (PrintFormat == PrintFormat.RichText)
            {
                // Children are exported only if at least one rich text box found under the visual
                // is enabled; otherwise the visual yields nothing.
                if (UIHelper.FindLogicalChildren<SynRichTextBox>(currentVisual).Any(richTextBox => richTextBox.IsEnabled))
                {
                    GetLogicalChildren(currentVisual).ForEach(child => xmlElements.AddRange(BuildElements(child)));
                }
            }
            else if (currentVisual is ToggleButton)
            {
                ToggleButton MyToggle = currentVisual as ToggleButton;
                // With CheckedOnly, unchecked and indeterminate toggles are skipped entirely.
                if (PrintFormat != PrintFormat.CheckedOnly || MyToggle.IsChecked == true)
                {
                    // A definite state is written as "True" or "False". An indeterminate (null)
                    // toggle instead exports its logical children.
                    if (MyToggle.IsChecked != null)
                    {
                        XmlElement printChk = CreateElement(PrintType.Checkbox);
                        printChk.Attributes.Append(CreateTypeAttribute(AtributeType.PrintType, FormatType.Array));
                        printChk.InnerText = MyToggle.IsChecked.ToString();
                        xmlElements.Add(printChk);
                    }
                    else
                    {
                        foreach (var visual in GetLogicalChildren(currentVisual))
                        {
                            xmlElements.AddRange(BuildElements(visual));
                        }
                    }
                }
            }
            else
            {
                // Consecutive radio or check boxes among the children are batched and emitted as
                // one group right before the next other child. Example: [cb1, cb2, text, cb3]
                // gives radio(cb1, cb2), then text's elements, then radio(cb3).
                var checkboxes = new List<SynRadioCheckBox>();
                foreach (var item in GetLogicalChildren(currentVisual))
                {
                    if (item is SynRadioCheckBox)
                    {
                        checkboxes.Add(item as SynRadioCheckBox);
                        continue;
                    }
                    if (checkboxes.Count != 0)
                    {
                        xmlElements.AddRange(BuildRadioElements(checkboxes, PrintFormat));
                        checkboxes.Clear();
                    }

                    xmlElements.AddRange(BuildElements(item));
                }

                // Flushes a group that ends the child list.
                if (checkboxes.Count != 0)
                {
                    xmlElements.AddRange(BuildRadioElements(checkboxes, PrintFormat));
                }
            }

            return xmlElements;
        }

        // it is important, to work with entire documents (xmls) together in once shared Folder!
        private XmlElement CreateFolderElement(UIElement currentVisual, PrintType printType)
        {
            // Every element BuildElements returns becomes a child of the new node, in order.
            XmlElement xmlNode = CreateElement(printType);
            BuildElements(currentVisual).ForEach(child => xmlNode.AppendChild(child));

            if (!string.IsNullOrEmpty(currentFolderName))
            {
                // When a folder name is already known, "name\" is removed from each child's text.
                // One Folder element is appended for every child that contained it. Example:
                // folder "Forms" and child "Forms\a.pdf" become "a.pdf" plus a Folder element
                // "Forms".
                var checkName = $"{currentFolderName}\\";
                int idx = 0;
                // The count is read on every pass, so Folder elements appended inside the loop are
                // visited too.
                while (idx < xmlNode.ChildNodes.Count)
                {
                    var NextChild = xmlNode.ChildNodes[idx];
                    if (NextChild != null)
                    {
                        if (NextChild.InnerText.Contains(checkName))
                        {
                            NextChild.InnerText = NextChild.InnerText.Replace(checkName, "");
                            var valueFolderPreassigned = AddElement(PrintType.Folder, CreateTypeAttribute(AtributeType.PrintType, FormatType.Array), currentFolderName);
                            xmlNode.AppendChild(valueFolderPreassigned);
                        }
                    }
                    idx = idx + 1;
                }
            }

            RessourceItem ressource = SessionContext.Current.GetCurrentRessource(true);
            if (ressource?.Data != null)
            {
                // A Document element with the resource's file name is added only if the
                // ExportRessource setting parses as true, the resource has data and a file name,
                // and currentOptions is non-empty.
                bool? exportRessource = UIHelper.ParseBool(SettingsWrap.GetSettings().GetValue("ExportRessource", string.Empty));
                if (exportRessource.GetValueOrDefault())
                {
                    if (!string.IsNullOrEmpty(ressource.FileName))
                    {
                        if (!string.IsNullOrEmpty(currentOptions))
                        {
                            XmlElement valueNodePreassigned = AddElement(PrintType.Document, CreateTypeAttribute(AtributeType.PrintType, FormatType.Array), ressource.FileName);
                            xmlNode.AppendChild(valueNodePreassigned);
                        }
                    }
                }
            }

            // With no folder name yet, the page view model's relative forms folder is taken. It is
            // stored both here and on the page, so later calls use the stripping step above.
            if (string.IsNullOrWhiteSpace(this.currentFolderName))
            {
                if (wpBasicPage is WpBasicPageWrapper baseFormNabigationPage)
                {
                    var vml = baseFormNabigationPage.MyViewModel as WpViewModel;
                    if (vml != null)
                    {
                        if (vml.PackedWindow != null)
                        {
                            if (!string.IsNullOrWhiteSpace(vml.PackedWindow.RelativeFormsFolder))
                            {
                                currentFolderName = vml.PackedWindow.RelativeFormsFolder;
                                baseFormNabigationPage.PackedWindow = vml.PackedWindow.RelativeFormsFolder;
                                XmlNodeList xmlNodeList = xmlNode.SelectNodes("printType");
                                // A Folder element is appended only when the XPath query for child
                                // elements named "printType" finds none.
                                if (xmlNodeList == null || xmlNodeList.Count == 0)
                                {
                                    xmlNode.AppendChild(AddElement(PrintType.Folder, CreateTypeAttribute(AtributeType.PrintType, FormatType.Array), currentFolderName));
                                }
                            }
                        }
                    }
                }
            }

            return xmlNode;
        }

        /// <summary>
        /// Wraps BuildElements output in one element and registers the wrapper under the visual's
        /// value. Print-element children may already have been registered separately by
        /// BuildElements.
        /// </summary>
        private XmlElement CreateNamedElement(UIElement currentVisual, PrintType printType)
        {
            XmlElement namedElement = CreateElement(printType);
            BuildElements(currentVisual).ForEach(child => namedElement.AppendChild(child));
            string elementName = UIHelper.GetMyValue(currentVisual);
            RegisterElement(elementName, namedElement);
            return namedElement;
        }
    }
}
