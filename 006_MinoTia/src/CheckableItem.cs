/*
 * Holds one list entry: a label object, a checked flag and a key object.
 */
namespace MinoTia
{
    public class CheckableItem{
      public CheckableItem()
      {}
      
      public object Label {get; set;}
      public bool IsChecked {get; set;}
      public object Key {get; set;}
    }
}
