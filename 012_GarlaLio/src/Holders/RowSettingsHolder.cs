/*
 * Stores a single static RowSettings value shared assembly-wide; until assigned it holds that
 * type's default.
 */
using global::GarlaLio.Accounting.Reports.Excel.ViewModels;

namespace Holders;
internal sealed class RowSettingsHolder
{
    internal static global::GarlaLio.Accounting.Reports.Excel.ViewModels.RowSettings ActiveLayout;
}
