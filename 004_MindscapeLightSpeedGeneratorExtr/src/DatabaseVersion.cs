namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Why no version could be read: NoTable when the version table cannot be read, NoValue when
    /// it holds no version.
    /// </summary>
    public enum VersionError
    {
        None,
        NoValue,
        NoTable
    }

    /// <summary>
    /// The schema version read from a version table: Text, or the Error that kept it from being
    /// read.
    /// </summary>
    public class DatabaseVersion
    {
        public VersionError Error { get; set; }
        public string Text { get; set; }

        public bool HasError
        {
            get { return Error != VersionError.None; }
        }
    }
}
