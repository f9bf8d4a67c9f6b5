/*
 * Gives the LookUp base a fixed float table by copying a private array into Table when an instance
 * is built.
 */
using System.Collections.Generic;

namespace PelbeDex.LookupTables
{
    public class LookUp_8to14_Heimann : LookUp
    {

        /// <summary>
        /// The table opens with -28 and 8 and a first run of fourteen values. The numbers after
        /// each NaN double from 16 up to 256, and a single value precedes the closing NaN pair.
        /// </summary>
        private float[] LUT8_14 = new float[] {
            -28f,8f,
        15.990362f, 18.997692f, 22.351585f, 26.063856f, 30.144663f, 34.60256f, 39.444553f, 44.67619f,
        50.301632f, 56.323757f, 62.744255f, 69.56372f, 76.78174f, 84.397f,
        float.NaN,
        16f,
        100.81005f, 118.77761f, 138.26526f, 159.23166f, 181.63039f, 205.41154f, 230.52307f,
        float.NaN,
        32f,
        284.524f, 343.2076f, 406.16107f, 472.99524f, 543.34985f,
        float.NaN,
        64f,
        693.3342f, 853.8406f, 1023.03f,
        float.NaN,
        128f,
        1381.8416f, 1761.0948f, 2155.1052f,
        float.NaN,
        256f,
        2973.2993f,
        float.NaN, float.NaN};

        public LookUp_8to14_Heimann()
        {
            List<float> l = new List<float>();
            l.AddRange(LUT8_14);
            Table = l.ToArray();
        }
    }

}
