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
    }
}
