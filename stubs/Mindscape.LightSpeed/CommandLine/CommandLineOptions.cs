// Stand-in for Mindscape.LightSpeed.CommandLine.CommandLineOptions (LightSpeed core, not served by any registry).
namespace Mindscape.LightSpeed.CommandLine
{
    /// <summary>
    /// Base class of an options object. Each property carrying a Named- or SwitchCommandLineOptionAttribute
    /// is filled by CommandLineParser.InitializeFromCommandLine.
    /// </summary>
    public abstract class CommandLineOptions
    {
    }
}
