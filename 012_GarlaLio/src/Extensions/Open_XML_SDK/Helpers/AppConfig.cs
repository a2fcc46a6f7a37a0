/*
 * Settings for producing an Open XML document: input and output file names, save flags, the kind
 * of app to create and, for Word, page layout and text formatting options. The three-argument
 * constructor fills in a WordConfig with defaults. The parameterless one leaves Word null, so the
 * caller must assign it before it is read.
 */
namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    public class AppConfig
    {
        public string InputFileName;
        public string OutputFileName;

        public bool AutoSave;
        public bool OverwriteFile;

        public OpenXmlSdkType AppType;
        public WordConfig Word;

        public AppConfig()
        {
        }

        public AppConfig(string InputFileName, string OutputFileName, OpenXmlSdkType type)
        {
            Word = new WordConfig();
            this.InputFileName = InputFileName;
            this.OutputFileName = OutputFileName;
            AppType = type;
        }


        /// <summary>
        /// Nested so its settings are reached through the Word field of an AppConfig.
        /// </summary>
        public class WordConfig
        {

            public double CoverPageMarginRight;
            public double CoverPageMarginLeft;
            public double CoverPageMarginBottom;
            public double CoverPageMarginTop;
            public double PageMarginHeader;
            public double PageMarginFooter;
            public double PageSizeHeight;
            public double PageSizeWidth;
            public bool PageBreakOnMainHeading;
            public string Font;
            public Justification Justification;
            public bool HeaderLogo;
            public string LineHeight;

            public Justification PageNumberPositionHeader;
            public Justification PageNumberPositionFooter;


            public bool Heading1Formatted;
            public bool Heading2Formatted;
            public bool Heading3Formatted;
            public bool NormalFormatted;

            public string Heading1Fontsize;
            public string Heading2Fontsize;
            public string Heading3Fontsize;
            public string NormalFontsize;

            public bool Heading1Bold;
            public bool Heading2Bold;
            public bool Heading3Bold;
            public bool NormalBold;

            public bool Heading1Italic;
            public bool Heading2Italic;
            public bool Heading3Italic;
            public bool NormalItalic;

            public bool Heading1Underline;
            public bool Heading2Underline;
            public bool Heading3Underline;
            public bool NormalUnderline;

            public bool Watermark;


            /// <summary>
            /// Defaults are 2 for every cover margin, 1.25 for the header and footer margins, 29.7
            /// by 21 for page height and width, Arial as font and an empty LineHeight. Fields not
            /// set here keep the language defaults: bools are false and the Justification field is
            /// Left, the enum's zero value.
            /// </summary>
            public WordConfig()
            {
                CoverPageMarginRight = 2;
                CoverPageMarginLeft = 2;
                CoverPageMarginBottom = 2;
                CoverPageMarginTop = 2;
                PageMarginHeader = 1.25;
                PageMarginFooter = 1.25;
                PageSizeHeight = 29.7;
                PageSizeWidth = 21;
                Font = "Arial";
                LineHeight = string.Empty;

                // Null is an ordinary enum member here, distinct from Left, which an unassigned
                // Justification field holds.
                PageNumberPositionHeader = Justification.Null;
                PageNumberPositionFooter = Justification.Null;


                // Font sizes are kept as strings, not numbers.
                Heading1Fontsize = "16";
                Heading2Fontsize = "14";
                Heading3Fontsize = "14";
                NormalFontsize = "14";

                Heading1Bold = false;
                Heading2Bold = false;
                Heading3Bold = false;
            }
        }

        /// <summary>
        /// Values follow declaration order, from Left as 0 through Pagenumbering as 5.
        /// </summary>
        public enum Justification
        {
            Left,
            Justify,
            Right,
            Null,
            Center,
            Pagenumbering
        }
    }
}
