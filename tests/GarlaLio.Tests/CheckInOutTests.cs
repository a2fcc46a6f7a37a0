using System.Collections.Generic;
using GarlaLio.DataTransfer;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class CheckInOutTests
    {
        // J16: a year-end that is still checked out (locked) or only a template copy is not checked in; the
        // transfer reports the refusal and copies nothing.
        [Fact]
        public void CheckInRefusesLockedAndTemplateYearEnds()
        {
            foreach (var jap in new[] { new Jahresabschluss { IsLocked = true }, new Jahresabschluss { IsUsedAsTemplate = true } })
            {
                var reports = new List<TransferStatusEventArgs>();
                var transfer = new CheckInOut();
                transfer.TransferStatusChanged += (s, e) => reports.Add(e);

                Assert.False(transfer.CheckIn(jap));
                Assert.Equal(TransferStatus.Failed, Assert.Single(reports).Status);
            }
        }
    }
}
