/*
 * Circular easing: EaseIn gives 1 - sqrt(1 - t²), so 0.5 becomes about 0.134. EaseOut mirrors it,
 * giving about 0.866 at 0.5. Any other mode returns t unchanged.
 */
using System;
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.Transitioning.Animation
{

	public class CircleEase : EasingFunctionBase, IEasingFunction
	{
		public double Ease(double normalizedTime)
		{
			if (this.EasingMode == EasingMode.EaseIn)
				return F(normalizedTime);
			if (this.EasingMode == EasingMode.EaseOut)
				return 1 - F(1 - normalizedTime);
			return normalizedTime;
		}

		private static double F(double t)
		{
			return 1 - System.Math.Sqrt(1 - t * t);
		}

	}
}
