/*
 * Builds the cell and header content for a grid column that can show plain text, rich text stored
 * as a byte array, or a row of command buttons. GenerateElement and GenerateEditingElement choose
 * among these per cell: the command flag wins, then the bound property's type, then the text
 * column's own elements. Clicks on row or header buttons go through CommandButtonClick, which
 * hands a parameter to CommandExecutor. GetCellValue and SetCellValue read and write a row's bound
 * value outside the UI, and SetCellValue refreshes the displayed text after a successful write.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using MinoTia.BrimeZoGridInternal;

namespace MinoTia
{
  /// <summary>
  /// Grid column that extends the text column with a command-button mode, a rich-text mode for
  /// byte-array properties, and indexed value access.
  /// </summary>
  public class BrimeZoGridColumn : DataGridTextColumn
  {
    #region Private Members
    /// <summary>
    /// Cached type of the bound property; IsRtb fills it on first successful lookup and later calls
    /// reuse it without looking again.
    /// </summary>
    private Type _targetType = null;
    /// <summary>
    /// Cached binding path text; null means not yet computed, and OnBindingChanged sets it back to
    /// null.
    /// </summary>
    private string _bindingText = null;
    #endregion Private Members

    #region Constructor(s)
    /// <summary>
    /// Instantiates the new BrimeZoGridColumn.
    /// </summary>
    public BrimeZoGridColumn() : base()
    {
      // Columns start as ordinary data columns; callers set this flag to switch cell generation to
      // command buttons.
      IsCommandColumn = false;
    }
    #endregion Constructor(s)

    #region Public Properties
    /// <summary>
    /// Gets the status that this column is the command column of the grid
    /// </summary>
    public bool IsCommandColumn { get; set; }

    /// <summary>
    /// Same as IsCommandColumn.
    /// </summary>
    public bool IsActionColumn { get { return IsCommandColumn; } }

    /// <summary>
    /// Sets the ability to editing columns
    /// </summary>
    public bool CanEditColumns
    {
      // Assigning true builds a header with the buttons enabled by the EditColumns flags;
      // assigning false builds no header buttons.
      set { if (value) CreateHeaderTemplate(BrimeZoCommandType.EditColumns); }
    }

    #region BindingText

    /// <summary>
    /// Clears the cached path text after the base handling so the next BindingText read reflects
    /// the new binding.
    /// </summary>
    protected override void OnBindingChanged(BindingBase oldBinding, BindingBase newBinding)
    {
      base.OnBindingChanged(oldBinding, newBinding);
      _bindingText = null;
    }

    /// <summary>
    /// Gets the text of the binding
    /// </summary>
    public string BindingText
    {
      // Computes the path text lazily and caches it. Only a Binding with a non-null Path yields
      // text; any other BindingBase, such as a MultiBinding, leaves the value null, and it is
      // recomputed on each read.
      get
      {
        if (_bindingText == null)
        {
          if (Binding != null)
          {
            if ( (Binding as Binding) != null)
            {
              Binding binding = (Binding as Binding);
              if (binding.Path != null)
                _bindingText = binding.Path.Path;
            }
          }
        }
        return _bindingText;
      }
    }
    #endregion BindingText

    #region ParentExcel

    /// <summary>
    /// Gets the parent BrimeZo that this column belongs to
    /// </summary>
    public BrimeZoGrid ParentExcel
    {
      // Null when the column is not yet attached to a grid or its owner is not a BrimeZoGrid;
      // every caller below checks for that.
      get { return DataGridOwner as BrimeZoGrid; }
    }
    #endregion ParentExcel

    /// <summary>
    /// Gets the Type of the target bound property
    /// </summary>
    protected Type TargetType
    {
      get { return _targetType; }
    }
    #endregion Public Properties

    /// <summary>
    /// Checks whether the binding target value is an RTB control
    /// </summary>
    /// <returns>true if the bound property is a byte array; otherwise false.</returns>
    private Boolean IsRtb(Object dataItem)
    {
      // Type lookup needs a data item and a Binding, so it is retried on each call until it
      // succeeds once.
      if (_targetType == null)
      {
        Binding binding = Binding as Binding;
        if (binding != null)
        {
          PropertyInfo propertyInfo = SynReflectionHelper.GetTargetPropertyInfo(binding, dataItem);
          if (propertyInfo != null)
            _targetType = propertyInfo.PropertyType;
        }
      }
      if (_targetType != null)
      {
        // Only an exact byte[] property counts as rich text; any other property type, including
        // one that cannot be resolved, falls back to the text column.
        return _targetType == typeof(byte[]);
      }
      return false; //Not an RTB
    }

    /// <summary>
    /// Genereates a SynRichTextBox control
    /// </summary>
    /// <returns>The SynRichTextBox</returns>
    private SynRichTextBox GetSynRTB(Boolean isEditMode)
    {
      // A fresh control is built for each cell, and the edit flag decides whether it is an
      // interactive editor or a flat display.
      SynRichTextBox rtbControl = new SynRichTextBox();
      rtbControl.MinWidth = 16;
      rtbControl.MinHeight = 16;
      if (isEditMode)
      {
        rtbControl.IsReadOnly = false;
        rtbControl.Focusable = true;
      }
      else
      {
        // Display mode strips border, margin and background and disables focus so the read-only
        // document looks like plain cell content.
        Thickness thickness = new Thickness(0);
        rtbControl.IsReadOnly = true;
        rtbControl.Focusable = false;
        rtbControl.BorderThickness = thickness;
        rtbControl.Margin = thickness;
        rtbControl.Background = Brushes.Transparent;
      }
      BindingBase binding = this.Binding;
      if (binding != null)
      {
        // The column's own binding is attached to the document byte property, so the rich text
        // reads and writes the same member as a text column would.
        BindingExpressionBase b = rtbControl.SetBinding(SynRichTextBox.DocumentAsByteProperty, binding);
      }
      else
      {
        BindingOperations.ClearBinding(rtbControl, SynRichTextBox.DocumentAsByteProperty);
      }
      return rtbControl;
    }

    /// <summary>
    /// Generates the requested column display element.
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="dataItem"></param>
    /// <returns>The display element.</returns>
    protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
    {
      FrameworkElement retval = null;
      // Checked first, so a command column shows buttons even when its bound property is a byte
      // array.
      if (IsCommandColumn)
      {
        retval = GetCommandButtons(dataItem, false);
      }
      else if (IsRtb(dataItem))
      {
        retval = GetSynRTB(false);
      }
      // Covers plain columns and command rows whose model yields no command, in which case
      // GetCommandButtons returns null.
      if (retval == null)
        retval = base.GenerateElement(cell, dataItem);
      BrimeZoRowViewModel rowItem = dataItem as BrimeZoRowViewModel;
      // The row view model gets the last word and may change or replace the element through the
      // ref parameter; the false argument marks display mode.
      if (rowItem != null)
        rowItem.UpdateBeforeRendering(ref retval, cell, this.ParentExcel, this, false);
      return retval;
    }

    /// <summary>
    /// Generates the element used for editing
    /// </summary>
    protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
    {
      FrameworkElement retval = null;
      if (IsCommandColumn)
      {
        retval = GetCommandButtons(dataItem, true);
      }
      else if (IsRtb(dataItem))
      {
        retval = GetSynRTB(true);
      }

      if (retval == null)
      { 
        // The text column's editing element receives a context menu with cut, copy, paste and an
        // entry that inserts a non-breaking space.
        retval = base.GenerateEditingElement(cell, dataItem);

        //Add Context Menu
        ContextMenu menu = new ContextMenu();
        int numMenuItems = 0;
        numMenuItems = menu.Items.Add(new MenuItem() { Command = ApplicationCommands.Cut });
        numMenuItems = menu.Items.Add(new MenuItem() { Command = ApplicationCommands.Copy });
        numMenuItems = menu.Items.Add(new MenuItem() { Command = ApplicationCommands.Paste });
        MenuItem nbsp = new MenuItem() { Header = CommandContentGenerator.GenerateTextContent(null, BrimeZoCommandType.None, BrimeZoCommandSourceType.CellColumnCommand), IsEnabled = true };
        // The click handler finds the target text box through the menu's PlacementTarget at click
        // time, so one handler serves every cell.
        nbsp.Click += new RoutedEventHandler(NonBreakingItem_Click);
        numMenuItems = menu.Items.Add(nbsp);
        (retval as FrameworkElement).ContextMenu = menu;
      }
      // Same hook as in GenerateElement, with true marking edit mode, and run after the context
      // menu is attached.
      BrimeZoRowViewModel rowItem = dataItem as BrimeZoRowViewModel;
      if (rowItem != null)
        rowItem.UpdateBeforeRendering(ref retval, cell, this.ParentExcel, this, true);
      return retval;
    }

    /// <summary>
    /// Handles the non-breaking context menu item
    /// </summary>
    /// <param name="sender">the special character menu</param>
    /// <param name="e"></param>
    void NonBreakingItem_Click(object sender, RoutedEventArgs e)
    {
      // Walks from the clicked item to its context menu and then to the text box the menu was
      // opened on; any other target is ignored.
      MenuItem mi = sender as MenuItem;
      if (mi != null)
      {
        ContextMenu menu = mi.Parent as ContextMenu;
        if (menu != null)
        {
          TextBox textbox = menu.PlacementTarget as TextBox;
          if (textbox != null)
          {
            // Replaces the current selection with a single U+00A0 character, or inserts it at the
            // caret when nothing is selected.
            textbox.SelectedText = "\u00A0";  //http://en.wikipedia.org/wiki/Non-breaking_space
            // Moves the caret one position right so it lands after the inserted character.
            textbox.CaretIndex = textbox.CaretIndex + 1; //Move caret right
            e.Handled = true;
          }
        }
      }
    }

    /// <summary>
    /// Commits the Edit that has been made to the DataGridCell and to the Cell's backing data item.
    /// </summary>
    /// <param name="editingElement">The cell that has been edited.</param>
    /// <returns>True if the update is committed; false if the update is cancelled.</returns>
    protected override Boolean CommitCellEdit(FrameworkElement editingElement)
    {
      // Rich-text editors need their own commit path; all other editing elements use the base text
      // column logic.
      if ((editingElement as SynRichTextBox) != null)
      {
        SynRichTextBox e = (editingElement as SynRichTextBox);
        BindingExpression bindingExpr = e.GetBindingExpression(SynRichTextBox.DocumentAsByteProperty);
        if (bindingExpr != null)
        {
          // Pushes the edited document bytes into the bound property explicitly before validation
          // is read.
          bindingExpr.UpdateSource();
        }
        // A validation error on the editor turns into a false return, which cancels the commit.
        return !Validation.GetHasError(e);
      }
      return base.CommitCellEdit(editingElement);
    }

    /// <summary>
    /// Builds a one-row Grid of Add, Insert and Delete buttons filtered by the row's command flags.
    /// Returns null when the item is not a row view model or its command is None.
    /// </summary>
    private FrameworkElement GetCommandButtons(object dataItem, Boolean isEditMode)
    {
      FrameworkElement retval = null;
      BrimeZoRowViewModel model = dataItem as BrimeZoRowViewModel;
      if (model != null)
      {
        BrimeZoCommandType cmdType = model.GetCommand(BrimeZoCommandSourceType.CellColumnCommand);
        if (cmdType != BrimeZoCommandType.None)
        {
          Grid panel = new Grid();
          panel.RowDefinitions.Add(new RowDefinition());
          int colIndex = 0;
          Button btn = null;
          List<KeyValuePair<BrimeZoCommandType, Button>> buttonList = new List<KeyValuePair<BrimeZoCommandType, Button>>();
          // Buttons get a 16 by 16 size only when the grid has an image for them; text content
          // keeps its natural size.
          btn = new Button() { Content = CommandContentGenerator.GenerateTextOrImageContent(this.ParentExcel, BrimeZoCommandType.Add, BrimeZoCommandSourceType.CellColumnCommand), ToolTip = "Add" };
          if (this.ParentExcel != null)
          {
            if (this.ParentExcel.AddButtonImage != null)
            {
              btn.Width = 16;
              btn.Height = 16;
            }
          }
          buttonList.Add(new KeyValuePair<BrimeZoCommandType, Button>(BrimeZoCommandType.Add, btn));
          btn = new Button() { Content = CommandContentGenerator.GenerateTextOrImageContent(this.ParentExcel, BrimeZoCommandType.Insert, BrimeZoCommandSourceType.CellColumnCommand) };
          buttonList.Add(new KeyValuePair<BrimeZoCommandType, Button>(BrimeZoCommandType.Insert, btn));
          btn = new Button() { Content = CommandContentGenerator.GenerateTextOrImageContent(this.ParentExcel, BrimeZoCommandType.Delete, BrimeZoCommandSourceType.CellColumnCommand), ToolTip = "Delete" };
          if (this.ParentExcel != null)
          {
            if (this.ParentExcel.DeleteButtonImage != null)
            {
              btn.Width = 16;
              btn.Height = 16;
            }
          }
          buttonList.Add(new KeyValuePair<BrimeZoCommandType, Button>(BrimeZoCommandType.Delete, btn));
          // Buttons are kept in fixed Add, Insert, Delete order, and each one whose bit is set
          // gets the next column. Example: flags with Add and Delete set but not Insert give two
          // columns, Add at 0 and Delete at 1.
          foreach (KeyValuePair<BrimeZoCommandType, Button> pair in buttonList)
          {
            BrimeZoCommandType cmdBtn = pair.Key;
            Button tmpBtn = pair.Value;
            if ((cmdType & cmdBtn) == cmdBtn)
            {
              panel.ColumnDefinitions.Add(new ColumnDefinition());
              // The parameter carries the command, its source and the row model, so the click
              // handler needs no other state to act on the right row.
              tmpBtn.CommandParameter = new CommandParameter(cmdBtn, BrimeZoCommandSourceType.CellColumnCommand, model);
              tmpBtn.Click += new RoutedEventHandler(CommandButtonClick);
              Grid.SetRow(tmpBtn, 0);
              Grid.SetColumn(tmpBtn, colIndex);
              colIndex += 1;
              panel.Children.Add(tmpBtn);
            }
          }
          retval = panel;
        }
      }
      return retval;
    }

    private void CommandButtonClick(object sender, RoutedEventArgs e)
    {
      Button btnSender = sender as Button;
      if (btnSender != null)
      {
        // Row buttons carry a CommandParameter and header buttons a ColumnCommandParameter; this
        // type check sends each to the matching executor, and anything else is ignored.
        if (btnSender.CommandParameter as CommandParameter != null)
        {
          CommandParameter parameter = (btnSender.CommandParameter as CommandParameter);
          // Passes the owning grid, which may be null if the column has been detached.
          CommandExecutor.ExecuteCommand(this.ParentExcel, parameter);
        }
        else if (btnSender.CommandParameter as ColumnCommandParameter != null)
        {
          ColumnCommandParameter colParameter = (btnSender.CommandParameter as ColumnCommandParameter);
          CommandExecutor.ExecuteColumnCommand(this.ParentExcel, colParameter);
        }
      }
    }

    /// <summary>
    /// Generates a column header that will allow Add (*), Insert, and/or Delete buttons to be displayed
    /// </summary>
    /// <param name="columnCommand"></param>
    public void CreateHeaderTemplate(BrimeZoCommandType columnCommand)
    {
      DataTemplate dTemplate = null;
      // Only the Add and Delete bits are read; other flags in the argument do not change the
      // header.
      Boolean setAdd = ((columnCommand & BrimeZoCommandType.Add) == BrimeZoCommandType.Add);
      Boolean setDelete = ((columnCommand & BrimeZoCommandType.Delete) == BrimeZoCommandType.Delete);
      List<KeyValuePair<BrimeZoCommandType, Button>> buttonList = new List<KeyValuePair<BrimeZoCommandType, Button>>();
      Button btn = null;
      if (setAdd)
      {
        // These buttons are never shown; they only compute content, tooltip and size, which are
        // copied into the template factories below.
        btn = new Button() { Content = CommandContentGenerator.GenerateTextOrImageContent(this.ParentExcel, BrimeZoCommandType.ColumnAdd, BrimeZoCommandSourceType.ColumnHeaderCommand), ToolTip = "Add Column" };
        if (this.ParentExcel != null)
        {
          if (this.ParentExcel.AddButtonImage != null)
          {
            btn.Width = 16;
            btn.Height = 16;
          }
        }
        buttonList.Add(new KeyValuePair<BrimeZoCommandType, Button>(BrimeZoCommandType.ColumnAdd, btn));
      }
      if (setDelete)
      {
        btn = new Button() { Content = CommandContentGenerator.GenerateTextOrImageContent(this.ParentExcel, BrimeZoCommandType.ColumnDelete, BrimeZoCommandSourceType.ColumnHeaderCommand), ToolTip = "Delete Column" };
        if (this.ParentExcel != null)
        {
          if (this.ParentExcel.DeleteButtonImage != null)
          {
            btn.Width = 16;
            btn.Height = 16;
          }
        }
        buttonList.Add(new KeyValuePair<BrimeZoCommandType, Button>(BrimeZoCommandType.ColumnDelete, btn));
      }
      // With no flag set, no template is built and any existing HeaderTemplate is left as it was.
      if (buttonList.Count > 0)
      {
        // A template is used instead of the prototype buttons because the header must create fresh
        // elements each time it is rendered. Example: Add and Delete both set give count 2,
        // producing buttons in grid columns 0 and 1.
        dTemplate = new DataTemplate();
        FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Grid));
        FrameworkElementFactory rowDef = new FrameworkElementFactory(typeof(RowDefinition));
        factory.AppendChild(rowDef);
        int count = buttonList.Count;
        for (int i = 0; i < count; i++)
        {
          FrameworkElementFactory colDef = new FrameworkElementFactory(typeof(ColumnDefinition));
          factory.AppendChild(colDef);
          FrameworkElementFactory btnFactory = new FrameworkElementFactory(typeof(Button));
          btnFactory.SetValue(Button.MinWidthProperty, 16.0);
          btnFactory.SetValue(Grid.ColumnProperty, i);
          btnFactory.SetValue(Grid.RowProperty, 0);
          // Text content is copied as is; image content is rebuilt as a new Image with the same
          // source, together with tooltip and size.
          if (buttonList[i].Value.Content as string != null)
          {
            btnFactory.SetValue(Button.ContentProperty, buttonList[i].Value.Content);
          }
            
          else if (buttonList[i].Value.Content as Image != null)
          {
            Button button = buttonList[i].Value;
            Image content = (button.Content as Image);
            btnFactory.SetValue(Button.ToolTipProperty, button.ToolTip);
            btnFactory.SetValue(Button.WidthProperty, button.Width);
            btnFactory.SetValue(Button.HeightProperty, button.Height);
            FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(Image));
            imageFactory.SetValue(Image.SourceProperty, content.Source);
            btnFactory.AppendChild(imageFactory);
          }
          // The parameter holds this column, so a header click acts on the column whose header it
          // was pressed in.
          ColumnCommandParameter param = new ColumnCommandParameter(buttonList[i].Key, 
            BrimeZoCommandSourceType.ColumnHeaderCommand, this);
          btnFactory.SetValue(Button.CommandParameterProperty, param);
          // Handlers are attached through the factory so each templated button instance gets its
          // own subscription.
          btnFactory.AddHandler(Button.ClickEvent, new RoutedEventHandler(CommandButtonClick));
          factory.AppendChild(btnFactory);
        }
        dTemplate.VisualTree = factory;
        HeaderTemplate = dTemplate;
      }
    }

    /// <summary>
    /// Gets the value of the cell at the specified row index.
    /// </summary>
    /// <param name="rowIndex">The row index.</param>
    /// <returns>The value of the cell.</returns>
    public object GetCellValue(int rowIndex)
    {
      // Returns null for every failed guard: no owning grid, no items, index out of range, a null
      // row, or a binding that is not a Binding. With 5 items, indexes 0 to 4 are read, and -1 or
      // 5 return null.
      object retVal = null;
      if (this.ParentExcel != null)
      {
        if (this.ParentExcel.Items != null)
        {
          if ((rowIndex > -1) && (rowIndex < this.ParentExcel.Items.Count))
          {
            object modelItem = this.ParentExcel.Items[rowIndex];
            if (modelItem != null)
            {
              if (this.Binding as Binding != null)
              {
                retVal = SynReflectionHelper.GetBindingValue(this.Binding as Binding, modelItem);
              }
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Sets the cell value of the cell at the specified row index; and returns success of failure.
    /// </summary>
    /// <param name="rowIndex">The row index.</param>
    /// <param name="newValue">The new value of the cell.</param>
    public bool SetCellValue(int rowIndex, object newValue)
    {
      // Returns false under the same guards as GetCellValue and when the helper reports a failed
      // write.
      bool retVal = false;
      if (this.ParentExcel != null)
      {
        if (this.ParentExcel.Items != null)
        {
          if ((rowIndex > -1) && (rowIndex < this.ParentExcel.Items.Count))
          {
            object modelItem = this.ParentExcel.Items[rowIndex];
            if (modelItem != null)
            {
              if (this.Binding as Binding != null)
              {
                retVal = SynReflectionHelper.SetBindingValue(this.Binding as Binding, modelItem, newValue);
                if (retVal == true)
                {
                  // After a successful write, the display text binding of a realized TextBlock
                  // cell re-reads its source so the shown value matches the new one; other cell
                  // elements are left unchanged.
                  FrameworkElement cell = this.GetCellContent(modelItem);
                  if (cell as TextBlock != null)
                  {
                    BindingExpression displayTextBindExpr = cell.GetBindingExpression(TextBlock.TextProperty);
                    if (displayTextBindExpr != null)
                    {
                      displayTextBindExpr.UpdateTarget();
                    }
                  }
                }
              }
            }
          }
        }
      }
      return retVal;
    }
  }
}
