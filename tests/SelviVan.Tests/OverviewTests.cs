using System.Drawing;
using Xunit;

namespace SelviVan.Tests
{
    public class OverviewTests
    {
        [Fact]
        public void Strip_MovesTheScopeDown_DrawsItsBox_AndADragInItMovesTheViewTheOtherWay()
        {
            var panel = ScopeTestHelper.NewPanel();
            ScopeTestHelper.Feed(panel, 6000, i => 1000, i => 0);
            Color frame = Color.FromArgb(60, 60, 60);
            var boxArea = new Rectangle(850, 15, 20, 115);     // the strip's right end, where the view's box is

            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Assert.Equal(frame.ToArgb(), bmp.GetPixel(400, 40).ToArgb());
                Assert.Equal(0, ScopeTestHelper.Count(bmp, boxArea, Color.White));
            }

            panel.Set_ZoomEnableFlg(true);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                // The strip takes the top 18% (118 px); the scope's frame starts 40 px below it.
                Assert.Equal(frame.ToArgb(), bmp.GetPixel(400, 118 + 40).ToArgb());
                Assert.NotEqual(frame.ToArgb(), bmp.GetPixel(400, 40).ToArgb());
                Assert.True(ScopeTestHelper.Count(bmp, boxArea, Color.White) > 20);
            }

            // 10 px left in the scope moves the view back by 5000 * 1.5 * 10 / 800 samples ...
            panel.scopeVisioPlane_MouseDown(panel, ScopeTestHelper.At(460, 400), 0);
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(450, 400), 0);
            panel.scopeVisioPlane_MouseUp(panel, ScopeTestHelper.At(450, 400), 0);
            Assert.Equal(-93.75f, panel.Get_OffsetX(), 2);

            // ... and in the strip the other way, scaled by the 16777216 / 5000 views it holds.
            panel.scopeVisioPlane_MouseDown(panel, ScopeTestHelper.At(460, 60), 0);
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(450, 60), 0);
            Assert.Equal(-93.75f + 314531.25f, panel.Get_OffsetX(), 1);
        }
    }
}
