/*
 * Builds a WPF planning page as a table: one row per default document of the current
 * Jahresabschluss, nested by parent id, then a block of calculation rows below. Each plannable
 * leaf row has a position cell, a relevance cell, one estimated-hours TextBox per active team
 * member and, when IsUsedHourUsed is set, one more hours column. InitPage loads the data once into
 * the current* fields, builds the rows depth-first and then the calculation rows, and calls
 * LoadPage and CalcAll. Later code finds cells only by their Grid.Column value. Column 0 is the
 * position, column 1 the relevance and members start at column 2 in descending Position order, so
 * every grid must be built with that same layout. Edits mark the page dirty and rerun CalcAll.
 * SavePage attaches modified entities, adds template attachments through InsertDocument and can
 * reopen one Formalfeld.
 */
namespace GarlaLio.Documents
{
	using log4net;
	using Mindscape.LightSpeed;
	using MinoTia;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using GarlaLio.Converters;
	using GarlaLio.Models;
	using GarlaLio.Models.Entities;
	using GarlaLio.DataAccess.DataModels.Utils;

	/// <summary>
	/// Interaction logic for AuftragsplanungTab1.xaml
	/// </summary>
	public partial class AuftragsplanungTab1 : WpBasicPage
	{
		#region Fields

		/// <summary>
		/// The "0,0" part forces at least two integer digits and a group separator. In a culture
		/// with a comma as decimal separator, 0 formats as "00,00", 7 as "07,00" and 1234.5 as
		/// "1.234,50"; validateAndFormatTextBox relies on the "00,00" form of zero.
		/// </summary>
		private static string DecimalStringFormat = "{0:0,0.00}";
		/// <summary>
		/// Shown as the small second line under each member header and under the Ist-Zeit header in
		/// CreateHeaderRow.
		/// </summary>
		private const string prueferZusatz = "Industriestunden";

		/// <summary>
		/// The styles, thickness and brushes are looked up when the page is constructed;
		/// FindResource throws if a key is not in the application resources.
		/// </summary>
		private System.Windows.Style HierarchyHeader0 = (System.Windows.Style)System.Windows.Application.Current.FindResource("HierarchyHeader0");
		private System.Windows.Style HierarchyHeader1 = (System.Windows.Style)System.Windows.Application.Current.FindResource("HierarchyHeader1");
		private System.Windows.Style HierarchyHeaderDefault = (System.Windows.Style)System.Windows.Application.Current.FindResource("HierarchyHeaderDefault");
		private System.Windows.Style HierarchyHeaderLeaf = (System.Windows.Style)System.Windows.Application.Current.FindResource("HierarchyHeaderLeaf");
		private System.Windows.Style HierarchyHeaderLeafFont = (System.Windows.Style)System.Windows.Application.Current.FindResource("HierarchyHeaderLeafFont");
		private System.Windows.Thickness NoBorder = (System.Windows.Thickness)System.Windows.Application.Current.FindResource("TableNoBorder");
		private System.Windows.Style RowHeaderStyle = (System.Windows.Style)System.Windows.Application.Current.FindResource("TableHeader");
		private System.Windows.Style RowStyle = (System.Windows.Style)System.Windows.Application.Current.FindResource("TableRow");
		private System.Windows.Media.Brush WpLight = (System.Windows.Media.Brush)System.Windows.Application.Current.FindResource("WpLight");
		private System.Windows.Media.Brush WpMiddle = (System.Windows.Media.Brush)System.Windows.Application.Current.FindResource("WpMiddle");
		/// <summary>
		/// Icon for the reset buttons that createPositionEdit puts next to editable position names.
		/// </summary>
		private System.Windows.Media.Imaging.BitmapImage undo = new BitmapImage(new Uri("pack://application:,,,/GarlaLio;component/Resources/editundo.png"));
		/// <summary>
		/// Parent id used in SavePage: a modified, relevant document under this id (child or
		/// grandchild) triggers the Formalfeld reset.
		/// </summary>
		private static Guid menuVGuid = new Guid("dcf5b37b-3a36-434d-9c63-147b1455745c");
		/// <summary>
		/// Default document id of the document whose Formalfeld SavePage sets back to not finished.
		/// </summary>
		private static Guid vorabdurchfuehrungMPHGuid = new Guid("3E666B08-BDF7-4F49-9067-5625B313280E");
		/// <summary>
		/// The four current* fields are filled in InitPage, filtered to the current Jahresabschluss
		/// (time items through their team member), and filled again after the rows are built.
		/// </summary>
		private IEnumerable<TimeManagementItem> currentTimeManagementItems;
		private IEnumerable<WpDefaultDocument> currentWpDefaultDocuments;
		private IEnumerable<WpDocument> currentWpDocuments;
		private IEnumerable<WpFormalfeld> currentWpFormalfelder;

		/// <summary>
		/// The calculation rows are kept so CalcAll can find their cells by column index.
		/// </summary>
		private System.Windows.UIElement rowGesamtstunden;
		private System.Windows.UIElement rowKosten;
		private System.Windows.UIElement rowStundensaetze;

		/// <summary>
		/// Must match CreateGrid: columns 0 and 1 are position and relevance, so the first member
		/// column is 2.
		/// </summary>
		private int memberStartColumn = 2;
		/// <summary>
		/// Set by CreateGesamtkostenCalcRow and written by CalcAll, so CalcAll needs that row to
		/// exist.
		/// </summary>
		private TextBox tbGesamtKosten;
		#endregion Fields

		#region Constructors

		public AuftragsplanungTab1()
		{
			// Stays false until InitPage has built every row, and is set to true just before
			// LoadPage runs.
			this.CanPageBeLoaded = false;
			this.InitializeComponent();
			// Landscape and shrink-to-fit because the table grows one 125-pixel column per team
			// member.
			this.PrintOptions.Orientation = PageOrientation.Landscape;
			this.PrintOptions.ShrinkToFitX = true;
		}

		#endregion Constructors

		#region Properties

		public bool IsVorabeinschaetzungNeeded
		{
			get
			{
				return this.VorabeinschaetzungBoxJa.IsChecked;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Enter commits a value the same way as leaving the box. OriginalSource is used so the
		/// focused TextBox is reached wherever the routed event is handled.
		/// </summary>
		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return && e.OriginalSource is TextBox)
			{
				TextBox tb = (TextBox)e.OriginalSource;
				this.validateAndFormatTextBox(tb, DecimalStringFormat);
			}
		}

		/// <summary>
		/// Wired to every TextBox not named "Ordnerablage" at the end of InitPage.
		/// </summary>
		private void TextBox_PreviewMouseDoubleClick(object sender, RoutedEventArgs e)
		{
			if (sender is TextBox)
			{
				TextBox tb = (TextBox)sender;
				tb.SelectAll();
			}
		}

		/// <summary>
		/// Every focus loss reformats and revalidates, and that also reruns CalcAll through
		/// validateAndFormatTextBox.
		/// </summary>
		private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (sender is TextBox)
			{
				TextBox tb = (TextBox)sender;
				this.validateAndFormatTextBox(tb, DecimalStringFormat);
			}
		}

