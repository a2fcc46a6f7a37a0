namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Performs schema extraction from a Sql Server 2012 connection.
    /// </summary>
    public class SqlServer2012 : SqlServer2008
    {
        /// <summary>
        /// The 2008 extraction is used unchanged; only the reported name differs.
        /// </summary>
        public override string Name
        {
            get
            {
                return "SqlServer2012";
            }
        }
    }
}
