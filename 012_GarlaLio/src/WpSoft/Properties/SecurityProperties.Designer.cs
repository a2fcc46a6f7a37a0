namespace WpSoft.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.3.0")]
    internal sealed partial class SecurityProperties : global::System.Configuration.ApplicationSettingsBase {

        private static SecurityProperties defaultInstance = ((SecurityProperties)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SecurityProperties())));

        public static SecurityProperties Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("^(?!(master|model|msdb|tempdb)$).+")]
        public string wpSoftDbPattern {
            get {
                return ((string)(this["wpSoftDbPattern"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("^\\s*\\d+(\\.\\d+)*\\.?\\s*")]
        public string wpSoftHeaderNumberPattern {
            get {
                return ((string)(this["wpSoftHeaderNumberPattern"]));
            }
        }
    }
}
