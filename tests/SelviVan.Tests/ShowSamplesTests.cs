/*
 * Feeds known samples and checks what the mouse readout and the painter see, and where
 * ScopeGraphic places its grid lines. CH1 and CH2 come back as fed. CH3 is read from Def's table
 * and CH4 is CH3 minus CH2. WaveDataClear removes both the trace and any sample under the mouse.
 */
using System.Drawing;
using Xunit;

namespace SelviVan.Tests
{
    public class ShowSamplesTests
    {
        [Fact]
        public void ValuesUnderTheMouse_AreTheSamplesFed_WithCh3FromTheTableAndCh4Derived()
        {
            var panel = ScopeTestHelper.NewPanel();
            // CH1 equals the sample index, so the index under the mouse can be read straight from
            // it.
            ScopeTestHelper.Feed(panel, 3000, i => i, i => 7 * i);

            // 5000 samples span the 800 px frame; the middle shows sample 3000 - 2500 = 500.
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(ScopeTestHelper.OriginX + 400, 100), 0);

            Assert.Equal(500, panel.Get_Index());
            Assert.Equal(500, panel.Get_IndexData(0));
            // CH2 is 7 times the index: 7 * 500 = 3500.
            Assert.Equal(3500, panel.Get_IndexData(1));
            // The table is read one position past the sample index, here at 501 modulo the table
            // length.
            int ch3 = Def.ConstTestTable[501 % Def.ConstTestTable.Length];
            Assert.Equal(ch3, panel.Get_IndexData(2));
            // CH4 is CH3 minus CH2.
            Assert.Equal(ch3 - 3500, panel.Get_IndexData(3));

            // Left of the oldest sample there is no data.
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(ScopeTestHelper.OriginX + 100, 100), 0);
            // x 160 is 100 px in, which is 625 samples. The view starts at sample 3000 - 5000 =
            // -2000, so the position is at -1375, before any data.
            Assert.Equal(-1, panel.Get_Index());
        }

        [Fact]
        public void RePaint_DrawsCh1Trace_AndWaveDataClearLeavesNone()
        {
            var panel = ScopeTestHelper.NewPanel();
            ScopeTestHelper.Feed(panel, 6000, i => 3000, i => 0);
            Color yellow = panel.Get_CH_Color(0);

            // 3000 counts at 1000 a division of 75 px: 225 px above the zero line.
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Assert.Equal(yellow.ToArgb(), bmp.GetPixel(400, ScopeTestHelper.OriginY - 225).ToArgb());
            }

            panel.WaveDataClear();
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Assert.Equal(0, ScopeTestHelper.Count(bmp, ScopeTestHelper.Frame, yellow));
            }
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(ScopeTestHelper.OriginX + 400, 100), 0);
            // After the clear, no sample lies under the mouse either.
            Assert.Equal(-1, panel.Get_Index());
        }

        [Fact]
        public void GridLines_FromScopeDataInit_LieOnTheFrame()
        {
            var scope = new ScopeGraphic();
            scope.CoordParaInit(new Rectangle(0, 0, 890, 660), 60, 30, 40, 20, 0.5f);
            // With 8 vertical and 10 horizontal divisions, 600 / 8 = 75 px and 800 / 10 = 80 px.
            scope.ScopeDataInit(1 << 24, 8, 10);

            // Frame x 60..860, y 40..640; divisions 75 px high and 80 px wide.
            Assert.Equal(new PointF(60, 565), scope.Get_LineScalePointF(1).Left_P);
            Assert.Equal(new PointF(860, 565), scope.Get_LineScalePointF(1).Right_P);
            Assert.Equal(new PointF(140, 40), scope.Get_VerticalScalePointF(1).Up_P);
            Assert.Equal(new PointF(140, 640), scope.Get_VerticalScalePointF(1).Dn_P);
        }
    }
}
