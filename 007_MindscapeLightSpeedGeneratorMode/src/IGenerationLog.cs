/*
 * Receives generation messages at three levels: error, warning and informational.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public interface IGenerationLog
    {
        void LogError(string message);
        void LogWarning(string message);
        void LogInformational(string message);
    }
}
