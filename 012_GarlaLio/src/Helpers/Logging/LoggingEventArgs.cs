/*
 * Carries one log message's kind and optional progress data to a logging handler. The private
 * constructor stores all three values, and each public constructor fills what it omits with false
 * and -1. The -1 marks "no percentage", which HasProgress reports as false. IsError and
 * IsImportant compare the stored type, so any other type counts as plain information.
 */
using System;

namespace GarlaLio.Helpers.Logging
{
  public class LoggingEventArgs : EventArgs
  {
    #region private fields
    private bool _incrementProgress;
    private double _percentage;
    private LoggingEventArgsType _type = LoggingEventArgsType.Info;
    #endregion

    #region contructors
    private LoggingEventArgs(LoggingEventArgsType type, bool incrementProgress, double percentage)
    {
      _type = type;
      IncrementProgress = incrementProgress;
      Percentage = percentage;
    }
    public LoggingEventArgs(LoggingEventArgsType type, double percentage)
        : this(type, false, percentage)
    {
    }

    public LoggingEventArgs(LoggingEventArgsType type, bool incrementProgress)
        : this(type, incrementProgress, -1)
    {
    }

    public LoggingEventArgs(LoggingEventArgsType type)
        : this(type, false, -1)
    {
    }
    #endregion

    public bool IsError
    {
      get
      {
        return _type == LoggingEventArgsType.Error;
      }
    }

    public bool IsImportant
    {
      get
      {
        return _type == LoggingEventArgsType.Important;
      }
    }

    public bool IncrementProgress
    {
      get
      {
        return _incrementProgress;
      }
      private set
      {
        _incrementProgress = value;
      }
    }

    public double Percentage
    {
      get
      {
        return _percentage;
      }
      private set
      {
        _percentage = value;
      }
    }

    public bool HasProgress
    {
      get
      {
        // Zero counts as progress; only negative values, such as the -1 default, read as none.
        return this.Percentage >= 0;
      }
    }
  }
}
