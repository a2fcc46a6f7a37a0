/*
 * Event data carrying a TransitionStatus. The three static instances are shared and reused on
 * every raise. Status has a private setter, so none can be altered by handlers.
 */
namespace Cyterix.Wpf.Controls.Transitioning
{
  #region using directives

  using System;

  #endregion

  public class TransitionStatusChangedEventArgs : EventArgs
  {
    public static readonly TransitionStatusChangedEventArgs Started = new TransitionStatusChangedEventArgs(TransitionStatus.Started);
    public static readonly TransitionStatusChangedEventArgs Interrupted = new TransitionStatusChangedEventArgs(TransitionStatus.Interrupted);
    public static readonly TransitionStatusChangedEventArgs Completed = new TransitionStatusChangedEventArgs(TransitionStatus.Completed);

    public TransitionStatus Status
    {
      get;
      private set;
    }

    /// <summary>
    /// Public so statuses beyond the shared instances can be wrapped.
    /// </summary>
    public TransitionStatusChangedEventArgs(TransitionStatus status)
    {
      Status = status;
    }
  }
}
