/*
 * Base provider whose CreateTransition ignores the context and always returns a new
 * FadeClrTransition; subclasses override it.
 */
namespace Cyterix.Wpf.Controls.Transitioning
{
  #region using directives

  using System.ComponentModel;
  using TransitionEffects;

  #endregion

  /// <summary>
  /// TransitionConverter is registered as the type converter for provider-typed values.
  /// </summary>
  [TypeConverter(typeof(TransitionConverter))]
  public abstract class TransitionProvider
  {
    public virtual Transition CreateTransition(TransitionContext context)
    {
      return new FadeClrTransition();
    }
  }
}
