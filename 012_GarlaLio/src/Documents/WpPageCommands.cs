/*
 * Creates six routed UI commands once and exposes each through a static property, so every binding
 * and handler refers to the same instance.
 */
using System.Windows.Input;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents
{
	public class WpPageCommands
	{
		/// <summary>
		/// Runs before any property is first read, so none of the properties is ever seen as null.
		/// </summary>
		static WpPageCommands()
		{
			// Arguments are text, name and owner type; WPF matches routed commands by instance,
			// not by these strings.
			LoadPage = new RoutedUICommand("LoadPage", "LoadPage", typeof(WpPageCommands));
			SavePage = new RoutedUICommand("SavePage", "SavePage", typeof(WpPageCommands));
			PrintPage = new RoutedUICommand("PrintPage", "PrintPage", typeof(WpPageCommands));
			NextPage = new RoutedUICommand("NextPage", "NextPage", typeof(WpPageCommands));
			PrintPosition = new RoutedUICommand("PrintPosition", "PrintPosition", typeof(WpPageCommands));
			ConfirmAny = new RoutedUICommand("ConfirmAny", "ConfirmAny", typeof(WpPageCommands));
		}

		public static RoutedUICommand LoadPage { get; private set; }
		public static RoutedUICommand SavePage { get; private set; }
		public static RoutedUICommand PrintPage { get; private set; }
		public static RoutedUICommand NextPage { get; private set; }
		public static RoutedUICommand PrintPosition { get; private set; }
		public static RoutedUICommand ConfirmAny { get; private set; }
	}
}
