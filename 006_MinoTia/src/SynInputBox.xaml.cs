/*
 * Prompts for one line of text: the constructor sets the title, label and default text, and Ok or
 * Cancel set DialogResult before closing, so a ShowDialog caller gets true or false and can then
 * read InputBoxText.
 */
using System.Windows;

namespace MinoTia
{
	/// <summary>
	/// Interaction logic for SynInputBox.xaml
	/// </summary>
	public partial class SynInputBox : System.Windows.Window
	{
		public SynInputBox()
		{
			InitializeComponent();
			tbInputField.Focus();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the XAML controls exist before the properties
		/// write to them.
		/// </summary>
		public SynInputBox(string Caption, string InputCaption, string DefaultInputText) : this()
		{
			this.Title = Caption;
			this.InputCaption = InputCaption;
			this.InputBoxText = DefaultInputText;
		}

		public string Caption
		{
			get { return Title; }
			set { Title = value; }
		}

		public string InputCaption
		{
			get { return this.lblInputCaption.Content.ToString(); }
			set { this.lblInputCaption.Content = value; }
		}

		public string InputBoxText
		{
			get { return this.tbInputField.Text; }
			set { this.tbInputField.Text = value; }
		}

		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			// ShowDialog returns this value to the caller.
			this.DialogResult = (true);
			Close();
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = (false);
			Close();
		}
	}
}
