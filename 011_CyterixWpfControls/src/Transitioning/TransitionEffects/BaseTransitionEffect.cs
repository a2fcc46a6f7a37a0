/*
 * Loads the compiled pixel shader named after the runtime subclass, so renaming a subclass breaks
 * its shader lookup.
 */
using System.Windows.Media.Effects;

namespace Cyterix.Wpf.Controls.Transitioning.TransitionEffects
{
  public abstract class BaseTransitionEffect : TransitionEffect
  {
    protected override PixelShader LoadShader()
    {
      // GetType() is the concrete type, so FadeTransitionEffect resolves to
      // /Transitioning/TransitionEffects/Effects/FadeTransitionEffect.ps.
      PixelShader effectShader = new PixelShader {UriSource = PackUri<BaseTransitionEffect>("/Transitioning/TransitionEffects/Effects/" + GetType().Name + ".ps")};
      return effectShader;
    }
  }
}
