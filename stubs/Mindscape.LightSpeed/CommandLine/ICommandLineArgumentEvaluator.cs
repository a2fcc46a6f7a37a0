// Stand-in for Mindscape.LightSpeed.CommandLine.ICommandLineArgumentEvaluator (LightSpeed core, not served by any registry).
namespace Mindscape.LightSpeed.CommandLine
{
    /// <summary>
    /// Turns the text of a named option into the property value. Evaluate throws when the text is not valid;
    /// the parser then logs ErrorMessage. An omitted option is evaluated with null.
    /// </summary>
    public interface ICommandLineArgumentEvaluator
    {
        object Evaluate(string argument);

        string ErrorMessage { get; }
    }
}
