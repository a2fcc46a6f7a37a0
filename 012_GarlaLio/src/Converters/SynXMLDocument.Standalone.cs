/*
 * Builds an XML description of a WPF page for printing: the constructor walks the page's logical
 * tree and turns visible tagged controls into elements under a single Page root, one section after
 * another in a fixed order. ExtractElement finds controls whose WpProperties print type matches a
 * section. It then recurses for table parts, walks free-question group boxes, or hands the control
 * to ParseContent or ParseContentContainer, which map controls to Property and Cell elements
 * through two type lists filled by Initialize. Signature fields are read by control name, and
 * attachments come from the page's document data. Every element is created on the one XmlDocument
 * in doc, which is saved to the temp folder during construction and can be saved again through
 * Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using MinoTia;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Converters
{
    /// <summary>
    /// Converts a page once, at construction; afterwards the only public operation is Save, which
    /// writes the already built document.
    /// </summary>
    public class SynXMLDocument
    {
        #region FIELDS
        /// <summary>
        /// The page being converted; the attachment and signature sections cast it to WpBasicPage,
        /// so it must be one.
        /// </summary>
        private DependencyObject document;
        /// <summary>
        /// Control types whose children are searched recursively by ParseContentContainer; the
        /// lookup compares exact runtime types, so a subclass of a listed type is not matched.
        /// </summary>
        private List<Type> containerTypes = new List<Type>();
        /// <summary>
        /// Control types turned directly into Property elements by ParseContent; the lookup
        /// compares exact runtime types, so a subclass of a listed type is not matched.
        /// </summary>
        private List<Type> contentTypes = new List<Type>();
        private XmlDocument doc;
        /// <summary>
        /// The Page element that every extracted section is appended to.
        /// </summary>
        private XmlNode root;        
        #endregion
        
        #region CONSTRUCTOR
        public SynXMLDocument(DependencyObject document)
        {              
            // Must run before ConvertPage, because the recursive parsing checks children against
            // the type lists it fills.
            Initialize();
            this.document = document;
            this.doc = CreateXmlDocument();
            // Index 0 is the XML declaration added by CreateXmlDocument, so index 1 is the Page
            // element.
            this.root = doc.ChildNodes[1];

            // The whole conversion, including the temp-file save, happens here, so constructing an
            // instance has the side effect of writing a file.
            this.ConvertPage();
        }
        #endregion
        
        #region METHODS
        /// <summary>
        /// Fills the container and content type lists; calling it twice would only add duplicate
        /// entries, which the Contains checks tolerate.
        /// </summary>
        private void Initialize()
        {
            // container tags
            this.containerTypes.Add(typeof(StackPanel));
            this.containerTypes.Add(typeof(DockPanel));
            this.containerTypes.Add(typeof(Grid));            
            this.containerTypes.Add(typeof(ScrollViewer));            
            this.containerTypes.Add(typeof(Border));            
            this.containerTypes.Add(typeof(SynGroupBox));
            this.containerTypes.Add(typeof(WpDocumentSignature));
            this.containerTypes.Add(typeof(ContentPresenter));
            // Rectangle counts as a container here even though it has no children of its own; any
            // child lookup on it finds nothing, so it adds no elements.
            this.containerTypes.Add(typeof(Rectangle));
            this.containerTypes.Add(typeof(ScrollContentPresenter));
            this.containerTypes.Add(typeof(PrueffeldKontrollrisikoFreifelderBasic));
            
            //content tags
            this.contentTypes.Add(typeof(TextBox));
            this.contentTypes.Add(typeof(TextBlock));
            this.contentTypes.Add(typeof(Label));
            this.contentTypes.Add(typeof(System.Windows.Documents.Run));
            this.contentTypes.Add(typeof(RichTextBox));
            this.contentTypes.Add(typeof(SynRichTextBox));
            this.contentTypes.Add(typeof(SynRadioCheckBox));
            this.contentTypes.Add(typeof(ComboBox));
            this.contentTypes.Add(typeof(RadDatePicker));
        }
        /// <summary>
        /// Creates an empty xml document.
        /// </summary>
        /// <returns></returns>
        private XmlDocument CreateXmlDocument()
        {
            XmlDocument doc = new XmlDocument();

            // The declaration comes first so that the Page element is the second child, which the
            // constructor relies on.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement("Page");
            doc.AppendChild(root);

            return doc;
        }
        /// <summary>
        /// Creates an xml attribute according to the given parameters.
        /// </summary>
        /// <param name="attributeName">An enum, containing all possible attribute-names, like Format, TypeOf, etc.</param>
        /// <param name="attributeValue">An enum, containing all possible attribut-values, like Text, HTML, etc.</param>
        /// <returns></returns>
        private XmlAttribute CreateAttribute(AtributeType attributeName, FormatType attributeValue)
        {
            // The enum member's name becomes the attribute name, for example AtributeType.Format
            // gives an attribute named Format.
            XmlAttribute attr = this.doc.CreateAttribute(attributeName.ToString());
            attr.Value = attributeValue.ToString();

            return attr;
        }
        /// <summary>
        /// Overload for free-text attribute values such as a TypeOf label or a Grid position
        /// number.
        /// </summary>
        private XmlAttribute CreateAttribute(AtributeType attributeName, string attributeValue)
        {
            XmlAttribute attr = this.doc.CreateAttribute(attributeName.ToString());
            attr.Value = attributeValue;

            return attr;
        }
        /// <summary>
        /// Creates an xml element according to the given parameters.
        /// </summary>
        /// <param name="name">An enum, containing all possible element-names, like PageHeader, Grundsatz, etc.</param>
        /// <param name="attribute"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private XmlElement CreateXmlElement(PrintType name, XmlAttribute attribute, string content)
        {
            // The element name is the enum member's name, for example PrintType.Property gives a
            // Property element.
            XmlElement element = this.doc.CreateElement(name.ToString());

            // append attribute
            if (attribute != null)
                element.Attributes.Append(attribute);

            // append content
            if (content != string.Empty)
            {
                // The choice between CDATA and plain text rests on the value of the single
                // attribute passed in, so callers with several attributes must pass the Format one
                // here.
                if (attribute.Value == FormatType.HTML.ToString())
                {
                    // A CDATA section is available if the user wants to put character data in the 
                    // document; the character data may contain special characters, without the numistakes
                    // in regular xml elements.
                    XmlCDataSection cDataContent = doc.CreateCDataSection(content);                    
                    element.AppendChild(cDataContent);
                }
                else
                    element.InnerText = content;
            }

            return element;
        }
        /// <summary>
        /// Creates an xml element according to the given parameters 
        /// containing more than one attribute.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="attributes"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private XmlElement CreateXmlElement(PrintType name, List<XmlAttribute> attributes, string content)
        {
            XmlElement element = null;

            if (attributes.Count > 0)
            {
                // if there is an attribute containing format information,
                // it is appended first...
                XmlAttribute formatAttribute = attributes.FirstOrDefault(a => a.Name == AtributeType.Format.ToString());
                if (formatAttribute != null)
                {
                    element = this.CreateXmlElement(name, formatAttribute, content);
                }

                // When no Format attribute exists, the first attribute in the list creates the
                // element and its value alone decides the CDATA check; the rest are appended after
                // it.
                foreach (XmlAttribute attribute in attributes)
                {
                    // ... and therefore skipped here.
                    if (element == null)                    
                        element = this.CreateXmlElement(name, attribute, content);                    
                    else if (attribute.Name != AtributeType.Format.ToString())                    
                        element.Attributes.Append(attribute);
                }
            }
           
            return element;
        }
        /// <summary>
        /// Saves the given xml document
        /// </summary>
        /// <param name="filePath">The path to the xml document.</param>
        public void Save(string filePath)
        {
            // Writes the document as it stands, so it can be called after construction to store a
            // copy anywhere.
            this.doc.Save(filePath);
        }
        /// <summary>
        /// Appends the given node to the root of the xml document.
        /// </summary>
        /// <param name="node"></param>
        private void AppendNodeToRoot(XmlElement node)
        {
            // Null is skipped because ParseContent and the list overload of CreateXmlElement can
            // return null.
            if (node != null)
            {
                this.root.AppendChild(node);
            }
        }
        /// <summary>
        /// Appends each element of a section in the order ExtractElement found them.
        /// </summary>
        private void AppendNodeToRoot(List<XmlElement> nodes)
        {
            nodes.ForEach(node =>             
            {
                this.AppendNodeToRoot(node);
            });
        }
        
        #endregion
        
        #region PAGE EXTRACTION
        /// <summary>
        /// The order of these calls fixes the order of the sections under Page; a section with no
        /// visible tagged controls adds nothing, while the signature and attachments elements are
        /// always appended, possibly empty.
        /// </summary>
        private void ConvertPage()
        {            
            this.AppendNodeToRoot(this.ExtractElement(PrintType.PageHeader));
            this.AppendNodeToRoot(this.ExtractElement(PrintType.Grundsatz));
            this.AppendNodeToRoot(this.ExtractElement(PrintType.GrundsatzZusatz));
            this.AppendNodeToRoot(this.ExtractElement(PrintType.Table));
            this.AppendNodeToRoot(this.ExtractElement(PrintType.PageResult));
            this.AppendNodeToRoot(this.ExtractElement(PrintType.PageConsequence));
            this.AppendNodeToRoot(this.ExtractDocumentSignature());
            this.AppendNodeToRoot(this.ExtractAttachmentsBox());
          
            // Saves a copy under a fixed file name in the user's temp folder each time a page is
            // converted, overwriting the previous one.
            this.doc.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ApDeckblatt.xml"));
        }

        /// <summary>
        /// Searches the whole page for one section's print type.
        /// </summary>
        private List<XmlElement> ExtractElement(PrintType printType)
        {
            List<XmlElement> elements = this.ExtractElement(printType, this.document);

            return elements;
        }
        /// <summary>
        /// Takes a root so that table parts can be searched only inside their own table control
        /// rather than the whole page.
        /// </summary>
        private List<XmlElement> ExtractElement(PrintType printType, DependencyObject root)
        {
            List<XmlElement> elements = new List<XmlElement>();

            // Only controls tagged through the WpProperties print-type attached property take
            // part; untagged controls are reached only through a tagged ancestor.
            List<UIElement> taggedElements =
                UIHelper.FindLogicalChildren<UIElement>(root)
                 .Where(element => WpProperties.GetPrintType(element) == printType)
                 .ToList();

            if (taggedElements.Count > 0)
            {
                foreach (UIElement taggedElement in taggedElements)
                {
                    // Invisible tagged controls produce no element at all, not even an empty one.
                    if (taggedElement.IsVisible)
                    {
                        XmlElement element = this.CreateXmlElement(printType);

                        // A table is rebuilt from its tagged parts in a fixed order of headers,
                        // rows, free questions, result and consequence, each searched only inside
                        // this table.
                        if (printType == PrintType.Table)
                        {
                            this.ExtractElement(PrintType.TableHeader, taggedElement).ForEach(header => element.AppendChild(header));
                            this.ExtractElement(PrintType.Row, taggedElement).ForEach(row => element.AppendChild(row));
                            this.ExtractElement(PrintType.FreiFrage, taggedElement).ForEach(question => element.AppendChild(question));
                            this.ExtractElement(PrintType.TableResult, taggedElement).ForEach(result => element.AppendChild(result));
                            this.ExtractElement(PrintType.TableConsequence, taggedElement).ForEach(consequence => element.AppendChild(consequence));
                        }
                        else if (printType == PrintType.FreiFrage)
                        {
                            // Each group box under a free-question control becomes one Row element
                            // holding its parsed content.
                            IEnumerable<SynGroupBox> freieFragen = UIHelper.FindLogicalChildren<SynGroupBox>(taggedElement);
                            foreach (SynGroupBox frage in freieFragen)
                            {
                                // The loop stops at the first group box that is hidden or has no
                                // value, so later group boxes are not written even if they are
                                // visible and filled.
                                if (!frage.IsVisible || (frage.IsVisible && !frage.HasValue))
                                    break;

                                XmlElement row = CreateXmlElement(PrintType.Row);
                                ParseContentContainer(frage).ForEach(temp => row.AppendChild(temp));
                               
                                element.AppendChild(row);
                            }
                        }
                        else if (this.contentTypes.Contains(taggedElement.GetType()))
                        {
                            element.AppendChild(ParseContent(taggedElement));
                        }
                        else
                        {
                            // Any other tagged control is treated as a container and its
                            // descendants are parsed recursively.
                            ParseContentContainer(taggedElement).ForEach(temp => element.AppendChild(temp));
                        }

                        elements.Add(element);
                    }
                }
            }

            return elements;
        }
        /// <summary>
        /// Recursively iterates through a specific container, passed as "ContentContainer", and returns
        /// a list of xml elements built from all embedded UI elements.
        /// </summary>
        /// <param name="contentContainer"></param>
        /// <returns></returns>
        private List<XmlElement> ParseContentContainer(UIElement contentContainer)
        {
            List<XmlElement> result = new List<XmlElement>();

            if (contentContainer.IsVisible)
            {
                XmlElement cell = null;
                // A container tagged as Cell wraps everything found inside it in one Cell element
                // carrying its Grid position; otherwise the found elements are returned unwrapped
                // and flattened into the caller's list.
                if (WpProperties.GetPrintType(contentContainer) == PrintType.Cell)
                {
                    cell = CreateXmlElement(PrintType.Cell);
                    this.GetCellAttributes(contentContainer).ForEach(attribute => cell.Attributes.Append(attribute));
                }

                IEnumerable<DependencyObject> childObjects = UIHelper.GetChildObjects(contentContainer);
                List<XmlElement> list = new List<XmlElement>();
                // Each child is cast to UIElement for the type checks; children whose type is in
                // neither list are skipped without looking further into them.
                foreach (UIElement child in childObjects)
                {
                    if (this.containerTypes.Contains(child.GetType()))
                    {
                        List<XmlElement> nested = this.ParseContentContainer(child);
                        foreach (XmlElement nestedChild in nested)
                        {
                            // The Contains checks compare element references, so they only stop
                            // the same XmlElement instance from being added twice.
                            if (!list.Contains(nestedChild))
                                list.Add(nestedChild);
                        }
                    }
                    else if (this.contentTypes.Contains(child.GetType()))
                    {
                        // ParseContent returns null for a hidden control that is not a Cell, which
                        // the null check keeps out of the list.
                        XmlElement element = this.ParseContent(child);
                        if (!list.Contains(element) && element != null)
                            list.Add(element);
                    }
                }

                foreach (XmlElement element in list)
                {
                    // Example: a Cell-tagged Grid with two visible TextBoxes yields one Cell with
                    // two Property children; an untagged Grid yields the two Property elements
                    // directly.
                    if (cell != null)
                        cell.AppendChild(element);
                    else if (!result.Contains(element))
                        result.Add(element);
                }

                // The Cell is returned even when nothing visible was found inside it, giving an
                // empty Cell that keeps its position in the layout.
                if (cell != null && !result.Contains(cell))
                    result.Add(cell);
            }

            return result;
        }

        #region HELPER
        /// <summary>
        /// Creates a bare element without attributes or content, for callers that fill it
        /// themselves.
        /// </summary>
        private XmlElement CreateXmlElement(PrintType printType)
        {
            return this.doc.CreateElement(printType.ToString());            
        }
        /// <summary>
        /// Reads the Grid attached properties, so the numbers describe the element's place in its
        /// parent Grid; unset values fall back to the WPF defaults of span 1 and index 0.
        /// </summary>
        private List<XmlAttribute> GetCellAttributes(UIElement element)
        {
            List<XmlAttribute> result = new List<XmlAttribute>();

            int columnSpan = Grid.GetColumnSpan(element);
            int rowSpan = Grid.GetRowSpan(element);
            int column = Grid.GetColumn(element);
            int row = Grid.GetRow(element);
            // Example: a control at Grid.Column 2 with no other settings gives ColSpan=1,
            // RowSpan=1, Col=2, Row=0.
            result.Add(this.CreateAttribute(AtributeType.ColSpan, columnSpan.ToString()));
            result.Add(this.CreateAttribute(AtributeType.RowSpan, rowSpan.ToString()));
            result.Add(this.CreateAttribute(AtributeType.Col, column.ToString()));
            result.Add(this.CreateAttribute(AtributeType.Row, row.ToString()));

            return result;
        }
        #endregion

        #endregion

        #region ATTACHMENTS BOX EXTRACTION       
        private XmlElement ExtractAttachmentsBox()
        {
            // The cast throws unless the converted page is a WpBasicPage.
            WpBasicPage basicPage = (WpBasicPage)this.document;

            List<XmlAttribute> attributes;
            XmlElement attachments = this.CreateXmlElement(PrintType.Attachments);
            // The unit of work is disposed when the loop ends, so every attachment name is read
            // while it is open.
            using (WpModelUnitOfWork uow = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {
                // The page's document is attached to the unit of work before its attachments are
                // enumerated.
                uow.Attach(basicPage.WpDocument);
                foreach (Attachment attachedItem in basicPage.WpDocument.Attachments)
                {
                    attributes = new List<XmlAttribute>();
                    attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "Attachment"));
                    attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));
                    // Each attachment becomes one Property of type Attachment whose text is the
                    // file name; with no attachments the element stays empty.
                    attachments.AppendChild(this.CreateXmlElement(PrintType.Property, attributes, (string)attachedItem.Filename));
                }
            }
                        
            return attachments;
        }
        #endregion

        #region PRUEFHANDLUNG EXTRACTION       
        /// <summary>
        /// Parses the given UI element and builds an xml element out of the useful information.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private XmlElement ParseContent(UIElement content)
        {
            XmlElement element = null;

            if (content.IsVisible)
            {
                element = this.CreateXmlElement(PrintType.Property);
                // The is test also matches subclasses, unlike the exact type lists used to reach
                // this method.
                if (content is RichTextBox)
                {
                    element.Attributes.Append(this.CreateAttribute(AtributeType.Format, FormatType.HTML));                                        
                    // The rich text is converted to HTML and stored as CDATA, so its markup is
                    // kept without escaping.
                    XmlCDataSection cDataContent = doc.CreateCDataSection(RichText2HTMLConverter.RichText2HTML((RichTextBox)content));
                    element.AppendChild(cDataContent);
                }
                else if (content is SynRadioCheckBox)
                {
                    SynRadioCheckBox checkbox = content as SynRadioCheckBox;

                    element.Attributes.Append(this.CreateAttribute(AtributeType.TypeOf, "CheckBox"));
                    element.Attributes.Append(this.CreateAttribute(AtributeType.Format, FormatType.Boolean));
                    element.Attributes.Append(this.CreateAttribute(AtributeType.Text, checkbox.Text));
                    // IsChecked is written as text, for example True or False, with the checkbox
                    // caption in the Text attribute.
                    element.InnerText = checkbox.IsChecked.ToString();
                }
                else
                {
                    // The remaining content types are read through reflection on a property named
                    // Text, so every type sent here needs one.
                    string text = (string)content.GetType().GetProperty("Text").GetValue(content, null);               
                    // Any angle bracket marks the text as HTML; for example "a < b" is stored as
                    // HTML CDATA rather than escaped plain text.
                    if (text.Contains("<") ||
                        text.Contains(">"))
                    {
                        // if tags are enclosed in textbox
                        element.Attributes.Append(this.CreateAttribute(AtributeType.Format, FormatType.HTML));                                        
                        XmlCDataSection cDataContent = doc.CreateCDataSection(text);
                        element.AppendChild(cDataContent);
                    }
                    else
                    {
                        element.Attributes.Append(this.CreateAttribute(AtributeType.Format, FormatType.Text));                                        
                        element.InnerText = text;
                    }
                }
            }

            XmlElement cell = null;
            // The Cell check runs even for hidden controls, so a hidden Cell-tagged control still
            // yields an empty Cell holding its Grid position.
            if (WpProperties.GetPrintType(content) == PrintType.Cell)
            {
                cell = CreateXmlElement(PrintType.Cell);
                this.GetCellAttributes(content).ForEach(attribute => cell.Attributes.Append(attribute));
            }
            if (cell != null)
            {                
                if (element != null)
                    cell.AppendChild(element);
                return cell;
            }
            return element;
        }

        #endregion
             
        #region DOCUMENT SIGNATURE       
        /// <summary>
        /// Parses the signature box and builds a structured list of the elements ready for xml.
        /// </summary>
        /// <returns></returns>
        private XmlElement ExtractDocumentSignature()
        {
            List<XmlAttribute> attributes;

            XmlElement signature = CreateXmlElement(PrintType.Signatur);            

            // Only the first signature control on the page is read.
            WpDocumentSignature documentSignature = UIHelper.FindLogicalChildren<WpDocumentSignature>(document).FirstOrDefault();
            if (documentSignature != null)
            {
                // Text boxes are matched by control name; any other name is ignored, and matching
                // names each add a Property.
                IEnumerable<TextBox> textboxes = UIHelper.FindLogicalChildren<TextBox>(documentSignature);
                foreach (TextBox textbox in textboxes)
                {
                    if (textbox.Name == "Ordnerablage")
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "Ordnerablage"));
                        attributes.Add(this.CreateAttribute(AtributeType.Text, "Ordnerablage"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));

                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, textbox.Text));
                    }
                    else if (textbox.Name == "reviewed_von")
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "ReviewedVon"));
                        attributes.Add(this.CreateAttribute(AtributeType.Text, "Reviewed von"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));

                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, textbox.Text));
                    }
                }

                // The finished-state Property is always written when a signature control exists,
                // with the page's IsPageFinished value in Status and the label text, or nothing,
                // as content.
                attributes = new List<XmlAttribute>();
                attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "IstFertigBearbeitet"));
                attributes.Add(this.CreateAttribute(AtributeType.Text, "fertig bearbeitet"));
                attributes.Add(this.CreateAttribute(AtributeType.Status, ((WpBasicPage)document).IsPageFinished.ToString()));
                attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));

                Label fertigLabel = UIHelper.FindLogicalChildren<Label>(documentSignature).FirstOrDefault(l => l.Name == "IsFinishedLabel");
                // The label's text is used only when its Content is a string; otherwise the
                // Property is written with empty content.
                if (fertigLabel != null && fertigLabel.Content != null && fertigLabel.Content is string)
                    signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, (string)fertigLabel.Content));
                else
                    signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, string.Empty));
                    

                // Combo boxes are matched by name like the text boxes, and their displayed Text
                // becomes the content.
                IEnumerable<ComboBox> comboBoxes = UIHelper.FindLogicalChildren<ComboBox>(documentSignature);
                foreach (ComboBox comboBox in comboBoxes)
                {
                    if (comboBox.Name == "bearbeitet_von")
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "BearbeitetVon"));
                        attributes.Add(this.CreateAttribute(AtributeType.Text, "bearbeitet von"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, comboBox.Text));
                    }
                    else if (comboBox.Name == "genehmigt_von")
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "GenehmigtVon"));
                        attributes.Add(this.CreateAttribute(AtributeType.Text, "genehmigt von"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, comboBox.Text));
                    }
                    else if (comboBox.Name == "reviewed_von")
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "ReviewedVon"));
                        attributes.Add(this.CreateAttribute(AtributeType.Text, "reviewed von"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Text));
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, comboBox.Text));
                    }
                                      
                }

                // Date pickers add a Property only when a date is selected, so an empty date
                // leaves no element rather than an empty one.
                IEnumerable<RadDatePicker> datePickers = UIHelper.FindLogicalChildren<RadDatePicker>(documentSignature);
                foreach (RadDatePicker datePicker in datePickers)
                {
                    if (datePicker.Name == "bearbeitet_am" &&
                        datePicker.SelectedDate != null)
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "BearbeitetAm"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Date));
                        // DateTime.ToString without a format uses the current culture, so the
                        // written date format depends on the machine's settings.
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, datePicker.SelectedDate.Value.ToString()));
                    }
                    else if (datePicker.Name == "genehmigt_am" &&
                        datePicker.SelectedDate != null)
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "GenehmigtAm"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Date));
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, datePicker.SelectedDate.Value.ToString()));
                    }
                    else if (datePicker.Name == "reviewed_am" &&
                        datePicker.SelectedDate != null)
                    {
                        attributes = new List<XmlAttribute>();
                        attributes.Add(this.CreateAttribute(AtributeType.TypeOf, "ReviewedAm"));
                        attributes.Add(this.CreateAttribute(AtributeType.Format, FormatType.Date));
                        signature.AppendChild(CreateXmlElement(PrintType.Property, attributes, datePicker.SelectedDate.Value.ToString()));
                    }
                }
            }

            return signature;
        }
        #endregion

        #region HTML
        /// <summary>
        /// Builds the HTML content of the given group box, including the extension answer and its reasoning.
        /// </summary>
        /// <param name="AGroupBox"></param>
        /// <returns></returns>
        private string getContainedHTML(SynGroupBox AGroupBox)
        {
            string html = "";
            string answer = "";

            if (AGroupBox.Visibility == Visibility.Visible)
            {
                RichTextBox richTextBox = UIHelper.FindLogicalChildren<RichTextBox>(AGroupBox).FirstOrDefault();
                html += RichText2HTMLConverter.RichText2HTML(richTextBox);

                // Only the group box named Pruefungserweiterung, compared without regard to case,
                // gets the extra answer and reasoning appended.
                if (AGroupBox.Name.Equals("Pruefungserweiterung", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The checkbox and reason box are searched across the whole page by name, not
                    // only inside the group box.
                    SynRadioCheckBox extensionCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).FirstOrDefault(cb => cb.Name == "cbPruefungserweiterung");
                    if (extensionCheckBox.IsChecked)
                        answer = RichText2HTMLConverter.getHTMLBold("Ja");
                    else
                        answer = RichText2HTMLConverter.getHTMLBold("Nein");

                    // Produces an indented paragraph with a bold Ja or Nein, chosen from the
                    // checkbox, between the group box text and the reasoning HTML.
                    html += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + answer);

                    SynRichTextBox reasonTextBox = UIHelper.FindLogicalChildren<SynRichTextBox>(document).FirstOrDefault(srtb => srtb.Name == "srtbFreiwilligBegruendung");
                    html += RichText2HTMLConverter.RichText2HTML(reasonTextBox);
                }
            }

            return html;
        }
        #endregion
    }
}
