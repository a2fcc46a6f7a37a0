using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.WpSettings;
using Xunit;

namespace GarlaLio.Tests
{
    public class WpSettingsTests
    {
        // ReadNewValues stores a box's margins with SetPrintMargin and LoadValues reads them back with
        // GetPrintMargin: each side comes back in its own place.
        [Fact]
        public void PrintMarginKeepsItsSidesInTheSettingValue()
        {
            var setting = new WpSetting { Name = "Box" };
            setting.SetPrintMargin(new WpPrintMargin(1f, 2f, 3f, 4f));

            var margin = setting.GetPrintMargin();

            Assert.Equal(new[] { 1f, 2f, 3f, 4f }, new[] { margin.Left, margin.Top, margin.Right, margin.Bottom });
        }

        // Einstellungen: a setting with no row yet is created by GetGlobalSetting (sound, print logo, access
        // management), GetJapSetting (the pages' year-end values) or GetWpDocumentSetting; SaveAll's ProcessSave
        // inserts only what is marked new and skips a detached one.
        [Fact]
        public void ACreatedSettingIsMarkedNewSoSaveAllInsertsIt()
        {
            var manager = WpSettingsManager.Instance;
            var current = manager.CurrentJahresabschluss;
            manager.CurrentJahresabschluss = new Jahresabschluss();
            try
            {
                Assert.Equal(EntityState.New, manager.GetGlobalSetting("NotStoredYet", bool.FalseString).EntityState);
                Assert.Equal(EntityState.New, manager.GetJapSetting("NotStoredYet").EntityState);
                Assert.Equal(EntityState.New, manager.GetWpDocumentSetting("NotStoredYet", new WpDocument(), false).EntityState);
            }
            finally
            {
                manager.CurrentJahresabschluss = current;
            }
        }

        // Datenbankeinstellungen: the dialog stores its choice in the user settings ConnectionType, ServerInstance
        // and DatabaseName; the program's connection is built from the same settings, and file mode (a database
        // file attached to the local instance) takes the local instance, not the server.
        [Fact]
        public void TheConnectionIsBuiltFromTheChoiceTheDatabaseDialogStores()
        {
            var assembly = typeof(WpSetting).Assembly;
            var settings = assembly.GetType("GarlaLio.Properties.Settings", true).GetProperty("Default").GetValue(null);
            var singleton = assembly.GetType("GarlaLio.WpSingleton", true);
            var instance = singleton.GetProperty("Instance").GetValue(null);
            string Build() => (string)singleton.GetMethod("BuildCurrentConnectionString").Invoke(instance, null);
            void Set(string name, string value) => settings.GetType().GetProperty(name).SetValue(settings, value);
            var names = new[] { "ConnectionType", "ServerInstance", "DatabaseName" };
            var saved = System.Array.ConvertAll(names, name => (string)settings.GetType().GetProperty(name).GetValue(settings));
            try
            {
                Set("ConnectionType", "Server");
                Set("ServerInstance", @"chosen\SQLEXPRESS");
                Set("DatabaseName", "db_Chosen");
                Assert.StartsWith(@"Data Source=chosen\SQLEXPRESS;Initial Catalog=db_Chosen;", Build());

                Set("ConnectionType", "File");
                Assert.StartsWith(@"Data Source=(local)\SQLEXPRESS;Initial Catalog=db_Chosen;", Build());
            }
            finally
            {
                for (var i = 0; i < names.Length; i++) Set(names[i], saved[i]);
            }
        }
    }
}
