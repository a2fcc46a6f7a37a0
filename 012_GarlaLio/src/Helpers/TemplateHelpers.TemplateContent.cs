using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Helpers
{
    public static partial class TemplateHelpers
    {
        /// <summary>
        /// Writes the value into the TextBlock of that name inside a row made by CreateRowTemplate.
        /// </summary>
        public static void SetTemplateContent(SynGroupBox row, string elementName, object value)
        {
            var textBlock = LogicalTreeHelper.FindLogicalNode(row, elementName) as TextBlock;
            if (textBlock != null)
            {
                textBlock.Text = value?.ToString();
            }
        }
    }
}
