/*
 * A fixed-capacity ring buffer that stores copies of arrays as rows and hands them back in
 * first-in, first-out order; Enqueue and Dequeue advance separate wrapping indexes, and an empty
 * or occupied slot decides whether each call does anything.
 */
using System.Linq;
using System.Windows.Forms;

namespace SelviVan
{
    public class DataQueue<T>
    {
        /// <summary>
        /// Each slot holds one copied row, and null marks a free slot.
        /// </summary>
        private T[][] Data;
        private int Count;
        private int CountMax;
        private int StartIndex;
        private int EndIndex;
        private bool Full;

        public DataQueue(int Rows)
        {
            Data = new T[Rows][];
            Count = 0;
            CountMax = Rows;
            StartIndex = 0;
            EndIndex = 0;
            Full = false;
        }

        /// <summary>
        /// Copies Dat into the slot at EndIndex only if that slot is free; when the buffer is full
        /// the row is dropped without notice, and Count stays unchanged.
        /// </summary>
        public void Enqueue(T[] Dat)
        {
            if (Data[EndIndex] == null)
            {
                Data[EndIndex] = new T[Dat.Length];
                for (int i = 0; i < Data[EndIndex].Length; i++)
                {
                    Data[EndIndex][i] = Dat[i];
                }
                EndIndex++;
                if (EndIndex >= CountMax)
                    EndIndex = 0;
                Count++;
            }
        }

        /// <summary>
        /// Returns a copy of the oldest row and frees its slot, or returns null when the queue is
        /// empty.
        /// </summary>
        public T[] Dequeue()
        {
            T[] Ret = null;
            if (Data[StartIndex] != null)
            {
                Ret = Data[StartIndex].ToArray();
                Data[StartIndex] = null;
                StartIndex++;
                if (StartIndex >= CountMax)
                    StartIndex = 0;
                Count--;
            }
            return Ret;
        }
    }
}
