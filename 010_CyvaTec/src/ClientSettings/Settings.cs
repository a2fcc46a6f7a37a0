using System.Windows.Media;
// For serialize
using System.Xml.Serialization;

namespace CyvaTec.ClientSettings
{
  /// <summary>
  /// container for the client settings
  /// from an xml config file (fileholder, backbrush)
  /// </summary>
  public class Settings
  {
    /// <summary>
    /// background brush of the main program form
    /// </summary>
    public Brush WindowBackground { get; set; }

    /// <summary>
    /// special field settings (to define a title or a description for a field)
    /// </summary>
    public FieldSettings[] Fields { get; set; }
  }
}
