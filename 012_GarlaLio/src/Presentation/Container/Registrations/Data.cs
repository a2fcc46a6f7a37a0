/*
 * Registers the data backup transfer service and the backup manager as singletons behind their
 * interfaces, named by full namespace, and returns the container so registration calls can chain.
 */
using Unity;
using GarlaLio.Extensions;

namespace GarlaLio.Presentation.Container.Registrations
{
    public static class Data
    {
        public static IUnityContainer RegisterDataServices(this IUnityContainer container)
        {
            return container
                       // Services
                       .RegisterSingleton<DataBackup.Services.IDataBackupTransferService, DataBackup.Services.DataBackupTransferService>()
                       .RegisterSingleton<DataBackup.Services.IDataBackupManager, DataBackup.Services.DataBackupManager>();
        }
    }
}
