/*
 * Adds no members; the base class loads FadeTransitionEffect.ps from this class name.
 */
namespace Cyterix.Wpf.Controls.Transitioning.TransitionEffects
{
  internal class FadeTransitionEffect : BaseTransitionEffect
  {
  }
}
