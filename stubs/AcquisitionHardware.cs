// Stand-in for the acquisition hardware, which is not part of this program. It computes rows of
// two samples, CH1 a sine and CH2 a square wave, and puts them into the row queue as the device
// would.
using System;

namespace SelviVan
{
    class AcquisitionHardware
    {
        private int SampleNum;

        public void Acquire(DataQueue<int> Queue, int Rows)
        {
            for (int i = 0; i < Rows; i++)
            {
                int ch1 = (int)Math.Round(3000 * Math.Sin(2 * Math.PI * SampleNum / 500));
                int ch2 = (SampleNum / 400) % 2 == 0 ? 1500 : -1500;
                Queue.Enqueue(new int[] { ch1, ch2 });
                SampleNum++;
            }
        }
    }
}
