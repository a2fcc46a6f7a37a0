/*
 * A WPF user control that builds its XAML layout when constructed and exposes one bindable
 * Visibility value, AbweichungVisibility, stored through the dependency property system.
 */
namespace GarlaLio.Documents.Umbuchungsliste.View
{
	public partial class ApDeckblattKontennachweis : global::System.Windows.Controls.UserControl
	{
		#region Members

		/// <summary>
		/// Registered once for the type; every instance reads Collapsed until a value is set, bound
		/// or styled.
		/// </summary>
		public static readonly System.Windows.DependencyProperty AbweichungVisibilityProperty = System.Windows.DependencyProperty.Register("AbweichungVisibility", typeof(global::System.Windows.Visibility), typeof(global::GarlaLio.Documents.Umbuchungsliste.View.ApDeckblattKontennachweis), new global::System.Windows.PropertyMetadata(global::System.Windows.Visibility.Collapsed, new global::System.Windows.PropertyChangedCallback(global::GarlaLio.Documents.Umbuchungsliste.View.ApDeckblattKontennachweis.AbweichungVisibilityChanged)));

		#endregion Members

		public ApDeckblattKontennachweis()
		{
			// Creates the child elements declared in the matching XAML; without it the control
			// stays empty.
			this.InitializeComponent();
		}

		private static void AbweichungVisibilityChanged(global::System.Windows.DependencyObject property, global::System.Windows.DependencyPropertyChangedEventArgs args)
		{
		}

		public global::System.Windows.Visibility AbweichungVisibility
		{
			set
			{
				// XAML bindings call SetValue directly and bypass this wrapper, so extra logic
				// here would not run for them.
				this.SetValue(global::GarlaLio.Documents.Umbuchungsliste.View.ApDeckblattKontennachweis.AbweichungVisibilityProperty, value);
			}

			get
			{
				return (global::System.Windows.Visibility)GetValue(global::GarlaLio.Documents.Umbuchungsliste.View.ApDeckblattKontennachweis.AbweichungVisibilityProperty);
			}
		}
	}
}
