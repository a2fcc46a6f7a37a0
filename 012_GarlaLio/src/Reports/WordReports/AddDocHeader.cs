/*
 * Delegate type for callbacks receiving a header name and its DicObj.
 */
namespace GarlaLio.Reports.WordReports
{
    public delegate void AddDocHeader(string name, DicObj obj);
}
