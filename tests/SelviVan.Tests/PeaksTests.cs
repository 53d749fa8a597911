using Xunit;

namespace SelviVan.Tests
{
    public class PeaksTests
    {
        // A rising ramp: the first sample in view is the minimum, the last the maximum.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RisingRamp_GivesFirstSampleInViewAsMinimumAndLastAsMaximum(bool points)
        {
            var panel = ScopeTestHelper.NewPanel();
            panel.Set_CH_ChoosingNum(0);
            panel.Set_DataPointShowEnable(0, points);
            ScopeTestHelper.Feed(panel, 6000, i => i, i => 0);
            panel.Set_DisplayPeakPoint(true);
            ScopeTestHelper.Paint(panel).Dispose();

            // 5000 samples in view end at the newest, 5999.
            Assert.Equal(999f, panel.Get_CHData_Min());
            Assert.Equal(5999f, panel.Get_CHData_Max());
        }

        [Fact]
        public void RisingRamp_InTheDecimatedView_KeepsTheMinimum()
        {
            var panel = ScopeTestHelper.NewPanel();
            panel.trackBar1_Scroll(8, 17, 0);   // 1000 samples a division: 10000 in view
            panel.Set_OffsetX(0);               // view ends at the newest sample
            ScopeTestHelper.Feed(panel, 12000, i => i, i => 0);
            ScopeTestHelper.Paint(panel).Dispose();

            Assert.Equal(1999f, panel.Get_CHData_Min());
            Assert.InRange(panel.Get_CHData_Max(), 11900f, 11999f);
        }
    }
}
