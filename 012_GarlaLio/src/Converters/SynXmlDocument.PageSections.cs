/*
 * Builds parts of an XML export of a WPF page, working on state shared across the partial class:
 * `document`, `bodyNode`, `currentElement`, `keys` and `wpBasicPage`. `StartDocument` creates the
 * `XmlDocument` with its declaration and root element, so it must run before the attribute
 * helpers, which create attributes through `document`. `BuildPageSection` then reshapes already
 * exported nodes for two specific page types, and `ApplyDateDefault` fills an empty date value for
 * a third. Pooled strings and embedded integers supply the keys, texts, counts and grid positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Reports;
using MinoTia;
using System.Xml.Serialization;
using System.Xml.Schema;
using Holders;

namespace GarlaLio.Converters {
    public partial class SynXmlDocument : BaseExport {

        /// <summary>
        /// Does nothing unless `wpBasicPage` is one of the two page types tested below; the two
        /// branches are independent, so a page matching both types would get both.
        /// </summary>
        private void BuildPageSection(XmlElement parentElement, List<XmlElement> UINodesTree, UIElement mainElement) {
            if (wpBasicPage is KontrollRisikoBasicPage) {
                // Any SynGroupBox under mainElement with a null Tag is skipped by the comparison.
                SynGroupBox GrBoxPE = UIHelper.FindLogicalChildren<SynGroupBox>(mainElement).FirstOrDefault(s => s.Tag != null && s.Tag.ToString() == StringPool.ReadPackedString(428838));
                if (GrBoxPE != null) {
                    // The first matching call exports the group box and makes `parentElement` the
                    // `currentElement` target; later calls move nodes into that target instead of
                    // exporting again.
                    if (currentElement == null) {

                        var Table = ExportPage(GrBoxPE, PrintType.NOV_CENTAR);
                        List<XmlElement> UINodesTree2 = new List<XmlElement>();
                        UINodesTree2.Add(Table);
                        // Each wrapped element is inserted before the current first child, so the
                        // list ends up at the front in reverse order: for [a, b], a goes first,
                        // then b goes before a, giving b, a, old children.
                        List<XmlElement> head2 = WrapElements(UINodesTree2);
                        head2.ForEach(q => {
                            parentElement.InsertBefore(q, parentElement.FirstChild);
                        });

                        currentElement = parentElement;
                        // Recording the key in `keys` marks the group box section as already
                        // emitted for the first call.
                        keys.Add(StringPool.ReadPackedString(428838));
                    }
                    else {
                        RegisterElement(StringPool.ReadPackedString(428838), parentElement);
                        // Children are taken from the front and appended in order, so only the
                        // last few remain in `parentElement`; with a limit of N and N+3 children,
                        // the first three move to `currentElement`.
                        while (parentElement.ChildNodes.Count > EmbeddedData.ReadInt32(90144)) {
                            currentElement.AppendChild(parentElement.RemoveChild(parentElement.FirstChild));
                        }
                    }
                }
            }

            if (wpBasicPage is InhaerentesRisikoZielePageGuV) {
                // All three guards must hold before the table is replaced: enough children, a
                // TABLE element at the checked position, and a child with the expected child
                // count. The indices come from embedded data, so a layout change that shifts them
                // silently skips this branch.
                if (parentElement.ChildNodes.Count > EmbeddedData.ReadInt32(90148)) {
                    if (parentElement.ChildNodes[EmbeddedData.ReadInt32(90152)].Name == PrintType.TABLE.ToString()) {
                        if (parentElement.ChildNodes[EmbeddedData.ReadInt32(90160)].ChildNodes.Count == EmbeddedData.ReadInt32(90164)) {
                            XmlNode table = parentElement.ChildNodes[EmbeddedData.ReadInt32(90168)];
                            // `RemoveAll` clears both the child nodes and the attributes of the
                            // existing table, so the rows built below fully replace its content.
                            table.RemoveAll();
                            TextBlock txt = null;

                            // The first row has four cells: three pooled labels followed by the
                            // name of the currently signed-in operating-system user.
                            XmlElement chelem = CreateElement(PrintType.TR);
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = StringPool.ReadPackedString(428911) };
                            // The Grid attached properties are set on a detached `TextBlock`
                            // before it is passed to `ExportElement`; the block is never added to
                            // a `Grid` here.
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90180));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90184));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90188));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90192));
                            XmlNode childNodeAmd = chelem.AppendChild(ExportElement(txt));
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = StringPool.ReadPackedString(428956) };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90200));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90204));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90208));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90212));
                            XmlNode childNodeAdr = chelem.AppendChild(ExportElement(txt));
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = StringPool.ReadPackedString(428991) };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90220));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90224));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90228));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90232));
                            chelem.AppendChild(ExportElement(txt));
                            // `Environment.UserName` is read at export time, so the exported value
                            // depends on the account running the program.
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = Environment.UserName };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90240));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90244));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90248));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90252));
                            chelem.AppendChild(ExportElement(txt));
                            XmlNode childNodeKup = table.AppendChild(chelem);

                            // The second row has five cells: two empty cells, two pooled labels,
                            // then one more empty cell.
                            XmlElement chelem2 = CreateElement(PrintType.TR);
                            txt = new TextBlock { Text = "" };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90260));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90264));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90268));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90272));
                            chelem2.AppendChild(ExportElement(txt));
                            txt = new TextBlock { Text = "" };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90276));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90280));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90284));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90288));
                            chelem2.AppendChild(ExportElement(txt));
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = StringPool.ReadPackedString(226061) };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90296));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90300));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90304));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90308));
                            XmlNode childNodeAdr2 = chelem2.AppendChild(ExportElement(txt));
                            txt = new TextBlock { TextAlignment = TextAlignment.Left, Text = StringPool.ReadPackedString(226083) };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90316));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90320));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90324));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90328));
                            chelem2.AppendChild(ExportElement(txt));
                            txt = new TextBlock { Text = "" };
                            Grid.SetRow(txt, EmbeddedData.ReadInt32(90332));
                            Grid.SetColumn(txt, EmbeddedData.ReadInt32(90336));
                            Grid.SetRowSpan(txt, EmbeddedData.ReadInt32(90340));
                            Grid.SetColumnSpan(txt, EmbeddedData.ReadInt32(90344));
                            chelem2.AppendChild(ExportElement(txt));
                            table.AppendChild(chelem2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes `value` only when it is null or empty and the page is a
        /// `GrundlegendeFestlegungenPage`; in that case a pooled default replaces it, and `ref`
        /// lets the caller see the new value. `datePicker` is not read.
        /// </summary>
        private void ApplyDateDefault(DatePicker datePicker, ref string value) {
            if (string.IsNullOrEmpty(value)) {
                if (wpBasicPage is GrundlegendeFestlegungenPage) {
                    value = StringPool.ReadPackedString(36616);
                }
            }
        }

        private void StartDocument(DependencyObject mainElement) {

            // The method throws only when both `document` and `bodyNode` are already set. If
            // `document` exists but `bodyNode` is null, a new document replaces the old one.
            if (document != null && bodyNode != null) {
                throw new Exception(StringPool.ReadPackedString(429074));
            }
            else {
                document = new XmlDocument();
            }

            // The XML declaration is appended before the root, because `XmlDocument` only accepts
            // a declaration as its first node.
            XmlNode wbFilter = document.AppendChild(document.CreateXmlDeclaration(StringPool.ReadPackedString(429153), StringPool.ReadPackedString(429160), string.Empty));

            XmlElement wfHTML = document.CreateElement(StringPool.ReadPackedString(387388));
            Type t = null;
            // A wrapper reports the type of the page it stands for through `PageType`; any other
            // object reports its own runtime type. Only the short type name is written.
            if (mainElement is WpBasicPageWrapper) {
                t = ((WpBasicPageWrapper)mainElement).PageType;
            }
            else {
                t = mainElement.GetType();
            }
            wfHTML.Attributes.Append(MakeAttribute(AtributeType.TYPE, t.Name));
            Nullable<bool> isHorzontaly = WpSoftUtil.CheckIsHorizontal.IsChecked;
            // Center alignment is added only when the checkbox is checked (true); unchecked
            // (false) and indeterminate (null) both leave the root without an align attribute.
            if (isHorzontaly.HasValue) {
                isHorzontaly = WpSoftUtil.CheckIsHorizontal.IsChecked;
                if (isHorzontaly.Value) {
                    XmlAttribute widthElement = wfHTML.Attributes.Append(CreateAlignAttribute(TextAlignment.Center));
                }
            }
            // `bodyNode` is set last, so after a successful call the next call to `StartDocument`
            // throws.
            bodyNode = document.AppendChild(wfHTML);
        }

        /// <summary>
        /// The attribute name is the enum member name `align` and the value is the alignment's
        /// name, for example `Center`.
        /// </summary>
        private XmlAttribute CreateAlignAttribute(TextAlignment _alignment) {
            var atb = document.CreateAttribute(AtributeType.align.ToString());
            atb.InnerText = _alignment.ToString();
            return atb;
        }

        /// <summary>
        /// Both the attribute name and its text are enum member names, for example a `FormatType`
        /// member written as its identifier rather than its numeric value.
        /// </summary>
        private XmlAttribute CreateTypeAttribute(AtributeType atributeType, FormatType inerText) {
            var atb = document.CreateAttribute(atributeType.ToString());
            atb.InnerText = inerText.ToString();
            return atb;
        }
    }
}
