/*
 * Exports a document page to XML by walking its visual tree, turning recognised controls into XML
 * elements under a shared body node, and saving the result. Export runs in three stages: it
 * collects and appends elements, then detaches those registered under the names in keys, then adds
 * empty text rows to each section and saves. CollectElements picks a builder for each visible
 * control by its print type and recurses into frames and row-only containers. The document and
 * body node are created once and reused, so later exports first empty the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace GarlaLio.Converters
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using Expressions;
	using Holders;
	using MVVM.ViewModel;
	using Reports;

	public partial class SynXmlDocument : BaseExport
	{
		/// <summary>
		/// Guards StartDocument so that the document and bodyNode are built only on the first
		/// Export; later calls reuse them.
		/// </summary>
		private bool isInitialized = false;
		private XmlDocument document = null;
		private XmlNode bodyNode = null;
		private List<XmlElement> pendingElements = null;
		private XmlElement currentElement = null;
		private List<XmlElement> exportedElements = null;
		private string currentSection;

		private GarlaLio.MVVM.ViewModel.ViewModelBase viewModel = null;
		private int currentIndex;

		protected const int _mvvmTab2Cols = 8;
		private bool impactFound = false;

		private readonly char nodeSeparator =
			Convert.ToChar(EmbeddedData.ReadInt32(93148));

		/// <summary>
		/// Словарь c выборками данных
		/// </summary>
		private readonly Dictionary<string, HashSet<XmlElement>> elementsByKey =
				new Dictionary<string, HashSet<XmlElement>>();

		/// <summary>
		/// Names whose registered elements are detached from the tree in stage 1 of Export; the
		/// empty name is dropped before use.
		/// </summary>
		private readonly HashSet<string> keys = new HashSet<string>();

		private readonly List<XmlElement> allElements = 
				new List<XmlElement>();

		public SynXmlDocument(GarlaLio.Documents.WpBasicPage document,
			SynXMLDocumentParams documentParams) : base(document, documentParams) { }

		/// <summary>
		/// Экспорт страницы документа в Xml
		/// </summary>
		public override bool Export(string outputFileName)
		{
			bool result = false;
			pendingElements = null;

			// Both collections are cleared so that selections from an earlier export cannot remove
			// nodes from this one.
			elementsByKey.Clear();
			keys.Clear();

			// 0. Создаем корневой узел
			if (!isInitialized)
			{
				StartDocument(wpBasicPage);
				isInitialized = true;
			}
			else
			{
				// On repeat exports the body is emptied child by child, so the output holds only
				// the current page.
				while (bodyNode.HasChildNodes)
				{
					bodyNode.RemoveChild(bodyNode.FirstChild);
				}
			}

			#region 1. Заполняем  словарь данных

			BindControls(wpBasicPage);
			
			ResetElement(wpBasicPage);
			
			AppendElements(CollectElements(wpBasicPage));
			
			if (currentOptions != null && currentOptions.IsAnyCheck())
			{
				AppendElements(BuildAttachmentElements());
			}

			// Empty names never reach elementsByKey, because RegisterElement ignores them.
			keys.Remove(string.Empty);
			
			foreach (var key in keys)
			{
				if (elementsByKey.ContainsKey(key))
				{
					foreach (var element in elementsByKey[key])
					{
						XmlNode parent = element.ParentNode;

						// An element already detached, or never attached, has no parent and is
						// skipped rather than removed twice.
						if (parent == null)
						{ continue;	}

						XmlNode x = parent.RemoveChild(element);
					}
				}
			}

			#endregion

			#region 2. Обходим дерево entity и заполняем (раздел текст исходного документа)

			var sectionPath =
					string.Concat(
							PrintType.DomDocument.ToString(),
							StringPool.ReadPackedString(23839),
							PrintType.Section.ToString());

			// A null result ends the export with false before anything is appended to the page or
			// saved.
			XmlNodeList sections = bodyNode.SelectNodes(sectionPath);

			if (sections == null)
			{ return result; }

			foreach (XmlNode section in sections)
			{
				var f =
						string.Concat(
								StringPool.ReadPackedString(427842),
								AtributeType.Header.ToString(),
								StringPool.ReadPackedString(38582));

				XmlNodeList header = section.SelectNodes(string.Concat(StringPool.ReadPackedString(427849), f));

			    // The section is processed only when its header query matched at least one node.
			    if (header == null || header.Count != 0)
			    {
				    var textBlock = new TextBlock(new Run());
				    // h serves as a template only; clones of it are inserted below, so the same
				    // node is never placed in two spots.
				    XmlElement h = CreateTextElement(textBlock);

				    string[] attrs = new string[7];
				    attrs[0] = StringPool.ReadPackedString(427842);
				    attrs[1] = AtributeType.Style.ToString();
				    attrs[2] = StringPool.ReadPackedString(427874);
				    attrs[3] = FormatType.Normal.ToString();
				    attrs[4] = StringPool.ReadPackedString(427879);
				    attrs[5] = f;
				    attrs[6] = StringPool.ReadPackedString(427926);

					string xf = string.Concat(attrs);

				    XmlNodeList indexes = section.SelectNodes(xf);

				    if (indexes != null && indexes.Count > 1)
				    {
				        // Takes the next-to-last match: with three matches this is Item(1), and
				        // the new row goes right after it.
				        XmlNode last = indexes.Item(indexes.Count - 2);
				        XmlElement z = CreateElement(PrintType.NewRow);
				        XmlAttribute t = z.Attributes.Append(CreateTypeAttribute(AtributeType.Height, FormatType.Double));
				        z.AppendChild(h.Clone());
				        XmlNode parent = last.ParentNode;

				        if (parent != null) { parent.InsertAfter(z, last); }
				    }

				    // With header null the null-conditional yields null, so nothing is appended;
				    // otherwise the clone goes into the first header only if it already has
				    // children.
				    if (header?.Item(0).FirstChild != null)
				    {
				        XmlNode appended = header.Item(0).AppendChild(h.Clone());
				    }
			    }
			}

			#endregion

			#region 3. Сохранение документа

			var page = wpBasicPage as GarlaLio.Documents.WpBasicPage;

			if (page != null)
			{
				page.AppendChild(bodyNode);
			}

			// The file is written, and true returned, only when a file name is given; the page
			// still receives the body either way.
			if (!string.IsNullOrEmpty(outputFileName))
			{
				document.Save(outputFileName);
				result = true;
			}

			#endregion

			return result;
		}

		#region Helpers

		/// <summary>
		/// Adds an element to the set for its name; a duplicate element is ignored by the HashSet
		/// and an empty name registers nothing.
		/// </summary>
		private void RegisterElement(string nodeName, XmlElement xmlElement)
		{
			if (string.IsNullOrEmpty(nodeName)) { return; }

			if (!elementsByKey.ContainsKey(nodeName))
			{ elementsByKey[nodeName] = new HashSet<XmlElement>(); }

			bool v = elementsByKey[nodeName].Add(xmlElement);
		}

		/// <summary>
		/// Добавление xml-элемента в корневой узел
		/// </summary>
		/// <param name="node">Добавляемый элемент</param>
		private void AppendElement(XmlElement node)
		{
			if (node != null)
			{
				XmlNode append = bodyNode.AppendChild(node);
			}
		}

		/// <summary>
		/// Null entries are skipped by AppendElement, but the list itself must not be null.
		/// </summary>
		private void AppendElements(List<XmlElement> nodes)
		{
			nodes.ForEach(AppendElement);
		}

		/// <summary>
		/// Разбираем mvvm page (samlPage)
		/// </summary>
		/// <param name="visualElement">
		/// Графическое представление согласно иерархии элементов
		/// от describe страницы документа (mvvmPage)
		/// </param>
		private List<XmlElement> CollectElements(DependencyObject visualElement)
		{
			var result = new List<XmlElement>();

			// Only the visible children are converted; each yields zero or more elements in visual
			// order.
			List<UIElement> visibleElements = GetVisibleElements(visualElement);

			foreach (UIElement visibleElement in visibleElements)
			{
				var o = GetElementPrintType(visibleElement);
				XmlElement mvvmTable = null;

				switch (o)
				{
					case PrintType.GroupBox:
						{
							var frame = visibleElement as Frame;
							GarlaLio.Documents.WpBasicPage frameContent = null;

							if (frame != null)
							{
								frameContent = frame.Content as GarlaLio.Documents.WpBasicPage;
							}

							// A frame hosting another page becomes one GroupBox element wrapping
							// that page's converted children; any other group box goes through
							// BuildElements.
							if (frame != null && frameContent != null)
							{
								var xmlNode = CreateElement(o);

								CollectElements(frameContent)
								  .ForEach((xmlElement) => xmlNode.AppendChild(xmlElement));

								result.Add(xmlNode);
							}
							else
							{
								result.AddRange(BuildElements(visibleElement));
							}

							break;
						}
					case PrintType.TabItem:
						{
							result.Add(CreateFolderElement(visibleElement, o));
							break;
						}
					case PrintType.StackPanel:
					case PrintType.Grid:
					case PrintType.ScrollViewer:
						result.AddRange(BuildPanelElements(visibleElement));
						break;
					case PrintType.Text:
					case PrintType.FormattedText:
					case PrintType.RowFieldName:
						result.Add(CreateNamedElement(visibleElement, o));
						break;
					case PrintType.GroupFieldName:
					case PrintType.StringFilterComboBox:
						{
							mvvmTable = CreateNamedElement(visibleElement, o);

							// Elements with no children are dropped, so empty groups and filter
							// boxes leave no trace in the output.
							if (mvvmTable == null || mvvmTable.ChildNodes.Count <= 0)
							{ break; }

							result.Add(mvvmTable);
							break;
						}
					case PrintType.ColumnFilterPanel:
					case PrintType.CheckBox:
						{
							// mvvmTable is declared inside the loop and is null here, so each such
							// control gets its own MvvmTable wrapper.
							if (mvvmTable == null)
							{
								mvvmTable = CreateElement(PrintType.MvvmTable);
								result.Add(mvvmTable);
							}

							XmlNode x = mvvmTable.AppendChild(CreateNamedElement(visibleElement, o));
							break;
						}
					case PrintType.DataGrid:
						result.Add(BuildFormXml(visibleElement));
						break;
					case PrintType.Expander:
						result.AddRange(GetSectionElements(visibleElement));
						break;
					case PrintType.TreeView:
						result.AddRange(CollectTreeViewElements(visibleElement));
						break;
					default:
						{
							var format = GetXmlFormat(visibleElement);

							// RowOnly containers add no element of their own; their children are
							// collected recursively and appended at this level.
							if (format != PrintFormat.RowOnly)
							{
								result.AddRange(BuildElements(visibleElement));
							}
							else
							{
								result.AddRange(CollectElements(visibleElement));
							}

							break;
						}
				}
			}

			return result;
		}

		#endregion
	}
}
