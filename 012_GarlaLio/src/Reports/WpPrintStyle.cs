/*
 * An immutable print style made of a version, bold, italic and underline flags, a font size and an
 * optional alignment. Static defaults cover paragraphs and headings. ToString writes a
 * dot-separated form that Parse reads back, and equality ignores Version.
 */
using System;
using System.Windows;

namespace GarlaLio.Reports
{
    public sealed class WpPrintStyle
    {
        static WpPrintStyle()
        {
            DefaultParagraphStyle = new WpPrintStyle(1, false, false, false, 11);

            DefaultHeading1Style = new WpPrintStyle(1, true, false, false, 16);

            DefaultHeading2Style = new WpPrintStyle(1, true, false, false, 14);

            DefaultHeading3Style = new WpPrintStyle(1, true, false, false, 12);

            // ToString gives this style as "1.1.0.0.11.2", since Center is 2 in TextAlignment.
            DefaultErlHeading3Style = new WpPrintStyle(1, true, false, false, 11, System.Windows.TextAlignment.Center);
        }

        public WpPrintStyle(int version, bool bold, bool italic, bool underline, int fontSize,
            TextAlignment? textAlignment = null)
        {
            Version = version;
            Bold = bold;
            Italic = italic;
            Underline = underline;
            FontSize = fontSize;
            TextAlignment = textAlignment;
        }

        public static WpPrintStyle DefaultParagraphStyle { get; }

        public static WpPrintStyle DefaultHeading1Style { get; }

        public static WpPrintStyle DefaultHeading2Style { get; }

        public static WpPrintStyle DefaultHeading3Style { get; }

        public static WpPrintStyle DefaultErlHeading3Style { get; }

        public int Version { get; }

        public bool Bold { get; }

        public bool Italic { get; }

        public bool Underline { get; }

        public int FontSize { get; }

        public TextAlignment? TextAlignment { get; }

        public static WpPrintStyle Parse(string value)
        {
            var version = 1;
            var bold = false;
            var italic = false;
            var underline = false;
            var fontSize = DefaultParagraphStyle.FontSize;
            TextAlignment? textAlignment = null;
            // Blank or null input leaves parts null, so every field keeps the default paragraph
            // values: version 1, no flags, size 11 and no alignment.
            var parts = string.IsNullOrWhiteSpace(value) ? null : value.Split(new[] {'.', '.'}, StringSplitOptions.None);
            // With fewer than five parts the whole string is ignored, and the defaults are
            // returned instead of a partly read style.
            if (parts != null && parts.Length >= 5)
            {
                if (int.TryParse(parts[0], out var v)) version = v;
                // A flag is true only when its part is exactly "1". Any other text, such as
                // "true", gives false.
                bold = "1".Equals(parts[1], StringComparison.OrdinalIgnoreCase);
                italic = "1".Equals(parts[2], StringComparison.OrdinalIgnoreCase);
                underline = "1".Equals(parts[3], StringComparison.OrdinalIgnoreCase);
                // A version or size that is not a number keeps its default, so "1.1.0.0.x" gives a
                // bold style at size 11.
                if (int.TryParse(parts[4], out var fs)) fontSize = fs;
                if (parts.Length > 5)
                    if (int.TryParse(parts[5], out var ta))
                        textAlignment = (TextAlignment) ta;
            }

            return new WpPrintStyle(version, bold, italic, underline, fontSize, textAlignment);
        }

        public override string ToString()
        {
            // The sixth part is written only when an alignment is set, so a style without one
            // round-trips to five parts.
            return TextAlignment != null
                ? $"{this.Version}.{(this.Bold ? "1" : "0")}.{(this.Italic ? "1" : "0")}.{(this.Underline ? "1" : "0")}.{this.FontSize}.{(int) this.TextAlignment}"
                : $"{this.Version}.{(this.Bold ? "1" : "0")}.{(this.Italic ? "1" : "0")}.{(this.Underline ? "1" : "0")}.{this.FontSize}";
        }

        public override bool Equals(object other)
        {
            if (other is WpPrintStyle wps)
                return this.Bold == wps.Bold
                       && this.Italic == wps.Italic
                       && this.Underline == wps.Underline
                       && this.FontSize == wps.FontSize
                       && this.TextAlignment == wps.TextAlignment;
            return false;
        }

        public override int GetHashCode()
        {
            // Built only from the fields that Equals compares, apart from alignment. Styles that
            // are equal therefore always get equal hashes.
            var iRet = (this.Bold ? 0x12345601 : 0x12345602) + (this.Italic ? 0x12345603 : 0x12345604) +
                       (this.Underline ? 0x12345605 : 0x12345606) + this.FontSize;
            return iRet;
        }
    }
}
