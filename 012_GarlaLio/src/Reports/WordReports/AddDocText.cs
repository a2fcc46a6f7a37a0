/*
 * Same signature as AddDocHeader, but a separate, non-interchangeable delegate type.
 */
namespace GarlaLio.Reports.WordReports
{
    public delegate void AddDocText(string name, DicObj obj);
}
