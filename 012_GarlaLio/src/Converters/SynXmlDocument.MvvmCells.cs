using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Holders;
using MinoTia;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : GarlaLio.Reports.BaseExport
    {
        /// <summary>
        /// Erzeugt das Cell-Ntoden gemäß der angegebenen Parameter
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <returns></returns>
        protected XmlElement MvvmCreateCell(int col, int row, int colSpan, int rowSpan)
        {
            // Builds the bare table cell that every text and checkbox cell starts from. Span and
            // position values go in unchanged; zero or negative values are not checked here.
            XmlElement xCell = CreateElement(PrintType.TableCell);
            List<XmlAttribute> atts = StaticHolder0873.Call();
            Truss.Invoke(atts, MakeAttribute(AtributeType.ColSpan, NodeFinder.ToText(ref colSpan)));
            Truss.Invoke(atts, MakeAttribute(AtributeType.RowSpan, NodeFinder.ToText(ref rowSpan)));
            Truss.Invoke(atts, MakeAttribute(AtributeType.Column, NodeFinder.ToText(ref col)));
            Truss.Invoke(atts, MakeAttribute(AtributeType.Row, NodeFinder.ToText(ref row)));
            // Attributes are appended in list order, so the cell always carries ColSpan, RowSpan,
            // Column, Row in that sequence.
            AttributeListWalker.Invoke(atts, xa =>
            {
                xCell.Attributes.Append(xa);
            });

            return xCell;
        }


        /// <summary>
        /// Erzeugt den Parent-Node der Zelle und hängt dann eine SynRichTextBox dort dran.
        /// </summary>
        /// <param name="col">Spalten-Index</param>
        /// <param name="row">Zeilen-Index</param>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        protected XmlElement MvvmCreateTextCell(int col, int row, int colSpan, int rowSpan, List<byte> text)
        {
            // Starts from the shared cell so rich-text cells get the same span and position
            // attributes as every other cell.
            XmlElement xCell = SingletonSlot53.Call(this, col, row, colSpan, rowSpan);
            SynRichTextBox xRtb = SelfHolder0502.Call();
            // The byte list is handed to the box as its content; this method does not check it for
            // null or empty.
            SingletonHolder88.Invoke(xRtb, MarkerHolder.Invoke(text));

            // The Loaded event is raised on the box before it is serialized. Whatever the box does
            // on load must already have happened when ElementToXmlNode runs, so this call has to
            // stay ahead of the conversion.
            StaticHolder732.Invoke(xRtb, InstanceHolder1067.Call(FrameworkElement.LoadedEvent));

            // RTB in XmlNode überführen
            XmlNode setTB = InstanceHolder232.Invoke(xCell, ElementToXmlNode(xRtb));

            // The cell is returned with the serialized box as its child; the node returned by the
            // append is not needed.
            return xCell;
        }



        /// <summary>
        /// Erzeugt den Parent-Node der Zelle und hängt dann eine einen TextBlock dort dran.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <param name="text"></param>
        /// <param name="alignment"></param>
        /// <param name="weight"></param>
        /// <param name="smallText"></param>
        /// <param name="smallAlignment"></param>
        /// <param name="smallWeight"></param>
        /// <returns></returns>
        protected XmlElement MvvmCreateTextCell(int col, int row, int colSpan, int rowSpan, string text, TextAlignment alignment, FontWeight weight, string smallText, TextAlignment smallAlignment, FontWeight smallWeight)
        {

            // Main text block first; any secondary text is appended after it, so the main text
            // always comes first in the cell.
            XmlElement xCell = SingletonSlot53.Call(this, col, row, colSpan, rowSpan);

            TextBlock xB = ComponentHolder3.Call();
            SharedHolder1223.Invoke(xB, weight);
            SharedHolder1263.Invoke(xB, alignment);
            TextBlockText.Set(xB, text);

            XmlNode xb = InstanceHolder232.Invoke(xCell, ElementToXmlNode(xB));
            // Only null skips the secondary text. An empty string still produces the smaller block
            // and the extra run node.
            if (smallText != null)
            {
                TextBlock s = ComponentHolder3.Call();
                // The secondary block differs from the main one only by the font size set here,
                // which makes it the smaller text.
                SecretSealer.Invoke(s, EmbeddedData.ReadDouble(92568));
                SharedHolder1223.Invoke(s, smallWeight);
                SharedHolder1263.Invoke(s, smallAlignment);
                TextBlockText.Set(s, smallText);

                XmlNode setTb2 = InstanceHolder232.Invoke(xCell, ElementToXmlNode(s));

                // Besides the small text block, a separate run node is added whose content wraps
                // smallText between two pooled strings. Its text is set empty first, so the
                // appended node is its only content.
                XmlNode xTitelRun = InstanceHolder132.Invoke(xCell);
                SingletonSlot83.Invoke(xTitelRun, "");
                XmlNode xtTitelRun = InstanceHolder232.Invoke(xTitelRun, StaticHolder0143.Invoke(this.document, ThreeValueConcat.Concat(StringPool.ReadPackedString(430530), smallText, StringPool.ReadPackedString(430662))));
                // Marks the run node with a fixed attribute name and format value taken from the
                // embedded table.
                SingletonHolder0833.Invoke(StaticHolder1156.Invoke(XmlNodeAttributes.GetAttributes(xTitelRun), ((AtributeType)EmbeddedData.ReadInt32(92576)).ToString()), ((FormatType)EmbeddedData.ReadInt32(92580)).ToString());
            }


            return xCell;
        }


        /// <summary>
        /// Erzeugt die Zelle mit dem Text in einer Überschriftenlayout oben links.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <param name="text"></param>
        /// <param name="alignment"></param>
        /// <returns></returns>
        protected XmlElement MvvmCreateTextCell(int col, int row, int colSpan, int rowSpan, string text, TextAlignment alignment = TextAlignment.Left)
        {
            // Shortcut overload: the caller gives only text and alignment, and the weight comes
            // from Coaming.
            return InstanceHolder06710.Call(this, col, row, colSpan, rowSpan, text, alignment, Coaming.Call());
        }


        /// <summary>
        /// Erzeugt die Zelle mit dem Text in einer Überschriftenlayout oben links.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <param name="text"></param>
        /// <param name="alignment"></param>
        /// <returns></returns>
        protected XmlElement MvvmCreateTextCell(int col, int row, int colSpan, int rowSpan, string text, TextAlignment alignment, FontWeight weight)
        {
            // Passes null as smallText, so no secondary text is produced. The center alignment
            // given with it is never used.
            return LookupTable.Call(this, col, row, colSpan, rowSpan, text, alignment, weight, null, TextAlignment.Center, Coaming.Call());
        }




        /// <summary>
        /// Erzeugt ein kleines Kontrollkästchen für die Auswahl: Ja.
        /// </summary>
        /// <param name="isJa"></param>
        /// <param name="orientation"></param>
        /// <returns></returns>
        protected List<XmlElement> MvvmCreateYesCells(bool isJa, Orientation orientation = Orientation.Horizontal)
        {
            // Zelle JA
            // ---------
            XmlElement xCellJa=null;
            // Returns a list even for the single yes box, so callers can treat it like the yes/no
            // result.
            List<XmlElement> xCellsCheckbox = BadgeResolver.Call();
            xCellJa = CreateElement(PrintType.TableCell);

            // Zelle 1 => JA
            XmlAttribute xaCbJaWidth = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), MakeAttribute(AtributeType.Width, StringPool.ReadPackedString(428140)));
            // The format is always the checked small checkbox. Whether the box shows as ticked
            // comes from isJa, set below, not from this format.
            XmlAttribute xaCbJaFormat = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), CreateTypeAttribute(AtributeType.Format, FormatType.CheckboxSmallChecked));
            // The orientation name is stored as text on the cell for the layout to read.
            XmlAttribute xaCbJaOrientation = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), MakeAttribute(AtributeType.Data, orientation.ToString()));
            InstanceHolder10213.Invoke(xCellJa, Holder129.Call(ref isJa));

            StaticHolder522.Invoke(xCellsCheckbox, xCellJa);

            return xCellsCheckbox;
        }



        /// <summary>
        /// Erzeugt zwei nebeneinander liegende ODER untereinander liegende kleine Kontrollkästchen für die Auswahl: Ja/Nein.
        /// </summary>
        /// <param name="isJa"></param>
        /// <param name="isNein"></param>
        /// <param name="orientation"></param>
        /// <returns></returns>
        protected List<XmlElement> MvvmCreateYesNoCells(bool isJa, bool isNein, Orientation orientation = Orientation.Horizontal)
        {
            // Zelle JA
            // ---------
            XmlElement xCellJa, xCellNein=null;
            List<XmlElement> xCellsCheckbox = BadgeResolver.Call();
            // Both cells use the same width string, so the two boxes line up whether they sit side
            // by side or stacked.
            xCellJa = CreateElement(PrintType.TableCell);

            // Zelle 1 => JA
            XmlAttribute xaCbJaWidth = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), MakeAttribute(AtributeType.Width, StringPool.ReadPackedString(428140)));
            XmlAttribute xaCbJaFormat = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), CreateTypeAttribute(AtributeType.Format, FormatType.CheckboxSmallChecked));
            XmlAttribute xaCbJaText = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), MakeAttribute(AtributeType.Data, StringPool.ReadPackedString(44547)));
            XmlAttribute xaCbJaOrientation = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellJa), MakeAttribute(AtributeType.Data, orientation.ToString()));
            InstanceHolder10213.Invoke(xCellJa, Holder129.Call(ref isJa));

            // The yes cell is added before the no cell. Callers that place the cells by index
            // depend on this order.
            StaticHolder522.Invoke(xCellsCheckbox, xCellJa);


            // Zelle NEIN
            // -----------
            xCellNein = CreateElement(PrintType.TableCell);

            // Zelle NEIN
            XmlAttribute xaCbNeinWidth = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellNein), MakeAttribute(AtributeType.Width, StringPool.ReadPackedString(428140)));
            // Same checked format as the yes cell; only isNein tells the two states apart.
            XmlAttribute xaCbNeinFormat = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellNein), CreateTypeAttribute(AtributeType.Format, FormatType.CheckboxSmallChecked));
            XmlAttribute xaCbNeinText = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellNein), MakeAttribute(AtributeType.Data, StringPool.ReadPackedString(93881)));
            XmlAttribute xaCbNeinOrientation = XmlAttributeAppend.Append(XmlNodeAttributes.GetAttributes(xCellNein), MakeAttribute(AtributeType.Data, orientation.ToString()));
            // isJa and isNein are independent, so both, one or neither box can come out checked.
            InstanceHolder10213.Invoke(xCellNein, Holder129.Call(ref isNein));

            StaticHolder522.Invoke(xCellsCheckbox, xCellNein);

            return xCellsCheckbox;
        }



    }
}
