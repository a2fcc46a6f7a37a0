using System.Drawing;
using System.Globalization;
using GarlaLio.Reports;
using Xunit;

namespace GarlaLio.Tests
{
    public class PrinterTests
    {
        // The printer's margins come as text (left,top,right,bottom in inches); a landscape page's
        // output area is taken from the portrait page size turned.
        [Fact]
        public void LandscapeOutputAreaFitsTheTurnedPage()
        {
            var margin = WpPrintMargin.Parse("0.5,1,0.25,0.75", CultureInfo.InvariantCulture);
            var area = margin.GetEOPdfOutputArea(new SizeF(8.5f, 11f));

            Assert.Equal(new RectangleF(0.75f, 0.5f, 9.25f, 7.75f), area);
            Assert.Equal("0.5,1,0.25,0.75", margin.ToString(CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("0.5,1,0.25")]
        [InlineData("0,5,1,0,25,0,75")]
        public void UnreadableMarginsComeBackNegative(string text)
        {
            var margin = WpPrintMargin.Parse(text, CultureInfo.InvariantCulture);

            Assert.Equal(new[] { -1f, -1f, -1f, -1f }, new[] { margin.Left, margin.Top, margin.Right, margin.Bottom });
        }
    }
}
