namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Database providers the generator can target. Names carry the minimum or exact version, so
    /// SqlServer2012 also covers later releases, as its comment says.
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Amazon Simple DB
        /// </summary>
        AmazonSimpleDB,
        /// <summary>
        /// IBM, DB2
        /// </summary>
        DB2,
        /// <summary>
        /// MySql, version 5
        /// </summary>
        MySql5,
        /// <summary>
        /// Oracle 9i and above
        /// </summary>
        Oracle9,
        /// <summary>
        /// PostgreSql, version 8
        /// </summary>
        PostgreSql8,
        /// <summary>
        /// PostgreSql, version 9
        /// </summary>
        PostgreSql9,
        /// <summary>
        /// Sqlite, version 3
        /// </summary>
        Sqlite3,
        /// <summary>
        /// Microsoft SqlServer 2000
        /// </summary>
        SqlServer2000,
        /// <summary>
        /// Microsoft SqlServer 2005
        /// </summary>
        SqlServer2005,
        /// <summary>
        /// Microsoft SqlServer 2008
        /// </summary>
        SqlServer2008,
        /// <summary>
        /// Microsoft SqlServer 2012 or above
        /// </summary>
        SqlServer2012,
        /// <summary>
        /// Microsoft SqlServer compact
        /// </summary>
        SqlServerCE,
        /// <summary>
        /// Microsoft SqlServer compact version 4
        /// </summary>
        SqlServerCE4,
        /// <summary>
        /// VistaDB 4.0
        /// </summary>
        VistaDB4
    }
}
