/*
 * Generation exception raised for database connection failures. It carries a Reasons flag value in
 * the settable Reason property, and HasFlag tests that value with a bitwise AND.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Model
{
	[Serializable]
	public class DatabaseConnectionException : GenerationException
	{
		public DatabaseConnectionException()
		{
		}

		public DatabaseConnectionException(string message)
			: base(message)
		{
		}

		public DatabaseConnectionException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected DatabaseConnectionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		[Flags]
		public enum Reasons
		{
			Unknown = 0,
			NoPassword = 1,
		}

		public Reasons Reason
		{
			get;
			set;
		}

		/// <summary>
		/// Returns true when any bit of reason is also set in Reason. With Reason = NoPassword,
		/// HasFlag(NoPassword) computes 1 &amp; 1 = 1, so it is true; HasFlag(Unknown) computes x
		/// &amp; 0 = 0, so it is always false.
		/// </summary>
		public Boolean HasFlag(Reasons reason)
		{
			return ((Reason & reason) != 0);
		}
	}
}
