/*
 * Base exception for failures in the generator model, offering the usual parameterless, message,
 * inner-exception and serialization constructors; DatabaseConnectionException derives from it.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Model
{
	[Serializable]
	public class GenerationException : Exception
	{
		public GenerationException()
		{
		}

		public GenerationException(string message)
			: base(message)
		{
		}

		public GenerationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected GenerationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
