/*
 * Edit window specialized for account tree items.
 */
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    public class BaseEditAccountWindow : BaseEditWindow<WpDocAssignmentTreeItem>
    {
    }
}