		private bool validateAndFormatTextBox(TextBox tb, string stringFormat)
		{
			// Starts as formatted zero, so a failed parse (empty text or letters) falls back to
			// zero, and that turns into an empty box at the "00,00" check below.
			string formattedValue = String.Format(stringFormat, 0);
			bool isValid = false;
			try
			{
				// Grid.Column defaults to 0, so a box whose parent has no column set is treated as
				// text and is not parsed.
				if ((int)tb.Parent.GetValue(Grid.ColumnProperty) > 0)
				{
					formattedValue = String.Format(DecimalStringFormat, Convert.ToDouble(tb.Text));
				}
				else
				{
					formattedValue = tb.Text;
				}
				isValid = true;
			}
			catch (Exception)
			{
				if (tb.Text != String.Empty)
					MessageBox.Show("Es wurde ein ungültiger Wert eingegeben! Der Wert wird zurückgesetzt.", "Ungültige Eingabe", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}

			// "00,00" is how DecimalStringFormat renders zero in a comma-decimal culture, so zero
			// hours show as an empty cell.
			if (formattedValue == "00,00")
			{
				formattedValue = String.Empty;
			}
			tb.Text = formattedValue;

			bool isDirty = true;

			// Only boxes bound to a TimeManagementItem can be compared with a stored value; all
			// other boxes always mark the page dirty.
			System.Windows.Data.BindingExpression bindingExpression = tb.GetBindingExpression(TextBox.TextProperty);
			if (bindingExpression != null)
			{
				TimeManagementItem timeManagementItem = bindingExpression.DataItem as TimeManagementItem;
				if (timeManagementItem != null)
				{
					// New or modified items always count as dirty. For unchanged ones, separators
					// and leading zeros are stripped from both sides: "07,00" gives "700" and a
					// stored "7,00" gives "700", so only reformatting does not dirty the page.
					if (timeManagementItem.EntityState == EntityState.Default)
					{
						// check changes
						string edited = tb.Text.Replace(".", "").Replace(",", "").TrimStart(new System.Char[] { '0' });
						string original = timeManagementItem.EstimatedHoursAsString.Replace(".", "").Replace(",", "").TrimStart(new System.Char[] { '0' });
						if (original == edited)
						{
							isDirty = false;
						}
						else
						{
							isDirty = true;
						}
					}
				}
			}

			// This only ever sets the dirty flag and never clears it.
			if (isDirty)
				this.IsPageDirty = true;
			this.CalcAll();
			return isValid;
		}

		/// <summary>
		/// The order matters. Data is loaded first, then the rows are built (CreateLeafRow may
		/// create and save documents and time items), then the data is reloaded, handlers are
		/// wired, stored values are loaded and the totals are computed.
		/// </summary>
		public override void InitPage()
		{
			base.InitPage();
			// Restores the last expander state, and the handlers below write every change back to
			// the user settings.
			this.GrundsatzExpander.IsExpanded = GarlaLio.Properties.Settings.Default.ShowGrundsatzExpanded;
			this.GrundsatzExpander.Expanded += new RoutedEventHandler(this.GrundsatzExpander_ExpandingStateChanged);
			this.GrundsatzExpander.Collapsed += new RoutedEventHandler(this.GrundsatzExpander_ExpandingStateChanged);

			using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				// Attaches the current Jahresabschluss to this unit of work before the queries
				// that filter on its Id.
				uow.Attach(WpSingleton.Instance.CurrentJahresabschluss);
				this.currentWpDefaultDocuments = uow.WpDefaultDocuments.ToList();
				this.currentWpDocuments = uow.WpDocuments.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
				this.currentWpFormalfelder = uow.WpFormalfelders.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
				// Keeps only time items whose team member belongs to the current Jahresabschluss.
				this.currentTimeManagementItems = uow.TimeManagementItems.Where(t => uow.PruefungsTeamMitglieders.Any(m => m.Id == t.PruefungsTeamMitgliedId && m.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)).ToList();

				// Roots of the document tree: default documents without a parent, in Position
				// order.
				var q = from WpDefaultDocument dd
						in this.currentWpDefaultDocuments
						where dd.ParentDefaultDocumentId == null
						orderby dd.Position
						select dd;

				// BeginInit/EndInit wrap the whole build so the many added elements are handled as
				// one batch.
				this.BeginInit();

				this.pageContent.Style = (Style)Application.Current.FindResource("DefaultPageContentPresenter");
				this.PostenHeader.Children.Add(this.CreateHeaderRow());
				// Fills grbPosten depth-first, starting at level 0.
				this.AddRows(q, 0);

				// These rows are stored in fields so that CalcAll can address them. The order
				// below sets their order on screen: header, hours, rates, costs, total cost,
				// Honorar.
				this.rowGesamtstunden = createGesamtstundenCalcRow();
				this.rowStundensaetze = createStundensaetzeCalcRow();
				this.Kalkulationen.Children.Add(CreateKalkulationHeaderRow());
				this.Kalkulationen.Children.Add(rowGesamtstunden);
				this.Kalkulationen.Children.Add(rowStundensaetze);
				this.rowKosten = CreateKostenCalcRow();
				this.Kalkulationen.Children.Add(rowKosten);
				this.Kalkulationen.Children.Add(CreateGesamtkostenCalcRow());

				this.Kalkulationen.Children.Add(createHonorarCalcRow());
				this.Kalkulationen.Margin = (new Thickness(-5, -2.5, 0, 0));
				this.Kalkulationen.Background = WpLight;

				this.EndInit();

				// Set before LoadPage so the base class accepts the load.
				this.CanPageBeLoaded = true;
				uow.SaveChanges();

				// Reloaded so the fields also hold documents and time items that CreateLeafRow
				// created and saved in its own units of work while the rows were built.
				this.currentWpDocuments = uow.WpDocuments.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
				this.currentWpFormalfelder = uow.WpFormalfelders.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
				this.currentTimeManagementItems = uow.TimeManagementItems.Where(t => uow.PruefungsTeamMitglieders.Any(m => m.Id == t.PruefungsTeamMitgliedId && m.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)).ToList();

				// Runs after the rows exist because all the TextBoxes are created in code; boxes
				// named "Ordnerablage" are left out.
				UIHelper.FindLogicalChildren<TextBox>(this).Where(textBox => !textBox.Name.Equals("Ordnerablage")).ToList().ForEach(tb =>
				{
					tb.PreviewMouseDoubleClick += this.TextBox_PreviewMouseDoubleClick;
				});

				// CalcAll runs after LoadPage so that the totals use the loaded values.
				base.LoadPage();
				this.CalcAll();
			}

			this.RefreshResult();
		}

		private void GrundsatzExpander_ExpandingStateChanged(object sender, RoutedEventArgs e)
		{
			GarlaLio.Properties.Settings.Default.ShowGrundsatzExpanded = this.GrundsatzExpander.IsExpanded;
		}

		/// <summary>
		/// For each item in order, an optional PreHeader box is added, then its row (CreateRow
		/// returns null for items that cannot be planned), then its children at level + 1. Children
		/// of an item without a row are still visited. Empty input adds nothing.
		/// </summary>
		private void AddRows(IEnumerable<WpDefaultDocument> items, int level)
		{
			List<WpDefaultDocument> itemslist = items.ToList();

			if (itemslist.Count > 0)
			{
				foreach (WpDefaultDocument item in itemslist)
				{
					var q = from WpDefaultDocument dd
							in this.currentWpDefaultDocuments
							where dd.ParentDefaultDocumentId == item.Id
							orderby dd.Position
							select dd;

					SynGroupBox rowHeader;

					// für Dateien mit PreHeader
					if (!string.IsNullOrEmpty(item.PreHeader))
					{
						// PreHeader boxes print as a plain row and group at "Gruppe3", the same
						// level as level-1 headers.
						SynGroupBox sgb = new SynGroupBox()
						{
							Style = this.RowHeaderStyle,
							Content = new Label()
							{
								Content = item.PreHeader,
								Style = this.HierarchyHeader1
							},
							BorderBrush = this.WpMiddle,
							Margin = new Thickness(-5, 2, 0, 2)
						};
						WpProperties.SetPrintType(sgb, PrintType.Row);
						WpProperties.SetGroupingLevel(sgb, "Gruppe3");
						grbPosten.Children.Add(sgb);
					}

					rowHeader = this.CreateRow(item, level);
					if (rowHeader != null)
					{
						grbPosten.Children.Add(rowHeader);
					}

					this.AddRows(q, level + 1);
				}
			}
		}

