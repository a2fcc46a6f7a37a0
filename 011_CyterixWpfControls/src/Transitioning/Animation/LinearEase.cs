/*
 * Identity easing: returns progress unchanged, and is reachable only through an IEasingFunction
 * reference.
 */
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.Transitioning.Animation
{
	internal class LinearEase : IEasingFunction
	{
		double IEasingFunction.Ease(double normalizedTime)
		{
			return normalizedTime;
		}
	}
}
