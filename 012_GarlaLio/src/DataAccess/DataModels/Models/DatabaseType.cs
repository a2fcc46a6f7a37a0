namespace GarlaLio.DataAccess.DataModels.Models
{
    /// <summary>
    /// Which database a template configuration works on (TemplateConfig.UsedDatabase): the program's own
    /// one, or an external one as on a terminal server.
    /// </summary>
    public enum DatabaseType
    {
        Internal = 0,
        External = 1,
    }
}
