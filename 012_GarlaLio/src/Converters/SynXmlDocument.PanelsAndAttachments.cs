/*
 * Turns WPF controls and stored attachments into XML elements for a print export. For each stack
 * panel found inside a panel control, the panel builder merges its text boxes and text blocks into
 * one text element. Other controls are expanded child by child through BuildElements. Attachments
 * belonging to the page's document are loaded from the database and can be narrowed to the current
 * page context. Each one is wrapped as an embedded-image page element. Settings in currentOptions
 * decide both that filter and whether date attributes are written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// Reads four integer properties from the control and writes them as string attributes for
        /// position, length, level and font size. A bold attribute is added only when the bold
        /// property reads true, and its text comes from GetValue.
        /// </summary>
        private List<XmlAttribute> BuildPrintAttributes(UIElement ctrl)
        {
            List<XmlAttribute> out_atribs = CreateAttribs(); ;
            int dPos = GetPropertyValue(ctrl, IntegerProperty);
            int len = GetPropertyValue(ctrl, IntegerProperty2);
            int level = GetPropertyValue(ctrl, IntegerProperty3);
            int fontSize = GetPropertyValue(ctrl, WidthProperty);
            out_atribs.Add(MakeAttribute(AtributeType.Position, dPos.ToString()));
            out_atribs.Add(MakeAttribute(AtributeType.Lenght, len.ToString()));
            out_atribs.Add(MakeAttribute(AtributeType.Level, level.ToString()));
            out_atribs.Add(MakeAttribute(AtributeType.FontSize, fontSize.ToString()));
            if (GetPropertyValue(ctrl, BoldAttribute))
                out_atribs.Add(MakeAttribute(AtributeType.Bold, GetValue(ctrl, BoldAttribute)));
            return out_atribs;
        }

        /// <summary>
        /// Returns one Text element. A StackPanel control gives one text child per printable stack
        /// panel found in it. Any other control appends whatever BuildElements produces for each
        /// printable child, in order.
        /// </summary>
        private XmlElement BuildPanelElement(UIElement ctrl, PrintType type, PrintFormat format)
        {
            XmlElement rseGeneral = CreateElement(PrintType.Text);

            if (ctrl is StackPanel)
            {
                foreach (var stpPanel in this.FindLogicalPrintable<StackPanel>(ctrl))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var txtbx in UIHelper.FindLogicalChildren<TextBox>(stpPanel))
                    {
                        // A non-empty tooltip goes after the text on its own line, so Text "Name"
                        // with ToolTip "Required" yields "Name\nRequired". The tooltip is still
                        // appended when Text is null.
                        if (txtbx.Text != null)
                        {
                            sb.Append(txtbx.Text);
                            if (!string.IsNullOrEmpty(txtbx.ToolTip?.ToString()))
                            {
                                sb.Append("\n");
                            }
                        }

                        if (!string.IsNullOrEmpty(txtbx.ToolTip?.ToString()))
                            sb.Append(txtbx.ToolTip);
                    }

                    // Text blocks come after all text boxes. Each non-empty one ends with a
                    // newline.
                    foreach (var label in UIHelper.FindLogicalChildren<TextBlock>(stpPanel))
                    {
                        if (!string.IsNullOrEmpty(label.Text))
                            sb.Append(label.Text).Append("\n");
                    }


                    // Ends every panel's block with "\n\r", which separates the text of
                    // consecutive panels.
                    sb.Append("\n\r");
                    rseGeneral.AppendChild(AddElement(PrintType.Text, CreateTypeAttribute(AtributeType.Text, FormatType.None), sb.ToString()));
                }
            }
            else
            {
                foreach (UIElement _ctrl in CreateLogicalPrintableList(ctrl))
                {
                    BuildElements(_ctrl).ForEach(element => rseGeneral.AppendChild(element));
                }
            }
            return rseGeneral;
        }

        /// <summary>
        /// Only a StackPanel gets children. Any other control returns an empty General element.
        /// </summary>
        private XmlElement BuildChildElement(UIElement ctrl, PrintType type, PrintFormat format)
        {
            XmlElement rseGeneral = CreateElement(PrintType.General);

            if (ctrl is StackPanel)
            {
                foreach (UIElement _ctrl in CreateLogicalPrintableList(ctrl))
                {
                    BuildElements(_ctrl).ForEach(element => rseGeneral.AppendChild(element));
                }
            }

            return rseGeneral;
        }



        /// <summary>
        /// Returns an empty list when the page has no document or no attachment survives filtering.
        /// Otherwise it returns one Page element holding a child per attachment.
        /// </summary>
        private List<XmlElement> BuildAttachmentElements()
        {
            var page = (WpBasicPage)wpBasicPage;
            XmlElement rseGeneral = CreateElement(PrintType.Page);
            // This check runs before the database connection is opened, so pages without a
            // document never touch the database.
            if (page.WpDocument == null)
                return new List<XmlElement>();

            using (var entities = WpSoftDatabase.FromConnString(MasterConfig.ConnString))
            {
                var atchmnt = from a in entities.Attachment
                              where a.WpDocumentId == page.WpDocument.Id
                              select a;

                // The filter applies only when page contexts are enabled globally and the options
                // ask for the current page only. It keeps attachments with no context id plus
                // those whose id matches the page's context.
                if (MasterConfig.UsePageContexts)
                {
                    if (page.HasContext && currentOptions != null
                        && currentOptions.ShowOnlyCurrentPage
                        && atchmnt.Any()
                        && page.WpDocument != null
                        && page.WpDocument.HasContexts)
                    {
                        // The query is still deferred here, so this Where is composed into it and
                        // runs in the loop below, while the connection is still open.
                        atchmnt = atchmnt.Where(a => string.IsNullOrEmpty(a.ContextId) || a.ContextId == page.ContextId);
                    }
                }

                foreach (var attachment in atchmnt)
                {
                    List<XmlAttribute> ls_attrib = CreateAttribs();
                    ls_attrib.Add(MakeAttribute(AtributeType.Text, string.Empty));
                    ls_attrib.Add(CreateTypeAttribute(AtributeType.Format, FormatType.EmbeddedImage));
                    var attribbs = ls_attrib;
                    if (currentOptions != null)
                    {
                        // The quoted slashes stay literal regardless of the current culture's date
                        // separator. The time uses the 24-hour clock.
                        attribbs.Add(MakeAttribute(AtributeType.CreatedDate, attachment.AttachmentDate.ToString("dd'/'MM'/'yyyy HH:mm:ss")));
                        attribbs.Add(MakeAttribute(AtributeType.UpdatedDate, attachment.ModifiedDate.ToString("dd'/'MM'/'yyyy HH:mm:ss")));
                    }

                    // The attachment's ContentFile becomes the element's content.
                    rseGeneral.AppendChild(AddElement(PrintType.Page, attribbs, attachment.ContentFile));
                }
            }
            // An empty wrapper is dropped, so callers get no Page element rather than a childless
            // one.
            if (rseGeneral.ChildNodes.Count > 0)
                return new List<XmlElement> { rseGeneral };
            else
                return new List<XmlElement>();
        }
    }
}
