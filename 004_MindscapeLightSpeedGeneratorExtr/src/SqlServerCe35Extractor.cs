/*
 * Binds the generic SQL Server Compact extractor to SqlCeConnection, opening connections from
 * ConnectionString and adding parameters through SqlCeCommand.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System;
    using System.Data;
    using Properties;

    using Mindscape.LightSpeed.Generator.Model;
    using System.Data.SqlServerCe;

    public class SqlServerCe35Extractor : SqlServerCE<SqlCeConnection>
    {
        public override string Name
        {
            get
            {
                return "SqlServerCE";
            }
        }

        /// <summary>
        /// Only an ArgumentException thrown by Open is wrapped as a GenerationException. The
        /// constructor runs outside the try, so its exceptions propagate unchanged.
        /// </summary>
        protected override SqlCeConnection OpenConnectionCore()
        {
            var retVal = new SqlCeConnection(ConnectionString);
            try
            {
                retVal.Open();
            }
            catch (ArgumentException e)
            {
                throw new GenerationException(Resources.ConnectionFailure, e);
            }

            return retVal;
        }
        
        protected override void AddParameter(IDbCommand command, string name, object value)
        {
            ((SqlCeCommand)command).Parameters.Add(name, value);
        }
    }
}
