namespace Mindscape.LightSpeed.Generator.Extraction.Policies
{
    /// <summary>
    /// Storage engine for new MySQL tables; Default leaves the choice to the server.
    /// </summary>
    public enum MySqlEngine
    {
        Default,
        InnoDB,
        MyISAM
    }

    /// <summary>
    /// Policy an updater asks its policy provider for when it creates MySQL tables.
    /// </summary>
    public class MySqlDatabaseDefinitionPolicy
    {
        public MySqlEngine Engine { get; set; }
    }
}
