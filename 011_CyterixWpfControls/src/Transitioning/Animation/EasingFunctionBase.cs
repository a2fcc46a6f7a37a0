/*
 * A DependencyObject base that gives easing functions an EasingMode dependency property.
 * Subclasses such as CircleEase read it to pick the direction of their curve.
 */
using System.CodeDom.Compiler;
using System.Windows;

namespace Cyterix.Wpf.Controls.Transitioning.Animation
{
	public abstract class EasingFunctionBase : System.Windows.DependencyObject
	{
		public static readonly DependencyProperty EasingModeProperty = DependencyProperty.Register("EasingMode", typeof(EasingMode), typeof(EasingFunctionBase), null);

		public EasingMode EasingMode
		{
			get
			{
				return (EasingMode)GetValue(EasingModeProperty);
			}
			set
			{
				SetValue(EasingModeProperty, value);
			}
		}
	}
}
