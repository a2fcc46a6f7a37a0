/*
 * Adds no registrations: the extension method returns the container unchanged, so placing it in a
 * registration chain alters nothing.
 */
using Unity;
using GarlaLio.Extensions;
using GarlaLio.Services.Attachments.Data;
using GarlaLio.Services.Attachments.Opening;

namespace GarlaLio.Presentation.Container.Registrations
{
    public static class Presentation
    {
        public static IUnityContainer RegisterPresentationServices(this IUnityContainer container)
        {
            // Presentation services

            return (container);
        }
    }
}
