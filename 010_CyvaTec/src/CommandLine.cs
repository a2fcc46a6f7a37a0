using System;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTec
{
  /// <summary>
  /// The numbered license commands of the debug window: a line is the command number followed by
  /// its parameters, separated by spaces.
  /// </summary>
  public class CommandLine
  {
    private readonly Action<string> _print;
    private readonly Action _clear;
    /// <summary>
    /// Each entry holds a caption, an exact parameter count and an action. A command's number is
    /// its index plus one, so inserting or reordering entries renumbers the later commands.
    /// </summary>
    private readonly List<Tuple<string, int, Action<string[]>>> _commands;

    public CommandLine(Action<string> print, Action clear)
    {
      _print = print;
      _clear = clear;
      _commands = new List<Tuple<string, int, Action<string[]>>>
      {
        Tuple.Create<string, int, Action<string[]>>("Show license status", 0, p => PrintStatus()),
        Tuple.Create<string, int, Action<string[]>>("Clear output", 0, p => _clear()),
        Tuple.Create<string, int, Action<string[]>>("Show input and output of the last dll call", 0,
          p => { _print(LicenseCheck.DumpInput()); _print(LicenseCheck.DumpOutput()); }),
        Tuple.Create<string, int, Action<string[]>>("Set license server and check online", 1,
          p => { LicenseCheck.SetLicenseServers(new List<string> { p[0] }); LicenseCheck.Check(true, false); PrintStatus(); }),
        Tuple.Create<string, int, Action<string[]>>("Use license file and check offline", 1,
          p => { LicenseCheck.LicensePath = p[0]; LicenseCheck.Check(false, true); PrintStatus(); })
      };
    }

    public void PrintMenu()
    {
      for (int i = 0; i < _commands.Count; i++)
        _print(string.Format("{0}: {1} ({2} parameter(s))", i + 1, _commands[i].Item1, _commands[i].Item2));
    }

    public void ReadLine(string line)
    {
      // A null line counts as empty. Runs of spaces collapse, so a parameter can never contain a
      // space.
      string[] parts = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      int index;
      // The line is rejected unless it starts with a number from 1 to the command count, followed
      // by exactly the declared number of parameters.
      if (parts.Length == 0 || !int.TryParse(parts[0], out index) || index < 1 || index > _commands.Count
          || parts.Length - 1 != _commands[index - 1].Item2)
      {
        _print("Unknown command: " + line);
        PrintMenu();
        return;
      }
      // A failing command is printed to the output instead of reaching the caller.
      try
      {
        _commands[index - 1].Item3(parts.Skip(1).ToArray());
      }
      catch (Exception e)
      {
        _print("Exception: " + e.Message);
      }
    }

    private void PrintStatus()
    {
      _print(string.Format("Status: {0}, activated: {1}, demo: {2}, key: {3}, next online check: {4}, dll version: {5}",
        LicenseCheck.GetLastStatus(), LicenseCheck.IsActivated, LicenseCheck.IsDemo, LicenseCheck.LicenseKey,
        LicenseCheck.NextOnlineCheck, LicenseCheck.DllVersion));
    }
  }
}
