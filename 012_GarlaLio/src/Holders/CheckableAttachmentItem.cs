/*
 * Adds a checkable flag to the attachment view model; IsChecked raises change notification only on
 * real changes.
 */
using GarlaLio.Models.Entities;

namespace Holders
{
  internal class CheckableAttachmentItem : AttachmentViewModel
  {
    private bool _isChecked;

    public CheckableAttachmentItem(Attachment attachment) : base(attachment)
    {
    }

    public bool IsChecked
    {
      get { return _isChecked; }
      set
      {
        if (value != _isChecked)
        {
          _isChecked = value;
          RaisePropertyChanged(nameof(IsChecked));
        }
      }
    }

    public string FilenameListItemCheckable
    {
      // Formatting with a single {0} returns Filename as text, and a null Filename gives an empty
      // string.
      get { return string.Format("{0}", Filename); }
    }
  }
}
