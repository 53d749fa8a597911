/*
 * Checks the bit view. CH2 toggles its three low bits together, is set to data type 2 and given
 * the mask 0x5. Painting must then draw a low line, a high line and edges for bits 0 and 2, and
 * leave bit 1's band empty.
 */
using System.Drawing;
using Xunit;

namespace SelviVan.Tests
{
    public class BitViewTests
    {
        [Fact]
        public void BitView_DrawsAStepTraceForEachBitInTheMask_AndNothingForOthers()
        {
            var panel = ScopeTestHelper.NewPanel();
            // CH2 toggles bits 0, 1 and 2 together every 500 samples; only bits 0 and 2 are chosen.
            ScopeTestHelper.Feed(panel, 6000, i => 0, i => (i / 500) % 2 == 0 ? 0 : 7);
            // Hiding every other channel means the red pixels can only come from CH2.
            panel.Set_CH_ShowEanble(0, false);
            panel.Set_CH_ShowEanble(2, false);
            panel.Set_CH_ShowEanble(3, false);
            panel.Set_DataType(1, 2);
            panel.Set_DispBitPara_FalgAll(1, 0x5);
            using (var bmp = ScopeTestHelper.Paint(panel))
            {
                Color red = panel.Get_CH_Color(1);
                // Bit n sits 3% + n * 6% of the 600 px frame above its bottom (640), high 4.5% above that.
                foreach (int bit in new[] { 0, 2 })
                {
                    // For bit 2: low = 640 - 18 - 72 = 550 and high = 550 - 27 = 523.
                    int low = 640 - 18 - bit * 36, high = low - 27;
                    Assert.True(ScopeTestHelper.Count(bmp, new Rectangle(100, low, 750, 1), red) > 200);
                    Assert.True(ScopeTestHelper.Count(bmp, new Rectangle(100, high, 750, 1), red) > 200);
                    // Two rows below the high line only the vertical edges cross, so a handful of
                    // pixels is enough.
                    Assert.True(ScopeTestHelper.Count(bmp, new Rectangle(100, high + 2, 750, 1), red) >= 5);    // edges
                }
                // Rows 559 to 586 are bit 1's whole band, from its high line down to its low line.
                Assert.Equal(0, ScopeTestHelper.Count(bmp, new Rectangle(100, 640 - 18 - 36 - 27, 750, 28), red));
            }
        }
    }
}
