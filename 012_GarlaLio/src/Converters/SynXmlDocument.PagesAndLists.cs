/*
 * Turns parts of a WPF visual tree into XML print elements. ExportPage creates a page element and
 * registers it under the element's print name. It then exports each child through ExportElement,
 * skipping over a lone Grid wrapper and lifting the contents of child-form-name containers
 * straight onto the page. CollectTreeViewElements and CollectListBoxElements each return a
 * one-element list for an items control. The list-box path reads realized item containers when the
 * plain child walk finds nothing. BuildDataGridPanel emits no XML; it rebuilds a DataGrid's
 * visible columns and rows as a StackPanel of Border cells tagged with print type, order and
 * column attached values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using MinoTia;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        #region XmlElement ExportElement(UIElement element)
        /// <summary>
        /// Builds a Form element, appending attributes from BuildPrintAttributes first and then the
        /// child elements from BuildElements.
        /// </summary>
        private XmlElement ExportElement(UIElement element)
        {
            var target = this.CreateElement(PrintType.Form);

            BuildPrintAttributes(element).ForEach(a => target.Attributes.Append(a));
            BuildElements(element).ForEach(e => target.AppendChild(e));

            return target;
        }
        #endregion

        private XmlElement ExportPage(UIElement element, PrintType printType)
        {
            // Unknown and ChildFormName are both written as ChildForm, so a page element never
            // carries the name-only type.
            if (printType == PrintType.Unknown || printType == PrintType.ChildFormName)
                printType = PrintType.ChildForm;
            var page = this.CreateElement(printType);

            // Registration happens before any child is exported and is keyed by the element's
            // print name.
            RegisterElement(PrintControls.GetPrintName(element), page);

            // Only Landscape adds the orientation attribute; any other format leaves it off.
            if (PrintControls.GetPrintFormat(element) == PrintFormat.Landscape)
            {
                var formatAttribute = MakeAttribute(AtributeType.Orientation, "FORMAT_VALUE");
                page.Attributes.Append(formatAttribute);
            }

            //Collect controls
            var AllChildEle = AllChildren(element);
            var startAt = 0;
            var lastStart = 0;

            // A page whose sole child is a Grid is treated as a layout wrapper: the Grid's
            // children are exported instead, and the Grid itself gets no element.
            if (AllChildEle.Count == 1 && AllChildEle[0] is Grid)
            {
                AllChildEle = AllChildren((Grid)AllChildEle[0], out startAt, out lastStart);
            }

            foreach (var e in AllChildEle)
            {
                var printT = GetPrintType(e);
                // A child-form-name element gets no element of its own; its children, also
                // unwrapped from a lone Grid, are appended directly to this page, flattening one
                // level.
                if (printT == PrintType.ChildFormName)
                {
                    var tlitem = AllChildren(e);
                    if (tlitem.Count == 1 && tlitem[0] is Grid)
                    {
                        tlitem = AllChildren((Grid)tlitem[0], out var lSt, out var lWldStrt);
                    }
                    tlitem.ForEach(c => page.AppendChild(ExportElement(c)));
                }
                else
                {
                    page.AppendChild(ExportElement(e));
                }
            }

            return page;
        }

        /// <summary>
        /// Passes straight through to BuildReportElements.
        /// </summary>
        private List<XmlElement> GetSectionElements(UIElement element)
        {
            return BuildReportElements(element);
        }

        private List<XmlElement> CollectTreeViewElements(UIElement element)
        {
            var nodes = new List<XmlElement>();
            if (element is TreeView)
            {
                TreeView views = (TreeView)element;
                IEnumerable items = null;

                // A set ItemsSource wins; otherwise the ItemsSource binding is evaluated against
                // the DataContext, and items stays null when there is no binding or no
                // DataContext, yet HanddleTreeview is still called.
                if (views.ItemsSource != null) items = views.ItemsSource;
                else
                {
                    var bindingExpr = views.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                    if (bindingExpr != null && views.DataContext != null)
                    {
                        items = bindingExpr.GetPropetyValue(views.DataContext) as IEnumerable;
                    }
                }

                nodes.Add(this.HanddleTreeview(views, items));
            }
            else
            {
                // A non-TreeView becomes a single GenerateForm element, so the list always holds
                // exactly one node.
                nodes.Add(this.GenerateForm(element));
            }
            return nodes;
        }

        #region UIElement BuildDataGridPanel(DataGrid dataGird)
        private UIElement BuildDataGridPanel(DataGrid dataGird)
        {
            // Hidden columns are dropped, and a column's index in this filtered list becomes its
            // PrintConstraint, so no gaps appear: with A hidden and B, C visible, B gets 0 and C
            // gets 1.
            var vMaxColumns = dataGird.Columns.Where(x => x.Visibility == Visibility.Visible).ToList();
            List<object> vMaxItems = null;
            // ItemsSource is preferred over Items; if neither yields a list, an empty StackPanel
            // is returned.
            if (dataGird.ItemsSource != null)
                vMaxItems = dataGird.ItemsSource.Cast<object>().ToList();
            else if (dataGird.Items != null)
                vMaxItems = dataGird.Items.Cast<object>().ToList();

            var vMainStackPanel = new StackPanel();

            if (vMaxItems != null)
            {
                int vHeaderRows = 0;

                // Any visibility other than None, including row-headers-only, adds the header row
                // and raises vHeaderRows to 1.
                if (dataGird.HeadersVisibility != DataGridHeadersVisibility.None)
                {
                    var vHeadSynGroupBox = new SynGroupBox();
                    vHeadSynGroupBox.SetValue(PrintControls.PrintType, PrintType.TableHeader);

                    var vHeadGrid = new Grid();

                    for (int j = 0; j < vMaxColumns.Count; j++)
                    {
                        var vHeadColumn = vMaxColumns[j];
                        var vBordering = new Border();
                        vBordering.SetValue(TextBlock.FontSizeProperty, 16);
                        vBordering.SetValue(PrintControls.PrintType, PrintType.TableHeadCell);
                        vBordering.SetValue(PrintControls.PrintConstraint, j);
                        // Header cells always get PrintOrder 0.
                        vBordering.SetValue(PrintControls.PrintOrder, 0);

                        var vBindingText = new TextBlock();
                        vBindingText.Text = vHeadColumn.Header?.ToString() ?? "";
                        vBordering.Child = vBindingText;

                        vHeadGrid.Children.Add(vBordering);
                    }

                    vHeadSynGroupBox.Child = vHeadGrid;
                    vMainStackPanel.Children.Add(vHeadSynGroupBox);
                    vHeaderRows += 1;
                }

                // Each item becomes one SynGroupBox holding a Grid with one Border per visible
                // column.
                for (int j = 0; j < vMaxItems.Count; j++)
                {
                    var vMaxItem = vMaxItems[j];
                    var vSynGroupBox = new SynGroupBox();
                    var vGrid = new Grid();

                    for (int i = 0; i < vMaxColumns.Count; i++)
                    {
                        var vColumn = vMaxColumns[i];
                        var vBordering = new Border();
                        vBordering.SetValue(TextBlock.FontSizeProperty, 16);
                        // Data rows follow the header in order: with a header the third item (j =
                        // 2) gets order 3, without one it gets 2.
                        vBordering.SetValue(PrintControls.PrintOrder, j + vHeaderRows);
                        vBordering.SetValue(PrintControls.PrintType, PrintType.TableCell);
                        vBordering.SetValue(PrintControls.PrintConstraint, i);

                        // Text columns evaluate their binding against the item, and null shows as
                        // empty text; template columns load a fresh cell template with the item as
                        // DataContext; any other column type leaves the Border empty.
                        if (vColumn is DataGridTextColumn vTextColumn)
                        {
                            var vBind = vTextColumn.Binding.GetValue(vMaxItem);

                            var vBindingText = new TextBlock() { Text = vBind == null ? "" : vBind.ToString() };

                            vBordering.Child = vBindingText;
                        }
                        else if (vColumn is DataGridTemplateColumn vGridTemplateColumn)
                        {
                            var vView = vGridTemplateColumn.CellTemplate.LoadContent();
                            if (vView is FrameworkElement vViewElement)
                                vViewElement.DataContext = vMaxItem;

                            vBordering.Child = vView as UIElement;
                        }

                        vGrid.Children.Add(vBordering);
                    }

                    vSynGroupBox.Child = vGrid;
                    vMainStackPanel.Children.Add(vSynGroupBox);
                }
            }
            return vMainStackPanel;
        }
        #endregion

        #region List<XmlElement> CollectListBoxElements(UIElement element)
        private List<XmlElement> CollectListBoxElements(UIElement element)
        {
            var xmlElements = new List<XmlElement>();
            // A single List element collects everything, and it is returned even when it ends up
            // with no children.
            var listElement = this.CreateElement(PrintType.List);

            foreach (var child in AllChildren(element))
            {
                foreach (var childElement in BuildElements(child))
                {
                    listElement.AppendChild(childElement);
                }
            }

            // Realized containers are read only when the ordinary child walk produced no elements.
            if (listElement.ChildNodes.Count == 0)
            {
                var listBox = element as ListBox;
                if (listBox != null)
                {
                    foreach (var item in listBox.ItemContainerGenerator.Items)
                    {
                        // Items with no generated container, such as ones never realized, are
                        // skipped.
                        var container = listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                        if (container == null)
                            continue;

                        var presenter = this.FindChild<ContentPresenter>(container);
                        if (presenter == null)
                            continue;

                        foreach (var control in UIHelper.FindChildren<UIElement>(presenter).Where(IsElementIncluded))
                        {
                            var controlElement = ConvertControl(control);
                            // Converted controls with empty InnerText are left out of the list.
                            if (!string.IsNullOrEmpty(controlElement.InnerText))
                            {
                                listElement.AppendChild(controlElement);
                            }
                        }
                    }
                }
            }

            xmlElements.Add(listElement);
            return xmlElements;
        }
        #endregion
    }
}
