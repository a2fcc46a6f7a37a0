/*
 * Builds a logging callback that writes messages into a ProgressInfoWindow and advances its
 * progress. Each call runs the window update on the application dispatcher and then sleeps
 * DelayForGui milliseconds, which pauses the logging thread 100 ms per message.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using GarlaLio.Windows;

namespace GarlaLio.Helpers.Logging
{
  public static class LoggingEventFactory
  {
    #region public fields
    
    public const int DelayForGui = 100;
    #endregion

    public static LoggingEventHandler<LoggingEventArgs> CreateDefaultHandler(ProgressInfoWindow progressWindow)
    {
      if (progressWindow == null)
      {
        // A null window yields a handler that ignores every message.
        return (s, e) => { };
      }
      Dispatcher dispatcher = Application.Current.Dispatcher;
      #region EventHandler
      return (s, e) =>
      {
        Action method = () =>
        {
          DoEvents.Now(progressWindow);
          if (e.IncrementProgress)
          {
            progressWindow.IncrementProgressValue(e.Percentage);
          }
          if (e.IsError)
          {
            progressWindow.AppendTextError(s);
          }
          else
          {
            if (e.IsImportant)
            {
              progressWindow.AppendText(s);
            }
            else
            {
              progressWindow.AppendTextInfo(s, e.Percentage);
            }

          }
        };
        if (dispatcher != null)
        {
          
          // Off the UI thread, Invoke marshals the update and blocks until it finishes.
          if (dispatcher != Dispatcher.CurrentDispatcher)
          {
            dispatcher.Invoke(method, DispatcherPriority.DataBind);
          }
          else
          {
            method();
          }
        }
        else
        {
          method();
        }

        System.Threading.Thread.Sleep(DelayForGui);
      };
      #endregion
    }
  }
}
