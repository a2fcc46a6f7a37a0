/*
 * Internal enum with two members, CSharp and VisualBasic.
 */
namespace Mindscape.LightSpeed.Migrations
{
    internal enum Language
    {
        CSharp,
        VisualBasic
    }
}
