using System;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;
using Xunit;

namespace GarlaLio.Tests
{
    public class ReportsTests
    {
        // J31: the model audit report takes the open client's legal form from the client's flags;
        // a GmbH & Co. KG counts as both GmbH and GmbH & Co. KG, and its name carries the form once.
        // (The Word export itself opens through a message-box class and cannot run under Mono.)
        [Theory]
        [InlineData("Muster", "Muster GmbH & Co.KG")]
        [InlineData("Muster GmbH & Co.KG", "Muster GmbH & Co.KG")]
        public void MusterberichtReadsTheLegalFormOfTheOpenClient(string name, string expected)
        {
            // WpSingleton is internal: the open client is set on it by reflection.
            var singleton = typeof(Mandant).Assembly.GetType("GarlaLio.WpSingleton").GetProperty("Instance").GetValue(null);
            var currentMandant = singleton.GetType().GetProperty("CurrentMandant");
            var previous = currentMandant.GetValue(singleton);
            try
            {
                currentMandant.SetValue(singleton, new Mandant { MandantName = name, Ort = "Graz", RechtsformGmbhCoKg = true });
                var viewModel = new MusterberichtViewModel(new Jahresabschluss { Stichtag = new DateTime(2024, 12, 31) });

                Assert.Equal(expected, viewModel.MandantNameMitRechtsform);
                Assert.True(viewModel.RechtsformGmbhCoKg);
                Assert.True(viewModel.RechtsformGmbH);
                Assert.False(viewModel.RechtsformAg);
                Assert.Equal("Gesellschaft mit beschränkter Haftung & Compagnie Kommanditgesellschaft", viewModel.RechtsformToken);
                Assert.Equal("2024", viewModel.Jahr);
            }
            finally
            {
                currentMandant.SetValue(singleton, previous);
            }
        }
    }
}
