/*
 * Drives the scope's pan and zoom handlers directly with synthetic mouse events, then reads back
 * offsets, scales and counts. Drags move the time offset and CH1's offset, and the amounts add up
 * over successive drags. Wheel steps divide or multiply the chosen channel's scale by 1.25 and
 * snap onto a step table. The track bars pick the time base and channel scale by table index.
 */
using Xunit;

namespace SelviVan.Tests
{
    public class PanZoomTests
    {
        static void Drag(ScopeVisioPanel panel, int x0, int y0, int x1, int y1)
        {
            panel.scopeVisioPlane_MouseDown(panel, ScopeTestHelper.At(x0, y0), 0);
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(x1, y1), 0);
            panel.scopeVisioPlane_MouseUp(panel, ScopeTestHelper.At(x1, y1), 0);
        }

        [Fact]
        public void Drag_MovesTimeAndChannel_ContinuesFromTheLastDrag_AndLocksHoldBoth()
        {
            var panel = ScopeTestHelper.NewPanel();

            // 100 px right: 5000 samples * 1.5 * 100 / 800; 30 px up: 1.4 * 30 / 0.075 px a count.
            Drag(panel, 460, 340, 560, 310);
            Assert.Equal(937.5f, panel.Get_OffsetX(), 2);
            Assert.Equal(560f, panel.Get_OffsetY(0), 2);

            // The same drag again adds the same amounts, so each drag continues from where the
            // last one left the offsets.
            Drag(panel, 460, 340, 560, 310);
            Assert.Equal(1875f, panel.Get_OffsetX(), 2);
            Assert.Equal(1120f, panel.Get_OffsetY(0), 2);

            // With both axis locks on, even an opposite drag leaves both offsets unchanged.
            panel.Set_VertAxisLockFlg(true);
            panel.Set_AbscAxisLockFlg(true);
            Drag(panel, 460, 340, 300, 500);
            Assert.Equal(1875f, panel.Get_OffsetX(), 2);
            Assert.Equal(1120f, panel.Get_OffsetY(0), 2);
        }

        [Fact]
        public void WheelOnChannelScale_StepsBy125_SnapsToTheTable_AndBack()
        {
            var panel = ScopeTestHelper.NewPanel();
            panel.Set_CH_ChoosingNum(0);

            int index = 0;
            // Dividing 1000 by 1.25 gives 800, 640 and 512. The fourth step lands on the table
            // entry 500 instead of 409.6.
            foreach (float expected in new[] { 800f, 640f, 512f, 500f })
            {
                index = panel.scopeVisioPlane_MouseWheel(1, 120, 0);
                Assert.Equal(expected, panel.Get_DrawStepY(0), 3);
            }
            Assert.Equal(12, index);    // 500 in the table

            // Multiplying 500 by 1.25 gives 625, 781.25 and 976.5625. The fourth step snaps to
            // 1000 rather than 1220.7.
            foreach (float expected in new[] { 625f, 781.25f, 976.5625f, 1000f })
            {
                index = panel.scopeVisioPlane_MouseWheel(1, -120, 0);
                Assert.Equal(expected, panel.Get_DrawStepY(0), 3);
            }
            // Index 11 is the table entry just above 500, which is 1000.
            Assert.Equal(11, index);
            // The wheel changes only the chosen channel's scale.
            Assert.Equal(1000f, panel.Get_DrawStepY(1));    // other channels keep their scale
        }

        [Fact]
        public void WheelAndTrackBars_SetTimeBaseAndChannelScale()
        {
            var panel = ScopeTestHelper.NewPanel();

            // 500 samples a division / 1.25 = 400: 4000 samples across 10 divisions.
            panel.scopeVisioPlane_MouseWheel(0, 120, 0);
            Assert.Equal(4000, panel.Get_dataCount());

            // Index 8 gives 1000 samples a division; across 10 divisions that is 10000.
            panel.trackBar1_Scroll(8, 17, 0);       // 1000 samples a division
            Assert.Equal(10000, panel.Get_dataCount());
            Assert.Equal(805f, panel.Get_TimerInterval());

            // Track bar index 12 gives channel 1 the same 500 that wheel index 12 gave.
            panel.HighTrackBar_Scroll(1, 12, 20, 0);
            Assert.Equal(500f, panel.Get_DrawStepY(1));
        }
    }
}
