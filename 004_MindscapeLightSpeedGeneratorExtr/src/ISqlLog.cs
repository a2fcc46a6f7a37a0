namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Receives every SQL statement an updater runs.
    /// </summary>
    public interface ISqlLog
    {
        void Append(string sql);
    }
}
