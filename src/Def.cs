/*
 * Constants shared by the scope: the vertical grid counts, and a sample table built once when the
 * class is first used and read cyclically by index.
 */
using System;
using System.Linq;

namespace SelviVan
{
    static class Def
    {
        public const int ConstScal_ymax = 8;   //纵向格数，与ScopeDataInit(dataCountMax, 8, 10)一致
        public const int ConstScal_ystep = 1;  //每格的小格数
        //CH3测试波形：一个周期的正弦，64点，幅值2000
        public static readonly int[] ConstTestTable =
            Enumerable.Range(0, 64).Select(i => (int)Math.Round(2000 * Math.Sin(2 * Math.PI * i / 64))).ToArray();
    }
}
