using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using MiteRio;

namespace GarlaLio.Windows;

public partial class ExpertModeWindow : Window
{
    /// <summary>
    /// Logger to use for this window.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Gets the filespec to our query tool
    /// </summary>
    public static string QueryTool
    {
        get
        {
            // The path is built on first use and cached, so it always points next to the executing
            // assembly's location rather than the current directory.
            if (String.IsNullOrWhiteSpace(_queryTool))
            {
                _queryTool = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\QueryTool.exe";
            }

            return _queryTool;
        }
    }

    private static string _queryTool;

    public static string NetVerifier
    {
        get
        {
            // Built once and cached like the query tool path, from the folder of the executing
            // assembly.
            if (String.IsNullOrWhiteSpace(_netVerifier))
            {
                _netVerifier = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\NetVerifier.exe";
            }

            return _netVerifier;
        }
    }

    private static string _netVerifier;

    /// <summary>
    /// Indicates that this dialog has been opened and is open
    /// </summary>
    public static ExpertModeWindow OpenInstance { get; private set; }

    /// <summary>
    /// Indicates whether the license module has been switched into development mode by this window.
    /// </summary>
    private bool _devModeForced;

    /// <summary>
    /// The commands that can be run from the license debug input box.
    /// </summary>
    private List<KeyValuePair<DebugEntry, CommandHandler>> _licenseDebugCommands;

    /// <summary>
    /// The file the license module uses while running in development mode.
    /// </summary>
    private string _licenseDevFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\LicenseDebug.log";

    public ExpertModeWindow()
    {
        InitializeComponent();
        // Closing is hooked here so that closing the window always clears OpenInstance and leaves
        // development mode.
        Closing += ExpertModeWindow_Closing;
        OpenInstance = this;
    }

