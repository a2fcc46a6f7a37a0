/*
 * Defines two serializable exceptions, each with the usual four constructors; the protected one
 * rebuilds an instance from serialized data. Both derive straight from Exception, so catching one
 * never catches the other. Migrator treats a MigrationException from a version read as a cue to
 * set up the version table and retry. It reports an IrreversibleMigrationException through an
 * event and then rethrows it.
 */
using System;
using System.Runtime.Serialization;

namespace Mindscape.LightSpeed.Migrations
{
    [Serializable()]
    public class MigrationException : Exception
    {
        public MigrationException(string message)
            : base(message)
        {
        }
        
        protected MigrationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

        public MigrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

		public MigrationException()
		: base()
		{}
    }

    [Serializable()]
    public class IrreversibleMigrationException : Exception
    {
        public IrreversibleMigrationException(string message) : base(message)
        {
        }

        protected IrreversibleMigrationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public IrreversibleMigrationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public IrreversibleMigrationException()
        {
        }
    }
}
