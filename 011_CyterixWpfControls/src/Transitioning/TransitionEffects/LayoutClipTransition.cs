/*
 * Provides a transition that squeezes the host along one axis to nothing and re-expands it,
 * swapping the old element for the new one at the midpoint. CreateTransition builds a fresh
 * LayoutClap for each transition and copies the provider's Orientation into it.
 * StartAnimationOverride builds one storyboard. A linear scale animation runs on the host, while
 * discrete keyframes switch the old element's weights and opacity from 1 to 0 and the new
 * element's from 0 to 1. On completion it calls NotifyAnimationCompleted, and
 * AnimationCompletedOverride detaches the handler and removes the storyboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.Transitioning.TransitionEffects
{
  public class LayoutClipTransition : TransitionProvider
  {
    public override Transition CreateTransition(TransitionContext context)
    {
      return new LayoutClap {Orientation = Orientation};
    }

    /// <summary>
    /// Defaults to Horizontal, the enum's zero value, so WidthScale is animated unless this is set.
    /// It is read only in CreateTransition, so a change affects later transitions only.
    /// </summary>
    public Orientation Orientation { get; set; }

    private class LayoutClap : Transition
    {
      protected override void StartAnimationOverride()
      {
        storyboard = new Storyboard();
        storyboard.Duration = Context.Duration;

        KeyTime start = KeyTime.FromTimeSpan(TimeSpan.Zero);
        // The midpoint is half the duration in ticks, so 400 ms gives 200 ms; integer division
        // drops an odd tick.
        KeyTime mid = KeyTime.FromTimeSpan(TimeSpan.FromTicks(Context.Duration.Ticks / 2));
        KeyTime end = KeyTime.FromTimeSpan(Context.Duration);

        // Linear frames run 1 → 0 → 1, so at a quarter of the duration the host's scale is 0.5 and
        // it is fully collapsed exactly at mid.
        DoubleAnimationUsingKeyFrames scaleAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        scaleAnimation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = start, Value = 1});
        scaleAnimation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = mid, Value = 0 });
        scaleAnimation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = end, Value = 1 });
        Storyboard.SetTarget(scaleAnimation, Context.Host);

        // Only the scale axis follows Orientation. The weight animations below change both width
        // and height weights either way.
        PropertyPath propertyName = new PropertyPath(Orientation == Orientation.Horizontal ? LayoutAnimationPanel.WidthScaleProperty : LayoutAnimationPanel.HeightScaleProperty);
        Storyboard.SetTargetProperty(scaleAnimation, propertyName);
        storyboard.Children.Add(scaleAnimation);

        // Discrete frames hold 1 until mid and then jump to 0. The old element therefore stays
        // fully laid out while the host shrinks and drops out once the host is collapsed. The last
        // value is held until the storyboard ends.
        DoubleAnimationUsingKeyFrames weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 1 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 0 });
        Storyboard.SetTarget(weightAnimation, Context.OldVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));
        storyboard.Children.Add(weightAnimation);

        weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 1 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 0 });
        Storyboard.SetTarget(weightAnimation, Context.OldVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));
        storyboard.Children.Add(weightAnimation);

        weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 1 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 0 });
        Storyboard.SetTarget(weightAnimation, Context.OldVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(UIElement.OpacityProperty));
        storyboard.Children.Add(weightAnimation);

        // These mirror the old element's animations. The new element has zero weight and opacity
        // until mid and appears only as the host starts re-expanding.
        weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 0 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 1 });
        Storyboard.SetTarget(weightAnimation, Context.CurrentVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));
        storyboard.Children.Add(weightAnimation);

        weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 0 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 1 });
        Storyboard.SetTarget(weightAnimation, Context.CurrentVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));
        storyboard.Children.Add(weightAnimation);

        weightAnimation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = start, Value = 0 });
        weightAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = mid, Value = 1 });
        Storyboard.SetTarget(weightAnimation, Context.CurrentVisualElement);
        Storyboard.SetTargetProperty(weightAnimation, new PropertyPath(UIElement.OpacityProperty));
        storyboard.Children.Add(weightAnimation);

        // The delegate is kept in a field so the same instance can be detached in
        // AnimationCompletedOverride.
        completeHandler = StoryboardCompleted;
        storyboard.Completed += completeHandler;

        storyboard.Begin();
      }

      private void StoryboardCompleted(object sender, EventArgs e)
      {
        NotifyAnimationCompleted();
      }


      /// <summary>
      /// Unhooking the handler and removing the storyboard's clocks drops the animated values from
      /// the host and both elements. They fall back to their non-animated values, and the next
      /// start builds a new storyboard.
      /// </summary>
      protected override void AnimationCompletedOverride()
      {
        storyboard.Completed -= completeHandler;
        storyboard.Remove();
        storyboard = null;
      }


      /// <summary>
      /// Copied from the provider when created; read only while building the storyboard.
      /// </summary>
      public Orientation Orientation { get; set; }

      private Storyboard storyboard;
      private EventHandler completeHandler;
    }
  }
}
