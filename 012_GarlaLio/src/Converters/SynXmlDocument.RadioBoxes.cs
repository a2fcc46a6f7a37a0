/*
 * Turns a control's radio and check boxes into XML elements for export. CollectElements gathers
 * the printable SynRadioCheckBox and TextBox children and passes the boxes to BuildRadioElements.
 * It keeps the result only when it is a single element from a single box, then copies text box
 * text into it. BuildRadioElements decides for each box whether to emit an element, skip it, or
 * only record its reference name in the shared keys collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using log4net;
using System.Windows.Controls;
using System.Windows;
using System.Xml;
using System.Windows.Documents;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// Left and Right carry over unchanged, while Center and any other value, such as Stretch,
        /// yield Center.
        /// </summary>
        TextAlignment ConvertAlignment(HorizontalAlignment textAlignment)
        {
            var alignment = TextAlignment.Center;
            switch (textAlignment)
            {
                case HorizontalAlignment.Left: alignment = TextAlignment.Left; break;
                case HorizontalAlignment.Right: alignment = TextAlignment.Right; break;
                case HorizontalAlignment.Center: alignment = TextAlignment.Center; break;
            }
            return alignment;
        }

        private List<XmlElement> BuildRadioElements(List<SynRadioCheckBox> synRadioCheckBoxes, PrintFormat printFormat)
        {
            List<XmlElement> xmlElements = new List<XmlElement>();

            SynRadioCheckBox reference = null;
            // A pair yields no elements when its first box is unchecked, its name lacks the
            // CheckBox2StaticTextAppendName marker, and its property name matches
            // PrintOptionAllForOne ignoring case. The reference name is then recorded in keys only
            // if that box's format is All.
            if (synRadioCheckBoxes.Count == 2)
            {
                reference = synRadioCheckBoxes[0];

                if (IsChecked(reference) == false)
                {
                    if (string.IsNullOrEmpty(reference.Name) || reference.Name.Contains(Settings.CheckBox2StaticTextAppendName) == false)
                    {
                        if (string.Compare(GetPropertyName(reference), Settings.PrintOptionAllForOne, true) == 0)
                        {
                            string referenceName = GetReferenceName(reference);

                            if (GetPrintFormat(reference) == PrintFormat.All)
                            {
                                keys.Add(referenceName);
                            }

                            return xmlElements;
                        }
                    }
                }
            }
            
            foreach (var item in synRadioCheckBoxes)
            {
                string referenceName = GetReferenceName(item);
                var printFormatType = GetPrintFormat(item);

                // Boxes marked Not leave no element and no key.
                if (printFormatType != PrintFormat.Not)
                {
                    // Unchecked boxes are dropped when their own format is Checked or Text, or
                    // when the caller asked for CheckBoxTemplate. For example, an unchecked Text
                    // box adds its name to keys and emits nothing.
                    if (printFormatType == PrintFormat.Checked || printFormatType == PrintFormat.Text || printFormat == PrintFormat.CheckBoxTemplate)
                    {
                        if (IsChecked(item) == false)
                        {
                            if (printFormatType != PrintFormat.Text)
                            {
                                continue;
                            }

                            keys.Add(referenceName);
                            continue;
                        }
                    }

                    PrintType printType = GetPrintType(item);

                    XmlElement xmlItem = CreateElement((PrintType.TextBox));

                    if(printFormatType == PrintFormat.CheckBox)
                    {
                        TextBlock textBlock = new TextBlock();
                        // An unchecked box of this format still prints, as an empty centred cell.
                        textBlock.Text = IsChecked(item) ? Settings.CheckedSign : ""; 
                        textBlock.FontFamily = Settings.DefaultFontFamily;
                        textBlock.TextAlignment = TextAlignment.Center;

                        xmlItem = CreateTextBoxElement(textBlock);
                    }
                    else if(printFormat == PrintFormat.Label)
                    {
                        // This branch tests the caller's printFormat, not the item's own. It
                        // writes the property name as the element text, aligned like the box.
                        XmlAttribute formatAttribute = xmlItem.Attributes.Append(MakeAttribute(AtributeType.Align, ConvertAlignment(GetAlignment(item)).ToString()));
                        XmlAttribute formatAttribute2 = xmlItem.Attributes.Append(CreateTypeAttribute(AtributeType.Format, FormatType.Form));

                        xmlItem.InnerText = GetPropertyName(item);
                    }
                    else
                    {
                        // Date items get the date mask, and every other print type gets the text
                        // mask.
                        if (printType == PrintType.Date)
                        {
                            XmlAttribute formatAttribute = xmlItem.Attributes.Append(MakeAttribute(AtributeType.Mask, Settings.DateMask));
                        }
                        else
                        {
                            XmlAttribute formatAttribute = xmlItem.Attributes.Append(MakeAttribute(AtributeType.Mask, Settings.TextMask));
                        }
                        
                        XmlAttribute formatAttribute2 = xmlItem.Attributes.Append(CreateTypeAttribute(AtributeType.Format, FormatType.Form));
                        XmlAttribute formatAttribute3 = xmlItem.Attributes.Append(MakeAttribute(AtributeType.Value, GetPropertyName(item)));

                        XmlAttribute formatAttribute4 = xmlItem.Attributes.Append(MakeAttribute(AtributeType.Default, GetReferenceName(item).ToString()));

                        var isChecked = IsChecked(item);
                        // The text is True or False. CollectElements may later overwrite the Value
                        // attribute with a text box's contents.
                        xmlItem.InnerText = isChecked.ToString();
                    }

                    xmlElements.Add(xmlItem);
                    RegisterElement(referenceName, xmlItem);
                }
            }

            return xmlElements;
        }

        private List<XmlElement> CollectElements(UIElement control, PrintFormat printFormat)
        {
            List<SynRadioCheckBox> checkBoxes = FindPrintableChildren<SynRadioCheckBox>(control);
            List<TextBox> textBoxes = FindPrintableChildren<TextBox>(control);

            var xmlElements = BuildRadioElements(checkBoxes, printFormat);

            // The result is all or nothing. More than one element, more than one box, or an empty
            // first text box gives an empty list. For example, one checked box plus a text box
            // holding "5" passes.
            if (xmlElements.Count != 1 || checkBoxes.Count != 1 || (textBoxes.Count > 0 && string.IsNullOrEmpty(textBoxes[0].Text)))
            {
                return new List<XmlElement>();
            }

            if (textBoxes.Count == 0)
            {
                return xmlElements;
            }

            // Only the first text box is used. In CheckBoxTemplate mode its text replaces the
            // element text. Otherwise it replaces the attribute named
            // AtributeType.Value.ToString(), and nothing changes if that attribute is absent.
            if (printFormat == PrintFormat.CheckBoxTemplate)
            {
                xmlElements[0].InnerText = textBoxes[0].Text;
            }
            else
            {
                XmlAttribute valueAttribute = xmlElements[0].Attributes[AtributeType.Value.ToString()];
                if (valueAttribute != null)
                {
                    valueAttribute.Value = textBoxes[0].Text;
                }
            }
                            
            return xmlElements;
        }
    }
}
