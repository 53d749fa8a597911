using Xunit;

namespace SelviVan.Tests
{
    public class PeaksTests
    {
        // A rising ramp: the first sample in view is the minimum, the last the maximum.
        [Theory]
        [InlineData(false, 9, 6000, 999)]   // 500 samples a division: 5000 in view
        [InlineData(true, 9, 6000, 999)]
        [InlineData(false, 11, 2000, 1000)] // 100 samples a division: 1000 in view
        [InlineData(true, 11, 2000, 1000)]
        [InlineData(false, 14, 1000, 900)]  // 10 samples a division: 100 in view
        [InlineData(true, 14, 1000, 900)]
        public void RisingRamp_GivesFirstSampleInViewAsMinimumAndLastAsMaximum(bool points, int timeBase, int fed, int min)
        {
            var panel = ScopeTestHelper.NewPanel();
            panel.Set_CH_ChoosingNum(0);
            panel.Set_DataPointShowEnable(0, points);
            panel.trackBar1_Scroll(timeBase, 17, 0);
            panel.Set_OffsetX(0);               // view ends at the newest sample
            ScopeTestHelper.Feed(panel, fed, i => i, i => 0);
            panel.Set_DisplayPeakPoint(true);
            ScopeTestHelper.Paint(panel).Dispose();

            Assert.Equal(min, panel.Get_CHData_Min());
            Assert.Equal(fed - 1, panel.Get_CHData_Max());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RisingRamp_InTheDecimatedView_KeepsTheMinimum(bool points)
        {
            var panel = ScopeTestHelper.NewPanel();
            panel.Set_DataPointShowEnable(0, points);
            panel.trackBar1_Scroll(8, 17, 0);   // 1000 samples a division: 10000 in view
            panel.Set_OffsetX(0);               // view ends at the newest sample
            ScopeTestHelper.Feed(panel, 12000, i => i, i => 0);
            ScopeTestHelper.Paint(panel).Dispose();

            Assert.Equal(1999f, panel.Get_CHData_Min());
            Assert.InRange(panel.Get_CHData_Max(), 11900f, 11999f);
        }
    }
}
