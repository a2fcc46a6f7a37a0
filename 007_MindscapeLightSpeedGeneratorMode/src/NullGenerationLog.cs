/*
 * IGenerationLog that discards every error, warning and informational message; the shared Instance
 * can be passed wherever a log is required.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model
{
	public class NullGenerationLog : IGenerationLog
	{
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
		public static readonly IGenerationLog Instance = new NullGenerationLog();

		public void LogError(string message)
		{
		}

		public void LogWarning(string message)
		{
		}

		public void LogInformational(string message)
		{
		}
	}
}
