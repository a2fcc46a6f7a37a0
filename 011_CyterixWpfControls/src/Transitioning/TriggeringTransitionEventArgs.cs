/*
 * Handlers set Cancel to true to veto a transition before it plays.
 */
namespace Cyterix.Wpf.Controls.Transitioning
{
  #region using directives

  using System;

  #endregion

  public class TriggeringTransitionEventArgs : EventArgs
  {
    public Boolean Cancel
    {
      get;
      set;
    }
  }
}
