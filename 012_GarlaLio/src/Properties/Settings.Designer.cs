namespace GarlaLio.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.3.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowGrundsatzExpanded {
            get {
                return ((bool)(this["ShowGrundsatzExpanded"]));
            }
            set {
                this["ShowGrundsatzExpanded"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Server")]
        public string ConnectionType {
            get {
                return ((string)(this["ConnectionType"]));
            }
            set {
                this["ConnectionType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientDataFile {
            get {
                return ((string)(this["ClientDataFile"]));
            }
            set {
                this["ClientDataFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("db_SampleClient_Prod1")]
        public string DatabaseName {
            get {
                return ((string)(this["DatabaseName"]));
            }
            set {
                this["DatabaseName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(local)\\SQLEXPRESS")]
        public string ServerInstance {
            get {
                return ((string)(this["ServerInstance"]));
            }
            set {
                this["ServerInstance"] = value;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(local)\\SQLEXPRESS")]
        public string ServerName {
            get {
                return ((string)(this["ServerName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("db_SampleClient_Prod1")]
        public string ServerDatabaseName {
            get {
                return ((string)(this["ServerDatabaseName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(local)\\SQLEXPRESS;Initial Catalog=db_SampleClient_Prod1;Integrated Security=True")]
        public string DBConnectionString {
            get {
                return ((string)(this["DBConnectionString"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoUpdateUrl {
            get {
                return ((string)(this["AutoUpdateUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DebugVerboseLevel {
            get {
                return ((int)(this["DebugVerboseLevel"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int debuginruntime {
            get {
                return ((int)(this["debuginruntime"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTerminalServer {
            get {
                return ((bool)(this["IsTerminalServer"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowProgressbar {
            get {
                return ((bool)(this["ShowProgressbar"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool App_BringForwardInfoBox {
            get {
                return ((bool)(this["App_BringForwardInfoBox"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool canBeFinished {
            get {
                return ((bool)(this["canBeFinished"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WPSoft_IsReadOnlyMVVMselectionDatabase1 {
            get {
                return ((bool)(this["WPSoft_IsReadOnlyMVVMselectionDatabase1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double StandardGridLineThicknessInPx {
            get {
                return ((double)(this["StandardGridLineThicknessInPx"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n  <string>Vorjahr</string>\n  <string>Vorperiode</string>\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection ValueCaptions {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ValueCaptions"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public string firstpage_without_header {
            get {
                return ((string)(this["firstpage_without_header"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MahnEmail {
            get {
                return ((string)(this["MahnEmail"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MahnPrint {
            get {
                return ((string)(this["MahnPrint"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SchilderPrint {
            get {
                return ((string)(this["SchilderPrint"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public string CheckForFinish {
            get {
                return ((string)(this["CheckForFinish"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PruefJahrMin")]
        public string PruefJahrMin {
            get {
                return ((string)(this["PruefJahrMin"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DocIncomplete")]
        public string SignatureDocIncompleteTag {
            get {
                return ((string)(this["SignatureDocIncompleteTag"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ReportDocumentTitle")]
        public string UiReportDocumentTitleTag {
            get {
                return ((string)(this["UiReportDocumentTitleTag"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ResultDummyBox")]
        public string UiResultDummyBoxTag {
            get {
                return ((string)(this["UiResultDummyBoxTag"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AusweisResult")]
        public string UiResultDummyBoxTag_Ausweis {
            get {
                return ((string)(this["UiResultDummyBoxTag_Ausweis"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BestandResult")]
        public string UiResultDummyBoxTag_Bestand {
            get {
                return ((string)(this["UiResultDummyBoxTag_Bestand"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VollstaendigkeitResult")]
        public string UiResultDummyBoxTag_Vollstaendigkeit {
            get {
                return ((string)(this["UiResultDummyBoxTag_Vollstaendigkeit"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BewertungResult")]
        public string UiResultDummyBoxTag_Bewertung {
            get {
                return ((string)(this["UiResultDummyBoxTag_Bewertung"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AusweisContent")]
        public string UiContentDummyBoxTag_Ausweis {
            get {
                return ((string)(this["UiContentDummyBoxTag_Ausweis"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BestandContent")]
        public string UiContentDummyBoxTag_Bestand {
            get {
                return ((string)(this["UiContentDummyBoxTag_Bestand"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VollstaendigkeitContent")]
        public string UiContentDummyBoxTag_Vollstaendigkeit {
            get {
                return ((string)(this["UiContentDummyBoxTag_Vollstaendigkeit"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BewertungContent")]
        public string UiContentDummyBoxTag_Bewertung {
            get {
                return ((string)(this["UiContentDummyBoxTag_Bewertung"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("StpFolge")]
        public string UiStpFolgeTag {
            get {
                return ((string)(this["UiStpFolgeTag"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ausweis")]
        public string UiSectionTag_Ausweis {
            get {
                return ((string)(this["UiSectionTag_Ausweis"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bestand")]
        public string UiSectionTag_Bestand {
            get {
                return ((string)(this["UiSectionTag_Bestand"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Vollstaendigkeit")]
        public string UiSectionTag_Vollstaendigkeit {
            get {
                return ((string)(this["UiSectionTag_Vollstaendigkeit"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bewertung")]
        public string UiSectionTag_Bewertung {
            get {
                return ((string)(this["UiSectionTag_Bewertung"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Content")]
        public string UiTagContentPostfix {
            get {
                return ((string)(this["UiTagContentPostfix"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Result")]
        public string UiTagResultPostfix {
            get {
                return ((string)(this["UiTagResultPostfix"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ResultLabel")]
        public string UiTagResultLabelPostfix {
            get {
                return ((string)(this["UiTagResultLabelPostfix"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rtb")]
        public string UiTagRtbPostfix {
            get {
                return ((string)(this["UiTagRtbPostfix"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RiscGroup")]
        public string UiTagRiscGroup {
            get {
                return ((string)(this["UiTagRiscGroup"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ResultValue")]
        public string UiTagResultValue {
            get {
                return ((string)(this["UiTagResultValue"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RiscValue")]
        public string UiTagRiscValueValue {
            get {
                return ((string)(this["UiTagRiscValueValue"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DummyMode {
            get {
                return ((bool)(this["DummyMode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsBlue {
            get {
                return ((bool)(this["IsBlue"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bitte beschreiben Sie den Teilbereich.")]
        public string WgTeilbereichBeschreibungEmpty {
            get {
                return ((string)(this["WgTeilbereichBeschreibungEmpty"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Bitte treffen Sie eine Auswahl.")]
        public string InputRequiredChoicesEmpty {
            get {
                return ((string)(this["InputRequiredChoicesEmpty"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Der Teilbereich ist nicht relevant.")]
        public string TeilbereichNotRelevant {
            get {
                return ((string)(this["TeilbereichNotRelevant"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_Result_Sign_AddForPositive {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_Result_Sign_AddForPositive"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_Result_Sign_AddForNegativ {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_Result_Sign_AddForNegativ"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_Income_Sign_AddForPositive {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_Income_Sign_AddForPositive"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_Income_Sign_AddForNegativ {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_Income_Sign_AddForNegativ"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForPositive {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForPositive"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForNegativ {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForNegativ"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForPositive {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForPositive"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForNegativ {
            get {
                return ((int)(this["AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForNegativ"]));
            }
        }
    }
}
