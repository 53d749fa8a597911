/*
 * Paints CH1 and CH2 at the same constant level and counts pixels by colour. Hidden channels leave
 * none of their colour in the frame. The chosen channel is drawn on top of the shared row. Colour,
 * line width and sample markers each change the count in one short column that crosses the trace.
 */
using System.Drawing;
using Xunit;

namespace SelviVan.Tests
{
    public class ChannelTests
    {
        const int Row = ScopeTestHelper.OriginY - 75;   // 1000 counts: one division above zero

        static ScopeVisioPanel Ch1AndCh2OnOneRow()
        {
            var panel = ScopeTestHelper.NewPanel();
            // Both channels sit at 1000 counts, so their traces overlap exactly on Row.
            ScopeTestHelper.Feed(panel, 6000, i => 1000, i => 1000);
            panel.Set_CH_ShowEanble(2, false);
            panel.Set_CH_ShowEanble(3, false);
            return panel;
        }

        [Fact]
        public void HiddenChannelsDrawNothing_AndTheChosenChannelIsDrawnOnTop()
        {
            var panel = Ch1AndCh2OnOneRow();
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                // Before any Set_CH_ChoosingNum call, CH2 covers CH1 where the traces overlap.
                Assert.Equal(panel.Get_CH_Color(1).ToArgb(), bmp.GetPixel(400, Row).ToArgb());   // CH2 after CH1
                Assert.Equal(0, ScopeTestHelper.Count(bmp, ScopeTestHelper.Frame, panel.Get_CH_Color(2)));
                Assert.Equal(0, ScopeTestHelper.Count(bmp, ScopeTestHelper.Frame, panel.Get_CH_Color(3)));
            }

            // Choosing CH1 moves it on top, so the same pixel changes colour.
            panel.Set_CH_ChoosingNum(0);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Assert.Equal(panel.Get_CH_Color(0).ToArgb(), bmp.GetPixel(400, Row).ToArgb());
            }
        }

        [Fact]
        public void ColourLineWidthAndSampleMarkers_ShowInTheDrawing()
        {
            var panel = Ch1AndCh2OnOneRow();
            // With CH2 hidden, nothing covers CH1 on the shared row.
            panel.Set_CH_ShowEanble(1, false);
            // An 11 px tall column centred on Row at x 400, so that the trace's thickness equals
            // the count of matching pixels.
            var column = new Rectangle(400, Row - 5, 1, 11);

            panel.Set_CH_Color(0, Color.Magenta);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Assert.Equal(1, ScopeTestHelper.Count(bmp, column, Color.Magenta));
            }

            panel.Set_WaveLineSize(0, 3);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                // A line width of 3 shows as 3 magenta pixels in the column.
                Assert.Equal(3, ScopeTestHelper.Count(bmp, column, Color.Magenta));
            }

            panel.Set_WaveLineSize(0, 1);
            panel.Set_DataPointShowEnable(0, true);
            panel.Set_PointFSize(0, 8);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                // With the width back at 1, a size-8 marker crossing the column covers 8 or 9 of
                // its pixels.
                Assert.InRange(ScopeTestHelper.Count(bmp, column, Color.Magenta), 8, 9);
            }
        }
    }
}
