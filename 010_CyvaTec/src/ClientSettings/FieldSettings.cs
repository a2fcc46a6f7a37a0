namespace CyvaTec.ClientSettings
{
  /// <summary>
  /// the input fields of the license manager window
  /// </summary>
  public enum FieldType
  {
    Company,
    Email,
    FamilyName,
    Forename,
    FullName,
    UserDefined1,
    UserDefined2
  }

  /// <summary>
  /// settings of one field shown in the license manager window
  /// </summary>
  public class FieldSettings
  {
    public FieldType FieldType { get; set; }

    /// <summary>
    /// label text; empty keeps the default label
    /// </summary>
    public string Text { get; set; }

    public string Tooltip { get; set; }

    /// <summary>
    /// value shown when the license holds none
    /// </summary>
    public string DefaultValue { get; set; }

    public bool IsMandatory { get; set; }

    public bool IsReadOnly { get; set; }
  }
}
