namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Names the Erlaeuterungsteil pages (ErlaeuterungsteilBasicPage) use for their settings, their
    /// text-template resources and the region their rows are placed in.
    /// </summary>
    public static class MusterberichtConstants
    {
        /// <summary>Folder of the text-template resources: "&lt;assembly&gt;.Resources.TextTemplates.&lt;table prefix&gt;.xml".</summary>
        public const string TextTemplateResourceFolder = ".Resources.TextTemplates.";

        /// <summary>Setting that switches the check of the explanations on (bool).</summary>
        public const string CheckErlaeuterungSettingKey = "Wp.Zahlenmodul.Erlaeuterungsteil.CheckErlaeuterung";

        /// <summary>Name of the region the rows of a page are placed in.</summary>
        public const string MoveableRegionName = "ErlaeuterungsteilRegion";

        /// <summary>Client schema version from which a page also reads its merged user-defined texts.</summary>
        public const int MergedUserDefinedTextsSchemaVersion = 1;

        /// <summary>Separator between the title and the client's name and number.</summary>
        public const string Separator = " - ";

        /// <summary>The placeholder of a title that stands for the current year.</summary>
        public const string var_New = "{Neu}";
    }
}
