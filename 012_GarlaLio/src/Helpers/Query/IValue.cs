namespace GarlaLio.Helpers.Query
{
    /// <summary>
    /// A value of a generated SQL statement: a column reference (DbValue) or a literal (VarValue).
    /// </summary>
    public interface IValue
    {
        string ToSql(string table);
    }
}
