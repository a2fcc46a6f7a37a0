namespace GarlaLio.Helpers.Logging
{
  /// <summary>
  /// Kind of a log message sent to a progress window (LoggingEventArgs).
  /// </summary>
  public enum LoggingEventArgsType
  {
    Info,
    Debug,
    Warning,
    Error,
    Important
  }

  /// <summary>
  /// Log message handler: the message text and its kind and progress.
  /// </summary>
  public delegate void LoggingEventHandler<TEventArgs>(string message, TEventArgs e);
}
