using GarlaLio.Constants;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class KonzernHuntTests
    {
        // J33/J21: the mode is switched while no client is open (ChangeMode_Click refuses otherwise), and
        // the client lists opened then (the check-out list, WpSoftDatabase.AllMandants) offer the clients
        // of the mode through IsKonzernModusActive: in group mode that is true without an open year-end.
        [Fact]
        public void GroupModeCountsWhileNoYearEndIsOpen()
        {
            var singleton = typeof(Mandant).Assembly.GetType("GarlaLio.WpSingleton", true);
            var instance = singleton.GetProperty("Instance").GetValue(null);
            var mode = singleton.GetProperty("CurrentMode");
            var yearEnd = singleton.GetProperty("CurrentJahresabschluss");
            var previousMode = mode.GetValue(instance);
            var previousYearEnd = yearEnd.GetValue(instance);
            try
            {
                yearEnd.SetValue(instance, null);
                mode.SetValue(instance, Mode.Konzern);

                Assert.True((bool)singleton.GetProperty("IsKonzernModusActive").GetValue(instance));
            }
            finally
            {
                mode.SetValue(instance, previousMode);
                yearEnd.SetValue(instance, previousYearEnd);
            }
        }
    }
}
