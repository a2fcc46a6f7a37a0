/*
 * Cross-fades by opacity. The old element gets 1 − progress and the new one gets progress, so at
 * 0.25 they are 0.75 and 0.25.
 */
namespace Cyterix.Wpf.Controls.Transitioning.TransitionEffects
{
  public class FadeClrTransition : ClrTransition
  {
    protected override void OnProgressChanged(double oldProgress, double newProgress)
    {
      // Either element may be absent, for example on the first transition, so each one is updated
      // only when present.
      if (Context.OldVisualElement != null)
      {
        Context.OldVisualElement.Opacity = 1 - newProgress;
      }

      if (Context.CurrentVisualElement != null)
      {
        Context.CurrentVisualElement.Opacity = newProgress;
      }
    }
  }
}
