/*
 * Edit window specialized for document tree items.
 */
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    public class BaseEditDocWindow : BaseEditWindow<WpDocTreeItem>
    {
    }
}
