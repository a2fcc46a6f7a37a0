using System.Drawing;
using System.Globalization;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.WpSettings;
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

        // The settings store a box's margins as text (SetPrintMargin) and read them back
        // (GetPrintMargin); fractional margins come back whole under a culture whose decimal mark is
        // a comma.
        [Fact]
        public void FractionalMarginsComeBackUnderACommaCulture()
        {
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var setting = new WpSetting { Name = "Box" };
                setting.SetPrintMargin(new WpPrintMargin(0.5f, 1f, 0.25f, 0.75f));

                var margin = setting.GetPrintMargin();

                Assert.Equal(new[] { 0.5f, 1f, 0.25f, 0.75f }, new[] { margin.Left, margin.Top, margin.Right, margin.Bottom });
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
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
