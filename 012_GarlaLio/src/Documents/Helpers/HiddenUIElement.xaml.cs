/*
 * A UIElement that is collapsed from the moment it is built.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers;

public class HiddenUIElement : UIElement
{
   public HiddenUIElement()
   {
      this.Visibility = Visibility.Collapsed;
   }
}
