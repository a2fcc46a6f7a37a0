/*
 * Five sealed classes each expose one internal static field of a different type, giving the
 * assembly one shared, process-wide slot per type; each field is null until some code assigns it.
 */
namespace Holders
{
    internal sealed class AccountListHolder
    {
        /// <summary>
        /// Every caller in the assembly sees and changes this same list, so readers must allow for
        /// null.
        /// </summary>
        internal static System.Collections.Generic.List<GarlaLio.Models.Entities.Account> Accounts;
    }
    internal sealed class DataGridHolder
    {
        internal static System.Windows.Controls.DataGrid Grid;
    }
    internal sealed class CharacterFormatHolder
    {
        internal static Syncfusion.DocIO.DLS.WCharacterFormat CharacterFormat;
    }
    internal sealed class XmlSchemaHolder
    {
        internal static System.Xml.Schema.XmlSchema Schema;
    }
    internal sealed class ExcelCellHolder
    {
        /// <summary>
        /// Like the other slots, this holds only the most recently assigned cell.
        /// </summary>
        internal static GarlaLio.Models.Entities.WpExcelCell ExcelCell;
    }
}
