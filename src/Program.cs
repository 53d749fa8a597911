/*
 * Builds the main window, fills it with a scope panel, lays a small readout panel over the scope,
 * and then runs the message loop. Each mouse handler is passed a trailing 0. Each mouse move also
 * copies the CH1 sample under the cursor into the readout and repaints it. A WinForms timer ticks
 * on the UI thread every 100 ms. On each tick it asks the hardware for 300 rows, drains the row
 * queue into the scope's cache, and then updates the scope once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelviVan
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form MainForm = new Form();
            MainForm.Text = "SelviVan Scope";
            MainForm.ClientSize = new Size(890, 660);

            //示波器窗口，填满主窗口
            ScopeVisioPanel Scope = new ScopeVisioPanel();
            Scope.Dock = DockStyle.Fill;
            MainForm.Controls.Add(Scope);
            Scope.ScopeInit();      //ScopeInit读取Width、Height，须在尺寸确定之后
            Scope.Set_CH_ChoosingNum(0);
            Scope.Paint += Scope.RePaint;

            //鼠标所指数据显示
            ScopeDataPanel DataPanel = new ScopeDataPanel();
            DataPanel.Bounds = new Rectangle(0, 0, 120, 40);
            DataPanel.Init();
            DataPanel.Paint += DataPanel.RePaint;
            Scope.Controls.Add(DataPanel);

            Scope.MouseEnter += (s, e) => Scope.Focus();    //获得焦点才能收到滚轮事件
            Scope.MouseDown += (s, e) => Scope.scopeVisioPlane_MouseDown(s, e, 0);
            Scope.MouseUp += (s, e) => Scope.scopeVisioPlane_MouseUp(s, e, 0);
            Scope.MouseMove += (s, e) =>
            {
                Scope.scopeVisioPlane_MouseMove(s, e, 0);
                DataPanel.Set_ScopeDataValue(Scope.Get_IndexData(0));
                DataPanel.PaintTrigger();
            };
            //滚轮缩放时间轴，按住Ctrl缩放CH1标尺
            Scope.MouseWheel += (s, e) =>
                Scope.scopeVisioPlane_MouseWheel((Control.ModifierKeys & Keys.Control) != 0 ? 1 : 0, e.Delta, 0);

            //采集硬件把数据行放入队列，定时取出送入示波器
            AcquisitionHardware Hardware = new AcquisitionHardware();
            // The capacity is 1000 rows. Each tick adds 300 rows and then drains them all, so the
            // queue only drops rows if a tick's rows overflow it.
            DataQueue<int> Queue = new DataQueue<int>(1000);
            Timer DataTimer = new Timer();
            DataTimer.Interval = 100;
            DataTimer.Tick += (s, e) =>
            {
                Hardware.Acquire(Queue, 300);
                int[] Row;
                // Dequeue returns null once the queue is empty, which ends the drain.
                while ((Row = Queue.Dequeue()) != null)
                {
                    Scope.CacheDataInput(Row);
                }
                // Called once per tick, after every row has been cached, rather than once per row.
                Scope.ScopeDataUpdata();
            };
            DataTimer.Start();

            // Blocks until the main window closes.
            Application.Run(MainForm);
        }
    }
}
