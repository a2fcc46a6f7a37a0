using Microsoft.Practices.Unity;
using GarlaLio.DataAccess.Access.Db;
using GarlaLio.Extensions;
using GarlaLio.Presentation.OutlookIntegration;
using GarlaLio.Presentation.OutlookIntegration.Abstractivity;
using GarlaLio.Presentation.Pages.Template.Tabs;
using GarlaLio.Services.Attachments.Data;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Services.Pages;

namespace GarlaLio.Presentation.Container.Registrations
{
    public static class Presentation
    {
        /// <summary>
        /// Registers nothing and returns the container so that it can still be chained with the
        /// other Register calls.
        /// </summary>
        public static IUnityContainer RegisterPresentationServices(this IUnityContainer container)
        {
            // Presentation services

            return (container);
        }
    }
}
