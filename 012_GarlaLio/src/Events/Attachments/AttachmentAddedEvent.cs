/*
 * Prism composite event type; publishers and subscribers exchange an Attachment payload.
 */
#region

using Microsoft.Practices.Prism.Events;
using GarlaLio.Models.Entities;

#endregion

namespace GarlaLio.Events.Attachments {
    public class AttachmentAddedEvent : CompositePresentationEvent<Attachment> { }
}
