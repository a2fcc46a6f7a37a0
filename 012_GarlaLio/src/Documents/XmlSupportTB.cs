using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Writes a text box's value to the database: the page that holds the box is marked dirty, which
    /// saves the page's form data through the document manager (WpBasicPage.IsPageDirty).
    /// </summary>
    public static class XmlSupportTB
    {
        public static void WriteValuesToDataBase(TextBox tb)
        {
            DependencyObject current = tb;
            while (current != null && !(current is WpBasicPage))
            {
                current = LogicalTreeHelper.GetParent(current);
            }

            if (current is WpBasicPage page)
            {
                page.IsPageDirty = true;
            }
        }
    }
}
