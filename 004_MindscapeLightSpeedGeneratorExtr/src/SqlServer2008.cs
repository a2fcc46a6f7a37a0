namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Performs schema extraction from a Sql Server 2008 connection.
    /// </summary>
    public class SqlServer2008 : SqlServer2005
    {
        /// <summary>
        /// The 2005 extraction is used unchanged; only the reported name differs.
        /// </summary>
        public override string Name
        {
            get
            {
                return "SqlServer2008";
            }
        }
    }
}