    /// <summary>
    /// This event handles the exiting of the window.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event data.</param>
    private void ExpertModeWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        OpenInstance = null;
        // Turning the debug mode off here unsubscribes from the license module's log event, so its
        // messages stop reaching a closed window.
        LicenseCheckOff();
    }

    /// <summary>
    /// The event handler, called when the license debug toggle button is clicked.
    /// </summary>
    /// <param name="sender">The toggle button that sent this event.</param>
    /// <param name="e">Event handler info.</param>
    private void SwitchLicenseDebug_Click(object sender, RoutedEventArgs e)
    {
        if (LicenseDebugToggle.IsChecked == true)
        {
            LicenseCheckOn();
        }
        else
        {
            LicenseCheckOff();
        }
    }

    /// <summary>
    /// Turns on the license debugging, putting the license module into development mode and listing the available commands
    /// </summary>
    private void LicenseCheckOn()
    {
        // This guard keeps the handler from being subscribed twice and keeps the intro text from
        // being printed again if debug mode is already on.
        if (!_devModeForced)
        {
            LicenseCheck.LogEvent += LicenseCheck_LogEvent;  // Add license module log events output to this window
            LicenseCheck.SetDevelopmentEnvironmentVariables(true, _licenseDevFilePath);
            _devModeForced = true;

            // The command list is built only once and reused each time the toggle is switched back
            // on. Its order defines the numbers users type, starting at 1.
            if (_licenseDebugCommands == null)
            {
                _licenseDebugCommands = new List<KeyValuePair<DebugEntry, CommandHandler>>
                {
                    new KeyValuePair<DebugEntry, CommandHandler>(
                        new DebugEntry { Name = "Show system info", ArgIndex = 0 },
                        ShowSystemInfo),
                    new KeyValuePair<DebugEntry, CommandHandler>(
                        new DebugEntry { Name = "Clear output", ArgIndex = 0 },
                        parameters => ClearLicenseDebugOutputBox()),
                    new KeyValuePair<DebugEntry, CommandHandler>(
                        new DebugEntry { Name = "Set license server", ArgIndex = 1 },
                        parameters =>
                        {
                            // parameters[0] is present because a command runs only when exactly
                            // ArgIndex parameters follow its number, and IsRequired is never set.
                            LicenseCheck.SetLicenseServerUrl(parameters[0]);
                            LicenseCheck.ForceCheckNow();
                        }),
                    new KeyValuePair<DebugEntry, CommandHandler>(
                        new DebugEntry { Name = "Use development license file", ArgIndex = 1 },
                        parameters => LicenseCheck.SetDevelopmentEnvironmentVariables(true, parameters[0])),
                    new KeyValuePair<DebugEntry, CommandHandler>(
                        new DebugEntry { Name = "Set license keys", ArgIndex = 1 },
                        parameters =>
                        {
                            // A single entered key is wrapped in a list, so this command can set
                            // only one key at a time.
                            List<string> keys = new List<string>();
                            keys.Add(parameters[0]);
                            LicenseCheck.SetLicenseKeys(keys);
                            LicenseCheck.ForceCheckNow();
                        })
                };
            }

            AppendToLicenseDebugOutputBox("License debug mode is active. Messages of the license module are shown below.");
            AppendToLicenseDebugOutputBox("Enter the number of a command followed by its parameters and press Enter.");
            AppendToLicenseDebugOutputBox("Available commands:");
            PrintLicenseDebugCommands(_licenseDebugCommands);
        }
    }

    /// <summary>
    /// Turns off the license debugging, putting the license module back out of development mode
    /// </summary>
    private void LicenseCheckOff()
    {
        if (_devModeForced)
        {
            LicenseCheck.LogEvent -= LicenseCheck_LogEvent;
            // This undoes the development mode set in LicenseCheckOn. The output text is kept, so
            // it can still be read after turning off.
            LicenseCheck.SetDevelopmentEnvironmentVariables(devEnv: false);
            _devModeForced = false;
        }
    }

    /// <summary>
    /// The <see cref="CyvaTec.LogLicenseEvent"/> event handler to handle messages coming from the license check module.
    /// </summary>
    /// <param name="subject">The subject of the message</param>
    /// <param name="messageType">The message type</param>
    /// <param name="ex">The exception, if one occurred to prompt the message</param>
    private void LicenseCheck_LogEvent(string subject, CyvaTec.LogLicenseEventType messageType, Exception ex)
    {
        AppendToLicenseDebugOutputBox(string.Concat(new[] { messageType.ToString(), " => ", subject, " | ", ex?.Message }));
    }

    /// <summary>
    /// Adds a new message to the license debug output text area in a thread safe way
    /// </summary>
    /// <param name="text">The new message, that should be appended to the current content</param>
    private void AppendToLicenseDebugOutputBox(string text)
    {
        // The application dispatcher is used because license log events may come from other
        // threads. InvokeAsync queues the append, so messages keep their order but show up after
        // the current handler returns.
        var localThemeDispatcher = Application.Current.Dispatcher;
        localThemeDispatcher.InvokeAsync(() =>
        {
            OutputTextBox.AppendText(text);
            OutputTextBox.AppendText(Environment.NewLine);
        });
    }

    /// <summary>
    /// Clears the license debug output of all messages
    /// </summary>
    private void ClearLicenseDebugOutputBox()
    {
        OutputTextBox.Clear();
    }

    /// <summary>
    /// Processes keydown events in the command input textbox
    /// </summary>
    private void LicenseDebugInput_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {

            try
            {
                // Only CRLF pairs are removed. Other whitespace stays and is counted by the split
                // later.
                var message = CommandInputBox.Text.Replace("\r\n", "");
                ExecuteLicenseDebugCommand(_licenseDebugCommands, message);

                // The command list is printed again after every Enter, so the numbers stay
                // visible.
                PrintLicenseDebugCommands(_licenseDebugCommands);

                OutputTextBox.ScrollToEnd();
            }
            catch (Exception exception)
            {
                AppendToLicenseDebugOutputBox("Exception: " + exception?.Message);
            }
            finally
            {
                // The input is cleared in finally, so a failing command still leaves an empty box
                // for the next entry.
                CommandInputBox.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Lists the available license debug commands with their numbers
    /// </summary>
    /// <param name="licenseDebugCommands">The List of license debug commands</param>
    private void PrintLicenseDebugCommands(List<KeyValuePair<DebugEntry, CommandHandler>> licenseDebugCommands)
    {
        if (licenseDebugCommands != null)
        {
            int index = 0;
            foreach (var command in licenseDebugCommands)
            {
                index += 1;
                // "exact" is the negation of IsRequired. When it is true, the parameter count must
                // match ArgIndex exactly.
                AppendToLicenseDebugOutputBox(string.Format("{0}: {1} ({2} parameter(s), exact: {3})",
                    index, command.Key.Name, command.Key.ArgIndex, !command.Key.IsRequired));
            }
        }
    }

    /// <summary>
    /// Looks up a command by its number and executes it with the given parameters
    /// </summary>
    /// <param name="licenseDebugCommands">The List of license debug commands</param>
    /// <param name="text">The entered command number followed by its parameters</param>
    private void ExecuteLicenseDebugCommand(List<KeyValuePair<DebugEntry, CommandHandler>> licenseDebugCommands, string text)
    {
        char[] delimiters = { ' ' };
        // The text is split on single spaces only. Two spaces in a row produce an empty token that
        // counts as a parameter, so "3  url" gives three tokens and fails the exact count for a
        // one-parameter command.
        string[] parameters = text.Split(delimiters);

        int index = 0;

        if (licenseDebugCommands != null)
        {
            // Split always returns at least one element. Empty input gives a single empty token,
            // which fails TryParse, so nothing runs.
            if (parameters.Length != 0)
            {
                // A non-numeric first token, or a number of 0 or less, is ignored without any
                // message.
                if (int.TryParse(parameters[0], out index) && index >= 1)
                {
                    // First check that the index is in the accepted range
                    if (index <= licenseDebugCommands.Count)
                    {
                        var command = licenseDebugCommands[index - 1]; // Commands are numbered starting with 1
                        var entry = command.Key;

                        if (entry.IsRequired && parameters.Length >= entry.ArgIndex + 1 || parameters.Length == entry.ArgIndex + 1)
                        {
                            // The handler receives only the parameters, so parameters[0] is the
                            // first value after the number.
                            var parametersWithoutIndex = parameters.Skip(1).ToArray();

                            AppendToLicenseDebugOutputBox(string.Concat(new[]
                            {
                                "Running '", entry.Name, "' with ", parametersWithoutIndex.Length.ToString(), " parameter(s)."
                            }));

                            // Execute the matching command by running its delegate
                            command.Value(parametersWithoutIndex);
                        }
                        else
                        {
                            AppendToLicenseDebugOutputBox(string.Concat(new[]
                            {
                                "Invalid input '", text, "': '", entry.Name, "' takes ", entry.ArgIndex.ToString(), " parameter(s)."
                            }));
                        }
                    }
                }
            }
        }

        // A blank line is written after every entry, even an ignored or out-of-range one, to
        // separate the output of successive commands.
        AppendToLicenseDebugOutputBox("");
    }

    /// <summary>
    /// Writes details about the local system to the license debug output
    /// </summary>
    /// <param name="parameters">Not used.</param>
    private void ShowSystemInfo(string[] parameters)
    {
        AppendToLicenseDebugOutputBox(string.Concat(new[]
        {
            "Machine: ", Environment.MachineName,
            ", processors: ", Environment.ProcessorCount.ToString(),
            ", domain: ", Environment.UserDomainName,
            ", user: ", Environment.UserName,
            ", OS: ", Environment.OSVersion.ToString()
        }));
        AppendToLicenseDebugOutputBox("System page size: " + Environment.SystemPageSize.ToString());
        AppendToLicenseDebugOutputBox("System directory: " + Environment.SystemDirectory);
        AppendToLicenseDebugOutputBox("Current directory: " + Environment.CurrentDirectory);
        AppendToLicenseDebugOutputBox("64 bit OS: " + Environment.Is64BitOperatingSystem.ToString());
    }

    /// <summary>
    /// This event handler starts the query tool when the button is clicked.
    /// </summary>
    /// <param name="sender">Sender of the event (i.e. the sending UI item).</param>
    /// <param name="e">The event arguments containing the event details.</param>
    private void QueryExpressButton_OnClick(object sender, RoutedEventArgs e)
    {
        IssueNetCrunchCommand(QueryTool);
    }

    /// <summary>
    /// This event handler starts the net verifier when the button is clicked.
    /// </summary>
    /// <param name="sender">Sender of the event (i.e. the sending UI item).</param>
    /// <param name="e">The event arguments containing the event details.</param>
    private void NetVerifierButton_OnClick(object sender, RoutedEventArgs e)
    {
        IssueNetCrunchCommand(NetVerifier);
    }

    /// <summary>
    /// Executes a process.
    /// </summary>
    /// <param name="processFilespec">The filespec to run.</param>
    private void IssueNetCrunchCommand(string processFilespec)
    {
        try
        {
            // Failures such as a missing tool file are caught below, logged and reported in a
            // message box instead of leaving the handler.
            System.Diagnostics.Process.Start(processFilespec);
        }
        catch (Exception ex)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(ex);
            }
            WpSoftMessageBox.Show("There was an error executing the selected tool.", "Error", DocumentSearch.WindowToUse, MinoTia.SynMessageBoxIcons.Error);
        }
    }

    /// <summary>
    /// Describes a license debug command.
    /// </summary>
    private class DebugEntry
    {
        public string Name;
        /// <summary>
        /// This field holds the number of parameters a command takes, not an index. It is compared
        /// with the token count minus the command number.
        /// </summary>
        public int ArgIndex;
        /// <summary>
        /// When set, more than ArgIndex parameters are accepted. No command in the list sets it, so
        /// every command needs an exact count.
        /// </summary>
        public bool IsRequired;
    }

    /// <summary>
    /// The action run for a license debug command.
    /// </summary>
    /// <param name="parameters">The parameters entered after the command number.</param>
    private delegate void CommandHandler(string[] parameters);
}
