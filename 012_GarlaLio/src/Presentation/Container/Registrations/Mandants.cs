/*
 * Registers the mandant deletion service as a singleton behind its interface and returns the
 * container, so the call can sit in a registration chain.
 */
using Unity;
using GarlaLio.Extensions;
using GarlaLio.Services.Mandants.Deleting;

namespace GarlaLio.Presentation.Container.Registrations
{
    public static class Mandants

    {
        public static IUnityContainer RegisterMandantsServices(this IUnityContainer container)
        {
            return (container.RegisterSingleton<IMandantDeletionService, MandantDeletionService>());
        }
    }
}
