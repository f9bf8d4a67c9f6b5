/*
 * Provides the LookUp base with a fixed float table, which the constructor copies into Table.
 */
using System.Collections.Generic;

namespace PelbeDex.LookupTables
{
    public class LookUp_8to14_Ideal : LookUp
    {

        /// <summary>
        /// The layout matches the ExTemp table: -28 and 4 lead, the numbers 8 through 128 follow
        /// each NaN, and two NaNs end it. The values differ, for example 20.0615 here against
        /// 19.89163 at the first entry there.
        /// </summary>
        private float[] LUT8_14 = new float[] {
        -28f,4f,
        20.0615f, 21.8901f, 23.8246f, 25.8671f, 28.0194f,
        float.NaN,
        8f,
        32.6603f, 37.7595f, 43.3276f, 49.3728f, 55.9019f, 62.9198f, 70.4297f,
        78.4336f, 86.9319f, 95.9239f, 105.408f, 115.381f, 125.839f, 136.778f,
        148.193f, 160.077f, 172.425f, 185.23f, 198.484f,
        float.NaN,
        16f,
        226.31f, 255.842f, 287.014f, 319.759f, 354.012f, 389.706f, 426.775f,
        float.NaN,
        32f,
        504.791f, 587.578f, 674.689f, 765.719f, 860.3f, 958.099f, 1058.82f,
        float.NaN,
        64f,
        1267.98f, 1485.98f, 1711.34f,
        float.NaN,
        128f,
        2179.73f, 2666.18f, 3165.99f,
        float.NaN, float.NaN};

        public LookUp_8to14_Ideal()
        {
            List<float> l = new List<float>();
            l.AddRange(LUT8_14);
            Table = l.ToArray();
        }
    }

}
