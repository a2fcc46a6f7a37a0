/*
 * Plays a transition by installing a shader effect on the host element, with the old content's
 * brush as the effect's old sampler, and animating the effect's Progress from 0 to 1 over the
 * context duration. The layout mode can add animations of LayoutAnimationPanel weight properties
 * to the same storyboard. The base class calls StartAnimationOverride once from PlayAnimation. The
 * storyboard's Completed event leads back through NotifyAnimationCompleted to
 * AnimationCompletedOverride, which detaches the storyboard and removes the effect. Context must
 * be assigned before the animation starts.
 */
namespace Cyterix.Wpf.Controls.Transitioning
{
	using System;
	using System.Windows;
	using System.Windows.Media.Animation;

	internal sealed class ShaderTransition : Transition
	{
		#region fields

		/// <summary>
		/// The effect is installed on the host at start; the storyboard's progress animation
		/// reaches it through the host's Effect property.
		/// </summary>
		private TransitionEffect effect;
		/// <summary>
		/// Replaced by a fresh instance in every Create*LayoutStoryboard call, so the initial
		/// instance is never the one that is begun.
		/// </summary>
		private Storyboard storyboard = new Storyboard();
		/// <summary>
		/// Stored so AnimationCompletedOverride can unsubscribe exactly the handler that was
		/// attached.
		/// </summary>
		private EventHandler storyboardCompletedHandler;

		#endregion

		#region properties

		/// <summary>
		/// Selects the storyboard builder; any value other than Fit or Animated gets only the
		/// progress animation.
		/// </summary>
		public ShaderLayoutAnimation LayoutAnimation { get; private set; }

		/// <summary>
		/// Applied only to the effect's progress animation; the layout weight keyframes are not
		/// eased.
		/// </summary>
		public IEasingFunction Easing { get; private set; }

		#endregion 

		#region constructors and destructors

		/// <summary>
		/// ShaderTransitionProvider passes its own LayoutAnimation and the context's easing.
		/// </summary>
		public ShaderTransition(TransitionEffect effect, ShaderLayoutAnimation layoutAnimation, IEasingFunction easing)
		{
			this.effect = effect;
			this.LayoutAnimation = layoutAnimation;
			this.Easing = easing;
		}

		#endregion

		#region methods

		protected override void StartAnimationOverride()
		{
			// The old brush must be on the effect before it is shown, so the first frame already
			// samples the outgoing content.
			this.effect.OldSampler = this.Context.OldVisualBrush;
			this.Context.Host.Effect = (System.Windows.Media.Effects.Effect)this.effect;

			// The builder runs before the Completed subscription because it replaces the
			// storyboard field; subscribing first would attach to a discarded instance.
			switch (this.LayoutAnimation)
			{
				case ShaderLayoutAnimation.Fit:
					this.CreateFitLayoutStoryboard();
					break;
				case ShaderLayoutAnimation.Animated:
					this.CreateAnimatedLayoutStoryboard();
					break;
				default:
					this.CreateInstantLayoutStoryboard();
					break;
			}

			this.storyboardCompletedHandler = new EventHandler(this.OnStoryboardCompleted);
			this.storyboard.Completed += this.storyboardCompletedHandler;
			this.storyboard.Begin();
		}

		/// <summary>
		/// NotifyAnimationCompleted only acts while the base status is Playing, so a repeated
		/// Completed event does nothing.
		/// </summary>
		public void OnStoryboardCompleted(object sender, EventArgs e)
		{
			this.NotifyAnimationCompleted();
		}

		protected override void AnimationCompletedOverride()
		{
			this.storyboard.Completed -= this.storyboardCompletedHandler;
			// Removing the storyboard drops its animations, so the progress and weight properties
			// return to their non-animated values.
			this.storyboard.Remove();

			// The effect is cleared after the storyboard is removed, leaving the host rendering
			// its content without the shader.
			this.Context.Host.Effect = null;
		}

		private void CreateInstantLayoutStoryboard()
		{
			this.storyboard = new Storyboard();
			this.storyboard.Duration = this.Context.Duration;
			// The "Effect.Progress" path resolves through whatever effect is on the host when the
			// storyboard begins, which is why StartAnimationOverride assigns Host.Effect first.
			DoubleAnimation doubleAnimation = new DoubleAnimation() { From = 0, To = 1, Duration = this.Context.Duration, EasingFunction = this.Easing };
			Storyboard.SetTarget(doubleAnimation, this.Context.Host);
			Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("Effect.Progress"));
			this.storyboard.Children.Add(doubleAnimation);
		}

		/// <summary>
		/// Adds discrete keyframes that hold the host's max width and height weights at 1 for the
		/// whole duration and switch them to 0 only at the end.
		/// </summary>
		private void CreateFitLayoutStoryboard()
		{
			this.CreateInstantLayoutStoryboard();
			KeyTime keyTimeStart = KeyTime.FromTimeSpan(TimeSpan.Zero);
			KeyTime keyTimeEnd = KeyTime.FromTimeSpan(this.Context.Duration);

			DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};

			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame() { Value = 1, KeyTime = keyTimeStart });
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame() { Value = 0, KeyTime = keyTimeEnd });
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.Host);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.MaxWidthWeightProperty));

			this.storyboard.Children.Add(animation);

			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};

			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame() { Value = 1, KeyTime = keyTimeStart });
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame() { Value = 0, KeyTime = keyTimeEnd });
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.Host);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.MaxHeightWeightProperty));

			this.storyboard.Children.Add(animation);
		}

		/// <summary>
		/// The old element's width and height weights jump from 1 to 0 at the midpoint, and the
		/// current element's weights jump from 0 to 1 at the same moment. Meanwhile the host's max
		/// weights rise linearly from 0 to 1 and fall back to 0.
		/// </summary>
		private void CreateAnimatedLayoutStoryboard()
		{
			this.CreateInstantLayoutStoryboard();
			KeyTime keyTimeStart = KeyTime.FromTimeSpan(TimeSpan.Zero);
			// For a 400 ms duration the midpoint is 200 ms. The integer tick division rounds an
			// odd tick count down by one tick.
			KeyTime keyTimeMid = KeyTime.FromTimeSpan(TimeSpan.FromTicks(this.Context.Duration.Ticks / 2));
			KeyTime keyTimeEnd = KeyTime.FromTimeSpan(this.Context.Duration);

			DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeMid,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.OldVisualElement);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));

			this.storyboard.Children.Add(animation);

			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeMid,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.OldVisualElement);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));

			this.storyboard.Children.Add(animation);

			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeMid,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.CurrentVisualElement);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));

			this.storyboard.Children.Add(animation);

			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new DiscreteDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeMid,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.CurrentVisualElement);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));

			this.storyboard.Children.Add(animation);

			// Linear keyframes interpolate between points: for 400 ms the weight is 0.5 at 100 ms,
			// 1 at 200 ms, and 0.5 again at 300 ms.
			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeMid,
			});
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeEnd,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.Host);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.MaxWidthWeightProperty));

			this.storyboard.Children.Add(animation);

			animation = new DoubleAnimationUsingKeyFrames()
			{
				Duration = this.Context.Duration,
			};
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeStart,
			});
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 1,
				KeyTime = keyTimeMid,
			});
			animation.KeyFrames.Add(new LinearDoubleKeyFrame()
			{
				Value = 0,
				KeyTime = keyTimeEnd,
			});
			Storyboard.SetTarget(animation, (DependencyObject)this.Context.Host);
			Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.MaxHeightWeightProperty));

			this.storyboard.Children.Add(animation);
		}

		#endregion
	}
}
