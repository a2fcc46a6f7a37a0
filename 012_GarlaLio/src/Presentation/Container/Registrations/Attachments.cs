/*
 * Registers the attachment services in a Unity container through RegisterSingleton, so one
 * instance of each is shared by everything resolved from that container. Most entries map an
 * interface to its implementation, but AttachmentRemovalService, AttachmentActionManager and
 * AttachmentCreationService are keyed by their own class, so consumers must ask for those classes
 * directly rather than for an interface.
 */
using Unity;
using GarlaLio.Extensions;
using GarlaLio.Services.Attachments.Data;
using GarlaLio.Services.Attachments.Creating;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Services.Attachments.Paths;
using GarlaLio.Services.Attachments.Printing;
using GarlaLio.Services.Attachments.Renaming;
using GarlaLio.Services.Attachments.Removing;
using GarlaLio.Services.Attachments.Saving;
using GarlaLio.Services.Attachments.Updating;
using GarlaLio.Services.Attachments.Transfering;
using GarlaLio.Services.Attachments.Actions;

namespace GarlaLio.Presentation.Container.Registrations
{
    public static class Attachments
    {
        public static IUnityContainer RegisterAttachmentsServices( this IUnityContainer container )
        {
            // Each registration returns the container, so the chain is one expression whose result
            // lets callers go on chaining further Register extension methods.
            return container.RegisterSingleton<IAttachmentTransferingService, AttachmentTransferingService>()
                    .RegisterSingleton<IAttachmentUpdatingService, AttachmentUpdatingService>()
                    .RegisterSingleton<IAttachmentOpeningService, AttachmentOpeningService>()
                    .RegisterSingleton<IAttachmentRenamingService, AttachmentRenamingService>()
                    .RegisterSingleton<AttachmentRemovalService, AttachmentRemovalService>()
                    .RegisterSingleton<IDocumentOpeningService, DocumentOpeningService>()
                    .RegisterSingleton<IAttachmentSavingService,AttachmentSavingService>()
                    .RegisterSingleton<AttachmentActionManager,AttachmentActionManager>()
                    .RegisterSingleton<IAttachmentDataService,AttachmentDataService>()
                    .RegisterSingleton<IAttachmentPathLocatorService,AttachmentPathLocatorService>()
                    .RegisterSingleton<IAttachmentPrintingService,AttachmentPrintingService>()
                    .RegisterSingleton<AttachmentCreationService,AttachmentCreationService>();


         }
    }
}
