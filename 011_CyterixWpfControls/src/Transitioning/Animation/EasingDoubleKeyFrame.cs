/*
 * A double key frame that eases its own progress, then interpolates linearly from the base value
 * to Value using whichever IEasingFunction is set, or none.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.Transitioning.Animation
{
    internal class EasingDoubleKeyFrame : DoubleKeyFrame, IKeyFrame
    {
        internal static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register("EasingFunction", typeof(IEasingFunction), typeof(EasingDoubleKeyFrame));
        internal IEasingFunction EasingFunction
        {
            get { return (IEasingFunction)GetValue(EasingFunctionProperty); }
            set { SetValue(EasingFunctionProperty, value); }
        }

        /// <summary>
        /// Freezable cloning calls this, so copies stay EasingDoubleKeyFrame.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new EasingDoubleKeyFrame();
        }

        /// <summary>
        /// The ends return exactly, without calling the easing function. Between them, with base 0,
        /// Value 100, progress 0.5 and QuadraticEase, t becomes 0.25 and the result is 25. Without
        /// an easing function it would be 50.
        /// </summary>
        protected override double InterpolateValueCore(double baseValue, double keyFrameProgress)
        {
            if (keyFrameProgress == 0)
                return baseValue;
            if (keyFrameProgress == 1)
                return Value;

            double t = keyFrameProgress;
            if (EasingFunction != null)
                t = EasingFunction.Ease(keyFrameProgress);
            return InterpolateValueEase(baseValue, t);
        }

        private double InterpolateValueEase(double baseValue, double easedProgress)
        {
            return baseValue + (Value - baseValue) * easedProgress;
        }



    }

}
