using System.Threading;

namespace SelviVan
{
    static class DataProcess
    {
        // The lower bound is tested first: Get_DisplayValueIndex_Round passes its bounds reversed
        // and relies on getting min back while the value is below it.
        public static int Limit(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
        public static float Limit(float value, float min, float max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
        public static double Limit(double value, double min, double max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// For a table in descending order: the index of the last entry at or above value, -1 when
        /// every entry is below it.
        /// </summary>
        public static int Sort(float[] table, float value)
        {
            int index = -1;
            for (int i = 0; i < table.Length && table[i] >= value; i++)
            {
                index = i;
            }
            return index;
        }

        public static void Mini_Delay(int ms)
        {
            Thread.Sleep(ms);
        }
    }
}
