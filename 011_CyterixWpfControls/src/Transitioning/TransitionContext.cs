namespace Cyterix.Wpf.Controls.Transitioning
{
	using System;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Animation;

	/// <summary>
	/// Provides context information about a transition between two pieces of transitioning content.
	/// </summary>
	public class TransitionContext
	{
		/// <summary>
		/// Gets the framework element hosting the transition.
		/// </summary>
		/// <value>The framework element.</value>
		public FrameworkElement Host { get; internal set; }

		/// <summary>
		/// Gets the old visual element.
		/// </summary>
		/// <value>The old visual element.</value>
		public FrameworkElement OldVisualElement { get; internal set; }
		/// <summary>
		/// Gets the current visual element.
		/// </summary>
		/// <value>The current visual element.</value>
		public FrameworkElement CurrentVisualElement { get; internal set; }

		/// <summary>
		/// Gets the old visual brush.
		/// </summary>
		/// <value>The old visual brush.</value>
		public Brush OldVisualBrush { get; internal set; }

		/// <summary>
		/// Gets the transition duration.
		/// </summary>
		/// <value>The transition duration.</value>
		public TimeSpan Duration { get; internal set; }

		/// <summary>
		/// Gets the easing functions for the transition.
		/// </summary>
		/// <value>The easing function.</value>
		public IEasingFunction Easing { get; internal set; }

		/// <summary>
		/// Gets the old content.
		/// </summary>
		/// <value>The old content.</value>
		public object OldContent { get; internal set; }

		/// <summary>
		/// Gets the new content.
		/// </summary>
		/// <value>The new content.</value>
		public object CurrentContent { get; internal set; }
	}
}
