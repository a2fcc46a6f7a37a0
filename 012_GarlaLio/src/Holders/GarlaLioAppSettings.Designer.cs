namespace Holders {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.3.0")]
    internal sealed partial class GarlaLioAppSettings : global::System.Configuration.ApplicationSettingsBase {

        private static GarlaLioAppSettings defaultInstance = ((GarlaLioAppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GarlaLioAppSettings())));

        public static GarlaLioAppSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Anlagenspiegel")]
        public string Anlagenspiegel {
            get {
                return ((string)(this["Anlagenspiegel"]));
            }
        }
    }
}