		/// <summary>
		/// Column 0 stays empty, column 1 holds the relevance heading and members fill columns from
		/// 2. With 3 members and no used hours, memberEndColumn = 4 and member column 4 gets the
		/// thick side borders. With used hours it is 5, so no member column matches and the
		/// Ist-Zeit column at 5 gets those borders itself.
		/// </summary>
		private SynGroupBox CreateHeaderRow()
		{
			Border temp = null;
			TextBlock textHeader1;
			TextBlock textHeader2;

			int column = 0;
			Grid grid = this.CreateGrid();

			temp = new Border();
			temp.BorderThickness = new Thickness(0, 0, 0, 0);
			temp.Padding = new Thickness(0, 0, 0, 0);
			temp.SetValue(Grid.ColumnProperty, 0);
			grid.Children.Add(temp);

			temp = new Border();
			textHeader1 = new TextBlock() { Text = "Posten zu prüfen/ vorhanden", TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
			temp.Child = textHeader1;
			temp.SetValue(Grid.ColumnProperty, 1);
			grid.Children.Add(temp);

			column = 2;

			int memberCount = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
			int memberEndColumn = column + memberCount - 1;

			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
				memberEndColumn += 1;
			// Tells the export the number of grid columns: 3 members give 5, or 6 with the
			// Ist-Zeit column.
			this.ExportOptions.ExtraParams["datacolumns"] = (memberEndColumn + 1).ToString();

			// Descending Position is the order used in CreateGrid and in every row builder, so a
			// column index points to the same member in every row.
			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				temp = new Border();
				textHeader1 = new TextBlock() { Text = member.VornameNachname, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
				textHeader2 = new TextBlock() { Text = prueferZusatz, FontSize = 10, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };

				System.Windows.Controls.Canvas helperCanvas = new System.Windows.Controls.Canvas()
				{
					Background = Brushes.Transparent
				};

				DockPanel dockPanelHeader = new DockPanel()
				{
					LastChildFill = true,
					HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
					VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
				};
				DockPanel.SetDock(textHeader1, Dock.Top);
				DockPanel.SetDock(textHeader2, Dock.Bottom);
				DockPanel.SetDock(helperCanvas, Dock.Top); //fülle vertikalen Raum, damit ganze kolonne markiert/gedruckt wird

				dockPanelHeader.Children.Add(textHeader1);
				dockPanelHeader.Children.Add(textHeader2);
				dockPanelHeader.Children.Add(helperCanvas);
				temp.Child = dockPanelHeader;
				temp.SetValue(Grid.ColumnProperty, column);
				if (column == memberEndColumn)
				{
					temp.BorderThickness = (new Thickness(5, 0, 5, 0));
				}
				grid.Children.Add(temp);
				column += 1;
			}

			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				temp = new Border();
				textHeader1 = new TextBlock() { Text = "Ist-Zeit", TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
				textHeader2 = new TextBlock() { Text = prueferZusatz, FontSize = 10, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };

				System.Windows.Controls.Canvas helperCanvas = new System.Windows.Controls.Canvas()
				{
					Background = Brushes.Transparent
				};

				DockPanel dockPanelHeader = new DockPanel()
				{
					LastChildFill = true,
					HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
					VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
				};
				DockPanel.SetDock(textHeader1, Dock.Top);
				DockPanel.SetDock(textHeader2, Dock.Bottom);
				DockPanel.SetDock(helperCanvas, Dock.Top); //fülle vertikalen Raum, damit ganze kolonne markiert/gedruckt wird

				dockPanelHeader.Children.Add(textHeader1);
				dockPanelHeader.Children.Add(textHeader2);
				dockPanelHeader.Children.Add(helperCanvas);
				temp.Child = dockPanelHeader;
				temp.SetValue(Grid.ColumnProperty, column);
				temp.BorderThickness = (new Thickness(5, 0, 5, 0));
				grid.Children.Add(temp);
			}

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowHeaderStyle,
				Margin = new Thickness(-5, 0, 0, 2),
				Padding = new Thickness(0, 0, 0, 0)
			};
			return sgb;
		}

		/// <summary>
		/// Returns an empty Border with no thickness or padding, placed in column 0.
		/// </summary>
		private static Border GetBorderTemp()
		{
			Border temp;
			temp = new Border();
			temp.BorderThickness = new Thickness(0, 0, 0, 0);
			temp.Padding = new Thickness(0, 0, 0, 0);
			temp.SetValue(Grid.ColumnProperty, 0);
			return temp;
		}

		/// <summary>
		/// Returns null when the item cannot be planned. A planned item without children becomes an
		/// editable leaf row, grouped as "Frage" and printed as FreiFrage when it is a
		/// PrueffeldUserdefined document or has no name. An item with children becomes a header
		/// label: level 0 is a centered SubHeader at "Gruppe2", level 1 a row at "Gruppe3", and
		/// deeper levels get the default style and no grouping level.
		/// </summary>
		private SynGroupBox CreateRow(WpDefaultDocument item, int level)
		{
			Style style;
			SynGroupBox GroupBox = new SynGroupBox();

			// Any child counts, plannable or not, so an item whose children are all unplannable is
			// still shown as a header.
			var q = from WpDefaultDocument doc
					in this.currentWpDefaultDocuments
					where doc.ParentDefaultDocumentId == item.Id
					select doc;

			if (item.CanJobBePlanned)
			{
				if (!q.Any())
				{
					GroupBox.Content = CreateLeafRow(item, level);
					GroupBox.Style = this.RowStyle;

					// editierbare Überschrift (PrueffeldUserdefined)
					if (GarlaLio.Helpers.Reflection.ActivatorHelper.ToCodeName(item.ClassNameSpace) == "GarlaLio.Documents.PrueffeldUserdefined" || string.IsNullOrEmpty(item.Name))
					{
						WpProperties.SetPrintType(GroupBox, PrintType.FreiFrage);
					}
					WpProperties.SetGroupingLevel(GroupBox, "Frage");
				}
				else
				{
					switch (level)
					{
						case 0:
							style = this.HierarchyHeader0;
							WpProperties.SetGroupingLevel(GroupBox, "Gruppe2");
							break;
						case 1:
							style = this.HierarchyHeader1;
							WpProperties.SetGroupingLevel(GroupBox, "Gruppe3");
							break;
						default:
							style = this.HierarchyHeaderDefault;
							break;
					}
					Label label = new Label() { Content = item.Name, Style = style };
					GroupBox.Content = label;
					GroupBox.Style = this.RowHeaderStyle;
					if (level == 0)
					{
						WpProperties.SetPrintType(GroupBox, PrintType.SubHeader);
						label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					}
					else
					{
						// Intermediate headers are hidden in print when none of their rows appear.
						WpProperties.SetPrintType(GroupBox, PrintType.Row);
						WpProperties.SetPrintFormat(GroupBox, PrintFormat.HiddenIfNoRows);
					}
				}

				GroupBox.Margin = new Thickness(-5, 2, 0, 2);
				GroupBox.BorderBrush = this.WpMiddle;

				return GroupBox;
			}
			return null;
		}

