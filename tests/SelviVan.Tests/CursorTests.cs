using Xunit;

namespace SelviVan.Tests
{
    public class CursorTests
    {
        static ScopeVisioPanel WithCursor0(int modeY)
        {
            var panel = ScopeTestHelper.NewPanel();
            ScopeTestHelper.Feed(panel, 6000, i => i, i => 0);
            panel.Set_CursorEnable(true);
            panel.Set_CursorParamFlg_Y(new[] { true, false }, new[] { modeY, 0 });
            panel.Set_CursorParam_X(new[] { true, false }, new[] { 0, 0 });
            // 100 px right and 30 px up; cursors move 0.85 of the drag.
            panel.scopeVisioPlane_MouseDown(panel, ScopeTestHelper.At(460, 340), 0);
            panel.scopeVisioPlane_MouseMove(panel, ScopeTestHelper.At(560, 310), 0);
            panel.scopeVisioPlane_MouseUp(panel, ScopeTestHelper.At(560, 310), 0);
            return panel;
        }

        [Fact]
        public void Drag_MovesTheChosenCursors_ValuesAndDeltas()
        {
            var panel = WithCursor0(0);

            // Y: 25.5 px at 0.075 px a count. X: 85 px at 0.16 px a sample, from sample 6000 - 5000.
            Assert.Equal(340f, panel.Get_Y_CursorValue(0), 2);
            Assert.Equal(0f, panel.Get_Y_CursorValue(1));
            Assert.Equal(340f, panel.Get_Y_CursorDelta(), 2);
            Assert.Equal(1531.25f, panel.Get_X_CursorValue(0), 1);
            Assert.Equal(531.25f, panel.Get_X_CursorDelta(), 1);
            Assert.Equal(0f, panel.Get_OffsetX());     // with cursors on, a drag does not pan
        }

        [Fact]
        public void YMode1_FollowsTheTraceAtTheXCursor()
        {
            var panel = WithCursor0(1);
            ScopeTestHelper.Paint(panel).Dispose();

            // The ramp's value at the X cursor is its sample number there, about 1530.
            Assert.InRange(panel.Get_Y_CursorValue(0), 1525f, 1535f);
        }
    }
}
