namespace Cyterix.Wpf.Controls.Transitioning
{
	using System.Windows.Interop;
	using Cyterix.Wpf.Controls.Transitioning.TransitionEffects;

	/// <summary>
	/// Serves as the standard base class for transition providers that use a <see cref="TransitionEffect"/> for rendering.
	/// </summary>
	public abstract class ShaderTransitionProvider : TransitionProvider
	{
		/// <summary>
		/// When overridden in a derived class, this method creates the <see cref="TransitionEffect"/> instance used by the transition.
		/// </summary>
		/// <returns>The new <see cref="TransitionEffect"/> object.</returns>
		protected abstract TransitionEffect CreateTransitionEffect();

		/// <summary>
		/// Called when the transition effects cannot be used, this method creates a "fall back" to a simplier transition (usually a fade).
		/// </summary>
		/// <returns>A transition object.</returns>
		protected virtual Transition CreateFallBackTransition()
		{
			return new FadeClrTransition();
		}

		/// <summary>
		/// Gets or sets the strategy used to animate the layout when transitioning from the visual of one content element to the visual of another.
		/// </summary>
		/// <value>The layout animation strategy.</value>
		public ShaderLayoutAnimation LayoutAnimation { get; set; }

		/// <summary>
		/// Creates the transition for the specified context.
		/// </summary>
		/// <param name="context">The context of the transition.</param>
		/// <returns>An instance of a derived <see cref="Transition"/>.</returns>
		public override Transition CreateTransition(TransitionContext context)
		{
			// Browser-hosted applications always get the fallback, and CreateTransitionEffect is
			// never called for them.
			if (BrowserInteropHelper.IsBrowserHosted)
			{
				return this.CreateFallBackTransition();
			}
			else
			{
				return this.CreateShaderTransition(context);
			}
		}

		private Transition CreateShaderTransition(TransitionContext context)
		{
			TransitionEffect transitionEffect = this.CreateTransitionEffect();
			// A null effect falls back to the base provider's transition, not to
			// CreateFallBackTransition.
			if (transitionEffect != null)
			{
				// LayoutAnimation is read here, so changing it later does not affect transitions
				// that were already created.
				return new ShaderTransition(transitionEffect, this.LayoutAnimation, context.Easing);
			}
			else
			{
				return base.CreateTransition(context);
			}
		}
	}
}
