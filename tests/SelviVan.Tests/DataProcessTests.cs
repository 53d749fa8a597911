/*
 * Pins down the two pure helpers: Limit's clamping, including the reversed-bounds call where the
 * lower bound wins, and Sort's search in a table that descends.
 */
using Xunit;

namespace SelviVan.Tests
{
    public class DataProcessTests
    {
        [Fact]
        public void Limit_ClampsAndTestsTheLowerBoundFirst()
        {
            Assert.Equal(5, DataProcess.Limit(5, 0, 10));
            Assert.Equal(0f, DataProcess.Limit(-3f, 0f, 10f));
            Assert.Equal(10.0, DataProcess.Limit(12.5, 0.0, 10.0));
            // Get_DisplayValueIndex_Round passes (value, dataCountMax, 0): min comes back while any sample is stored.
            Assert.Equal(16777216, DataProcess.Limit(16777216 - 3000, 16777216, 0));
        }

        [Fact]
        public void Sort_GivesTheLastEntryAtOrAboveTheValue()
        {
            float[] table = { 5000f, 2500f, 1000f, 500f, 250f, 1f };
            Assert.Equal(2, DataProcess.Sort(table, 1000f));
            // 512 lies between 1000 and 500, so the result is index 2, the last entry not below
            // it.
            Assert.Equal(2, DataProcess.Sort(table, 512f));
            Assert.Equal(3, DataProcess.Sort(table, 500f));
            Assert.Equal(-1, DataProcess.Sort(table, 6000f));
            // A value below every entry yields the last index, 5.
            Assert.Equal(5, DataProcess.Sort(table, 0.5f));
        }
    }
}
