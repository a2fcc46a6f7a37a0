namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// What a schema reader learnt about one column. Length, Precision and Scale stay null when
    /// the database reports none; a column mapped from another name is IsMapped.
    /// </summary>
    public class ColumnInfo
    {
        public string ColumnName { get; set; }
        public string TypeName { get; set; }
        public string TypeHint { get; set; }
        public int? Length { get; set; }
        public int? Precision { get; set; }
        public int? Scale { get; set; }
        public bool IsPrimaryKeyColumn { get; set; }
        public bool IsNullable { get; set; }
        public bool IsUnsigned { get; set; }
        public bool IsUnique { get; set; }
        public bool IsDbGenerated { get; set; }
        public string ColumnMappedFrom { get; set; }

        public bool IsMapped
        {
            get { return !string.IsNullOrEmpty(ColumnMappedFrom); }
        }
    }
}
