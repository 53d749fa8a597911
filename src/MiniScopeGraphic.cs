/*
 * Extends the scope drawing with a thumbnail view: it picks how many samples fit across the plot,
 * which sets the horizontal pixel step, and computes the rectangle marking the zoomed region
 * inside the coordinate border.
 */
using System;
using System.Linq;

namespace SelviVan
{
    class MiniScopeGraphic : ScopeGraphic
    {
        //==============================================
        private bool    ZoomEnableFlg;            //YES:显示ZoomMode的方框
        private BorderPara ZoomBorder;            //保存用于标识ZoomMode区域的点列

        private int Auto_dataCount = 10;

        public void     Set_ShowDataCount(int DataCount) { dataCount = DataCount; DrawStepX = Ref_CoordSlength.X / dataCount; }
        /// <summary>
        /// Auto_dataCount doubles at most once per call while MemoryUsedNum exceeds it, and it
        /// never shrinks here. Example: Auto 10, MemoryUsedNum 25 gives 20, then 25; on a later
        /// call with 30 it gives 50.
        /// </summary>
        public void     Set_ShowDataCount_AutoUpdata(int DataCount)
        {
            if (Auto_dataCount < MemoryUsedNum)
            { Auto_dataCount = DataProcess.Limit(Auto_dataCount * 2, 0, dataCountMax); }
            Auto_dataCount = Math.Max(MemoryUsedNum, Auto_dataCount);
            dataCount = Math.Max(DataCount, Auto_dataCount);
            DrawStepX = Ref_CoordSlength.X / dataCount;
        }
        public void     Set_DrawStepY_ByResolution(int CH_Num, float DrawStep) { DrawStepY[CH_Num] = DrawStep; }

        public void ZoomBorder_Updata(double Offset_X, int DisplayCount)
        {
            // Pixels per sample after window gain; with step 2 and gain 1.5, fc is 3, so an offset
            // of 10 gives st_x 30 and 50 samples give a width of 150.
            float fc = DrawStepX * WindowGain.X;
            float st_x = (float)DataProcess.Limit(Offset_X * fc, -CoordSlength.X, CoordSlength.X);//小窗口的右侧相对坐标系右边的偏移
            float Border_X = DataProcess.Limit(DisplayCount * fc, -CoordSlength.X, CoordSlength.X);//小窗口的宽度
            //小窗口的Y坐标与示波器坐标系的一致
            BorderPara basePoint = Get_CoordBorderPoint();
            // The right corners must be set first, because the left corners are derived from them.
            ZoomBorder.R_Dn = ConvertPoint(basePoint.R_Dn, 0 - st_x, 0 - 5f);
            ZoomBorder.R_Up = ConvertPoint(basePoint.R_Up, 0 - st_x, 5f);
            ZoomBorder.L_Dn = ConvertPoint(ZoomBorder.R_Dn, 0 - Border_X, 00); //小窗口大小
            ZoomBorder.L_Up = ConvertPoint(ZoomBorder.R_Up, 0 - Border_X, 00); //小窗口大小
        }
        public BorderPara Get_ZoomBorderPoint() { return ZoomBorder; }
        public void     Set_ZoomEnableFlg(Boolean Flg) { ZoomEnableFlg = Flg; }
        public Boolean  Get_ZoomEnableFlg() { return ZoomEnableFlg; }
        //==============================================
        int ZoomMode = 1;
        public void     Set_ZoomMode(int mode) { ZoomMode = mode; }
        public int      Get_ZoomMode() { return ZoomMode; }
    }
}
