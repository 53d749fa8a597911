using System.Drawing;
using System.Windows.Forms;

namespace SelviVan
{
    class ScopeDataPanel : System.Windows.Forms.Panel
    {
        private float ScopeDataValue;
        private string Str_ScopDatVal;

        public void Init()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true); //双缓冲减少刷新闪烁
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Invalidate();
        }

        #region 波形绘制

        public void RePaint(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Black, e.Graphics.ClipBounds); //绘制背景色, System.Drawing.Brushes.Black

            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(10, 10, 100, 50);
            System.Drawing.Font DrawFont = new System.Drawing.Font("宋体", 11);
            e.Graphics.DrawString(Str_ScopDatVal, DrawFont, Brushes.Yellow, rect); //绘制字体

            DrawFont.Dispose();
        }

        public void PaintTrigger()
        {
            this.Invalidate();
        }

        public void Set_ScopeDataValue(float Value)
        {
            ScopeDataValue = Value;
            Str_ScopDatVal = System.Convert.ToString(ScopeDataValue);


        }
        #endregion
    }
}