		/// <summary>
		/// Column 0 stretches between 250 and 400, column 1 is 100 wide and every member column,
		/// plus the optional used-hours column, is fixed at 125. Each row is a separate Grid, so
		/// these widths are what keep the columns aligned across rows.
		/// </summary>
		private Grid CreateGrid()
		{
			Grid grid = new Grid();

			ColumnDefinition column = new ColumnDefinition();
			column.Width = new GridLength(1, GridUnitType.Star);
			column.MinWidth = 250;
			column.MaxWidth = 400;
			grid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(100);
			grid.ColumnDefinitions.Add(column);

			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				column = new ColumnDefinition();
				column.Width = new GridLength(125, GridUnitType.Pixel);
				column.MinWidth = 125;
				column.MaxWidth = 125;
				grid.ColumnDefinitions.Add(column);
			}

			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				column = new ColumnDefinition();
				column.Width = new GridLength(125, GridUnitType.Pixel);
				column.MinWidth = 125;
				column.MaxWidth = 125;
				grid.ColumnDefinitions.Add(column);
			}

			return grid;
		}

		/// <summary>
		/// Documents with a changeable name get a TextBox bound TwoWay to doc.Name that updates on
		/// every keystroke, plus a reset button that carries the document in its Tag. Other
		/// documents get the default name as plain text.
		/// </summary>
		private Border createPositionEdit(WpDefaultDocument item, WpDocument doc)
		{
			Border temp = new Border(); ;
			temp.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			if (item.HasChangeableName)
			{
				Grid labelGrid = new Grid();
				labelGrid.Margin = new Thickness(0, 0, 0, 5);
				labelGrid.ColumnDefinitions.Add(new ColumnDefinition());
				labelGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20) });

				TextBox tbOrdnerablage = new TextBox()
				{
					TextWrapping = TextWrapping.Wrap,
					TextAlignment = TextAlignment.Left,
					HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
				};
				WpProperties.SetPrintFormat(tbOrdnerablage, PrintFormat.HiddenIfEmpty);
				Binding binding = new Binding("Name");
				binding.Source = doc;
				binding.Mode = System.Windows.Data.BindingMode.TwoWay;
				binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
				tbOrdnerablage.SetBinding(TextBox.TextProperty, binding);
				// If the bound name is empty, the default name is written into the box, and the
				// TwoWay binding carries it to doc.Name. TextChanged is hooked only after this, so
				// filling in the default does not mark the page dirty.
				if (tbOrdnerablage.Text == String.Empty)
				{
					tbOrdnerablage.Text = doc.UserdefinedNameOrDefault;
				}
				tbOrdnerablage.SetValue(Grid.ColumnProperty, 0);
				tbOrdnerablage.TextChanged += this.tbPosition_TextChanged;
				labelGrid.Children.Add(tbOrdnerablage);

				Button btOrdnerablage = new Button()
				{
					Height = 20,
					Width = 20,
					ToolTip = "zurücksetzen",
					Tag = doc,
				};

				btOrdnerablage.Content = new Image() { Source = this.undo };
				btOrdnerablage.Click += this.resetposition_Click;
				btOrdnerablage.SetValue(Grid.ColumnProperty, 1);
				labelGrid.Children.Add(btOrdnerablage);
				temp.Child = labelGrid;
				temp.Padding = new Thickness(6);
			}
			else
			{
				TextBlock textBlock = new TextBlock()
				{
					Text = item.Name,
					TextWrapping = TextWrapping.Wrap,
					Style = this.HierarchyHeaderLeafFont,
				};
				temp.Child = textBlock;
				temp.Padding = new Thickness(0, 2.5, 0, 0);
			}
			temp.BorderThickness = this.NoBorder;
			temp.Margin = new Thickness(0);
			return temp;
		}

		/// <summary>
		/// Any edit of a position name marks the page dirty.
		/// </summary>
		private void tbPosition_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.IsPageDirty = true;
		}

		/// <summary>
		/// Puts the default document's name back on the WpDocument from the button's Tag. The bound
		/// TextBox is expected to show the change through its binding.
		/// </summary>
		private void resetposition_Click(object sender, RoutedEventArgs e)
		{
			if (sender is Button)
			{
				Button button = (Button)sender;
				if (button.Tag != null && button.Tag is WpDocument)
				{
					WpDocument doc = button.Tag as WpDocument;
					doc.Name = doc.WpDefaultDocument.Name;
				}
			}
		}

		/// <summary>
		/// Uses the document from the snapshot, or gets it from DocumentPersistenceManager and
		/// attaches it. For each member it uses the matching time item, or attaches a new one.
		/// Everything attached is saved at the end, so rows built for the first time persist their
		/// entities. The hour boxes are disabled when the document is not relevant (optional jobs)
		/// or not enabled (fixed jobs).
		/// </summary>
		private UIElement CreateLeafRow(WpDefaultDocument item, int level)
		{
			using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				WpDocument doc = this.currentWpDocuments.FirstOrDefault(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && d.WpDefaultDocumentId == item.Id);
				if (doc == null)
				{
					doc = DocumentPersistenceManager.GetWpDocument(item, WpSingleton.Instance.CurrentJahresabschluss, true);
					uow.Attach(doc);
				}

				Border temp = null;
				int column = 0;
				Grid grid = this.CreateGrid();

				// Position
				temp = this.createPositionEdit(item, doc);
				temp.SetValue(Grid.ColumnProperty, 0);
				grid.Children.Add(temp);

				column++;

				temp = new Border()
				{
					VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
				};

				DockPanel dockpanel = new DockPanel();

				bool isEnabled = true;

				// Optional jobs get a Ja/Nein pair. Only Ja is bound TwoWay to IsJobRelevant, and
				// Nein is set to its opposite. Both carry the row grid in Tag so
				// cbIsRelevant_ValueChanged can reach the row's cells.
				if (doc.IsDocumentJobOptional)
				{
					Binding isRelevantBinding = new Binding("IsJobRelevant");
					isRelevantBinding.Source = doc;
					isRelevantBinding.Mode = System.Windows.Data.BindingMode.TwoWay;

					SynRadioCheckBox cbJa = new SynRadioCheckBox() { Text = "Ja", Tag = grid };
					cbJa.SetBinding(SynRadioCheckBox.IsCheckedProperty, isRelevantBinding);
					dockpanel.Children.Add(cbJa);
					DockPanel.SetDock(cbJa, Dock.Top);

					SynRadioCheckBox cbNo = new SynRadioCheckBox() { Text = "Nein", Tag = grid };
					dockpanel.Children.Add(cbNo);
					DockPanel.SetDock(cbNo, Dock.Top);

					// A document whose name is empty is forced to not relevant before the boxes
					// take their state from it.
					if (doc.UserdefinedNameOrDefault == String.Empty)
					{
						doc.IsJobRelevant = false;
					}

					cbJa.ValueChanged += this.cbIsRelevant_ValueChanged;
					cbJa.IsChecked = doc.IsJobRelevant;
					cbNo.IsChecked = !doc.IsJobRelevant;
					cbNo.ValueChanged += this.cbIsRelevant_ValueChanged;
					isEnabled = doc.IsJobRelevant;

					temp.Child = dockpanel;
					temp.Padding = new Thickness(5, 4, 1.5, 5);
				}
				else
				{
					// For non-optional jobs, IsEnabled alone decides, and it is shown as fixed
					// "Ja"/"Nein" text.
					isEnabled = doc.IsEnabled;
					String jaNein = doc.IsEnabled ? "Ja" : "Nein";

					TextBlock tbJaNein = new TextBlock()
					{
						Text = jaNein,
						Style = this.HierarchyHeaderLeafFont,
						HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
						VerticalAlignment = System.Windows.VerticalAlignment.Top,
					};
					dockpanel.Children.Add(tbJaNein);
					DockPanel.SetDock(tbJaNein, Dock.Top);

					temp.Child = dockpanel;
					temp.Padding = new Thickness(2.5);
				}

				temp.Margin = new Thickness(0);
				temp.SetValue(Grid.ColumnProperty, 1);
				grid.Children.Add(temp);
				column += 1;

				int memberCount = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
				// Same numbers as in CreateHeaderRow: column is 2 here, so 3 members give 4, or 5
				// with used hours.
				int memberEndColumn = column + memberCount - 1;

				if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
					memberEndColumn += 1;

				foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
				{
					// Items are matched by team member and default document, so each cell belongs
					// to one member and one document.
					TimeManagementItem timeManagementItemTemp = this.currentTimeManagementItems.FirstOrDefault(h => h.PruefungsTeamMitgliedId == member.Id && h.WpDefaultDocumentId == doc.WpDefaultDocumentId);
					if (timeManagementItemTemp == null)
					{
						// Marked New and attached to this unit of work so the SaveChanges at the
						// end inserts it.
						timeManagementItemTemp = new TimeManagementItem() { PruefungsTeamMitgliedId = member.Id, WpDefaultDocumentId = doc.WpDefaultDocumentId, EntityState = EntityState.New };
						uow.Attach(timeManagementItemTemp);
					}

					// TextBox.Text binds TwoWay by default and updates its source when the box
					// loses focus, so edits reach EstimatedHoursAsString.
					Binding binding = new Binding("EstimatedHoursAsString");
					binding.Source = timeManagementItemTemp;

					temp = new Border()
					{
						VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
					};
					TextBox textEstimatedTime = new TextBox();
					textEstimatedTime.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					textEstimatedTime.TextAlignment = TextAlignment.Right;
					textEstimatedTime.SetBinding(TextBox.TextProperty, binding);

					textEstimatedTime.IsEnabled = isEnabled;

					if (column == memberEndColumn)
					{
						temp.BorderThickness = (new Thickness(5, 0, 5, 0));
					}

					temp.Child = textEstimatedTime;
					temp.SetValue(Grid.ColumnProperty, column);
					temp.Padding = new Thickness(6);
					temp.Margin = new Thickness(0);
					grid.Children.Add(temp);
					column++;
				}

				if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
				{
					// The used-hours box is bound to the document and keeps it in Tag, which lets
					// CalcTotalHours read IsJobRelevant for this column.
					Binding binding = new Binding("SumUsedHoursAsString");
					binding.Source = doc;

					temp = new Border()
					{
						VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
					};
					TextBox textEstimatedTime = new TextBox()
					{
						VerticalAlignment = System.Windows.VerticalAlignment.Top,
						TextAlignment = TextAlignment.Right,
						Tag = doc
					};
					textEstimatedTime.SetBinding(TextBox.TextProperty, binding);
					// Workflow items keep this box read-only even when the job is relevant.
					textEstimatedTime.IsEnabled = isEnabled && !doc.WpDefaultDocument.IsWorkflowItem;

					temp.BorderThickness = (new Thickness(5, 0, 5, 0));
					temp.Child = textEstimatedTime;
					temp.SetValue(Grid.ColumnProperty, column);
					temp.Padding = new Thickness(6);
					temp.Margin = new Thickness(0);
					grid.Children.Add(temp);
				}

				uow.SaveChanges();

				return grid;
			}
		}

		/// <summary>
		/// Runs for both Ja and Nein. The row is enabled when Ja is checked or Nein is unchecked.
		/// </summary>
		private void cbIsRelevant_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
		{
			if (sender is SynRadioCheckBox)
			{
				SynRadioCheckBox cb = sender as SynRadioCheckBox;
				if (cb.Tag != null && cb.Tag is Grid)
				{
					Grid rowGrid = cb.Tag as Grid;
					// Nein reports the inverse: Nein becoming checked (NewValue true) gives
					// isChecked false.
					bool isChecked = cb.Text == "Ja" ? e.NewValue : !e.NewValue;
					// Columns from 2 on are the member cells and, when enabled, the used-hours
					// cell.
					List<Border> childBorders = (from Border border in UIHelper.FindLogicalChildren<Border>(rowGrid) where (int)border.GetValue(Grid.ColumnProperty) >= 2 select border).ToList();
					bool isGesamtspalte = WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault();
					foreach (Border childBorder in childBorders)
					{
						// The last border found is treated as the used-hours cell when that column
						// exists; it is always disabled here and keeps its text.
						bool isGesamtcell = isGesamtspalte && childBorders.Last() == childBorder;
						TextBox tb = (from TextBox textBox in UIHelper.FindLogicalChildren<TextBox>(childBorder)
									  select textBox).FirstOrDefault();
						if (tb != null)
						{
							tb.IsEnabled = isChecked && !isGesamtcell;
							if (!isChecked && !isGesamtcell)
							{
								// When the job becomes not relevant, its member cells are cleared
								// so they no longer count in the totals.
								tb.Text = String.Empty;
							}
						}
					}
					this.CalcAll();
				}
			}
		}

		public override void SavePage()
		{
			// Collects the ids of the children of menuVGuid, then of their children, and then adds
			// the children themselves, so both levels are checked.
			var menuvIds = this.currentWpDefaultDocuments.Where(wpd => wpd.ParentDefaultDocumentId.Equals(menuVGuid)).Select(wpd => wpd.Id).ToList();
			var menuvMemberIds = new List<Guid>();
			foreach (var bilPos in menuvIds)
			{
				menuvMemberIds.AddRange(this.currentWpDefaultDocuments.Where(wpd => wpd.ParentDefaultDocumentId.Equals(bilPos)).Select(wpd => wpd.Id).ToList());
			}
			menuvMemberIds.AddRange(menuvIds);

			using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				bool doVoD = false;
				// Only documents marked Modified are saved. The first one that is relevant and in
				// menuvMemberIds sets doVoD; the cast requires its WpDefaultDocumentId to be set.
				IEnumerable<WpDocument> docs1 = this.currentWpDocuments.Where(d => d.EntityState == EntityState.Modified);
				foreach (WpDocument doc in docs1)
				{
					if (!doVoD)
					{
						if (doc.IsJobRelevant)
						{
							if (menuvMemberIds.Contains((Guid)doc.WpDefaultDocumentId))
							{
								doVoD = true;
							}
						}
					}

					uow.Attach(doc);
					// InsertDocument can add template attachments to the document, and the ones
					// still New are attached next so SaveChanges inserts them.
					this.InsertDocument(doc);
					doc.Attachments.Where(a => a.EntityState == EntityState.New).ToList().ForEach(uow.Attach);
				}

				// Only modified time items are attached. New ones were already saved in
				// CreateLeafRow.
				IEnumerable<TimeManagementItem> timeManagementItems1 = this.currentTimeManagementItems.Where(d => d.EntityState == EntityState.Modified);
				foreach (TimeManagementItem timeManagementItem in timeManagementItems1)
				{
					uow.Attach(timeManagementItem);
				}

				// A relevant change under menuVGuid reopens the Formalfeld of the document with
				// vorabdurchfuehrungMPHGuid, but only if it is currently finished.
				if (doVoD)
				{
					WpDocument currentVorabdurchfuehrungMPH = this.currentWpDocuments.FirstOrDefault(wpd => wpd.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && wpd.WpDefaultDocumentId == vorabdurchfuehrungMPHGuid);
					if (currentVorabdurchfuehrungMPH != null)
					{
						WpFormalfeld formalfeld = currentWpFormalfelder.FirstOrDefault(wpf => wpf.WpDocumentId == currentVorabdurchfuehrungMPH.Id);
						if (formalfeld != null && formalfeld.IsFinished)
						{
							formalfeld.IsFinished = false;
							uow.Attach(formalfeld);
						}
					}
				}
				uow.SaveChanges();
			}

			// The base save runs after this page's own SaveChanges.
			base.SavePage();
		}

		/// <summary>
		/// Sums the first TextBox of every border in column col inside grbPosten. Text is read with
		/// double.TryParse in the current culture, so "1.234,50" counts as 1234.5 in German and
		/// unparsable or empty text counts as 0. A box counts when it is enabled, or when calcAll
		/// is set and it is relevant. Boxes without a WpDocument Tag count as relevant, so with
		/// calcAll every box in the column counts.
		/// </summary>
		private double CalcTotalHours(int col, bool calcAll)
		{
			double val = 0;
			IEnumerable<Border> borders = from Border temp in UIHelper.FindLogicalChildren<Border>(this.grbPosten) where (int)temp.GetValue(Grid.ColumnProperty) == col select temp;
			foreach (Border border in borders)
			{
				TextBox tb = UIHelper.FindLogicalChildren<TextBox>(border).FirstOrDefault();
				bool isRelevant = true;

				WpDocument doc = null;
				if (tb != null && tb.Tag != null)
				{
					doc = tb.Tag as WpDocument;
					if (doc != null)
					{
						isRelevant = doc.IsJobRelevant;
					}
				}

				if (tb != null)
				{
					if ((calcAll && isRelevant) || tb.IsEnabled)
					{
						double temp2;
						temp2 = double.TryParse(tb.Text, out temp2) ? temp2 : 0;
						val += temp2;
					}
				}
			}
			return val;
		}

		/// <summary>
		/// Runs over one index per member, plus one for used hours. For each it sums the hours
		/// column, writes the sum into the hours row, multiplies it by the rate in the same column
		/// and writes the cost. Example: hours 10 and 5 at rates 100 and 80 give 1000 and 400,
		/// total 1400. The used-hours column has no rate box, so its rate is 0 and it adds nothing
		/// to the total.
		/// </summary>
		private void CalcAll()
		{
			int memberCount = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
				memberCount += 1;

			Double[] hoursColumn = new Double[memberCount];
			Double[] totalRowValue = new Double[memberCount];
			double[] calculatedValues = new Double[memberCount];
			Double totalValue = 0;

			for (int column = 0; column < memberCount; column++)
			{
				// Only the last index passes calcAll, so only that column also counts disabled but
				// relevant cells.
				bool calcAll = column + 1 == memberCount;
				hoursColumn[column] = this.CalcTotalHours(column + this.memberStartColumn, calcAll);
				this.setTextBoxValue(this.rowGesamtstunden, column + this.memberStartColumn, hoursColumn[column], DecimalStringFormat);

				totalRowValue[column] = this.getTextBoxValue(this.rowStundensaetze, column + this.memberStartColumn);
				calculatedValues[column] = hoursColumn[column] * totalRowValue[column];

				this.setTextBoxValue(this.rowKosten, column + this.memberStartColumn, calculatedValues[column], DecimalStringFormat);
			}
			totalValue = calculatedValues.Sum();
			// A total of zero leaves the box empty rather than showing a formatted zero.
			tbGesamtKosten.Text = totalValue != 0 ? String.Format(DecimalStringFormat, totalValue) : String.Empty;
		}

		/// <summary>
		/// Finds the first Border in col inside the row and writes into its first TextBox. Zero
		/// becomes empty, and a cell without a Border or TextBox is skipped. In the hours row this
		/// is the hidden TextBox whose text the bound TextBlock shows.
		/// </summary>
		private void setTextBoxValue(UIElement row, int col, double value, string formatString)
		{
			var target = UIHelper.FindLogicalChildren<Border>(row).FirstOrDefault(b => (int)b.GetValue(Grid.ColumnProperty) == col);
			if (target != null)
			{
				TextBox tb = UIHelper.FindLogicalChildren<TextBox>(target).FirstOrDefault();
				if (tb != null)
				{
					if (value != 0)
					{
						tb.Text = String.Format(formatString, value);
					}
					else
					{
						tb.Text = String.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 when the cell, the TextBox or a parsable number is missing. The parse uses the
		/// current culture, like CalcTotalHours.
		/// </summary>
		private double getTextBoxValue(UIElement row, int col)
		{
			var target = UIHelper.FindLogicalChildren<Border>(row).FirstOrDefault(b => (int)b.GetValue(Grid.ColumnProperty) == col);
			if (target != null)
			{
				TextBox tb = UIHelper.FindLogicalChildren<TextBox>(target).FirstOrDefault();
				if (tb != null)
				{
					Double val = 0;
					if (!Double.TryParse(tb.Text, out val))
					{
						return 0;
					}
					return val;
				}
			}
			return 0;
		}

		/// <summary>
		/// Adds read-only template attachments to a document, chosen by the code name of its
		/// default document's ClassNameSpace and by its parent id. One document can match several
		/// rules; GezKapital gets two. getAttachment returns null for a template already attached,
		/// so saving again adds no duplicates. WpDefaultDocument must be loaded.
		/// </summary>
		private void InsertDocument(WpDocument wpDocument)
		{
			if (wpDocument != null)
			{
				Guid MENU_V = new Guid("dcf5b37b-3a36-434d-9c63-147b1455745c");
				Guid DEBTTOR = new Guid("eba248e7-4f6b-44c2-81a2-764286270067");
				Guid OTHER_RECV = new Guid("4cd30b2f-2669-4a1e-bde2-36dd6b9ae25a");
				Guid MGMT_RECV = new Guid("8c5c8054-8b87-441f-9d8c-a8fa0982249d");
				Guid MENU_T = new Guid("d70f4700-d1a8-4567-a58c-e8327aadd7d8");
				Guid PURCH_NOT_INV = new Guid("e503b1f1-c2a8-4002-9996-8b547d482f8e");
				Guid LIABILITIES = new Guid("a1628fa4-0157-4176-9917-14567d643577");

				String classNameSpace = GarlaLio.Helpers.Reflection.ActivatorHelper.ToCodeName(wpDocument.WpDefaultDocument.ClassNameSpace);

				// Only direct children of MENU_V are listed here, so the first rule applies to
				// documents whose parent is one of those children.
				var menuvMemberIds = this.currentWpDefaultDocuments.Where(wpd => wpd.ParentDefaultDocumentId.Equals(MENU_V)).Select(wpd => wpd.Id).ToList();
				Attachment att = null;

				if (wpDocument.WpDefaultDocument.ParentDefaultDocumentId != null)
				{
					if (menuvMemberIds.Contains((Guid)wpDocument.WpDefaultDocument.ParentDefaultDocumentId))
					{
						att = this.getAttachment(wpDocument, "[BilMoG]Neuerungen positionsübergreifend", @"00100_Allgemein\00100_grundsätzliche Neuerungen.dot");
						if (att != null)
							wpDocument.Attachments.Add(att);
					}
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.SelbstGeschaffeneSchutzrechte"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Selbst geschaffene gewerbliche Schutzrechte", @"00200_Positionen\00300_selbst geschaffene immaterielle VG'e.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && (classNameSpace.Equals("GarlaLio.Documents.SelbstGeschaffeneSchutzrechte") || classNameSpace.Equals("GarlaLio.Documents.GrundstueckeUndBauten") || classNameSpace.Equals("GarlaLio.Documents.TechnischeAnlagenUndMaschinen") || classNameSpace.Equals("GarlaLio.Documents.AndereAnlagenUndMaschinen") || classNameSpace.Equals("GarlaLio.Documents.GeleisteteAnzahlungenB") || classNameSpace.Equals("GarlaLio.Documents.UnfertigeErzeugnisse") || classNameSpace.Equals("GarlaLio.Documents.FertigeErzeugnisse")))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Neuerungen bei den Herstellungskosten", @"00100_Allgemein\00500_Herstellungskosten.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				// ParentDefaultDocumentId is nullable. Equals on a null value returns false, so a
				// document without a parent matches none of these parent rules.
				if (wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(MENU_T) || wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(PURCH_NOT_INV) || wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(LIABILITIES))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Neuerungen bei Ab-/Zuschreibungen im UV", @"00100_Allgemein\00400_Abschreibung u. Zuschreibung beim UV.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(DEBTTOR) || wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(OTHER_RECV) || wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(MGMT_RECV))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Neuerungen bei Ab-/Zuschreibungen im AV", @"00100_Allgemein\00200_Abschreibung u. Zuschreibung beim AV.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.GeschaeftFirmenwert"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Geschäfts- oder Firmenwert", @"00200_Positionen\00200_Geschäfts- oder Firmenwert.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (wpDocument.WpDefaultDocument.ParentDefaultDocumentId.Equals(MENU_T))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Neuerungen bei der Bewertung im UV", @"00100_Allgemein\00300_Bewertung beim UV.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.AktiveRAP"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Aktive Rechnungsabgrenzungsposten", @"00200_Positionen\00600_aktive RAP.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && (classNameSpace.Equals("GarlaLio.Documents.AktiveLatenteSteuern") || classNameSpace.Equals("GarlaLio.Documents.PassiveLatenteSteuern")))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Latente Steuern", @"00200_Positionen\01100_latente Steuern.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.GezKapital"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Ausstehende Einlagen", @"00200_Positionen\00400_Ausstehende Einlagen.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.GezKapital"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Eigene Anteile", @"00200_Positionen\00500_Eigene Anteile.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.PensionRST"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Pensionsrückstellungen", @"00200_Positionen\00800_Pensions-RSt.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.SonstigeRST"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Sonstige Rückstellungen", @"00200_Positionen\00900_sonstige RSt.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.ErhalteneAnz"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Erhaltene Anzahlungen", @"00200_Positionen\01000_erhaltene Anzahlungen.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.SoPoMitRLAnteil"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Sonderposten mit Rücklageanteil", @"00200_Positionen\00700_SoPo mit RL-Anteil.dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}

				if (classNameSpace != null && classNameSpace.Equals("GarlaLio.Documents.Ingangsetzung"))
				{
					att = this.getAttachment(wpDocument, "[BilMoG]Ingangsetzungs- und Erweiterungsaufwendungen", @"00200_Positionen\00100_Ingangsetzungsaufwendungen .dot");
					if (att != null)
						wpDocument.Attachments.Add(att);
				}
			}
		}

		/// <summary>
		/// Returns null if an argument is missing or if the document already has a read-only
		/// attachment whose FilePath ends with the template path. Otherwise it returns a new,
		/// unsaved read-only attachment with no content. For
		/// @"00100_Allgemein\00500_Herstellungskosten.dot", FilePath becomes
		/// "?ROOTDIR?\Vorlagen\BilMoG\00100_Allgemein\00500_Herstellungskosten.dot", and
		/// TempFilename becomes the same path under WpSingleton.RootDirectory.
		/// </summary>
		private Attachment getAttachment(WpDocument _document, String _fileName, String _tempFileName)
		{
			Attachment tempAttachment = null;
			if (_document != null && !string.IsNullOrEmpty(_fileName) && !string.IsNullOrEmpty(_tempFileName))
			{
				// The suffix match ignores the root prefix, so an attachment stored with the
				// "?ROOTDIR?" marker is still found.
				Attachment att = _document.Attachments.FirstOrDefault(att1 => att1.IsReadOnly && att1.FilePath.EndsWith(_tempFileName));
				if (att == null)
				{
					tempAttachment = new Attachment();
					tempAttachment.Filename = _fileName;
					tempAttachment.FileContent = null;
					tempAttachment.WpDocumentId = _document.Id;
					tempAttachment.TempFilename = (WpSingleton.RootDirectory + @"\Vorlagen\BilMoG\" + _tempFileName);
					tempAttachment.IsReadOnly = true;
					tempAttachment.FilePath = "?ROOTDIR?\\Vorlagen\\BilMoG\\" + _tempFileName;
					tempAttachment.EntityState = EntityState.New;
				}
			}
			return tempAttachment;
		}

		/// <summary>
		/// Member names over the calculation block, in the same column order as the table. When the
		/// used-hours column exists, the last member cell drops its right border and
		/// CreateLastEmptyCell supplies the separator.
		/// </summary>
		private SynGroupBox CreateKalkulationHeaderRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			temp = new Border() { BorderThickness = new Thickness(0, 0, 0, 0), Padding = new Thickness(0, 0, 0, 0) };
			temp.SetValue(Grid.ColumnProperty, 0);
			grid.Children.Add(temp);

			column = 2;
			int memberCount = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
			int memberEndColumn = column + memberCount - 1;
			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				temp = new Border();
				temp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				temp.BorderBrush = this.WpMiddle;
				TextBlock textBlock = new TextBlock() { Text = member.VornameNachname, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
				if (column == memberEndColumn)
				{
					if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
					{
						temp.BorderThickness = (new Thickness(5, 0, 0, 0));
					}
					else
					{
						temp.BorderThickness = (new Thickness(5, 0, 5, 0));
					}
				}
				temp.Child = textBlock;
				temp.SetValue(Grid.ColumnProperty, column);
				grid.Children.Add(temp);
				column += 1;
			}

			CreateLastEmptyCell(grid);

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowHeaderStyle,
				Margin = new Thickness(5, 0, 0, 0),
				Padding = new Thickness(0, 0, 0, 0),
				BorderThickness = new Thickness(0, 0, 0, 5)
			};
			return sgb;
		}

		/// <summary>
		/// Each member cell holds a hidden TextBox and a TextBlock bound OneWay to its Text.
		/// CalcAll writes into the hidden box, and the sum appears as read-only text.
		/// memberEndColumn includes the used-hours column, so with that column only the used-hours
		/// cell gets the thick borders.
		/// </summary>
		private SynGroupBox createGesamtstundenCalcRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			TextBlock label = new TextBlock() { Text = "Gesamtstunden je Prüfer", TextWrapping = TextWrapping.Wrap, Style = this.HierarchyHeaderLeafFont };

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = label };
			temp.Padding = new Thickness(0);
			temp.Margin = new Thickness(0);
			temp.SetValue(Grid.ColumnProperty, 0);
			temp.BorderThickness = new Thickness(0);
			grid.Children.Add(temp);

			column = 2;
			int memberEndColumn = column - 1 + WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
				memberEndColumn += 1;
			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				TextBox textTotalValue = new TextBox() { Visibility = System.Windows.Visibility.Hidden, TextAlignment = System.Windows.TextAlignment.Right };
				Binding binding = new Binding();
				binding.Source = textTotalValue;
				binding.Path = new PropertyPath(TextBox.TextProperty);
				binding.Mode = System.Windows.Data.BindingMode.OneWay;

				TextBlock labelValue = new TextBlock() { TextAlignment = TextAlignment.Right };
				labelValue.SetBinding(TextBlock.TextProperty, binding);

				temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch };
				DockPanel dockpanel = new DockPanel() { LastChildFill = true };
				dockpanel.Children.Add(textTotalValue);
				dockpanel.Children.Add(labelValue);
				temp.Child = dockpanel;
				temp.BorderBrush = this.WpMiddle;
				if (column == memberEndColumn)
				{
					temp.BorderThickness = (new Thickness(5, 0, 5, 0));
				}
				temp.Padding = new Thickness(6);
				temp.SetValue(Grid.ColumnProperty, column);
				grid.Children.Add(temp);
				column += 1;
			}

			// The used-hours total gets its own hidden box and label, at the column after the last
			// member.
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				TextBox textTotalValue = new TextBox() { Visibility = System.Windows.Visibility.Hidden };

				TextBlock labelValue = new TextBlock() { TextAlignment = TextAlignment.Right };
				labelValue.TextAlignment = TextAlignment.Right;
				Binding binding = new Binding() { Source = textTotalValue, Path = new PropertyPath(TextBox.TextProperty), Mode = System.Windows.Data.BindingMode.OneWay };
				labelValue.SetBinding(TextBlock.TextProperty, binding);

				temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch };
				DockPanel dockpanel = new DockPanel() { LastChildFill = true };
				dockpanel.Children.Add(textTotalValue);
				dockpanel.Children.Add(labelValue);
				temp.Child = dockpanel;
				temp.BorderThickness = (new Thickness(5, 0, 5, 0));
				temp.SetValue(Grid.ColumnProperty, column);
				temp.Padding = new Thickness(6);
				temp.Margin = new Thickness(0);
				grid.Children.Add(temp);
			}
			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowStyle
			};
			sgb.BorderBrush = this.WpMiddle;
			sgb.BorderThickness = (new Thickness(5, 0, 0, 5));
			sgb.Padding = new Thickness(0);
			sgb.Margin = new Thickness(0);
			return sgb;
		}

		/// <summary>
		/// One editable rate box per member. The PersistenceId "tbHours_" plus the member id gives
		/// each box its own key. The used-hours column gets only an empty cell, so its rate reads
		/// as 0 in CalcAll.
		/// </summary>
		private SynGroupBox createStundensaetzeCalcRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			TextBlock label = new TextBlock() { Text = "Stundensätze je Prüfer in €", TextWrapping = TextWrapping.Wrap, Style = this.HierarchyHeaderLeafFont };

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = label };
			temp.SetValue(Grid.ColumnProperty, 0);
			temp.BorderThickness = new Thickness(0);
			temp.Padding = new Thickness(0);
			temp.Margin = new Thickness(0);
			grid.Children.Add(temp);

			column = 2;
			int memberEndColumn = column - 1 + WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;

			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				TextBox textRateValue = new TextBox();
				textRateValue.TextAlignment = TextAlignment.Right;
				textRateValue.SetValue(DocumentPersistenceManager.PersistenceIdProperty, "tbHours_" + member.Id.ToString());

				temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = textRateValue };
				temp.Padding = new Thickness(6);

				if (column == memberEndColumn)
				{
					if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
					{
						temp.BorderThickness = (new Thickness(5, 0, 0, 0));
					}
					else
					{
						temp.BorderThickness = (new Thickness(5, 0, 5, 0));
					}
				}

				temp.SetValue(Grid.ColumnProperty, column);
				grid.Children.Add(temp);
				column += 1;
			}

			CreateLastEmptyCell(grid);

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowStyle
			};
			sgb.BorderBrush = this.WpMiddle;
			sgb.BorderThickness = (new Thickness(5, 0, 0, 5));
			sgb.Padding = new Thickness(0);
			sgb.Margin = new Thickness(0);
			return sgb;
		}

		/// <summary>
		/// Adds only a border at the used-hours column (member count + 2, e.g. 5 for 3 members). It
		/// contains no TextBox, so setTextBoxValue and getTextBoxValue skip or return 0 there.
		/// </summary>
		private void CreateLastEmptyCell(Grid grid)
		{
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				Border temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch };
				temp.BorderThickness = (new Thickness(5, 0, 0, 0));
				int column = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count + 2;
				temp.SetValue(Grid.ColumnProperty, column);
				temp.Padding = new Thickness(6);
				temp.Margin = new Thickness(0);
				grid.Children.Add(temp);
			}
		}

		/// <summary>
		/// CalcAll fills these boxes with hours times rate for each member. The used-hours column
		/// gets the empty cell, so its cost is never shown.
		/// </summary>
		private SynGroupBox CreateKostenCalcRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			TextBlock label = new TextBlock() { Text = "Geschätzte Kosten je Prüfer in €", TextWrapping = TextWrapping.Wrap, Style = this.HierarchyHeaderLeafFont };

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = label };
			temp.SetValue(Grid.ColumnProperty, 0);
			temp.BorderThickness = new Thickness(0);
			temp.Padding = new Thickness(0);
			temp.Margin = new Thickness(0);
			grid.Children.Add(temp);

			column = 2;
			int memberCount = WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count;
			int memberEndColumn = column + memberCount - 1;
			foreach (PruefungsTeamMitglied member in WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.OrderByDescending(m => m.Position))
			{
				TextBox textProductOfHoursAndRate = new TextBox() { TextAlignment = TextAlignment.Right };
				temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = textProductOfHoursAndRate };

				temp.SetValue(Grid.ColumnProperty, column);
				if (column == memberEndColumn)
				{
					if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
					{
						temp.BorderThickness = (new Thickness(5, 0, 0, 0));
					}
					else
					{
						temp.BorderThickness = (new Thickness(5, 0, 5, 0));
					}
				}
				temp.Padding = new Thickness(6);
				temp.BorderBrush = this.WpMiddle;
				grid.Children.Add(temp);
				column += 1;
			}

			CreateLastEmptyCell(grid);

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowStyle,
			};
			sgb.BorderBrush = this.WpMiddle;
			sgb.BorderThickness = (new Thickness(5, 0, 0, 5));
			sgb.Padding = new Thickness(0);
			sgb.Margin = new Thickness(0);
			return sgb;
		}

		/// <summary>
		/// A single bold box spanning all member columns from column 2 holds the sum of the costs;
		/// it is kept in tbGesamtKosten for CalcAll.
		/// </summary>
		private SynGroupBox CreateGesamtkostenCalcRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			TextBlock label = new TextBlock() { Text = "Geschätzte Gesamtkosten in €", TextWrapping = TextWrapping.Wrap, Style = this.HierarchyHeaderLeafFont };

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = label };
			temp.SetValue(Grid.ColumnProperty, 0);
			temp.BorderThickness = new Thickness(0);
			temp.Padding = new Thickness(0);
			temp.Margin = new Thickness(0);
			grid.Children.Add(temp);

			column = 2;
			TextBox textGesamtKosten = new TextBox();
			textGesamtKosten.TextAlignment = TextAlignment.Right;
			textGesamtKosten.FontWeight = System.Windows.FontWeights.Bold;

			this.tbGesamtKosten = textGesamtKosten;

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = textGesamtKosten };
			temp.Padding = new Thickness(6);
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				temp.BorderThickness = (new Thickness(5, 0, 0, 0));
			}
			else
			{
				temp.BorderThickness = (new Thickness(5, 0, 5, 0));
			}
			temp.SetValue(Grid.ColumnProperty, column);
			temp.SetValue(Grid.ColumnSpanProperty, WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count);
			temp.BorderBrush = this.WpMiddle;
			grid.Children.Add(temp);

			CreateLastEmptyCell(grid);

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowStyle
			};
			sgb.BorderBrush = this.WpMiddle;
			sgb.BorderThickness = (new Thickness(5, 0, 0, 5));
			sgb.Padding = new Thickness(0);
			sgb.Margin = new Thickness(0);
			return sgb;
		}

		/// <summary>
		/// The Honorar box spans the member columns like the total cost box. It is stored under the
		/// PersistenceId "tbHonorar" and is not part of CalcAll.
		/// </summary>
		private SynGroupBox createHonorarCalcRow()
		{
			Border temp = null;

			int column = 0;
			Grid grid = this.CreateGrid();

			TextBlock label = new TextBlock() { Text = "Prüfungshonorar in €", TextWrapping = TextWrapping.Wrap, Style = this.HierarchyHeaderLeafFont };

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = label };
			temp.SetValue(Grid.ColumnProperty, 0);
			temp.BorderThickness = new Thickness(0);
			temp.Padding = new Thickness(0);
			temp.Margin = new Thickness(0);
			grid.Children.Add(temp);

			column = 2;

			TextBox textHonorar = new TextBox();
			textHonorar.TextAlignment = TextAlignment.Right;
			textHonorar.SetValue(DocumentPersistenceManager.PersistenceIdProperty, "tbHonorar");
			textHonorar.FontWeight = System.Windows.FontWeights.Bold;

			temp = new Border() { VerticalAlignment = System.Windows.VerticalAlignment.Stretch, Child = textHonorar };
			temp.Padding = new Thickness(6);
			if (WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed.GetValueOrDefault())
			{
				temp.BorderThickness = (new Thickness(5, 0, 0, 0));
			}
			else
			{
				temp.BorderThickness = (new Thickness(5, 0, 5, 0));
			}
			temp.SetValue(Grid.ColumnProperty, column);
			temp.SetValue(Grid.ColumnSpanProperty, WpSingleton.Instance.CurrentJahresabschluss.ActivePruefungsTeamMitglieder.Count);
			temp.BorderBrush = this.WpMiddle;
			grid.Children.Add(temp);

			CreateLastEmptyCell(grid);

			SynGroupBox sgb = new SynGroupBox()
			{
				Content = grid,
				Style = this.RowStyle
			};
			sgb.BorderBrush = this.WpMiddle;
			sgb.BorderThickness = (new Thickness(5, 0, 5, 0));
			sgb.Padding = new Thickness(0);
			sgb.Margin = new Thickness(0);
			return sgb;
		}

		#endregion Methods
	}
}
