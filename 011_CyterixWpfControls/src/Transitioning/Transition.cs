namespace Cyterix.Wpf.Controls.Transitioning
{
	using System;
	using System.Windows;

	/// <summary>
	/// Created by a transition provider to customize a transition.
	/// </summary>
	public abstract class Transition : DependencyObject
	{
		/// <summary>
		/// Status only moves forward from Init to Playing to Complete, so each instance plays at
		/// most once.
		/// </summary>
		private TransitionStatus status;

		/// <summary>
		/// When overridden in a derived class, this method initiates the animation that drives the transition.
		/// </summary>
		protected abstract void StartAnimationOverride();

		/// <summary>
		/// When overridden in a derived class, this method is called by the transition framework when the animation has completed.
		/// </summary>
		protected abstract void AnimationCompletedOverride();

		/// <summary>
		/// Gets the transition context as it was provided to the transition provider when creating this transition.
		/// </summary>
		/// <value>The transition context.</value>
		protected internal TransitionContext Context { get; internal set; }

		internal event EventHandler AnimationCompleted;

		internal void PlayAnimation()
		{
			// Repeated calls, and calls after completion, are ignored.
			if (this.status == TransitionStatus.Init)
			{
				this.status = TransitionStatus.Playing;
				this.StartAnimationOverride();
			}
		}

		/// <summary>
		/// Notifies the transition framework that the animation has completed.
		/// </summary>
		protected internal void NotifyAnimationCompleted()
		{
			// Completion before playing, or a second completion, is ignored, so cleanup and the
			// event run at most once.
			if (this.status == TransitionStatus.Playing)
			{
				// Status is set first, so a notification raised again from the override or a
				// handler is ignored.
				this.status = TransitionStatus.Complete;
				// Subclass cleanup runs before AnimationCompleted subscribers are notified.
				this.AnimationCompletedOverride();
				this.OnAnimationCompleted();
			}
		}

		private void OnAnimationCompleted()
		{
			if (this.AnimationCompleted != null)
			{
				this.AnimationCompleted(this, EventArgs.Empty);
			}
		}

		private enum TransitionStatus
		{
			Init,
			Playing,
			Complete,
		}
	}
}
