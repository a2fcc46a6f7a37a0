/*
 * Wraps an inner edit box with a delete button and a reset button, all driven by dependency
 * properties. Change callbacks copy each setting onto the inner controls: IsReadonly goes to the
 * edit box, and CanReset, CanDelete and DeleteCommand control button visibility and wiring. The
 * reset button writes back ResetText if it is set. Otherwise it restores a remembered value,
 * captured from the first non-empty Text or when CanReset turns on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace GarlaLio.MVVM.Helpers.Controls;

/// <summary>
/// Interaction logic for ResetableTextBox.xaml
/// </summary>
public partial class ResetableTextBox
{
  /// <summary>
  /// Shares its change callback with CanDelete. The button receives this command only if CanDelete
  /// is already true when the command is assigned.
  /// </summary>
  public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register(
    "DeleteCommand", typeof(ICommand), typeof(ResetableTextBox), new PropertyMetadata(default(RelayCommand<object>), DeleteCommandPropertyChanged)
  );

  /// <summary>
  /// Turning this on shows the delete button and passes the control itself as the command
  /// parameter, but does not assign DeleteCommand to the button.
  /// </summary>
  public static readonly DependencyProperty CanDeleteProperty = DependencyProperty.Register(
    "CanDelete", typeof(bool), typeof(ResetableTextBox), new PropertyMetadata(false, DeleteCommandPropertyChanged)
  );

  public static readonly DependencyProperty CanResetProperty = DependencyProperty.Register(
    "CanReset", typeof(bool), typeof(ResetableTextBox), new PropertyMetadata(false, CanResetPropertyChanged)
  );

  public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
    "Text", typeof(string), typeof(ResetableTextBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TextPropertyChanged)
  );

  public static readonly DependencyProperty ResetTextProperty = DependencyProperty.Register(
    "ResetText", typeof(string), typeof(ResetableTextBox), new PropertyMetadata(string.Empty)
  );

  public static readonly DependencyProperty IsReadonlyProperty = DependencyProperty.Register(
    "IsReadonly", typeof(bool), typeof(ResetableTextBox), new PropertyMetadata(false, IsReadonlyPropertyChanged)
  );

  /// <summary>
  /// The value the reset button restores when ResetText is empty, filled by TextPropertyChanged and
  /// CanResetPropertyChanged.
  /// </summary>
  private string _oldValue = string.Empty;

  public ResetableTextBox()
  {
    InitializeComponent();
  }

  public ICommand DeleteCommand { get => (ICommand)GetValue(DeleteCommandProperty); set => SetValue(DeleteCommandProperty, value); }

  public bool CanDelete { get => (bool)GetValue(CanDeleteProperty); set => SetValue(CanDeleteProperty, value); }

  private static void DeleteCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    if (d is not ResetableTextBox resetableTextBox)
    {
      return;
    }

    // Reached when DeleteCommand changes. With CanDelete false, the button is collapsed and the
    // command is not attached.
    if (e.NewValue is ICommand deleteCommand)
    {
      if (resetableTextBox.CanDelete)
      {
        resetableTextBox.deleteButton.Command = deleteCommand;
        resetableTextBox.deleteButton.Visibility = Visibility.Visible;
      }
      else
      {
        resetableTextBox.deleteButton.Visibility = Visibility.Collapsed;
      }
    }

    // Reached when CanDelete changes, since a bool never passes the ICommand test above.
    if (e.NewValue is bool)
    {
      if ((bool)e.NewValue == true)
      {
        resetableTextBox.deleteButton.CommandParameter = resetableTextBox;
        resetableTextBox.deleteButton.Visibility = Visibility.Visible;
      }
      else
      {
        resetableTextBox.deleteButton.Visibility = Visibility.Collapsed;
      }
    }
  }

  private static void CanResetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    if (d is not ResetableTextBox resetableTextBox)
    {
      return;
    }

    bool canReset = (bool)e.NewValue;
    // Hidden, unlike Collapsed, keeps the button's layout space while it is not shown.
    resetableTextBox.resetButton.Visibility = canReset ? Visibility.Visible : Visibility.Hidden;
    if (canReset)
    {
      // Turning reset on snapshots the current Text and overwrites any earlier capture.
      resetableTextBox._oldValue = resetableTextBox.Text;
    }
  }

  public bool CanReset { get => (bool)GetValue(CanResetProperty); set => SetValue(CanResetProperty, value); }

  private static void TextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    if (d is not ResetableTextBox resetableTextBox)
    {
      return;
    }

    // Only the first non-empty value sticks. If Text goes from empty to "abc" to "abcd", _oldValue
    // becomes "abc" and stays there.
    if (string.IsNullOrEmpty(resetableTextBox._oldValue))
    {
      resetableTextBox._oldValue = (string)e.NewValue;
    }
  }

  public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

  public string ResetText { get => (string)GetValue(ResetTextProperty); set => SetValue(ResetTextProperty, value); }

  public bool IsReadonly { get => (bool)GetValue(IsReadonlyProperty); set => SetValue(IsReadonlyProperty, value); }

  private static void IsReadonlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    if (d is not ResetableTextBox resetableTextBox)
    {
      return;
    }

    resetableTextBox.editBox.IsReadOnly = (bool)e.NewValue;
  }

  private void Button_Click(object sender, RoutedEventArgs e)
  {
    // A non-empty ResetText takes priority over the remembered value. The result is written to the
    // inner editBox rather than to the Text property.
    if (string.IsNullOrEmpty(ResetText))
    {
      editBox.Text = _oldValue;
    }
    else
    {
      editBox.Text = ResetText;
    }
  }
}
