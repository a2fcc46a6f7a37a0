/*
 * Chooses a model extractor from a file's extension. .dbml files get a DbmlExtractor, while .edmx
 * files are opened so the Version attribute of their root element can pick the 1.0 or 2.0
 * extractor. Subclasses also report a diagram position for each table.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  public abstract class ThirdPartyModelExtractor : SingleDatabaseProvider<SqlConnection>
  {
    protected ThirdPartyModelExtractor()
    { }

    /// <summary>
    /// The comparison ignores case, and a name without an extension gives an empty string and
    /// false.
    /// </summary>
    public static bool CanExtract(string filename)
    {
      string extension = Path.GetExtension(filename);
      return extension.Equals(".dbml", StringComparison.OrdinalIgnoreCase) ||
        extension.Equals(".edmx", StringComparison.OrdinalIgnoreCase);
    }

    public static ThirdPartyModelExtractor GetExtractor(string filename)
    {
      // Upper-casing makes ".Edmx" and ".EDMX" choose the same branch.
      switch (Path.GetExtension(filename).ToUpperInvariant())
      {
        case ".DBML":
          return new DbmlExtractor();

        case ".EDMX":
          using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filename))
          {
            // Skips the declaration, whitespace and comments to reach the root element. A Version
            // other than 1.0 or 2.0, including a missing one, throws.
            while (reader.NodeType != System.Xml.XmlNodeType.Element)
              reader.Read();

            string version = reader.GetAttribute("Version");
            if ("1.0".Equals(version, StringComparison.OrdinalIgnoreCase))
            {
              return new Edmx1Extractor();
            }
            else if ("2.0".Equals(version, StringComparison.OrdinalIgnoreCase))
            {
              return new Edmx2Extractor();
            }
            else
            {
              throw new GenerationException("Unknown EDMX version: " + version);
            }
          }

        default:
          throw new GenerationException("Unknown file format: ." + Path.GetExtension(filename));
      }
    }

    /// <summary>
    /// Holds an immutable X/Y pair set only by the constructor.
    /// </summary>
    public struct Position
    {
      private readonly double _x;
      private readonly double _y;

      public Position(double x, double y)
      {
        _x = x;
        _y = y;
      }

      public double X
      {
        get { return _x; }
      }

      public double Y
      {
        get { return _y; }
      }
    }

    public abstract Position GetPosition(string tableName);
  }
}
