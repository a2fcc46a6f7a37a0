using GongSolutions.Wpf.DragDrop;
using MinoTia.Algorithm;
using System.Collections.Generic;
using System.Windows;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTreeDragAndDrop
    {
    }
}
