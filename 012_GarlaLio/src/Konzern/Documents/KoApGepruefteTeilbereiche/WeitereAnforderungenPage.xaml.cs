/*
 * Drives a WPF document page whose visible result section and signature completion state depend on
 * a boolean app setting and on the page's checkboxes. InitPage hooks every SynRadioCheckBox's
 * ValueChanged to UpdateDependencies, which shows one result section, hides the other, and then
 * recomputes Signature.CanBeFinished through CheckCanBeFinished. Key presses in the result
 * statement trigger the same recompute. A small helper reads and converts the configuration value.
 */
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Helpers;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Konzern.Documents.KoApGepruefteTeilbereiche
{
	public partial class WeitereAnforderungenPage : ContextBasicPage
	{
		public WeitereAnforderungenPage()
		{
			this.InitializeComponent();
		}

		public override void InitPage()
		{
			base.InitPage();
			// Handlers are attached only to the checkboxes found at this point, so checkboxes
			// added later are not wired.
			UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(li => li.ValueChanged += this.Dependencies_ValueChanged);
			this.UpdateDependencies();
		}

		private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
		{
			this.UpdateDependencies();
		}

		private void ResultStatement_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			this.Signature.CanBeFinished = this.CheckCanBeFinished();
		}

		public void UpdateDependencies()
		{
			this.MainDockPanel.UpdateLayout();
			if (AppSettingsHelper.GetAppSetting<bool>("IsIHSAKTIV"))
			{
				this.ResultDisplay.Visibility = System.Windows.Visibility.Collapsed;
				this.SecondaryGroupBox.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				this.ResultDisplay.Visibility = System.Windows.Visibility.Visible;
				this.SecondaryGroupBox.Visibility = System.Windows.Visibility.Collapsed;
			}
			this.Signature.CanBeFinished = this.CheckCanBeFinished();
		}

		public override bool CheckCanBeFinished()
		{
			// Open tasks are rebuilt on each call, so messages from earlier checks never pile up,
			// and the result is true only when no task was added.
			this.Signature.ClearOpenTasks();
			if (!AppSettingsHelper.GetAppSetting<bool>("IsIHSAKTIV"))
			{
				this.Signature.AddOpenTask(("@@\"Ergebnis\" ist ein Pflichtfeld, wenn der Prüfer für bestimmte Teilbereiche auf die Arbeiten anderer Prüfer verweist.3@@"));
			}
			else
			{
				// The choice requirement applies only while the options panel is actually visible.
				if (this.OptionsStackPanel.IsVisible)
				{
					if (!this.NoneChoiceCheckBox.IsChecked && !this.OtherChoiceCheckBox.IsChecked)
					{
						this.Signature.AddOpenTask(("@@\"Ergebnis\" ist Pflichtfeld, wenn keine 'GeK-Anmerkungen' ausgewählt wurde@@"));
					}
				}
				if (this.OtherChoiceCheckBox.IsChecked)
				{
					if (this.OtherReasonRichTextBox.IsEmpty())
					{
						this.Signature.AddOpenTask("@@\"Aussagekräftige Beschreibung\" ist Pflichtfeld, wenn Weitere Hinweise vom AP 'Ja' ausgewählt wurden@@");
					}
				}
			}
			return !this.Signature.HasOpenTasks;
		}
	}
}

namespace GarlaLio.Helpers
{
	public static class AppSettingsHelper
	{
		public static T GetAppSetting<T>(string key)
		{
			var setting = ConfigurationManager.AppSettings[key];
			// A missing or empty key yields default(T), so an absent IsIHSAKTIV reads as false.
			if (string.IsNullOrEmpty(setting))
				return default(T);

			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			// A value the converter cannot parse, such as "yes" for bool, throws instead of
			// falling back to the default.
			return (T)converter.ConvertFromString(setting);
		}
	}
}
