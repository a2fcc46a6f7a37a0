namespace GarlaLio.Interface.Enumeration
{
    /// <summary>
    /// Kind of database entry a page registration stands for; the group-audit page migrations
    /// write the name of the value into the default document row.
    /// </summary>
    public enum DbType
    {
        admin
    }
}
