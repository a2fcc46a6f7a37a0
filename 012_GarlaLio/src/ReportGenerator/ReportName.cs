/*
 * String constants naming five reports; each constant's value is the same text as its identifier.
 */
namespace ReportGenerator
{
  public class ReportName
  {
    public const string Bilanz = "Bilanz";
    public const string Ertragslage = "Ertragslage";
    public const string GuV = "GuV";
    public const string Vermoegenslage = "Vermoegenslage";
    public const string Musterbericht = "Musterbericht";
  }
}
