/*
 * Maps oscilloscope samples from a caller-owned ring buffer onto screen pixels and builds point
 * lists for drawing analog traces, digital bit lanes, grid lines, a border and two pairs of
 * cursors. CoordParaInit fixes the reference layout and must run before ScopeDataInit, which sizes
 * the grid arrays, sets the default scales and allocates the bit-lane tables. The CoordParaUpdata
 * overloads then rebuild the layout on resize, and they need the grid arrays that ScopeDataInit
 * created. The ShowDataProscess methods read the shared window state (dataCount, OffsetX,
 * MemoryUsedNum, DrawStepX/Y, OffsetY) and append points to caller lists; the analog ones also
 * record per-channel peaks. Drag, zoom and cursor methods only change that shared state, so a new
 * ShowDataProscess call is needed before the picture reflects them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace SelviVan
{
    /// <summary>
    /// Every method reads and writes the same instance fields and nothing is synchronised, so
    /// layout, offset and drawing calls see each other's partial updates if they overlap. Screen Y
    /// grows downward throughout, and ConvertPoint is the one place that turns "up" offsets into
    /// smaller Y values.
    /// </summary>
    class ScopeGraphic
    {
        /// <summary>
        /// Sizes every per-channel array, so a CH_Num outside 0..3 throws IndexOutOfRangeException
        /// in any method that indexes by channel.
        /// </summary>
        public const int CH_NUM_MAX = 4;
        /// <summary>
        /// Point budget for one analog polyline: dataCount at or above DispMaxNum switches the
        /// analog renderers to min/max decimation, and Set_DispMaxNum divides this value by the
        /// line width.
        /// </summary>
        private const int DispMaxNum_Ref = 7000;//在给定窗口大小而未选择数据量时，值=DispMaxNum_Ref  
        /// <summary>
        /// Current component size, rewritten by every layout call; CoordParaUpdata(width, height)
        /// divides it by Ref_ComponentSize to rescale the component origin.
        /// </summary>
        public Size ComponentSize;//重绘后的波形控制窗口size      
        /// <summary>
        /// Changed only by CoordParaInit and the two Rect-based CoordParaUpdata overloads, so the
        /// width/height overload always measures against the last rectangle passed in.
        /// </summary>
        public Size Ref_ComponentSize;//参考用组建Size  
        public PointF ComponentStartPoint;//参考用波形控制窗口StartPoint
        public PointF Ref_ComponentStartPoint;//参考用组建坐标原点  
        /// <summary>
        /// Bottom-left corner of the component: Canvas_Comp_Dist is zero in every layout call, so
        /// the canvas coincides with the component and this point is its top-left moved down by the
        /// full height.
        /// </summary>
        public PointF CanvasStartPoint;//示波画布中坐标系原点
        /// <summary>
        /// Bottom-left corner of the plotting area; grid lines, the border and the digital lane
        /// anchor are all built from it.
        /// </summary>
        public PointF CoordStartPoint;//坐标系原点
        /// <summary>
        /// Left end of the zero line: a sample whose value plus OffsetY is zero plots at this Y,
        /// and window slot 0 plots at this X.
        /// </summary>
        public PointF CoordOriginPoint;//波形显示坐标原点  
        public struct Slength//各部分尺寸（真实工作区）  
        {
            public float X, Y;
        }
        /// <summary>
        /// Plot width and height in pixels, recomputed by every layout call from the component size
        /// minus both margins.
        /// </summary>
        public Slength CoordSlength;//坐标系长度
        /// <summary>
        /// Set only by CoordParaInit; WindowGain and the per-sample pixel steps are measured
        /// against this first plot size, so later resizes scale rather than replace it.
        /// </summary>
        public Slength Ref_CoordSlength;//参考尺寸长度   
        public struct PointDistance//距边界尺寸时用的参数
        {
            public float Up_Y, Dn_Y, R_X, L_X;
        }
        /// <summary>
        /// Up_Y and Dn_Y split the plot height at the zero line by the Dper fraction; L_X is set to
        /// 0 and R_X to the full plot width by every layout call.
        /// </summary>
        public PointDistance Origin_Coord_Dist;//原点至坐标系边框尺寸
        public PointDistance Coord_Canvas_Dist;//坐标系边框至画布边框尺寸
        /// <summary>
        /// Assigned zero in every layout call, so the canvas and the component share the same
        /// frame.
        /// </summary>
        public PointDistance Canvas_Comp_Dist;//画布边框至组建边框尺寸
        public PointDistance Coord_Comp_Dist;//坐标系边框至组建边框尺寸
        public struct ZoomGain//缩放倍数
        {
            public float X, Y;
        }
        /// <summary>
        /// Current plot size divided by Ref_CoordSlength; drawing multiplies DrawStepX and
        /// DrawStepY by it so the same number of samples and counts fill a resized plot.
        /// </summary>
        public ZoomGain WindowGain;//窗口缩放倍数
        /// <summary>
        /// Horizontal segment used for horizontal grid lines and the two Y cursors.
        /// </summary>
        public struct Line//线段  
        {
            public PointF Left_P, Right_P;
        }
        /// <summary>
        /// Vertical segment used for vertical grid lines and the two X cursors.
        /// </summary>
        public struct VerticalLine//竖直线  
        {
            public PointF Up_P, Dn_P;
        }
        /// <summary>
        /// Grid description: LineScaleCount horizontal lines and VerticalScaleCount vertical lines,
        /// with arrays allocated by ScopeDataInit and endpoints rewritten by every CoordParaUpdata
        /// overload.
        /// </summary>
        public struct ScalePara
        {
            public int LineScaleCount;//分度数  
            public int VerticalScaleCount;
            public Line[] Line;//坐标系分度线段端点
            public VerticalLine[] Vertical;
        }
        /// <summary>
        /// Null arrays until ScopeDataInit runs, so any CoordParaUpdata call before it throws
        /// NullReferenceException in the grid loops.
        /// </summary>
        ScalePara ScaleLine;

        public struct BorderPara//坐标系边框点  
        {
            public PointF L_Dn, L_Up, R_Dn, R_Up;
        }
        /// <summary>
        /// Four corners of the plotting area, rebuilt by CoordBorderUpdata; L_Dn also anchors the X
        /// position and baseline of the digital lanes.
        /// </summary>
        BorderPara CoordBorder;//坐标系边线坐标

        //参数初始化  
        public void CoordParaInit(Rectangle Rect, int L1,int R1,int U1,int D1, float Dper)//构建参数  
        {
            // Takes the reference layout: Rect gives component position and size, L1/R1/U1/D1 the
            // margins from component edge to plot, and Dper the fraction of the plot height that
            // lies below the zero line. Ref_CoordSlength is copied from the fresh plot size, so
            // WindowGain comes out as 1 here and later resizes scale against this size.
            ComponentSize.Width = Rect.Width;
            ComponentSize.Height = Rect.Height;

            Ref_ComponentSize.Width = ComponentSize.Width;
            Ref_ComponentSize.Height = ComponentSize.Height;
          
            ComponentStartPoint = Rect.Location;
            Ref_ComponentStartPoint = Rect.Location;
            
            Canvas_Comp_Dist.L_X = 0;
            Canvas_Comp_Dist.R_X = 0;
            Canvas_Comp_Dist.Dn_Y = 0;
            Canvas_Comp_Dist.Up_Y = 0;
            // A y argument of -(Height) makes ConvertPoint add Height to the screen Y, giving the
            // bottom-left corner: Rect at (0,0) sized 800x400 yields (0,400).
            CanvasStartPoint = ConvertPoint(ComponentStartPoint, Canvas_Comp_Dist.L_X, -(ComponentSize.Height - Canvas_Comp_Dist.Dn_Y));

            Coord_Canvas_Dist.L_X = L1;
            Coord_Canvas_Dist.R_X = R1;
            Coord_Canvas_Dist.Up_Y = U1;
            Coord_Canvas_Dist.Dn_Y = D1;

            Coord_Comp_Dist.L_X = Coord_Canvas_Dist.L_X + Canvas_Comp_Dist.L_X;
            Coord_Comp_Dist.R_X = Coord_Canvas_Dist.R_X + Canvas_Comp_Dist.R_X;
            Coord_Comp_Dist.Up_Y = Coord_Canvas_Dist.Up_Y + Canvas_Comp_Dist.Up_Y;
            Coord_Comp_Dist.Dn_Y = Coord_Canvas_Dist.Dn_Y + Canvas_Comp_Dist.Dn_Y;
            // Plot corner is the canvas corner moved L1 right and D1 up: with L1 40 and D1 30 from
            // (0,400) it is (40,370).
            CoordStartPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y);

            // Plot size is the component size minus both margins: 800x400 with L1 40, R1 20, U1
            // 20, D1 30 gives 740x350.
            CoordSlength.X = ComponentSize.Width - (Coord_Comp_Dist.L_X + Coord_Comp_Dist.R_X);
            CoordSlength.Y = ComponentSize.Height - (Coord_Comp_Dist.Up_Y + Coord_Comp_Dist.Dn_Y);
       
            Ref_CoordSlength.X = CoordSlength.X;
            Ref_CoordSlength.Y = CoordSlength.Y;

            // Must follow the CoordStartPoint and CoordSlength assignments because
            // CoordBorderUpdata reads both.
            CoordBorderUpdata();

            Origin_Coord_Dist.L_X = 0;
            Origin_Coord_Dist.R_X = CoordSlength.X;
            // Dper splits the height: 0.5 on a 350 px plot puts 175 px above and 175 px below the
            // zero line, while 0 puts the zero line on the bottom border.
            Origin_Coord_Dist.Up_Y = (1 - Dper) * CoordSlength.Y;
            Origin_Coord_Dist.Dn_Y = Dper * CoordSlength.Y;
            // Origin sits Dn_Y above the plot bottom: in the example (40,370) moves up 175 to
            // (40,195).
            CoordOriginPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y + Origin_Coord_Dist.Dn_Y);

            // Both gains are 1 here because Ref_CoordSlength was just copied; a plot of zero width
            // or height makes them NaN.
            WindowGain.X = CoordSlength.X / Ref_CoordSlength.X;
            WindowGain.Y = CoordSlength.Y / Ref_CoordSlength.Y;

            // Y cursors start on the zero line across the full width and X cursors on the left
            // border from top to bottom edge. The stored CursorCoord_X/Y values are left as they
            // are, so a later CoordParaUpdata places the cursors from those values.
            Cursor_Y[0].Left_P = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, 0);
            Cursor_Y[0].Right_P = ConvertPoint(CoordOriginPoint, Origin_Coord_Dist.R_X, 0);
            Cursor_Y[1].Left_P = Cursor_Y[0].Left_P;
            Cursor_Y[1].Right_P = Cursor_Y[0].Right_P;
            Cursor_X[0].Dn_P = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, -Origin_Coord_Dist.Dn_Y);
            Cursor_X[0].Up_P = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, Origin_Coord_Dist.Up_Y);
            Cursor_X[1].Dn_P = Cursor_X[0].Dn_P;
            Cursor_X[1].Up_P = Cursor_X[0].Up_P;
        }

        /// <summary>
        /// Length of the caller's ring buffer; every arr passed to the ShowDataProscess methods is
        /// indexed up to dataCountMax - 1.
        /// </summary>
        public int dataCountMax;//数量(存储数量)
        /// <summary>
        /// Used as a bit mask (index &amp; DatCntRoundConst) for wrap-around, which equals modulo
        /// dataCountMax only when dataCountMax is a power of two: 8192 gives mask 8191, and index
        /// 8193 maps to 1.
        /// </summary>
        public int DatCntRoundConst;//数量最大Round复位常量
        /// <summary>
        /// Also selects the rendering branch in the ShowDataProscess methods (below 200, below
        /// 2000, below DispMaxNum, or decimated).
        /// </summary>
        public int dataCount;//当前窗口中显示的数据量，若窗口大小大于了显示所需的最大值显示所需，则数据量等于最大显示长度
        /// <summary>
        /// Decimation threshold; 7000 after ScopeDataInit unless Set_DispMaxNum or Set_TestValue
        /// changed it.
        /// </summary>
        private int DispMaxNum;   
        /// <summary>
        /// Count of valid samples in memory as set by the caller; window slots at the left beyond
        /// what memory holds are skipped when drawing.
        /// </summary>
        public int MemoryUsedNum;//根据缩放系数计算得到的显示点数

        /// <summary>
        /// Samples per horizontal division: an integer value after ScopeDataInit, the caller's
        /// value after Set_DrawStepX_ForShowDataCont.
        /// </summary>
        private float ScaleCount_X;
        /// <summary>
        /// Pixels per horizontal division at the reference width.
        /// </summary>
        private float ScaleStepX;
        /// <summary>
        /// Pixels per sample at the reference width; drawing multiplies it by WindowGain.X.
        /// </summary>
        public float DrawStepX;
        
        /// <summary>
        /// User pan in samples measured from the centring offset; each X offset method keeps
        /// OffsetX equal to MoveOffsetX + X_GainOffset after clamping.
        /// </summary>
        private double MoveOffsetX;
        /// <summary>
        /// Pan value at the start of a drag: MoveOffsetX_Updata adds the drag distance to this
        /// baseline rather than to the running value.
        /// </summary>
        private double Old_MoveOffsetX;
        /// <summary>
        /// Offset that centres a dataCount-wide window in the buffer, computed as (dataCountMax -
        /// dataCount) / 2 with integer division.
        /// </summary>
        private float X_GainOffset;
        /// <summary>
        /// Samples between the window's right edge and the newest sample; larger values show older
        /// data. Its fractional part drives the sub-sample shift used below 200 samples.
        /// </summary>
        public double OffsetX;
        /// <summary>
        /// Pixels per ADC count for each channel at the reference height; 1000 counts per grid
        /// division after ScopeDataInit.
        /// </summary>
        public float[] DrawStepY = new float[CH_NUM_MAX];
        /// <summary>
        /// Counts per division last passed to Set_DrawStepY_ForInvStep, kept only so
        /// Get_ShowScaleCount_Y can return it.
        /// </summary>
        private float[] ShowDrawStepY = new float[CH_NUM_MAX];
        private float ScaleStepY;
        /// <summary>
        /// Zero whenever DrawStepY and WindowGain.Y are nonzero, because Set_Y_GainOffset uses a
        /// fixed GainedStep of 0.
        /// </summary>
        private float[] Y_GainOffset = new float[CH_NUM_MAX];
        /// <summary>
        /// User vertical offset in counts; OffsetY is this plus Y_GainOffset.
        /// </summary>
        private float[] MoveOffsetY = new float[CH_NUM_MAX];
        /// <summary>
        /// Counts added to every sample before scaling; screen Y = origin - (value + OffsetY) *
        /// step, so positive values raise the trace.
        /// </summary>
        private float[] OffsetY = new float[CH_NUM_MAX];
        /// <summary>
        /// Pixel height of each channel's zero level above the origin, clamped by
        /// ZeroCoord_Y_Updata.
        /// </summary>
        private float[] ZeroCoordY = new float[CH_NUM_MAX];
        private PointF[] CH_ZeroPoint = new PointF[CH_NUM_MAX];
        /// <summary>
        /// FalgBitNum[n] holds 0 to hide lane n, or the mask tested against each sample word for
        /// that lane; FalgAll keeps the whole mask word given to Set_DispBitPara_FalgAll.
        /// </summary>
        public struct DisplayBitPara
        {
            public int FalgAll;
            public int[] FalgBitNum;
        }
        /// <summary>
        /// Allocated by ScopeDataInit; the bit-mask setters and ShowDataProscess_Bit throw
        /// NullReferenceException before that call.
        /// </summary>
        public DisplayBitPara[] DispBitPara;
        /// <summary>
        /// Negative, so a 1 bit draws 4.5% of the plot height above its lane baseline.
        /// </summary>
        public float DisplayBit_DrawStepY;//数字通道比例参数
        /// <summary>
        /// Screen Y baseline of each of the 16 digital lanes, lane 0 lowest, spaced 6% of the plot
        /// height apart.
        /// </summary>
        public float[] DisplayBit_OffsetY = new float[16];
        private PointF[] CH_BitZeroPoint = new PointF[16];
        private float[] Old_MoveOffsetY = new float[CH_NUM_MAX];

        private bool IsMouseDownInForm;
        private Point p;
        private int DataIndex_physical;//鼠标所在位置对应实际索引
        private int DataIndex_Round;//鼠标所在位置对应四点求值索引

        //更新数据量参数  
        public void ScopeDataInit(int DatCntMax, int LineScaleCount, int VerticalScaleCount)
        {
            // Requires CoordParaInit first, since it reads Ref_CoordSlength, CoordSlength,
            // CoordOriginPoint, CoordBorder and WindowGain. DatCntMax is the ring length, and the
            // two counts are the horizontal and vertical grid line counts. A VerticalScaleCount of
            // 0 throws DivideByZeroException at the integer ScaleCount_X step.
            dataCountMax = DatCntMax;
            DatCntRoundConst = dataCountMax - 1;

            ScaleLine.LineScaleCount = LineScaleCount;
            ScaleLine.Line = new Line[ScaleLine.LineScaleCount];

            ScaleLine.VerticalScaleCount = VerticalScaleCount;
            ScaleLine.Vertical = new VerticalLine[ScaleLine.VerticalScaleCount];

            // Pixels per division at the reference size (the 1.0f divisor leaves the value
            // unchanged): a 740 px plot over 10 divisions gives 74.
            ScaleStepX = Ref_CoordSlength.X / (ScaleLine.VerticalScaleCount) / (1.0f);//理论显示数据量
            ScaleStepY = Ref_CoordSlength.Y / (ScaleLine.LineScaleCount) / (1.0f);

            DispMaxNum = DispMaxNum_Ref;
            // Default horizontal scale of 500 samples per division: 74 / 500 = 0.148 px per
            // sample.
            DrawStepX = ScaleStepX/ (500.0f);//便于拖动数据时的平移显示 间接影响缩放

            // Samples across the reference width: 740 / 0.148 gives about 5000, truncated by the
            // cast rather than rounded as dataCount_Updata does.
            dataCount = (int)(Ref_CoordSlength.X / DrawStepX);

            // Integer division of two ints: 5000 / 10 = 500, and any remainder is dropped.
            ScaleCount_X = dataCount / (ScaleLine.VerticalScaleCount);

            // The subtraction and halving are done in int before the float assignment: 8192 and
            // 5000 give 1596.
            X_GainOffset = (dataCountMax - dataCount) / 2;
            X_GainOffset = DataProcess.Limit(X_GainOffset, -dataCountMax, dataCountMax);
            // OffsetX starts at 0, so the window ends at the newest sample. MoveOffsetX becomes
            // -1596 so the OffsetX = MoveOffsetX + X_GainOffset identity holds.
            OffsetX = 0;
            MoveOffsetX = OffsetX - X_GainOffset;
            Old_MoveOffsetX = MoveOffsetX;
            DataIndex_Round = 0;

            // New arrays on every call, so bit-lane selections made before a repeated
            // ScopeDataInit are cleared.
            DispBitPara = new DisplayBitPara[CH_NUM_MAX];

            for (int i = 0; i < CH_NUM_MAX; i++)
            {
                // Default vertical scale of 1000 counts per division: a 350 px plot with 8
                // horizontal lines gives 43.75 / 1000 = 0.04375 px per count.
                DrawStepY[i] = ScaleStepY / (1000);//建立了绘制高度和ADC数值的关系 直接影响缩放
                Y_GainOffset[i] = 0;
                OffsetY[i] = 0;
                // Evaluates to 0 because OffsetY was just cleared, so every zero marker starts on
                // the origin line.
                ZeroCoordY[i] = (OffsetY[i]* DrawStepY[i] )* WindowGain.Y;
                CH_ZeroPoint[i] = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, ZeroCoordY[i]);

                DispBitPara[i].FalgBitNum = new int[16];

                // Peaks start at zero; ShowDataProscess_Test and _With_Point overwrite them with
                // sentinels on each call anyway.
                PeakPara[i].Max_Coord_X = 0;
                PeakPara[i].Max_Coord_Y = 0;
                PeakPara[i].Min_Coord_X = 0;
                PeakPara[i].Min_Coord_Y = 0;
                PeakPara[i].Max = 0;
                PeakPara[i].Min = 0;
            }

            //为坐标线分度的始末值赋予初值
            float ScaleStepH = CoordSlength.Y / (ScaleLine.LineScaleCount);
            for (int i = 0; i < ScaleLine.LineScaleCount; i++)
            {
                ScaleLine.Line[i].Left_P = ConvertPoint(CoordStartPoint, 0, i * ScaleStepH);
                ScaleLine.Line[i].Right_P = ConvertPoint(CoordStartPoint, CoordSlength.X, i * ScaleStepH);
            }
            float ScaleStepV = CoordSlength.X / (ScaleLine.VerticalScaleCount);
            for (int i = 0; i < ScaleLine.VerticalScaleCount; i++)
            {
                ScaleLine.Vertical[i].Up_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, CoordSlength.Y);
                ScaleLine.Vertical[i].Dn_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, 0);
            }

            // Digital lane baselines sit 3% + 6% * i of the plot height above the bottom border.
            // At 350 px, lane 0 is 10.5 px up and lane 15 is 325.5 px up, and a 1 on lane 15
            // reaches 341.25 px, still inside the plot.
            for(int i=0;i<16;i++)
            {
                DisplayBit_OffsetY[i] = (CoordBorder.L_Dn.Y-CoordSlength.Y*0.03f)-(i*CoordSlength.Y*0.06f);
                CH_BitZeroPoint[i].X = CoordBorder.L_Dn.X;
                CH_BitZeroPoint[i].Y = DisplayBit_OffsetY[i];
            }
            // Negative because screen Y grows downward; a 1 bit lifts the point 4.5% of the height
            // (15.75 px at 350 px), leaving 1.5% before the next lane's baseline.
            DisplayBit_DrawStepY = -(CoordSlength.Y*0.045f);
        }

        //辅助功能函数  
        public PointF ConvertPoint(PointF point, float x, float y)//向某方向偏移某个距离后的点坐标  
        {
            // PointF is a struct, so p is a copy and the caller's point is unchanged. x moves
            // right and y moves up: (10,100) with x 5 and y 20 gives (15,80).
            PointF p = point;
            p.X = p.X + x;
            p.Y = p.Y - y;
            return p;
        }

        //坐标系更新  设置构建参数  
        public void CoordParaUpdata(int width, int height, float Dper)
        {
            // Resize that keeps the stored margins. The component origin is scaled by the size
            // ratio against Ref_ComponentSize, and WindowGain is measured against the plot size
            // from CoordParaInit. The grid loops need the arrays from ScopeDataInit, and the
            // digital lane baselines are left as they are in this overload.
            ComponentSize.Width = width;
            ComponentSize.Height = height;

            // Float ratios of new to reference component size; a reference dimension of 0 makes
            // them infinite or NaN.
            float ratioX = (float)ComponentSize.Width / Ref_ComponentSize.Width;
            float ratioY = (float)ComponentSize.Height / Ref_ComponentSize.Height;

            // The stored start point is scaled too: a reference start of (10,20) becomes (20,20)
            // when only the width doubles.
            ComponentStartPoint.X = Ref_ComponentStartPoint.X * ratioX;
            ComponentStartPoint.Y = Ref_ComponentStartPoint.Y * ratioY;
            CanvasStartPoint = ConvertPoint(ComponentStartPoint, Canvas_Comp_Dist.L_X, -(ComponentSize.Height - Canvas_Comp_Dist.Dn_Y));

            // Margins in Coord_Comp_Dist are reused, so the plot grows or shrinks by exactly the
            // change in component size.
            CoordSlength.X = ComponentSize.Width - (Coord_Comp_Dist.L_X + Coord_Comp_Dist.R_X);
            CoordSlength.Y = ComponentSize.Height - (Coord_Comp_Dist.Up_Y + Coord_Comp_Dist.Dn_Y);
            CoordStartPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y);

            CoordBorderUpdata();

            Origin_Coord_Dist.L_X = 0;
            Origin_Coord_Dist.R_X = CoordSlength.X;
            Origin_Coord_Dist.Up_Y = (1 - Dper) * CoordSlength.Y;
            Origin_Coord_Dist.Dn_Y = Dper * CoordSlength.Y;
            CoordOriginPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y + Origin_Coord_Dist.Dn_Y);

            // Example: a reference plot of 740x350 resized to 1110x350 gives an X gain of 1.5 and
            // a Y gain of 1, so the same dataCount samples spread across the wider plot.
            WindowGain.X = CoordSlength.X / Ref_CoordSlength.X;
            WindowGain.Y = CoordSlength.Y / Ref_CoordSlength.Y;

           
            // Cursors are rebuilt from their stored pixel coordinates; Y heights are re-clamped to
            // the new Up_Y/Dn_Y band, while X positions are not re-clamped to the new width.
            Y_CursorPoint_Updata(0);
            Y_CursorPoint_Updata(1);
            X_CursorPoint_Updata(0);
            X_CursorPoint_Updata(1);

            // Grid spacing follows the new plot size with the same line counts, so divisions
            // stretch with the window.
            float ScaleStepH = CoordSlength.Y / (ScaleLine.LineScaleCount);
            for (int i = 0; i < ScaleLine.LineScaleCount; i++)
            {
                ScaleLine.Line[i].Left_P = ConvertPoint(CoordStartPoint, 0, i * ScaleStepH);
                ScaleLine.Line[i].Right_P = ConvertPoint(CoordStartPoint, CoordSlength.X, i * ScaleStepH);
            }
            float ScaleStepV = CoordSlength.X / (ScaleLine.VerticalScaleCount);
            for (int i = 0; i < ScaleLine.VerticalScaleCount; i++)
            {
                ScaleLine.Vertical[i].Up_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, CoordSlength.Y);
                ScaleLine.Vertical[i].Dn_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, 0);
            }
        }
        /// <summary>
        /// Takes a new rectangle and new margins as the new reference component but keeps
        /// Ref_CoordSlength from CoordParaInit, so WindowGain stays relative to that first plot
        /// size. The grid loops need the arrays from ScopeDataInit.
        /// </summary>
        public void CoordParaUpdata(Rectangle Rect, int L1, int R1, int U1, int D1, float Dper)
        {
            ComponentSize.Width = Rect.Width;
            ComponentSize.Height = Rect.Height;
            Ref_ComponentSize.Width = ComponentSize.Width;
            Ref_ComponentSize.Height = ComponentSize.Height;

            ComponentStartPoint = Rect.Location;
            Ref_ComponentStartPoint = Rect.Location;

            Canvas_Comp_Dist.L_X = 0;
            Canvas_Comp_Dist.R_X = 0;
            Canvas_Comp_Dist.Dn_Y = 0;
            Canvas_Comp_Dist.Up_Y = 0;

            CanvasStartPoint = ConvertPoint(ComponentStartPoint, Canvas_Comp_Dist.L_X, -(ComponentSize.Height - Canvas_Comp_Dist.Dn_Y));

            Coord_Canvas_Dist.L_X = L1;
            Coord_Canvas_Dist.R_X = R1;
            Coord_Canvas_Dist.Up_Y = U1;
            Coord_Canvas_Dist.Dn_Y = D1;

            // Canvas_Comp_Dist was just zeroed, so these sums equal the new margins L1, R1, U1 and
            // D1.
            Coord_Comp_Dist.L_X = Coord_Canvas_Dist.L_X + Canvas_Comp_Dist.L_X;
            Coord_Comp_Dist.R_X = Coord_Canvas_Dist.R_X + Canvas_Comp_Dist.R_X;
            Coord_Comp_Dist.Up_Y = Coord_Canvas_Dist.Up_Y + Canvas_Comp_Dist.Up_Y;
            Coord_Comp_Dist.Dn_Y = Coord_Canvas_Dist.Dn_Y + Canvas_Comp_Dist.Dn_Y;
            CoordStartPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y);

            CoordSlength.X = ComponentSize.Width - (Coord_Comp_Dist.L_X + Coord_Comp_Dist.R_X);
            CoordSlength.Y = ComponentSize.Height - (Coord_Comp_Dist.Up_Y + Coord_Comp_Dist.Dn_Y);

            CoordBorderUpdata();

            Origin_Coord_Dist.L_X = 0;
            Origin_Coord_Dist.R_X = CoordSlength.X;
            Origin_Coord_Dist.Up_Y = (1 - Dper) * CoordSlength.Y;
            Origin_Coord_Dist.Dn_Y = Dper * CoordSlength.Y;
            CoordOriginPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y + Origin_Coord_Dist.Dn_Y);

            // Gains stay relative to Ref_CoordSlength because this overload does not refresh it;
            // the same samples then fill the new plot at the new scale.
            WindowGain.X = CoordSlength.X / Ref_CoordSlength.X;
            WindowGain.Y = CoordSlength.Y / Ref_CoordSlength.Y;


            Y_CursorPoint_Updata(0);
            Y_CursorPoint_Updata(1);
            X_CursorPoint_Updata(0);
            X_CursorPoint_Updata(1);

            float ScaleStepH = CoordSlength.Y / (ScaleLine.LineScaleCount);
            for (int i = 0; i < ScaleLine.LineScaleCount; i++)
            {
                ScaleLine.Line[i].Left_P = ConvertPoint(CoordStartPoint, 0, i * ScaleStepH);
                ScaleLine.Line[i].Right_P = ConvertPoint(CoordStartPoint, CoordSlength.X, i * ScaleStepH);
            }
            float ScaleStepV = CoordSlength.X / (ScaleLine.VerticalScaleCount);
            for (int i = 0; i < ScaleLine.VerticalScaleCount; i++)
            {
                ScaleLine.Vertical[i].Up_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, CoordSlength.Y);
                ScaleLine.Vertical[i].Dn_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, 0);
            }
        }
        /// <summary>
        /// Like the overload above, but it keeps the margins already stored in Coord_Canvas_Dist.
        /// It is the only CoordParaUpdata overload that also rebuilds the digital lane baselines
        /// and DisplayBit_DrawStepY.
        /// </summary>
        public void CoordParaUpdata(Rectangle Rect,float Dper)
        {
            ComponentSize.Width = Rect.Width;
            ComponentSize.Height = Rect.Height;
            Ref_ComponentSize.Width = ComponentSize.Width;
            Ref_ComponentSize.Height = ComponentSize.Height;

            ComponentStartPoint = Rect.Location;
            Ref_ComponentStartPoint = Rect.Location;

            Canvas_Comp_Dist.L_X = 0;
            Canvas_Comp_Dist.R_X = 0;
            Canvas_Comp_Dist.Dn_Y = 0;
            Canvas_Comp_Dist.Up_Y = 0;

            CanvasStartPoint = ConvertPoint(ComponentStartPoint, Canvas_Comp_Dist.L_X, -(ComponentSize.Height - Canvas_Comp_Dist.Dn_Y));

            // Margins come from the previous Coord_Canvas_Dist values, set by CoordParaInit or the
            // margin overload.
            Coord_Comp_Dist.L_X = Coord_Canvas_Dist.L_X + Canvas_Comp_Dist.L_X;
            Coord_Comp_Dist.R_X = Coord_Canvas_Dist.R_X + Canvas_Comp_Dist.R_X;
            Coord_Comp_Dist.Up_Y = Coord_Canvas_Dist.Up_Y + Canvas_Comp_Dist.Up_Y;
            Coord_Comp_Dist.Dn_Y = Coord_Canvas_Dist.Dn_Y + Canvas_Comp_Dist.Dn_Y;
            CoordStartPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y);

            CoordSlength.X = ComponentSize.Width - (Coord_Comp_Dist.L_X + Coord_Comp_Dist.R_X);
            CoordSlength.Y = ComponentSize.Height - (Coord_Comp_Dist.Up_Y + Coord_Comp_Dist.Dn_Y);

            CoordBorderUpdata();

            Origin_Coord_Dist.L_X = 0;
            Origin_Coord_Dist.R_X = CoordSlength.X;
            Origin_Coord_Dist.Up_Y = (1 - Dper) * CoordSlength.Y;
            Origin_Coord_Dist.Dn_Y = Dper * CoordSlength.Y;
            CoordOriginPoint = ConvertPoint(CanvasStartPoint, Coord_Canvas_Dist.L_X, Coord_Canvas_Dist.Dn_Y + Origin_Coord_Dist.Dn_Y);

            WindowGain.X = CoordSlength.X / Ref_CoordSlength.X;
            WindowGain.Y = CoordSlength.Y / Ref_CoordSlength.Y;


            Y_CursorPoint_Updata(0);
            Y_CursorPoint_Updata(1);
            X_CursorPoint_Updata(0);
            X_CursorPoint_Updata(1);

            float ScaleStepH = CoordSlength.Y / (ScaleLine.LineScaleCount);
            for (int i = 0; i < ScaleLine.LineScaleCount; i++)
            {
                ScaleLine.Line[i].Left_P = ConvertPoint(CoordStartPoint, 0, i * ScaleStepH);
                ScaleLine.Line[i].Right_P = ConvertPoint(CoordStartPoint, CoordSlength.X, i * ScaleStepH);
            }
            float ScaleStepV = CoordSlength.X / (ScaleLine.VerticalScaleCount);
            for (int i = 0; i < ScaleLine.VerticalScaleCount; i++)
            {
                ScaleLine.Vertical[i].Up_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, CoordSlength.Y);
                ScaleLine.Vertical[i].Dn_P = ConvertPoint(CoordStartPoint, i * ScaleStepV, 0);
            }


            // Lane baselines use the same 3% + 6% * i rule as ScopeDataInit, measured from the new
            // bottom border.
            for(int i=0;i<16;i++)
            {
                DisplayBit_OffsetY[i]= (CoordBorder.L_Dn.Y - CoordSlength.Y * 0.03f) - (i * CoordSlength.Y * 0.06f);
                CH_BitZeroPoint[i].X = CoordBorder.L_Dn.X;
                CH_BitZeroPoint[i].Y = DisplayBit_OffsetY[i];
            }
            DisplayBit_DrawStepY = -(CoordSlength.Y*0.045f);
        }

        /// <summary>
        /// Appends the analog polyline for channel CH_Num to ArrayP, reading arr with window
        /// positions counted back from RoundStartIndex. The strategy depends on dataCount: below
        /// 200, shifted segments with edge interpolation; below 2000, clipped segments; below
        /// DispMaxNum, one point per sample; otherwise min/max decimation. PeakPara[CH_Num]
        /// receives the extreme samples seen and the points drawn for them. ArrayP is only appended
        /// to here, never cleared.
        /// </summary>
        public void ShowDataProscess_Test(List<PointF> ArrayP, Int32[] arr, int RoundStartIndex, int CH_Num)
        {
            PointF StartP = CoordOriginPoint;
            // Effective scales for the current window size: pixels per count and pixels per
            // sample, each multiplied by its WindowGain.
            float DrawStepY_Value = DrawStepY[CH_Num] * WindowGain.Y;
            double DrawStepX_Value = this.DrawStepX * WindowGain.X;
            int this_dataCount = this.dataCount;
            // The cast truncates toward zero: 3.25 becomes 3 and -3.25 becomes -3; the dropped
            // fraction is used by the below-200 branch.
            int Offset = (int)this.OffsetX;

            float OffsetY_Value = this.OffsetY[CH_Num];

            //计算光标测量通道的峰值
            PeakPara[CH_Num].Max = -(1.0f * UInt16.MaxValue + 2);
            // Max was just set to -65537 and Min becomes 65537, both outside the 16-bit range, so
            // any visited sample replaces them; when no sample is visited they stay.
            PeakPara[CH_Num].Max_Coord_X = 0;
            PeakPara[CH_Num].Max_Coord_Y = 0;
            PeakPara[CH_Num].Min = 1.0f * UInt16.MaxValue + 2;
            PeakPara[CH_Num].Min_Coord_X = 0;
            PeakPara[CH_Num].Min_Coord_Y = 0;
            //初始索引值
            int StartIndex = dataCountMax - this_dataCount - Offset+RoundStartIndex;//根据设置的offset，算出循环队列中的起点
            // Ring position of window slot 0: counted back dataCount + Offset from RoundStartIndex
            // and wrapped by the mask. Example: max 8192, dataCount 5000, Offset 1000 and
            // RoundStartIndex 100 give 2292.
            StartIndex &= DatCntRoundConst;
            // When the window's start lands exactly on logical slot 0, the ring start moves one
            // position forward.
            if ((dataCountMax - this_dataCount - Offset) == 0)
                StartIndex = (StartIndex + 1) & DatCntRoundConst;

            // Logical position of the window start in the buffer, with 0 as the oldest slot: 8192
            // - 5000 - 1000 = 2192. The clamp to 1..max-2 keeps the EndIndex arithmetic below in
            // range.
            int CoordStartIndex = dataCountMax - this_dataCount - Offset;//计算窗口显示起始索引值（即数值在原始数据集中的位置）
            CoordStartIndex = DataProcess.Limit(CoordStartIndex, 1, dataCountMax - 2);


            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            // y is the top edge and Y the bottom edge of the plot on screen (y < Y); drawn Y
            // values are clamped between them.
            float y = StartP.Y - Origin_Coord_Dist.Up_Y, Y = StartP.Y + Origin_Coord_Dist.Dn_Y;
            //求解绘图结束坐标
            int EndIndex = dataCountMax - Offset - CoordStartIndex;
            // EndIndex is how many window slots hold data: max - Offset - CoordStartIndex, cut at
            // the buffer end. With Offset -500 the window extends 500 slots past the newest
            // sample, so 4500 of 5000 slots are drawn. The final clamp keeps it within
            // 2..dataCount.
            if ((EndIndex + CoordStartIndex) >= dataCountMax)
                EndIndex = dataCountMax - CoordStartIndex;
            EndIndex = DataProcess.Limit(EndIndex, 2, this_dataCount);

            // Fewer than 200 samples: points are shifted left by the fractional pan so dragging
            // moves the trace smoothly, with interpolated points added on the plot edges.
            if (this_dataCount < 200)
            {
                PointF p1 = new PointF();
                PointF p2 = new PointF();
                PointF p3 = new PointF();

                // Slots before StartIndex_temp have no stored data: dataCount 5000, Offset 0 and
                // MemoryUsedNum 3000 start the drawing at slot 2000.
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                double x_start_offset = 0;
                // Fractional pan in pixels: OffsetX 3.25 gives (3 + 1 - 3.25) = 0.75 steps, and
                // -3.25 gives 0.25 steps; a whole non-negative OffsetX gives a full step.
                if (OffsetX >= 0)
                    x_start_offset = (Offset + 1 - OffsetX) * DrawStepX_Value;
                else
                    x_start_offset = (Offset - OffsetX) * DrawStepX_Value;
                double y1_temp, y2_temp, slope_temp;
                float y_temp;
                // Only when drawing starts at slot 0, a point goes on the left border with Y
                // interpolated between the sample before the window and the first one, moved
                // x_start_offset along that slope.
                if (StartIndex_temp == 0)
                {
                    y1_temp = StartP.Y - (arr[((StartIndex_temp + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    y2_temp = StartP.Y - (arr[((StartIndex_temp - 1 + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    slope_temp = (y1_temp - y2_temp) / DrawStepX_Value;
                    y_temp = (float)(y2_temp + x_start_offset * slope_temp);
                    p1.X = StartP.X;
                    p1.Y = y_temp;
                    p1.Y = DataProcess.Limit(p1.Y, y, Y);
                    ArrayP.Add(p1);
                }
                bool TempExPointFlag = false;
                // When the window ends before the newest sample, the sample to its right exists.
                // p2 gets the interpolated Y at the right edge, and EndIndex grows by one so the
                // loop draws one more segment whose end takes p2.Y.
                if (CoordStartIndex + this_dataCount < dataCountMax)
                {
                    double y1_temp2, y2_temp2, slope2;
                    float y_temp2;
                    y1_temp2 = StartP.Y - (arr[(EndIndex + StartIndex) & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    y2_temp2 = StartP.Y - (arr[((EndIndex - 1 + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    slope2 = (y1_temp2 - y2_temp2) / DrawStepX_Value;
                    y_temp2 = (float)(y2_temp2 + x_start_offset * slope2);
                    p2.X = (float)(StartP.X + EndIndex * DrawStepX_Value);
                    p2.Y = y_temp2;
                    p2.Y = DataProcess.Limit(p2.Y, y, Y);
                    EndIndex++;
                    TempExPointFlag = true;
                }
                // Each pass draws the segment from sample i-1 to sample i (ring positions
                // i+StartIndex-1 and i+StartIndex). The -1 is applied after masking and masked
                // again, so position 0 wraps to dataCountMax - 1.
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    // Both ends are shifted left by x_start_offset; a start left of the plot is
                    // brought back by the x clamps below.
                    x1 = StartP.X + i * DrawStepX_Value - x_start_offset;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst) - 1) & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    x2 = StartP.X + (i + 1) * DrawStepX_Value - x_start_offset;
                    y2 = StartP.Y - (arr[(((i + 1 + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;

                    //计算峰峰值
                    double slope = (y2 - y1) / (x2 - x1);
                    //过边缘点特殊处理
                    //上边缘判断
                    if (y1 < y && y2 > y)
                    {
                        // Segment comes down from above the top edge (a smaller y is higher on
                        // screen): the crossing point on the top edge is added, with x from the
                        // line equation; on the first segment its Y is taken from p1.
                        p3.X = (float)(x1 + (y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = y;
                        if (i == StartIndex_temp)
                            p3.Y = p1.Y;
                        ArrayP.Add(p3);
                    }
                    //下边缘判断
                    else if (y1 > Y && y2 < Y)
                    {
                        // Mirror case: the segment rises from below the bottom edge, so its
                        // crossing with the bottom edge is added first.
                        p3.X = (float)(x1 + (Y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = Y;
                        if (i == StartIndex_temp)
                            p3.Y = p1.Y;
                        ArrayP.Add(p3);
                    }
                    //
                    if (y2 < y && y1 > y)
                    {
                        // Segment leaves through the top edge: its end x is pulled back to the
                        // crossing. Example: x1 100, y1 50, y2 -50, step 10 and top y 0 give slope
                        // -10, so x2 = 100 + (0 - 50) / -10 = 105.
                        x2 = x1 + (y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));

                    }
                    else if (y2 > Y && y1 < Y)
                    {
                        // Same pull-back when the segment leaves through the bottom edge.
                        x2 = x1 + (Y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));

                    }
                    // After clamping, off-screen stretches run flat along the border instead of
                    // leaving gaps, and every end point lies inside the plot.
                    x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    y2 = DataProcess.Limit(y2, y, Y);
                    p3.X = (float)x2;
                    p3.Y = (float)y2;
                    // The extra segment added for the right edge ends at the interpolated p2.Y
                    // instead of the clamped sample value.
                    if ((TempExPointFlag == true) && (i == EndIndex - 1))
                    {
                        p3.Y = p2.Y;
                        ArrayP.Add(p3);
                    }
                    else
                        ArrayP.Add(p3);
                    // The peak uses the sample at ring position i+StartIndex, which is this
                    // segment's end point, and records that end point's screen position; strict
                    // comparisons keep the first of equal extremes.
                    float tempV = arr[((i + StartIndex) & DatCntRoundConst)];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x2;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x2;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                    }
                }
                
            }
            else if (this_dataCount < 2000)
            {
                // From 200 to 1999 samples: clipped segments as above, but with no fractional
                // shift and no extra right-edge segment. When drawing starts at slot 0, a
                // left-border point comes from the sample before the window.
                PointF p3 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                if (StartIndex_temp == 0)
                {
                    p3.X = StartP.X;
                    p3.Y = StartP.Y - (arr[StartIndex - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    p3.Y = DataProcess.Limit(p3.Y, y, Y);
                    ArrayP.Add(p3);
                }
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    // Segment ends sit at whole sample slots, so the trace steps by one
                    // DrawStepX_Value per sample.
                    x1 = StartP.X + i * DrawStepX_Value;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    x2 = StartP.X + (i + 1) * DrawStepX_Value;
                    y2 = StartP.Y - (arr[(((i + 1 + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    //计算峰峰值

                    double slope = (y2 - y1) / (x2 - x1);
                    //过边缘点特殊处理
                    //上边缘判断
                    if (y1 < y && y2 > y)
                    {
                        p3.X = (float)(x1 + (y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = y;
                        ArrayP.Add(p3);
                    }
                    //下边缘判断
                    else if (y1 > Y && y2 < Y)
                    {
                        p3.X = (float)(x1 + (Y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = Y;
                        ArrayP.Add(p3);
                    }
                    //
                    if (y2 < y && y1 > y)
                    {
                        // Pull the end back to the top-edge crossing, as in the below-200 branch.
                        x2 = x1 + (y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    }
                    else if (y2 > Y && y1 < Y)
                    {
                        x2 = x1 + (Y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    }
                    // Only y2 is clamped here; x2 keeps its slot position unless an edge crossing
                    // moved it.
                    y2 = DataProcess.Limit(y2, y, Y);
                    p3.X = (float)x2;
                    p3.Y = (float)y2;
                    ArrayP.Add(p3);
                    float tempV = arr[((i + StartIndex) & DatCntRoundConst)];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x2;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x2;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                    }
                }
            }
            else if (this_dataCount < DispMaxNum)
            {
                // From 2000 up to DispMaxNum samples: one clamped point per sample with no edge
                // interpolation, plus a closing point at EndIndex for the last sample of the
                // window.
                PointF p3 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);

                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    x1 = StartP.X + i * DrawStepX_Value;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    if (y1 < y)
                        y1 = y;
                    else if (y1 > Y)
                        y1 = Y;
                    p3.X = (float)x1;
                    p3.Y = (float)y1;
                    ArrayP.Add(p3);
                    //计算峰峰值
                    float tempV = arr[(((i + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x1;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y1;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x1;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y1;
                    }
                }
                // The closing point at slot EndIndex draws the sample right after the loop's last
                // one.
                x2 = StartP.X + EndIndex * DrawStepX_Value;
                y2 = StartP.Y - (arr[(((EndIndex + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                y2 = DataProcess.Limit(y2, y, Y);
                p3.X = (float)x2;
                p3.Y = (float)y2;
                ArrayP.Add(p3);
                float tempV2 = arr[(((EndIndex + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst];
                if (PeakPara[CH_Num].Max < tempV2)
                {
                    PeakPara[CH_Num].Max = tempV2;
                    PeakPara[CH_Num].Max_Coord_X = (float)x2;
                    PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                }
                if (PeakPara[CH_Num].Min > tempV2)
                {
                    PeakPara[CH_Num].Min = tempV2;
                    PeakPara[CH_Num].Min_Coord_X = (float)x2;
                    PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                }
            }
            else
            {
                // Min/max decimation for dataCount of DispMaxNum or more: each bucket of samples
                // becomes two points, its maximum and minimum.
                PointF p1 = new PointF(0, 0);
                PointF p2 = new PointF(0, 0);
                //初始值 设置
                int now = arr[StartIndex - 1 & DatCntRoundConst];
                int min = now;
                int StartmaxIndex = 0;
                int StartminIndex = 0;
                //抽样
                float smplCount = (dataCount) / (DispMaxNum / 2f);//抽样  7000/2=3500 
                
                // smplCount is samples per bucket, so two points per bucket give about DispMaxNum
                // points: 14000 samples with DispMaxNum 7000 give buckets of 4. When a bucket is
                // longer than the drawn span, only two points at (0,0) are added.
                if (smplCount <= EndIndex)
                {
                    int smpKeep;
                    int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                    StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                    now = arr[(((StartIndex_temp + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst];
                    min = now;
                    StartmaxIndex = StartIndex_temp;
                    StartminIndex = StartmaxIndex;
                    // Bucket boundaries are multiples of smplCount counted from slot 0. The first
                    // boundary at or below StartIndex_temp fires on the first pass and emits the
                    // starting sample as a pair.
                    int smpCntLCD = (int)((StartIndex_temp) / (smplCount));
                    float smpIndexLCD = smpCntLCD * smplCount;
                    for (int i = StartIndex_temp; i < EndIndex; i++)
                    {
                        // At a boundary, the bucket's max (now) and min are emitted at the slots
                        // where they occurred, in the order they occurred, so the polyline follows
                        // the waveform. The bucket then restarts from the current sample.
                        if (i >= smpIndexLCD)
                        {
                            y1 = StartP.Y - (now + OffsetY_Value) * DrawStepY_Value;
                            y1 = DataProcess.Limit(y1, y, Y);
                            y2 = StartP.Y - (min + OffsetY_Value) * DrawStepY_Value;
                            y2 = DataProcess.Limit(y2, y, Y);
                            if (StartmaxIndex < StartminIndex)
                            {
                                x1 = StartP.X + (StartmaxIndex) * DrawStepX_Value;
                                x2 = StartP.X + (StartminIndex) * DrawStepX_Value;
                            }
                            else
                            {
                                x2 = StartP.X + (StartminIndex) * DrawStepX_Value;
                                x1 = StartP.X + (StartmaxIndex) * DrawStepX_Value;
                            }
                            p1.X = (float)x1;
                            p1.Y = (float)y1;
                            p2.X = (float)x2;
                            p2.Y = (float)y2;
                            // Max first when it came earlier; when both indexes are equal (a flat
                            // bucket), the min point goes first.
                            ArrayP.Add(StartmaxIndex < StartminIndex ? p1 : p2);
                            ArrayP.Add(StartmaxIndex < StartminIndex ? p2 : p1);
                            //计算峰峰值
                            if (PeakPara[CH_Num].Max < now)
                            {
                                PeakPara[CH_Num].Max = now;
                                PeakPara[CH_Num].Max_Coord_X = (float)x1;
                                PeakPara[CH_Num].Max_Coord_Y = (float)y1;
                            }
                            if (PeakPara[CH_Num].Min > min)
                            {
                                PeakPara[CH_Num].Min = min;
                                PeakPara[CH_Num].Min_Coord_X = (float)x2;
                                PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                            }
                            // The new bucket starts with the current sample as both max and min,
                            // at slot i.
                            now = arr[(((i + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst];
                            min = now;
                            StartmaxIndex = i;
                            StartminIndex = StartmaxIndex;
                            smpCntLCD += 1;
                            smpIndexLCD = smpCntLCD * smplCount;
                        }
                        // Running max and min of the bucket with the slot of each; strict
                        // comparisons keep the earlier slot on ties.
                        smpKeep = arr[(((i + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst];
                        if (now < smpKeep)
                        {
                            now = smpKeep;
                            StartmaxIndex = i;
                        }
                        if (min > smpKeep)
                        {
                            min = smpKeep;
                            StartminIndex = i;
                        }
                    }
                }
                else
                {
                    // These placeholders are both (0,0) because p1 and p2 were never moved.
                    ArrayP.Add(p1);
                    ArrayP.Add(p2);
                }
            }

        }
        /// <summary>
        /// Builds square-wave polylines for up to 16 digital lanes of channel CH_Num, appending to
        /// ArrayP[n] for each lane whose FalgBitNum[n] is nonzero; ArrayP[n] must exist for every
        /// enabled lane. A lane reads 1 when the sample word ANDed with FalgBitNum[n] is nonzero
        /// and is drawn at DisplayBit_OffsetY[n] + level * DisplayBit_DrawStepY. Each level change
        /// adds two points at one x, forming a vertical edge. No peaks are recorded.
        /// </summary>
        public void ShowDataProscess_Bit(List<PointF>[] ArrayP, Int32[] arr, int RoundStartIndex, int CH_Num)
        {
            PointF StartP = CoordOriginPoint;
            float DrawStepY_Value = DrawStepY[CH_Num];
            float DrawStepX_Value = DrawStepX * WindowGain.X;
            int this_dataCount = dataCount;
            int Offset = (int)OffsetX;

            float OffsetY_Value = OffsetY[CH_Num];

            // Point budget for bit lanes is half of DispMaxNum, 3500 by default, which also sets
            // the decimation threshold below.
            int DispMax = (int)(DispMaxNum*0.5f);

            int StartIndex = dataCountMax - this_dataCount - Offset + RoundStartIndex;//根据设置的offset，算出循环队列中的起点
            // The window start, drawn span and skipped leading slots are computed as in
            // ShowDataProscess_Test.
            StartIndex &= DatCntRoundConst;
            if ((dataCountMax - this_dataCount - Offset) == 0)
                StartIndex = (StartIndex + 1) & DatCntRoundConst;

            int CoordStartIndex = dataCountMax - this_dataCount - Offset;//计算窗口显示起始索引值（即数值在原始数据集中的位置）
            CoordStartIndex = DataProcess.Limit(CoordStartIndex, 1, dataCountMax - 2);
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
           
            int EndIndex = dataCountMax - Offset - CoordStartIndex;
            if ((EndIndex + CoordStartIndex) >= dataCountMax)
                EndIndex = dataCountMax - CoordStartIndex;
            EndIndex = DataProcess.Limit(EndIndex, 2, this_dataCount);

            // NowV is the current sample word and TempV the previous one, both starting at 0, so
            // every lane's opening points sit at level 0 and the loops look at lanes only when the
            // word changes.
            int NowV = 0, TempV = 0;
            int[] LastBitV = new int[16];
            if (this_dataCount < 200)
            {
                // Below 200 samples: the same fractional-pan shift as on the analog path is
                // applied to every edge x.
                double StepX = 1.0f * this.DrawStepX * this.WindowGain.X;
                x1 = 0;
                PointF p1 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                double dif_CoordStartIndex = 0;
                if (OffsetX >= 0)
                    dif_CoordStartIndex = (Offset + 1 - OffsetX) * this.DrawStepX * this.WindowGain.X;
                else
                    dif_CoordStartIndex = (Offset - OffsetX) * this.DrawStepX * this.WindowGain.X;
                // Adds one slot when the window ends before the newest sample, so the sample just
                // right of the window can add an edge.
                if (CoordStartIndex + this_dataCount < dataCountMax)
                    EndIndex += 1;
                // Start x shifted by the fractional pan and clamped into the plot.
                x1 = (float)(StartP.X + (StartIndex_temp * StepX) - dif_CoordStartIndex);
                x1 = DataProcess.Limit(x1, StartP.X, StartP.X + CoordSlength.X);

                // Opening pair at the start of the drawn span; both points are at level 0 because
                // NowV is still 0.
                for (int n = 0; n < 16; n++)
                {
                    if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                    {
                        TempV = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                        LastBitV[n] = TempV;
                        p1.X = x1;
                        p1.Y = (LastBitV[n])*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                        p1.X = x1;
                        p1.Y = TempV * DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                    }
                }
              
                // The whole word is compared first; only lanes whose bit actually flipped get an
                // edge at this slot's x.
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    // Precedence makes this (i + StartIndex - 1) & mask, and -1 & mask also wraps
                    // to the last ring slot.
                    NowV = arr[i + StartIndex - 1 & DatCntRoundConst];
                    if (TempV != NowV)
                    {
                        TempV = NowV;
                        // Edge x carries the same fractional shift and is clamped so shifted edges
                        // stay inside the plot.
                        x1 = (float)(StartP.X + (i * StepX) - dif_CoordStartIndex);
                        x1 = DataProcess.Limit(x1, StartP.X, StartP.X + CoordSlength.X);
                        for (int n = 0; n < 16; n++)
                        {
                            if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                            {
                                int CurLast = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                                // LastBitV tracks each lane's level separately, so lanes that did
                                // not flip add nothing even when the word changed.
                                if (LastBitV[n] != CurLast)
                                {
                                    p1.X = x1;
                                    p1.Y = LastBitV[n]*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                                    ArrayP[n].Add(p1);
                                    p1.X = x1;
                                    p1.Y = CurLast*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                                    ArrayP[n].Add(p1);
                                    LastBitV[n] = CurLast;
                                }
                            }
                        }
                    }
                }

                // Closing pair at the right end: a flat run to x2 at the lane's level. The two
                // points match because LastBitV already follows every change of NowV.
                x2 = (float)(StartP.X + EndIndex * StepX - dif_CoordStartIndex);
                x2 = DataProcess.Limit(x2, StartP.X, StartP.X + CoordSlength.X);

                for (int n = 0; n < 16; n++)
                {
                    if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                    {
                        int NowV2 = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0) ? 0 : 1;
                        p1.X = x2;
                        p1.Y = (LastBitV[n])*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                        p1.X = x2;
                        p1.Y = NowV2*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                    }
                }
            }
            else if (this_dataCount < DispMax)
            {
                // From 200 up to DispMax samples: the same edge-per-change drawing with no
                // fractional shift and no extra slot.
                PointF p1 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);

                x1 = StartP.X + (StartIndex_temp * DrawStepX_Value);

                for (int n = 0; n < 16; n++)//首点
                {
                    if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                    {
                        int FirstV = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                        p1.X = x1;
                        p1.Y = LastBitV[n]*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                        p1.X = x1;
                        p1.Y = FirstV*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                    }
                }
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    NowV = arr[i + StartIndex - 1 & DatCntRoundConst];
                    if (TempV != NowV)
                    {
                        TempV = NowV;
                        // Edge x is the slot position without a clamp.
                        x1 = StartP.X + (i * DrawStepX_Value);
                        for (int n = 0; n < 16; n++)//首点
                        {
                            if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                            {
                                int CurLast = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                                if (LastBitV[n] != CurLast)
                                {
                                    p1.X = x1;
                                    p1.Y = LastBitV[n]*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                                    ArrayP[n].Add(p1);
                                    p1.X = x1;
                                    p1.Y = CurLast*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                                    ArrayP[n].Add(p1);
                                    LastBitV[n] = CurLast;
                                }
                            }
                        }
                    }
                }
                // Closing points at slot EndIndex extend every lane horizontally to the end of the
                // drawn span.
                x1 = StartP.X + EndIndex * DrawStepX_Value;
                for (int n = 0; n < 16; n++)//末点
                {
                    if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                    {
                        int EndV = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                        p1.X = x1;
                        p1.Y = LastBitV[n]*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                        p1.X = x1;
                        p1.Y = EndV*DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                        ArrayP[n].Add(p1);
                    }
                }
            }
            else
            {
                // Decimated bit drawing: each bucket of smplCount slots adds at most one edge or
                // one pulse per lane. A lane that toggles many times within a bucket shows as one
                // pulse, from its first change to its last return.
                PointF p1 = new PointF(0, 0);
                PointF p2 = new PointF(0, 0);

                PointF[] p3 = new PointF[16];
                // Per-lane bucket state: SegStartV is the level at the bucket start and MinV the
                // current level. MaxV and BitMaxIndex hold the level and slot of the first change.
                // LastBitV and BitMinIndex hold the latest return to the start level. BitFlgIndex
                // records whether any change has happened.
                int[] MaxV = new int[16];
                int[] MinV = new int[16];
                int[] SegStartV = new int[16];
                int[] BitMaxIndex = new int[16];
                int[] BitMinIndex = new int[16];
                bool[] BitFlgIndex = new bool[16];
                float BitEndX = 0;
                float smplCount_x = 1;
                // Bucket length so that about DispMax/2 buckets cover the window: 14000 samples
                // with DispMax 3500 give 8 slots per bucket.
                float smplCount = (float)(this_dataCount) / ((float)DispMax / 2);//抽样  7000/2=3500 
                               
                float smplCount_Y = smplCount * smplCount_x;
                // When a bucket is longer than the drawn span, no lane gets any points.
                if (smplCount <= EndIndex)
                {
                    int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                    StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                    // Opening pair for each enabled lane at the first drawn slot, at level 0
                    // because NowV is still 0.
                    BitEndX = StartP.X + (float)((StartIndex_temp)) * DrawStepX_Value;
                    for (int n = 0; n < 16; n++)//首点
                    {
                        if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                        {
                            p3[n] = new PointF();
                            TempV = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                            MaxV[n] = TempV;
                            p3[n].X = BitEndX;
                            p3[n].Y = TempV * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                            ArrayP[(n)].Add(p3[n]);
                            p3[n].X = BitEndX;
                            p3[n].Y = TempV * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                            ArrayP[(n)].Add(p3[n]);
                            LastBitV[n] = TempV;
                            MinV[n] = TempV;
                            SegStartV[n] = TempV;
                            BitMaxIndex[n] = dataCount + Offset - MemoryUsedNum;
                            BitMinIndex[n] = BitMaxIndex[n];
                            BitFlgIndex[n] = false;
                        }
                    }
                    for (int i = StartIndex_temp; i < EndIndex; i++)
                    {
                        // Boundaries fall on multiples of smplCount from slot 0. When
                        // StartIndex_temp lies past several boundaries, this fires on consecutive
                        // slots until smplCount_Y catches up.
                        if (i >= smplCount_Y)
                        {
                            for (int n = 0; n < 16; n++)//首点
                            {
                                if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                                {
                                    // The level at the bucket's end differs from its start: one
                                    // edge is drawn at the slot of the first change, from the
                                    // start level to MaxV.
                                    if (MinV[n] != SegStartV[n])
                                    {
                                        p3[n].Y = SegStartV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                                        p3[n].X = StartP.X + BitMaxIndex[n] * DrawStepX_Value;
                                        ArrayP[n].Add(p3[n]);
                                        p3[n].Y = MaxV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                                        ArrayP[(n)].Add(p3[n]);
                                    }
                                    else
                                    {
                                        // The level changed and came back: a pulse goes up at
                                        // BitMaxIndex, across at MaxV to BitMinIndex, then back to
                                        // LastBitV.
                                        if (BitFlgIndex[n] == true)
                                        {
                                            p3[n].Y = SegStartV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                                            p3[n].X = StartP.X + BitMaxIndex[n] * DrawStepX_Value;
                                            ArrayP[n].Add(p3[n]);
                                            p3[n].Y = MaxV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                                            ArrayP[(n)].Add(p3[n]);
                                            p3[n].X = StartP.X + BitMinIndex[n] * DrawStepX_Value;
                                            ArrayP[n].Add(p3[n]);
                                            p3[n].Y = LastBitV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                                            ArrayP[(n)].Add(p3[n]);
                                        }
                                    }
                                    // Reset: the next bucket starts at the current level with no
                                    // change recorded.
                                    SegStartV[n] = MinV[n];
                                    MaxV[n] = SegStartV[n];
                                    LastBitV[n] = MaxV[n];
                                    BitFlgIndex[n] = false;
                                }
                            }
                            smplCount_x += 1;
                            smplCount_Y = smplCount * smplCount_x;
                            }
                        // Word for slot i; lanes are examined only when it differs from the
                        // previous word.
                        NowV = arr[i + StartIndex - 1 & DatCntRoundConst];
                            if (TempV != NowV)
                            {
                                TempV = NowV;

                                // The 16 lane blocks below are identical apart from the index
                                // 0..15, so a change to one must be repeated in all. On a level
                                // change, the first change in the bucket records MaxV and
                                // BitMaxIndex; later changes that differ from MaxV (a return to
                                // the start level) record LastBitV and BitMinIndex.
                                if (DispBitPara[CH_Num].FalgBitNum[0] != 0)//首点
                                {

                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[0]) == 0) ? 0 : 1;
                                    if (MinV[0] != CurV)
                                    {
                                        MinV[0] = CurV;
                                        if (BitFlgIndex[0] == false)
                                        {
                                            MaxV[0] = CurV;
                                            BitMaxIndex[0] = i;
                                            BitFlgIndex[0] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[0])
                                            {
                                                LastBitV[0] = CurV;
                                                BitMinIndex[0] = i;
                                            }
                                        }
                                    }
                                }
                                // Lane 1, same logic as lane 0.
                                if (DispBitPara[CH_Num].FalgBitNum[1] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[1]) == 0) ? 0 : 1;
                                    if (MinV[1] != CurV)
                                    {
                                        MinV[1] = CurV;
                                        if (BitFlgIndex[1] == false)
                                        {
                                            MaxV[1] = CurV;
                                            BitMaxIndex[1] = i;
                                            BitFlgIndex[1] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[1])
                                            {
                                                LastBitV[1] = CurV;
                                                BitMinIndex[1] = i;
                                            }
                                        }
                                    }
                                }
                                // Lane 2, same logic as lane 0.
                                if (DispBitPara[CH_Num].FalgBitNum[2] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[2]) == 0) ? 0 : 1;
                                    if (MinV[2] != CurV)
                                    {
                                        MinV[2] = CurV;
                                        if (BitFlgIndex[2] == false)
                                        {
                                            MaxV[2] = CurV;
                                            BitMaxIndex[2] = i;
                                            BitFlgIndex[2] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[2])
                                            {
                                                LastBitV[2] = CurV;
                                                BitMinIndex[2] = i;
                                            }
                                        }
                                    }
                                }
                                // Lane 3, same logic as lane 0.
                                if (DispBitPara[CH_Num].FalgBitNum[3] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[3]) == 0) ? 0 : 1;
                                    if (MinV[3] != CurV)
                                    {
                                        MinV[3] = CurV;
                                        if (BitFlgIndex[3] == false)
                                        {
                                            MaxV[3] = CurV;
                                            BitMaxIndex[3] = i;
                                            BitFlgIndex[3] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[3])
                                            {
                                                LastBitV[3] = CurV;
                                                BitMinIndex[3] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[4] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[4]) == 0) ? 0 : 1;
                                    if (MinV[4] != CurV)
                                    {
                                        MinV[4] = CurV;
                                        if (BitFlgIndex[4] == false)
                                        {
                                            MaxV[4] = CurV;
                                            BitMaxIndex[4] = i;
                                            BitFlgIndex[4] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[4])
                                            {
                                                LastBitV[4] = CurV;
                                                BitMinIndex[4] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[5] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[5]) == 0) ? 0 : 1;
                                    if (MinV[5] != CurV)
                                    {
                                        MinV[5] = CurV;
                                        if (BitFlgIndex[5] == false)
                                        {
                                            MaxV[5] = CurV;
                                            BitMaxIndex[5] = i;
                                            BitFlgIndex[5] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[5])
                                            {
                                                LastBitV[5] = CurV;
                                                BitMinIndex[5] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[6] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[6]) == 0) ? 0 : 1;
                                    if (MinV[6] != CurV)
                                    {
                                        MinV[6] = CurV;
                                        if (BitFlgIndex[6] == false)
                                        {
                                            MaxV[6] = CurV;
                                            BitMaxIndex[6] = i;
                                            BitFlgIndex[6] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[6])
                                            {
                                                LastBitV[6] = CurV;
                                                BitMinIndex[6] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[7] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[7]) == 0) ? 0 : 1;
                                    if (MinV[7] != CurV)
                                    {
                                        MinV[7] = CurV;
                                        if (BitFlgIndex[7] == false)
                                        {
                                            MaxV[7] = CurV;
                                            BitMaxIndex[7] = i;
                                            BitFlgIndex[7] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[7])
                                            {
                                                LastBitV[7] = CurV;
                                                BitMinIndex[7] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[8] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[8]) == 0) ? 0 : 1;
                                    if (MinV[8] != CurV)
                                    {
                                        MinV[8] = CurV;
                                        if (BitFlgIndex[8] == false)
                                        {
                                            MaxV[8] = CurV;
                                            BitMaxIndex[8] = i;
                                            BitFlgIndex[8] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[8])
                                            {
                                                LastBitV[8] = CurV;
                                                BitMinIndex[8] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[9] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[9]) == 0) ? 0 : 1;
                                    if (MinV[9] != CurV)
                                    {
                                        MinV[9] = CurV;
                                        if (BitFlgIndex[9] == false)
                                        {
                                            MaxV[9] = CurV;
                                            BitMaxIndex[9] = i;
                                            BitFlgIndex[9] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[9])
                                            {
                                                LastBitV[9] = CurV;
                                                BitMinIndex[9] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[10] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[10]) == 0) ? 0 : 1;
                                    if (MinV[10] != CurV)
                                    {
                                        MinV[10] = CurV;
                                        if (BitFlgIndex[10] == false)
                                        {
                                            MaxV[10] = CurV;
                                            BitMaxIndex[10] = i;
                                            BitFlgIndex[10] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[10])
                                            {
                                                LastBitV[10] = CurV;
                                                BitMinIndex[10] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[11] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[11]) == 0) ? 0 : 1;
                                    if (MinV[11] != CurV)
                                    {
                                        MinV[11] = CurV;
                                        if (BitFlgIndex[11] == false)
                                        {
                                            MaxV[11] = CurV;
                                            BitMaxIndex[11] = i;
                                            BitFlgIndex[11] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[11])
                                            {
                                                LastBitV[11] = CurV;
                                                BitMinIndex[11] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[12] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[12]) == 0) ? 0 : 1;
                                    if (MinV[12] != CurV)
                                    {
                                        MinV[12] = CurV;
                                        if (BitFlgIndex[12] == false)
                                        {
                                            MaxV[12] = CurV;
                                            BitMaxIndex[12] = i;
                                            BitFlgIndex[12] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[12])
                                            {
                                                LastBitV[12] = CurV;
                                                BitMinIndex[12] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[13] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[13]) == 0) ? 0 : 1;
                                    if (MinV[13] != CurV)
                                    {
                                        MinV[13] = CurV;
                                        if (BitFlgIndex[13] == false)
                                        {
                                            MaxV[13] = CurV;
                                            BitMaxIndex[13] = i;
                                            BitFlgIndex[13] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[13])
                                            {
                                                LastBitV[13] = CurV;
                                                BitMinIndex[13] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[14] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[14]) == 0) ? 0 : 1;
                                    if (MinV[14] != CurV)
                                    {
                                        MinV[14] = CurV;
                                        if (BitFlgIndex[14] == false)
                                        {
                                            MaxV[14] = CurV;
                                            BitMaxIndex[14] = i;
                                            BitFlgIndex[14] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[14])
                                            {
                                                LastBitV[14] = CurV;
                                                BitMinIndex[14] = i;
                                            }
                                        }
                                    }
                                }
                                if (DispBitPara[CH_Num].FalgBitNum[15] != 0)//首点
                                {
                                    int CurV = ((NowV & DispBitPara[CH_Num].FalgBitNum[15]) == 0) ? 0 : 1;
                                    if (MinV[15] != CurV)
                                    {
                                        MinV[15] = CurV;
                                        if (BitFlgIndex[15] == false)
                                        {
                                            MaxV[15] = CurV;
                                            BitMaxIndex[15] = i;
                                            BitFlgIndex[15] = true;
                                        }
                                        else
                                        {
                                            if (CurV != MaxV[15])
                                            {
                                                LastBitV[15] = CurV;
                                                BitMinIndex[15] = i;
                                            }
                                        }
                                    }
                                }
                            }
                    }
                    // The final word comes from the same ring position as the loop's last read.
                    NowV = arr[EndIndex + StartIndex - 2 & DatCntRoundConst];
                    // Closing pair at slot EndIndex, from the current bucket's start level to the
                    // final level; the unfinished bucket is summed up only by this step.
                    BitEndX = StartP.X + EndIndex * DrawStepX_Value;
                    for (int n = 0; n < 16; n++)//首点
                    {
                        if (DispBitPara[CH_Num].FalgBitNum[n] != 0)
                        {
                            TempV = ((NowV & DispBitPara[CH_Num].FalgBitNum[n]) == 0 ? 0 : 1);
                            p3[n].X = BitEndX;
                            p3[n].Y = SegStartV[n] * DisplayBit_DrawStepY + DisplayBit_OffsetY[n];
                            ArrayP[(n)].Add(p3[n]);
                            p3[n].X = BitEndX;
                            p3[n].Y = TempV * DisplayBit_DrawStepY + DisplayBit_OffsetY[(n)];
                            ArrayP[n].Add(p3[n]);
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Same polyline and peak logic as ShowDataProscess_Test, but also copies to ShowArrayP the
        /// sample points that lie strictly inside the plot band, so points pinned to the top or
        /// bottom edge are left out. In the decimation branch each bucket's pair sits at the
        /// boundary slots i and i+1 rather than where the max and min occurred.
        /// </summary>
        public void ShowDataProscess_With_Point(List<PointF> ArrayP, List<PointF> ShowArrayP, Int32[] arr, int RoundStartIndex, int CH_Num)//绘图以及求峰值
        {
            PointF StartP = CoordOriginPoint;
            float DrawStepY_Value = DrawStepY[CH_Num] * WindowGain.Y;
            double DrawStepX_Value = DrawStepX * WindowGain.X;
            int this_dataCount = dataCount;
            int Offset = (int)OffsetX;

            float OffsetY_Value = OffsetY[CH_Num];

            //计算光标测量通道的峰值
            PeakPara[CH_Num].Max = -(1.0f * UInt16.MaxValue + 2);
            PeakPara[CH_Num].Max_Coord_X = 0;
            PeakPara[CH_Num].Max_Coord_Y = 0;
            PeakPara[CH_Num].Min = 1.0f * UInt16.MaxValue + 2;
            PeakPara[CH_Num].Min_Coord_X = 0;
            PeakPara[CH_Num].Min_Coord_Y = 0;
            //初始索引值
            int StartIndex = dataCountMax - this_dataCount - Offset+RoundStartIndex;//根据设置的offset，算出循环队列中的起点
            StartIndex &= DatCntRoundConst;
            if ((dataCountMax - this_dataCount - Offset) == 0)
                StartIndex = (StartIndex + 1) & DatCntRoundConst;

            int CoordStartIndex = dataCountMax - this_dataCount - Offset;//计算窗口显示起始索引值（即数值在原始数据集中的位置）
            CoordStartIndex = DataProcess.Limit(CoordStartIndex, 1, dataCountMax - 2);


            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            float y = StartP.Y - Origin_Coord_Dist.Up_Y, Y = StartP.Y + Origin_Coord_Dist.Dn_Y;
            //求解绘图结束坐标
            int EndIndex = dataCountMax - Offset - CoordStartIndex;
            if ((EndIndex + CoordStartIndex) >= dataCountMax)
                EndIndex = dataCountMax - CoordStartIndex;
            EndIndex = DataProcess.Limit(EndIndex, 2, this_dataCount);

            // Below 200 samples: the same fractional shift and edge interpolation as in
            // ShowDataProscess_Test.
            if (this_dataCount < 200)
            {
                PointF p1 = new PointF();
                PointF p2 = new PointF();
                PointF p3 = new PointF();

                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                double x_start_offset = 0;
                if (OffsetX >= 0)
                    x_start_offset = (Offset + 1 - OffsetX) * DrawStepX_Value;
                else
                    x_start_offset = (Offset - OffsetX) * DrawStepX_Value;
                double y1_temp, y2_temp, slope_temp;
                float y_temp;
                if (StartIndex_temp == 0)
                {
                    y1_temp = StartP.Y - (arr[((StartIndex_temp + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    y2_temp = StartP.Y - (arr[((StartIndex_temp - 1 + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    slope_temp = (y1_temp - y2_temp) / DrawStepX_Value;
                    y_temp = (float)(y2_temp + x_start_offset * slope_temp);
                    p1.X = StartP.X;
                    p1.Y = y_temp;
                    p1.Y = DataProcess.Limit(p1.Y, y, Y);
                    ArrayP.Add(p1);
                }
                bool TempExPointFlag = false;
                if (CoordStartIndex + this_dataCount < dataCountMax)
                {
                    double y1_temp2, y2_temp2, slope2;
                    float y_temp2;
                    y1_temp2 = StartP.Y - (arr[(EndIndex + StartIndex) & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    y2_temp2 = StartP.Y - (arr[((EndIndex - 1 + StartIndex) & DatCntRoundConst)] + OffsetY_Value) * DrawStepY_Value;
                    slope2 = (y1_temp2 - y2_temp2) / DrawStepX_Value;
                    y_temp2 = (float)(y2_temp2 + x_start_offset * slope2);
                    p2.X = (float)(StartP.X + EndIndex * DrawStepX_Value);
                    p2.Y = y_temp2;
                    p2.Y = DataProcess.Limit(p2.Y, y, Y);
                    EndIndex++;
                    TempExPointFlag = true;
                }
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {

                    x1 = StartP.X + i * DrawStepX_Value - x_start_offset;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst) - 1) & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    x2 = StartP.X + (i + 1) * DrawStepX_Value - x_start_offset;
                    y2 = StartP.Y - (arr[(((i + 1 + StartIndex) & DatCntRoundConst)) - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;

                    //计算峰峰值
                    double slope = (y2 - y1) / (x2 - x1);
                    //过边缘点特殊处理
                    //上边缘判断
                    if (y1 < y && y2 > y)
                    {
                        p3.X = (float)(x1 + (y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = y;
                        if(i == StartIndex_temp)
                            p3.Y = p1.Y;
                        ArrayP.Add(p3);
                    }
                    //下边缘判断
                    else if (y1 > Y && y2 < Y)
                    {
                        p3.X = (float)(x1 + (Y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = Y;
                        if (i == StartIndex_temp)
                            p3.Y = p1.Y;
                        ArrayP.Add(p3);
                    }
                    //
                    if (y2 < y && y1 > y)
                    {
                        x2 = x1 + (y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                        
                    }
                    else if (y2 > Y && y1 < Y)
                    {
                        x2 = x1 + (Y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                        
                    }
                    x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    y2 = DataProcess.Limit(y2, y, Y);
                    p3.X = (float)x2;
                    p3.Y = (float)y2;
                    if ((TempExPointFlag==true)&&(i == EndIndex - 1))
                    {
                        p3.Y = p2.Y;
                        ArrayP.Add(p3);
                    }
                    else
                    {
                        ArrayP.Add(p3);
                        // Only sample end points strictly between the edges are copied; edge
                        // crossings, the left-border point and the extended right-edge point stay
                        // in ArrayP only.
                        if ((p3.Y < Y) && (p3.Y > y))
                        {
                            ShowArrayP.Add(p3);
                        }
                    }
                    //计算峰峰值
                    float tempV = arr[(((i + StartIndex) & DatCntRoundConst))];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x2;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x2;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                    }
                }
            }
            else if (this_dataCount < 2000)
            {
                PointF p3 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                // The left-border point is also copied to ShowArrayP when it lies inside the band.
                if (StartIndex_temp == 0)
                {
                    p3.X = StartP.X;
                    p3.Y = StartP.Y - (arr[StartIndex - 1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    p3.Y = DataProcess.Limit(p3.Y, y, Y);
                    ArrayP.Add(p3);
                    if ((p3.Y < Y) && (p3.Y > y))
                    {
                        ShowArrayP.Add(p3);
                    }
                }
                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    x1 = StartP.X + i * DrawStepX_Value;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    x2 = StartP.X + (i + 1) * DrawStepX_Value;
                    y2 = StartP.Y - (arr[(((i + 1 + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    //计算峰峰值
                    
                    double slope = (y2 - y1) / (x2 - x1);
                    //过边缘点特殊处理
                    //上边缘判断
                    if (y1 < y && y2 > y)
                    {
                        p3.X = (float)(x1 + (y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = y;
                        ArrayP.Add(p3);
                    }
                    //下边缘判断
                    else if (y1 > Y && y2 < Y)
                    {
                        p3.X = (float)(x1 + (Y - y1) / (slope));
                        p3.X = DataProcess.Limit(p3.X, StartP.X, StartP.X + (CoordSlength.X));
                        p3.Y = Y;
                        ArrayP.Add(p3);
                    }
                    //
                    if (y2 < y && y1 > y)
                    {
                        x2 = x1 + (y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    }
                    else if (y2 > Y && y1 < Y)
                    {
                        x2 = x1 + (Y - y1) / (slope);
                        x2 = DataProcess.Limit(x2, StartP.X, StartP.X + (CoordSlength.X));
                    }
                    y2 = DataProcess.Limit(y2, y, Y);
                    p3.X = (float)x2;
                    p3.Y = (float)y2;
                    ArrayP.Add(p3);
                    // A strict comparison excludes end points that the clamp just placed on an
                    // edge.
                    if ((p3.Y < Y) && (p3.Y > y))
                    {
                        ShowArrayP.Add(p3);
                    }
                    //计算峰峰值
                    float tempV = arr[(((i + StartIndex) & DatCntRoundConst))];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x2;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x2;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                    }
                }
            }
            else if (this_dataCount < DispMaxNum)
            {
                PointF p3 = new PointF();
                int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);

                for (int i = StartIndex_temp; i < EndIndex; i++)
                {
                    x1 = StartP.X + i * DrawStepX_Value;
                    y1 = StartP.Y - (arr[(((i + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                    if (y1 < y)
                        y1 = y;
                    else if (y1 > Y)
                        y1 = Y;
                    p3.X = (float)x1;
                    p3.Y = (float)y1;
                    ArrayP.Add(p3);
                    // Points clamped onto the top or bottom edge are kept for the line but not
                    // copied to ShowArrayP.
                    if ((p3.Y < Y) && (p3.Y > y))
                    {
                        ShowArrayP.Add(p3);
                    }
                    //计算峰峰值
                    float tempV = arr[(((i + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst];
                    if (PeakPara[CH_Num].Max < tempV)
                    {
                        PeakPara[CH_Num].Max = tempV;
                        PeakPara[CH_Num].Max_Coord_X = (float)x1;
                        PeakPara[CH_Num].Max_Coord_Y = (float)y1;
                    }
                    if (PeakPara[CH_Num].Min > tempV)
                    {
                        PeakPara[CH_Num].Min = tempV;
                        PeakPara[CH_Num].Min_Coord_X = (float)x1;
                        PeakPara[CH_Num].Min_Coord_Y = (float)y1;
                    }
                }
                x2 = StartP.X + EndIndex * DrawStepX_Value;
                y2 = StartP.Y - (arr[(((EndIndex + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst] + OffsetY_Value) * DrawStepY_Value;
                y2 = DataProcess.Limit(y2, y, Y);
                p3.X = (float)x2;
                p3.Y = (float)y2;
                ArrayP.Add(p3);
                if ((p3.Y < Y) && (p3.Y > y))
                {
                    ShowArrayP.Add(p3);
                }
                //计算峰峰值
                float tempV2 = arr[(((EndIndex + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst];
                if (PeakPara[CH_Num].Max < tempV2)
                {
                    PeakPara[CH_Num].Max = tempV2;
                    PeakPara[CH_Num].Max_Coord_X = (float)x2;
                    PeakPara[CH_Num].Max_Coord_Y = (float)y2;
                }
                if (PeakPara[CH_Num].Min > tempV2)
                {
                    PeakPara[CH_Num].Min = tempV2;
                    PeakPara[CH_Num].Min_Coord_X = (float)x2;
                    PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                }
            }
            else
            {
                PointF p1 = new PointF(0, 0);
                PointF p2 = new PointF(0, 0);
                //初始值 设置
                int now = arr[StartIndex - 1 & DatCntRoundConst];
                int min = now;
                int StartmaxIndex = 0;
                int StartminIndex = 0;
                //抽样
                float smplCount_x1 = 1;
                float smplCount_psy = 1;
                // Buckets end at multiples of smplCount from slot 0, so with buckets of 4 the
                // first pair is emitted at slot 4 and covers slots 0..3. now and min start from
                // slot 0's sample.
                float smplCount = (this_dataCount) / ((float)DispMaxNum / 2);//抽样  7000/2=3500 
                float smplCount_y2 = smplCount * smplCount_psy;
                if (smplCount <= EndIndex)
                {
                    int smpKeep;
                    int StartIndex_temp = dataCount + Offset - MemoryUsedNum;
                    StartIndex_temp = DataProcess.Limit(StartIndex_temp, 0, EndIndex);
                    for (int i = StartIndex_temp; i < EndIndex; i++)
                    {
                        if (i >= smplCount_y2)//每smplCount个点抽样用
                        {
                            y1 = StartP.Y - (now + OffsetY_Value) * DrawStepY_Value;
                            y1 = DataProcess.Limit(y1, y, Y);
                            y2 = StartP.Y - (min + OffsetY_Value) * DrawStepY_Value;
                            y2 = DataProcess.Limit(y2, y, Y);
                            // The pair occupies slots i and i+1, with the extreme that came first
                            // at slot i, so x always increases along ArrayP. ShowArrayP still gets
                            // the max (p1) before the min (p2).
                            if (StartmaxIndex < StartminIndex)
                            {
                                x1 = StartP.X + i * DrawStepX_Value;
                                x2 = StartP.X + (i + 1) * DrawStepX_Value;
                            }
                            else
                            {
                                x2 = StartP.X + i * DrawStepX_Value;
                                x1 = StartP.X + (i + 1) * DrawStepX_Value;
                            }
                            p1.X = (float)x1;
                            p1.Y = (float)y1;
                            p2.X = (float)x2;
                            p2.Y = (float)y2;
                            ArrayP.Add(StartmaxIndex < StartminIndex ? p1 : p2);
                            ArrayP.Add(StartmaxIndex < StartminIndex ? p2 : p1);
                            if ((p1.Y < Y) && (p1.Y > y))
                            {
                                ShowArrayP.Add(p1);
                            }
                            if ((p2.Y < Y) && (p2.Y > y))
                            {
                                ShowArrayP.Add(p2);
                            }
                            //计算峰峰值
                            if (PeakPara[CH_Num].Max < now)
                            {
                                PeakPara[CH_Num].Max = now;
                                PeakPara[CH_Num].Max_Coord_X = (float)x1;
                                PeakPara[CH_Num].Max_Coord_Y = (float)y1;
                            }
                            if (PeakPara[CH_Num].Min > min)
                            {
                                PeakPara[CH_Num].Min = min;
                                PeakPara[CH_Num].Min_Coord_X = (float)x2;
                                PeakPara[CH_Num].Min_Coord_Y = (float)y2;
                            }
                            // The new bucket starts from the current sample at slot i.
                            now = arr[(((i + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst];
                            min = now;
                            StartmaxIndex = i;
                            StartminIndex = i;
                            smplCount_x1 += 1;
                            smplCount_psy = smplCount_x1;
                            smplCount_y2 = smplCount * smplCount_psy;
                        }
                        // Running max and min with their slots; only their order is used when the
                        // pair is placed.
                        smpKeep = arr[(((i + StartIndex) & DatCntRoundConst))-1 & DatCntRoundConst];
                        if (now < smpKeep)
                        {
                            now = smpKeep;
                            StartmaxIndex = i;
                        }
                        if (min > smpKeep)
                        {
                            min = smpKeep;
                            StartminIndex = i;
                        }
                    }
                }//采样
                else//最后两个点处理
                {
                    // The bucket is longer than the drawn span: two (0,0) points, copied to
                    // ShowArrayP only if (0,0) lies inside the plot band.
                    ArrayP.Add(p1);
                    ArrayP.Add(p2);
                    if ((p1.Y < Y) && (p1.Y > y))
                    {
                        ShowArrayP.Add(p1);
                    }
                    if ((p2.Y < Y) && (p2.Y > y))
                    {
                        ShowArrayP.Add(p2);
                    }
                }
            }
        }

        //设定显示数据量
        public void Set_MemoryUsedNum(int Val) { MemoryUsedNum = Val; }
        /// <summary>
        /// Sets the window width in samples directly, with no cap against dataCountMax, unlike
        /// dataCount_Updata.
        /// </summary>
        public void Set_dataCount(int Val) { dataCount = Val; }
        public int Get_dataCount() { return dataCount; }
        /// <summary>
        /// Recomputes the window width from the reference width and the current DrawStepX, rounded
        /// half away from zero and capped at dataCountMax: 740 px at 0.074 px per sample gives
        /// 10000, capped to 8192. X_GainOffset keeps the previous width's centring until
        /// X_GainOffset_Updata runs.
        /// </summary>
        public void dataCount_Updata()//显示数据量随坐标范围变化等比例变化
        {
            dataCount = (int)Math.Round(Ref_CoordSlength.X / DrawStepX, MidpointRounding.AwayFromZero);
            dataCount = Math.Min(dataCount, dataCountMax);

        }

        //设置X轴单位
        public void Set_DrawStepX_ForShowDataCont(float InvStep)
        {
            // InvStep is samples per division: 74 px per division with 1000 gives 0.074 px per
            // sample. dataCount changes only when dataCount_Updata runs. InvStep 0 makes DrawStepX
            // infinite.
            ScaleCount_X = InvStep;
            DrawStepX = ScaleStepX / ScaleCount_X;
        }
        /// <summary>
        /// Sets pixels per sample directly and leaves ScaleCount_X unchanged, so
        /// Get_ShowScaleCount_X no longer matches the step.
        /// </summary>
        public void Set_DrawStepX(float Step) { DrawStepX = Step; }
        public float Get_ShowScaleCount_X() { return ScaleCount_X; }
        public float Get_DrawStepX() { return DrawStepX; }//返回初始化步长，不换算
                                                          //设置X轴偏移
        public void OffsetX_Updata(float Offset)
        {
            // Sets an absolute pan in samples without clamping and makes it the drag baseline,
            // keeping MoveOffsetX relative to the current centring offset.
            MoveOffsetX = Offset - X_GainOffset;
            Old_MoveOffsetX = MoveOffsetX;
            OffsetX = Offset;
        }
        public void MoveOffsetX_Updata(float Delta)
        {
            // Delta is the drag distance in pixels since the last save, scaled to samples with a
            // factor of 1.5 over the plot width: 80 px on a 740 px plot showing 5000 samples moves
            // about 811 samples.
            float tempV = dataCount * (1.5f * Delta / CoordSlength.X);
            // Added to the saved baseline, not to the running value, so repeated calls during one
            // drag do not accumulate; MoveOffsetX_Save fixes the baseline when the drag ends.
            MoveOffsetX = Old_MoveOffsetX + tempV;

            OffsetX = MoveOffsetX + X_GainOffset;
            // Clamp range: at -dataCount + 10 only 10 slots of the window still hold data, and at
            // dataCountMax - dataCount the window's left edge reaches the oldest sample.
            // MoveOffsetX is then rederived so the offset identity holds after clamping.
            OffsetX = DataProcess.Limit(OffsetX, (double)(-dataCount + 10),
                (double)(dataCountMax - dataCount));
            MoveOffsetX = OffsetX - X_GainOffset;
        }
        public void MoveOffsetX_Save() { Old_MoveOffsetX = MoveOffsetX; }
        /// <summary>
        /// Recentres after a zoom: it computes the centring offset for the current dataCount and
        /// keeps the user's MoveOffsetX. Example: max 8192 and dataCount 5000 give 1596; with
        /// MoveOffsetX 0 the window covers logical slots 1596..6595.
        /// </summary>
        public void X_GainOffset_Updata()
        {
            X_GainOffset = (dataCountMax - dataCount) / 2;
            X_GainOffset = DataProcess.Limit(X_GainOffset, -dataCountMax, dataCountMax);
            OffsetX = MoveOffsetX + X_GainOffset;
            OffsetX = DataProcess.Limit(OffsetX, (double)(-dataCount + 10), (double)(dataCountMax
                - dataCount));
            MoveOffsetX = OffsetX - X_GainOffset;
            // The drag baseline is reset too, so a drag that continues across a zoom starts from
            // the clamped value.
            Old_MoveOffsetX = MoveOffsetX;
        }
        public double Get_OffsetX() { return OffsetX; }

        //设置Y轴单位
        public void Set_DrawStepY_ForInvStep(int CH_Num, float InvStep)
        {
            // InvStep is counts per division: 43.75 px per division with 500 counts gives 0.0875
            // px per count. InvStep 0 makes the step infinite.
            ShowDrawStepY[CH_Num] = InvStep;
            DrawStepY[CH_Num] = ScaleStepY / InvStep;
        }
        public float Get_DrawStepY(int CH_Num) { return DrawStepY[CH_Num]; }//返回初始化步长，不换算
        public float Get_ShowScaleCount_Y(int CH_Num) { return ShowDrawStepY[CH_Num]; }
        //设置Y轴偏移
        public void OffsetY_Updata(int CH_Num, float Offset)
        {
            // Absolute vertical offset in counts, not clamped, which also becomes the drag
            // baseline.
            MoveOffsetY[CH_Num] = Offset - Y_GainOffset[CH_Num];
            Old_MoveOffsetY[CH_Num] = MoveOffsetY[CH_Num];
            OffsetY[CH_Num] = Offset;
        }
        public void Y_GainOffset_Updata(int CH_Num)
        {
            // Y_GainOffset is computed as zero for any nonzero step and gain, so OffsetY ends up
            // equal to MoveOffsetY.
            Set_Y_GainOffset(CH_Num, DrawStepY[CH_Num], WindowGain.Y);
            OffsetY[CH_Num] = MoveOffsetY[CH_Num] + Y_GainOffset[CH_Num];
        }
        private void Set_Y_GainOffset(int CH_Num, float DrawStep, float WindowGain)
        {
            // GainedStep is fixed at 0, so the result is 0 for any nonzero DrawStep and
            // WindowGain, and NaN if either is 0.
            float GainedStep = 0;
            Y_GainOffset[CH_Num] = (GainedStep / DrawStep - GainedStep) / WindowGain;
        }
        public void MoveOffsetY_Updata(int CH_Num, float Delta)
        {
            // The pixel drag is converted to counts with a factor of 1.4: 20 px at 0.04375 px per
            // count and gain 1 gives 640 counts. Delta is measured from the last MoveOffsetY_Save,
            // and a positive Delta raises the trace.
            MoveOffsetY[CH_Num] = Old_MoveOffsetY[CH_Num] + 1.4f * Delta / (DrawStepY[CH_Num] * WindowGain.Y);
            OffsetY[CH_Num] = MoveOffsetY[CH_Num] + Y_GainOffset[CH_Num];
        }
        public void MoveOffsetY_Save(int CH_Num) { Old_MoveOffsetY[CH_Num] = MoveOffsetY[CH_Num]; }
        public float Get_OffsetY(int CH_Num) { return OffsetY[CH_Num]; }

        //最大值设置
        public void Set_DispMaxNum(int LineSize) { DispMaxNum = (DispMaxNum_Ref / LineSize); }


        //解决两个坐标轴间数据对应问题    
        //解决四点求值后，峰峰值乱跳问题
        public int Get_DisplayValueIndex_Round(int Location_X, int ShowDatIndex_End)
        {
            // Maps a mouse X to sample indexes. The pixel distance from the origin is clamped to
            // the plot width, converted to slots, and added to the window start plus
            // ShowDatIndex_End, then wrapped by the mask. Example: max 8192, dataCount 5000,
            // OffsetX 0, ShowDatIndex_End 100, and 400 px at 0.148 px per sample give round(3192 +
            // 100 + 2702.7) = 5995.
            double DrawStepX_Value = this.DrawStepX * this.WindowGain.X;
            int dif_Value = (Location_X - (int)CoordOriginPoint.X);
            dif_Value = DataProcess.Limit(dif_Value, 0, (int)CoordSlength.X);
            DataIndex_physical = dataCountMax - this.dataCount - (int)System.Math.Round(OffsetX);
            int Temp_Index = (int)System.Math.Round(dataCountMax - this.dataCount - OffsetX + ShowDatIndex_End + (((dif_Value) / (double)DrawStepX_Value)));
            DataIndex_Round = Temp_Index & this.DatCntRoundConst;
            int temp_MemoryStartIndex = DataProcess.Limit((dataCountMax - this.MemoryUsedNum), dataCountMax, 0);
            DataIndex_physical = (int)(System.Math.Round((dif_Value) / (double)DrawStepX_Value + dataCountMax - dataCount - OffsetX - temp_MemoryStartIndex + MemoryUsedNum));
            // -1 marks a result outside 0..MemoryUsedNum; the value is kept for
            // Get_DisplayValueIndex_physical.
            if (DataIndex_physical < 0 || DataIndex_physical > MemoryUsedNum)
                DataIndex_physical = -1;

            return DataIndex_Round;
        }
        /// <summary>
        /// Returns the value stored by the last Get_DisplayValueIndex_Round call, so it is only as
        /// current as that call.
        /// </summary>
        public int Get_DisplayValueIndex_physical()
        {
            return DataIndex_physical;
        }

        //Y轴光标  设定光标参数
        private float[] CursorValue_Y = new float[2];
        /// <summary>
        /// Y cursor heights in pixels above the origin, kept within -Dn_Y..Up_Y by the move and
        /// update methods.
        /// </summary>
        private float[] CursorCoord_Y = new float[2];
        /// <summary>
        /// Screen end points of the two horizontal cursor lines spanning the plot width.
        /// </summary>
        public Line[] Cursor_Y = new Line[2];
        private Line[] CursorOld_Y = new Line[2];

        /// <summary>
        /// Heights at the last Y_CursorCoord_Save; drag moves are applied to these, not to the
        /// running heights.
        /// </summary>
        private float[] CursorCoordOld_Y = new float[2];

        public void Set_Y_CursorParam_ForMove(int CurNum, float CursorMove)
        {
            // CursorMove is the drag distance since the last save, scaled by 0.85: a saved height
            // of 100 and a move of 40 give 134, which is then clamped to the plot band. Positive
            // moves go up.
            CursorCoord_Y[CurNum] = CursorCoordOld_Y[CurNum] + 0.85f * CursorMove;
            CursorCoord_Y[CurNum] = DataProcess.Limit(CursorCoord_Y[CurNum], -Origin_Coord_Dist.Dn_Y, Origin_Coord_Dist.Up_Y);
            Y_CursorPoint_Updata(CurNum);
        }
        public void Set_Y_CursorParam_FllowCursorX(int CurNum, float Coord_Y)
        {
            // Places a Y cursor at a given screen Y, such as a peak point, and derives its height
            // from it; the height is not clamped here and the saved height is unchanged.
            Cursor_Y[CurNum].Left_P.Y = Coord_Y;
            Cursor_Y[CurNum].Right_P.Y = Coord_Y;
            CursorCoord_Y[CurNum] = CoordOriginPoint.Y - Cursor_Y[CurNum].Left_P.Y;
        }
        public void Y_CursorCoord_Save()
        {
            // Fixes the drag baseline for both Y cursors, so the next move starts from their
            // current positions.
            CursorCoordOld_Y[0] = CursorCoord_Y[0];
            CursorCoordOld_Y[1] = CursorCoord_Y[1];
            CursorOld_Y[0] = Cursor_Y[0];
            CursorOld_Y[1] = Cursor_Y[1];
        }
        //光标辅助函数
        public float Get_CursorValue_Y(int CurNum, int CH_ChoosingNum)
        {
            // Inverse of the plotting formula: height / (px per count * gain) - OffsetY. Example:
            // 100 px at 0.04375 with gain 1 and OffsetY 500 gives 2285.7 - 500 = 1785.7.
            CursorValue_Y[CurNum] = -OffsetY[CH_ChoosingNum] + CursorCoord_Y[CurNum] / ((DrawStepY[CH_ChoosingNum]) * WindowGain.Y);
            return CursorValue_Y[CurNum];
        }
        public float Get_CursorCoord_Y(int CurNum) { return CursorCoord_Y[CurNum]; }
        private void Y_CursorPoint_Updata(int CurNum)
        {
            // Re-clamps because the band changes on resize; the line runs from the left border to
            // R_X at the stored height.
            CursorCoord_Y[CurNum] = DataProcess.Limit(CursorCoord_Y[CurNum], -Origin_Coord_Dist.Dn_Y, Origin_Coord_Dist.Up_Y);
            Cursor_Y[CurNum].Left_P = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, CursorCoord_Y[CurNum]);
            Cursor_Y[CurNum].Right_P = ConvertPoint(CoordOriginPoint, Origin_Coord_Dist.R_X, CursorCoord_Y[CurNum]);
        }


        //X轴光标  设定光标参数
        private float[] CursorValue_X = new float[2];
        /// <summary>
        /// X cursor positions in pixels right of the origin, clamped to 0..plot width when moved.
        /// </summary>
        private float[] CursorCoord_X = new float[2];
        public VerticalLine[] Cursor_X = new VerticalLine[2];
        private VerticalLine[] CursorOld_X = new VerticalLine[2];

        private float[] CursorCoordOld_X = new float[2];


        public void Set_X_CursorParam(int CurNum, float CurorMove)
        {
            // The same 0.85 drag scaling as the Y cursors, measured from the last
            // X_CursorCoord_Save and clamped to the plot width.
            CursorCoord_X[CurNum] = CursorCoordOld_X[CurNum] + 0.85f * CurorMove;
            CursorCoord_X[CurNum] = DataProcess.Limit(CursorCoord_X[CurNum], 0, CoordSlength.X);
            X_CursorPoint_Updata(CurNum);
        }
        public void X_CursorCoord_Save()
        {
            CursorCoordOld_X[0] = CursorCoord_X[0];
            CursorCoordOld_X[1] = CursorCoord_X[1];
            CursorOld_X[0] = Cursor_X[0];
            CursorOld_X[1] = Cursor_X[1];
        }
        //光标辅助函数
        public float Get_CursorValue_X(int CurNum)
        {
            // Converts an X cursor to a sample index counted against MemoryUsedNum, without
            // rounding. Example: MemoryUsedNum 8192, OffsetX 0, dataCount 5000, and 400 px at
            // 0.148 px per sample give 8192 - 5000 + 2702.7 = 5894.7.
            CursorValue_X[CurNum] = (float)(MemoryUsedNum + ((-OffsetX - dataCount + CursorCoord_X[CurNum] / (DrawStepX * WindowGain.X))));
            return CursorValue_X[CurNum];
        }
        public float Get_CursorCoord_X(int CurNum) { return CursorCoord_X[CurNum]; }
        private void X_CursorPoint_Updata(int CurNum)
        {
            // The vertical cursor runs from the top edge to the bottom edge at the stored X, which
            // is not clamped here.
            Cursor_X[CurNum].Up_P = ConvertPoint(CoordOriginPoint, CursorCoord_X[CurNum], Origin_Coord_Dist.Up_Y);
            Cursor_X[CurNum].Dn_P = ConvertPoint(CoordOriginPoint, CursorCoord_X[CurNum], -Origin_Coord_Dist.Dn_Y);
        }

        //Y轴通道0坐标
        public void ZeroCoord_Y_Updata(int CH_Num)
        {
            // Height of the channel's zero marker is OffsetY counts times pixels per count:
            // OffsetY 1000 at 0.04375 px gives 43.75 px above the origin. The upper clamp sits 7
            // px under the top edge.
            ZeroCoordY[CH_Num] = (OffsetY[CH_Num] * (DrawStepY[CH_Num] * WindowGain.Y));
            ZeroCoordY[CH_Num] = DataProcess.Limit(ZeroCoordY[CH_Num], -Origin_Coord_Dist.Dn_Y, Origin_Coord_Dist.Up_Y - 7);
            CH_ZeroPoint[CH_Num] = ConvertPoint(CoordOriginPoint, -Origin_Coord_Dist.L_X, ZeroCoordY[CH_Num]);
        }
        public PointF Get_CH_ZeroPoint(int CH_Num) { return CH_ZeroPoint[CH_Num]; }
        public int Get_CH_ZeroPoint_State(int CH_Num)
        {
            // Returns 0 when the marker is pinned at its upper clamp, 2 when pinned at the lower
            // edge, and 1 otherwise. It reflects the last ZeroCoord_Y_Updata or ScopeDataInit.
            if (ZeroCoordY[CH_Num] >= Origin_Coord_Dist.Up_Y - 7)
                return 0;//越过上边缘
            else if (ZeroCoordY[CH_Num] <= -Origin_Coord_Dist.Dn_Y)
                return 2;//越过下边缘
            else
                return 1;
        }
        //坐标线显示
        //返回坐标系分度线端点
        public int Get_LineScaleCount() { return ScaleLine.LineScaleCount; }
        public Line Get_LineScalePointF(int ScaleNum)
        {
            return ScaleLine.Line[ScaleNum];
        }
        public int Get_VerticalScaleCount() { return ScaleLine.VerticalScaleCount; }
        public VerticalLine Get_VerticalScalePointF(int ScaleNum)
        {
            return ScaleLine.Vertical[ScaleNum];
        }

        //坐标系边框设置
        public void CoordBorderUpdata()//构建坐标系边框线段端点值
        {
            // Reads CoordStartPoint and CoordSlength, so it must run after both are set; L_Dn
            // equals CoordStartPoint.
            CoordBorder.L_Dn = ConvertPoint(CoordStartPoint, 0, 0);
            CoordBorder.L_Up = ConvertPoint(CoordStartPoint, 0, CoordSlength.Y);
            CoordBorder.R_Dn = ConvertPoint(CoordStartPoint, CoordSlength.X, 0);
            CoordBorder.R_Up = ConvertPoint(CoordStartPoint, CoordSlength.X, CoordSlength.Y);
        }
        //返回坐标系边框端点
        public BorderPara Get_CoordBorderPoint()
        {
            // BorderPara is a struct, so the caller receives a copy.
            return CoordBorder;
        }
        
        //数字通道数据处理
        public void Set_DisplayBitNum(int BitNum, int Flg)//设置需要显示的Bit
        {
            // Writes only channel 1's lane table and leaves FalgAll unchanged. Flg is used
            // directly as the test mask, so lane BitNum follows that bit only when Flg is 1 <<
            // BitNum; 0 hides the lane.
            DispBitPara[1].FalgBitNum[BitNum] = Flg;
        }
        public void Set_DispBitPara_FalgAll(int CH_Num, int FlgAll)
        {
            // Each lane keeps 0 or its own mask bit: FlgAll 5 enables lane 0 with mask 1 and lane
            // 2 with mask 4.
            DispBitPara[CH_Num].FalgAll = FlgAll;
            for (int i = 0; i < 16; i++)
            {
                DispBitPara[CH_Num].FalgBitNum[i] = FlgAll & (1 << i);
            }
        }
        public int Get_DispBitPara_FalgAll(int CH_Num)
        {
            return DispBitPara[CH_Num].FalgAll;
        }
        public PointF Get_CH_BitZeroPoint(int BitNum) { return CH_BitZeroPoint[BitNum]; }

        //波形数据处理  
        public struct WavePeakPara
        {
            /// <summary>
            /// Largest and smallest sample values from the last analog draw, with the screen points
            /// where they were drawn.
            /// </summary>
            public float Max, Min;
            public float Max_Coord_Y, Max_Coord_X;
            public float Min_Coord_Y, Min_Coord_X;
        }
        /// <summary>
        /// Rewritten for a channel by each ShowDataProscess_Test or _With_Point call; the values
        /// stay at the ±65537 sentinels when no sample was visited.
        /// </summary>
        private WavePeakPara[] PeakPara = new WavePeakPara[CH_NUM_MAX];
        public WavePeakPara Get_PeakPara(int CH_Num)
        {
            // The struct is returned by value, so the caller's changes do not reach PeakPara.
            return PeakPara[CH_Num];
        }

        //示波器尺寸返回测试
        public PointF Get_CanvasStarPoint() { return this.CanvasStartPoint; }
        public PointF Get_CoordOriginPoint() { return CoordOriginPoint; }
        public Slength Get_Slength() { return CoordSlength; }
        public int Test_CoordCheck(PointF CS, PointF OC, float X, float Y)
        {
            // Exact float comparison of the canvas corner, the origin and the plot size; returns 1
            // on any mismatch and 0 when all match.
            if ((CS.X != CanvasStartPoint.X) || (CS.Y != CanvasStartPoint.Y) || (OC.X != CoordOriginPoint.X) || (OC.Y != CoordOriginPoint.Y) || (CoordSlength.X != X) || (CoordSlength.Y != Y))
                return 1;
            else return 0;
        }
        /// <summary>
        /// Sets the decimation threshold directly, without the division by line width that
        /// Set_DispMaxNum applies.
        /// </summary>
        public void Set_TestValue(int val) { DispMaxNum = val; }
    }
}
