/*
 * Covers three smaller pieces. The readout panel draws the value it is given. The row queue stores
 * copies of rows, returns them oldest first, drops a row when full and returns null when empty.
 * MemoryFree leaves the scope without its sample storage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SelviVan.Tests
{
    public class ReadoutQueueMemoryTests
    {
        /// <summary>
        /// Paints by calling RePaint on a bitmap's Graphics, so no window or message loop is
        /// needed.
        /// </summary>
        static Bitmap PaintDataPanel(float value)
        {
            var dataPanel = new ScopeDataPanel();
            dataPanel.Size = new Size(120, 70);
            dataPanel.Init();
            dataPanel.Set_ScopeDataValue(value);
            var bmp = new Bitmap(120, 70);
            using (var g = Graphics.FromImage(bmp))
            {
                dataPanel.RePaint(dataPanel, new PaintEventArgs(g, new Rectangle(0, 0, 120, 70)));
            }
            return bmp;
        }

        // The text is anti-aliased: count the yellowish pixels on the black background.
        static int TextPixels(Bitmap bmp)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R > 100 && c.G > 100 && c.B < 50)
                        n++;
                }
            return n;
        }

        [Fact]
        public void ScopeDataPanel_DrawsTheValueSet()
        {
            using (var one = PaintDataPanel(1234))
            using (var other = PaintDataPanel(-5))
            {
                int textOne = TextPixels(one);
                int textOther = TextPixels(other);
                // Requiring some text for -5 keeps an empty drawing from passing the comparison
                // below.
                Assert.True(textOther > 5);
                Assert.True(textOne > textOther);   // four digits against two characters
            }
        }

        [Fact]
        public void DataQueue_GivesCopiedRowsOldestFirst_DropsWhenFull_NullWhenEmpty()
        {
            var queue = new DataQueue<int>(2);
            int[] row = { 1, 2 };
            queue.Enqueue(row);
            // Changing the array after Enqueue must not change the queued row; the first Dequeue
            // still returns 1, 2.
            row[0] = 9;
            queue.Enqueue(new[] { 3, 4 });
            queue.Enqueue(new[] { 5, 6 });      // full: dropped

            Assert.Equal(new[] { 1, 2 }, queue.Dequeue());
            // A row enqueued after a Dequeue goes in behind the rows already queued.
            queue.Enqueue(new[] { 7, 8 });      // the freed slot takes a row again
            Assert.Equal(new[] { 3, 4 }, queue.Dequeue());
            Assert.Equal(new[] { 7, 8 }, queue.Dequeue());
            Assert.Null(queue.Dequeue());
        }

        [Fact]
        public void MemoryFree_ReleasesTheRings()
        {
            var panel = ScopeTestHelper.NewPanel();
            ScopeTestHelper.Feed(panel, 10, i => i, i => 0);
            panel.MemoryFree();
            // Reading a sample afterwards fails with a null reference, showing that the storage is
            // gone.
            Assert.Throws<NullReferenceException>(() => panel.Get_IndexData(0));
        }
    }
}
