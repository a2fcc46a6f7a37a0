// GetDependsOnIsJobRelated, moved verbatim out of WpProperties.cs: nothing calls it (no code, no XAML), and it
// needs Common.IsJobRelated(), which exists nowhere.
using System.Windows;

namespace GarlaLio;

public static partial class WpProperties
{
	/// <summary>
	/// When the job-related check is false this getter always returns an empty string, whatever
	/// value is stored on the element.
	/// </summary>
	public static string GetDependsOnIsJobRelated(DependencyObject obj) => !Common.IsJobRelated() ? string.Empty : (string)obj.GetValue(DependsOnIsJobRelatedProperty);
}
