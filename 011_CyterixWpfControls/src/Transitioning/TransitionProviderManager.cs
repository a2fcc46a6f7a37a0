/*
 * Keeps a fixed, name-keyed registry of standard transition providers, built once in the static
 * constructor. StandardNames exposes the keys read-only; IsStandardName tests a name and FromName
 * returns the stored provider. Each name maps to one shared instance, so every lookup of a name
 * returns the same object.
 */
namespace Cyterix.Wpf.Controls.Transitioning
{
  #region using directives

  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using TransitionEffects;

  #endregion

  public static class TransitionProviderManager
  {
    public static readonly ReadOnlyCollection<string> StandardNames;
    static readonly Dictionary<string, TransitionProvider> StandardTransitions;

    static TransitionProviderManager()
    {
      // Note: this dictionary must contain all standard provider and only those
      StandardTransitions = new Dictionary<string, TransitionProvider>();
      StandardTransitions.Add("Fade", new FadeTransition());
      StandardTransitions.Add("FlipWarp", new FlipWarpTransition());
      StandardTransitions.Add("LinearFade", new LinearFadeTransition());
      StandardTransitions.Add("MotionBlurredZoom", new MotionBlurredZoomTransition());
      StandardTransitions.Add("PerspectiveRotation", new PerspectiveRotationTransition());
      StandardTransitions.Add("Pixelate", new PixelateTransition());
      StandardTransitions.Add("Roll", new RollTransition());
      StandardTransitions.Add("SlideAndZoom", new SlideAndZoomTransition());
      StandardTransitions.Add("Wave", new WaveTransition());

      StandardNames = new ReadOnlyCollection<string>(StandardTransitions.Keys.ToList());
    }

    internal static bool IsStandardName(string stringValue)
    {
      // A null name throws ArgumentNullException rather than returning false.
      return StandardTransitions.ContainsKey(stringValue);
    }

    internal static object FromName(string stringValue)
    {
      // Unknown names throw KeyNotFoundException, so callers check IsStandardName first.
      return StandardTransitions[stringValue];
    }
  }
}
