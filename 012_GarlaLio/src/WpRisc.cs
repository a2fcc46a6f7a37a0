using System.Windows;

namespace GarlaLio
{
	/// <summary>
	/// Mygtukų grupės su rizikos lygio logika atributai.
	/// </summary>
	public static class WpRisc
	{
		/// <summary>
		/// Ar grupė rodo rizikos lygio mygtukų pasirinkimo logiką?
		/// </summary>
		public static readonly DependencyProperty IsRiscGroupProperty =
			DependencyProperty.RegisterAttached(
				"IsRiscGroup",
				typeof(bool),
				typeof(WpRisc),
				new FrameworkPropertyMetadata(false, propertyChangedCallback: OnMarkerChanged));

		/// <summary>
		/// Rizikos lygio turinčių mygtukų rizikos balas. Kuris mygtukas yra aktyvuotas?
		/// </summary>
		public static readonly DependencyProperty RiscValueProperty =
			DependencyProperty.RegisterAttached(
				"RiscValue",
				typeof(double),
				typeof(WpRisc),
				new FrameworkPropertyMetadata(0.0, propertyChangedCallback: OnRiscValueChanged));

		/// <summary>
		/// Rizikos lygio mygtukų rizikos formos id. Svarbu esant kelioms rizikos formoms. Turi sutapti kortelės ir dokumento.
		/// </summary>
		public static readonly DependencyProperty RiscCaseNoProperty =
			DependencyProperty.RegisterAttached(
				"RiscCaseNo",
				typeof(int),
				typeof(WpRisc),
				new FrameworkPropertyMetadata(0, propertyChangedCallback: OnRiscCaseNoChanged));

		/// <summary>
		/// Rizikos lygio mygtukų tipas. Gali būti skirtingų rizikos lygis formavimo būdų.
		/// </summary>
		public static readonly DependencyProperty RiscTypeProperty =
			DependencyProperty.RegisterAttached(
				"RiscType",
				typeof(int),
				typeof(WpRisc),
				new FrameworkPropertyMetadata(0, propertyChangedCallback: OnRiscTypeChanged));

		/// <summary>
		/// Gets whether host element is marker of specific value.
		/// </summary>
		/// <param name="element">Host element</param>
		/// <returns>Whether host element is marker of specific value.</returns>
		public static bool GetIsRiscGroup(UIElement element)
		{
			// An element where this was never set reads the registered default false. Renaming
			// this pair away from the registered name "IsRiscGroup" stops XAML from using the
			// attached property.
			return (bool)element.GetValue(IsRiscGroupProperty);
		}

		/// <summary>
		/// Sets whether host element is marker of specific value.
		/// </summary>
		/// <param name="element">Host element</param>
		/// <param name="value">Is host element marker of specific value?</param>
		public static void SetIsRiscGroup(UIElement element, bool value)
		{
			element.SetValue(IsRiscGroupProperty, value);
		}

		private static void OnMarkerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
		}

		/// <summary>
		/// Gets marker risc value.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <returns>Marker risc value.</returns>
		public static double GetRiscValue(UIElement element)
		{
			// A button without a score reads 0.0, so this getter alone cannot tell a zero score
			// from a missing one.
			return (double)element.GetValue(RiscValueProperty);
		}

		/// <summary>
		/// Sets marker risc value.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <param name="value">Specified risc value.</param>
		public static void SetRiscValue(UIElement element, double value)
		{
			// Any double is stored as given, including negative values and NaN, because no
			// validation callback is registered.
			element.SetValue(RiscValueProperty, value);
		}

		private static void OnRiscValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
		}

		/// <summary>
		/// Gets risc form number.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <returns>Risc form number.</returns>
		public static int GetRiscCaseNo(UIElement element)
		{
			// Reads 0 when unset, so buttons left without a number all match each other and any
			// other element that reads 0.
			return (int)element.GetValue(RiscCaseNoProperty);
		}

		/// <summary>
		/// Sets risc form number.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <param name="value">Risc form number.</param>
		public static void SetRiscCaseNo(UIElement element, int value)
		{
			// A null element throws NullReferenceException here before anything is stored.
			element.SetValue(RiscCaseNoProperty, value);
		}

		private static void OnRiscCaseNoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
		}

		/// <summary>
		/// Gets risc group type.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <returns>Risc group type.</returns>
		public static int GetRiscType(UIElement element)
		{
			return (int)element.GetValue(RiscTypeProperty);
		}

		/// <summary>
		/// Sets risc group type.
		/// </summary>
		/// <param name="element">Host element.</param>
		/// <param name="value">Risc group type.</param>
		public static void SetRiscType(UIElement element, int value)
		{
			// Any int is stored as given. No validation callback is registered, so unknown or
			// negative types are not rejected.
			element.SetValue(RiscTypeProperty, value);
		}

		private static void OnRiscTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
		}
	}
}
