using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelviVan.Tests
{
    // Builds the panel as the main window does: sized first, then ScopeInit.
    static class ScopeTestHelper
    {
        public const int OriginX = 60;          // left margin that ScopeInit gives the scope frame
        public const int OriginY = 40 + 300;    // top margin + half of the 600 px high frame
        public static readonly Rectangle Frame = new Rectangle(100, 45, 750, 590);  // inside the frame, right of the labels

        public static ScopeVisioPanel NewPanel()
        {
            var panel = new ScopeVisioPanel();
            panel.Size = new Size(890, 660);    // frame 800 x 600 px
            panel.ScopeInit();
            return panel;
        }

        public static void Feed(ScopeVisioPanel panel, int count, System.Func<int, int> ch1, System.Func<int, int> ch2)
        {
            for (int i = 0; i < count; i++)
            {
                Assert.Equal(0, panel.CacheDataInput(new[] { ch1(i), ch2(i) }));
            }
            panel.ScopeDataUpdata();
        }

        public static MouseEventArgs At(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        // Pixels of exactly this colour inside the area (the drawing is not anti-aliased).
        public static int Count(Bitmap bmp, Rectangle area, Color colour)
        {
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == colour.ToArgb())
                        n++;
            return n;
        }

        public static Bitmap Paint(ScopeVisioPanel panel)
        {
            var bmp = new Bitmap(panel.Width, panel.Height);
            using (var g = Graphics.FromImage(bmp))
            {
                panel.RePaint(panel, new PaintEventArgs(g, new Rectangle(0, 0, panel.Width, panel.Height)));
            }
            return bmp;
        }
    }
}
