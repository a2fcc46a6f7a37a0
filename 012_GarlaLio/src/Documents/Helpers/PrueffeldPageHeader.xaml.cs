/*
 * A WPF user control that shows a header line: its HeaderText dependency property can be set or
 * bound, and each change is copied by the static callback into the HeaderTextBlock element
 * declared in the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaktionslogik für PrueffeldPageHeader
	/// </summary>
	public partial class PrueffeldPageHeader : UserControl
	{
		public PrueffeldPageHeader()
		{
			InitializeComponent();
		}

		public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register
			(
				"HeaderText",
                typeof(string),
                typeof(PrueffeldPageHeader),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(HeaderTextChanged))
            );

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        private static void HeaderTextChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
		{
            PrueffeldPageHeader Header = (PrueffeldPageHeader)property;

			// WPF calls this only when the value actually changes, so the empty default is never
			// copied into the text block.
			Header.HeaderTextBlock.Text = (string)args.NewValue;
        }
    }
}
