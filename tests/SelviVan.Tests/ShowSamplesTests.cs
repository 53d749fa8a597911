using Xunit;

namespace SelviVan.Tests
{
    public class ShowSamplesTests
    {
        [Fact]
        public void ValuesUnderTheMouse_AreTheSamplesFed_WithCh3FromTheTableAndCh4Derived()
        {
            var panel = ScopeTestHelper.NewPanel();
            ScopeTestHelper.Feed(panel, 3000, i => i, i => 7 * i);

            // 5000 samples span the 800 px frame; the middle shows sample 3000 - 2500 = 500.
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(ScopeTestHelper.OriginX + 400, 100), 0);

            Assert.Equal(500, panel.Get_Index());
            Assert.Equal(500, panel.Get_IndexData(0));
            Assert.Equal(3500, panel.Get_IndexData(1));
            int ch3 = Def.ConstTestTable[501 % Def.ConstTestTable.Length];
            Assert.Equal(ch3, panel.Get_IndexData(2));
            Assert.Equal(ch3 - 3500, panel.Get_IndexData(3));
        }
    }
}
