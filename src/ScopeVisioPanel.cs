/*
 * Draws a four-channel oscilloscope view on a WinForms panel and handles the mouse, wheel and
 * track-bar input that pans and rescales it. Samples enter through CacheDataInput into per-channel
 * ring buffers of 16777216 entries. ScopeDataUpdata copies the pending samples into display rings
 * and requests a repaint. RePaint then turns those rings into traces through the ScopeGraphic and
 * MiniScopeGraphic objects and adds the grid, cursors and peak markers. Most scale and offset
 * state is kept both here and inside Testsc, so the setters update both. ScopeInit must run before
 * any data, drawing or mouse call, because it allocates the buffers and point lists.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace SelviVan
{
    /// <summary>
    /// Holds two plot objects: Testsc for the main plot, and ZoomTest for the optional overview
    /// strip above it. The fields below mirror part of their scale, offset and cursor state.
    /// </summary>
    class ScopeVisioPanel : Panel
    {

        //存放设备收到的采集数据，供示波器程序采用   等值长度  Const length
        public const int CH_NUM_MAX = 4;

        /// <summary>
        /// Static, so every panel in the process shares these two queues. ScopeInit pads both with
        /// zeros until quedata3 holds 16777216 items, and a later call finds it already full and
        /// adds nothing.
        /// </summary>
        volatile static public Queue<int> quedata2 = new Queue<int>(16777216);//存放设备收到的数据
        volatile static public Queue<int> quedata3 = new Queue<int>(16777216);//存放设备收到的数据

        private int[] arrScope2 = new int[16777216];//存放上一批数据
        /// <summary>
        /// Released by MemoryFree together with the sample rings.
        /// </summary>
        volatile private int[] arrScope3 = new int[16777216];//存放数据的数组


        // 画笔初始化
        private Pen MesanPen = new Pen(Color.FromArgb(144, 144, 144), 0.2f);
        private Pen TablePen = new Pen(Color.FromArgb(60, 60, 60), 4f);
        private Pen TablePen_Thin = new Pen(Color.FromArgb(60, 60, 60), 0.2f);
        private Pen RedPen = new Pen(Color.FromArgb(255, 0, 0), 1);
        private Pen GreenPen = new Pen(Color.Lime, 1);
        private Pen BuledPen = new Pen(Color.DodgerBlue, 1);
        private Pen YellowPen = new Pen(Color.FromArgb(255, 255, 0), 1);
        private Pen CursorPen = new Pen(Color.FromArgb(255, 255, 255), 1);
        private Pen WitePen = new Pen(Color.FromArgb(255, 255, 255), 1);
        /// <summary>
        /// After ScopeInit these entries are the very pen objects above (YellowPen, RedPen,
        /// GreenPen, BuledPen), so recoloring or resizing a channel changes those shared pens.
        /// </summary>
        private Pen[] CH_Pen = new Pen[CH_NUM_MAX];
        // 画刷初始化
        private SolidBrush[] CH_Color = new SolidBrush[CH_NUM_MAX];
        /// <summary>
        /// Drawing order of channel numbers. RePaint draws in array order, so the last entry ends
        /// up on top, and Set_CH_ChoosingNum moves the selected channel to the end.
        /// </summary>
        private int[] CH_WaveShowEquen = new int[CH_NUM_MAX];//CH1，CH2，CH3，CH4.从上至下
        //字体初始化
        private Font ShowNameFot = new Font("宋体", 10);
        //光标名称显示坐标
        private RectangleF[] CurRecf_X = new RectangleF[2];
        private RectangleF[] CurRecf_Y = new RectangleF[2];
        private String[] CursorName_X = { "X1", "X2" };
        private String[] CursorName_Y = { "Y1➤", "Y2➤" };
        //CH名称显示坐标
        private RectangleF[] CH_Name_Recf = new RectangleF[CH_NUM_MAX];
        private RectangleF[] Zoom_CH_Name_Recf = new RectangleF[CH_NUM_MAX];
        /// <summary>
        /// Label text per channel: the fixed name plus one arrow from CH_Zero_Dir. Index 0 is used
        /// when the zero line is clamped at the top, 2 at the bottom, and 1 otherwise.
        /// </summary>
        private string[] CH_Name = new String[CH_NUM_MAX];//CH1零点方向箭头 CH_Name[0] + CH_Zero_Dir[方向箭头码]
        private string[] CH_Name_Const = { "CH1", "CH2", "CH3", "CH4" };
        private string[] CH_Zero_Dir = { "↑", "➝", "↓" };

        //BIT显示
        private RectangleF[] CH_Bit_Name_Recf = new RectangleF[16];
        /// <summary>
        /// Labels for the 16 bit traces drawn when a channel has DataType 2. ScopeInit builds each
        /// one as the bit number followed by the middle arrow.
        /// </summary>
        private String[] CH_Bit_Name = new String[16];

        //MathWave波形参数
        private Pen MathWave_Pen = new Pen(Color.Pink, 1);
        /// <summary>
        /// Created in ScopeInit from MathWave_Pen's color; Set_MathWave_Color keeps the pen and
        /// brush in step.
        /// </summary>
        private SolidBrush MathWave_Color;
        //机械屏幕参数
        private float[] DrawStepX_Table = { 500000, 250000, 100000, 50000, 25000, 10000, 
                                              5000, 2500, 1000, 500, 250, 100, 50, 25, 10, 5, 2.5f, 1 };//每像素的数据量（delt_X）
        /// <summary>
        /// Pixels per sample. ScopeInit sets it to Slength_X / dataCount. trackBar1_Scroll sets it
        /// to the reciprocal of the chosen DrawStepX_Table entry, which is in samples per pixel, so
        /// an entry of 1000 gives 0.001.
        /// </summary>
        private float DrawStepX;
        private float MoveOffsetX;
        /// <summary>
        /// The horizontal offsets are kept so that OffsetX = MoveOffsetX + X_GainOffset. The gain
        /// part places the visible window in the ring for the current zoom, and the move part comes
        /// from dragging.
        /// </summary>
        private float X_GainOffset;
        private float OffsetX;

        /// <summary>
        /// Per-division values, largest first, 21 entries. The wheel and the vertical track bar
        /// choose among them by index, and ScopeInit starts every channel at index 11, which is
        /// 1000.
        /// </summary>
        private static float[] ConstDrawStepY_Table = { 5000000f, 2500000f, 1000000f, 500000f, 250000f, 100000f, 50000f, 25000f, 10000f,
                                                        5000f, 2500f, 1000f, 500f, 250f, 100, 50, 25, 10, 5, 2.5f, 1f };//每格的电压（delt_Y）,V
        /// <summary>
        /// Pixels per small division per unit of scale, set in ScopeInit from the plot height. Each
        /// channel's DrawStepY is ScaleStepY divided by its per-division value.
        /// </summary>
        private float ScaleStepY = 1.0f;
        private float[] DrawStepY = new float[CH_NUM_MAX];
        private float[] ShowDrawStepY = new float[CH_NUM_MAX]; //单位为V/div
        private float[] Y_GainOffset = new float[CH_NUM_MAX];
        /// <summary>
        /// Each channel keeps OffsetY = MoveOffsetY + Y_GainOffset, maintained by Set_OffsetY,
        /// mouse drag and HighTrackBar_Scroll.
        /// </summary>
        private float[] MoveOffsetY = new float[CH_NUM_MAX];//这2个值一起控制偏移
        private float[] OffsetY = new float[CH_NUM_MAX];

        //设置自动调节波形放大系数的参数组
      
        private float[] ZeroCoordY = new float[CH_NUM_MAX];

   


        private int[] CH_DrawStepY_TableChoose = new int[CH_NUM_MAX]; //用来挑选最佳调整系数的数组下标组
        private int CH_DrawStepX_TableChoose;
        /// <summary>
        /// Copy of ConstDrawStepY_Table divided by ScaleStepY, filled in ScopeInit.
        /// </summary>
        private float[] DrawStepY_Table = new float[ConstDrawStepY_Table.Length];
        /// <summary>
        /// Plot size captured at ScopeInit. RePaint divides the current size by these to get
        /// ShowWindowGain_X and ShowWindowGain_Y, so a plot twice as wide as at init gets a gain of
        /// 2.
        /// </summary>
        private float Ref_Slength_X;
        private float Ref_Slength_Y;
        private float Slength_X;
        private float Slength_Y;
        private float Slength_Y_Half;//屏幕显示的1/2高度坐标

        private float ShowWindowGain_X = 1.0f;
        private float ShowWindowGain_Y = 1.0f;

        /// <summary>
        /// Refresh period chosen from DisplayFresh_Table by trackBar1_Scroll and exposed through
        /// Get_TimerInterval. It stays 3000 until the track bar moves.
        /// </summary>
        private float TimerInterval = 3000;
        /// <summary>
        /// One entry per DrawStepX_Table entry (18 each), indexed by the same track-bar value.
        /// </summary>
        private float[] DisplayFresh_Table = {2005 , 2005, 1005, 1005, 705, 505, 505, 1005, 805, 805, 605, 205, 205, 205, 205, 155, 155, 125 };
        /// <summary>
        /// Drag baselines. Mouse moves add the total drag delta to these, and MouseUp stores the
        /// reached value here so the next drag continues from it.
        /// </summary>
        private float[] Old_MoveOffsetY = new float[CH_NUM_MAX];
         /// <summary>
         /// Each wheel step divides or multiplies the current scale by these factors; with 1.25, a
         /// value of 1000 becomes 800 or 1250.
         /// </summary>
         private float X_ScaleSpeed = 1.25f;//横坐标缩放尺度（指屏幕显示）
        private float Y_ScaleSpeed = 1.25f;//纵坐标缩放尺度（指屏幕显示）
        private bool IsMouseDownInForm;
        /// <summary>
        /// Mouse position at button press. MouseMove measures its deltas from here, not from the
        /// previous move.
        /// </summary>
        private Point p;
        private float Old_MoveOffsetX;

        private bool AbscAxisLockFlg;//横轴锁定标志位
        private bool VertAxisLockFlg;//纵轴锁定标志位
        /// <summary>
        /// Selected channel. Wheel scaling, cursor values, Y cursor follow mode, peak markers and
        /// cursor label colors all use it.
        /// </summary>
        private int CH_ChoosingNum;//光标当前选中的CH通道
        /// <summary>
        /// Channel visibility, all true after ScopeInit. Hidden channels are skipped in both plots.
        /// </summary>
        private bool[] CH_ShowEanble = new bool[CH_NUM_MAX];

        //光标的各个参数
        private bool[] CursorChosFlg_Y = new bool[2];
        /// <summary>
        /// Y cursor mode 1 makes that Y cursor follow the point where the X cursor crosses the
        /// selected channel's trace, instead of being dragged.
        /// </summary>
        private int[] CursorMode_Y = new int[2];
        private float[] CursorValue_Y = new float[2];
        /// <summary>
        /// CursorCoord_* is the live position during a drag, and CursorCoordOld_* is the position
        /// at the last MouseUp. The live value equals the old value plus the total drag delta.
        /// </summary>
        private float[] CursorCoord_Y = new float[2];
        private float[] CursorCoordOld_Y = new float[2];
        private bool[] CursorChosFlg_X = new bool[2];
        private int[] CursorMode_X = new int[2];
        private float[] CursorValue_X = new float[2];
        private float[] CursorCoord_X = new float[2];
        private float[] CursorCoordOld_X = new float[2];
        private bool CursorEnable;//光标使能
        private int YCursorNum;//Y光标需要的个数

        /// <summary>
        /// RePaint treats 2 as a 16-bit trace display and any other value as a normal line.
        /// </summary>
        public int[] DataType = new int[CH_NUM_MAX]; //0正常示波器模式，1CAN信号模式，2IIC信号模式
        private bool[] DataPointShowEnable = new bool[CH_NUM_MAX];
        /// <summary>
        /// Offset of a sample square's corner from its point: half its side, negated, so the square
        /// is centered on the sample.
        /// </summary>
        private SizeF[] PointLocationSizeF = new SizeF[CH_NUM_MAX]; //矩形中心位置
        private SizeF[] PointFSize = new SizeF[CH_NUM_MAX];         //矩形边长
        private bool DisplayPeakPoint;

        //用于测试随机生成数据的相关参数
        private int DispMaxNum;
        private PointF startPoint;
        private PointF originPoint;
        private Size CurNameSize_X;
        private Size CurNameSize_Y;

        /// <summary>
        /// Seconds the last RePaint took, measured from time-of-day strings taken at its start and
        /// end.
        /// </summary>
        private float RunTime= 0;

        //2014-4-29修改
        private int ShowDatIndex_Start;//显示存储的开始位置
        private int ShowDatIndex_End;//显示存储的结束位置
        private int CacheDatIndex_Start;//数据缓存的开始位置
        private int CacheDatIndex_End;//数据缓存的结束位置
        /// <summary>
        /// Samples written to the cache but not yet copied to the display rings.
        /// </summary>
        private int NeedCopyNum;//需要拷贝的数量
        /// <summary>
        /// Count of filled display entries, capped at 16777216 and handed to Testsc.
        /// </summary>
        private int MemoryUsedNum;//被使用的存储单元
        /// <summary>
        /// Per-channel arrays of 16777216 ints, allocated in ScopeInit. CacheDatAry receives input,
        /// and ShowDatAry is what RePaint plots.
        /// </summary>
        private volatile int[][] CacheDatAry = new int[CH_NUM_MAX][];//缓存数据
        private volatile int[][] ShowDatAry = new int[CH_NUM_MAX][];//显示存储数组
        /// <summary>
        /// Cycling index into Def.ConstTestTable, whose values fill cache channel 2.
        /// </summary>
        private int DataSysnTest_Num;
        private const int dataCountMax = 16777216;
        /// <summary>
        /// 16777215 is 2^24 − 1, so index &amp; DatCntRoundConst wraps around: (16777215 + 1) &amp;
        /// 16777215 = 0.
        /// </summary>
        private const int DatCntRoundConst = 16777215;
        /// <summary>
        /// Main plot. It holds its own copies of offsets, scales and cursor lines, which the
        /// setters here keep in step.
        /// </summary>
        private ScopeGraphic Testsc = new ScopeGraphic(); //主波形


        /// <summary>
        /// Screen points per channel, rebuilt on every paint. The selected channel's main list is
        /// also read by the following Y cursor.
        /// </summary>
        private List<PointF>[] TempLinePointFList = new List<PointF>[CH_NUM_MAX];
        private List<PointF>[] TempPointFList_Zoom = new List<PointF>[CH_NUM_MAX];
        /// <summary>
        /// Centers of the sample squares for the channel being drawn, cleared before each use.
        /// </summary>
        private List<PointF> TempDataPointList = new List<PointF>();

        /// <summary>
        /// Overview strip, drawn only when its zoom flag is on.
        /// </summary>
        private MiniScopeGraphic ZoomTest = new MiniScopeGraphic(); //缩略窗口滑动
        private float MiniGain = 1;

        private int checkNum;
        private int ZoomFlg;
        private int tp1;
        private int tp2;
        private int tp3;
        private int tp4;
        private int flag;
 
        //--------------------------FUNCTION-----------------------
        //initialize the scope
        public void ScopeInit()
        {
            // Sets up both plots from the current Width and Height, so call it once the panel has
            // its size. It allocates the rings and point lists that the data, paint and mouse
            // methods use. The main plot gets the whole panel and the overview a quarter of its
            // height here, and RePaint reassigns both rectangles on every frame.
            scopeRun = true;
 
            Rectangle Rec_zero = new Rectangle(0, 0, Width, Height); //can get from window parameter

            Testsc.CoordParaInit(Rec_zero, 60, 30, 40, 20, 0.5f); //init
            Testsc.ScopeDataInit(dataCountMax, 8, 10);
   



            //初始化--小窗口--波形
            Rectangle Rec_zeroTwo = new Rectangle(0, 0, Width, Height / 4); //can get from window parameter
            ZoomTest.CoordParaInit(Rec_zeroTwo, 60, 30, 25, 0, 0.5f); //init
            ZoomTest.ScopeDataInit(dataCountMax, 8, 1);
  

            // Recomputes the main canvas geometry before it is read back below.
            Testsc.CoordParaUpdata(Width, Height, 0.5f); //update the parameter.

            startPoint = Testsc.Get_CanvasStarPoint(); //canvas point 
            originPoint = Testsc.Get_CoordOriginPoint(); //oridinate point
            Slength_X = Testsc.Get_Slength().X; //4 canvas
            Slength_Y = Testsc.Get_Slength().Y;
            // checkNum accumulates the results of Testsc.Test_CoordCheck and is read back through
            // Get_testNum.
            checkNum += Testsc.Test_CoordCheck(startPoint, originPoint, Slength_X, Slength_Y);
            Slength_Y_Half = Slength_Y / 2;
            dataCount = 1080000;//设定要显示的最大数据量，显示从数组中按一定顺序选取
            DispMaxNum = 10000;//设定要显示的峰峰值范围
            // Pixels per sample for the initial view; a plot 800 pixels wide gives 800 / 1080000 ≈
            // 0.00074.
            DrawStepX = Slength_X / dataCount; //dataCounnt为数据量
            Ref_Slength_X = Slength_X;
            Ref_Slength_Y = Slength_Y;




            // ScaleStepY grows with the plot height at init, so a taller panel gives a
            // proportionally larger DrawStepY for every table entry.
            ScaleStepY = Slength_Y / Def.ConstScal_ymax / Def.ConstScal_ystep; //Slength_Y is canvas Y-axies length，
            //将原有table的单位转换到小格单位下，理论上的标尺系数下的格长

            for (int i = 0; i < ConstDrawStepY_Table.Length; i++)
            {
                DrawStepY_Table[i] = ConstDrawStepY_Table[i] / ScaleStepY;//利用换算后的长度转换成实际标尺系数下的格长
            }

            for (int i = 0; i < CH_NUM_MAX; i++)
            {
                CH_DrawStepY_TableChoose[i] = 11;//初始化各个标尺系数大小
                // Index 11 selects 1000 from ConstDrawStepY_Table. Each channel therefore starts
                // with DrawStepY = ScaleStepY / 1000, and its zero coordinate at 0 because OffsetY
                // is 0.
                DrawStepY[i] = ScaleStepY / ConstDrawStepY_Table[CH_DrawStepY_TableChoose[i]];
                Y_GainOffset[i] = 0.0f;
                OffsetY[i] = 0.0f;
                ZeroCoordY[i] = OffsetY[i] * DrawStepY[i] * ShowWindowGain_Y;  //零点位置	
                CH_Name[i] = CH_Name_Const[i] + CH_Zero_Dir[1];
                CH_ShowEanble[i] = true;
                CH_WaveShowEquen[i] = i;

                // Testsc keeps its own per-division value and derived offsets; these calls set it
                // to the same start state. MoveOffsetY_Save records the zero offset as its drag
                // baseline.
                Testsc.Set_DrawStepY_ForInvStep(i, ConstDrawStepY_Table[CH_DrawStepY_TableChoose[i]]);
                Testsc.Y_GainOffset_Updata(i);   //ZeroCoord updata in the Func.
                Testsc.OffsetY_Updata(i, 0);


                Testsc.MoveOffsetY_Save(i);

                CacheDatAry[i] = new int[dataCountMax];
                ShowDatAry[i] = new int[dataCountMax];


                TempLinePointFList[i] = new List<PointF>();
                TempPointFList_Zoom[i] = new List<PointF>();

              

                DataType[i] = 0;//默认为波形显示模式
                DataPointShowEnable[i] = false;//默认的采样点显示为false，也就是关闭
                PointFSize[i] = new SizeF(4, 4);//初始化采样点大小//4个参数为通道1,2,3,4
                // The default square side of 4 gives a corner offset of (−2, −2).
                PointLocationSizeF[i] = new SizeF(-PointFSize[i].Width / 2, -PointFSize[i].Height / 2);//为PointLocationSizeF赋值
            }








            TablePen_Thin.DashPattern = new float[] { 2, 2 };
            CursorPen.DashPattern = new float[] { 3, 2 };
            MesanPen.DashPattern = new float[] { 7, 3, 3, 3 };
            // Default colors are yellow for CH1, red for CH2, green for CH3 and blue for CH4;
            // drawing uses these pens directly.
            CH_Pen[0] = YellowPen; CH_Pen[1] = RedPen; CH_Pen[2] = GreenPen; CH_Pen[3] = BuledPen;
            CH_Color[0] = new SolidBrush(CH_Pen[0].Color); CH_Color[1] = new SolidBrush(CH_Pen[1].Color);
            CH_Color[2] = new SolidBrush(CH_Pen[2].Color); CH_Color[3] = new SolidBrush(CH_Pen[3].Color);
            MathWave_Color = new SolidBrush(MathWave_Pen.Color);

            CurNameSize_X = new Size(60, 30);
            // All cursor and channel label boxes start at the same spot left of the origin.
            // RePaint and AutoSet_OffsetY move them before they are drawn.
            CurRecf_X[0] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_X);
            CurRecf_X[1] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_X);
            CurNameSize_Y = new Size(60, 30);
            CurRecf_Y[0] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            CurRecf_Y[1] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            CH_Name_Recf[0] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            CH_Name_Recf[1] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            CH_Name_Recf[2] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            CH_Name_Recf[3] = new RectangleF(ConvertPoint(originPoint, -30, CursorCoord_Y[0] + 7), CurNameSize_Y);
            // Sixteen bit-trace label boxes, placed at the bit zero points that Testsc reports.
            for (int i = 0; i < 16; i++)
            {
                CH_Bit_Name_Recf[i] = new RectangleF(Testsc.Get_CH_BitZeroPoint(i), CurNameSize_Y);
                CH_Bit_Name[i] = i.ToString() + CH_Zero_Dir[1];
            }

            //初始化数据队列与数组
            int ii = 0;
            // Pads the static queues with zeros and clears index ii of every ring. The loop stops
            // when quedata3 holds 16777216 items, so the rings are touched only on the run that
            // fills the queue.
            while (quedata3.Count < dataCountMax)
            {
                quedata2.Enqueue(0);//定义这个queue时，有16777216个0插在最前面
                quedata3.Enqueue(0);
                ShowDatAry[0][ii] = 0;
                CacheDatAry[0][ii] = 0;
                ShowDatAry[1][ii] = 0;
                CacheDatAry[1][ii] = 0;
                ShowDatAry[2][ii] = 0;	//CH1-CH2=CH3
                CacheDatAry[2][ii] = 0;
                ShowDatAry[3][ii] = 0;
                CacheDatAry[3][ii] = 0;
                ii++;
            }
            // Painting goes to an off-screen buffer first, so the full black fill and the traces
            // RePaint draws appear together.
            SetStyle(ControlStyles.DoubleBuffer, true);  //双缓冲，实现绘图
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);  //重绘消息中进行绘图
            Invalidate();  //强制控件重绘
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void	WaveDataClear()
	    {
		    // Zeroes every sample in all four cache and display rings (16777216 each), resets all
		    // ring positions and counters, then tells both plots that no memory is in use. The
		    // loop length follows CacheDatAry[i], so ScopeInit must have run, and MemoryFree must
		    // not have run since.
		    for(int i=0; i<CH_NUM_MAX;i++)
		    {
			    for(int j=0;j<CacheDatAry[i].Length;j++)
			    {
				    CacheDatAry[i][j] = 0;
				    ShowDatAry[i][j] = 0;
			    }
		    }
		    ShowDatIndex_Start=0;
		    ShowDatIndex_End=0;
		    CacheDatIndex_Start=0;
		    CacheDatIndex_End=0;
		    NeedCopyNum=0;
		    MemoryUsedNum=0;
		    Testsc.Set_MemoryUsedNum(MemoryUsedNum);
		    ZoomTest.Set_MemoryUsedNum(MemoryUsedNum);

	    }

        private int dataCount;

        //将输入的Point坐标按照输入x，y移动。
        private PointF ConvertPoint(PointF point, float x, float y)
        {
            // Shifts right by x and up by y in screen terms, because screen Y grows downward:
            // (100, 200) with x = −30 and y = 7 gives (70, 193).
            PointF temp = point;
            temp.X = temp.X + x;
            temp.Y = temp.Y - y;


            return temp;
        }
        //手动刷新画布函数
        public void TriggerPaint()
        {
            // Only queues a repaint; drawing happens later in RePaint.
            Invalidate();
        }

        //主程序刷新函数
        public void RePaint(Object sender, PaintEventArgs e)
        {
            // Renders one frame in a fixed order: layout, label positions, overview strip, grid,
            // traces, cursors, border, peak markers, then timing. Layout must come first, because
            // every later coordinate is read from Testsc after CoordParaUpdata. The start
            // time-of-day text is taken here for the RunTime measure at the end.
            string startstimesting = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss\.fffffff");

            // 画出背景图

	
            e.Graphics.FillRectangle(Brushes.Black, e.Graphics.ClipBounds);

            // With the overview on, the top 18% of the panel holds the strip and the main plot
            // gets the lower 82%. For a 500-pixel-high panel, that is a 90-pixel strip and a plot
            // starting at y 90 with height 410.
            if(ZoomTest.Get_ZoomEnableFlg())  //开启缩略窗口时，上方显示小窗口波形
            {
                Rectangle Rec = new Rectangle(0, (int)(Height * 0.18), Width, (int)(Height * 0.82)); //can get from window  parameter
                Rectangle MiniRec = new Rectangle(0, 0, Width, (int)(Height * 0.18)); //can get from window  parameter

                Testsc.CoordParaUpdata(Rec, 0.5f); //update the parameter.
                ZoomTest.CoordParaUpdata(MiniRec, 0.5f); //update the parameter.
            }
            else
            {
                Rectangle Rec = new Rectangle(0, 0, Width, Height); //can get from window

                Testsc.CoordParaUpdata(Rec, 0.5f); //update the parameter.
           
            }

 

            //放在前面，以免放大缩小使坐标紊乱
            startPoint = Testsc.Get_CanvasStarPoint(); //canvas point 
            originPoint = Testsc.Get_CoordOriginPoint(); //oridinate point
            Slength_X = Testsc.Get_Slength().X; //左开右闭
            Slength_Y = Testsc.Get_Slength().Y;
            Slength_Y_Half = Slength_Y / 2;


            // Gain relative to the init size. Cursor values and vertical drag divide by it, so one
            // data unit keeps its meaning after a resize.
            ShowWindowGain_X = Slength_X / Ref_Slength_X;
            ShowWindowGain_Y = Slength_Y / Ref_Slength_Y;

            // Refreshes the zero-line positions and label boxes of every channel before anything
            // is drawn.
            AutoSet_OffsetY();


            //小窗口绘制
            if (ZoomTest.Get_ZoomEnableFlg())
            {
   
                 // 缩略框绘制--BorderPara
                 ScopeGraphic.BorderPara Coord2; //坐标系小窗口
                 Coord2 = ZoomTest.Get_CoordBorderPoint();
                 Pen borderPen2 = new Pen(Color.FromArgb(108, 108, 108), 2);

                 e.Graphics.DrawLine(borderPen2, Coord2.L_Dn, Coord2.R_Dn);  //横线，从左到右
                 e.Graphics.DrawLine(borderPen2, Coord2.L_Up, Coord2.R_Up); //横线，从左到右
                 e.Graphics.DrawLine(borderPen2, Coord2.L_Dn, Coord2.L_Up);  //竖线，从下到上
                 e.Graphics.DrawLine(borderPen2, Coord2.R_Dn, Coord2.R_Up);  //竖线，从下到上
                 borderPen2.Dispose();


                 //锁定操作区显示
                 if (ZoomTest.Get_ZoomMode() == 1)
                 {
                     ZoomTest.Set_ShowDataCount(dataCountMax);	//将数据显示长度锁定到全部
                 }
                 else
                 {
                     ZoomTest.Set_ShowDataCount_AutoUpdata(Testsc.Get_dataCount()); //ZoomTest数据量同步所到
                 }

                 ZoomTest.Set_MemoryUsedNum(Testsc.MemoryUsedNum);
                 // The strip's frame rectangle marks the part of the ring the main plot shows,
                 // taken from its X offset and sample count.
                 ZoomTest.ZoomBorder_Updata(Testsc.Get_OffsetX(), Testsc.Get_dataCount()); //偏移，数据量
                 //同步小窗口参数
                 for (int i = 0; i < CH_NUM_MAX; i++)
                 {
                     // Copies each channel's vertical offset and per-division value from the main
                     // plot, so the strip traces line up with it.
                     ZoomTest.OffsetY_Updata(i, Testsc.Get_OffsetY(i));
                     ZoomTest.Set_DrawStepY_ForInvStep(i, Testsc.Get_ShowScaleCount_Y(i));
                 }
                 int ij;
                 for (int j = 0; j < CH_NUM_MAX; j++)//数据通道号排序CH1，CH2，CH3，CH4
                 {
                     ij = CH_WaveShowEquen[j];			//更新后的显示通道号
                     // A fresh 1-pixel pen per channel, so the strip stays thin whatever width
                     // Set_WaveLineSize gave the main pen. It is disposed at the end of each pass.
                     Pen CH_Temp_Pen = new Pen(CH_Pen[ij].Color, 1); //由通道号给每个画笔赋值
                     if (CH_ShowEanble[ij])
                     {
                         TempPointFList_Zoom[ij].Clear();//清空点集合，与该CH通道集合对应
                         ZoomTest.ShowDataProscess_Test(TempPointFList_Zoom[ij], ShowDatAry[ij], ShowDatIndex_End, ij);
                         //TempPointFList_Zoom[ij]：临时存储ij通道数据波形；ShowDatAry[ij]：需要显示的数据的数组;	ij:当前指向CH1，CH2，CH3,或CH4中的哪一个
                         PointF[] Templist = TempPointFList_Zoom[ij].ToArray();
                         ShowWaveLine(Templist, e, CH_Temp_Pen); //以数组的形式，按照给定的画笔，做矢量波形图


                         //显示通道号
                         e.Graphics.DrawString(CH_Name[ij], ShowNameFot, CH_Color[ij], Zoom_CH_Name_Recf[ij]);
                     }
                     CH_Temp_Pen.Dispose();//释放该资源
                 }

                 // The dashed white frame marks the main plot's span inside the strip.
                 ScopeGraphic.BorderPara Zoom_ZoomRec = ZoomTest.Get_ZoomBorderPoint();//缩略框信息
                 Pen borderPen3 = new Pen(Color.FromArgb(255, 255, 255), 2);//白色档位调整框
                 borderPen3.DashPattern = new float[] { 2, 1 };

                 e.Graphics.DrawLine(borderPen3, Zoom_ZoomRec.L_Dn, Zoom_ZoomRec.R_Dn);  //minibox横线，从左到右
                 e.Graphics.DrawLine(borderPen3, Zoom_ZoomRec.L_Up, Zoom_ZoomRec.R_Up); //minibox横线，从左到右
                 e.Graphics.DrawLine(borderPen3, Zoom_ZoomRec.L_Dn, Zoom_ZoomRec.L_Up);  //minibox竖线，从下到上
                 e.Graphics.DrawLine(borderPen3, Zoom_ZoomRec.R_Dn, Zoom_ZoomRec.R_Up);  //minibox竖线，从下到上
                 borderPen3.Dispose();
             }


            //画刻度首
            for (int i = 1; i < Testsc.Get_LineScaleCount(); i++)
            {
                ScopeGraphic.Line LineScaleTemp = Testsc.Get_LineScalePointF(i);//横坐标格点信息
                if (i == Testsc.Get_LineScaleCount() / 2)
                {
                    TablePen_Thin.Width = 2;
                }
                else
                {
                    TablePen_Thin.Width = 1;
                }
                e.Graphics.DrawLine(TablePen_Thin, LineScaleTemp.Left_P, LineScaleTemp.Right_P);//画横坐标的格点
            }

            //画竖刻度
            for (int i = 1; i < Testsc.Get_VerticalScaleCount(); i++)
            {
                ScopeGraphic.VerticalLine VerticalScaleTemp = Testsc.Get_VerticalScalePointF(i);
                if (i == Testsc.Get_VerticalScaleCount() / 2)
                {
                    TablePen_Thin.Width = 2;
                }
                else
                {
                    TablePen_Thin.Width = 1;
                }
                e.Graphics.DrawLine(TablePen_Thin, VerticalScaleTemp.Up_P, VerticalScaleTemp.Dn_P);
            }

            //画波形
            int iii;
            // Channels are drawn in CH_WaveShowEquen order, so the selected one, placed last, is
            // painted over the others.
            for (int ii = 0; ii < CH_NUM_MAX; ii++)
            {		//CH_WaveShowEquen[i]默认为i 
                iii = CH_WaveShowEquen[ii];		//按显示顺序取出通道号
                if (CH_ShowEanble[iii])
                {		//通道使能时显示波形
                    if (DataType[iii] != 2)
                    {
                        if (DataPointShowEnable[iii])
                        {		//显示采样点
                            TempLinePointFList[iii].Clear();//清空点集合，它与该CH通道集合对应
                            TempDataPointList.Clear();
                         
                            // Fills both the trace points and the sample centers for this channel
                            // from the display ring, ending at ShowDatIndex_End.
                            Testsc.ShowDataProscess_With_Point(TempLinePointFList[iii], TempDataPointList, ShowDatAry[iii], ShowDatIndex_End, iii);
                            //TempLinePointFList[iii]：临时存储ij通道数据波形；ShowDatAry[iii]：需要显示的数据的数组;	iii:当前指向CH1，CH2，CH3,或CH4中的哪一个
                           
                            PointF[] Templist = TempLinePointFList[iii].ToArray();
                            RectangleF[] TempPointsList = new RectangleF[TempDataPointList.Count];
                            // Each square is placed at its center minus half its side; a center of
                            // (50, 80) with side 4 gives a square starting at (48, 78).
                            for (int j = 0; j < TempDataPointList.Count; j++)
                            {
                                TempPointsList[j].Location = PointF.Add(TempDataPointList[j], PointLocationSizeF[iii]);//point矢量
                                TempPointsList[j].Size = PointFSize[iii];
                            }

                            // An exception from any of these three drawing calls is caught and
                            // dropped. That channel can then lose its label and squares for this
                            // frame, while the other channels still draw.
                            try
                            {
                                ShowWaveLine(Templist, e, CH_Pen[iii]);
                                //以数组的形式，按照给定的画笔，做矢量波形图

                                //显示通道号
                                e.Graphics.DrawString(CH_Name[iii], ShowNameFot, CH_Color[iii], CH_Name_Recf[iii]);
                                e.Graphics.FillRectangles(CH_Pen[iii].Brush, TempPointsList);
                            }
                            catch
                            {
                                ;
                            }
                        }
                        else
                        {//采样点显示没有被打开时
                            TempLinePointFList[iii].Clear();
                            Testsc.ShowDataProscess_Test(TempLinePointFList[iii], ShowDatAry[iii], ShowDatIndex_End, iii);
                            //TempLinePointFList[ij]：临时存储ij通道数据波形；ShowDatAry[ij]：需要显示的数据的数组;	ij:当前指向CH1，CH2，CH3,或CH4中的哪一个

                            PointF[] Templist = TempLinePointFList[iii].ToArray();
                            ShowWaveLine(Templist, e, CH_Pen[iii]); //以数组的形式，按照给定的画笔，做矢量波形图

                            //显示通道号
                            e.Graphics.DrawString(CH_Name[iii], ShowNameFot, CH_Color[iii], CH_Name_Recf[iii]); //以CH_Color[iii]画刷显示CH_Name[iii](CH1,...,CH4)通道
                        }
                    }
                    else	//DataType为2时，按位显示通道
                    {
                         // Sixteen fresh lists per paint, one per bit. ShowDataProscess_Bit fills
                         // them, and only bits whose flag in DispBitPara is non-zero are drawn,
                         // each in the channel's color.
                         List<PointF>[] temp=new List<PointF>[16];
                         for (int i = 0; i < 16; i++)
                         {
                             temp[i] = new List<PointF>();
                         }
                         Testsc.ShowDataProscess_Bit(temp, ShowDatAry[iii], ShowDatIndex_End, iii);

                         for (int i = 0; i < 16; i++)
                         {
                             if (Testsc.DispBitPara[iii].FalgBitNum[i] != 0)
                             {
                                 PointF[] Templist = temp[i].ToArray();
                                 ShowWaveLine(Templist, e, CH_Pen[iii]);
                                 e.Graphics.DrawString(CH_Bit_Name[i], ShowNameFot, CH_Color[iii],  CH_Bit_Name_Recf[i]);
                             }
                         }
                    }
                }
            }

            //画光标
            if (CursorEnable)
            {
                // Each of the two cursor indices is handled on its own. A Y line draws only when
                // at least one Y cursor is chosen and this cursor is not in follow mode.
                for (int i = 0; i < 2; i++)
                {
                    if (CursorChosFlg_Y[0] || CursorChosFlg_Y[1]) //0，1光标
                    {
                        if (CursorMode_Y[i] != 1)
                        {
                            ScopeGraphic.Line YCursorTemp = Testsc.Cursor_Y[i];
                            CurRecf_Y[i].Location = ConvertPoint(YCursorTemp.Left_P, -32, 7);
                            // Cursor labels use the selected channel's brush.
                            e.Graphics.DrawString(CursorName_Y[i], ShowNameFot, CH_Color[CH_ChoosingNum], CurRecf_Y[i]); //绘制0，1标志框
                            e.Graphics.DrawLine(CursorPen, YCursorTemp.Left_P, YCursorTemp.Right_P);  //画光标线
                        }
                    }
                    if (CursorChosFlg_X[0] || CursorChosFlg_X[1])
                    {
                        ScopeGraphic.VerticalLine XCursorTemp = Testsc.Cursor_X[i];
                        CurRecf_X[i].Location = ConvertPoint(XCursorTemp.Dn_P, -5, -2);
                        e.Graphics.DrawString(CursorName_X[i], ShowNameFot, CH_Color[CH_ChoosingNum], CurRecf_X[i]); //绘制X名称
                        e.Graphics.DrawLine(CursorPen, XCursorTemp.Dn_P, XCursorTemp.Up_P);

                        // Follow mode reads the selected channel's TempLinePointFList. The trace
                        // pass above fills it only when that channel was drawn as a normal line in
                        // this frame; otherwise it holds points from an earlier frame.
                        if (CursorMode_Y[i] == 1)  //Y光标跟随X光标与波形的交点
                        {
                            int CursorPointLenth = TempLinePointFList[CH_ChoosingNum].Count();
                            SizeF CursorRecfSize = new SizeF(6, 6);//小框长宽

                            RectangleF CursorPointRecf = new RectangleF(0, 0, CursorRecfSize.Width * 2, CursorRecfSize.Height * 2);
                            // At least 3 points are needed; the spacing below divides by (count -
                            // 3), or takes half the span for exactly 3, and assumes the points
                            // between the first and last are evenly spaced.
                            if (CursorPointLenth > 2)
                            {
                                float CursorPointY;
                                if (XCursorTemp.Dn_P.X < TempLinePointFList[CH_ChoosingNum][0].X)//X轴光标在分析数据X左区域
                                {
                                    CursorPointY = TempLinePointFList[CH_ChoosingNum][0].Y;
                                    CursorPointRecf.Location = PointF.Subtract(TempLinePointFList[CH_ChoosingNum][0], CursorRecfSize);
                                }
                                else if (XCursorTemp.Dn_P.X > TempLinePointFList[CH_ChoosingNum][CursorPointLenth - 1].X)//X轴光标在分析数据X右区域
                                {
                                    CursorPointY = TempLinePointFList[CH_ChoosingNum][CursorPointLenth - 1].Y;
                                    CursorPointRecf.Location = PointF.Subtract(TempLinePointFList[CH_ChoosingNum][CursorPointLenth - 1], CursorRecfSize);
                                }
                                else//X轴光标在分析数据X区域内
                                {
                                    // Spacing is measured between the second and the
                                    // second-to-last point. For points at X 10, 20, 30, 40, 50 it
                                    // is (40 − 20) / 2 = 10, and a cursor at 33 maps to round(13 /
                                    // 10 + 1) = 2, the point at X 30.
                                    float tempScal = (TempLinePointFList[CH_ChoosingNum][CursorPointLenth - 2].X - TempLinePointFList[CH_ChoosingNum][1].X) 
                                        / (CursorPointLenth - 3);
                                    if (CursorPointLenth == 3) tempScal = (TempLinePointFList[CH_ChoosingNum][2].X - TempLinePointFList[CH_ChoosingNum][0].X) / 2;
                                    int ii = (int)Math.Round((XCursorTemp.Dn_P.X - TempLinePointFList[CH_ChoosingNum][1].X)/tempScal+1);
                                    // Clamped so that rounding near either end cannot step outside
                                    // the list.
                                    ii = DataProcess.Limit(ii, 0, CursorPointLenth-1);

                                    CursorPointY = TempLinePointFList[CH_ChoosingNum][ii].Y;

                                    float tempoffset = TempLinePointFList[CH_ChoosingNum][ii].X;
                                    {
                                        CursorPointRecf.Location = new PointF(tempoffset - CursorRecfSize.Width, CursorPointY - CursorRecfSize.Height);
                                    }
                                }
                                // The Y cursor moves to the found point's Y and its saved
                                // coordinate is updated, so a later drag starts from there.
                                Testsc.Set_Y_CursorParam_FllowCursorX(i, CursorPointY);//Y光标一直跟随X光标所在的波形点
                                Testsc.Y_CursorCoord_Save();  //Y光标坐标历史更新

                                ScopeGraphic.Line RelativeCursor = Testsc.Cursor_Y[i];

                                CurRecf_Y[i].Location = ConvertPoint(RelativeCursor.Left_P, -32, 7);
                                e.Graphics.DrawString(CursorName_Y[i], ShowNameFot, CH_Color[CH_ChoosingNum], CurRecf_Y[i]); //绘制0，1标志框
                                e.Graphics.DrawLine(CursorPen, RelativeCursor.Left_P, RelativeCursor.Right_P);  //画光标线

                                // A white 12-pixel square centered on the matched trace point.
                                e.Graphics.DrawRectangle(WitePen, CursorPointRecf.X, CursorPointRecf.Y, CursorPointRecf.Width, CursorPointRecf.Height);
                            }
                        }
                    }
                }
            }

            //画出边框线
            ScopeGraphic.BorderPara CoordRec = Testsc.Get_CoordBorderPoint();
            e.Graphics.DrawLine(TablePen, CoordRec.L_Dn, CoordRec.R_Dn);  //横线，从左到右
            e.Graphics.DrawLine(TablePen, CoordRec.L_Up, CoordRec.R_Up); //横线，从左到右
            e.Graphics.DrawLine(TablePen, CoordRec.L_Dn, CoordRec.L_Up);  //竖线，从下到上
            e.Graphics.DrawLine(TablePen, CoordRec.R_Dn, CoordRec.R_Up);  //竖线，从下到上


            //画出峰峰值指示光标
            if (DisplayPeakPoint)
            {
                // Max and min markers for the selected channel. Each gets a dashed line across the
                // plot at its Y and a 20-pixel white square centered on the point, using the
                // coordinates that Testsc.Get_PeakPara returns.
                int tempChNUm = CH_ChoosingNum;
                SizeF CursorRecfSize = new SizeF(10, 10);//形状大小

                RectangleF CursorPointRecf = new RectangleF(0, 0, CursorRecfSize.Width * 2, CursorRecfSize.Height * 2);

                float tempOffsetY = Testsc.Get_PeakPara(tempChNUm).Max_Coord_Y;
                float tempOffsetX = Testsc.Get_PeakPara(tempChNUm).Max_Coord_X;
                CursorPointRecf.Location = new PointF(tempOffsetX - CursorRecfSize.Width, tempOffsetY - CursorRecfSize.Height);//以中心为方框
                e.Graphics.DrawLine(MesanPen, CoordRec.L_Dn.X, tempOffsetY, CoordRec.R_Dn.X, tempOffsetY);
                e.Graphics.DrawRectangle(WitePen, CursorPointRecf.X, CursorPointRecf.Y, CursorPointRecf.Width, CursorPointRecf.Height);

                tempOffsetY = Testsc.Get_PeakPara(tempChNUm).Min_Coord_Y;
                tempOffsetX = Testsc.Get_PeakPara(tempChNUm).Min_Coord_X;
                CursorPointRecf.Location = new PointF(tempOffsetX - CursorRecfSize.Width, tempOffsetY - CursorRecfSize.Height);
                e.Graphics.DrawLine(MesanPen, CoordRec.L_Dn.X, tempOffsetY, CoordRec.R_Dn.X, tempOffsetY);  //画峰值光标指示线，从左到右
                e.Graphics.DrawRectangle(WitePen, CursorPointRecf.X, CursorPointRecf.Y, CursorPointRecf.Width, CursorPointRecf.Height);
            }

            // Paint time comes from the time-of-day text: Substring(6, 10) takes the seconds field
            // with its fraction. If the paint crosses a minute boundary, a minute is added back.
            string endsstimesting = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss\.fffffff");
            string starsssss = startstimesting.Substring(6,10);
            string endgssss = endsstimesting.Substring(6, 10);
            // Seconds with their fraction, such as "12.3456789", parsed with the invariant culture
            // so the dot is read as the decimal separator whatever the system locale.
            float starsssss2 = (float)Convert.ToDouble(starsssss, System.Globalization.CultureInfo.InvariantCulture);
            float endgssss2 = (float)Convert.ToDouble(endgssss, System.Globalization.CultureInfo.InvariantCulture);
            RunTime = endgssss2 - starsssss2;
            if (RunTime < 0) RunTime += 60;
        }

        /// <summary>
        /// 向缓存数据组里添加当前次采集的CHx_MAX个数据
        /// </summary>
        /// <param name="data"></param>
	    public int CacheDataInput(int[] data)
	    {
		    // Stores one sample per channel at the shared cache position and returns 0. It refuses
		    // with 1 while ScopeDataUpdata holds DataLockFlag, leaving the sample to the caller.
		    // Channels 0 and 1 take data[0] and data[1], so data needs at least two entries.
		    // Channel 2 takes the next Def.ConstTestTable value, and channel 3 is derived later in
		    // DataCacheToShow_Round.
		    if(DataLockFlag==0)
		    {
			    CacheDataInput_RoundSave(CacheDatAry[0],data[0]);
			    CacheDataInput_RoundSave(CacheDatAry[1],data[1]);
			    // The index advances before use, so the first call reads entry 1, and it wraps to
			    // 0 after the last entry.
			    DataSysnTest_Num++;
			    if(DataSysnTest_Num>=Def.ConstTestTable.Length)
				    DataSysnTest_Num=0;
		        CacheDataInput_RoundSave(CacheDatAry[2],Def.ConstTestTable[DataSysnTest_Num]);
		        // All channels share one write position, moved only after every channel has been
		        // written.
		        CacheDatIndex_End = (CacheDatIndex_End + 1) & DatCntRoundConst;
		        NeedCopyNum++;
		        return 0;
		    }
		    else
		    {
			    return 1;
		    }
	    }
        /// <summary>
        /// Set to 1 while ScopeDataUpdata is waiting or copying and 0 otherwise; CacheDataInput
        /// checks it before writing.
        /// </summary>
        private int DataLockFlag;
        /// <summary>
        /// 获取当前数据组是否被占用标记
        /// </summary>
        /// <returns></returns>
	    public int Get_DataLockFlag()
	    {
		    return DataLockFlag;
	    }
        /// <summary>
        /// Copies the queue items in order into arr starting at index 0, setting DataLockFlag to 1
        /// on each item. arr must be at least as long as the queue.
        /// </summary>
        private void QueToArray(Queue<int> que, int[] arr)
        {
            int ii = 0;
            foreach (int each in que)
            {
                DataLockFlag = 1;
                arr[ii] = each;
                ii++;
            }
        }

        private bool scopeRun;

        private int DataIndex;
        /// <summary>
        /// Ring position under the mouse, updated on every MouseMove and read by Get_IndexData.
        /// </summary>
        private int DataIndex_Round;//当前鼠标指向的数据
        //---------------------------数据刷新程序，输入数据显示
        public void ScopeDataUpdata()
        {
            // The lock makes CacheDataInput return 1 during the wait and the copy, so the cache
            // write position does not move under the copy. Pending samples are moved only while
            // scopeRun is true, but a repaint is requested either way.
            DataLockFlag = 1;
            DataProcess.Mini_Delay(10);

            if (scopeRun)
            {
                DataCacheToShow_Round(); //序列产生
            }
            Invalidate();//请求对控件的指定区域进行重绘，如果指定区域大于无效区域，区域会被扩大
            DataLockFlag = 0;
          
        }
        public float Get_RunTime()
        {
            return RunTime;
        }

        /// <summary>
        /// 获取当前示波器
        /// </summary>
        /// <returns></returns>
        public float Get_OffsetX()
        {
            return (float)Testsc.Get_OffsetX();
        }
        public void Set_OffsetX(float Offset)
        {
            // Splits the requested total into its drag part, keeping OffsetX = MoveOffsetX +
            // X_GainOffset, and makes that part the drag baseline so the next drag starts from it.
            // Testsc receives the same total.
            MoveOffsetX = Offset - X_GainOffset;
            Old_MoveOffsetX = MoveOffsetX;
            OffsetX = Offset;
            Testsc.OffsetX_Updata(Offset);

        }


        //设置X增益偏移的值
        public void Set_X_GainOffset(float Offset)
        {
            X_GainOffset = Offset;
        }

        //设置X方向上的步进
        public void Set_DrawStepX(float Step)
        {
            DrawStepX = Step;
        }

        //获取Y移动偏移值（指在鼠标操作下的值）
        public float Get_MoveOffsetY(int CH_Num)
        {
            return MoveOffsetY[CH_Num];
        }

        //设置Y移动偏移值（指在鼠标操作下的值）
        public void Set_OffsetY(int CH_Num, float Offset)
        {
            // Same split for one channel: the drag part becomes the new baseline, and Testsc
            // receives the total offset.
            MoveOffsetY[CH_Num] = Offset - Y_GainOffset[CH_Num];
            Old_MoveOffsetY[CH_Num] = MoveOffsetY[CH_Num];
            OffsetY[CH_Num] = Offset;
            Testsc.OffsetY_Updata(CH_Num, Offset);
        }

        //获取Y方向总偏移值（指增益偏移+移动偏移）
        public float Get_OffsetY(int CH_Num)
        {
            // Channel 0 reads its offset from Testsc, while the other channels return the local
            // OffsetY copy.
            if (CH_Num == 0)
            {
                return Testsc.Get_OffsetY(CH_Num);
            }
            else
            {
                return OffsetY[CH_Num];
            }
        }

        private void Set_Y_GainOffset(int CH_Num, float DrawStep, float WindowGain)
        {
            // Stores 0 whatever the arguments, so OffsetY equals MoveOffsetY after
            // HighTrackBar_Scroll.
            Y_GainOffset[CH_Num] = 0.0f;
        }
        //自动调整Y偏移
        private void AutoSet_OffsetY()
        {
            // For each channel, Testsc recomputes the gain offset and zero line, then the label is
            // placed. A normal channel gets its name plus the arrow state Testsc reports, 40
            // pixels left of and 7 above its zero point. A DataType 2 channel repositions all 16
            // bit labels, with bits 10–15 placed 7 pixels further left for their two-digit names.
            // The strip's zero points and labels are updated too when it is on.
            for (int ij = 0; ij < CH_NUM_MAX; ij++)
            {
                Testsc.Y_GainOffset_Updata(ij);
                Testsc.ZeroCoord_Y_Updata(ij);
                if (DataType[ij] != 2)
                {
                    CH_Name[ij] = CH_Name_Const[ij] + CH_Zero_Dir[Testsc.Get_CH_ZeroPoint_State(ij)]; //CH_Zero_Dir确定标志及通道位置
                    PointF tempPointF = Testsc.Get_CH_ZeroPoint(ij);
                    CH_Name_Recf[ij].Location = ConvertPoint(tempPointF, -40, 7);
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        CH_Bit_Name_Recf[i].Location = ConvertPoint(Testsc.Get_CH_BitZeroPoint(i), -26, 7);
                    }
                    for (int i = 10; i < 16; i++)
                    {
                        CH_Bit_Name_Recf[i].Location = ConvertPoint(Testsc.Get_CH_BitZeroPoint(i), -33, 7);
                    }
                }

                if (ZoomTest.Get_ZoomEnableFlg())
                {
                    ZoomTest.ZeroCoord_Y_Updata(ij);
                    PointF tempPointF2 = ZoomTest.Get_CH_ZeroPoint(ij);
                    Zoom_CH_Name_Recf[ij].Location = ConvertPoint(tempPointF2, -40, 7);
                }
            }
        }
        //根据偏移值设置绝对0坐标
        private void Set_ZeroCoord_Y(int CH_Num, float offset, float drawStepY, float Length_Y)
        {
            // Zero-line height is offset × pixel scale, clamped to [−Length_Y, Length_Y − 7]. With
            // Length_Y 200, a product of 250 clamps to 193 and gets the up arrow, and −250 clamps
            // to −200 and gets the down arrow. The label then sits 40 pixels left of the origin
            // and 7 above the zero line.
            ZeroCoordY[CH_Num] = offset * drawStepY;
            ZeroCoordY[CH_Num] = DataProcess.Limit(ZeroCoordY[CH_Num], -Length_Y, Length_Y - 7);
            if (ZeroCoordY[CH_Num] >= Length_Y - 7)	//箭头向上程序设置区域
            {
                CH_Name[CH_Num] = CH_Name_Const[CH_Num] + CH_Zero_Dir[0];
            }
            else if (ZeroCoordY[CH_Num] <= -Length_Y)	//箭头向下程序设置区域
            {
                CH_Name[CH_Num] = CH_Name_Const[CH_Num] + CH_Zero_Dir[2];
            }
            else
            {
                CH_Name[CH_Num] = CH_Name_Const[CH_Num] + CH_Zero_Dir[1];
            }
            CH_Name_Recf[CH_Num].Location = ConvertPoint(originPoint, -40, ZeroCoordY[CH_Num] + 7);
        }

        //设置Y方向上实际每个格子上的电压
        public void Set_DrawStepY(int CH_Num, float Step)
        {
            DrawStepY[CH_Num] = Step;
        }


        //设置光标参数
        public void Set_CursorParamFlg_Y(bool[] ChosFlg, int[] Mode)
        {
            CursorChosFlg_Y[0] = ChosFlg[0];
            CursorChosFlg_Y[1] = ChosFlg[1];
            CursorMode_Y[0] = Mode[0];
            CursorMode_Y[1] = Mode[1];
        }

        public void Set_CursorParam_X(bool[] ChosFlg, int[] Mode)
        {
            CursorChosFlg_X[0] = ChosFlg[0];
            CursorChosFlg_X[1] = ChosFlg[1];
            CursorMode_X[0] = Mode[0];
            CursorMode_X[1] = Mode[1];
        }
        //横向光标需要单独取出来说
        private void Set_Y_CursorParam(int CurNum, float CurorMove)
        {
            // Position is the baseline from the last MouseUp plus the total drag, clamped to ±
            // half the plot height. Value is −OffsetY + position / (DrawStepY × gain) for the
            // selected channel: position 50, DrawStepY 0.5, gain 1 and OffsetY 20 give 80.
            CursorCoord_Y[CurNum] = CursorCoordOld_Y[CurNum] + 1 * CurorMove;
            CursorCoord_Y[CurNum] = DataProcess.Limit(CursorCoord_Y[CurNum], -Slength_Y_Half, Slength_Y_Half);
            CursorValue_Y[CurNum] = -OffsetY[CH_ChoosingNum] + CursorCoord_Y[CurNum] / (DrawStepY[CH_ChoosingNum] * ShowWindowGain_Y);
        }
        //纵向光标坐标+数值
        private void Set_X_CursorParam(int CurNum, float CurorMove)
        {
            // Same calculation for X, clamped to 0..Slength_X: position 200, DrawStepX 0.001, gain
            // 1 and OffsetX 1000 give 199000.
            CursorCoord_X[CurNum] = CursorCoordOld_X[CurNum] + 1 * CurorMove; //光标位置的坐标在CursorCoord_X[]里
            CursorCoord_X[CurNum] = DataProcess.Limit(CursorCoord_X[CurNum], 0, Slength_X);
            CursorValue_X[CurNum] = -OffsetX + CursorCoord_X[CurNum] / (DrawStepX * ShowWindowGain_X);
        }

        //设置数据个数
        public void Set_dataCount(int count)
        {
            // Changes the local count used for drag scaling; Testsc's count is set through the
            // wheel or the track bar.
            dataCount = count;
        }
        public int Get_dataCount()
        {
            return Testsc.Get_dataCount();
        }
        public void Set_DataIndex(int Index)
        {
            DataIndex = Index;
        }

        public int Get_IndexData(int CH_Num)
        {
            // Reads the display ring at the position last found under the mouse.
            return ShowDatAry[CH_Num][DataIndex_Round];
        }
		
        public int Get_Index()
        {
            return Testsc.Get_DisplayValueIndex_physical();
        }

        

        /// <summary>
        /// Starts a drag by recording the press point; MouseMove acts only while the flag is set.
        /// </summary>
        public void scopeVisioPlane_MouseDown(Object sender, MouseEventArgs e, int CH_Num)
        {

            IsMouseDownInForm = true;
            p = e.Location;//获取鼠标按下去时的坐标
		

        }
        /// <summary>
        /// Ends a drag by making the current positions the new baselines. With cursors enabled,
        /// those are the cursor coordinates; otherwise they are this channel's vertical offset and
        /// the horizontal offset, for each axis that is not locked. Without this step, the next
        /// drag would start from the old baseline and jump back.
        /// </summary>
        public void scopeVisioPlane_MouseUp(Object sender, MouseEventArgs e, int CH_Num)
        {
            IsMouseDownInForm = false;
            if (CursorEnable)
            {
                CursorCoordOld_Y[0] = CursorCoord_Y[0];
                CursorCoordOld_Y[1] = CursorCoord_Y[1];   //CursorCoordOld_Y鼠标抬起时，光标纵坐标刷成CursorCoord_Y值
                CursorCoordOld_X[0] = CursorCoord_X[0];
                CursorCoordOld_X[1] = CursorCoord_X[1];   //CursorCoordOld_X鼠标抬起时，光标横坐标刷成CursorCoord_X值
                Testsc.Y_CursorCoord_Save();
                Testsc.X_CursorCoord_Save();
            }
            else
            {
                if (!VertAxisLockFlg)
                {
                    Old_MoveOffsetY[CH_Num] = MoveOffsetY[CH_Num];
                    Testsc.MoveOffsetY_Save(CH_Num);
                }
                if (!AbscAxisLockFlg)
                {
                    Old_MoveOffsetX = MoveOffsetX;
                    Testsc.MoveOffsetX_Save();
                }
            }
        }
     
        //鼠标移动函数
        public void scopeVisioPlane_MouseMove(Object sender, MouseEventArgs e, int CH_Num)
        {

            // While a button is held, each move recomputes positions from the total delta since
            // the press, added to the baselines saved at MouseUp. Y is inverted because screen Y
            // grows downward. With cursors enabled, the chosen cursors move; otherwise the
            // unlocked axes pan the view.
            if (IsMouseDownInForm)
            {

                int Move_difY;
                int Move_difX;
                if (CursorEnable)  //光标使能
                {
                    Move_difY = p.Y - e.Location.Y;  //纵轴光标等于按下时纵坐标-当前点纵坐标；
                    Move_difX = e.Location.X - p.X; //横轴光标坐标“T2-T1”

                    for (int i = 0; i < 2; i++)
                    {
                        if (CursorChosFlg_Y[i])
                        {
                            Set_Y_CursorParam(i, Move_difY);
                            if (CursorMode_Y[i] != 1)
                            {//CursorMode_Y默认为0
                                Testsc.Set_Y_CursorParam_ForMove(i, Move_difY);
                            }
                        }
                        if (CursorChosFlg_X[i])//=0(X1线)
                        {
                            Set_X_CursorParam(i, Move_difX);//刷新第i条线的坐标CursorCoord_X[i]
                            if (CursorMode_X[i] != 1)
                            {
                                Testsc.Set_X_CursorParam(i, Move_difX);
                            }
                        }
                    }
                }

                else//光标不使能
                {

                    if (!VertAxisLockFlg) //默认为false
                    {
                        Move_difY = p.Y - e.Location.Y;
                        // Vertical pan is 1.4 × pixel delta converted to offset units; dragging 10
                        // pixels up with DrawStepY 0.7 and gain 1 adds 20.
                        MoveOffsetY[CH_Num] = Old_MoveOffsetY[CH_Num] + 1.4f * Move_difY / (DrawStepY[CH_Num] * ShowWindowGain_Y);
                        OffsetY[CH_Num] = MoveOffsetY[CH_Num] + Y_GainOffset[CH_Num];
                        Testsc.MoveOffsetY_Updata(CH_Num, Move_difY);
                    }

                    if (!AbscAxisLockFlg)//默认为false
                    {
                        Move_difX = e.Location.X - p.X;

                        // Horizontal pan is in samples: dataCount × 1.5 × delta / plot width. With
                        // 1000 samples, 500 pixels and a 100-pixel drag, that adds 300. The total
                        // is then clamped to [−dataCount + 10, 16777216 − dataCount], and the drag
                        // part is recomputed from the clamped total.
                        MoveOffsetX = Old_MoveOffsetX + dataCount * (1.5f * Move_difX / Slength_X);
                        OffsetX = MoveOffsetX + X_GainOffset;
                        OffsetX = DataProcess.Limit(OffsetX, -dataCount + 10, dataCountMax - dataCount);
                        MoveOffsetX = OffsetX - X_GainOffset;
                        if (ZoomTest.Get_ZoomEnableFlg())
                        {
                            // A drag at or above the strip's bottom edge moves the other way,
                            // scaled by the integer ratio of strip count to main count. With
                            // counts of 16777216 and 1048576 the ratio is 16, so a 10-pixel drag
                            // becomes −160.
                            float temppoint = e.Location.Y;
                            PointF temppointF = ZoomTest.Get_CoordBorderPoint().L_Dn;
                           if (temppoint <= temppointF.Y)
                            {
                                int tempRate = Math.Max(Testsc.Get_dataCount(), 1);
                                Move_difX = -Move_difX * (ZoomTest.Get_dataCount() / tempRate);
                            }
                        }
                        Testsc.MoveOffsetX_Updata(Move_difX);
                    }

                }


                Invalidate();
            }
            //状态指示
            DataIndex_Round = Testsc.Get_DisplayValueIndex_Round(e.Location.X, ShowDatIndex_End);
        }



        //鼠标滚轮动作函数，改变标尺系数
        public int scopeVisioPlane_MouseWheel(int CtrlAxis, int DrawpChangeDir, int TimeStepTrack_Value)
        {
            // A non-zero CtrlAxis rescales the selected channel vertically; zero rescales time.
            // DrawpChangeDir > 0 divides the per-division or per-pixel value by the scale speed;
            // otherwise the value is multiplied. A result that crosses a table entry snaps to it,
            // so repeated steps land on table values. Returns the table index DataProcess.Sort
            // gives for the new value, and both branches push the value to Testsc.
            int returnValue = 0;
            float temp;
            int CH_predictNum = CH_ChoosingNum;

            

            if (CtrlAxis != 0)
            {
                    #region 标尺系数计算



                if (DrawpChangeDir > 0)//希望窗口看到更多的信号,减小标尺系数（对函数图而言）
                {
                    int jj = DataProcess.Sort(ConstDrawStepY_Table, Testsc.Get_ShowScaleCount_Y(CH_predictNum));
                    int kk = DataProcess.Limit(jj + 1, 0, ConstDrawStepY_Table.Length - 1);
                    float temp2 = Testsc.Get_ShowScaleCount_Y(CH_predictNum);
                    temp = temp2 / Y_ScaleSpeed;// 按缩放尺度减小每格电压

                    // Snaps when the divided value reaches the next table entry. With kk at 500, a
                    // current 600 gives 480 and snaps to 500, while a current 700 gives 560 and
                    // stays. At the last entry the value is kept, and only the index is recorded.
                    if (temp <= ConstDrawStepY_Table[kk])//standard table（垂直方向上每格显示的电压）
                    {//垂直方向
                        if (kk < ConstDrawStepY_Table.Length - 1)
                        {
                            temp = ConstDrawStepY_Table[kk];
                        }
                        CH_DrawStepY_TableChoose[CH_predictNum] = kk;
                    }
                    returnValue = DataProcess.Sort(ConstDrawStepY_Table, temp);
                    
                }
                else
                {
                    int jj = DataProcess.Sort(ConstDrawStepY_Table, Testsc.Get_ShowScaleCount_Y(CH_predictNum));
                    int kk = DataProcess.Limit(jj, 0, ConstDrawStepY_Table.Length - 1);
                    float temp2 = Testsc.Get_ShowScaleCount_Y(CH_predictNum);
                    temp = Y_ScaleSpeed * temp2;
                    // Zooming out snaps when the value grows past the entry at jj from below: with
                    // that entry 500, 450 × 1.25 = 562.5 becomes 500.
                    if (temp >= ConstDrawStepY_Table[jj] && temp2 < ConstDrawStepY_Table[jj])
                    {
                        temp = ConstDrawStepY_Table[jj];
                        CH_DrawStepY_TableChoose[CH_predictNum] = jj;

                    }
                    returnValue = DataProcess.Sort(ConstDrawStepY_Table, temp);
                }
                // Clamped to 0.1 … 5000000 before Testsc recomputes its Y gain offset.
                temp = DataProcess.Limit(temp, 0.1f, ConstDrawStepY_Table[0]);//ConstDrawStepY_Table[0]=5000000
                Testsc.Set_DrawStepY_ForInvStep(CH_predictNum, temp); //speed stand
                Testsc.Y_GainOffset_Updata(CH_predictNum);
                #endregion
            }
            else
            {
                if (DrawpChangeDir > 0)
                {
                    int jj = DataProcess.Sort(DrawStepX_Table, Testsc.Get_ShowScaleCount_X());
                    int kk = DataProcess.Limit(jj + 1, 0, DrawStepX_Table.Length - 1);
                    float temp2 = Testsc.Get_ShowScaleCount_X();
                    temp = temp2 / X_ScaleSpeed;
                    if (temp <= DrawStepX_Table[kk])
                    {//CH_DrawStepX_TableChoose横向放大反化设置
                        if (kk < DrawStepX_Table.Length - 1)
                        {
                            temp = DrawStepX_Table[kk];
                            jj = kk;
                        }
                        CH_DrawStepX_TableChoose = kk;
                    }
                    returnValue = DataProcess.Sort(DrawStepX_Table, temp);  //查到temp所在的元素序号
                }
                else
                {
                    int jj = DataProcess.Sort(DrawStepX_Table, Testsc.Get_ShowScaleCount_X());
                    jj = DataProcess.Limit(jj, 0, DrawStepX_Table.Length - 1);
                    float temp2 = Testsc.Get_ShowScaleCount_X();
                    temp = X_ScaleSpeed * temp2;
                    if (temp >= DrawStepX_Table[jj] && temp2 < DrawStepX_Table[jj])
                    {
                        temp = DrawStepX_Table[jj];
                        CH_DrawStepX_TableChoose = jj;
                    }
                    returnValue = DataProcess.Sort(DrawStepX_Table, temp);
                }
                // The upper limit is twice the largest table entry, 1000000 samples per pixel.
                // Testsc then recomputes its sample count and X gain, and both X cursor values are
                // recomputed without moving the cursors.
                temp = DataProcess.Limit(temp, 0.1f, DrawStepX_Table[0] * 2);
                Testsc.Set_DrawStepX_ForShowDataCont(temp);
                Testsc.dataCount_Updata(); //更新x长度
                Testsc.X_GainOffset_Updata();  //更新x的增益
                Set_X_CursorParam(0, 0);
                Set_X_CursorParam(1, 0);
            }

            Invalidate();//请求对控件的指定区域进行重绘，如果指定区域大于无效区域，区域会被扩大
            return returnValue;
        }

        //设置横坐标缩放尺度
        public void Set_X_ScaleSpeed(float Speed)
        {
            X_ScaleSpeed = Speed;
        }

        //设置纵坐标缩放尺度
        public void Set_Y_ScaleSpeed(float Speed)
        {
            Y_ScaleSpeed = Speed;
        }

        //TrackBar1,触发事件函数
        public void HighTrackBar_Scroll(int CH_Num, int Value, int Maximum, int Minimum)
        {
            // Value is an index into ConstDrawStepY_Table and must lie in 0–20. A value of 11
            // selects 1000 and sets DrawStepY to ScaleStepY / 1000. Both Y cursor values are
            // recomputed at their current positions.
            CH_DrawStepY_TableChoose[CH_Num] = Value; //选取表中要选中的纵标度(范围从0到table个数)
            int tempNum = CH_DrawStepY_TableChoose[CH_Num];
            ShowDrawStepY[CH_Num] = ConstDrawStepY_Table[tempNum];  //选中具体的小格标度（V/div）
            float tempDrawStepY = ScaleStepY / ShowDrawStepY[CH_Num]; //理论计算标尺系数下的
            DrawStepY[CH_Num] = tempDrawStepY;//设置当前实际每格电压

            Set_Y_GainOffset(CH_Num, DrawStepY[CH_Num], ShowWindowGain_Y);
            OffsetY[CH_Num] = MoveOffsetY[CH_Num] + Y_GainOffset[CH_Num];

            Set_Y_CursorParam(0, 0);  //纵光标坐标
            Set_Y_CursorParam(1, 0);  //纵光标坐标

            Testsc.Set_DrawStepY_ForInvStep(CH_Num, ConstDrawStepY_Table[tempNum]);
            Testsc.Y_GainOffset_Updata(CH_Num);

            Invalidate();
        }

        //横坐标标尺调整
        public void trackBar1_Scroll(int Value, int Maximum, int Minimum)
        {
            // Value indexes both DrawStepX_Table and DisplayFresh_Table, 0–17. Value 8 gives 1000
            // samples per pixel and DrawStepX 0.001; with Ref_Slength_X 800 that is a count of
            // 800000, X_GainOffset (16777216 − 800000) / 2 = 7988608, and interval 805. Value 0 on
            // 800 pixels would need 400000000 samples, so the count is capped at 16777216 and the
            // gain offset is 0.
            CH_DrawStepX_TableChoose = Value;
            DrawStepX = (float)1.0 / DrawStepX_Table[Value];  //设置每个数据所占的像素
            int TempdataCount = (int)(Ref_Slength_X / DrawStepX);
            if (TempdataCount > dataCountMax) TempdataCount = dataCountMax;
            TimerInterval = DisplayFresh_Table[Value];
            X_GainOffset = (dataCountMax - TempdataCount) / 2; //更新下次示波器显示数据量
            X_GainOffset = DataProcess.Limit(X_GainOffset, -dataCountMax, dataCountMax);
            OffsetX = MoveOffsetX + X_GainOffset;
            // The total offset is re-clamped for the new count, then split back so the drag
            // baseline keeps OffsetX = MoveOffsetX + X_GainOffset.
            OffsetX = DataProcess.Limit(OffsetX, -TempdataCount + 10, dataCountMax - TempdataCount);
            MoveOffsetX = OffsetX - X_GainOffset;
            Old_MoveOffsetX = MoveOffsetX;
            dataCount = TempdataCount;


            Testsc.Set_DrawStepX_ForShowDataCont(DrawStepX_Table[Value]);
            Testsc.dataCount_Updata();
            Testsc.X_GainOffset_Updata();

            Set_X_CursorParam(0, 0);
            Set_X_CursorParam(1, 0);
            Invalidate();

        }
        //CH1,CH2,CH3标尺系数
        public float Get_DrawStepY(int CH_Num)
        {

            // Returns Testsc's current per-division value, which the wheel may have left between
            // table entries.
            return Testsc.Get_ShowScaleCount_Y(CH_Num);
        }

        //通道使能函数
        public void Set_CH_ShowEanble(int CH_Num, bool Flg)
        {
            CH_ShowEanble[CH_Num] = Flg; //输入通道号，打开按键状态为true
        }

        public float Get_TimerInterval()
        {
            return TimerInterval;
        }

        //示波器停止-回看
        public void Set_CursorEnable(bool Flg)
        {
            CursorEnable = Flg;
        }

        //获取CH参数
        public float Get_Y_CursorValue(int CursorNum)
        {
            // Cursor values come from Testsc for the selected channel, not from the local
            // CursorValue_Y.
            return Testsc.Get_CursorValue_Y(CursorNum, CH_ChoosingNum);
        }
        public float Get_Y_CursorDelta()
        {
            float tempValue1 = Testsc.Get_CursorValue_Y(0, CH_ChoosingNum);
            float tempValue2 = Testsc.Get_CursorValue_Y(1, CH_ChoosingNum);
            return Math.Abs(tempValue1 - tempValue2);
        }
        public float Get_X_CursorValue(int CursorNum)
        {
            return Testsc.Get_CursorValue_X(CursorNum);
        }
        public float Get_X_CursorDelta()
        {
            return Math.Abs(Testsc.Get_CursorValue_X(0) - Testsc.Get_CursorValue_X(1));
        }

        //设置当前选中的CH
        public void Set_CH_ChoosingNum(int CH_Num)
        {//将选中的通道移到显示顺序的最后，使其绘制在最上层
            // Removes the channel from the draw order, shifts the later ones forward and appends
            // it at the end: order 0,1,2,3 with channel 1 chosen becomes 0,2,3,1. A number not in
            // the order leaves the order as it is but still becomes the chosen channel.
            CH_ChoosingNum = CH_Num;
            for (int i = 0; i < CH_NUM_MAX; i++)
            {
                if (CH_Num == CH_WaveShowEquen[i])
                {
                    for (int j = i; j < CH_NUM_MAX - 1; j++)
                    {
                        CH_WaveShowEquen[j] = CH_WaveShowEquen[j + 1];
                    } CH_WaveShowEquen[CH_NUM_MAX - 1] = CH_Num;

                    break;
                }
            }
        }
        public void Set_VertAxisLockFlg(bool flag)
        {
            VertAxisLockFlg = flag;
        }
        public void Set_AbscAxisLockFlg(bool flag)
        {
            AbscAxisLockFlg = flag;
        }
        public Color Get_CH_Color(int CH_Num)
        {
            return CH_Pen[CH_Num].Color;
        }
        public void Set_CH_Color(int CH_Num, Color Col)
        {
            // Changes the shared pen and brush objects, so the new color applies to that channel's
            // traces, labels and cursor labels.
            CH_Pen[CH_Num].Color = Col;
            CH_Color[CH_Num].Color = Col;
        }

        public void MemoryFree()
        {
            // Drops the sample arrays. ScopeInit must run again before WaveDataClear, data input
            // or painting, all of which index these arrays.
            arrScope3 = null;
            this.ShowDatAry[0] = null;
            this.ShowDatAry[1] = null;
            this.ShowDatAry[2] = null;
            this.ShowDatAry[3] = null;
            this.CacheDatAry[0] = null;
            this.CacheDatAry[1] = null;
            this.CacheDatAry[2] = null;
            this.CacheDatAry[3] = null;
        }



        /// <summary>
        /// 按点组画出波形折线
        /// </summary>
        /// <param name="ArrayP"></param>
        /// <param name="e"></param>
        /// <param name="pen"></param>
        private void ShowWaveLine(PointF[] ArrayP, PaintEventArgs e, Pen pen)
        {
            // Fewer than two points draws nothing. Pens under 2 wide draw the whole polyline in
            // one call, while wider pens draw each segment on its own.
            if (ArrayP.Length >= 2)
            {
                if (pen.Width < 2)//通道波形粗细小于2时整体连线
                {
                    e.Graphics.DrawLines(pen, ArrayP);//画连线：画笔，点组
                    return;
                }
                e.Graphics.DrawLine(pen, ArrayP[0], ArrayP[1]);//画第一根线：用CH_Pen画笔
                for (int i = 1; i < ArrayP.Length; i++) //逐段画线：用CH_Pen画笔
                {
                    e.Graphics.DrawLine(pen, ArrayP[i - 1], ArrayP[i]); //从（第n-1点）到（第n点）画第n条线
                }
            }
        }

	    private void CacheDataInput_RoundSave(int[] DatArray,int data)
	    {
		    // Writes at the shared write position without moving it; CacheDataInput advances the
		    // position after all channels are written.
		    DatArray[CacheDatIndex_End]=data;//这里CacheDatIndex_End值一直不动
        }
	    /// <summary>
	    /// Copies pending samples from the cache rings to the display rings, oldest first. The
	    /// count is read once at the start and only that snapshot is subtracted, so samples added
	    /// during the copy stay pending for the next call. With 5 pending, five entries are copied,
	    /// ShowDatIndex_End advances by 5, and MemoryUsedNum grows by 5, up to 16777216.
	    /// </summary>
	    private void DataCacheToShow_Round()
	    {
		    int NeedCopy=NeedCopyNum;
		    // A full ring's worth (16777216) masks to 0, so it is added back and the whole ring is
		    // copied.
		    int NeedCopy_Const=NeedCopyNum&DatCntRoundConst;
		    if(NeedCopyNum>=dataCountMax)
			    NeedCopy_Const+=dataCountMax;
		    int RemainNum = dataCountMax-NeedCopy_Const;
		    RemainNum = DataProcess.Limit(RemainNum, 0, DatCntRoundConst);
		    DataProcess.Limit(NeedCopy_Const, 0, dataCountMax);
		    for(int i=0;i<NeedCopy_Const;i++)
		    {
			    DataLockFlag=1;
			    ShowDatAry[0][ShowDatIndex_End] = CacheDatAry[0][CacheDatIndex_Start];
			    tp1 = ShowDatAry[0][ShowDatIndex_End];
			    ShowDatAry[1][ShowDatIndex_End] = CacheDatAry[1][CacheDatIndex_Start];
			    tp2 = ShowDatAry[1][ShowDatIndex_End];
			    ShowDatAry[2][ShowDatIndex_End] = CacheDatAry[2][CacheDatIndex_Start];
			    // Display channel 3 is computed as channel 2 minus channel 1, not taken from the
			    // cache.
			    ShowDatAry[3][ShowDatIndex_End] = ShowDatAry[2][ShowDatIndex_End] - ShowDatAry[1][ShowDatIndex_End];
			    CacheDatIndex_Start = (CacheDatIndex_Start + 1) & DatCntRoundConst;
			    ShowDatIndex_End = (ShowDatIndex_End + 1) & DatCntRoundConst;
		    }
		    NeedCopyNum-=NeedCopy;
		    MemoryUsedNum+=NeedCopy;
		    MemoryUsedNum= DataProcess.Limit(MemoryUsedNum,0,dataCountMax);
		    Testsc.Set_MemoryUsedNum(MemoryUsedNum);
	    }

        // 波形显示窗口设置部分
        /// <summary>
        /// 设置显示的数据类型
        /// </summary>
        /// <param name="CH_Num"></param>
        /// <param name="Type"></param>
	    public void Set_DataType(int CH_Num,int Type)
	    {
		    DataType[CH_Num]=Type;
	    }

	    public int Get_DataType(int CH_Num)
	    {
		    return DataType[CH_Num];
	    }

        /// <summary>
        /// 设置是否显示数据点
        /// </summary>
        /// <param name="CH_Num"></param>
        /// <param name="Flg"></param>
	    public void Set_DataPointShowEnable(int CH_Num,bool Flg)
	    {
		
		    DataPointShowEnable[CH_Num] = Flg;
	    }

	    public bool Get_DataPointShowEnable(int CH_Num)
	    {
		    return DataPointShowEnable[CH_Num];
	    }

	    public void Set_PointFSize(int CH_Num,int Size)
	    {
		    // −Size/2 truncates, so a size of 5 gives an offset of −2, and the square spans 2
		    // pixels before the point and 3 after it.
		    PointFSize[CH_Num].Height = (float)Size;
		    PointFSize[CH_Num].Width = (float)Size;

		    PointLocationSizeF[CH_Num].Height =(float)(-Size/2);
		    PointLocationSizeF[CH_Num].Width =(float)(-Size/2);
        }

        // 波形显示窗口设置部分
        public int Get_PointFSize(int CH_Num)
        {
            return (int)PointFSize[CH_Num].Height;
        }

        public void Set_WaveLineSize(int CH_Num, int size)
        {
            // A width of 2 or more switches ShowWaveLine to segment-by-segment drawing. The same
            // number is also passed to Testsc.Set_DispMaxNum.
            CH_Pen[CH_Num].Width = (float)size;
            Testsc.Set_DispMaxNum(size);
        }

        public int Get_WaveLineSize(int CH_Num)
        {
            return (int)CH_Pen[CH_Num].Width;
        }

        public void Set_DispBitPara_FalgAll(int CH_Num, int FlgAll)
        {
            Testsc.Set_DispBitPara_FalgAll(CH_Num, FlgAll);
        }

        public int Get_DispBitPara_FalgAll(int CH_Num)
        {
            return Testsc.Get_DispBitPara_FalgAll(CH_Num);
        }

        //数学波形设置部分
        public void Set_MathWave_Color(Color color)
        {
            MathWave_Pen.Color = color;
            MathWave_Color.Color = color;
        }
        public Color Get_Set_MathWave_Color()
        {
            return MathWave_Color.Color;
        }

        public float Get_CHData_Min()
        {
            // Peak values of the selected channel, as Testsc reports them.
            return Testsc.Get_PeakPara(CH_ChoosingNum).Min;
        }
        public float Get_CHData_Max()
        {
            return Testsc.Get_PeakPara(CH_ChoosingNum).Max;
        }
        public void Set_DisplayPeakPoint(bool Flg)
        {
            DisplayPeakPoint = Flg;
        }

        public void Set_ZoomEnableFlg(bool Flg)
        {
            ZoomTest.Set_ZoomEnableFlg(Flg);
        }
        public bool Get_ZoomEnableFlg()
        {
            return ZoomTest.Get_ZoomEnableFlg();
        }

        public void Set_ZoomMode(int mode)
        {
            ZoomTest.Set_ZoomMode(mode);
        }

        public int Get_ZoomMode()
        {
            return ZoomTest.Get_ZoomMode();
        }

       public void Set_MiniGain(float Value)
       {
           // Flips ZoomFlg and rebuilds the main plot rectangle: it starts a quarter of the way
           // down the panel, has full panel height, and its width is scaled by the gain, so a gain
           // of 2 on 600 pixels gives 1200. The gain truncated to int goes to
           // ZoomTest.Set_TestValue. RePaint calls CoordParaUpdata with its own rectangle on every
           // frame.
           ZoomFlg ^= 1;
           MiniGain = Value;

           if (ZoomTest.Get_ZoomEnableFlg())
           {
                Rectangle Rec = new Rectangle(0, Height / 4, (int)(MiniGain * Width / 1), Height / 1); //can get from window  parameter
                Testsc.CoordParaUpdata(Rec, 60, 30, 40, 20, 0.5f); //update the parameter.
           }
           else
           {
               Rectangle Rec = new Rectangle(0, Height / 4, (int)(MiniGain * Width / 1), Height / 1); //can get from window
              
               Testsc.CoordParaUpdata(Rec, 60, 30, 40, 20, 0.5f); //update the parameter.
           }
           DispMaxNum = (int)MiniGain;
           ZoomTest.Set_TestValue(DispMaxNum);

       }

         public int Get_testNum()
         {
             return checkNum;
         }

    }
}
