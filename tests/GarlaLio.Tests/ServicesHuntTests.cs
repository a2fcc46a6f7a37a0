using System;
using System.Linq;
using CommonServiceLocator;
using GarlaLio.Models.Entities;
using GarlaLio.Presentation.Container.Registrations;
using Microsoft.Practices.Prism.Events;
using Unity;
using Xunit;

namespace GarlaLio.Tests
{
    public class ServicesHuntTests
    {
        // Start-up as App does it: WpSingleton.Instance sets the locator, App registers the services.
        // Every type the live code asks the ServiceLocator for (attachments J26, archive J15,
        // client deletion J12, event aggregator) must be registered; those whose members name no
        // WPF type (Mono cannot load those) must also resolve.
        [Fact]
        public void TheProgramsRegistrationsResolveEveryServiceTheCodeLooksUp()
        {
            var singleton = typeof(Mandant).Assembly.GetType("GarlaLio.WpSingleton", true);
            singleton.GetProperty("Instance").GetValue(null);
            var container = (IUnityContainer)singleton.GetField("Container").GetValue(null);
            container.RegisterAttachmentsServices().RegisterDataServices().RegisterMandantsServices().RegisterPresentationServices();

            var resolvable = new[]
            {
                typeof(IEventAggregator),
                typeof(GarlaLio.Services.Attachments.Data.IAttachmentDataService),
                typeof(GarlaLio.Services.Attachments.Printing.IAttachmentPrintingService),
                typeof(GarlaLio.Services.Attachments.Removing.AttachmentRemovalService),
                typeof(GarlaLio.Services.Attachments.Renaming.IAttachmentRenamingService),
                typeof(GarlaLio.Services.Attachments.Saving.IAttachmentSavingService),
                typeof(GarlaLio.DataBackup.Services.IDataBackupManager),
                typeof(GarlaLio.Services.Mandants.Deleting.IMandantDeletionService),
            };
            var wpfSigned = new[]
            {
                typeof(GarlaLio.Services.Attachments.Opening.IAttachmentOpeningService),
                typeof(GarlaLio.Services.Attachments.Opening.IDocumentOpeningService),
                typeof(GarlaLio.Services.Attachments.Updating.IAttachmentUpdatingService),
                typeof(GarlaLio.Services.Attachments.Actions.AttachmentActionManager),
            };
            foreach (Type type in resolvable.Concat(wpfSigned))
            {
                Assert.True(container.IsRegistered(type), type.Name);
            }
            foreach (Type type in resolvable)
            {
                Assert.IsAssignableFrom(type, ServiceLocator.Current.GetInstance(type));
            }
        }
    }
}
