/*
 * Adds a checked flag to an attachment row so it can be marked in a selection list, with a change
 * notification only when the flag changes.
 */
using JetBrains.Annotations;
using GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;
using GarlaLio.Models.Entities;

namespace GarlaLio.Dms.Reports.DruckauswahlDms;

internal class CheckableAttachmentViewModel : AttachmentViewModel
{
    public CheckableAttachmentViewModel([NotNull] Attachment attachment)
        : base(attachment)
    {
    }

    private bool _isChecked;

    public bool IsChecked
    {
        get
        {
            return _isChecked;
        }

        set
        {
            if (value != _isChecked)
            {
                _isChecked = value;
                // The string must match the property name for bindings to refresh.
                OnPropertyChanged("IsChecked");
            }
        }
    }
}
