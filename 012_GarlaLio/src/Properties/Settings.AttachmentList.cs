namespace GarlaLio.Properties {

    internal sealed partial class Settings {

        /// <summary>Whether pages show the general attachment list (folder contents page); off unless the user turns it on.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GenerellDokumentAnlagenlisteUsed {
            get {
                return ((bool)(this["GenerellDokumentAnlagenlisteUsed"]));
            }
            set {
                this["GenerellDokumentAnlagenlisteUsed"] = value;
            }
        }

        /// <summary>Whether the general attachment list is put into the PDF (folder contents page); off unless the user turns it on.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GenerellDokumentAnlagenlisteinPDFIntegrieren {
            get {
                return ((bool)(this["GenerellDokumentAnlagenlisteinPDFIntegrieren"]));
            }
            set {
                this["GenerellDokumentAnlagenlisteinPDFIntegrieren"] = value;
            }
        }
    }
}
