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
